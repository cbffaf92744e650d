/*
 * Builds a pay calculator screen that takes an hourly rate from a text box and the other inputs
 * from the user-defaults store, runs them through a Payroll calculation, and shows the results as
 * groups in an expandable list. Calc fills the shared dictGroup, whose keys are group headers and
 * whose values are detail rows, all as "label,amount" text. The same dictionary is rebuilt when
 * the settings screen returns Ok and when Enter is pressed in the rate box, and the edit button
 * handler walks it to build an HTML email body. A second activity shows a month calendar in which
 * only today and earlier dates are available, plus a button that opens the shift view.
 */
namespace belreria
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using belreria;
    using belreria.payroll;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using datamap;

    /// <summary>
    /// Calculator activity; it owns dictGroup and rebuilds the list adapter from it each time the
    /// figures are recalculated.
    /// </summary>
    [Activity(Label = "Paye Calulator")]
    public class payecalculator : ActivityA
    {
        /// <summary>
        /// Key is a header such as "PAYE,£400.00" and value holds that group's rows, each
        /// "label,amount" with an optional leading * or _ marker that the email code strips;
        /// Dictionary.Add throws on a repeated key, so the dictionary must be cleared before Calc
        /// runs again.
        /// </summary>
        Dictionary<String, List<String>> dictGroup = new Dictionary<string, List<string>>();
        List<String> lstKeys = new List<string>();
        ExpendListAdapter ex;
        /// <summary>
        /// Together with nPos this remembers the last group header tapped and its position, so
        /// GroupClick can collapse the previously opened group when another header is tapped.
        /// </summary>
        View clicked;
        int nPos;
        private ViewGroup view;
        
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return (true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int nId = item.ItemId;
            // The selected item id goes to the shared Vacancies menu handler with the constant 3,
            // and the activity then finishes whatever item was chosen.
            Vacancies.DoMenu(this, nId, 3);
            Finish();
            return true;
        }

        /// <summary>
        /// Collects rate, age band, tax code and letters, pay period, hours, expenses and margin
        /// into a Parameters object and runs CalcPayslip. It then appends groups to dictGroup:
        /// advance mode adds Umbrella, Sole Trader and CIS groups; otherwise it adds one PAYE
        /// group.
        /// </summary>
        private void Calc()
        {
            decimal decRate = 0M;
            EditText edittext = (EditText)FindViewById(Resource.Id.editTextRate);

            // Advance mode is on only for a single agency number, and it is written back to
            // Vacancies so that the later checks and the email handler see the same flag.
            Vacancies.advance = (Vacancies.nAgency == 3065);
            bool advance = Vacancies.advance;
            try
            {
                // A rate that Convert.ToDecimal cannot parse, such as empty text or letters, falls
                // back to 14.50, and the box is rewritten so the shown value matches the value
                // used.
                decRate = System.Convert.ToDecimal(edittext.Text);
            }
            catch (Exception e)
            {
                edittext.SetText("14.50", TextView.BufferType.Normal);
                decRate = 14.50M;
            }

            Payroll pr = new Payroll();
            Parameters pa = new Parameters();

            decimal dMin = pr.sv.NatMinWage;

           // Age setting 0 to 3 maps m_dAge to 21, 18, 16 and 0 and picks the matching minimum
           // wage; any other stored value leaves m_dAge at the Parameters default.
           switch (NSUserDefaults.StandardUserDefaults.IntForKey("Age"))
            {
                case 0:
                    {
                        pa.m_dAge = 21;
                    }
                    break;
                case 1:
                    {
                        pa.m_dAge = 18;
                        dMin = pr.sv.NatMin20;
                    }
                    break;
                case 2:
                    {
                        pa.m_dAge = 16;
                        dMin = pr.sv.NatMin18;
                    }
                    break;
                case 3:
                    {
                        pa.m_dAge = 0M;
                        dMin = pr.sv.NatMinAp;
                    }
                    break;
            }

            pa.m_dRate = decRate;

            // For this agency the entered figure is scaled by 1000 and spread over 52 weeks of
            // 37.5 hours, e.g. 26 becomes 26000 / 52 / 37.5 = 13.33 an hour; m_dRateU is set only
            // on the other branch.
            if (Vacancies.nAgency == 3139)
                pa.m_dRate = pa.m_dRate * 1000 / 52 / 37.5M;
            else
                pa.m_dRateU = pa.m_dRate;

            // Unlike the rate, these conversions have no fallback, so a stored TaxCode, Hours,
            // Expense or Margin value that is not numeric ends Calc with an exception.
            pa.m_dTaxCode = System.Convert.ToDecimal(NSUserDefaults.StandardUserDefaults.StringForKey("TaxCode"));
            pa.m_strTaxLetter = NSUserDefaults.StandardUserDefaults.StringForKey("TL");
            pa.m_strNiLetter = NSUserDefaults.StandardUserDefaults.StringForKey("NIL");
            pa.m_bWeekOne = true;
            
            // CIS deduction rate is 30% when the CIS setting is 1 and 20% otherwise; only the CIS
            // group uses it.
            decimal fTax = NSUserDefaults.StandardUserDefaults.IntForKey("CIS") == 1 ? 0.3M : 0.2M;

            // The period setting chooses the payroll cycle and also sets the screen title through
            // SetTitle.
            if (NSUserDefaults.StandardUserDefaults.IntForKey("Monthly") == 1)
            {
                Title = "Monthly";
                Caption = Title;
                SetTitle();
                pa.m_pCycle = TPayrollPeriod.ppMonthly;
            }
            else
            {
                Title = "Weekly";
                Caption = Title;
                SetTitle();
                pa.m_pCycle = TPayrollPeriod.ppWeekly;
            }
            
            
            // Stored hours matter only in advance mode; otherwise they are replaced by a fixed
            // 37.5 for weekly or 150 for monthly before CalcPayslip runs.
            pa.m_dHours = System.Convert.ToDecimal(NSUserDefaults.StandardUserDefaults.StringForKey("Hours"));

            if (!advance)
            {
                pa.m_dHours = 37.5M;
                if (pa.m_pCycle == TPayrollPeriod.ppMonthly)
                    pa.m_dHours = 150;
            }

            pa.m_dExpenses = System.Convert.ToDecimal(NSUserDefaults.StandardUserDefaults.StringForKey("Expense"));
            pa.m_dMargin = System.Convert.ToDecimal(NSUserDefaults.StandardUserDefaults.StringForKey("Margin"));

            // Results are read afterwards from the Payroll object's m_UmbrellaPayslip and
            // m_PAYEPayslip.
            pr.CalcPayslip(pa);

            if (advance)
            {
                // A negative bonus still produces an Umbrella group, but with a £0.00 header and
                // two label-only rows in place of the figures.
                if (pr.m_UmbrellaPayslip.Bonus >= 0)
                {
                    List<String> lstUmbrella = new List<string>();

                    // en-GB makes {0:C} give a pound sign and two decimals on any device locale,
                    // e.g. 1234.5 becomes "£1,234.50"; the email code splits on the first comma
                    // only, so the inner comma stays inside the amount.
                    lstUmbrella.Add(String.Format(new CultureInfo("en-GB"), "Taxable Pay,{0:C}", pr.m_UmbrellaPayslip.GrossTaxablePay));
                    lstUmbrella.Add(String.Format(new CultureInfo("en-GB"), "Net Pay,{0:C}", pr.m_UmbrellaPayslip.NetPay));
                    lstUmbrella.Add(String.Format(new CultureInfo("en-GB"), "Expenses,{0:C}", pr.m_UmbrellaPayslip.AllowableExpenses));
                    lstUmbrella.Add(String.Format(new CultureInfo("en-GB"), "_Holiday Pay,{0:C}", pr.m_UmbrellaPayslip.HolidayPay));
                    // A leading * marks a heading or key row and a leading _ marks a total row;
                    // the email loop removes the marker and formats the row to match.
                    lstUmbrella.Add("*Deductions:");
                    lstUmbrella.Add(String.Format(new CultureInfo("en-GB"), "Employee NI,{0:C}", pr.m_UmbrellaPayslip.EmployeeNI));
                    lstUmbrella.Add(String.Format(new CultureInfo("en-GB"), "Employer NI,{0:C}", pr.m_UmbrellaPayslip.EmployerNI));
                    lstUmbrella.Add(String.Format(new CultureInfo("en-GB"), "_PAYE Tax,{0:C}", pr.m_UmbrellaPayslip.PAYETax));
                    // The umbrella deductions total includes employer NI, while the PAYE total
                    // further down adds only tax and employee NI.
                    lstUmbrella.Add(String.Format(new CultureInfo("en-GB"), "*Deductions total:,{0:C}", pr.m_UmbrellaPayslip.PAYETax + pr.m_UmbrellaPayslip.EmployeeNI + pr.m_UmbrellaPayslip.EmployerNI));
                    lstUmbrella.Add(String.Format(new CultureInfo("en-GB"), "*Net Pay,{0:C}", pr.m_UmbrellaPayslip.FundsToBank));

                    dictGroup.Add(String.Format(new CultureInfo("en-GB"), "Umbrella Co,{0:C}", pr.m_UmbrellaPayslip.FundsToBank), lstUmbrella);
                }
                else
                {
                    List<String> lstUmbrella = new List<string>();

                    lstUmbrella.Add("*Deductions total:");
                    lstUmbrella.Add("*Net Pay");

                    dictGroup.Add(String.Format(new CultureInfo("en-GB"), "Umbrella Co,{0:C}", 0M), lstUmbrella);
                }
            }

            // Sole trader income is hours times rate less margin, e.g. 37.5 h at 14.50 = 543.75,
            // and with a margin of 20 that gives 523.75 as both gross and net.
            if (Vacancies.advance)
            {
                List<String> lstSole = new List<string>();

                lstSole.Add(String.Format(new CultureInfo("en-GB"), "Hours,{0:N}", pa.m_dHours));
                lstSole.Add(String.Format(new CultureInfo("en-GB"), "Rate,{0:C}", pa.m_dRate));
                lstSole.Add(String.Format(new CultureInfo("en-GB"), "_Advance income,{0:C}", pa.m_dHours * pa.m_dRate));
                lstSole.Add("*Deductions:");
                lstSole.Add(String.Format(new CultureInfo("en-GB"), "Advance margin,{0:C}", pa.m_dMargin));
                lstSole.Add(String.Format(new CultureInfo("en-GB"), "_Gross income,{0:C}", pa.m_dHours * pa.m_dRate - pa.m_dMargin));
                lstSole.Add(String.Format(new CultureInfo("en-GB"), "*Net payment,{0:C}", pa.m_dHours * pa.m_dRate - pa.m_dMargin));

                dictGroup.Add(String.Format(new CultureInfo("en-GB"), "Sole Trader,{0:C}", pa.m_dHours * pa.m_dRate - pa.m_dMargin), lstSole);

                List<String> lstCIS = new List<string>();

                // P0 renders the rate as a whole percentage using the current culture, e.g. 0.2
                // gives "20%" under an English culture, and it is built into the CIS tax label.
                string strtax = string.Format("{0:P0}", fTax);

                lstCIS.Add(String.Format(new CultureInfo("en-GB"), "Hours,{0:N}", pa.m_dHours));
                lstCIS.Add(String.Format(new CultureInfo("en-GB"), "Rate,{0:C}", pa.m_dRate));
                lstCIS.Add(String.Format(new CultureInfo("en-GB"), "_Advance income,{0:C}", pa.m_dHours * pa.m_dRate));
                lstCIS.Add("*Deductions:");
                lstCIS.Add(String.Format(new CultureInfo("en-GB"), "Advance margin,{0:C}", pa.m_dMargin));
                lstCIS.Add(String.Format(new CultureInfo("en-GB"), "_Gross income,{0:C}", pa.m_dHours * pa.m_dRate - pa.m_dMargin));
                // CIS tax is gross times fTax and net is gross times (1 - fTax); with 523.75 at
                // 20% that is 104.75 tax and 419.00 net, which the group header also shows.
                lstCIS.Add(String.Format(new CultureInfo("en-GB"), "*CIS tax " + strtax + ",{0:C}", (pa.m_dHours * pa.m_dRate - pa.m_dMargin) * fTax));
                lstCIS.Add(String.Format(new CultureInfo("en-GB"), "*Net payment,{0:C}", (pa.m_dHours * pa.m_dRate - pa.m_dMargin) * (1 - fTax)));

                dictGroup.Add(String.Format(new CultureInfo("en-GB"), "CIS,{0:C}", (pa.m_dHours * pa.m_dRate - pa.m_dMargin) * (1 - fTax)), lstCIS);
            }
            else
            {
                // Outside advance mode only this PAYE group is added, and its header carries the
                // net pay.
                List<String> lstPaye = new List<string>();

                lstPaye.Add(String.Format(new CultureInfo("en-GB"), "Taxable Pay,{0:C}", pr.m_PAYEPayslip.GrossTaxablePay));
                lstPaye.Add("*Deductions:");
                lstPaye.Add(String.Format(new CultureInfo("en-GB"), "Employee NI,{0:C}", pr.m_PAYEPayslip.EmployeeNI));
                lstPaye.Add(String.Format(new CultureInfo("en-GB"), "Employer NI,{0:C}", pr.m_PAYEPayslip.EmployerNI));
                lstPaye.Add(String.Format(new CultureInfo("en-GB"), "_PAYE Tax,{0:C}", pr.m_PAYEPayslip.PAYETax));
                lstPaye.Add(String.Format(new CultureInfo("en-GB"), "*Deductions total:,{0:C}", pr.m_PAYEPayslip.PAYETax + pr.m_PAYEPayslip.EmployeeNI));
                lstPaye.Add(String.Format(new CultureInfo("en-GB"), "*Net Pay,{0:C}", pr.m_PAYEPayslip.NetPay));


                dictGroup.Add(String.Format(new CultureInfo("en-GB"), "PAYE,{0:C}", pr.m_PAYEPayslip.NetPay), lstPaye);
            }

        }

        /// <summary>
        /// The settings screen is started with request code 0, and only an Ok result triggers a
        /// rebuild; dictGroup is cleared first so Add does not hit existing keys, and a new adapter
        /// is bound to the new groups.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Result.Ok)
            {
                dictGroup.Clear();
                Calc();
                ExpandableListView ctlExListBox = (ExpandableListView)FindViewById(Resource.Id.expendable);
                ctlExListBox.SetBackgroundColor(Vacancies.TintColor);
                ex = new ExpendListAdapter(this, dictGroup);
                ctlExListBox.SetAdapter(ex);
                ex.NotifyDataSetChanged();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Below API 11 the title bar is removed, and RequestWindowFeature has to run before
            // SetContentView or Android throws.
            if ((int)Build.VERSION.SdkInt < 11)
                RequestWindowFeature(WindowFeatures.NoTitle);

            SetContentView(Resource.Layout.payecalc);
            Caption = "Monthly";

            base.OnCreate(bundle);

            // The decor view is kept and used to look up the settings button.
            view = (ViewGroup)Window.PeekDecorView();

            ImageButton logoimage = FindViewById<ImageButton>(Resource.Id.logo_paye);

            if (logoimage != null)
            {
                // One agency number gets its own logo; every other agency gets the default logo.
                if (Vacancies.nAgency == 3139)
                    logoimage.SetBackgroundResource(Resource.Drawable.logo_welvavik);
                else
                    logoimage.SetBackgroundResource(Resource.Drawable.logo_belreria);
            }

            var coy = datamap.Agency.ReadSafe(Vacancies.nAgency);

            View lblAgencyName = FindViewById<View>(Resource.Id.lblAgencyName_paye);
            lblAgencyName.SetBackgroundColor(Vacancies.TintColor);

            Button buttonset = (Button)view.FindViewById(Resource.Id.buttonsettings_paye);
            buttonset.SetTextSize(Android.Util.ComplexUnitType.Pt, 6);

            helper.ButtonColor(buttonset);

            buttonset.Visibility = ViewStates.Visible;

            // Opens the settings activity for a result; OnActivityResult then recalculates when it
            // returns Ok.
            buttonset.Click += (a, b) =>
            {
                Intent intent = new Intent(this, typeof(payesettings));
                StartActivityForResult(intent, 0);
            };

            EditText edittext = FindViewById<EditText>(Resource.Id.editTextRate);
            edittext.Text = Vacancies.Rate;

            // The button starts hidden; its handler composes an HTML email listing the current
            // settings and every calculated group, then opens a mail chooser.
            View btnedit = FindViewById<ImageButton>(Resource.Id.imgbtnedit);
            btnedit.Visibility = ViewStates.Gone;
            btnedit.Click += (a, b) =>
            {
                edittext = FindViewById<EditText>(Resource.Id.editTextRate);
                StringBuilder strbody = new StringBuilder();

                string title = "Advance";
                // Only the greeting's calculator name changes for this agency number.
                if (Vacancies.nAgency == 3078)
                    title = "QuanoVel";

                strbody.Append("<html><body>" + "Thank you for using the  " + title + " Calculator, below are the calculation breakdowns.<br/><br/>");
                strbody.Append("<b>Your Settings</b><br/><br/>");

                // Same age codes 0 to 3 as in Calc, turned here into readable age bands for the
                // email.
                switch (NSUserDefaults.StandardUserDefaults.IntForKey("Age"))
                {
                    case 0:
                        {
                            strbody.Append("Age Adult<br/>");
                        }
                        break;
                    case 1:
                        {
                            strbody.Append("Age 18-20<br/>");
                        }
                        break;
                    case 2:
                        {
                            strbody.Append("Age 16-17<br/>");
                        }
                        break;
                    case 3:
                        {
                            strbody.Append("Age Apprentice<br/>");
                        }
                        break;
                }

                if (NSUserDefaults.StandardUserDefaults.IntForKey("Monthly") == 1)
                {
                    strbody.Append("Monthly Yes<br/>");
                }
                else
                {
                    strbody.Append("Weekly Yes<br/>");
                }

                strbody.Append("Hourly Rate " + edittext.Text + "<br/>");
                strbody.Append("Tax Code " + NSUserDefaults.StandardUserDefaults.StringForKey("TaxCode") + "<br/>");
                strbody.Append("Tax letter " + NSUserDefaults.StandardUserDefaults.StringForKey("TL") + "<br/>");
                strbody.Append("NI letter " + NSUserDefaults.StandardUserDefaults.StringForKey("NIL") + "<br/>");
                strbody.Append("Hours " + NSUserDefaults.StandardUserDefaults.StringForKey("Hours") + "<br/>");

                // Both the expense and the margin lines are left out for this agency; otherwise
                // margin is labelled Margin for the advance agency and Charge for the rest.
                if (Vacancies.nAgency != 3078)
                {
                    strbody.Append("Expense amount " + NSUserDefaults.StandardUserDefaults.StringForKey("Expense") + "<br/>");
                }

                if (Vacancies.nAgency != 3078)
                {
                    if (Vacancies.nAgency == 3065)
                        strbody.Append("Margin " + NSUserDefaults.StandardUserDefaults.StringForKey("Margin") + "<br/>");
                    else
                        strbody.Append("Charge " + NSUserDefaults.StandardUserDefaults.StringForKey("Margin") + "<br/>");
                }
                strbody.Append("<br/>");

                // Each header and row is split on its first comma into a label and an amount; a
                // string with no comma becomes a label with an empty amount.
                foreach (KeyValuePair<string, List<string>> pair in dictGroup)
                {
                    string strHeader = pair.Key;

                    int nLine = 0;
                    // Substring(0, 1) throws on an empty string, so every key and row must be
                    // non-empty, as all those Calc builds are.
                    if (strHeader.Substring(0, 1) == "*") // Underline header
                    {
                        nLine = 1;
                        strHeader = strHeader.Substring(1);
                    }
                    else if (strHeader.Substring(0, 1) == "_") // Total line
                    {
                        nLine = 2;
                        strHeader = strHeader.Substring(1);
                    }

                    int nComma = strHeader.IndexOf(",");
                    string strLeft;
                    string strRight = "";
                    if (nComma == -1)
                    {
                        strLeft = strHeader;
                    }
                    else
                    {
                        strLeft = strHeader.Substring(0, nComma);
                        strRight = strHeader.Substring(nComma + 1);
                    }

                    // In advance mode any PAYE group is left out of the email.
                    if (Vacancies.advance && strLeft == "PAYE") // Umbrella only email
                        continue;

                    strbody.Append("<b>" + strLeft + "</b>   <b>" + strRight + "</b><br/>");

                    foreach (string line in pair.Value)
                    {
                        strHeader = line;
                        nLine = 0;

                        if (strHeader.Substring(0, 1) == "*") // Underline header
                        {
                            nLine = 1;
                            strHeader = strHeader.Substring(1);
                        }
                        else if (strHeader.Substring(0, 1) == "_") // Total line
                        {
                            nLine = 2;
                            strHeader = strHeader.Substring(1);
                        }

                        nComma = strHeader.IndexOf(",");
                        strRight = "";
                        if (nComma == -1)
                        {
                            strLeft = strHeader;
                        }
                        else
                        {
                            strLeft = strHeader.Substring(0, nComma);
                            strRight = strHeader.Substring(nComma + 1);
                        }

                        // 0 is a plain row, 1 a marked heading written with a leading space, and 2
                        // a total whose label is italic, followed by the amount when there is one.
                        switch (nLine)
                        {
                            case 0:
                                {
                                    strbody.Append(strLeft + " " + strRight + "<br/>");
                                }
                                break;
                            case 1:
                                {
                                    strbody.Append(" " + strLeft + " " + strRight + "<br/>");
                                }
                                break;
                            case 2:
                                if (!string.IsNullOrEmpty(strRight))
                                {
                                    strbody.Append("<i>" + strLeft + "</i> " + strRight + "<br/>");
                                }
                                else
                                {
                                    strbody.Append("<i>" + strLeft + "</i><br/>");
                                }
                                break;

                        }

                    }
                    strbody.Append("<br/><br/>");
                }

                strbody.Append("<br/><br/>Disclaimer: Please note that calculations provided are an estimate and are applicable too the financial year 6th April to 5th April 2016" + "</body></html>");

                // ActionSend with an HTML type, an empty recipient list and the body converted by
                // Html.FromHtml lets the user choose a mail app and fill in the address.
                Intent email = new Intent(Android.Content.Intent.ActionSend);
                email.SetType("text/html");

                email.PutExtra(Intent.ExtraEmail,
                    new String[] { "" });
                email.PutExtra(Intent.ExtraSubject,
                    "Advance Calculator");
                email.PutExtra(Intent.ExtraText, Android.Text.Html.FromHtml(strbody.ToString()));

                // the mail manager is opened here
                try
                {
                    StartActivity(Intent.CreateChooser(email, "Send mail..."));
                }
                catch (ActivityNotFoundException e)
                {
                    // When no app can take the send intent, a short toast is shown instead.
                    Toast.MakeText(this,
                       "There are no email clients installed.",
                       ToastLength.Short).Show();
                }
            };

            // The first calculation needs no Clear because dictGroup is still empty on creation.
            Calc();

            ExpandableListView ctlExListBox = (ExpandableListView)FindViewById(Resource.Id.expendable);
            ctlExListBox.SetBackgroundColor(Vacancies.TintColor);

            ex = new ExpendListAdapter(this, dictGroup);
            ctlExListBox.SetAdapter(ex);
            ctlExListBox.DividerHeight = 0;
            ctlExListBox.ChoiceMode = ChoiceMode.Single;
            // Every branch of Calc adds at least one group, so group 0 exists to expand.
            ctlExListBox.ExpandGroup(0);

            // Works as an accordion. The first tap records the header and toggles it; tapping
            // another header collapses the previous group if it is open and expands the new one;
            // tapping the same header toggles it. Handled is set so the list's default toggling
            // does not undo this.
            ctlExListBox.GroupClick += new EventHandler<ExpandableListView.GroupClickEventArgs>(delegate (Object sender, ExpandableListView.GroupClickEventArgs e)
            {
                if (clicked == null)
                {
                    clicked = e.ClickedView;
                    nPos = e.GroupPosition;
                }

                if (clicked != e.ClickedView)
                {
                    if (ctlExListBox.IsGroupExpanded(nPos))
                    {
                        ctlExListBox.CollapseGroup(nPos);
                    }
                    nPos = e.GroupPosition;
                    clicked = e.ClickedView;
                    ctlExListBox.ExpandGroup(nPos);
                }
                else
                {
                    if (ctlExListBox.IsGroupExpanded(nPos))
                    {
                        ctlExListBox.CollapseGroup(nPos);
                    }
                    else
                    {
                        ctlExListBox.ExpandGroup(nPos);
                    }
                }
                e.Handled = true;
            });

            edittext.KeyPress += new EventHandler<View.KeyEventArgs>(delegate (object sender, View.KeyEventArgs e)
            {
                // Handled starts false so ordinary keys still reach the EditText; only the Enter
                // key-down is consumed.
                e.Handled = false;

                if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
                {
                    // Clears and recalculates from the new rate, hides the soft keyboard, binds a
                    // fresh adapter and reopens the first group.
                    dictGroup.Clear();
                    Calc();

                    Android.Views.InputMethods.InputMethodManager inputManager =
                    (Android.Views.InputMethods.InputMethodManager)this.GetSystemService(Android.Content.Context.InputMethodService);

                    inputManager.HideSoftInputFromWindow(edittext.WindowToken,
                            Android.Views.InputMethods.HideSoftInputFlags.None);

                    ex = new ExpendListAdapter(this, dictGroup);
                    ctlExListBox.SetAdapter(ex);

                    ctlExListBox.ExpandGroup(0);

                    e.Handled = true;
                }
            });



        }
    }
}

namespace belreria
{
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Text;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using belreria;
    using datamap;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Calendar activity: it shows the current month, colours the bar and background from
    /// Vacancies, and its button opens ShiftView.
    /// </summary>
    [Activity(Label = "")]
    public class ShiftCalendar : ActivityA
    {

        protected Dialog currentDialog;
        private string dialogMessage;
        protected const int MESSAGE_DIALOG = 2;
        private ViewGroup view;

        protected override void OnCreate(Bundle bundle)
        {
            SetContentView(Resource.Layout.shiftcal);
            Caption = "Shift Calendar";
            base.OnCreate(bundle);

            view = (ViewGroup)Window.PeekDecorView();

            Button buttonset = (Button)view.FindViewById(Resource.Id.buttonshift);
            buttonset.SetTextSize(Android.Util.ComplexUnitType.Pt, 6);

            helper.ButtonColor(buttonset);

            buttonset.Visibility = ViewStates.Visible;

            buttonset.Click += (a, b) =>
            {
                Intent intent3 = new Intent(this, typeof(ShiftView));
                // SingleTop together with NewTask starts ShiftView in a new task, and an instance
                // already at the top of its task is reused.
                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                StartActivity(intent3);
            };

            // A background image is used when Vacancies.bImages is set; otherwise a plain window
            // colour is used.
            if (Vacancies.bImages)
                view.SetBackgroundDrawable(Vacancies.background);
            else
                view.SetBackgroundColor(Vacancies.WindowColor);

            var view2 = base.FindViewById<View>(Resource.Id.shiftbar);
            view2.SetBackgroundColor(Vacancies.TintColor);

            var calendarMonth = base.FindViewById<CalendarMonthView>(Resource.Id.calendarmonth);

            // The calendar opens on today; date selection does nothing, and a month change only
            // writes the new date to the console.
            calendarMonth.SetDate(System.DateTime.Now, true);
            calendarMonth.OnDateSelect = (date) =>
            {
                return;
            };

            calendarMonth.OnMonthChanged = (obj) =>
            {
                System.Console.WriteLine("Month changed! New date: {0}",
                    obj.ToShortDateString());
            };
            // Only today and earlier count as available, e.g. tomorrow returns false; expense
            // marking is always false and every date is marked.
            calendarMonth.IsDateAvailable = (date) =>
            {
                if (date.Date <= DateTime.Today.Date)
                    return true;

                return false;
            };

            calendarMonth.IsDateExpense = (date) =>
            {
                return false;
            };

            calendarMonth.IsDateMarked = (date) =>
            {
                return true;
            };
        }        
    }
}

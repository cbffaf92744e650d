/*
 * Runs an expense-claim screen: a month calendar whose dates reveal that day's claimed expenses in
 * a list, plus sending the whole claim to a server. Expenses works on the shared claim in
 * Vacancies.ExpenseClaim. The calendar's IsDateExpense callback calls HasExpense for each date it
 * draws, which also rebuilds the day list when that date equals Vacancies.ExpenseDate. SendClaim
 * checks sign-in, server approval and confirmed claim details, then on a worker thread uploads
 * receipts, posts the claim as JSON, archives it locally and resets it. Two expandable-list
 * adapters split their strings at a comma, and payesettings edits PAYE options held in the user
 * defaults store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Vici.CoolStorage;

using MonoDroid.Dialog;
using Android.Net;
using datamap;
using System.Net;
using Android.Webkit;
using Newtonsoft.Json;
using System.Collections.Specialized;
using Android.Graphics.Drawables;
using System.IO;
using System.Threading;

namespace belreria
{
    /// <summary>
    /// Activity pairing a calendar with a list of the expenses on the selected day; the day list is
    /// rebuilt as a side effect of the calendar asking which dates carry expenses.
    /// </summary>
    [Activity(Label = "")]
    public class Expenses : ActivityA
    {
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        /// <summary>
        /// Every menu choice is handed to Vacancies.DoMenu with this activity and the screen number
        /// 11, then this screen closes, so it never stays open under the screen the menu leads to.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            Vacancies.DoMenu(this, id, 11);
            Finish();
            return true;
        }

        protected Android.App.Dialog currentDialog;
        private string dialogMessage;
        protected const int MESSAGE_DIALOG = 2;
        private ViewGroup view;

        /// <summary>
        /// Both calendarView and Ea are set in OnCreate; OnResume and the calendar callbacks use
        /// them afterwards.
        /// </summary>
        private CalendarMonthView calendarView;
        private CalExpenseListAdapter Ea;
        private ListView lst;
        /// <summary>
        /// Scans every category of the shared claim for expenses dated _date and reports whether
        /// any were found. _date must have no time part, because it is compared with each expense's
        /// Date. Each match is wrapped as ExpenseEx(category index, row index, expense); for
        /// example, the second expense in the first category gives ExpenseEx(0, 1, …). The day list
        /// is replaced only when _date is the selected Vacancies.ExpenseDate, so the calendar can
        /// call this for every visible date without overwriting the list.
        /// </summary>
        private bool HasExpense(DateTime _date)
        {
            bool bOk = false;
            List<datamap.ExpenseEx> lsx = new List<ExpenseEx>();
            int nCat = 0;
            // nCat counts categories in enumeration order, so the stored index matches the
            // category's position in m_Categories that ExpenseView is later pointed at.
            foreach (datamap.ExpenseCategory c in  Vacancies.ExpenseClaim.m_Categories)
            {
                for (int i = 0; i< c.m_Expenses.Count; i++)
                {
                    if (c.m_Expenses[i].date.Date == _date)
                    {
                        lsx.Add(new ExpenseEx(nCat, i, c.m_Expenses[i]));
                        
                        bOk = true;
                    }
                }
                nCat++;
            }
            // For any other date only the flag matters; the adapter is left as it is.
            if (_date != Vacancies.ExpenseDate.Date) return bOk;
            Ea = new CalExpenseListAdapter(this, lsx);
            lst.Adapter = Ea;
            Ea.NotifyDataSetChanged();
            return bOk;
        }
        /// <summary>
        /// Refreshes the list and redraws the calendar when the screen comes back, for example
        /// after ExpenseView edits an expense. The redraw calls IsDateExpense again, which rebuilds
        /// the list for the selected date. Only when calendarView has not yet been looked up is an
        /// empty adapter bound first.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (calendarView == null)
            {
                calendarView = FindViewById<CalendarMonthView>(Resource.Id.calendarView1);
                ListView lst = FindViewById<ListView>(Resource.Id.expenses);
                List<ExpenseEx> lsx = new List<ExpenseEx>();
                Ea = new CalExpenseListAdapter(this, lsx);
                lst.Adapter = Ea;
            }
                Ea.NotifyDataSetChanged();
            calendarView.Redraw();
        }
        /// <summary>
        /// Sends the whole claim through a chain of checks: sign-in, then server approval, then
        /// recent confirmation of the claim details, then the user's declaration. Each failed check
        /// shows a dialog and returns without sending. Network work after the declaration runs on a
        /// thread-pool thread, and every dialog change goes back through RunOnUiThread.
        /// </summary>
        private void SendClaim()
        {
            if (Vacancies.signedin == true)
            {
                WebClient myWebClient = new WebClient();
                // This approval check is a blocking download on the calling thread; a reply of
                // exactly "NO" means the worker is not yet approved, and any other reply lets the
                // send go on.
                string url = Vacancies.strProdUrl + "allowed.aspx?Agency=" + Vacancies.nAgency.ToString() + "&GUID=" + Vacancies.strGUID;
                byte[] PageHTMLBytes = myWebClient.DownloadData(url);
                UTF8Encoding oUTF8 = new UTF8Encoding();
                string r = oUTF8.GetString(PageHTMLBytes);
                if (r == "NO")
                {
                    Agency ag = Agency.ReadSafe(Vacancies.nAgency);
                    AlertDialog.Builder builder2 = new AlertDialog.Builder(this);
                    // On a phone the dialog offers to call the first office of the agency
                    // directly; on other devices it only shows the number, which is blank when the
                    // agency can't be read.
                    if (Vacancies.IsPhone(this))
                    {
                        builder2.SetMessage("Sorry, you have not yet been approved. Ring us so we can complete the process?");
                        builder2.SetPositiveButton(Resource.String.yes, delegate
                        {
                            if (ag != null)
                            {
                                // Only the first office's telephone is used, and nothing is
                                // dialled when the agency lookup gave null.
                                string url2 = ag.Offices[0].Telephone.Trim();
                                var uri = Android.Net.Uri.Parse("tel:" + url2);
                                Intent intent = new Intent(Intent.ActionCall);
                                intent.SetData(uri);
                                StartActivity(intent);
                            }
                        });
                        builder2.SetNegativeButton(Resource.String.no, delegate { });
                    }
                    else
                    {
                        string tel = ag != null ? ag.Offices[0].Telephone.Trim() : "";
                        builder2.SetMessage("Sorry, you have not yet been approved. Ring us on " + tel + " so we can complete the process.");
                        builder2.SetPositiveButton(Resource.String.ok, delegate { });
                    }
                    builder2.Show();
                    return;
                }
                // A confirmation older than 30 seconds, counted from Vacancies.lasttime, is
                // cleared. For example, with lasttime 45 seconds ago bConfirmed becomes false, and
                // the user is sent back to claimdetails to confirm again before any sending.
                TimeSpan ts = DateTime.Now - Vacancies.lasttime;
                if (ts.TotalSeconds > 30) 
                    Vacancies.ExpenseClaim.ClaimDetails.bConfirmed = false;
                if (!Vacancies.ExpenseClaim.ClaimDetails.IsConfirmed())
                {
                    AlertDialog.Builder builder2 = new AlertDialog.Builder(this);
                    builder2.SetMessage("Please confirm your claim details are correct before sending.");
                    builder2.SetPositiveButton(Resource.String.ok, delegate
                    {
                        Intent intent = new Intent(this, typeof(claimdetails));
                        StartActivity(intent);
                    });
                    builder2.Show();
                    return;
                }
                // The user must accept an employment and expenses-policy declaration; choosing no
                // just closes the dialog and nothing is sent.
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetMessage("I declare that the expenses I have claimed were incurred wholly, necessarily and exclusively in the execution of my duties as an employee of Fernhill. I confirm that I have read and understood the Fernhill expenses policy as found in the information section of this App and agree that I will comply with the policy and explanatory notes.");
                builder.SetNegativeButton(Resource.String.no, delegate
                {
                    return;
                });
                builder.SetPositiveButton(Resource.String.ok, delegate
                {
                // send pics first, if ALL are sent then...
                    ProgressDialog progress = ProgressDialog.Show(this, "Sending Receipts         ", "Please Wait...", true);
                    // Everything below runs off the UI thread, so each progress or alert dialog
                    // change is posted with RunOnUiThread. The r, url and PageHTMLBytes values
                    // captured from the outer method are reused here.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                /// Code that should get executed asynchronously
                        r = "";
                        // The receipt's FileName is appended to this base URL for each upload.
                        url = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=expenseimage2&GUID=" + Vacancies.strGUID + "&FileName=";
                        int nIm = 0;
                        foreach(var c in  Vacancies.ExpenseClaim.m_Categories)
                        {
                            foreach(var e in c.m_Expenses)
                            {
                                if (e.Receipts != null)
                                {
                                    foreach(var im in e.Receipts)
                                    {
                                        try
                                        {
                                            // Receipts already marked bSavedOnServer are skipped,
                                            // so a retry after a failed send uploads only those
                                            // not yet stored. The flag is set only after
                                            // UploadFile returns without throwing.
                                            if (!im.bSavedOnServer)
                                            {
                                                byte[] result = myWebClient.UploadFile(url + im.FileName, im.strPath);
                                                r = System.Text.Encoding.UTF8.GetString(result);
                                                im.bSavedOnServer = true;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // The first failed upload stops the whole send: the
                                            // progress dialog is closed, the claim is saved and
                                            // the error text is shown, and the claim JSON is never
                                            // posted.
                                            RunOnUiThread(() =>
                                            {
                                                progress.Dismiss();
                                                DefaultExpenses.Save();
                                                AlertDialog.Builder builder4 = new AlertDialog.Builder(this);
                                                builder4.SetMessage("Claim Submit Failed. Please try again." + ex.Message);
                                                builder4.SetPositiveButton(Resource.String.ok, delegate
                                                {
                                                    return;
                                                });
                                                builder4.Show();
                                            });
                                            return;
                                        }
                                        // The counter rises for every receipt visited, including
                                        // ones skipped as already uploaded, and the progress
                                        // dialog is replaced to show it.
                                        nIm++;
                                        RunOnUiThread(() => 
                                        {
                                            progress.Dismiss();
                                            progress = ProgressDialog.Show(this, "Uploading Receipts " +   nIm.ToString() , "Please Wait...", true);
                                        });
                                    }
                                }
                            }
                        }
                        // Posting begins only after every receipt has either uploaded or been
                        // skipped.
                        RunOnUiThread(() => 
                        {
                           progress.Dismiss();
                           progress = ProgressDialog.Show(this, "Sending Claim       ", "Please Wait...", true);
                        });

                        // The whole claim is serialised with Json.NET and sent as the single form
                        // field "Data" in a POST.
                        string json = JsonConvert.SerializeObject(Vacancies.ExpenseClaim);
                         url = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=expense&GUID=" + Vacancies.strGUID;
                        WebClient webClient = new WebClient();
                        NameValueCollection parameters = new NameValueCollection();
                        // A thrown exception and an empty reply are both turned into an empty r,
                        // so both lead to the same failure dialog below.
                        parameters.Add("Data", json);
                        try
                        {
                            PageHTMLBytes = webClient.UploadValues(url, "POST", parameters);
                            r = oUTF8.GetString(PageHTMLBytes);
                        }
                        catch (Exception)
                        {
                            r = "";
                        }
                        // On failure the claim is saved and kept as it is, so the user can send it
                        // again later.
                        if (string.IsNullOrEmpty(r))
                        {
                            RunOnUiThread(() => 
                            {
                                progress.Dismiss();
                                DefaultExpenses.Save();

                                AlertDialog.Builder builder2 = new AlertDialog.Builder(this);
                                builder2.SetMessage("Claim Submit Failed. Please try again.");
                                builder2.SetPositiveButton(Resource.String.ok, delegate
                                {
                                    return;
                                });
                                builder2.Show();
                            });
                        return;
                        }
                        // After a non-empty reply, a copy of the claim JSON is written to a file
                        // in the app's personal folder. The name is "Claim" followed by the
                        // current time in dd-MM-yyyy_hh-mm-ss form, where hh is the 12-hour clock.
                        string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                        string filename = System.IO.Path.Combine(path, "Claim" + System.DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss"));
                        // Create the file.
                        StreamWriter fileOpen = new StreamWriter(filename);
                        fileOpen.Write(JsonConvert.SerializeObject(Vacancies.ExpenseClaim));
                        fileOpen.Close();
                        // The claim is replaced by an empty one, but the vehicle and the claim
                        // details carry over. The details are marked unconfirmed, so the next
                        // claim must be confirmed again before it is sent.
                        var v =  Vacancies.ExpenseClaim.Vehicle;
                        BaseExpense cd = Vacancies.ExpenseClaim.ClaimDetails;
                        cd.bConfirmed = false;
                        Vacancies.ExpenseClaim = DefaultExpenses.Empty();
                        Vacancies.ExpenseClaim.ClaimDetails = cd;
                        Vacancies.ExpenseClaim.Vehicle = v;
                        DefaultExpenses.Save();
                        // The redraw makes the calendar query the now empty claim, so dates lose
                        // their expense marks.
                        RunOnUiThread(() => 
                        {
                            progress.Dismiss();
		                    calendarView.Redraw();      // force any expenses to red

                        AlertDialog.Builder builder3 = new AlertDialog.Builder(this);
						builder3.SetMessage("Your expense claim has been submitted.");
						builder3.SetPositiveButton(Resource.String.ok, delegate {
							return;
						});
						builder3.Show();
                        });
                    });
                    
                });
                builder.Show();
            }
            else
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetMessage("Please Login to send your claim.");
                builder.SetPositiveButton(Resource.String.ok, delegate
                {
                    Intent intent = new Intent(this, typeof(Profile));
                    StartActivity(intent);
                    return;
                });
                builder.Show();
            }
        }

        /// <summary>
        /// Opens the tapped expense for editing. The ExpenseEx row carries the category index and
        /// the row index within that category, and these are passed through Vacancies.ExpenseCatID
        /// and Vacancies.ExpenseRow rather than as intent extras.
        /// </summary>
        private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var selectedExpense = Ea.GetItemAtPosition(e.Position);
            Vacancies.ExpenseCatID = selectedExpense._nSection;
            Vacancies.ExpenseRow = selectedExpense._nRow;
            Intent intent = new Intent(this, typeof(ExpenseView));
            intent.PutExtra("bEdit", true);
            StartActivityForResult(intent, 0);
        }
        /// <summary>
        /// Builds the screen and wires the calendar. The order matters: lst must be found before
        /// HasExpense runs, because HasExpense binds the list adapter. Vacancies.ExpenseDate is set
        /// to today first, so HasExpense(DateTime.Now.Date) takes the branch that creates Ea before
        /// NotifyDataSetChanged is called on it.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            // Caption and the content view are set before base.OnCreate runs.
            Caption = "Standard - Expenses";
            SetContentView(Resource.Layout.ExpenseList3);
            base.OnCreate(bundle);
            Vacancies.ExpenseDate = DateTime.Today;
            // The shared claim is loaded from DefaultExpenses only the first time; later visits
            // reuse the one already held in Vacancies.
            if (Vacancies.ExpenseClaim == null)
            {

                Vacancies.ExpenseClaim = DefaultExpenses.Get();
            }
            // The window background is either the shared background image or the plain window
            // colour, depending on Vacancies.bImages.
            view = (ViewGroup)Window.PeekDecorView();
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
                view.SetBackgroundColor(Vacancies.WindowColor);
            var vTop = FindViewById<View>(Resource.Id.top_bit);
            vTop.SetBackgroundColor(Vacancies.TintColor);
            Button but = (Button)view.FindViewById(Resource.Id.never);
            but.SetTextSize(Android.Util.ComplexUnitType.Pt, 6);
            helper.ButtonColor(but);
            but.Visibility = ViewStates.Visible;
            // This button opens expenselist with NewTask and SingleTop flags; the other button
            // starts SendClaim.
            but.Click += delegate
            {
                Intent intent = new Intent(this, typeof(expenselist));
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
      	        StartActivity(intent);
            };
            Button butnext = (Button)view.FindViewById(Resource.Id.includes);
            butnext.SetTextSize(Android.Util.ComplexUnitType.Pt, 6);
            butnext.Click += delegate
            {
                SendClaim();
            };
            helper.ButtonColor(butnext);
            butnext.Visibility = ViewStates.Visible;
            lst = FindViewById<ListView>(Resource.Id.expenses);
            lst.ItemClick += listView_ItemClick;

            HasExpense(DateTime.Now.Date);
            Ea.NotifyDataSetChanged();
            calendarView = FindViewById<CalendarMonthView>(Resource.Id.calendarView1);
            calendarView.SetDate(DateTime.Now, true);

            // Set Action to perform when the user selects a date on the month view:
            calendarView.OnDateSelect = new Action<DateTime>((date) =>
            {
                // Selecting a date only records it; the list follows on the next redraw, when
                // HasExpense sees that date equal to Vacancies.ExpenseDate.
                Vacancies.ExpenseDate = date;
            });

            // Set Action to perform when user selects another Month on month view:
            calendarView.OnMonthChanged = new Action<DateTime>((obj) =>
            {
                Console.WriteLine("Month changed! New date: {0}", obj.ToShortDateString());
            });

            // Set function that returns whether the date is available or not. Only today and earlier dates are available.
            calendarView.IsDateAvailable = new Func<DateTime, bool>((date) =>
            {
                // Dates after today can't be selected, so expenses can only be viewed or added for
                // today and earlier.
                if (date.Date <= DateTime.Today.Date)
                    return true;
                else
                    return false;
            });

            // Function tells the control whether to show an event indicator or not.
            calendarView.IsDateMarked = new Func<DateTime, bool>((date) =>
            {
                return true;
            });
            // Called by the calendar for each date it draws. Besides returning whether the date
            // has expenses, it refreshes the day list whenever the date is the selected one.
            calendarView.IsDateExpense = new Func<DateTime, bool>((date) =>
            {
                bool bOk = HasExpense(date);
                Ea.NotifyDataSetChanged();

                return bOk;
            });

        }
    }
    /// <summary>
    /// Expandable-list adapter over a dictionary that maps each group title to its child strings;
    /// each child is shown as two texts split at its first comma.
    /// </summary>
    class ExpenseListAdapter : BaseExpandableListAdapter
    {
        private Dictionary<string, List<string>> _dictGroup;
        private List<string> _lstGroupID;
        private Activity _activity;

        public ExpenseListAdapter(Activity activity, Dictionary<string, List<string>> dictGroup)
        {
            _dictGroup = dictGroup;
            _activity = activity;
            // The group order is taken from the dictionary keys once, when the adapter is built;
            // keys added to the dictionary later are counted by GroupCount but have no position in
            // this list.
            _lstGroupID = dictGroup.Keys.ToList();
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return _dictGroup[_lstGroupID[groupPosition]][childPosition];
        }

        /// <summary>
        /// Ids are just positions, and HasStableIds reports them as stable to the list view.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return _dictGroup[_lstGroupID[groupPosition]].Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            string childText = _dictGroup[_lstGroupID[groupPosition]][childPosition];

            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.expenserow, null);
            }

            TextView txtLeft = convertView.FindViewById<TextView>(Resource.Id.textView1);
            TextView txtRight = convertView.FindViewById<TextView>(Resource.Id.textView2);

            txtLeft.SetTextColor(Color.Black);
            txtRight.SetTextColor(Color.Black);
            // The child string is split at its first comma. "Taxi,12.50" shows "Taxi" on the left
            // and "12.50" on the right; text with no comma fills the left side and leaves the
            // right side empty.
            var right = childText;
            int pos = right.IndexOf(",");
            var left = "";
            if (pos == -1)
            {
                left = right;
                right = "";
            }
            else
            {
                left = right.Substring(0, pos);
                right = right.Substring(pos + 1);
            }
            txtLeft.SetText(left, TextView.BufferType.Normal);
            txtRight.SetText(right, TextView.BufferType.Normal);
            return convertView;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return _lstGroupID[groupPosition];
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        /// <summary>
        /// Group headers show the key text unchanged in a single text view.
        /// </summary>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            string groupText = _lstGroupID[groupPosition];

            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.expenseheaderrow, null);
            }
            TextView txtView = convertView.FindViewById<TextView>(Resource.Id.textView);
            txtView.SetText(groupText, TextView.BufferType.Normal);
            return convertView;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override int GroupCount
        {
            get { return _dictGroup.Count; }
        }

        public override bool HasStableIds
        {
            get { return true; }
        }
    }
    /// <summary>
    /// Works like ExpenseListAdapter, but a child's first character is a marker and the group
    /// headers are split in two at a comma.
    /// </summary>
    class ExpendListAdapter : BaseExpandableListAdapter
    {
        private Dictionary<string, List<string>> _dictGroup;
        private List<string> _lstGroupID;
        private Activity _activity;

        public ExpendListAdapter(Activity activity, Dictionary<string, List<string>> dictGroup)
        {
            _dictGroup = dictGroup;
            _activity = activity;
            _lstGroupID = dictGroup.Keys.ToList();
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return _dictGroup[_lstGroupID[groupPosition]][childPosition];
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return _dictGroup[_lstGroupID[groupPosition]].Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            string childText = _dictGroup[_lstGroupID[groupPosition]][childPosition];

            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.expenserow, null);
            }

            TextView txtLeft = convertView.FindViewById<TextView>(Resource.Id.textView1);
            TextView txtRight = convertView.FindViewById<TextView>(Resource.Id.textView2);

            txtLeft.SetTextColor(Color.Black);
            txtRight.SetTextColor(Color.Black);
            // Each child needs at least one character, because its first character is read as a
            // marker. A leading "*" or "_" is removed and the row keeps its normal typeface; any
            // other first character is kept and both texts are made bold.
            var right = childText;
            if (right.Substring(0, 1) == "*")
            {
                right = right.Substring(1);
            }
            else
                if (right.Substring(0, 1) == "_")
                {
                    right = right.Substring(1);
                }
                else
                {
                    txtLeft.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                    txtRight.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                }
    
            // The remaining text is split at its first comma, so "*Parking,4.00" shows "Parking"
            // and "4.00" in the normal typeface.
            int pos = right.IndexOf(",");
            var left = "";
            if (pos == -1)
            {
                left = right;
                right = "";
            }
            else
            {
                left = right.Substring(0, pos);
                right = right.Substring(pos + 1);
            }
            txtLeft.SetText(left, TextView.BufferType.Normal);
            txtRight.SetText(right, TextView.BufferType.Normal);
            return convertView;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return _lstGroupID[groupPosition];
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            string groupText = _lstGroupID[groupPosition];

            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.expenseheader, null);
            }

            // The group key is split at its first comma; "Mileage,45.00" gives "Mileage" on the
            // left and "45.00" on the right.
            int pos = groupText.IndexOf(",");
            string left = groupText.Substring(0, pos);
            var right = groupText.Substring(pos + 1);

            TextView txtLeft = convertView.FindViewById<TextView>(Resource.Id.textView1);
            TextView txtRight = convertView.FindViewById<TextView>(Resource.Id.textView2);
            txtLeft.SetText(left, TextView.BufferType.Normal);
            txtRight.SetText(right, TextView.BufferType.Normal);
            return convertView;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override int GroupCount
        {
            get { return _dictGroup.Count; }
        }

        public override bool HasStableIds
        {
            get { return true; }
        }
    }
    /// <summary>
    /// Form for PAYE tax settings. Each element starts from a value in the user defaults store, and
    /// the OK button writes the edited values back under the same keys.
    /// </summary>
    [Activity(Label = "", WindowSoftInputMode = Android.Views.SoftInput.AdjustPan)]
    public class payesettings : DialogActivity
    {
        /// <summary>
        /// These static initial values are read once; OnCreate builds every element again from the
        /// stored defaults, so the form shows values saved since the class was first loaded.
        /// </summary>
        static BooleanElement monthly = new BooleanElement("Monthly Calculation", NSUserDefaults.StandardUserDefaults.IntForKey("Monthly") == 1);
        static EntryElement taxcode = new EntryElement("Tax Code", NSUserDefaults.StandardUserDefaults.StringForKey("TaxCode")) { Numeric = true };
        static MonoDroid.Dialog.RadioGroup age = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("Age"));
        static MonoDroid.Dialog.RadioGroup cis = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("CIS"));
        EntryElement margin = new EntryElement("Margin", NSUserDefaults.StandardUserDefaults.StringForKey("Margin")) { NumericDecimal = true, Numeric = true };
        EntryElement hours = new EntryElement("Hours per week", NSUserDefaults.StandardUserDefaults.StringForKey("Hours")) { NumericDecimal = true, Numeric = true };
        EntryElement expenses = new EntryElement("Expense Amount", NSUserDefaults.StandardUserDefaults.StringForKey("Expense")) { NumericDecimal = true, Numeric = true };

        static MonoDroid.Dialog.RadioGroup tl = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("tln"));
        static MonoDroid.Dialog.RadioGroup nl = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("nln"));

        protected override void OnCreate(Bundle bundle)
        {
            monthly = new BooleanElement("Monthly Calculation", NSUserDefaults.StandardUserDefaults.IntForKey("Monthly") == 1);
            taxcode = new EntryElement("Tax Code", NSUserDefaults.StandardUserDefaults.StringForKey("TaxCode")) { Numeric = true };
            age = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("Age"));
            cis = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("CIS"));
            margin = new EntryElement("Margin", NSUserDefaults.StandardUserDefaults.StringForKey("Margin")) { NumericDecimal = true, Numeric = true };
            hours = new EntryElement("Hours per week", NSUserDefaults.StandardUserDefaults.StringForKey("Hours")) { NumericDecimal = true, Numeric = true };
            expenses = new EntryElement("Expense Amount", NSUserDefaults.StandardUserDefaults.StringForKey("Expense")) { NumericDecimal = true, Numeric = true };
            tl = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("tln"));
            nl = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("nln"));
            // InitializeRoot runs before base.OnCreate, so Root is already set when the base
            // class's OnCreate runs.
            this.InitializeRoot();
            base.OnCreate(bundle);
            Button btnok = FindViewById<Button>(Resource.Id.ok);
            btnok.SetTextSize(Android.Util.ComplexUnitType.Pt, 6);
            helper.ButtonColor(btnok);
            btnok.Visibility = ViewStates.Visible;
            // Saves every field, including hours, margin and expenses even when their section is
            // hidden, then returns Result.Ok to the calling activity. The radio groups store both
            // the selected index (nln, tln) and the selected value (NIL, TL).
            btnok.Click += delegate {
                NSUserDefaults.StandardUserDefaults.SetString(expenses.Value, "Expense");
                NSUserDefaults.StandardUserDefaults.SetString(hours.Value, "Hours");
                NSUserDefaults.StandardUserDefaults.SetString(margin.Value, "Margin");
                NSUserDefaults.StandardUserDefaults.SetString(taxcode.Value, "TaxCode");
                NSUserDefaults.StandardUserDefaults.SetInt(monthly.Value ? 1 : 0, "Monthly");
                NSUserDefaults.StandardUserDefaults.SetInt(age.Selected, "Age");
                NSUserDefaults.StandardUserDefaults.SetInt(cis.Selected, "CIS");
                NSUserDefaults.StandardUserDefaults.SetInt(nl.Selected, "nln");
                NSUserDefaults.StandardUserDefaults.SetInt(tl.Selected, "tln");
                NSUserDefaults.StandardUserDefaults.SetString(tl.SelectedValue, "TL");
                NSUserDefaults.StandardUserDefaults.SetString(nl.SelectedValue, "NIL");

                Intent returnIntent = new Intent();
				SetResult(Android.App.Result.Ok, returnIntent);
                Finish();
			};
        }
        /// <summary>
        /// Builds the form: one tax section holding the monthly switch, the tax code and two radio
        /// sub-screens, the tax letter and the NI letter. Each radio group's stored index selects
        /// the matching entry in its list.
        /// </summary>
        void InitializeRoot()
        {
            Root = new RootElement("PAYE Settings") {
					new Section ("Tax Information"){
                    monthly,taxcode,
                        new RootElement("Tax Letter",tl)  {
                        new Section() {
                        new RadioElement ("L","xdesert"),
                        new RadioElement ("D0", "xdesert"),
                        new RadioElement ("D", "xdesert"),
                        new RadioElement ("K", "xdesert"),
                        new RadioElement ("NT", "xdesert"),
                        new RadioElement ("BR", "xdesert"),
                        new RadioElement ("T", "xdesert"),
                        new RadioElement ("Y", "xdesert"),
                       }
                        },
                        new RootElement("NI Letter",nl)  {
                        new Section() {
                        new RadioElement ("A","desert" ),
                        new RadioElement ("B", "desert" ),
                        new RadioElement ("C", "desert"),
                        new RadioElement ("D", "desert"),
                        new RadioElement ("E", "desert"),
                        new RadioElement ("G", "desert"),
                        new RadioElement ("J", "desert"),
                        new RadioElement ("L", "desert"),
                        new RadioElement ("S", "desert"),
                        }
                        },
				}
            };
            // The hours, margin and expense fields appear only when Vacancies.advance is set.
            if (Vacancies.advance)
                Root.Add(new Section() { hours, margin, expenses });
        }
    }
}

/*
 * Collects a colleague referral through an entry form and uploads it; for agency 3079 the same
 * form is used to register a vacancy. Submitting validates the four required fields, joins all
 * values with "<br/>" separators and posts them to the agency API URL. A successful reply opens a
 * confirmation dialog that can either close the screen or ring the agency. Messages are shown
 * through one reusable managed dialog whose text is stored in dialogMessage and applied in
 * OnPrepareDialog.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;
using RadioGroup = MonoDroid.Dialog.RadioGroup;
using datamap;
using Vici.CoolStorage;
using System.IO;

namespace belreria
{
    [Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class RefCandidate : DialogActivity
    {
        private EntryElement First;
        private EntryElement Last;
        private EntryElement EmailAddress;
        private EntryElement PhoneNo;
        private EntryElement Title;
        private EntryElement Location;
        private ImageButtonElement be;
        private RadioGroup JobType;
        private Action asend;

        protected Android.App.Dialog currentDialog;
        private string dialogMessage;
        protected const int MESSAGE_DIALOG = 2;
        protected override Android.App.Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case 3: // Submit Confirmation
                    Android.App.AlertDialog.Builder builder0 = new Android.App.AlertDialog.Builder(this);
                    if (Vacancies.nAgency == 3079)
                    {
                        builder0.SetMessage("Thank you for registering, we will contact you within 24 hours.");
                    }
                    else
                    {
                        // For agencies other than 3079, nIRet set to 1 selects the Welsh wording.
                        builder0.SetMessage(Vacancies.nIRet == 1 ? "Diolch i chi am gyfeirio." : "Thank you for Referring.");
                    }
                    builder0.SetPositiveButton(Resource.String.ok, (a, b) =>
                    {
                        Intent intent1 = new Intent();
                        // Reports Ok to the activity that started this screen before closing.
                        SetResult(Result.Ok, intent1);
                        Finish();
                    });
                    builder0.SetNegativeButton("Ring Us", (a, b) =>
                    {
                        // Uses the telephone number of the agency's first office, which agency
                        // 3188 overrides with a fixed number.
                        string strTel = CSObject.ReadSafe<datamap.Agency>(belreria.Vacancies.nAgency).Offices[0].Telephone;
                        if (Vacancies.nAgency == 3188)
                            strTel = "01632960123";
                        // Devices that cannot place calls are shown the number instead of dialling
                        // it.
                        if (!belreria.Vacancies.IsPhone(this))
                        { showCustomDialog( "Please Ring " + strTel); return; }
                        Intent IC = new Intent(Android.Content.Intent.ActionCall);
                        IC.SetData(Android.Net.Uri.Parse("tel:" + strTel));
                        this.StartActivity(IC);
                    });
                    return builder0.Create();
                case 4: // Login warning
                    Android.App.AlertDialog.Builder builder4 = new Android.App.AlertDialog.Builder(this);
                    builder4.SetMessage("Please register or login to refer a Colleague.");
                    builder4.SetNegativeButton(belreria.Vacancies.Find("Close"), (a, b) => {
                        Intent x0 = new Intent(this, typeof(Social));
                        this.StartActivity(x0);
                    });
                    return builder4.Create();
                case MESSAGE_DIALOG: // Generic message dialog
                    Android.App.AlertDialog.Builder builder1 = new Android.App.AlertDialog.Builder(this);
                    // A blank placeholder is set when the dialog is created; the real text is
                    // filled in by OnPrepareDialog before each showing.
                    builder1.SetMessage("                                 ");
                    builder1.SetPositiveButton(Resource.String.btnClose, (a, b) => { });
                    return builder1.Create();
                default:
                    break;
            }
            return base.OnCreateDialog(id);
        }

        protected override void OnPrepareDialog(int id, Android.App.Dialog dialog, Android.OS.Bundle args)
        {
            if (id == MESSAGE_DIALOG)
            {
                AlertDialog alertDialog = (AlertDialog)dialog;
                // Managed dialogs are created only once per id, so updating the text here is what
                // lets each call to showCustomDialog show a different message.
                alertDialog.SetMessage(dialogMessage);
                currentDialog = dialog;
            }
            else
            {
                base.OnPrepareDialog(id, dialog, args);
            }
        }

        protected void showCustomDialog(string text)
        {
            // Closes any message that is still visible before the next one is shown.
            dismissDialog();
            dialogMessage = text;
            ShowDialog(MESSAGE_DIALOG);
        }

        protected void dismissDialog()
        {
            if (currentDialog != null)
            {
                if (currentDialog.IsShowing)
                {
                    currentDialog.Dismiss();
                }
            }
        }


        protected override void OnCreate(Bundle bundle)
        {
            // For agency 3188, the hint is shown only once, because the flag is stored before the
            // dialog is shown.
            if (Vacancies.nAgency == 3188 && !NSUserDefaults.StandardUserDefaults.BoolForKey("FMRefer"))
            {
                NSUserDefaults.StandardUserDefaults.SetBool(true, "FMRefer");
                showCustomDialog("Please enter the details of your referral and hit submit.");
            }
            if (bundle != null)
            {
                Vacancies.nAgency = bundle.GetInt("Agency");
                Vacancies.TitleColor = Color.ParseColor(Resources.GetString(Resource.String.TitleColor));
                Vacancies.TintColor = Color.ParseColor(Resources.GetString(Resource.String.TintColor));
                Vacancies.WindowColorA = Color.ParseColor(Resources.GetString(Resource.String.WindowColorA));
                Vacancies.MenuColor = Color.ParseColor(Resources.GetString(Resource.String.MenuColor));
                Vacancies.WindowColor = Color.ParseColor(Resources.GetString(Resource.String.WindowColor));
                Vacancies.TextColor = Color.ParseColor(Resources.GetString(Resource.String.TextColor));
                Vacancies.HeadlineColor = Color.ParseColor(Resources.GetString(Resource.String.HeadlineColor));
                Vacancies.ButtonColor = Color.ParseColor(Resources.GetString(Resource.String.ButtonColor));
            }
            First = new EntryElement("First Name", "First Name", "");
            Last = new EntryElement("Last Name", "Last Name", "");
            EmailAddress = new EntryElement("Email Address", "Email", "") { EmailAddress = true };
            PhoneNo = new EntryElement("Phone No", "Phone", "") { PhoneNumber = true };
            if (Vacancies.nAgency == 3079)
            { Title = new EntryElement("Job Title", "Title", ""); }
            else
            { Title = new EntryElement("Current Job", "Title", ""); }
            Location = new EntryElement("Location", "Location", "");
            // Index 0 selects the first option, "Permanent", by default.
            JobType = new RadioGroup("desert", 0);

            string strCaption = "Refer Colleague";
            string strSection = "Colleague Details";
            if (Vacancies.nAgency == 3079)
            {
                strCaption = "Register Vacancy";
                strSection = "Vacancy Details";
            }

            InitializeRoot(strCaption,strSection);
            base.OnCreate(bundle);
            // Depends on base.OnCreate having already set up the layout that contains the header
            // view.
            TextView tv = FindViewById<TextView>(Resource.Id.header);
            tv.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;

            // Assigned after InitializeRoot, but the send button calls asend only when tapped, so
            // the delegate is set by then.
            asend = delegate
            {
                 string strFirst = First.Value;
                // Checks run in order and stop at the first empty required field; the job title
                // and location are optional.
                if (String.IsNullOrEmpty(strFirst))
                { showCustomDialog("Please enter First Name"); return; }
                string strLast = Last.Value;
                if (String.IsNullOrEmpty(strLast))
                { showCustomDialog("Please enter Last Name"); return; }
                string strEmail = EmailAddress.Value;
                if (String.IsNullOrEmpty(strEmail))
                { showCustomDialog("Please enter Email Address"); return; }
                string strPhone = PhoneNo.Value;
                if (String.IsNullOrEmpty(strPhone))
                { showCustomDialog("Please enter Phone No"); return; }
                string strTitle = Title.Value;
                string strLocation = Location.Value;
                string strJob = JobType.SelectedValue;
                // Every value is followed by "<br/>", so "Ann" and "Lee" start the payload as
                // "Ann<br/>Lee<br/>".
                string strData2 = strFirst + "<br/>" + strLast + "<br/>" + strEmail + "<br/>" + strPhone + "<br/>" + strTitle + "<br/>" + strLocation + "<br/>" + strJob + "<br/>";
                string strUrl = "";
                // Only the Request parameter differs: RegVac for agency 3079 and RefCol for
                // everyone else.
                if (Vacancies.nAgency == 3079)
                { strUrl = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=RegVac&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId; }
                else
                { strUrl = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=RefCol&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId; }
                string strDone = Vacancies.uploadWeb(strUrl, "Details", strData2, false);
                // An empty reply from the upload leaves the form open without a confirmation.
                if (String.IsNullOrEmpty(strDone))
                { return; }
                          ShowDialog(3);

            };
        }

        private void InitializeRoot(string strTitle,string strSub)
        {
       
            be = new ImageButtonElement("sSend.png", delegate { asend(); },this);
            // The job type is a nested radio list bound to JobType, with Permanent and Contract as
            // the choices.
            Root = new RootElement(strTitle){new Section(strSub){ First, Last, EmailAddress, PhoneNo, Title, Location, new RootElement("Job Type", JobType){new Section (){new RadioElement("Permanent"), new RadioElement("Contract")}} ,be}};
        }
    }
}

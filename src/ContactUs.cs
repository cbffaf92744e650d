/*
 * Builds a MonoDroid.Dialog form whose first section depends on the Job preference read in
 * OnCreate: either the current vacancy's title and reference, or a picker of enquiry topics. Send
 * checks the topic and the message, requires sign-in, then posts both to the agency API and reads
 * the reply as a status result. Error texts go through one reused alert, MESSAGE_DIALOG, which
 * gets its text from dialogMessage each time it is prepared. Dialogs 3 and 4 handle success and
 * the not-signed-in case.
 */
using System;
using System.Web;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;
using datamap;
using Vici.CoolStorage;
using Newtonsoft.Json;

namespace belreria
{
    // a message to the agency (home tile, NSUserDefaults Job = No) or about the job on show (a job page's #contact, Job = Yes);
    // sent as a messagecall, like CallBackInfo's call-back request
    [Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ContactUs : DialogActivity
    {
        private bool bJob;
        private string strRegarding = "";
        private EntryElement messageEntry;

        /// <summary>
        /// The message alert last prepared, kept so a new message can dismiss it before showing
        /// again.
        /// </summary>
        protected Dialog currentDialog;
        private string dialogMessage;
        protected const int MESSAGE_DIALOG = 2;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Vacancies.DoMenu(this, item.ItemId, -1);
            Finish();
            return true;
        }

        protected override Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case MESSAGE_DIALOG:
                    // Android creates this dialog once and reuses it, so OnPrepareDialog puts
                    // dialogMessage into it before each showing.
                    var alert = new AlertDialog.Builder(this);
                    alert.SetMessage("                                 ");
                    alert.SetPositiveButton(Resource.String.btnClose, (a, b) => { });
                    return alert.Create();
                case 3: // sent
                    var alert2 = new AlertDialog.Builder(this);
                    alert2.SetMessage(Vacancies.nIRet == 1 ? "Diolch. Mae eich neges wedi'i hanfon. Byddwn yn cysylltu â chi cyn gynted â phosibl." : "Thank You. Your message has been sent. We will be in touch as soon as possible.");
                    alert2.SetPositiveButton(Resource.String.OK, (a, b) =>
                    {
                        // Returns Ok to the screen that started this one, then closes.
                        SetResult(Result.Ok, new Intent());
                        Finish();
                    });
                    alert2.SetNegativeButton("Ring Us", (a, b) =>
                    {
                        // Takes the phone number of the current agency's first office; only a
                        // phone places the call, any other device is shown the number instead.
                        string strTel = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency).Offices[0].Telephone;
                        if (!Vacancies.IsPhone(this))
                        {
                            showCustomDialog("Please Ring " + strTel);
                            return;
                        }
                        var intent = new Intent(Intent.ActionCall);
                        intent.SetData(Android.Net.Uri.Parse("tel:" + strTel));
                        StartActivity(intent);
                    });
                    return alert2.Create();
                case 4: // not signed in
                    var alert4 = new AlertDialog.Builder(this);
                    alert4.SetMessage(Vacancies.nIRet == 1 ? "Mewngofnodwch neu cofrestrwch i gysylltu â ni." : "Please register or login to contact us.");
                    alert4.SetNegativeButton(Vacancies.Find("Close"), (a, b) =>
                    {
                        Intent x0 = new Intent(this, typeof(Social));
                        // SingleTop reuses a Social screen already on top instead of stacking
                        // another.
                        x0.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
                        StartActivity(x0);
                    });
                    return alert4.Create();
            }
            return base.OnCreateDialog(id);
        }

        protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
        {
            if (id == MESSAGE_DIALOG)
            {
                ((AlertDialog)dialog).SetMessage(dialogMessage);
                currentDialog = dialog;
            }
            else
            {
                base.OnPrepareDialog(id, dialog, args);
            }
        }

        protected void showCustomDialog(string text)
        {
            if (currentDialog != null && currentDialog.IsShowing)
            {
                currentDialog.Dismiss();
            }
            dialogMessage = text;
            ShowDialog(MESSAGE_DIALOG);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Read before InitializeRoot so the form is built for the right case; any value other
            // than Yes, including a missing key, gives a general message.
            bJob = NSUserDefaults.StandardUserDefaults.StringForKey("Job") == "Yes";
            InitializeRoot();
            base.OnCreate(bundle);
        }

        void InitializeRoot()
        {
            var root = new RootElement(Vacancies.nIRet == 1 ? "Cysylltu â Ni" : "Contact Us");
            Section section;
            if (bJob)
            {
                Job job = CSObject<Job, int>.ReadSafe(Vacancies.JobID);
                string strTitle = job != null ? job.Title : "";
                // Setting strRegarding here lets Send's topic check pass without a picker; a
                // missing job gives an empty title but keeps the reference.
                strRegarding = "Vacancy " + Vacancies.strJobRef + " - " + strTitle;
                section = new Section(Vacancies.nIRet == 1 ? "Ynglŷn â'r swydd hon" : "About this job");
                section.Add(new StringElement(strTitle, "Ref: " + Vacancies.strJobRef));
            }
            else
            {
                section = new Section();
                PickerElement pickEle = new PickerElement("Regarding", "", new string[] { "General enquiry", "Vacancies", "Registration", "My application", "Other" }, false);
                // Until a topic is picked strRegarding stays empty and Send refuses to go on.
                pickEle.ValueSelected = () =>
                {
                    strRegarding = pickEle.Value;
                };
                section.Add(pickEle);
            }
            messageEntry = new EntryElement("Message", "");
            section.Add(messageEntry);
            section.Add(new ImageButtonElement("Send.png", Send, this));
            root.Add(section);
            Root = root;
        }

        void Send()
        {
            string strMessage = messageEntry.Summary();
            // Checks run topic, then message, then sign-in, so a signed-out user with an empty
            // message is asked for the message first.
            if (string.IsNullOrEmpty(strRegarding))
            {
                showCustomDialog("Please select what your message is regarding.");
                return;
            }
            if (string.IsNullOrEmpty(strMessage))
            {
                showCustomDialog("Please enter a message.");
                return;
            }
            if (!Vacancies.signedin)
            {
                ShowDialog(4);
                return;
            }
            // The agency number is appended straight after strAPI, then the request name, GUID and
            // device id; only the job reference is URL-encoded.
            string strUrl = Vacancies.strAPI + Vacancies.nAgency + "&Request=messagecall&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId;
            if (bJob)
            {
                strUrl += "&Ref=" + HttpUtility.UrlEncode(Vacancies.strJobRef);
            }
            // Topic and message travel as one Details field, joined by <br/> with each newline
            // also turned into <br/>; topic Vacancies and message "Hi\nthere" become
            // Vacancies<br/>Hi<br/>there.
            string strOut = Vacancies.uploadWeb(strUrl, "Details", strRegarding + "<br/>" + strMessage.Replace("\n", "<br/>"), false);
            // An empty reply counts as a failed send.
            if (string.IsNullOrEmpty(strOut))
            {
                showCustomDialog("Message failed. Please try again.");
                return;
            }
            // A reply that does not parse leaves res null and goes on to the sent dialog; only a
            // parsed non-zero errorCode is shown as an error, using its own message when it has
            // one.
            statusresult1 res = null;
            try
            {
                res = JsonConvert.DeserializeObject<statusresult1>(strOut);
            }
            catch (Exception)
            {
            }
            if (res != null && res.errorCode != 0)
            {
                showCustomDialog(string.IsNullOrEmpty(res.errorMessage) ? "Message failed. Please try again." : res.errorMessage);
                return;
            }
            ShowDialog(3);
        }
    }
}

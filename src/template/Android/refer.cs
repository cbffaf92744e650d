/*
 * Sends a friend's name and e-mail for the job in Vacancies.JobID to the agency's web API and
 * reports the outcome. The form is checked on the UI thread, the upload runs on a pool thread, and
 * the JSON answer picks either an error message or a thank-you dialog that closes the screen with
 * Result.Ok. Two managed dialogs carry the messages: MESSAGE_DIALOG is built once and takes its
 * text from dialogMessage each time it is shown, and dialog 3 confirms the send.
 * Vacancies.signedin is checked both when the screen opens and again before sending, and pressing
 * OK on a message while signed out moves to the Social screen.
 */
using System;
using System.Web;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Vici.CoolStorage;
using datamap;
using Newtonsoft.Json;

namespace belreria
{
	// refer a friend for the job on show (AgencyJobItem's refer button and #refer link, signed in):
	// the friend's name and e-mail go to the agency with the job's reference (Request=refer)
	[Activity (Label = "Refer a Friend", WindowSoftInputMode = SoftInput.AdjustResize)]
	public class refer : ActivityA
	{
		/// <summary>
		/// Holds the message dialog last prepared, so showCustomDialog can dismiss it before
		/// showing a new text.
		/// </summary>
		protected Dialog currentDialog;
		string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		EditText friendName;
		EditText friendEmail;
		Job item;

		protected override Dialog OnCreateDialog (int id)
		{
			switch (id)
			{
			case MESSAGE_DIALOG:
				var builder = new AlertDialog.Builder (this);
				// This text is replaced on every show by OnPrepareDialog with dialogMessage.
				builder.SetMessage ("                                 ");
				builder.SetPositiveButton (Resource.String.ok, delegate {
					// Pressing OK after a validation error only closes the message; when signed
					// out it opens Social and also finishes this screen.
					if (!Vacancies.signedin)
					{
						Intent intent = new Intent (this, typeof(Social));
						intent.SetFlags (ActivityFlags.NewTask | ActivityFlags.SingleTop);
						StartActivity (intent);
						Finish ();
					}
				});
				return builder.Create ();
			case 3: // sent
				var builder3 = new AlertDialog.Builder (this);
				// Vacancies.nIRet == 1 picks the first of the two texts.
				builder3.SetMessage (Vacancies.nIRet == 1 ? "Diolch i chi am gyfeirio." : "Thank you for Referring.");
				builder3.SetPositiveButton (Resource.String.ok, delegate {
					// Result.Ok with an empty intent tells the caller the referral went through.
					SetResult (Result.Ok, new Intent ());
					Finish ();
				});
				return builder3.Create ();
			}
			return base.OnCreateDialog (id);
		}
		protected override void OnPrepareDialog (int id, Dialog dialog, Bundle args)
		{
			// Managed dialogs are created once per id and reused, but this runs on every
			// ShowDialog, so the current message is set here.
			if (id == MESSAGE_DIALOG) {
				((AlertDialog)dialog).SetMessage (dialogMessage);
				currentDialog = dialog;
			} else {
				base.OnPrepareDialog (id, dialog, args);
			}
		}
		protected void showCustomDialog (string text)
		{
			// Closes a message still on screen so that only the new one shows.
			if (null != currentDialog && currentDialog.IsShowing) {
				currentDialog.Dismiss ();
			}
			dialogMessage = text;
			ShowDialog (MESSAGE_DIALOG);
		}
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}
		public override bool OnOptionsItemSelected (IMenuItem menuItem)
		{
			Vacancies.DoMenu (this, menuItem.ItemId, -1);
			// The screen closes after any menu choice.
			Finish ();
			return true;
		}

		protected override void OnCreate (Bundle bundle)
		{
			// Below API 11 the title bar is hidden; this must come before SetContentView.
			if (((int)Android.OS.Build.VERSION.SdkInt) < 11)
				this.RequestWindowFeature (WindowFeatures.NoTitle);

			SetContentView (Resource.Layout.refer);
			Caption = GetString (Resource.String.screenTitleReferAFriend);
			base.OnCreate (bundle);

			if (Vacancies.bImages)
				Window.DecorView.SetBackgroundDrawable (Vacancies.background);
			else
				Window.DecorView.SetBackgroundColor (Vacancies.WindowColor);

			// ReadSafe may give null: the label then shows only the reference, e.g. "(J12)" in
			// place of "Nurse (J12)", and the title in the details is left empty.
			item = CSObject<Job, int>.ReadSafe (Vacancies.JobID);
			TextView jobText = FindViewById<TextView> (Resource.Id.textView1);
			jobText.Text = (item != null ? item.Title + " " : "") + "(" + Vacancies.strJobRef + ")";
			jobText.SetTextColor (Vacancies.TextColor);

			FindViewById<TextView> (Resource.Id.labelFriendName).Text = GetString (Resource.String.FriendName);
			FindViewById<TextView> (Resource.Id.labelFriendEmail).Text = GetString (Resource.String.FriendEmail);
			friendName = FindViewById<EditText> (Resource.Id.friendName);
			friendEmail = FindViewById<EditText> (Resource.Id.friendEmail);

			Button ok = FindViewById<Button> (Resource.Id.editOKButton);
			ok.Text = "Send";
			helper.ButtonColor (ok);
			ok.Click += delegate {
				Send ();
			};
			Button cancel = FindViewById<Button> (Resource.Id.editCancelButton);
			cancel.Text = Vacancies.Find ("Cancel");
			helper.ButtonColor (cancel);
			cancel.Click += delegate {
				Finish ();
			};

			// Warns on opening; OK then leads to Social.
			if (!Vacancies.signedin)
				showCustomDialog (GetString (Resource.String.msgReferRegistrationRequired));
		}

		void Send ()
		{
			// Checks run in order (name, then e-mail, then sign-in); the first failure shows its
			// message and nothing is sent.
			string strName = friendName.Text.Trim ();
			if (string.IsNullOrEmpty (strName)) {
				showCustomDialog (GetString (Resource.String.msgErrorRequiredName));
				return;
			}
			string strEmail = friendEmail.Text.Trim ();
			if (string.IsNullOrEmpty (strEmail)) {
				showCustomDialog (GetString (Resource.String.msgErrorRequiredEmail));
				return;
			}
			if (!Vacancies.signedin) {
				showCustomDialog (GetString (Resource.String.msgReferRegistrationRequired));
				return;
			}
			// Only the job reference is URL-encoded; the other values are added as they are.
			string strUrl = Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=refer&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId + "&Ref=" + HttpUtility.UrlEncode (Vacancies.strJobRef) + "&ID=" + Vacancies.JobID.ToString ();
			// The details are sent as one "Details" field with the values joined by <br/>.
			string strDetails = strName + "<br/>" + strEmail + "<br/>" + Vacancies.strJobRef + "<br/>" + (item != null ? item.Title : "") + "<br/>";

			var progress = ProgressDialog.Show (this, "", GetString (Resource.String.msgReferringDialog), true);
			// The upload blocks, so it runs off the UI thread. A JSON parse failure is swallowed
			// and leaves res null, the same as an empty reply.
			ThreadPool.QueueUserWorkItem (delegate {
				string strOut = Vacancies.uploadWeb (strUrl, "Details", strDetails, false);
				statusresult1 res = null;
				try {
					if (!string.IsNullOrEmpty (strOut))
						res = JsonConvert.DeserializeObject<statusresult1> (strOut);
				} catch (Exception) {
				}
				// The dialog calls must run back on the UI thread.
				RunOnUiThread (() => {
					progress.Dismiss ();
					// A null result means no usable reply, a non-zero errorCode shows the server's
					// message (or a general one), and zero shows the thank-you dialog.
					if (res == null)
						showCustomDialog ("There has been a problem. No connection?");
					else if (res.errorCode != 0)
						showCustomDialog (string.IsNullOrEmpty (res.errorMessage) ? "There has been a problem." : res.errorMessage);
					else
						ShowDialog (3);
				});
			});
		}
	}
}

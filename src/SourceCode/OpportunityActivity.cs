/*
 * Builds two list screens by assigning element trees to Root: an opportunities list that shows a
 * one-time hint for one agency, and a call-back form. The form keeps the picked reason under the
 * "Regarding" key, checks the reason and then the message, and uploads both as one string on a
 * pool thread. The reply comes back on the UI thread and shows either a retry message or
 * confirmation dialog 3, which can finish with Result.Ok or offer a phone call.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Graphics;
using Vici.CoolStorage;
using Android.Net;
using MonoDroid.Dialog;
using Android.Locations;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using datamap;

namespace belreria
{
	[Activity(Label = "",WindowSoftInputMode = SoftInput.AdjustResize)]
	public class OpportunityActivity : DialogActivity
	{
		
		/// <summary>
		/// Builds a new alert on every call; the OK handler is empty, so tapping it only closes the
		/// dialog.
		/// </summary>
		void showCustomDialog(string strMessage)
		{
			Android.App.AlertDialog.Builder dialogx = new Android.App.AlertDialog.Builder(this);
			dialogx.SetTitle("Opportunities");
			dialogx.SetMessage(strMessage);
			dialogx.SetPositiveButton(Resource.String.OK, (a, b) => { });
			dialogx.Show();
		}
		protected override void OnResume()
		{
			// Invoked after OnPause or OnStop
			base.OnResume();
		}
		void InitializeRoot()
		{
			Root = Vacancies.Opps(this);
		}
		protected override void OnCreate(Bundle bundle)
		{
			InitializeRoot();
			NSUserDefaults.StandardUserDefaults.SetInt(0, "Opps");
			if (Vacancies.nAgency == 3188)
				if (!NSUserDefaults.StandardUserDefaults.BoolForKey("FOpp"))
				{
					// The flag is stored before the hint is shown, so the hint appears only while
					// the "FOpp" flag is still unset.
					NSUserDefaults.StandardUserDefaults.SetBool(true, "FOpp");
					showCustomDialog("Here’s where you can book your locum days. Just tap on the opportunity then select the dates you’re interested in, hit submit and add any questions for our team.");
				}
			base.OnCreate(bundle);
		}
	}

	[Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
	public class CallBackInfo : DialogActivity
	{
		
		/// <summary>
		/// The last message dialog passed through OnPrepareDialog; dismissDialog uses it to close a
		/// message still on screen before another one is shown.
		/// </summary>
		protected Dialog currentDialog;
		/// <summary>
		/// Text stored by showCustomDialog and copied into the reused managed dialog in
		/// OnPrepareDialog, because OnCreateDialog builds that dialog only once.
		/// </summary>
		private string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}
		protected override Dialog OnCreateDialog(int id)
		{
			switch (id)
			{
				case MESSAGE_DIALOG:
					var alert = new Android.App.AlertDialog.Builder(this);
					// A non-empty placeholder makes the builder create a message view, so
					// OnPrepareDialog can replace the text later.
					alert.SetMessage("                                 ");
					alert.SetPositiveButton(Resource.String.btnClose, (a, b) => { });
					return alert.Create();
				case 3:	//OnCreateDialog is called once, then stored and reused
					var alert2 = new Android.App.AlertDialog.Builder(this);
					alert2.SetMessage("Thank You. Your call back request has been sent. A dedicated team member will be in touch as soon as possible.");
					alert2.SetPositiveButton(Resource.String.OK, 	//OK
					 (a, b) =>
					 {
						 var retIntent = new Intent();
						 SetResult(Result.Ok, retIntent);
						 this.Finish();
					 });
					alert2.SetNegativeButton("Ring Us",
						 (a, b) =>
						 {
							 // Reads the telephone number of the first office in the current
							 // agency record; for agency 3188, a fixed number replaces it.
							 string strTel = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency).Offices[0].Telephone;
							 if(Vacancies.nAgency==3188)
							 {
								 strTel="01632960000";
							 }
							 // On a device without phone capability, the number is shown as text
							 // instead of starting a call.
							 if(Vacancies.IsPhone(this)==false)
							 {
								 showCustomDialog("Please Ring "+strTel);
								 return;
							 }
							 var intent = new Intent(Intent.ActionCall);
							 intent.SetData(Android.Net.Uri.Parse("tel:" + strTel));
							 StartActivity(intent);

						 });
					return alert2.Create();
			}

			return base.OnCreateDialog(id);
		}

		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
		{
			// Runs before every ShowDialog, so the reused message dialog always shows the latest
			// dialogMessage.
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
			dismissDialog();
			dialogMessage = text;
			ShowDialog(MESSAGE_DIALOG);
		}

		protected void dismissDialog()
		{
			if (currentDialog != null && currentDialog.IsShowing)
			{
				currentDialog.Dismiss();
			}
		}
		protected override void OnCreate(Bundle savedInstanceState)
		{
			InitializeRoot();
			base.OnCreate(savedInstanceState);
		}
		void SendAndReport(string strReason, string strMessage)
		{
			// Example: reason "Other" and message "a\nb" give "Other<br/>a<br/>b".
			string strS = (strReason + "<br/>" + strMessage.Replace("\n", "<br/>"));
			System.Threading.ThreadPool.QueueUserWorkItem(o =>
			{
				string strOut = Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency + "&Request=messagecall&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId, "Details", strS, false);
				RunOnUiThread(() =>
				{
					// A null or empty response counts as a failure; any other text counts as
					// success and opens confirmation dialog 3.
					if (string.IsNullOrEmpty(strOut))
					{
						this.showCustomDialog("Message failed. Please try again.");
						return;
					}
					ShowDialog(3);
				});
			});

		}
		void InitializeRoot()
		{
			var mainroot = new RootElement("Call Back");
			var section = new Section() { };
			// Clears the stored reason each time the form is built, so a value picked on an
			// earlier visit cannot pass the check in the Send handler.
			NSUserDefaults.StandardUserDefaults.SetString("", "Regarding");
			PickerElement pickEle = new PickerElement("Regarding", "", new string[] { "Absence request/report", "Hours/Shift", "Pay/Benefits", "Training/Sponsorship", "Contract ending", "Other" }, false);
			pickEle.ValueSelected = () =>
			{
				NSUserDefaults.StandardUserDefaults.SetString(pickEle.Value, "Regarding");
			};
			section.Add(pickEle);
			EntryElement messageEntry = new EntryElement("Message", "");
			section.Add(messageEntry);
			section.Add(new ImageButtonElement("Send.png", () =>
			{
				var strMessage = messageEntry.Summary();
				var strRegarding = NSUserDefaults.StandardUserDefaults.StringForKey("Regarding");
				// The reason is checked before the message, so when both are missing the user sees
				// "Select a reason".
				if (!string.IsNullOrEmpty(strRegarding))
				{
					if (!string.IsNullOrEmpty(strMessage))
					{

						SendAndReport(strRegarding, strMessage);

					}
					else
					{
						showCustomDialog("Please enter a message.");
					}
				}
				else
				{
					showCustomDialog("Select a reason");
				}
			}, this));
			mainroot.Add(section);
			Root = mainroot;
		}

	}
}

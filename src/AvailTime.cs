/*
 * Builds a shift-time form with a Duration picker of preset ranges and two time elements. Picking
 * a preset rewrites both times and locks them, while "Custom" unlocks them for editing. Confirming
 * saves the hours and minutes under FromHour, FromMinute, ToHour and ToMinute in the shared
 * defaults store, sets Vacancies.bInEdit and closes the activity. Messages go through the
 * activity's managed dialogs: showCustomDialog stores the text and OnPrepareDialog applies it.
 */
using System;

using MonoDroid.Dialog;

using datamap;

using Newtonsoft.Json;

using Vici.CoolStorage;
using Android.Content;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.InputMethodServices;
using Android.Graphics;


namespace belreria
{
	/// <summary>
	/// The soft keyboard is shown on entry, and the window pans rather than resizes.
	/// </summary>
	[Activity (Label = "", WindowSoftInputMode = SoftInput.StateVisible|SoftInput.AdjustPan  )]			

	public class AvailTime : DialogActivity
	{
		/// <summary>
		/// The last message dialog prepared is kept here so dismissDialog can close it before
		/// another message is shown.
		/// </summary>
		protected Dialog currentDialog = null;
		protected const int PASSWORD_DIALOG = 1;
		protected const int MESSAGE_DIALOG = 2;
		/// <summary>
		/// showCustomDialog sets this before calling ShowDialog, and OnPrepareDialog copies it into
		/// the dialog.
		/// </summary>
		private string dialogMessage = "";


		public void InitializeRoot()
		{
			this.Root = new RootElement("Select Shift");
			Section section = new Section("");

			TimeElement From = null;
			TimeElement To = null;

			// The stored Duration is reset to "All Day", matching the picker's initial choice, so
			// confirm finds a value even if the user never picks.
			NSUserDefaults.StandardUserDefaults.RemoveObject ("Duration");
			// These defaults equal the "All Day" preset, 09:00 to 18:00, and stay locked until
			// "Custom" is chosen.
			From = new TimeElement("From", DateTime.Today.AddHours(9));
			To = new TimeElement("To", DateTime.Today.AddHours(18));	
			From.bEnabled = false;
			To.bEnabled = false;

			section.Add (From);
			section.Add (To);

			NSUserDefaults.StandardUserDefaults.SetString ("All Day", "Duration");	
			var s = new PickerElement("Duration","All Day", new string[] {"Morning", "Afternoon", "All Day", "Night","Custom"}, false);
			section.Add (s);
			// The handler reads the stored Duration, locks both times again, then applies the
			// preset; for example "Morning" gives 08:00 to 12:00. "Night" sets From to 18:00 and
			// To to 08:00, both dated today.
			s.ValueSelected = () => {

				string strString = NSUserDefaults.StandardUserDefaults.StringForKey ("Duration");		
				From.bEnabled = false;
				To.bEnabled = false;

				switch (strString) {
				case "Morning":
					From.DateValue = DateTime.Today.AddHours(8);
					To.DateValue = DateTime.Today.AddHours(12);	
					break;
				case "Afternoon":
					From.DateValue = DateTime.Today.AddHours(14);
					To.DateValue = DateTime.Today.AddHours(18);	
					break;
				case "All Day":
					From.DateValue = DateTime.Today.AddHours(9);
					To.DateValue = DateTime.Today.AddHours(18);	
					break;
				case "Night":
					From.DateValue = DateTime.Today.AddHours(18);
					To.DateValue = DateTime.Today.AddHours(8);	
					break;
				// "Custom" keeps the current times and only unlocks them.
				case "Custom":
					From.bEnabled = true;
					To.bEnabled = true;
					break;
				}
			};

			// Only the hour and minute of each time are saved; for example From at 14:00 stores
			// FromHour 14 and FromMinute 0.
			var confirm = new ImageButtonElement("btnConfirm.png", () => {

				string strString = NSUserDefaults.StandardUserDefaults.StringForKey ("Duration");		
				if (string.IsNullOrEmpty(strString.Trim()))
				{
					showCustomDialog ("Please select your Duration");
				}
				else {
					int h = From.DateValue.Hour;
					int m = From.DateValue.Minute;
					int h1 = To.DateValue.Hour;
					int m1 = To.DateValue.Minute;

					NSUserDefaults.StandardUserDefaults.SetInt (h, "FromHour");
					NSUserDefaults.StandardUserDefaults.SetInt (m, "FromMinute");
					NSUserDefaults.StandardUserDefaults.SetInt (h1, "ToHour");
					NSUserDefaults.StandardUserDefaults.SetInt (m1, "ToMinute");

					// The flag is set before Finish, so it is already in place when the previous
					// activity comes back.
					Vacancies.bInEdit = true;

					Finish ();
				}
			},this);
			section.Add (confirm);

			this.Root.Add (section);
		}

		protected override void OnCreate (Bundle bundle)
		{
			this.InitializeRoot ();   
			base.OnCreate (bundle);
		}

		protected override Dialog OnCreateDialog(int id)
		{
			if (id == MESSAGE_DIALOG)
			{
				AlertDialog.Builder builder = new AlertDialog.Builder(this);
				// This is a blank placeholder, because managed dialogs are created once per id;
				// the real text is set in OnPrepareDialog on every show.
				builder.SetMessage("                                 ");
				builder.SetPositiveButton(Resource.String.confirm, delegate { });
				return builder.Create();
			}
			return base.OnCreateDialog(id);
		}


		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
		{
			if (id == MESSAGE_DIALOG)
			{
				((AlertDialog)dialog).SetMessage(this.dialogMessage);
				this.currentDialog = dialog;
			}
			else
				base.OnPrepareDialog(id, dialog, args);
		}


		/// <summary>
		/// Closes any visible message and stores the text. It then requests PASSWORD_DIALOG if the
		/// text contains "@", otherwise MESSAGE_DIALOG.
		/// </summary>
		protected void showCustomDialog(string text)
		{
			dismissDialog();

			dialogMessage=text;
			if (text.IndexOf("@") != -1)
				ShowDialog(PASSWORD_DIALOG);
			else
				ShowDialog(MESSAGE_DIALOG);
		}
		/// <summary>
		/// Does nothing until a message dialog has been prepared, or when it is already hidden.
		/// </summary>
		protected void dismissDialog()
		{
			if (this.currentDialog != null && this.currentDialog.IsShowing)
				this.currentDialog.Dismiss();
		}

	}
}

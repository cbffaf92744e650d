/*
 * Handles push messaging and two small pieces of the app. GcmBroadcastReceiver passes GCM
 * registration, message and retry intents to GcmService. GcmService reports tokens to the server
 * through Vacancies.GetWeb, keeps the last token and last alert in the package's private shared
 * preferences, and posts a notification that opens MainActivity. Position is a dialog screen that
 * lists the agency's job categories as radio choices; picking one stores its caption and closes
 * the screen with Result.Ok.
 */
using System;
using System.Data;
using System.Text;
using Android.Content;
using Android.App;
using Android.Locations;
using Android.OS;
using Android.Media;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Preferences;
using Android.Content.Res;
using MonoDroid.Dialog;
using Com.Dropbox.Chooser;
using Gcm.Client;
using Android.Support.V4.App;
using Vici.CoolStorage;
using datamap;

namespace belreria
{
	/// <summary>
	/// Plain holder that pairs a DateTime with an event ID and a colour number; it has no logic of
	/// its own.
	/// </summary>
	public class Date
	{
		public DateTime aDate;
		public int EventID;
		public int nColor;

		public Date (DateTime dt, int ID, int nCol)
		{
			aDate = dt;
			EventID = ID;
			nColor = nCol;
		}
	}

	[BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
	[IntentFilter (new string[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new[] { "prilara.SelteRel" })]
	[IntentFilter (new string[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new[] { "prilara.SelteRel" })]
	[IntentFilter (new string[] { "com.google.android.gcm.intent.RETRY" }, Categories = new[] { "prilara.SelteRel" })]
	public class GcmBroadcastReceiver : GcmBroadcastReceiverBase<GcmService>
	{
		// These sender IDs are handed to the GcmServiceBase constructor in GcmService.
		public static string[] SENDER_IDS = new string[]{"YOUR_GCM_SENDER_ID"};
	}
	
	[Service]
	public class GcmService : GcmServiceBase
	{

		public GcmService() : base(GcmBroadcastReceiver.SENDER_IDS) { }
		
		protected override void OnRegistered (Context context, string registrationId)
		{
			// The new token goes to the server along with the previous one from "lasttoken", then
			// replaces it locally.
			Vacancies.Token = registrationId;
			ISharedPreferences prefs = context.GetSharedPreferences (context.PackageName, FileCreationMode.Private);
			ISharedPreferencesEditor e = prefs.Edit ();
			string oldId = prefs.GetString ("lasttoken", "");
			Vacancies.GetWeb (Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=push&Token=" + registrationId + "&Old=" + oldId, null, false);
			e.PutString ("lasttoken", "" + registrationId);
			e.Commit ();
		}
		
		protected override void OnUnRegistered (Context context, string registrationId)
		{
			// Only the server is told to drop the token. The stored "lasttoken" is left as it is.
			Vacancies.GetWeb (Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=unregister&Token=" + registrationId, null, false);
		}
		
		protected override void OnMessage (Context context, Intent intent)
		{
			StringBuilder sb = new StringBuilder();
			if (intent != null && intent.Extras != null) {
				foreach (string key in intent.Extras.KeySet()) {
					sb.AppendLine(key + "=" + intent.Extras.Get(key).ToString());
				}
			}

			ISharedPreferences prefs = GetSharedPreferences (context.PackageName, FileCreationMode.Private);			
			ISharedPreferencesEditor e = prefs.Edit ();
			// Concatenating with "" turns a missing "alert" extra into an empty string, so both
			// the stored value and the notification text are empty rather than null.
			e.PutString ("last_msg", "" + intent.Extras?.Get ("alert"));
			e.Commit ();
			createNotification (Resources.GetString (Resource.String.gcm_title), "" + intent.Extras?.Get ("alert"));
		}
		
		/// <summary>
		/// Both branches post with notification id 1, so each new message replaces the previous
		/// notification instead of adding another. The PendingIntent uses request code 0 and no
		/// flags.
		/// </summary>
		void createNotification (string title, string desc)
		{
			NotificationManager notificationManager = GetSystemService (Context.NotificationService) as NotificationManager;
			Intent notificationIntent = new Intent (this, typeof(MainActivity));
			
			// Before Honeycomb the legacy Notification constructor and SetLatestEventInfo are
			// used. AutoCancel removes the notification once it is tapped.
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb) {
				Notification notification = new Notification (17301647, title);
				notification.Flags = NotificationFlags.AutoCancel;
				
				notification.SetLatestEventInfo (this, title, desc, PendingIntent.GetActivity (this, 0, notificationIntent, 0));
				
				notificationManager.Notify (1, notification);
			} else {
				Notification notification = new NotificationCompat.Builder (this)
					.SetContentIntent (PendingIntent.GetActivity (this, 0, notificationIntent, 0))
					.SetSmallIcon (Resource.Drawable.icon)
					.SetTicker (desc)
					.SetContentTitle (title)
					.SetContentText (desc)
					.Build ();
				notificationManager.Notify (1, notification);
			}
		}

		protected override bool OnRecoverableError (Context context, string errorId)
		{
			// Returning true tells the base class to carry on with its own handling of recoverable
			// errors.
			return true;
		}

		protected override void OnError (Context context, string errorId)
		{
		}
	}
	
	[Activity (Label = "", WindowSoftInputMode = SoftInput.AdjustPan)]
	public class Position : DialogActivity
	{
		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			// Root is built before base.OnCreate runs.
			InitializeRoot ();
			base.OnCreate (bundle);
		}

		/// <summary>
		/// The title depends on the agency number, and the same title is used in the section
		/// caption. Root is only assigned when the agency exists and has at least one job category.
		/// </summary>
		void InitializeRoot ()
		{
			string sTitle = "Position";
			string sSection = "Please select your ";
			if (Vacancies.nAgency == 3121 || Vacancies.nAgency == 3142)
				sTitle = "Preferred Sector";
			if (Vacancies.nAgency == 3188)
				sTitle = "Job Title";

			CSList<JobCat> jobCats = null;
			Agency csAgency = Agency.ReadSafe (Vacancies.nAgency);
			if (csAgency != null && csAgency.JobCats.CountFast > 0) {
				jobCats = csAgency.JobCats.OrderedBy ("Date");
				Root = new RootElement (sTitle);
				Section sec = new Section (sSection + sTitle);
				for (int x = 0; x < jobCats.Count; x++) {
					// ra is declared before it is assigned so the lambda can read the caption of
					// its own element when tapped. Radio values run from 1, not 0.
					RadioElement3 ra = null;
					ra = new RadioElement3 (jobCats [x].Title, x + 1, new Action (() => 
					{
						// The caption is saved under the key "CJobTitle", and the empty result
						// intent only signals success to the caller.
						NSUserDefaults.StandardUserDefaults.SetString (ra.Caption, "CJobTitle");
						Intent returnIntent = new Intent ();
						SetResult (Result.Ok, returnIntent);	
						Finish ();
					}));
					ra.color = Vacancies.TextColor;
					sec.Add (ra);
				}
				Root.Add (sec);
			}
		}
	}
}

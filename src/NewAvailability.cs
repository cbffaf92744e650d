/*
 * Shows a month calendar above a list of the selected day's events, all read from the shared
 * Vacancies.bookings through Events. Marking a day available opens AvailTime, and OnResume
 * completes the mark from the times AvailTime left in preferences; marking unavailable happens at
 * once. Each local change sets Vacancies.bInEdit. Leaving the screen stores unsent changes, while
 * Sync sends them on a worker thread and reports back on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Newtonsoft.Json;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using connex;

namespace belreria
{
	// My Diary: the bookings and the availability fetched by the home screen (Vacancies.bookings), a day at a time
	[Activity (Label = "")]
	public class NewAvailability : ActivityA
	{
		protected Dialog currentDialog;
		string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		protected const int SIGNIN_DIALOG = 3;
		ViewGroup view;
		CalendarMonthView calendarView;
		ListView listView;
		TextView txtDate;
		CalBookingListAdapter listAdapter;
		DateTime selected = DateTime.Today;
		DateTime? pending = null;	// the day waiting for its shift times from AvailTime
		/// <summary>
		/// bInEdit as it was before AvailTime opened; it is restored if AvailTime returns without
		/// confirming.
		/// </summary>
		bool bWasInEdit;

		// the diary's events; read back from the last copy kept ("NewAvail") when the screen is opened without one
		static List<Event> Events {
			get {
				if (Vacancies.bookings == null) {
					string strAvail = NSUserDefaults.StandardUserDefaults.StringForKey ("NewAvail");
					try {
						if (!string.IsNullOrEmpty (strAvail))
							Vacancies.bookings = JsonConvert.DeserializeObject<Availability> (strAvail);
					}
					catch {}
					// A missing or unreadable copy gives an empty diary for the current candidate
					// and agency.
					if (Vacancies.bookings == null)
						Vacancies.bookings = new Availability { candidate_guid = Vacancies.strGUID, agency_guid = Vacancies.agency_guid };
				}
				// Events is never null after this getter, so callers can add and remove straight
				// away.
				if (Vacancies.bookings.Events == null)
					Vacancies.bookings.Events = new List<Event> ();
				return Vacancies.bookings.Events;
			}
		}

		static bool HasEvents (DateTime date)
		{
			// Compares dates only, so an event starting at any time that day counts.
			return Events.Any (e => e.StartDateTime.Date == date.Date);
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			KeepUnsent ();
			Vacancies.DoMenu (this, item.ItemId, -1);
			Finish ();
			return true;
		}

		public override void OnBackPressed ()
		{
			KeepUnsent ();
			Finish ();
		}

		// changes not sent stay on this device; the home screen then offers to sync or discard them (its dialog 6)
		void KeepUnsent ()
		{
			// Nothing is stored unless there are edits and a diary is loaded.
			if (!Vacancies.bInEdit || Vacancies.bookings == null)
				return;
			Vacancies.Synced = false;
			Vacancies.StoreAvail (JsonConvert.SerializeObject (new Availability { candidate_guid = Vacancies.strGUID, username = "<username>", password = "<password>", agency_guid = Vacancies.agency_guid, Events = Vacancies.bookings.Events }));
		}

		void ShowDay (DateTime date)
		{
			selected = date.Date;
			// Sorted by start time so the day reads in order; the list holds the same Event
			// objects as Events, which lets the click handlers find them by reference.
			List<Event> l = Events.Where (e => e.StartDateTime.Date == selected).OrderBy (e => e.StartDateTime).ToList ();
			listAdapter = new CalBookingListAdapter (this, l);
			listView.Adapter = listAdapter;
			txtDate.Text = selected.ToString ("dddd dd MMMM yyyy") + (l.Count == 0 ? (Vacancies.nIRet == 1 ? " - dim cofnodion" : " - nothing booked") : "");
		}

		void Refresh ()
		{
			ShowDay (selected);
			calendarView.Redraw ();
		}

		bool CanMark ()
		{
			// selected is a midnight date, so today always passes; only earlier days are refused.
			if (selected >= DateTime.Today)
				return true;
			showCustomDialog ("You can only set your availability from today on.");
			return false;
		}

		// the day's own entries (no Subject) give way to the new one; the agency's bookings stay
		void Mark (DateTime date, string strState, DateTime start, DateTime end)
		{
			Events.RemoveAll (e => string.IsNullOrEmpty (e.Subject) && e.StartDateTime.Date == date);
			// Subject stays empty, so a later Mark or a long press can tell this entry is the
			// candidate's own.
			Events.Add (new Event { Subject = "", DayState = strState, StartDateTime = start, EndDateTime = end, Description = "", Location = "" });
			Vacancies.bInEdit = true;
		}

		void Sync ()
		{
			if (!Vacancies.signedin) {
				showCustomDialog ("Please sign in to send your availability.", SIGNIN_DIALOG);
				return;
			}
			if (Events == null)	// makes sure there is a diary to send
				return;
			// The progress dialog is shown before the work starts and dismissed inside
			// RunOnUiThread, since views may only be touched on the UI thread.
			ProgressDialog progress = ProgressDialog.Show (this, Caption, "Sending, please wait.");
			ThreadPool.QueueUserWorkItem (_ => {
				// The event list is passed by ref, so SyncAvail can put a new list in bookings;
				// Events reads from bookings afterwards.
				bool bOk = Vacancies.SyncAvail (ref Vacancies.bookings.Events);
				// On failure the diary is stored on the device and bInEdit stays set, so leaving
				// the screen stores it too; on success both edit flags are cleared.
				if (!bOk) {
					Vacancies.StoreAvail (JsonConvert.SerializeObject (new Availability { candidate_guid = Vacancies.strGUID, username = "<username>", password = "<password>", agency_guid = Vacancies.agency_guid, Events = Vacancies.bookings.Events }));
					Vacancies.Synced = false;
				}
				else {
					Vacancies.bEnteredNoSync = false;
					Vacancies.bInEdit = false;
				}
				RunOnUiThread (() => {
					progress.Dismiss ();
					Refresh ();
					Toast toast = Toast.MakeText (this, bOk ? "Your diary has been sent." : "Unable to connect.  Your changes are saved locally on this device but not yet sent.  Press Sync again when you have a stable internet connection.", ToastLength.Long);
					toast.SetGravity (GravityFlags.Center, 0, 0);
					toast.Show ();
				});
			});
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// pending is set only by the Available button, so an ordinary resume skips this block.
			if (pending != null) {
				DateTime date = pending.Value;
				pending = null;
				if (Vacancies.bInEdit) {	// AvailTime confirmed its times
					var u = NSUserDefaults.StandardUserDefaults;
					// FromHour 8, FromMinute 30, ToHour 17, ToMinute 0 give 08:30 to 17:00 on that
					// day; missing keys read as 0.
					DateTime start = date.AddHours (u.IntForKey ("FromHour")).AddMinutes (u.IntForKey ("FromMinute"));
					DateTime end = date.AddHours (u.IntForKey ("ToHour")).AddMinutes (u.IntForKey ("ToMinute"));
					// An end at or before the start is taken as the next day: 22:00 to 06:00 ends
					// at 06:00 the day after.
					if (end <= start)
						end = end.AddDays (1);
					string strDuration = u.StringForKey ("Duration");
					// Duration Morning gives AM - Available, Afternoon gives PM - Available,
					// anything else a plain Available.
					Mark (date, strDuration == "Morning" ? "AM - Available" : strDuration == "Afternoon" ? "PM - Available" : "Available", start, end);
				}
				else
					Vacancies.bInEdit = bWasInEdit;
			}
			if (calendarView != null)
				Refresh ();
		}

		protected override void OnCreate (Bundle bundle)
		{
			// Below API 11 the title bar is removed; RequestWindowFeature has to come before
			// SetContentView.
			if ((int)Build.VERSION.SdkInt < 11)
				RequestWindowFeature (WindowFeatures.NoTitle);
			SetContentView (Resource.Layout.NewAvailability);
			Caption = Vacancies.nIRet == 1 ? "Fy Nyddiadur" : "My Diary";
			base.OnCreate (bundle);
			view = (ViewGroup)Window.PeekDecorView ();
			if (Vacancies.bImages)
				view.SetBackgroundDrawable (Vacancies.background);
			else
				view.SetBackgroundColor (Vacancies.WindowColor);
			FindViewById<View> (Resource.Id.top_bit).SetBackgroundColor (Vacancies.TintColor);

			txtDate = FindViewById<TextView> (Resource.Id.txtDate);
			txtDate.SetTextColor (Vacancies.TextColor);
			listView = FindViewById<ListView> (Resource.Id.listView1);
			if (Vacancies.bTableViews)
				listView.DividerHeight = 0;
			listView.ItemClick += (sender, e) => {
				// BookingID is the event's index in the full Events list, not its row in this
				// day's list.
				Vacancies.BookingID = Events.IndexOf (listAdapter.GetItemAtPosition (e.Position));
				StartActivity (new Intent (this, typeof(BookingsList)));
			};
			listView.ItemLongClick += (sender, e) => {
				Event ev = listAdapter.GetItemAtPosition (e.Position);
				// Only the candidate's own entries (no Subject) from today on can be removed; a
				// long press on an agency booking or a past day does nothing.
				if (!string.IsNullOrEmpty (ev.Subject) || ev.StartDateTime.Date < DateTime.Today)
					return;
				var builder = new AlertDialog.Builder (this);
				builder.SetMessage ("Remove this entry from your diary?");
				builder.SetPositiveButton (Resource.String.Yes, (a, b) => {
					Events.Remove (ev);
					Vacancies.bInEdit = true;
					Refresh ();
				});
				builder.SetNegativeButton (Resource.String.No, (a, b) => { });
				builder.Show ();
			};

			calendarView = FindViewById<CalendarMonthView> (Resource.Id.calendarView2);
			calendarView.SetDate (DateTime.Now, true);
			calendarView.OnDateSelect = date => ShowDay (date);
			calendarView.OnMonthChanged = date => Console.WriteLine ("Month changed! New date: {0}", date.ToShortDateString ());
			// Past days stay tappable only when they hold events.
			calendarView.IsDateAvailable = date => date.Date >= DateTime.Today || HasEvents (date);
			calendarView.IsDateMarked = date => HasEvents (date);
			calendarView.IsDateExpense = date => false;

			Button btnAvail = FindViewById<Button> (Resource.Id.btnNewshift);
			btnAvail.Click += delegate {
				if (!CanMark ())
					return;
				// bInEdit is cleared before AvailTime opens; OnResume takes it being set again as
				// AvailTime's confirmation.
				pending = selected;
				bWasInEdit = Vacancies.bInEdit;
				Vacancies.bInEdit = false;
				StartActivity (new Intent (this, typeof(AvailTime)));
			};
			Button btnNot = FindViewById<Button> (Resource.Id.btnUnavailable);
			btnNot.Click += delegate {
				if (!CanMark ())
					return;
				// The unavailable mark covers the whole day, from midnight to 23:59.
				Mark (selected, "NOT - Unavailable", selected, selected.AddDays (1).AddMinutes (-1));
				Refresh ();
			};
			Button btnSync = FindViewById<Button> (Resource.Id.btnSend);
			btnSync.Click += delegate {
				Sync ();
			};
			Button btnList = FindViewById<Button> (Resource.Id.btnList);
			btnList.Click += delegate {
				// BookingID -1, unlike the row click, names no particular event.
				Vacancies.BookingID = -1;
				StartActivity (new Intent (this, typeof(BookingsList)));
			};
			foreach (Button b in new Button[] { btnAvail, btnNot, btnSync, btnList }) {
				b.SetTextSize (Android.Util.ComplexUnitType.Pt, 6);
				helper.ButtonColor (b);
			}
			if (Vacancies.nIRet == 1) {
				btnAvail.Text = "Ar gael";
				btnNot.Text = "Ddim ar gael";
				btnSync.Text = "Cysoni";
				btnList.Text = "Archebion";
			}
			ShowDay (DateTime.Today);
		}

		protected override Dialog OnCreateDialog (int id)
		{
			switch (id) {
			case MESSAGE_DIALOG:
				var builder = new AlertDialog.Builder (this);
				builder.SetMessage ("                                 ");
				builder.SetPositiveButton (Resource.String.ok, (a, b) => { });
				return builder.Create ();
			case SIGNIN_DIALOG:
				var builder2 = new AlertDialog.Builder (this);
				builder2.SetMessage ("                                 ");
				// ClearTop closes any screens above an existing Social rather than adding a new
				// one.
				builder2.SetPositiveButton (Resource.String.ok, (a, b) => {
					var intent = new Intent (this, typeof(Social));
					intent.SetFlags (ActivityFlags.ClearTop | ActivityFlags.SingleTop);
					StartActivity (intent);
				});
				return builder2.Create ();
			default:
				return base.OnCreateDialog (id);
			}
		}

		/// <summary>
		/// Every dialog id gets dialogMessage, which is why both MESSAGE_DIALOG and SIGNIN_DIALOG
		/// go through showCustomDialog.
		/// </summary>
		protected override void OnPrepareDialog (int id, Dialog dialog, Bundle args)
		{
			((AlertDialog)dialog).SetMessage (dialogMessage);
			currentDialog = dialog;
		}

		protected void showCustomDialog (string text, int id = MESSAGE_DIALOG)
		{
			if (currentDialog != null && currentDialog.IsShowing)
				currentDialog.Dismiss ();
			dialogMessage = text;
			ShowDialog (id);
		}
	}
}

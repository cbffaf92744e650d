/*
 * Lists bookings from Vacancies.bookings.Events in a ListView through BookingViewListAdapter. When
 * Vacancies.BookingID is not -1, only the event at that index is listed; otherwise every event is
 * shown. The adapter is rebuilt on resume after the activity has been stopped, and pressing back
 * resets BookingID so later visits show the full list. Menu items are passed to Vacancies.DoMenu,
 * after which this activity finishes.
 */
using System.Collections.Generic;

using MonoDroid.Dialog;

using datamap;

using Newtonsoft.Json;

using Vici.CoolStorage;
using connex;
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
	[Activity (Label = "")]			

	public class BookingsList : ActivityA
	{
		BookingViewListAdapter listAdapter = null;
		ListView listView= null;
		ViewGroup view = null;
		/// <summary>
		/// Cleared in OnStop and set by Update. It starts false, so the first OnResume after
		/// OnCreate rebuilds the adapter too.
		/// </summary>
		bool bUpdated = false;

		protected override void OnStop ()
		{
			base.OnStop ();
			bUpdated = false;
		}
		protected override void OnResume ()
		{
			base.OnResume ();
			if (!bUpdated) {
				Update ();
				listAdapter.NotifyDataSetChanged ();
			}
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;
			// Whatever the item, this activity closes after handling it.
			Vacancies.DoMenu (this, id, -1);
			Finish ();
			return true;
		}
		public override void OnBackPressed() {
			// With the id reset, the next opening lists all bookings.
			Vacancies.BookingID = -1;
			this.Finish ();
		}
		public override bool OnTouchEvent(MotionEvent e)
		{
			// Returning false leaves the touch unconsumed after the selection moves to the first
			// item below the header.
			listView.SetSelectionAfterHeaderView ();

			return false;
		}
		private void Update()
		{
			// BookingID is used as an index into Events, giving a one-item list for a chosen
			// booking.
			if (Vacancies.BookingID != -1) {
				List<Event> l = new List<Event> ();
				Event e = Vacancies.bookings.Events [Vacancies.BookingID];
				l.Add (e);
				this.listAdapter = new BookingViewListAdapter(this, l);
			}
			else {
				this.listAdapter = new BookingViewListAdapter(this, Vacancies.bookings.Events );
			}
			this.listView.Adapter = this.listAdapter;
			bUpdated = true;
		}
		protected override void OnCreate (Bundle bundle)
		{
			// The title bar is hidden only below API 11, and it must be requested before
			// SetContentView.
			if ((int)Build.VERSION.SdkInt < 11)	
				this.RequestWindowFeature (Android.Views.WindowFeatures.NoTitle);
			SetContentView (Resource.Layout.Bookings);
			Caption = "Bookings List";
			base.OnCreate (bundle);
			view = (ViewGroup)Window.PeekDecorView ();

			if (Vacancies.BookingID != -1) {
				List<Event> l = new List<Event> ();
				Event e = Vacancies.bookings.Events [Vacancies.BookingID];
				l.Add (e);
				this.listAdapter = new BookingViewListAdapter(this, l);
			}
			else {
				this.listAdapter = new BookingViewListAdapter(this, Vacancies.bookings.Events );
			}

			listView = FindViewById<ListView>(Resource.Id.listView1);	
			// The table-view style drops the dividers between rows.
			if (Vacancies.bTableViews) {
				listView.DividerHeight = 0;
			}
			this.listView.Adapter = this.listAdapter;
			if (Vacancies.bImages) {
				view.SetBackgroundDrawable (Vacancies.background);
			}
			else {
				view.SetBackgroundColor (Vacancies.WindowColor);
			}
						
		}


		void listView_ItemClick (object sender, ListView.ItemClickEventArgs e)
		{
			listAdapter.GetItemAtPosition(e.Position);
		}

	}
}

/*
 * Shows every Industry record, ordered by Title, and lets the user either switch an industry's
 * visibility together with its JobCats or open itemfilterlist for that industry. The Touch handler
 * stores the x position of each touch, and ItemClick uses it: a tap in the left third of the
 * screen toggles visibility, any other tap navigates. bResume is false after OnCreate and becomes
 * true in OnPause, so OnResume reloads the list only when the activity returns after a pause. When
 * there are more than six industries, two buttons switch all rows off or on at once.
 */
namespace belreria
{
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Views;
	using Android.Text.Format;
	using Android.Widget;
	using Vici.CoolStorage;
	using System.Runtime;

	using Android.Preferences;
	using System.Data;
	using datamap;

	[Activity (Label = "")]			
	public class industrylist : ActivityA
	{
        IndustryListAdapter listAdapter;
        /// <summary>
        /// Last touch x coordinate, written by listView_ItemTouch before ItemClick reads it.
        /// </summary>
        float x;
        private bool bResume = true;
		private CSList<Industry> jc;

		protected override void OnPause ()
		{
			base.OnPause ();
			bResume = true;
		}
		protected override void OnResume ()
		{ 
			base.OnResume ();
			if(bResume && listAdapter != null)
			{
				// Queries the records again and swaps the adapter's items, so any changes made
				// while the activity was paused are shown.
				jc = CSObject<Industry>.All().OrderedBy("Title");
				listAdapter.items = jc;
				listAdapter.NotifyDataSetChanged ();
			}
		}
        public override bool OnCreateOptionsMenu(IMenu menu) {Vacancies.Menus(menu); return true;} 
        public override bool OnOptionsItemSelected(IMenuItem item) {int id = item.ItemId; Vacancies.DoMenu(this, id, -1); Finish(); return true;}
        public override void OnBackPressed() {base.OnBackPressed ();}
        protected override void OnSaveInstanceState (Bundle outState){base.OnSaveInstanceState(outState);}
        protected override void OnRestoreInstanceState (Bundle savedState){base.OnRestoreInstanceState(savedState);}
		protected override void OnCreate (Bundle bundle)
		{
			if((int)Android.OS.Build.VERSION.SdkInt < 11) {RequestWindowFeature(WindowFeatures.NoTitle);}
			// The caption defaults to "Industries" and is replaced for the listed nAgency values;
			// some of them look it up through Vacancies.Find.
			SetDB(); bResume = false;Caption = "Industries"; switch(Vacancies.nAgency) {case 3151: Caption = "Job Role";break; case 3101: Caption = "Division";break; case 3084: Caption = "Job Role";break;			
				case 3083: Caption = "Disciplines";break; case 3008: Caption = "Specialism";break; case 3007: case 3091: case 3172: Caption = "Categories";break;
				case 3086: Caption = "School Phase";break; 
				case 2998: case 3001: case 3054: case 3078: case 3090: case 3105: case 3108: case 3139: case 3246: Caption = Vacancies.Find("Sector", 0); break; case 3049: Caption = "Speciality";break;}
			SetContentView (Resource.Layout.listLayoutIndustrytitle);
			base.OnCreate (bundle);
			jc = Vici.CoolStorage.CSObject<Industry>.All().OrderedBy("Title");
			// Bulk button height is 14% of the screen height, but never less than 180: a height of
			// 1920 gives 268, while 1000 gives 140, which is raised to 180.
			int nButtonHeight = 180;
			ListView listView = FindViewById<ListView> (Resource.Id.JobCategoryListLayout);
			listAdapter = new IndustryListAdapter(this, jc, 1); 
			if(jc.Count > 6)
			{
				((LinearLayout)FindViewById(Resource.Id.ilt)).Visibility = ViewStates.Visible;
				Button b1 = FindViewById<Button>(Resource.Id.bia); helper.ButtonColor(b1); b1.Text = "Turn All Off"; b1.Visibility = ViewStates.Visible;
				var metrics = this.Resources.DisplayMetrics;
				nButtonHeight = (int)(metrics.HeightPixels*.14);
				if(nButtonHeight < 180){nButtonHeight = 180;}
				b1.Click += delegate 
				{
					// Every industry and its JobCats are saved inside one transaction, and the
					// list is redrawn after the commit.
					using(var tC = new Vici.CoolStorage.CSTransaction(IsolationLevel.ReadCommitted))
					{
						for(int n = 0; n < jc.Count; n++)
						{
							jc[n].Visible = false;
							jc[n].Save();
							foreach(JobCat jx in jc[n].JobCats)
							{
								jx.Visible = false;
								jx.Save();
							}
						}
						tC.Commit();
					}
					listAdapter.NotifyDataSetChanged();
				};
				b1.SetHeight(nButtonHeight);
				Button b2 = FindViewById<Button>(Resource.Id.bib); helper.ButtonColor(b2); b2.Text = "Turn All On"; b2.Visibility = ViewStates.Visible;
				b2.SetHeight(nButtonHeight);
				b2.Click += delegate 
				{
					using(var tC = new Vici.CoolStorage.CSTransaction(IsolationLevel.ReadCommitted))
					{
						for(int n = 0; n < jc.Count; n++)
						{
							jc[n].Visible = true;
							jc[n].Save();
							foreach(JobCat jx in jc[n].JobCats)
							{
								jx.Visible = true;
								jx.Save();
							}
						}
						tC.Commit();
					}
					listAdapter.NotifyDataSetChanged();
				};
			}
			listView.Adapter = listAdapter; 
			if(Vacancies.bImages) {((View)listView.Parent).SetBackgroundDrawable(Vacancies.background);}
			else {((View)listView.Parent).SetBackgroundColor(Vacancies.WindowColor); listView.SetBackgroundColor(Vacancies.WindowColor);}
			listView.ItemClick += listView_ItemClick;
			listView.Touch += listView_ItemTouch;
		}
        private void listView_ItemTouch(object sender, Android.Views.View.TouchEventArgs e) 
		{
	        x = e.Event.GetX();
	        // Leaving the event unhandled lets the ListView keep processing the touch and still
	        // raise ItemClick.
	        e.Handled = false;          
	    }
		/// <summary>
		/// Flips the industry's visibility, saves it, then copies the new value to each of its
		/// JobCats inside a transaction.
		/// </summary>
		private void listView_ItemLongClick(Android.Widget.AdapterView.ItemClickEventArgs e) 
		{
			Industry C = this.jc[e.Position];
			C.Visible = !C.Visible;
			C.Save();
			using(CSTransaction tC = new CSTransaction(IsolationLevel.ReadCommitted)) {foreach(JobCat jC in C.JobCats){jC.Visible = C.Visible; jC.Save();} tC.Commit();}
			listAdapter.NotifyDataSetChanged();
		}	    
		private void listView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e) {var metrics = this.Resources.DisplayMetrics; 
            // For example, at a width of 720 the threshold is 240, so a tap at x=100 toggles
            // visibility and a tap at x=500 opens the industry.
            if(x < metrics.WidthPixels/3) {listView_ItemLongClick(e); return;}
			var j = listAdapter.GetItemAtPosition(e.Position);
			// IndustryID and Category are passed through shared static state for itemfilterlist to
			// read.
			Vacancies.IndustryID = j.IndustryID;
			Vacancies.Category = j.Title;
			StartActivity (typeof(itemfilterlist));
		}
	}
}

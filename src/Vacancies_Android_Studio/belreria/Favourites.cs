/*
 * Lists job rows from the local database in a JobListAdapter2 and opens AgencyJobItem for the
 * tapped row. The query runs again on every OnResume. OnCreate only builds the adapter with no
 * rows yet, and the first OnResume fills it. An empty result shows a centred toast but still
 * updates the adapter.
 */
using System.Linq;

using Android.App;
using Android.OS;
using Android.Util;
using Android.Net;
using Android.Webkit;
using Android.Graphics;
using Android.Database;
using Android.Content;
using Java.IO;
using Java.Net;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;


namespace belreria
{
	[Activity (Label = "")]
	public class Favourites : ActivityA
	{	

	

		private JobListAdapter2 listAdapter;	
		private datamap.QueryResult[] results;


		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus(  menu);
			return true;
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{

			var itemId=item.ItemId;
			Vacancies.DoMenu (this ,  itemId, 7);
			Finish ();

			return true;	
		}


		protected override void OnResume ()
		{
			base.OnResume ();
		
			// Pairs job rows with the agency row for nAgency and keeps only jobs whose Viewed
			// column is 0.
			var strFavs= "select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency.ToString()+ "  and job.Viewed =0;";
			string s = "Favourite";
			if (Vacancies.nAgency == 3168)
				s = "Favorite";

			results= Vici.CoolStorage.CSDatabase.RunQuery<datamap.QueryResult>(strFavs);
		
		
			bool bNone = false;
			// A null or empty result picks the toast. Its text depends on nIRet, and for agency
			// 3168 the word is spelled "Favorite".
			if (results == null || results.Length == 0)
				bNone = true;
		
			if (bNone)
				RunOnUiThread(() => {

					var toast = Toast.MakeText(this, Vacancies.nIRet == 1 ?  "Nid oes swyddi fflagio fel Ffefrynnau hyn o bryd" :  "There are currently no jobs flagged as " + s, ToastLength.Long);
					toast.SetGravity(GravityFlags.Center, 0, 0);
					toast.Show();
				
				});
		

			// The adapter takes the result even when it is null or empty, so an earlier list is
			// cleared.
			listAdapter.items=results;
			listAdapter.NotifyDataSetChanged ();

		}

		protected override void OnCreate (Bundle bundle)
		{

			if ((int)Android.OS.Build.VERSION.SdkInt < 11)
				RequestWindowFeature (WindowFeatures.NoTitle); 
			SetContentView (Resource.Layout.jobsfound);
			Caption = Vacancies.Find("Favourites",0);
			if (Vacancies.nAgency == 3168)
				Caption = "Favorites";
			base.OnCreate (bundle); 	

			// Results is still unset here. OnResume runs after OnCreate and supplies the rows.
			listAdapter = new JobListAdapter2(this, results);
			var listView = FindViewById<ListView>(Resource.Id.listView1);

			if (Vacancies.bTableViews)
				listView.DividerHeight =0;
			if (Vacancies.bImages)
				 ((View)listView.Parent).SetBackgroundDrawable (Vacancies.background);
			else  ((View)listView.Parent).SetBackgroundColor(Vacancies.WindowColor);
			listView.Adapter = listAdapter;	
			listView.ItemClick += listView_ItemClick;




		}



		void listView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{

				// Stores the tapped row as currentJob and copies its JobID in one statement,
				// before AgencyJobItem starts.
				Vacancies.JobID = (Vacancies.currentJob = listAdapter.GetItemAtPosition(e.Position)).JobID;
				Vacancies.bJob = true;

				StartActivity(typeof(AgencyJobItem));
			


		}
	}
}

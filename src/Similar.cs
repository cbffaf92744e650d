/*
 * Lists job IDs from the local job table that match the SQL condition in Vacancies.strLinked,
 * newest first, through a JobListAdapter2, and opens AgencyJobItem for a tapped row. OnCreate
 * copies the condition into strLinked, runs the first query and builds the adapter. OnResume then
 * reruns the same query through DoSearch, so each return to the screen reloads the rows.
 */
using Android.App;
using Android.Content; 
using Android.Runtime; 
using Android.Views; 
using Android.Widget; 
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Util;
using Android.Content.PM;
using Vici.CoolStorage;
using Android.Text;
using Android.Net;
using Android.Preferences;

namespace belreria
{
    [Activity(Label = "Similar")]
	public class Similar : ActivityA
	{
		JobListAdapter2 listAdapter; 
		datamap.QueryResult[] results;
		/// <summary>
		/// The condition is captured once at creation, and DoSearch keeps using it even if
		/// Vacancies.strLinked changes later.
		/// </summary>
		string strLinked;


		public override bool OnCreateOptionsMenu(IMenu menu)
		{ 
			Vacancies.Menus (menu);	
			return true;
		}
		
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;
			Vacancies.DoMenu (this, id, -1);
			// Every menu choice closes this list after Vacancies.DoMenu has handled the item id.
			Finish ();
			return true;
		}
		
		protected override void OnResume()
		{
			if (listAdapter!=null)
			{
				listAdapter.NotifyDataSetChanged();
      	   }
			base.OnResume();	
			// DoSearch dereferences listAdapter, so it needs OnCreate to have run first, which the
			// activity lifecycle guarantees before the first OnResume.
			DoSearch();			
		}
      	public void DoSearch()
      	{
			string strSQL = "select distinct job.JobID from job  where  " + strLinked + " order by job.date DESC ";
			results = CSDatabase.RunQuery<datamap.QueryResult>( strSQL );
			
			// Only the adapter's items array is swapped, so the ListView keeps its adapter and
			// click handler.
			listAdapter.items =results;
			listAdapter.NotifyDataSetChanged();
      	}
            protected override void OnCreate(Bundle bundle)
		{
			// The no-title feature must be requested before SetContentView adds content. It is
			// requested only below Honeycomb.
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
			{
				RequestWindowFeature(WindowFeatures.NoTitle);
			}		
			
			SetContentView(Resource.Layout.job_list);
			Caption="Similar Jobs";
			base.OnCreate(bundle);
			ViewGroup view = (ViewGroup)Window.PeekDecorView();
			
			strLinked = Vacancies.strLinked;
			string strSQL = "select distinct job.JobID from job  where  " + Vacancies.strLinked + " order by job.date DESC ";
			results = CSDatabase.RunQuery<datamap.QueryResult>( strSQL );
			listAdapter = new JobListAdapter2(this, results);
			ListView listView=FindViewById<ListView>(Resource.Id.MyRecyclerView);
			if (Vacancies.bTableViews)
			{
				listView.DividerHeight=0;
			} 	
			if (Vacancies.bImages)
			{
				view.SetBackgroundDrawable (Vacancies.background);    
			}else{
				view.SetBackgroundColor (Vacancies.WindowColor);										
			}      
			listView.Adapter=listAdapter;
			listView.ItemClick+=listView_ItemClick;   
			// The shared job_list layout also holds a server search button and an email field,
			// which this screen hides.
			Button b=FindViewById<Button>(Resource.Id.btnserverSearch);
			b.Visibility=ViewStates.Gone;          
			EditText e=FindViewById<EditText>(Resource.Id.txtEmailAddress);
			e.Visibility=ViewStates.Gone;          
		}
		
		void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// The tapped position maps back to the adapter row. Its JobID is stored globally, with
			// bJob set, before AgencyJobItem starts.
			Vacancies.JobID=listAdapter.GetItemAtPosition(e.Position).JobID;
			Vacancies.bJob=true;
			StartActivity(typeof(AgencyJobItem));	
		}
	}
}

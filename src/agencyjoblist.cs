/*
 * Shows the jobs of the current agency that fall in one category and lets the user open one.
 * OnCreate restores the category and screen from a saved bundle, reads the category title, runs
 * one SQL query and binds the job IDs it returns to the list. Tapping a row writes the job's ID,
 * reference and cancel flags into the shared Vacancies state before opening the job screen.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Graphics.Drawables;
using datamap;
using Android.Graphics;
using Newtonsoft.Json;
using System.Linq;
using Android.Database;
using Vici.CoolStorage;
namespace belreria
{
	[Activity(Label = "")]
	public class agencyjoblist : ActivityA
	{
		JobListAdapter2 listAdapter;
		ViewGroup view;
		ListView listView;
		JobCat cat;
		QueryResult[] results;
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;
			Vacancies.DoMenu(this,id,-1);
			// Any menu choice closes this list after Vacancies handles it.
			Finish();
			return true;
		}
		public override bool OnTouchEvent(MotionEvent e)
		{
			listView.SetSelectionAfterHeaderView();
			return false;
		}
		protected override void OnResume()
		{
			base.OnResume();

			// The adapter is null on the first resume only if OnCreate did not reach its creation.
			if (listAdapter != null)	
				listAdapter.NotifyDataSetChanged();		
		}
		protected override void OnCreate(Bundle bundle)
		{
			// Below API 11 the title bar is hidden.
			if((int)Android.OS.Build.VERSION.SdkInt<11)
				RequestWindowFeature(WindowFeatures.NoTitle);

			SetContentView(Resource.Layout.agencyjoblist);
			if (bundle != null)
			{
				Vacancies.CatID = bundle.GetInt("CatID");
				Vacancies.screen = bundle.GetInt("Screen");
			}
			vx = (Vacancies)this.Application;
			SetDB();
			cat = CSObject<JobCat, int>.ReadSafe(Vacancies.CatID);
			Caption =cat .Title;

			base.OnCreate(bundle);
			view = (ViewGroup)Window.PeekDecorView();
			// A job qualifies only if every bit of its jobtype is set in the agency's
			// JobtypeSetting, and if it has visible items under exactly Vacancies.ats distinct
			// attributes of this agency; with ats = 2, two distinct attributes are needed. DESC
			// applies only to date, so Viewed sorts ascending.
			string sql = string.Format("select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency.ToString() + "  and ((agency.JobtypeSetting & job.jobtype ) = job.jobtype) and " + Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs  inner join attribjob on attribjob.jobid = catjobs.jobid inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId  inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID  WHERE   attribute.AgencyID =" + Vacancies.nAgency.ToString() + " and catjobs.catid = {0} and AttributeItem.Visible = 1 ) group by jobid  having count(attributeId)={1}) order by job.Viewed,job.date DESC", Vacancies.CatID, Vacancies.ats);
			results = CSDatabase.RunQuery<QueryResult>(sql);
			listAdapter = new JobListAdapter2(this, results);

			listView = FindViewById<ListView>(Resource.Id.listJobs);
			if (Vacancies.bTableViews) {
				listView.DividerHeight = 0;
			}
			// Either the shared background image or the plain window colour fills the window.
			if (Vacancies.bImages)
				view.SetBackgroundDrawable(Vacancies.background);
			else
				view.SetBackgroundColor(Vacancies.WindowColor);
			listView.Adapter = listAdapter;

			listView.ItemClick += listView_ItemClick;
		}

		void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			Job data = listAdapter.GetItemAtPosition(e.Position);
			Vacancies.JobID = data.JobID;
			Vacancies.strJobRef = data.Reference;
			Vacancies.cancancel = false;
			Vacancies.cancelled = false;
			if (Vacancies.status != null)
			{
				// A user application for this job allows cancelling, unless one of its statuses is
				// 8, which marks it cancelled instead.
				retap o = Vacancies.status.data.Where(p => p.JOBID == data.JobID).FirstOrDefault();
				if (o != null)
				{
					Vacancies.cancancel = true;
					Vacancies.AppID = o.APPLICATIONID.ToString();
					var r = o.statuses.Where(k => k.status == 8).FirstOrDefault();
					if (r != null)
					{
						Vacancies.cancancel = false;
						Vacancies.cancelled = true;
					}
				}
			}
			StartActivity(typeof(AgencyJobItem));
		}
		
	}
}

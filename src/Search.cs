/*
 * Searches the local job database for the current agency and lists the matching job IDs.
 * makesearch turns the typed text into a SQL condition over title and body. DoSearch puts that
 * condition into a query that also requires visible category and attribute links, and falls back
 * to stricter and then looser word matching when nothing matches. OnCreate lists all eligible jobs
 * first; OnResume, Enter and the Search button each rerun DoSearch. Choosing a row stores the job
 * in Vacancies and opens AgencyJobItem.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using datamap;
using System;

using Vici.CoolStorage;

namespace belreria
{
	[Activity (Label = "")]			
	public class search : ActivityA
	{
		JobListAdapter2 listAdapter = null;
		QueryResult[] results;

		/// <summary>
		/// Splits on ' or ' into alternatives and on ' and ' inside each one. For example, "java
		/// and php or ruby" becomes "java&amp;php?ruby", giving (title/body like '%java%' and ...
		/// like'%php%') or (... like '%ruby%'). Single quotes are doubled so the text stays inside
		/// the SQL literal.
		/// </summary>
		string makesearch (string strSearch)
		{
			// make searches inclusive
			strSearch = strSearch.Replace (" and ", "&");
			strSearch = strSearch.Replace (" or ", "?");
			string[] severalsearch = strSearch.Split ('?');
			string prefix = "";
			string res = "";

			for (int m = 0; m < severalsearch.Length; m++)
			{
				string searchparts = severalsearch[m].Trim ();

				// An alternative without '&' becomes a single like test; an empty search yields
				// like '%%', which matches any non-null text.
				if (searchparts.IndexOf ('&') != -1)
				{
					string[] andsearch = searchparts.Split ('&');
					string and = "(job.title  || ' ' || job.body like ";
					string oprefix = "";
					for (int t = 0; t < andsearch.Length; t++)
					{
						string a = "'%" + andsearch[t].Trim ().Replace ("'", "''") + "%'";
						and += oprefix + a;
						oprefix = " and job.title || ' ' || job.body like";
					}
					res += prefix + and + ")";
					prefix = " or ";
				}
				else
				{
					string s = prefix + "(job.title || ' ' || job.body like '%" + searchparts.Replace ("'", "''") + "%')";
					prefix = " or ";
					res = res + s;
				}
			}
			return res;
		}				
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			int item_id = item.ItemId;
			Vacancies.DoMenu (this, item_id, 1);
			Finish ();
			return true;
		}
		protected override void OnResume ()
		{
			// OnCreate always creates the adapter, so this also runs on the first resume and on
			// returning from the filters screen. Each time it reloads results with the current
			// text and visibility settings.
			if (listAdapter != null)
			{
				DoSearch ();
				listAdapter.NotifyDataSetChanged ();
			}
			base.OnResume ();
		}														 
		public override  bool DispatchKeyEvent (KeyEvent e)
		{
			// Enter hides the keyboard, runs the search and is consumed, so it never reaches the
			// text field.
			if (e.KeyCode == Keycode.Enter)
			{
				InputMethodManager manager = GetSystemService (Context.InputMethodService) as InputMethodManager;
				if (manager != null)
				{
					manager.HideSoftInputFromWindow (CurrentFocus.WindowToken, 0);
				}

				DoSearch ();
				return true;
			}
			return base.DispatchKeyEvent (e);
		}
		public void DoSearch ()
		{
			// For agency 3246 the having count is fixed at 1.
			if (Vacancies.nAgency == 3246)
				Vacancies.ats = 1;

			TextView text = FindViewById<EditText> (Resource.Id.txtSearch);
			text.SetTextColor (Vacancies.TextColor);
			string strText = text.Text;
			string strSearch;
			string strsql;

			// build the query string 
			strSearch = makesearch (strText);
			// {0} is Vacancies.ats, the exact number of distinct visible attributes a job must
			// have among its matching links, and {1} is the search condition. The user text goes
			// in as a Format argument, so braces in it are not read as placeholders; nAgency and
			// Salary() are spliced into the format string itself. Salary()'s text sits directly
			// before 'jobid in', so it must be empty or end in a connective.
			strsql = string.Format ("select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency + " and " + Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs "
				+ " inner join jobcat "
				+ " on jobcat.catid = catjobs.catid "
				+ "inner join attribjob "
				+ "on attribjob.jobid = catjobs.jobid "
				+ "inner join AttributeItem "
				+ "on attributeItem.AttributeItemId = attribjob.AttributeItemId "
				+ "inner join Attribute "
				+ "on attribute.AttributeID = AttributeItem.AttributeID "
				+ "inner join job "
				+ "on job.JobID = catjobs.jobid WHERE attribute.AgencyID ="+Vacancies.nAgency+" and AttributeItem.Visible = 1 and jobcat.Visible = 1 " + " and ({1}))" + " group by jobid "
				+ " having count(attributeId)={0}) order by job.Viewed,job.date DESC", Vacancies.ats, strSearch);


			results = CSDatabase.RunQuery<QueryResult> (strsql);
			// With no match as typed, this retries with every space turned into ' and ', so all
			// words must appear, in any order.
			if (results.Length == 0)
			{
				strSearch = makesearch (strText.Replace (" ", " and "));

				strsql = string.Format ("select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency + " and " + Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs "
					+ " inner join jobcat "
					+ " on jobcat.catid = catjobs.catid "
					+ "inner join attribjob "
					+ "on attribjob.jobid = catjobs.jobid "
					+ "inner join AttributeItem "
					+ "on attributeItem.AttributeItemId = attribjob.AttributeItemId "
					+ "inner join Attribute "
					+ "on attribute.AttributeID = AttributeItem.AttributeID "
					+ "inner join job "
					+ "on job.JobID = catjobs.jobid WHERE attribute.AgencyID ="+Vacancies.nAgency+" and AttributeItem.Visible = 1 and jobcat.Visible = 1 " + " and ({1}))" + " group by jobid "
					+ " having count(attributeId)={0}) order by job.Viewed,job.date DESC", Vacancies.ats, strSearch);

				results = CSDatabase.RunQuery<QueryResult> (strsql);

				// If there is still nothing, this retries with spaces as ' or ', so any single
				// word is enough.
				if (results.Length == 0)
				{
					strSearch = makesearch (strText.Replace (" ", " or "));

					strsql = string.Format ("select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency + " and " + Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs "
						+ " inner join jobcat "
						+ " on jobcat.catid = catjobs.catid "
						+ "inner join attribjob "
						+ "on attribjob.jobid = catjobs.jobid "
						+ "inner join AttributeItem "
						+ "on attributeItem.AttributeItemId = attribjob.AttributeItemId "
						+ "inner join Attribute "
						+ "on attribute.AttributeID = AttributeItem.AttributeID "
						+ "inner join job "
						+ "on job.JobID = catjobs.jobid WHERE attribute.AgencyID ="+Vacancies.nAgency+" and AttributeItem.Visible = 1 and jobcat.Visible = 1 " + " and ({1}))" + " group by jobid "
						+ " having count(attributeId)={0}) order by job.Viewed,job.date DESC", Vacancies.ats, strSearch);

					results = CSDatabase.RunQuery<QueryResult> (strsql);
				}
			}
			// Whichever pass ran last supplies the list, even if it is empty.
			listAdapter.items = results;
			listAdapter.NotifyDataSetChanged ();
		}
		protected override void OnCreate (Bundle bundle)
		{
			if (((int)Android.OS.Build.VERSION.SdkInt) < 11)
				this.RequestWindowFeature (WindowFeatures.NoTitle);

			SetContentView (Resource.Layout.search);
			Caption = Vacancies.Find ("Search");

			if (Vacancies.nAgency == 3246)
				Caption = Vacancies.Find ("Opportunities");

			base.OnCreate (bundle);
			LinearLayout buttonlayout = FindViewById<LinearLayout> (Resource.Id.buttonlayout);
			buttonlayout.SetBackgroundColor (Vacancies.TintColor);
			if (Vacancies.bFilters)
			{
				Button filters = FindViewById<Button> (Resource.Id.btnFilters);
				filters.Text = Vacancies.Find ("Filters");
				filters.SetTextSize (Android.Util.ComplexUnitType.Pt, 6f);
				filters.SetTextColor (Android.Graphics.Color.White);
				helper.ButtonColor (filters);
				filters.Visibility = ViewStates.Visible;
				// Filters opens catfilterlist; the changed visibility is picked up on return by
				// the DoSearch run in OnResume.
				filters.Click += delegate 
				{
					Intent intent = new Intent (this, typeof (catfilterlist));
					intent.SetFlags (ActivityFlags.NewTask | ActivityFlags.SingleTop);
					StartActivity (intent);
				};
			}

			ViewGroup vg = (ViewGroup)Window.PeekDecorView ();

			// The initial list has no text condition. It also keeps only jobs whose type bits are
			// all enabled in the agency's JobtypeSetting; for example, setting 5 keeps jobtype 4
			// (5 & 4 = 4) but drops jobtype 2 (5 & 2 = 0).
			string strsql = string.Format ("select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency + " and " +
				"((agency.JobtypeSetting & job.jobtype ) = job.jobtype) " + " and" + Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs "
				+ " inner join jobcat "
				+ " on jobcat.catid = catjobs.catid "
				+ "inner join attribjob "
				+ "on attribjob.jobid = catjobs.jobid "
				+ "inner join AttributeItem "
				+ "on attributeItem.AttributeItemId = attribjob.AttributeItemId "
				+ "inner join Attribute "
				+ "on attribute.AttributeID = AttributeItem.AttributeID "
				+ "inner join job "
				+ "on job.JobID = catjobs.jobid WHERE attribute.AgencyID ="+Vacancies.nAgency+" and AttributeItem.Visible = 1 and jobcat.Visible = 1)" + " group by jobid "
				+ " having count(attributeId)={0}) order by job.Viewed,job.date DESC", Vacancies.ats);

			results = CSDatabase.RunQuery<QueryResult> (strsql);

			listAdapter = new JobListAdapter2 (this, results);

			ListView listView = FindViewById<ListView> (Resource.Id.listView1);
			if (Vacancies.bTableViews)
			{
				listView.DividerHeight = 0;
			}
			if (Vacancies.bImages)
			{
				vg.SetBackgroundDrawable (Vacancies.background);
			}
			else
			{
				vg.SetBackgroundColor (Vacancies.WindowColor);
			}
			listView.Adapter = listAdapter;

			listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs> (listView_ItemClick);

			Button btn = FindViewById<Button> (Resource.Id.btnSearch);
			btn.Text = Vacancies.Find ("Search");
			btn.Visibility = ViewStates.Visible;
			helper.ButtonColor (btn);
			var textField = FindViewById<EditText> (Resource.Id.txtSearch);
			textField.SetTextColor (Vacancies.TextColor);
			LinearLayout.LayoutParams layoutParams;

			// On non-phone devices the search field gets twice its layout width and keeps its
			// height.
			if (Vacancies.IsPhone (BaseContext) == false)
			{
				layoutParams = new LinearLayout.LayoutParams (textField.LayoutParameters.Width * 2, textField.LayoutParameters.Height);
				textField.LayoutParameters = layoutParams;
			}

			btn.Click += delegate 
			{
				DoSearch ();
			};
		}				
		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			Job job = listAdapter.GetItemAtPosition (e.Position);
			Vacancies.JobID = job.JobID;
			Vacancies.bJob = true;
			StartActivity (typeof(AgencyJobItem));
		}
	}
}

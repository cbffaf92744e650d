using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Vici.CoolStorage;
using datamap;

namespace belreria
{
	// the job categories with their entries and unread counts: of the industry chosen on IndustrySelection, else all visible ones
	[Activity(Label = "")]
	public class joblist : ActivityA
	{
		CustomListAdapter listAdapter;
		ListView listView;
		int nIndustry;
		bool bResume;

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;
			Vacancies.DoMenu(this, id, -1);
			Finish();
			return true;
		}
		protected override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutInt("JobListIndustry", nIndustry);
			base.OnSaveInstanceState(outState);
		}
		protected override void OnPause()
		{
			base.OnPause();
			// Set only once the screen has been paused, so the first OnResume after OnCreate keeps
			// the list OnCreate just built, and later ones reload it with fresh counts.
			bResume = true;
		}
		protected override void OnResume()
		{
			base.OnResume();
			if (bResume && listAdapter != null)
			{
				listAdapter.items = Cats();
				listAdapter.NotifyDataSetChanged();
			}
		}

		// counts recomputed (job read, filters changed), then the categories read again
		CSList<JobCat> Cats()
		{
			Vacancies.Bad = true;
			Vacancies.GetBadge();
			CSList<JobCat> jc = CSObject<JobCat>.All().Where("Visible = 1");
			// An nIndustry of 0 means no industry filter.
			if (nIndustry != 0)
				jc = jc.Where("IndustryID = " + nIndustry.ToString());
			return jc.OrderedBy("Title");
		}

		protected override void OnCreate(Bundle bundle)
		{
			if ((int)Android.OS.Build.VERSION.SdkInt < 11)
				RequestWindowFeature(WindowFeatures.NoTitle);
			SetDB();
			// IndustrySelection opens this screen for the industry it has just put in IndustryID; the home screen's tiles open it
			// as a new task, for all categories (IndustryID may be left over from the filter screens)
			if (bundle != null)
				nIndustry = bundle.GetInt("JobListIndustry");
			else if ((Intent.Flags & ActivityFlags.NewTask) == 0)
				nIndustry = Vacancies.IndustryID;
			// A saved or chosen industry that no longer reads back is dropped to 0. The list then
			// shows all visible categories under the general caption.
			Industry ind = nIndustry == 0 ? null : CSObject<Industry, int>.ReadSafe(nIndustry);
			if (ind == null)
				nIndustry = 0;
			Caption = ind != null ? ind.Title : Vacancies.Find(Vacancies.nAgency == 3168 ? "Opportunities" : "Vacancies");

			SetContentView(Resource.Layout.joblist);
			base.OnCreate(bundle);

			listView = FindViewById<ListView>(Resource.Id.JobCategoryListLayout);
			listAdapter = new CustomListAdapter(this, Cats());
			if (Vacancies.bTableViews)
				listView.DividerHeight = 0;
			if (Vacancies.bImages)
				((View)listView.Parent).SetBackgroundDrawable(Vacancies.background);
			else
			{
				((View)listView.Parent).SetBackgroundColor(Vacancies.WindowColor);
				listView.SetBackgroundColor(Vacancies.WindowColor);
			}
			listView.Adapter = listAdapter;
			listView.ItemClick += listView_ItemClick;
		}

		void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// The chosen category is handed over through Vacancies, not as intent extras, before
			// the next screen starts.
			JobCat cat = listAdapter.GetItemAtPosition(e.Position);
			Vacancies.CatID = cat.CatID;
			Vacancies.currentCat = cat;
			StartActivity(typeof(agencyjoblist));
		}
	}
}

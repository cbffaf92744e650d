/*
 * Android list screens for news and for contacts, with each screen drawing its rows from the
 * CoolStorage data model for the agency number in the static Vacancies state. Navigation runs
 * newslist to storylist to JobItem, and ContactCatlist to contactlist to ContactItem. Each tap
 * handler stores the chosen ID in a static field on Vacancies before it calls StartActivity, and
 * the next screen reads that field in OnCreate. Every OnCreate follows the same order: request a
 * title-less window on old platforms, load the list layout, set Caption, call base.OnCreate, then
 * fetch the decor view so its background can be styled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Vici.CoolStorage;


namespace belreria
{
	/// <summary>
	/// Placeholder activity whose only content is a single fixed TextView.
	/// </summary>
	[Activity (Label = "jobs")]			
	public class jobs : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			var textView = new TextView (this);
			textView.Text = "This is the Job tab";
			SetContentView (textView);
		}
	}

	[Activity (Label = "News & Events")]			
	public class newslist : ActivityA
	{
		/// <summary>
		/// Created in OnCreate; OnResume relies on the lifecycle running OnCreate first, because it
		/// calls NotifyDataSetChanged with no null check.
		/// </summary>
		private NewsCatListAdapter listAdapter;
		private View view;

		protected override void OnResume ()
		{
			base.OnResume ();
			// The background is cleared before the shared drawable is set again, because Android
			// ignores a setBackgroundDrawable call that passes the drawable the view already
			// holds; clearing it forces the shared background to be reapplied.
			if (Vacancies.bImages && view != null)
			{
				view.SetBackgroundDrawable (null);
				view.SetBackgroundDrawable (Vacancies.background);
			}
			listAdapter.NotifyDataSetChanged ();
		}

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // Finish runs after DoMenu whatever item was chosen, so any menu selection closes this
            // list.
            Vacancies.DoMenu(this, id, 6);
            Finish();
            return true;
        }
        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }
        protected override void OnCreate (Bundle bundle)
		{
			// RequestWindowFeature only works before content is set, so it must stay ahead of
			// SetContentView; the title is dropped only below API level 11.
			if (((int)Build.VERSION.SdkInt) < 11)
			{
                RequestWindowFeature(WindowFeatures.NoTitle);
            }

            // The first caption comes from an if/else chain on the agency number, and any unlisted
            // agency gets "News & Offers".
            if (Vacancies.nAgency == 3168)
            {
                Caption = "Thought Leadership";
            }
            else if (Vacancies.nAgency == 3105)
            {
                Caption = "Insight";
            }
            else if (Vacancies.nAgency == 3004)
            {
                Caption = "Blog";
            }
            else if (Vacancies.nAgency == 3001)
            {
                Caption = "News";
            }
            else if (Vacancies.nAgency == 3032)
            {
                Caption = "Talent";
            }
            else
            {
                Caption = "News & Offers";
            }

            // This check runs after the chain, so agency 3040 ends with this caption even though
            // it fell into the default branch above.
            if (Vacancies.nAgency == 3040)
            {
                Caption = "Sales Training & Recruitment";
            }
            // The caption chosen above is passed through Vacancies.Find, and its result becomes
            // the caption actually used.
            Caption = Vacancies.Find(Caption, 0);

            SetContentView(Resource.Layout.list);

			base.OnCreate (bundle);

            // Called after SetContentView, so the decor view exists; the styling below uses it
            // without a null check.
            view = Window.PeekDecorView();

            // Stays null when the agency record is missing or has no news categories, and the
            // adapter then receives null.
            CSList<datamap.NewCat> clNews = null;
			datamap.Agency agency =CSObject<datamap.Agency,int>.ReadSafe(Vacancies.nAgency);
            
			if (agency != null && agency.NewCats.CountFast != 0) 
			{
				// Keeps only categories that hold at least one story, sorted by the Date key.
				clNews = agency.NewCats.Where(p => p.NewStories.CountFast > 0).OrderedBy("Date");

                if (Vacancies.nAgency == 3079 || Vacancies.nAgency == 3023)
                {
                    // screen is a 1-based index into strIndustry, and 0 means no industry filter;
                    // for example, screen 2 selects strIndustry[1].
                    if (Vacancies.screen != 0)
                    {
                        string s = Vacancies.strIndustry[Vacancies.screen - 1];

                        // The loop walks backwards so that removing an item does not shift the
                        // indices that are still to be visited.
                        for (int i = clNews.Count - 1; i >= 0; i--)
                        {
                            datamap.NewCat item = clNews[i];
                            if (!item.Title.Contains(s) && !item.Title.Contains("General-"))
                            {
                                clNews.Remove(item);
                            }
                        }
                    }
                }
            }

            ListView listView = FindViewById<ListView>(Resource.Id.list);
            if (Vacancies.bTableViews)
            {
                listView.DividerHeight = 0;
            }
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                view.SetBackgroundColor(Vacancies.WindowColor);
            }

            // For agency 3032 the list above is replaced by all of its categories, including empty
            // ones, ordered by "Date-"; this also drops the story-count and industry filters.
            if (Vacancies.nAgency == 3032 && agency != null)
            {
                clNews = agency.NewCats.OrderedBy("Date-");
            }

            listAdapter = new NewsCatListAdapter (this, ref clNews);
			listView.Adapter = listAdapter;

			listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_ItemClick);
		}

		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// The static NewsCatID is what storylist reads in its OnCreate, so it must be set
			// before the activity starts; a category with no stories sets it but opens nothing.
			datamap.NewCat item = listAdapter.GetItemAtPosition(e.Position);
			Vacancies.NewsCatID = item.CatID;

            if(item.NewStories.Count !=0)
                StartActivity(typeof(storylist));
		}
	}



	[Activity(Label="")]
	public class contactlist : ActivityA
	{
		private ContactItemListAdapter listAdapter;
		private View view;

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

		protected override void OnResume ()
		{
			base.OnResume ();
			if (Vacancies.bImages && view != null)
			{
				view.SetBackgroundDrawable (null);
				view.SetBackgroundDrawable (Vacancies.background);
			}
			listAdapter.NotifyDataSetChanged ();
		}


        protected override void OnCreate (Bundle bundle)
		{
			if (((int)Build.VERSION.SdkInt) < 11)
			{
                RequestWindowFeature(WindowFeatures.NoTitle);
            }

			SetContentView(Resource.Layout.list);

			// On recreation with saved state, the bundle's ContactCatID overwrites the static
			// value before the category is read.
			if (bundle != null)
                Vacancies.ContactCatID =bundle.GetInt("ContactCatID");
			
            SetDB();

			datamap.ContactCat thiscat = CSObject<datamap.ContactCat,int>.ReadSafe( Vacancies.ContactCatID);

            string s = thiscat.Title;

            // With an industry screen active, the "<industry>-" and "General-" prefixes are
            // removed from the caption, so with industry "IT" a title of "IT-Careers" becomes
            // "Careers".
            if (Vacancies.screen != 0)
            {
                var e = Vacancies.strIndustry[Vacancies.screen - 1];
                if (s.Contains(e + "-"))
                {
                    s = s.Replace(e + "-", "");
                }

                if (s.Contains("General-"))
                {
                    s = s.Replace("General-", "");
                }
            }

            // "_!" is removed whether or not a screen is set.
            if (s.Contains("_!"))
            {
                s = s.Replace("_!", "");
            }


            // Unlike the news screens, this caption is not passed through Vacancies.Find.
            Caption = s; 


            base.OnCreate (bundle);

            view = Window.PeekDecorView();
            // The contacts of the current category are ordered by "Date-".
            listAdapter = new ContactItemListAdapter (this, thiscat.Contacts.OrderedBy("Date-"));

			ListView listView = FindViewById<ListView>(Resource.Id.list);
            if (Vacancies.bTableViews)
            {
                listView.DividerHeight = 0;
            }
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                view.SetBackgroundColor(Vacancies.WindowColor);
            }

            listView.Adapter = listAdapter;
			listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs> (listView_ItemClick);
		}

		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			datamap.Contact item = listAdapter.GetItemAtPosition (e.Position);
			Vacancies.ContactID = item.ContactID;

            // For agency 3001, a contact whose Body is "a" opens another contactlist on the
            // category titled 'Our Divisions', which ContactCatlist leaves out of its own list for
            // that agency.
            if (Vacancies.nAgency == 3001 && item.Body == "a")
            {
                datamap.ContactCat cc = CSObject<datamap.ContactCat>.All().Where("Title ='Our Divisions'").First();
                Vacancies.ContactCatID = cc.CatID;
                StartActivity(typeof(contactlist));
            }
            else if (Vacancies.nAgency == 3139 && item.Title == "Salary Calculator")
            {
                // Stores 0 under "Monthly" before the calculator opens, and the intent carries the
                // NewTask and SingleTop flags.
                NSUserDefaults.StandardUserDefaults.SetInt(0, "Monthly");
                Intent newIntent = new Intent(this, typeof(payecalculator));
                newIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
                this.StartActivity(newIntent);
            }
            else
                StartActivity(typeof(ContactItem));
		}
    }


    [Activity (Label = "About & Contacts")]			
	public class ContactCatlist : ActivityA
	{
		private ContactCatListAdapter listAdapter;
		private View view;

        protected override void OnStop()
        {
            base.OnStop();
        }
        protected override void OnResume()
        {
            base.OnResume();
            if (Vacancies.bImages && view != null)
            {
                view.SetBackgroundDrawable(null);
                view.SetBackgroundDrawable(Vacancies.background);
            }
            listAdapter.NotifyDataSetChanged();
        }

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
        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }
     
        protected override void OnCreate (Bundle bundle)
        {
            // The "Last"/"Step" pair is written only for agency 3246 when signedin is true, and
            // before any layout work.
            if(Vacancies.nAgency == 3246 && Vacancies.signedin)
            NSUserDefaults.StandardUserDefaults.SetString("Last", "Step");


            if (((int)Build.VERSION.SdkInt) < 11)
			{
                RequestWindowFeature(WindowFeatures.NoTitle);
            }

            SetContentView(Resource.Layout.list);


            // The fixed caption "About & Contacts" goes through Vacancies.Find before
            // base.OnCreate.
            Caption = Vacancies.Find("About & Contacts", 0);
            
             base.OnCreate(bundle);
            view = Window.PeekDecorView();

            CSList<datamap.ContactCat> clCont = null;
			datamap.Agency agency = CSObject<datamap.Agency,int>.ReadSafe( Vacancies.nAgency);
            if (agency != null && agency.ContactCats.CountFast != 0)
            {
                // Each branch hides a different set of category titles per agency, and all
                // branches order by "Date-"; the final branch applies to every other agency.
                if (Vacancies.nAgency == 3139)
                    clCont = agency.ContactCats.Where("Title  not like '%_!%'").Where("Title <>'_Internal'").OrderedBy("Date-");
                else if (Vacancies.nAgency == 3001)
                    clCont = agency.ContactCats.Where("Title <>'Our Divisions'").OrderedBy("Date-");
                else if (Vacancies.nAgency == 3064)
                    clCont = agency.ContactCats.Where("Title <>'_Internal'").OrderedBy("Date-");
                else
                    clCont = agency.ContactCats.Where("Title  not like '%_!%'").Where("Title <>'_Internal' and Title <>'_Save Wild Tigers' and Title <>'_Help'").OrderedBy("Date-");

                // Unlike newslist, this industry filter applies to every agency whenever screen is
                // nonzero, and it keeps titles containing "General-".
                if (Vacancies.screen != 0)
                {
                    var s = Vacancies.strIndustry[Vacancies.screen - 1];

                    for (int i = clCont.Count - 1; i >= 0; i--)
                    {
                        datamap.ContactCat item = clCont[i];
                        if (!item.Title.Contains(s) && !item.Title.Contains("General-"))
                        {
                            clCont.Remove(item);
                        }
                    }
                }
            }
            // clCont is still null here when the agency has no contact categories.
            listAdapter = new ContactCatListAdapter(this, clCont);

            ListView listView = FindViewById<ListView>(Resource.Id.list);
            listView.Adapter = listAdapter;

            if (Vacancies.bTableViews)
            {
                listView.DividerHeight = 0;
            }
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                view.SetBackgroundColor(Vacancies.WindowColor);
            }
                

			listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs> (listView_ItemClick);
		}

		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			datamap.ContactCat item = listAdapter.GetItemAtPosition ( e.Position);
			// The static ContactCatID is set for contactlist to read in its OnCreate.
			Vacancies.ContactCatID = item.CatID;

			StartActivity (typeof(contactlist));
		}
	}


	[Activity(Label="")]
	public class storylist : ActivityA
	{
		private NewsItemListAdapter listAdapter;
		private View view;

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

       protected override void OnResume ()
		{
			base.OnResume ();
			// This screen refreshes the adapter before restyling the background, the reverse of
			// the other screens; both steps still run on each resume.
			listAdapter.NotifyDataSetChanged ();
			if (Vacancies.bImages && view != null)
			{
				view.SetBackgroundDrawable (null);
				view.SetBackgroundDrawable (Vacancies.background);
			}
		}


        protected override void OnCreate (Bundle bundle)
		{
			if (((int)Build.VERSION.SdkInt) < 11)
			{
                RequestWindowFeature(WindowFeatures.NoTitle);
            }

			SetContentView (Resource.Layout.list);

			// On recreation the bundle's NewsCatID replaces the value that newslist stored.
			if (bundle != null)
                Vacancies.NewsCatID =bundle.GetInt ("NewsCatID");
			
            SetDB();

			datamap.NewCat thiscat = CSObject<datamap.NewCat,int>.ReadSafe(Vacancies.NewsCatID);

            string s = thiscat.Title;

            // The same prefix stripping as in contactlist, except that "_!" is kept; the result
            // then goes through Vacancies.Find.
            if (Vacancies.screen != 0)
            {
                var e = Vacancies.strIndustry[Vacancies.screen - 1];
                if (s.Contains(e + "-"))
                {
                    s = s.Replace(e + "-", "");
                }

                if (s.Contains("General-"))
                {
                    s = s.Replace("General-", "");
                }

            }

            Caption = Vacancies.Find( s, 0); 

            base.OnCreate (bundle);

            view = Window.PeekDecorView();
            // The adapter is given the category object itself rather than a prepared list.
            listAdapter = new NewsItemListAdapter (this, thiscat);

			ListView listView = FindViewById<ListView>(Resource.Id.list);
            if (Vacancies.bTableViews)
            {
                listView.DividerHeight = 0;
            }
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                view.SetBackgroundColor(Vacancies.WindowColor);
            }


            listView.Adapter = listAdapter;

            listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs> (listView_ItemClick);
		}

		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			datamap.NewStory item = listAdapter.GetItemAtPosition (e.Position);
			
			// The badge count is decremented only the first time a story is opened, and Save
			// persists Viewed so that later taps skip this block.
			if (!item.Viewed)
			{
                Vacancies.newBadge--;
				item.Viewed=true;
				item.Save ();
			}
			// JobItem reads the story to show from the static StoryID.
			Vacancies.StoryID= item.StoryID;
            StartActivity (typeof(JobItem));
		}
	}
}

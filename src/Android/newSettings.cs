/*
 * Holds two screens. Daltetra lists the agency's contact categories, narrowed by agency and by the
 * selected industry screen, and opens the contact list for the tapped category. newSettings builds
 * a filter of on/off switches, one for each user group named in the NewCat titles. It stores each
 * switch under the group name as soon as the switch changes.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;
using Vici.CoolStorage;

namespace belreria
{

	[Activity (Label = "Career Tools")]			
	public class Daltetra : ActivityA
	{
		private ContactCatListAdapter listAdapter;
		ViewGroup view;

		protected override void OnResume()
		{
			base.OnResume();

			// The background drawable is cleared and set again, so the shared Vacancies.background
			// is reapplied when the screen returns.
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
			int intID = item.ItemId;

			Vacancies.DoMenu(this,intID,-1);
			Finish ();
			return true;
		}
		public override void OnBackPressed()
		{
			base.OnBackPressed();
		}
		protected override void OnCreate (Bundle bundle)
		{
			if ((int)Android.OS.Build.VERSION.SdkInt < 11)
				this.RequestWindowFeature(WindowFeatures.NoTitle);

			SetContentView (Resource.Layout.Daltetra);
			Caption = Vacancies.Find ("Career Tools");

			base.OnCreate (bundle);

			view = (ViewGroup)Window.PeekDecorView();

			// Stays null when the agency can't be read or has no categories, and is passed to the
			// adapter as is.
			CSList<datamap.ContactCat> clist = null;
			
			datamap.Agency ag = CSObject<datamap.Agency, int>.ReadSafe(Vacancies.nAgency);

			if (ag != null)
			{
				if (ag.ContactCats.CountFast != 0)
				{
					// Agency 3139 keeps only titles matching the LIKE pattern '%_!%'.
					if (Vacancies.nAgency == 3139)
						clist = ag.ContactCats.Where("Title like '%_!%'").OrderedBy("Date-");
					else
						clist = ag.ContactCats.OrderedBy("Date-");

					// When an industry screen is chosen, titles must contain that industry name or
					// "General-". For screen 2 the name is strIndustry[1]. The loop runs backwards
					// so that removing an item does not skip the next one.
					if (Vacancies.screen != 0)
					{
						string str = Vacancies.strIndustry[Vacancies.screen-1];

						for (int i = clist.Count - 1; i >= 0; i--)
						{
							datamap.ContactCat cc = clist[i];

							if (!cc.Title.Contains (str) && !cc.Title.Contains ("General-"))
								clist.Remove (cc);
						}
					}
				}
			}

			listAdapter = new ContactCatListAdapter(this, clist);

			ListView listView = FindViewById <ListView> (Resource.Id.listView1);
			listView.Adapter = listAdapter;

			if (Vacancies.bTableViews)
				listView.DividerHeight = 0;
			
			if (Vacancies.bImages)
				view.SetBackgroundDrawable(Vacancies.background);
			else
				view.SetBackgroundColor(Vacancies.WindowColor);

			listView.ItemClick += listView_ItemClick;
		}

		void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			Vacancies.ContactCatID = listAdapter.GetItemAtPosition(e.Position).CatID;
			StartActivity (typeof(contactlist));
		}
	}

	[Activity (Label = "", WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysVisible)]			
	public class newSettings : DialogActivity
	{
		List<string> allUserGroups;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			MakeRoot();
			base.OnCreate (savedInstanceState);
		}
			
		private void MakeRoot()
		{
			List<datamap.NewCat> lstd = CSObject<datamap.NewCat>.All().ToList();

			allUserGroups = new List<string>();

			foreach (datamap.NewCat d in lstd)
			{
				string str = d.Title;

				// A title's group list is the text after the first "-", split on commas:
				// "Jobs-A,B" gives "A" and "B". With no "-", IndexOf returns -1 and the whole
				// title is used.
				int i = str.IndexOf("-");

				string[] Parts = str.Substring(i+1).Split(',');

				for (int j = 0; j < Parts.Length; j++)
				{
					string userGroup = Parts[j];

					// Each group is added once, however many titles name it.
					if (allUserGroups.FindIndex(x => x == userGroup) == -1)
						allUserGroups.Add(userGroup);
				}
			}

			allUserGroups.Sort(delegate (string x,string y)
			{
				return(x.CompareTo(y));
			});

			RootElement r = new RootElement("Filter");
			Section s = new Section();

			var pre = Android.App.Application.Context.GetSharedPreferences("MyPreferences", FileCreationMode.Private);

			foreach (string str in allUserGroups)
			{
				bool bOn = NSUserDefaults.StandardUserDefaults.BoolForKey(str);
				// A group that has no key in "MyPreferences" yet starts switched on.
				if (!pre.Contains(str))
					bOn = true;

				BoolElement be = null;
				// The action reads be when it runs, after be has been assigned below, and saves
				// the switch's value under that group's name.
				Action act = new Action(() => { NSUserDefaults.StandardUserDefaults.SetBool (be.Value,str); });
				be = new BooleanElement(str,bOn) { Do = act };
				s.Elements.Add(be);
			}

			r.Add(s);

			Root = r;
		}
	}
}

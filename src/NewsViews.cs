/*
 * Shows a news screen built from the stored news categories and stories. MakeRoot gathers user
 * groups from the category titles, turns on any group that has no stored preference, and lists the
 * stories newest first, keeping only those whose category shares at least one enabled group. The
 * Filter button opens newSettings, and OnResume rebuilds the list so that filter changes show up.
 * Tapping a story marks it viewed, lowers the badge count and opens JobItem.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;

using MonoDroid.Dialog;

using datamap;
using Vici.CoolStorage;

namespace belreria
{
	[Activity (Label = "", WindowSoftInputMode = SoftInput.AdjustPan)]
	public class NewsViews : DialogActivity
	{
		private List<string> allUserGroups;

		protected override void OnCreate (Bundle bundle)
		{
			// Root is built before base.OnCreate, then rebuilt in OnResume together with
			// ReloadData.
			MakeRoot();
			base.OnCreate(bundle);

			Button filter = (Button)FindViewById (Resource.Id.btnTopAdd);
			filter.Text = "Filter";
			filter.SetTextSize (Android.Util.ComplexUnitType.Pt, 6f);
			helper.ButtonColor (filter);
			filter.Visibility = Android.Views.ViewStates.Visible;
			filter.Click+= delegate {
				Intent ni = new Intent (this, typeof(newSettings));
				ni.SetFlags (ActivityFlags.NewTask | ActivityFlags.SingleTop);
				StartActivity (ni);
			};
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			MakeRoot ();
			ReloadData ();
		}
		
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			int nId = item.ItemId;
			Vacancies.DoMenu (this, nId, -1);
			// Every menu choice closes this screen after Vacancies.DoMenu has handled it.
			Finish ();
			return true;
		}
			
		private void MakeRoot ()
		{
			DividerHeight = 10;
			RootElement items = new RootElement (Vacancies.nAgency == 3242 ? "Knowledge Centre" : "News"); 
			
			Section section = new Section ("") { Hidden = true };
			NewCat newCat = CSObject<datamap.NewCat>.All ().FirstOrDefault();
			
			List<NewCat> catList = CSObject<datamap.NewCat>.All ().ToList ();
			allUserGroups = new List<string>();
			
			foreach (NewCat cat in catList)
			{
				string strAll = cat.Title;
				// Groups are taken from the text after the first "-", split on commas:
				// "News-Staff,Managers" yields "Staff" and "Managers". A title with no "-" gives
				// IndexOf -1, so Substring(0) uses the whole title.
				int indexLocation = strAll.IndexOf("-");
				
				string[] userGroups = strAll.Substring (indexLocation + 1).Split (',');
				for (int x = 0; x < userGroups.Length; x++)
				{
					string str = userGroups[x];
					// Each group name is added once, even if several categories list it.
					if (allUserGroups.FindIndex (y => y == str) == -1)
						allUserGroups.Add(str);
				}
			}
			
			ISharedPreferences groupPrefs = Android.App.Application.Context.GetSharedPreferences ("MyPreferences", FileCreationMode.Private);

			foreach (string userGroup in allUserGroups)
			{
				// A group with no key in "MyPreferences" is set to true, so new groups are shown
				// until they are switched off.
				if (!groupPrefs.Contains (userGroup))
				{
					NSUserDefaults.StandardUserDefaults.SetBool (true, userGroup);
				}
			}
			
			List<NewStory> ns = CSObject<datamap.NewStory>.All ().ToList ();
			// Comparing y to x sorts the stories newest first.
			ns.Sort (delegate (NewStory x, NewStory y) { return y.Date.CompareTo(x.Date); });

			foreach (NewStory story in ns)
			{
			    NewsElement ne = null;
					string sBody = story.Body;
					int iStart = story.Body.IndexOf ("<img ");
			    
					// For other agencies, the body is cut down to its first image tag, ending at
					// "/>" (2 characters) or otherwise at "/img>" (5 characters). Sizes 310 and
					// 300 are halved to 155 and 150. If neither ending is found, the full body is
					// kept.
					if (Vacancies.nAgency != 3168 && Vacancies.nAgency != 3242 && iStart != -1)
			    {
					int iEnd = story.Body.IndexOf ("/>", iStart);
					int iLen = 2;
					if (iEnd == -1)
					{
						iEnd = story.Body.IndexOf ("/img>", iStart);
						iLen = 5;
					}
					if (iEnd != -1)
					{
						sBody = story.Body.Substring (iStart, iEnd - iStart + iLen);
						sBody = sBody.Replace ("=\"310\"", "=\"155\"").Replace ("=\"300\"", "=\"150\"");
						sBody = "<style>* {  margin: 0;  padding: 0;}</style><center>" + sBody + "</center>";
					}
				}	
				
				string all = story.NewCat.Title;
				int indexLocation = all.IndexOf("-");
				
				string[] userGroups = all.Substring (indexLocation + 1).Split (',');
				bool bShow = false;
				// A story is shown if any one of its category's groups is enabled.
				foreach (string userGroup in userGroups)
				{
					if (NSUserDefaults.StandardUserDefaults.BoolForKey (userGroup))
					{
						bShow = true;
					}
				}
				
				if (bShow == true)
				{
					ne = new NewsElement (story.Title, story.Date.ToLongDateString (), sBody, story.StoryID, new Action (() => 
				    {
						// Only the first open lowers newBadge and saves Viewed, so reopening a
						// story does not count twice.
						if (!story.Viewed)
						{
							Vacancies.newBadge--;
							story.Viewed = true;
							story.Save();
						}
						Vacancies.StoryID = story.StoryID;
						StartActivity (typeof(JobItem));
					}));
						section.Add (ne);
				}
			}
			
			items.Add (section);
			this.Root = items;
		}
	}
}

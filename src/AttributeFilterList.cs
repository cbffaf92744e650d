/*
 * Lets the user switch individual options of one attribute on or off, and saves each change at
 * once through CoolStorage. The attribute is chosen by the shared Vacancies.IndustryID, which is
 * written to and read back from the instance bundle so a recreated screen reloads the same
 * attribute. OnCreate loads the attribute, picks the item order, may add two bulk buttons, and
 * binds the list. Clicks flip an item's Visible flag and the adapter redraws. The Visible flags
 * written here are what Search's queries filter on through AttributeItem.Visible = 1.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using datamap;
using Attribute = datamap.Attribute;
using System;
using System.Data;
using Vici.CoolStorage;
using Android.Locations;
using Android.Speech;
using Android.Content;
using Android.Provider;
using Android.Database.Sqlite;

namespace belreria
{
	[Activity (Label = "")]			
	public class attributefilterlist : ActivityA
	{
		AttributeListAdapter listAdapter = null;

		protected override void OnResume ()
		{
			base.OnResume ();
		}	
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			int item_id = item.ItemId;
			// Every menu choice is handed to Vacancies.DoMenu, and then this screen closes.
			Vacancies.DoMenu (this, item_id, -1);
			Finish ();
			return true;
		}
		public override void OnBackPressed ()
		{
			base.OnBackPressed ();
		}
		protected override void OnSaveInstanceState (Bundle outState)
		{
			outState.PutInt ("IndustryID", Vacancies.IndustryID);
			base.OnSaveInstanceState (outState);
		}
		protected override void OnRestoreInstanceState (Bundle savedState)
		{
			base.OnRestoreInstanceState (savedState);
			Vacancies.IndustryID = savedState.GetInt ("IndustryID");
		}
		protected override void OnCreate (Bundle bundle)
		{
			// Window features must be requested before SetContentView; below API level 11 the
			// title bar is removed.
			if (((int)Android.OS.Build.VERSION.SdkInt) < 11)
				this.RequestWindowFeature (WindowFeatures.NoTitle);

			// IndustryID must be read before ReadSafe because it selects which attribute is
			// loaded.
			if (bundle != null)
			{
				Vacancies.IndustryID = bundle.GetInt ("IndustryID");
			}
			SetDB ();

			Attribute attributes = Attribute.ReadSafe (Vacancies.IndustryID);
			Caption = Vacancies.Find (attributes.Title);

			SetContentView (Resource.Layout.attribute);
			base.OnCreate (bundle);

			// Order the options alphabetically
			CSList<AttributeItem> items = null;

			// For these agency and caption combinations the stored item order is kept; every other
			// case is sorted by Title.
			if (Vacancies.nAgency == 3085 && (Caption == "Sector" || Caption == "Candidate Type"))
			{
				items = attributes.AttributeItems;
			}
			else if (Vacancies.nAgency == 3108 && Caption == "Location")
			{
				items = attributes.AttributeItems;
			}
			else if (Vacancies.nAgency == 3056)
			{
				items = attributes.AttributeItems;
			}
			else
			{
				items = attributes.AttributeItems.OrderedBy ("Title");
			}
	
			ListView listView = FindViewById<ListView> (Resource.Id.listView1);

			listAdapter = new AttributeListAdapter (this, items);
			var metrics = Resources.DisplayMetrics;
			// Despite the name, this is 14% of the screen height in pixels, then scaled by
			// Ydpi/160. For example, 1280 px at 320 dpi gives 179.2 × 2 ≈ 358, while 800 px at 160
			// dpi gives 112, which is raised to the 180 floor.
			var heightInches = metrics.HeightPixels * .14;
			var heightPx = (int)(heightInches * (metrics.Ydpi / 160));
			if (heightPx < 180)
				heightPx = 180;

			// The bulk on/off buttons appear only for lists of more than six items, and always for
			// agency 3049.
			if (items.Count > 6 || Vacancies.nAgency == 3049)
			{
				LinearLayout hLayout = (LinearLayout)FindViewById(Resource.Id.linearlayout);
				hLayout.Visibility = ViewStates.Visible;

				var allButton = FindViewById<Button>(Resource.Id.allButton);
				helper.ButtonColor (allButton);
				allButton.Text = "Turn All Off";
				allButton.Visibility = ViewStates.Visible;
				allButton.Click += delegate 
				{
					// All the saves go in one transaction, so the whole list is committed together
					// before the adapter redraws.
					using (CSTransaction T = new CSTransaction(IsolationLevel.ReadCommitted))
					{
						for (int j = 0; j < items.Count; j++)
						{
							items[j].Visible = false;
							items[j].Save();
						}
						T.Commit();
					}
					listAdapter.NotifyDataSetChanged();
				};

				allButton.SetHeight(heightPx);

				var allButton2 = FindViewById<Button>(Resource.Id.allButton2);
				helper.ButtonColor (allButton2);
				allButton2.Text = "Turn All On";
				allButton2.Visibility = ViewStates.Visible;
				allButton2.Click += delegate 
				{
					using (CSTransaction T = new CSTransaction(IsolationLevel.ReadCommitted))
					{
						for (int j = 0; j < items.Count; j++)
						{
							items[j].Visible = true;
							items[j].Save();
						}
						T.Commit();
					}
					listAdapter.NotifyDataSetChanged();
				};
				allButton2.SetHeight(heightPx);
			}

			listView.Adapter = listAdapter;

			// set the background image of window
			if (Vacancies.bImages)
			{
				((View)listView.Parent).SetBackgroundDrawable (Vacancies.background);
			}
			else
			{
				// set the windowbackcolor of listview's parent
				((View)listView.Parent).SetBackgroundColor (Vacancies.WindowColor);
				// set the background colour
				listView.SetBackgroundColor (Vacancies.WindowColor);
			}
			listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_ItemClick);
		}

		void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			AttributeItem attribute = listAdapter.GetItemAtPosition(e.Position);

			// Toggles and saves a single item immediately, without a transaction.
			attribute.Visible = !attribute.Visible;
			attribute.Save();

			listAdapter.NotifyDataSetChanged();
		}
	}
}

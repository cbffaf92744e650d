/*
 * Shows the contacts of the "_Save Wild Tigers" category in a list sorted on Date, with the
 * trailing minus in "Date-" selecting descending order. The list is placed over either the shared
 * background image or the window colour. Tapping a row records the contact in Vacancies and opens
 * its detail screen. For agency 3001, a row whose body is "a" jumps instead to the "Our Divisions"
 * category list.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;
using System.Data;
using Android.Content.Res;
using System.Timers;
using datamap;
using Vici.CoolStorage;

namespace belreria
{
    [Activity(Label = "")]
    public class tigers : ActivityA
    {
        ContactItemListAdapter listAdapter;
        ViewGroup view;

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            int nID = item.ItemId;
            Vacancies.DoMenu(this, nID);
            Finish();
            return true;
        }
        protected override void OnResume()
        {
            base.OnResume();
            // We need to reset the background on resume to prevent it being lost.
            if (Vacancies.bImages && view != null)
            {
                view.SetBackgroundDrawable(null);
                view.SetBackgroundDrawable(Vacancies.background);
            }
            // Refreshes the rows in case the underlying contacts changed while the screen was
            // away.
            listAdapter.NotifyDataSetChanged();
        }
        protected override void OnCreate(Bundle bundle)
        {
            // API level 11 is Honeycomb, so only older devices have their title bar removed.
            if ((int)Android.OS.Build.VERSION.SdkInt < 11)
            {
                this.RequestWindowFeature(WindowFeatures.NoTitle);
            }
            SetContentView(Resource.Layout.contactview);
            // The global category id is set before SetDB and before this screen reads the category
            // back.
            Vacancies.ContactCatID = CSObject.All<datamap.ContactCat>().Where("Title ='_Save Wild Tigers'").FirstOrDefault().CatID;
            SetDB();
            datamap.ContactCat cat = CSObject.ReadSafe<datamap.ContactCat>(Vacancies.ContactCatID);
            // Strips underscores from the title, so "_Save Wild Tigers" becomes "Save Wild
            // Tigers".
            Caption = cat.Title.Replace("_", "");          
            base.OnCreate(bundle);
            // Reads the decor view after base.OnCreate so the background can be applied to the
            // whole window.
            view = (ViewGroup)this.Window.PeekDecorView();
      
            listAdapter = new ContactItemListAdapter(this, cat.Contacts.OrderedBy("Date-"));

            ListView listView = FindViewById<ListView>(Resource.Id.contactList);
            if (Vacancies.bTableViews)
                listView.DividerHeight = 0;
            if (Vacancies.bImages)
                view.SetBackgroundDrawable(Vacancies.background);
            else
                view.SetBackgroundColor(Vacancies.WindowColor);
            listView.Adapter = listAdapter;
            listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_ItemClick);
        }

        private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            datamap.Contact item = listAdapter.GetItemAtPosition(e.Position);
            Vacancies.ContactID = item.ContactID;
            // The contact id is recorded before either branch, so both target screens can read it.
            if (Vacancies.nAgency == 3001 && item.Body == "a")
            { // Tigers Groups
                // Switches the shared category to "Our Divisions" so that the contact list opens
                // on that category.
                Vacancies.ContactCatID = (from cat in CSObject.All<datamap.ContactCat>().Where("Title ='Our Divisions'") select cat).First().CatID;
                StartActivity(typeof(contactlist));
            }
            else
            {
                StartActivity(typeof(ContactItem));
            }
        }
    }
}

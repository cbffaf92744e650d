/*
 * Lists countries read from a bundled asset and lets the user pick a citizenship. Each asset line
 * is split at its first colon into a code and a display name, and the entry whose code equals
 * vx.strCit starts out marked. A tap moves the mark to the tapped entry, saves its name and code
 * to Vacancies and NSUserDefaults, and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace belreria
{
	[Activity(Label = "Citizenship")]			
	public class citizen : ActivityA
	{


		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int nID;
			nID = item.ItemId;
			Vacancies.DoMenu(this, nID, -1);
			Finish ();
			return true;
		}

		private CitizenListAdapter listAdapter;
		/// <summary>
		/// Entry currently marked as chosen, kept so its bOn flag can be cleared when another entry
		/// is tapped.
		/// </summary>
		private citizenship last = null;
        ViewGroup view;

        protected override void OnCreate (Bundle bundle)
		{
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
			{
				RequestWindowFeature(WindowFeatures.NoTitle);
			}
			SetContentView (Resource.Layout.citizen);
			Caption = "Citizenship";
			base.OnCreate (bundle);
			// Get our UI controls from the loaded layout:
			ListView listView = FindViewById<ListView> (Resource.Id.itemListView);
            view = (ViewGroup)Window.PeekDecorView();
            if (Vacancies.bImages)
                view.SetBackgroundDrawable(Vacancies.background);
            else
                view.SetBackgroundColor(Vacancies.WindowColor);
            citizenship cp = null;
			List<citizenship> countries = new List<citizenship>();
			System.IO.StreamReader sr = new System.IO.StreamReader(Assets.Open("ISO-3166-alpha2.en.json"));
			while(!sr.EndOfStream)
			{
                string strLine = sr.ReadLine();
                // A line such as AB: Sample gives the code AB and the name " Sample"; the code is
                // trimmed, but the name keeps its leading space.
                int nPos = strLine.IndexOf(":");
                string strValue = strLine.Substring(0, nPos).Trim();
                cp = new citizenship(strLine.Substring(nPos + 1), strValue, strValue == vx.strCit );
				if(strValue == vx.strCit)
					last = cp;
				countries.Add(cp);
			}
			sr.Close();
            listAdapter = new CitizenListAdapter(this, countries);
			listView.Adapter = listAdapter;
            listView.ItemClick += listView_ItemClick;
		}

		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			int nPos;
			citizenship location;
			nPos = e.Position;
			location = listAdapter.GetItemAtPosition(nPos);
			if(last != null)
				last.bOn = false;
            Vacancies.strCitizen = location.title;
            // The name and code are each stored in Vacancies and also passed to NSUserDefaults
            // with the keys selCountry and selCountryValue.
            NSUserDefaults.StandardUserDefaults.SetString( location.title,"selCountry");
            Vacancies.strCitvalue = location.value;
            NSUserDefaults.StandardUserDefaults.SetString(location.value, "selCountryValue");
            location.bOn = true;
			last = location;
			listAdapter.NotifyDataSetChanged();
			Finish ();
        }

	}
}

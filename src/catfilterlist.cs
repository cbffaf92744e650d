namespace belreria
{
	using System.Collections.Generic;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Views;
	using Android.Widget;
	using Vici.CoolStorage;
	using datamap;

	// the filters: the industries (type 0, on/off per industry and its categories) and each attribute of the agency (type 1)
	[Activity (Label = "")]
	public class catfilterlist : ActivityA
	{
		FilterListAdapter listAdapter;

		public override bool OnCreateOptionsMenu(IMenu menu) {Vacancies.Menus(menu); return true;}
		public override bool OnOptionsItemSelected(IMenuItem item) {int id = item.ItemId; Vacancies.DoMenu(this, id, -1); Finish(); return true;}
		// 3246's first run (NewMain Step "Two") goes on from the filters to About & Contacts, which records Step "Last"
		public override void OnBackPressed()
		{
			if(Vacancies.nAgency == 3246 && Vacancies.signedin && NSUserDefaults.StandardUserDefaults.StringForKey("Step") == "Two")
			{
				StartActivity(typeof(ContactCatlist));
				Finish();
				return;
			}
			base.OnBackPressed();
		}
		protected override void OnCreate (Bundle bundle)
		{
			if((int)Android.OS.Build.VERSION.SdkInt < 11) {RequestWindowFeature(WindowFeatures.NoTitle);}
			SetDB();
			Caption = Vacancies.Find("Filters");
			SetContentView (Resource.Layout.main_filter);
			base.OnCreate (bundle);

			List<filter> items = new List<filter>();
			if(CSObject<Industry>.All().CountFast > 0)
				items.Add(new filter("Industries", 0, null));
			foreach(datamap.Attribute att in CSObject<datamap.Attribute>.All().Where("AgencyID = " + Vacancies.nAgency.ToString()).OrderedBy("Title"))
				items.Add(new filter(Vacancies.Find(att.Title), 1, att));

			ListView listView = FindViewById<ListView> (Resource.Id.listView1);
			listAdapter = new FilterListAdapter(this, items);
			if(Vacancies.bTableViews) {listView.DividerHeight = 0;}
			listView.Adapter = listAdapter;
			if(Vacancies.bImages) {((View)listView.Parent).SetBackgroundDrawable(Vacancies.background);}
			else {((View)listView.Parent).SetBackgroundColor(Vacancies.WindowColor); listView.SetBackgroundColor(Vacancies.WindowColor);}
			listView.ItemClick += listView_ItemClick;
		}
		private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			filter f = listAdapter.GetItemAtPosition(e.Position);
			switch(f.type)
			{
			case 0:
				StartActivity(typeof(industrylist));
				break;
			case 1:
				// attributefilterlist reads its attribute through IndustryID
				Vacancies.IndustryID = ((datamap.Attribute)f.item).AttributeID;
				StartActivity(typeof(attributefilterlist));
				break;
			}
		}
	}
}

/*
 * Lists the job categories of the industry in Vacancies.IndustryID, ordered by title, and turns a
 * category on or off on each tap. Every tap saves the category first, then brings the industry's
 * Visible flag into line with it, sets Vacancies.Bad and redraws the list.
 */
namespace belreria
{
	using Android.App;
	using Android.OS;
	using Android.Views;
	using Android.Widget;
	using Vici.CoolStorage;
	using datamap;

	// the job categories of one industry (Vacancies.IndustryID, from industrylist), each on/off
	[Activity (Label = "")]
	public class itemfilterlist : ActivityA
	{
		CategoryListAdapter listAdapter;

		public override bool OnCreateOptionsMenu(IMenu menu) {Vacancies.Menus(menu); return true;}
		public override bool OnOptionsItemSelected(IMenuItem item) {int id = item.ItemId; Vacancies.DoMenu(this, id, -1); Finish(); return true;}
		protected override void OnCreate (Bundle bundle)
		{
			if((int)Android.OS.Build.VERSION.SdkInt < 11) {RequestWindowFeature(WindowFeatures.NoTitle);}
			SetDB();
			// A recreated screen takes the industry back from its saved state; otherwise the value
			// the previous screen left is used.
			if(bundle != null) {Vacancies.IndustryID = bundle.GetInt("IndustryID");}
			Industry ind = CSObject<Industry, int>.ReadSafe(Vacancies.IndustryID);
			Caption = ind != null ? ind.Title : Vacancies.Category;
			SetContentView (Resource.Layout.attribute);
			base.OnCreate (bundle);

			CSList<JobCat> jc = CSObject<JobCat>.All().Where("IndustryID = " + Vacancies.IndustryID.ToString()).OrderedBy("Title");
			ListView listView = FindViewById<ListView> (Resource.Id.listView1);
			listAdapter = new CategoryListAdapter(this, jc, 1);
			listView.Adapter = listAdapter;
			if(Vacancies.bImages) {((View)listView.Parent).SetBackgroundDrawable(Vacancies.background);}
			else {((View)listView.Parent).SetBackgroundColor(Vacancies.WindowColor); listView.SetBackgroundColor(Vacancies.WindowColor);}
			listView.ItemClick += listView_ItemClick;
		}
		private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			JobCat c = listAdapter.GetItemAtPosition(e.Position);
			c.Visible = !c.Visible;
			c.Save();
			// the industry is on while any of its categories is (industrylist and IndustrySelection read Industry.Visible)
			Industry ind = CSObject<Industry, int>.ReadSafe(c.IndustryID);
			if(ind != null)
			{
				// Counted after c.Save(), so the tapped category's new state is included.
				bool bAny = ind.JobCats.Where("Visible = 1").CountFast > 0;
				if(ind.Visible != bAny) {ind.Visible = bAny; ind.Save();}
			}
			Vacancies.Bad = true;
			// The tapped row's JobCat was changed in place, so redrawing shows its new state
			// without reading the list again.
			listAdapter.NotifyDataSetChanged();
		}
	}
}

/*
 * Shows a settings menu whose rows open the profile and category filter screens, plus the job
 * applications screen for agency 3049. OnCreate picks the layout and row labels by
 * Vacancies.nAgency and Vacancies.nIRet, and tints the row icons when Vacancies.screen is nonzero.
 * It also enlarges the labels on devices that Vacancies.IsPhone reports as not phones. The decor
 * view is kept in a field so OnResume can apply the shared background again.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;


namespace belreria
{
	[Activity(Label = "Profile & Settings")]			
	public class profilesettings : ActivityA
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

		/// <summary>
		/// Set in OnCreate from Vacancies.IsPhone and read by setCustomText, so it is assigned
		/// before the first label is set.
		/// </summary>
		bool bPhone;
        ViewGroup view;

        /// <summary>
        /// Gives the view with id i the string resource a, the shared text colour and, on a
        /// non-phone, text size 22; an id that does not resolve to a TextView is left alone.
        /// </summary>
        private void setCustomText(ViewGroup layout, int i, int a)
        {
			if (layout.FindViewById (i) is TextView) 
			{
				TextView tv = layout.FindViewById (i) as TextView;
				if (!bPhone)
					tv.TextSize = 22;
				tv.SetText (a);
				tv.SetTextColor (Vacancies.TextColor);
			}

        }

        protected override void OnResume ()
		{
            base.OnResume();
            // view is stored in OnCreate, which runs before the first OnResume; the shared
            // background is cleared and set again on every resume while images are in use.
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(null);
                view.SetBackgroundDrawable(Vacancies.background);
            }

		}

		protected override void OnCreate (Bundle bundle)
		{
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
			{
				RequestWindowFeature(WindowFeatures.NoTitle);
			}
			// Agency 3049 gets its own layout, which holds the extra job applications row wired up
			// at the end of OnCreate.
			if(Vacancies.nAgency == 3049)
				SetContentView(Resource.Layout.profilesettings); 
			else
				SetContentView(Resource.Layout.profilesettingsnd); 
			Caption = Vacancies.Find("Profile & Settings",0);
			base.OnCreate (bundle);
            view = (ViewGroup)Window.PeekDecorView();

            bPhone = Vacancies.IsPhone(this);

			ImageView image  = FindViewById (Resource.Id.imageViewProfile) as ImageView;
			image.SetImageResource (Resource.Drawable.right);
			if(Vacancies.screen != 0)
				image.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			image = FindViewById (Resource.Id.imageViewCategories) as ImageView;
			image.SetImageResource (Resource.Drawable.right);
			if(Vacancies.screen != 0)
				image.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			image = FindViewById (Resource.Id.imageView1) as ImageView;
			image.SetImageResource (Resource.Drawable.keys);
			if(Vacancies.screen != 0)
				image.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			image = FindViewById (Resource.Id.imageViewApps) as ImageView;
			image.SetImageResource (Resource.Drawable.types);
			if(Vacancies.screen != 0)
				image.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);

			
            if (Vacancies.bImages)
                view.SetBackgroundDrawable(Vacancies.background);
            else
                view.SetBackgroundColor(Vacancies.WindowColor);
            if (Vacancies.nAgency == 3049)
			{
				setCustomText(view, Resource.Id.textViewProfile,Resource.String.CV);
				setCustomText (view, Resource.Id.textViewCategories, Resource.String.MyCats);
			}
			else
			{
				// When nIRet is 1, the USCV and USMyCats strings are used instead of CV and
				// MyCats.
				setCustomText (view, Resource.Id.textViewProfile, Vacancies.nIRet == 1? Resource.String.USCV: Resource.String.CV);
				setCustomText (view, Resource.Id.textViewCategories, Vacancies.nIRet == 1? Resource.String.USMyCats :Resource.String.MyCats);
			}


			TableRow tableRow = FindViewById<TableRow> (Resource.Id.tableRowProfile);

			tableRow.Click += (object sender, EventArgs e) => {
				Intent notes = new Intent(this, typeof(Profile));
				// ClearTop with SingleTop brings an existing instance of the target activity to
				// the front instead of stacking a new copy.
				notes.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
				StartActivity(notes);
			};

			TableRow tableRow1 = FindViewById<TableRow> (Resource.Id.tableRowCategories);


			
			tableRow1.Click += (object sender, EventArgs e) => {
				Intent notes = new Intent(this, typeof(catfilterlist));
				notes.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
				StartActivity(notes);
			};

			// For agencies 3079 and 3082 the category row is hidden, though its click handler
			// stays attached.
			if(Vacancies.nAgency == 3079 || Vacancies.nAgency == 3082)
				tableRow1.Visibility = ViewStates.Gone;

			if (Vacancies.nAgency == 3049)
			{
				image = FindViewById (Resource.Id.imageViewRFA) as ImageView;
				image.SetImageResource (Resource.Drawable.right);
				setCustomText (view, Resource.Id.textViewRFA, Resource.String.IKIms);	
				TableRow tableRow2 = FindViewById<TableRow> (Resource.Id.tableRowRFA);
				tableRow2.Click += (object sender, EventArgs e) => {
					Intent notes = new Intent(this, typeof(jobapps));
					notes.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
					StartActivity(notes);
				};
				image = FindViewById (Resource.Id.imageView2) as ImageView;
				image.SetImageResource (Resource.Drawable.info );
				if(Vacancies.screen != 0)
					image.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}

		}
	}
}

using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Vici.CoolStorage;

namespace belreria
{
	// the sign-in step of agency 3246's onboarding (NSUserDefaults "Step" Two, not signed in): the agency's logo
	// and Social's choices, register by e-mail (Profile) or LinkedIn (authdrop). Once signed in it closes and the
	// home screen goes on to the categories (catfilterlist); back returns to the language (Step Two1).
	[Activity(Label = "")]
	public class SocialLogo : ActivityA
	{
		protected override void OnResume()
		{
			base.OnResume();
			if (Vacancies.signedin)
				Finish();
		}

		/// <summary>
		/// Base is not called. Step is moved back to Two1 before the screen closes.
		/// </summary>
		public override void OnBackPressed()
		{
			NSUserDefaults.StandardUserDefaults.SetString("Two1", "Step");
			Finish();
		}

		protected override void OnCreate(Bundle bundle)
		{
			SetContentView(Resource.Layout.social_login);
			Caption = Vacancies.nIRet == 1 ? "Mewngofnodi" : GetString(Resource.String.regular);
			base.OnCreate(bundle);
			// Written after base.OnCreate on every creation, so a recreated screen marks this step
			// again.
			NSUserDefaults.StandardUserDefaults.SetString("Two", "Step");
			ViewGroup view = (ViewGroup)Window.PeekDecorView();
			if (Vacancies.bImages)
				view.SetBackgroundDrawable(Vacancies.background);
			else
				view.SetBackgroundColor(Vacancies.WindowColor);

			helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);	// the agency's logo, as on the home screen

			// Unlike Social, a missing agency record only drops the name line.
			var rec = CSObject<datamap.Agency, int>.ReadSafe(Vacancies.nAgency);
			TextView txt = FindViewById<TextView>(Resource.Id.txtlinkedTitle);
			txt.Text = (Vacancies.nIRet == 1 ? "Mewngofnodi neu gofrestru gyda" : GetString(Resource.String.BELRERIATitle)) + "\n" + (rec != null ? rec.Name : "");
			txt.SetTextColor(Vacancies.TextColor);
			if (!Vacancies.IsPhone(this))
				txt.TextSize = 22;

			FindViewById<TableRow>(Resource.Id.tableRowReg).SetBackgroundColor(Color.LightGray);
			// There is no right-to-work question here, for any agency.
			FindViewById<ImageView>(Resource.Id.imgReg).Click += delegate
			{
				var intent = new Intent(this, typeof(Profile));
				intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
				StartActivity(intent);
			};
			FindViewById<TableRow>(Resource.Id.tableRowLinked).SetBackgroundColor(Color.ParseColor("#1C94CC"));
			FindViewById<ImageView>(Resource.Id.imgLinked).Click += delegate
			{
				Vacancies.bLinkedReg = true;
				var intent = new Intent(this, typeof(authdrop));
				intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
				StartActivity(intent);
			};
		}
	}
}

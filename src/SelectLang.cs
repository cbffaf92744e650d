using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace belreria
{
	// the first step of agency 3246's onboarding (home layout 12, NSUserDefaults "Step" One, or Two1 when the
	// sign-in step went back): the language, nIRet 1 = Welsh as Vacancies.Find reads it; then Step Two, the sign-in
	[Activity(Label = "")]
	public class SelectLang : ActivityA
	{
		/// <summary>
		/// Read from NSUserDefaults on every access, never cached.
		/// </summary>
		static string Step
		{
			get { return NSUserDefaults.StandardUserDefaults.StringForKey("Step"); }
		}

		protected override void OnResume()
		{
			base.OnResume();
			// started twice by the home screen, or the step already taken
			if (!string.IsNullOrEmpty(Step) && Step != "One" && Step != "Two1")
				Finish();
		}

		public override void OnBackPressed()
		{
			// Reached from the sign-in step: back returns there and keeps the current language.
			if (Step == "Two1")
				NSUserDefaults.StandardUserDefaults.SetString("Two", "Step");
			else if (Vacancies.Main != null)
				Vacancies.Main.Finish();	// no language yet: leave the app
			Finish();
		}

		/// <summary>
		/// n 0 is English, 1 Welsh; both language fields are set.
		/// </summary>
		void Choose(int n)
		{
			Vacancies.nIRet = n;
			Vacancies.nLang = n;
			// Stored before Finish so the flow moves on to sign-in.
			NSUserDefaults.StandardUserDefaults.SetString("Two", "Step");
			Finish();
		}

		protected override void OnCreate(Bundle bundle)
		{
			SetContentView(Resource.Layout.SelectLang);
			Caption = "";	// comes before the first download may have finished: no database read here
			base.OnCreate(bundle);
			// Shown in both languages because none is chosen yet.
			Caption = "Language / Iaith";
			SetTitle();
			ViewGroup view = (ViewGroup)Window.PeekDecorView();
			if (Vacancies.bImages)
				view.SetBackgroundDrawable(Vacancies.background);
			else
				view.SetBackgroundColor(Vacancies.WindowColor);
			FindViewById<TextView>(Resource.Id.textmessage).SetTextColor(Vacancies.TextColor);
			Button btnEnglish = FindViewById<Button>(Resource.Id.btnEnglish);
			btnEnglish.Click += delegate
			{
				Choose(0);
			};
			Button btnWelsh = FindViewById<Button>(Resource.Id.btnWelsh);
			btnWelsh.Click += delegate
			{
				Choose(1);
			};
			helper.ButtonColor(btnEnglish);
			helper.ButtonColor(btnWelsh);
		}
	}
}

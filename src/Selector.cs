/*
 * Builds the home screen as a grid of image buttons, each of which records a choice in the static
 * state on Vacancies and then opens another activity. OnCreate first resets that shared state,
 * then opens the local pol.db3 database or, if it is absent, hands off to helper.download and
 * marks the user signed out. When the file exists, it reads the agency and the user with id 1 to
 * fill in sign-in details. The layout, header height and button targets differ depending on
 * whether Vacancies.nAgency is 3023. The background bitmap is decoded once into Vacancies.SelectBg
 * and reused by later instances and by OnResume.
 */
namespace belreria
{
	using System;
	using Org.Apache.Http.Conn;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Views;
	using Android.Text;
	using Android.Text.Method;
	using Android.Widget;
	using Java.IO;

	using Android.Views.InputMethods;
	using Android.Text.Util;
	using Android.Content.PM;
	using System.IO;
	using Environment = System.Environment;
	using Android.Preferences;
	using Vici.CoolStorage;
	using System.Runtime;
	using Android.Graphics.Drawables;
	using Android.Graphics;

	using Android.Graphics.Drawables.Shapes;


	[Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
	public class Selector : ActivityA
	{
		/// <summary>
		/// Prefix joined to every image asset file name below, such as "BZbtnMain0.png".
		/// </summary>
		private string strPrefix = "BZ";
		private ScrollView sv;
		public override bool OnCreateOptionsMenu(IMenu menu) {Vacancies.Menus(menu); return true;} 
        public override bool OnOptionsItemSelected(IMenuItem item) {int id = item.ItemId; Vacancies.DoMenu(this, id, 8); return true;}
		/// <summary>
		/// Puts the cached shared background back on the scroll view; sv stays null until OnCreate
		/// has looked it up.
		/// </summary>
		protected override void OnResume() 
		{ 
			base.OnResume();
			if(sv != null)
			{
				sv.SetBackgroundDrawable(null);
				sv.SetBackgroundDrawable(Vacancies.SelectBg);
			}
		}
		protected override void OnCreate (Bundle bundle)
		{
			// Window features must be requested before SetContentView is called.
			RequestWindowFeature(WindowFeatures.NoTitle);
			RequestedOrientation = ScreenOrientation.Portrait;
			base.OnCreate(bundle);
			// screen is only defaulted to 1 when it is 0, so a screen chosen earlier survives a
			// return to this activity.
			Vacancies.nLayout = 1; Vacancies.bImages = false; if(Vacancies.screen == 0) {Vacancies.screen = 1;} Vacancies.bSwitch = true;
			Vacancies.SelectColors();
			Vacancies.bTableViews = false;

			string sqlitePath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
			string dbFile = System.IO.Path.Combine (sqlitePath, "pol.db3");
			System.Console.WriteLine(sqlitePath);

			// A missing database file means there is no local data yet, so the download is started
			// and the user is treated as signed out.
			if(!System.IO.File.Exists (dbFile))
			{
				helper.download(this, dbFile);
				Vacancies.signedin = false;
			}
			else
			{
				CSConfig.SetDB(dbFile);
				Vacancies.ats = CSObject<datamap.Agency, int>.ReadSafe(Vacancies.nAgency).Attributes.CountFast;
				// The user row with id 1 holds the session details; if it is absent, signedin,
				// strGUID and strCit keep their previous values.
				var u = CSObject<datamap.User, int>.ReadSafe(1);
				if(u != null)
				{
					Vacancies.signedin = u.SignedIn;
					Vacancies.strGUID = u.GUID;
					((Vacancies)this.Application).strCit = u.Citizenship;
				}
				// bSwitch was set true at the top of OnCreate, so this block runs unless
				// SelectColors changes it.
				if(Vacancies.bSwitch) //if we have chosen a new version, then load
				{
					Vacancies.SelectVert(); Vacancies.Bad = true;
				}
			}
			// Collects garbage before the layout and its images are loaded.
			GC.Collect();
			strPrefix = "BZ";
			if(Vacancies.nAgency == 3023)
			{
				SetContentView (Resource.Layout.relLay2);
			}
			else
			{
				SetContentView (Resource.Layout.relLay5);
			}

			ImageView view = FindViewById<ImageView>(Resource.Id.relLay);
			// Scale factor against a 640-pixel-wide reference, reduced to 88% on devices without a
			// hardware menu button. For example, a width of 1080 gives 1.6875, and 1.485 without a
			// menu button; the header is then (int)(440*1.485)=653 for 3023, or
			// (int)(220*1.485)=326 otherwise.
			double dRatio = (double)this.Resources.DisplayMetrics.WidthPixels/640d;
			if(!helper.HasMenuButton(this))
			{
				dRatio *= .88;
			}
			if(Vacancies.nAgency == 3023)
			{
				view.LayoutParameters.Height = (int)(440*dRatio);
				helper.LayoutView2(this,Resource.Id.btnMain0, strPrefix + "btnMain0.png",1);
				helper.LayoutView2(this,Resource.Id.btnMain1, strPrefix + "btnMain1.png",2);
				helper.LayoutView2(this,Resource.Id.btnMain2, strPrefix + "btnMain2.png",3);
				helper.LayoutView2(this,Resource.Id.btnMain3, strPrefix + "btnMain3.png",4);
			}
			else
			{
				view.LayoutParameters.Height = (int)(220*dRatio);
				helper.LayoutView(this,Resource.Id.btnMain0, strPrefix + "btnMain0.png",1);
				helper.LayoutView(this,Resource.Id.btnMain1, strPrefix + "btnMain1.png",2);
				helper.LayoutView(this,Resource.Id.btnMain2, strPrefix + "btnMain2.png",3);
				helper.LayoutView(this,Resource.Id.btnMain3, strPrefix + "btnMain3.png",4);
			}
			// Buttons 4 and 5 exist in both layouts; buttons 6 to 9 are laid out only for 3023,
			// and the last one gets index 0.
			helper.LayoutView2(this,Resource.Id.btnMain4, strPrefix + "btnMain4.png",5);
			helper.LayoutView2(this,Resource.Id.btnMain5, strPrefix + "btnMain5.png",6);
			if(Vacancies.nAgency == 3023)
			{
				helper.LayoutView2(this,Resource.Id.btnMain6, strPrefix + "btnMain6.png",7);
				helper.LayoutView2(this,Resource.Id.btnMain7, strPrefix + "btnMain7.png",8);
				helper.LayoutView2(this,Resource.Id.btnMain8, strPrefix + "btnMain8.png",9);
				helper.LayoutView2(this,Resource.Id.btnMain9, strPrefix + "btnMain9.png",0);
			}

			// Each MainActivity button stores its screen number before calling SelectColors, so
			// the colours are chosen for that screen. ClearTask together with NewTask starts a
			// fresh task, so this selector does not remain on the back stack.
			FindViewById<ImageButton>(Resource.Id.btnMain0).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 1; Vacancies.SelectColors();
				Intent ml = new Intent (this, typeof(MainActivity)); ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);
			};
			FindViewById<ImageButton>(Resource.Id.btnMain1).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 2; Vacancies.SelectColors();
				Intent ml = new Intent (this, typeof(MainActivity)); ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);};
			FindViewById<ImageButton>(Resource.Id.btnMain2).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 3; Vacancies.SelectColors();
				Intent ml = new Intent (this, typeof(MainActivity)); ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);};
			if(Vacancies.nAgency == 3023)
			{
				FindViewById<ImageButton>(Resource.Id.btnMain3).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 4; Vacancies.SelectColors();
					Intent ml = new Intent (this, typeof(MainActivity)); ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);};
				FindViewById<ImageButton>(Resource.Id.btnMain4).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 5; Vacancies.SelectColors();
					Intent ml = new Intent (this, typeof(MainActivity)); ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);};
				FindViewById<ImageButton>(Resource.Id.btnMain5).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 6; Vacancies.SelectColors();
					Intent ml = new Intent (this, typeof(MainActivity)); ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);};
				FindViewById<ImageButton>(Resource.Id.btnMain6).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 7; Vacancies.SelectColors();
					Intent ml = new Intent (this, typeof(MainActivity)); ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);};
				FindViewById<ImageButton>(Resource.Id.btnMain7).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 8; Vacancies.SelectColors();
					Intent ml = new Intent (this, typeof(MainActivity)); ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);};
				FindViewById<ImageButton>(Resource.Id.btnMain8).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 9; Vacancies.SelectColors();
					Intent ml = new Intent (this, typeof(MainActivity)); ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);};
				// The last button resets screen to 1 and opens profile settings for a signed-in
				// user, or Social otherwise.
				FindViewById<ImageButton>(Resource.Id.btnMain9).Click += delegate {Vacancies.bSwitch = true; Vacancies.screen = 1; Vacancies.SelectColors(); 
					Intent ml;
					if(Vacancies.signedin)
					{
						ml = new Intent (this, typeof(profilesettings));
					}
					else
					{
						ml = new Intent (this, typeof(Social));
					}
					ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);
				};
			}
			else
			{
				// In the non-3023 layout, only buttons 0 to 2 lead to MainActivity screens;
				// buttons 3 to 5 open other activities.
				FindViewById<ImageButton>(Resource.Id.btnMain3).Click += delegate {Intent ml = new Intent (this, typeof(ContactCatlist)); 
					ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask); StartActivity (ml);
				};
				FindViewById<ImageButton>(Resource.Id.btnMain4).Click += delegate {Intent ml; 
					if(Vacancies.signedin) {ml = new Intent (this, typeof(profilesettings));}
					else {ml = new Intent (this, typeof(Social));}
					ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
					StartActivity (ml);
				};
				FindViewById<ImageButton>(Resource.Id.btnMain5).Click += delegate {Intent ml; ml = new Intent (this, typeof(RefCandidate));
					ml.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
					StartActivity (ml);
				};
			}
			sv = FindViewById<ScrollView>(Resource.Id.asv);
			// The bitmap is decoded only when no cached drawable exists, so every later Selector
			// shares one instance.
			if(Vacancies.SelectBg == null)
			{
				Vacancies.SelectBg = new BitmapDrawable(helper.LayoutImage(this, strPrefix + "mainBg.png"));
			}
			sv.SetBackgroundDrawable(Vacancies.SelectBg);
			GC.Collect();
		}
	}
}

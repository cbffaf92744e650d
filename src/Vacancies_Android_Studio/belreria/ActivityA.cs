/*
 * Base activity that carries the app-wide static settings held on Vacancies across Android's
 * instance-state bundles, then loads branding flags and colours from resources and styles a custom
 * title bar. A subclass sets its content view and Caption before calling base.OnCreate. With a
 * non-empty Caption, OnCreate points storage at the database, calls vx.Regen and has SetTitle draw
 * the caption. OnSaveInstanceState writes the statics under string keys, and
 * OnRestoreInstanceState or the bundle branch of OnCreate read them back, so the key names must
 * stay the same in all three methods.
 */
using System;
using System.Text;

using Android.App;
using Android.OS;
using Android.Util;
using Android.Net;
using Android.Graphics;
using Android.Database;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Java.IO;
using Java.Net;
using Android.Content.PM;


namespace belreria
{
		[Activity (Label = "ActivityA",ScreenOrientation= Android.Content.PM.ScreenOrientation.Portrait)]		
	public class ActivityA : Activity 
	{
		/// <summary>
		/// Title text for the screen. Subclasses assign it before calling base.OnCreate. An empty
		/// value skips the database setup, Regen and the title styling.
		/// </summary>
		protected string Caption = "";	
		/// <summary>
		/// The running Application object, cast to Vacancies in OnCreate. It is null until
		/// base.OnCreate has run.
		/// </summary>
		protected Vacancies vx;
		/// <summary>
		/// Only logs the event. Nothing is released here.
		/// </summary>
		public override void OnLowMemory(){
			base.OnLowMemory ();
			System.Console.WriteLine( "Memory Low");
		}
		/// <summary>
		/// Copies the static Vacancies fields into the bundle before the activity may be destroyed.
		/// Each key here must match the key read back in OnRestoreInstanceState and in OnCreate.
		/// Twitter and Token are strings and may be stored as null.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState) {
			

			outState.PutBoolean("LinkedReg", Vacancies.bLinkedReg);
			outState.PutInt("SignID", Vacancies.signID);
			outState.PutInt("Screen", Vacancies.screen);
			outState.PutInt("Layout", Vacancies.nLayout);
			outState.PutInt("Agency", Vacancies.nAgency);
			outState.PutInt("nLang", Vacancies.nLang);
			outState.PutBoolean("Images", Vacancies.bImages);
			outState.PutBoolean("WebImages", Vacancies.bWebImages);
			outState.PutBoolean("TableViews", Vacancies.bTableViews);
			outState.PutInt("ats", Vacancies.ats);
			outState.PutInt("JobID", Vacancies.JobID);
			outState.PutBoolean("cancancel", Vacancies.cancancel);
			outState.PutBoolean("cancelled", Vacancies.cancelled);
			outState.PutBoolean("V1", Vacancies.V1);
			outState.PutBoolean("bTemp", Vacancies.bTemp);
			outState.PutBoolean("bTypes", Vacancies.bTypes);
			outState.PutBoolean("bSocial", Vacancies.bSocial);
			outState.PutBoolean("bNeg", Vacancies.bNeg);
			outState.PutInt("CatID", Vacancies.CatID);
			outState.PutInt("StoryID", Vacancies.StoryID);
			outState.PutInt("NewsCatID", Vacancies.NewsCatID);
			outState.PutInt("ContactCatID", Vacancies.ContactCatID);
			outState.PutInt("ContactID", Vacancies.ContactID);
			outState.PutInt("ExpenseCatID", Vacancies.ExpenseCatID);
			outState.PutInt("IndustryID", Vacancies.IndustryID);
			outState.PutDouble("maxRange", Vacancies.maxRange);
			outState.PutDouble("maxValue", Vacancies.maxValue);
			outState.PutDouble("minValue", Vacancies.minValue);
			outState.PutString("Twitter", Vacancies.Twitter);
			outState.PutInt("Branch", Vacancies.nBranch);
			outState.PutString("Token", Vacancies.Token);
			outState.PutBoolean("Allowed", Vacancies.ballowed);
			outState.PutBoolean("bPayslip",Vacancies.bPayslip );
			base.OnSaveInstanceState(outState);

		}
		/// <summary>
		/// Writes the saved bundle values back into the Vacancies statics. A key that is missing
		/// from the bundle gives Android's default: 0 for GetInt, false for GetBoolean, 0.0 for
		/// GetDouble and null for GetString.
		/// </summary>
		protected override void OnRestoreInstanceState(Bundle savedState) {
			base.OnRestoreInstanceState(savedState);
			Vacancies.bPayslip =savedState.GetBoolean("bPayslip");
			Vacancies.bLinkedReg = savedState.GetBoolean("LinkedReg");
			Vacancies.signID = savedState.GetInt("SignID");
			Vacancies.screen = savedState.GetInt("Screen");
			Vacancies.nLayout = savedState.GetInt("Layout");
			Vacancies.nAgency = savedState.GetInt("Agency");
			Vacancies.nLang = savedState.GetInt("nLang");
			Vacancies.bImages = 		savedState.GetBoolean("Images");
			Vacancies.bWebImages = 		savedState.GetBoolean("WebImages");
			Vacancies.bTableViews = savedState.GetBoolean("TableViews");
			Vacancies.ats = 			savedState.GetInt("ats");
			Vacancies.JobID =			savedState.GetInt("JobID");
			Vacancies.cancancel = 		savedState.GetBoolean("cancancel");
			Vacancies.cancelled = 		savedState.GetBoolean("cancelled");
			Vacancies.ballowed = 		savedState.GetBoolean("Allowed");
			Vacancies.CatID = savedState.GetInt("CatID");
			Vacancies.StoryID = savedState.GetInt("StoryID");		
			Vacancies.NewsCatID =savedState.GetInt("NewsCatID");		
			Vacancies.ContactCatID = savedState.GetInt("ContactCatID");
			Vacancies.ContactID = savedState.GetInt("ContactID");
			Vacancies.ExpenseCatID = savedState.GetInt("ExpenseCatID");
			Vacancies.maxRange = savedState.GetDouble("maxRange");
			Vacancies.maxValue = savedState.GetDouble("maxValue");
			Vacancies.minValue = savedState.GetDouble("minValue");
			Vacancies.Twitter = savedState.GetString("Twitter");
			Vacancies.V1 = savedState.GetBoolean("V1");
			Vacancies.bTemp = savedState.GetBoolean("bTemp");
			Vacancies.bTypes = savedState.GetBoolean("bTypes");
			Vacancies.bSocial = savedState.GetBoolean("bSocial");
			Vacancies.IndustryID = savedState.GetInt("IndustryID");
			Vacancies.nBranch=savedState.GetInt("Branch");
			Vacancies.Token=savedState.GetString("Token");
		}

		/// <summary>
		/// Points the CoolStorage library at pol.db3 under Vacancies.strPath. It must run before
		/// any CSObject or CSDatabase call in a subclass, which is why ContactItem calls it before
		/// ReadSafe.
		/// </summary>
		protected void SetDB()
		{
		
			Vici.CoolStorage.CSConfig.SetDB( System.IO.Path.Combine( Vacancies.strPath, "pol.db3"));

		}
	
		/// <summary>
		/// Runs after the subclass has called SetContentView and set Caption. SetTitle searches the
		/// window for title_text, and the Caption check needs the subclass value to be in place.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
		
			base.OnCreate (bundle);

			// ActionBar exists only from API 11. It can still be null there, for example when the
			// window has no title, so both checks are needed.
			if ((int)Android.OS.Build.VERSION.SdkInt >= 11) 
				if(ActionBar!=null)
					ActionBar.SetBackgroundDrawable (new ColorDrawable (Color.ParseColor (  "#000000")));
			RequestedOrientation= Android.Content.PM.ScreenOrientation.Portrait;

			// Throws InvalidCastException if the application class declared in the manifest is not
			// Vacancies.
			vx = ((Vacancies)(this.Application));

			// Screens with a caption open the database first, because Regen runs next and may
			// depend on it.
			if (!string.IsNullOrEmpty (Caption)) 
			{
				SetDB ();
				vx.Regen(  this);
			}

			// On re-creation this restores only part of the keys written in OnSaveInstanceState.
			// LinkedReg, SignID, nLang, ExpenseCatID, IndustryID, Token and Allowed are left to
			// OnRestoreInstanceState.
			if (bundle != null)
			{
				Vacancies.screen = bundle.GetInt("Screen");
				Vacancies.nLayout = bundle.GetInt("Layout");
				Vacancies.nAgency = bundle.GetInt("Agency");
				Vacancies.bImages = 		bundle.GetBoolean("Images");
				Vacancies.bWebImages = 		bundle.GetBoolean("WebImages");
				Vacancies.bTableViews = 		bundle.GetBoolean("TableViews");
				Vacancies.ats = 			bundle.GetInt("ats");
				Vacancies.JobID =			bundle.GetInt("JobID");
				Vacancies.cancancel = 		bundle.GetBoolean("cancancel");
				Vacancies.cancelled = 		bundle.GetBoolean("cancelled");
				Vacancies.CatID = bundle.GetInt("CatID");
				Vacancies.StoryID = bundle.GetInt("StoryID");		
				Vacancies.NewsCatID = bundle.GetInt("NewsCatID");		
				Vacancies.ContactCatID = bundle.GetInt("ContactCatID");
				Vacancies.ContactID = bundle.GetInt("ContactID");
				Vacancies.maxRange = bundle.GetDouble("maxRange");
				Vacancies.maxValue = bundle.GetDouble("maxValue");
				Vacancies.minValue = bundle.GetDouble("minValue");
				Vacancies.Twitter = bundle.GetString("Twitter");
				Vacancies.V1 = bundle.GetBoolean("V1");
				Vacancies.bTemp = bundle.GetBoolean("bTemp");
				Vacancies.bTypes = bundle.GetBoolean("bTypes");
				Vacancies.bSocial = bundle.GetBoolean("bSocial");
				Vacancies.bNeg = bundle.GetBoolean("bNeg");
				Vacancies.nBranch=bundle.GetInt("Branch");
				Vacancies.bPayslip=bundle.GetBoolean("bPayslip");
			}
			// These flags come from the build's resources. They are reloaded on every create and
			// are not kept in the bundle.
			Vacancies.bSalary = this.Resources.GetBoolean(Resource.Boolean.bSalary);
			Vacancies.bFilters = this.Resources.GetBoolean(Resource.Boolean.bFilters);
			Vacancies.callus = this.Resources.GetBoolean(Resource.Boolean.bCallus);
			Vacancies.bCallme = this.Resources.GetBoolean(Resource.Boolean.bCallme);
			Vacancies.bRefer = this.Resources.GetBoolean(Resource.Boolean.bRefer);
			Vacancies.bEmail = this.Resources.GetBoolean(Resource.Boolean.bEmail);
			Vacancies.bTweet = this.Resources.GetBoolean(Resource.Boolean.bTweet);
			Vacancies.bSimilar = this.Resources.GetBoolean(Resource.Boolean.bSimilar);
			Vacancies.bForceApply = this.Resources.GetBoolean(Resource.Boolean.bForceApply);

			// Color.ParseColor throws if a resource string is not a valid colour, such as
			// "#RRGGBB" or "#AARRGGBB". Any bad colour stops the activity from being created.
			Vacancies.TitleColor= Color.ParseColor (Resources.GetString( Resource.String.TitleColor));
			Vacancies.TintColor= Color.ParseColor (Resources.GetString( Resource.String.TintColor));
			Vacancies.WindowColorA= Color.ParseColor (Resources.GetString( Resource.String.WindowColorA));
			Vacancies.MenuColor= Color.ParseColor (Resources.GetString( Resource.String.MenuColor));
			Vacancies.WindowColor= Color.ParseColor (Resources.GetString( Resource.String.WindowColor));
			Vacancies.TextColor= Color.ParseColor (Resources.GetString( Resource.String.TextColor));
			Vacancies.HeadlineColor= Color.ParseColor (Resources.GetString( Resource.String.HeadlineColor));
			Vacancies.ButtonColor= Color.ParseColor (Resources.GetString( Resource.String.ButtonColor));

			Vacancies.bDiag= this.Resources.GetBoolean(Resource.Boolean.bDiag);
			Vacancies.bSlider = this.Resources.GetBoolean(Resource.Boolean.bSlider);
			Vacancies.bAvailable = this.Resources.GetBoolean(Resource.Boolean.bAvailable);
			Vacancies.bExtra = this.Resources.GetBoolean(Resource.Boolean.bExtra);
			Vacancies.bExtra2 = this.Resources.GetBoolean(Resource.Boolean.bExtra2);
			Vacancies.bNick = this.Resources.GetBoolean(Resource.Boolean.bNick);
			Vacancies.bCitz = this.Resources.GetBoolean(Resource.Boolean.bCitz);



			Vacancies.bNews = this.Resources.GetBoolean(Resource.Boolean.bNews);
			Vacancies.dropboxAppKey=this.Resources.GetString(Resource.String.dropboxAppKey);
			Vacancies.agency_guid=this.Resources.GetString(Resource.String.agencyguid);
			// SelectColors runs only when a screen value other than 0 is set, for example one
			// restored from the bundle above. It runs after the resource colours have been loaded.
			if (Vacancies.screen != 0)	
			
				Vacancies.SelectColors ();


			// The title is styled before BuildB, and Title is read by the check below.
			SetTitle ();
			Vacancies.BuildB (this);

			// Sends the user to Social only when all of these hold: pol.db3 exists in the
			// MyDocuments folder, the agency is 3108, the user is not signed in, and the current
			// title is none of the four setup screens. Leaving those screens out stops Social's
			// own flow from being redirected. NewTask with SingleTop reuses a Social instance that
			// is already on top instead of stacking a new one.
			if ((System.IO.File.Exists( System.IO.Path.Combine( System.Environment.GetFolderPath (System.Environment.SpecialFolder.MyDocuments), "pol.db3"))))
		    if  (Vacancies.nAgency==3108 && !Vacancies.signedin)
			if 	(  (Title.ToString() != "Profile") && (Title.ToString() != "Citizenship") && (Title.ToString() != "Extra Details")  && (Title.ToString() != "Authorize LinkedIn") )
			{		
				   Intent intent = new Intent( this, typeof( Social));

				   intent.SetFlags(ActivityFlags.NewTask   | ActivityFlags.SingleTop);
					this.StartActivity(  intent);		
										
			}
		}



		/// <summary>
		/// Does nothing when Caption is empty. Otherwise the layout must contain title_text and
		/// title_rule, or FindViewById returns null and the calls that follow throw.
		/// </summary>
		public void SetTitle ()
		{
			if (!string.IsNullOrEmpty (Caption)) 
			{
				var v= Window.FindViewById<TextView> (Resource.Id.title_text);
				v.SetBackgroundColor (Vacancies.TintColor);
			
				v.Text = Caption;
				v.SetTextColor (Color.White);
				v.Gravity =  GravityFlags.Center;
				v.SetTypeface (null, TypefaceStyle.Bold);
				// Non-phone devices get a larger text size of 22. Phones keep the size set in the
				// layout.
				if(!Vacancies.IsPhone( this))
					v.TextSize=22;
				Window.FindViewById<View> (Resource.Id.title_rule).SetBackgroundColor(Color.Transparent);

				
			}
		}



	}


}

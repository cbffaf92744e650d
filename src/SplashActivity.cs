/*
 * Splash screen that launches the app: OnCreate copies branding and feature settings from the
 * app's resources into static fields on Vacancies, reads the saved push token, registers with GCM,
 * shows the splash layout and starts a timer. When the timer fires, OnTimeEvent2 stops it and
 * opens one of three activities, chosen by Vacancies.nAgency. The adapters in CustomListAdapter
 * read the colours and flags set here, so this setup must run before any list is shown.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Gcm.Client;
using datamap;


namespace belreria
{



    /// <summary>
    /// NoHistory drops the splash from the back stack once the next activity starts, so Back never
    /// returns to it.
    /// </summary>
    [Activity(MainLauncher =true, Theme = "@style/Theme.Splash", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {

        Android.Graphics.Drawables.AnimationDrawable animation;
        /// <summary>
        /// Empty override that does not call base, so focus changes have no effect on this
        /// activity.
        /// </summary>
        public override void OnWindowFocusChanged(bool hasFocus)
        {
            // do nothing
        }

        private void OnTimeEvent(object source,
                                 System.Timers.ElapsedEventArgs e)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            animation.Stop();
            t1.Stop();
            StartActivity(intent);
        }

        /// <summary>
        /// Timer callback that picks the next screen: nAgency 3061 opens Cog, 3023 or 3079 opens
        /// Selector, and any other value opens MainActivity. Every branch assigns intent, so
        /// AddFlags never runs on null.
        /// </summary>
        private void OnTimeEvent2(object source,
                                 System.Timers.ElapsedEventArgs e)
        {
            Intent intent=null;
            if (Vacancies.nAgency == 3061)
            {
                intent = new Intent(this, typeof(Cog));
            }
            else
            if (Vacancies.nAgency == 3023 || Vacancies.nAgency == 3079)
            {
                intent = new Intent(this, typeof(Selector));

            }
            else
            {
                intent = new Intent(this, typeof(MainActivity));

            }

            // SingleTop reuses the target activity when it is already at the top of its task
            // instead of creating a second copy.
            intent.AddFlags(ActivityFlags.SingleTop);
            // System.Timers.Timer repeats by default, so without this Stop the handler would run
            // again after each interval and start another activity.
            t1.Stop();
            StartActivity(intent);
        }

        /// <summary>
        /// Created in OnCreate; stopped by OnTimeEvent2 and again in OnDestroy.
        /// </summary>
        System.Timers.Timer t1;

        protected override void OnCreate(Bundle bundle)
        {
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            base.OnCreate(bundle);

            // Vacancies is shared static state, so every value read here is visible to all later
            // screens and adapters.
            Vacancies.nAgency = Resources.GetInteger(Resource.Integer.nAgency);
           


            Vacancies.bImages = Resources.GetBoolean(Resource.Boolean.bImages);

            Vacancies.nLayout = Resources.GetInteger(Resource.Integer.nLayout);
           
            Vacancies.bWebImages = Resources.GetBoolean(Resource.Boolean.bWebImages);
            Vacancies.bTableViews = Resources.GetBoolean(Resource.Boolean.bTableViews);

            Vacancies.V1 = Resources.GetBoolean(Resource.Boolean.V1);

           
            Vacancies.bSocial = Resources.GetBoolean(Resource.Boolean.bSocial);
            // Cleared on each launch of the splash.
            Vacancies.restart = false;
            Vacancies.bTemp =  Resources.GetBoolean(Resource.Boolean.bTemp);

            Vacancies.bTypes = Resources.GetBoolean(Resource.Boolean.bTypes);

            Vacancies.maxRange = Resources.GetInteger(Resource.Integer.maxRange);
            // maxValue starts equal to the configured maximum range.
            Vacancies.maxValue = Vacancies.maxRange;
            Vacancies.callus = Resources.GetBoolean(Resource.Boolean.bCallus);
            Vacancies.bCallme = Resources.GetBoolean(Resource.Boolean.bCallme);

            Vacancies.bRefer = Resources.GetBoolean(Resource.Boolean.bRefer);

            Vacancies.bPayslip = Resources.GetBoolean(Resource.Boolean.bPayslip);



            // ParseColor throws if a colour resource is not a colour string it accepts, such as
            // #RRGGBB or #AARRGGBB, so a bad resource stops startup here.
            Vacancies.TitleColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.TitleColor));

            Vacancies.TintColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.TintColor));


            Vacancies.WindowColorA = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.WindowColorA));
            Vacancies.MenuColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.MenuColor));

            Vacancies.WindowColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.WindowColor));
            Vacancies.TextColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.TextColor));
            Vacancies.HeadlineColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.HeadlineColor));
            Vacancies.ButtonColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.ButtonColor));

            Vacancies.bDiag = Resources.GetBoolean(Resource.Boolean.bDiag);

            Vacancies.bNeg = Resources.GetBoolean(Resource.Boolean.bNeg);

            Vacancies.bSlider = Resources.GetBoolean(Resource.Boolean.bSlider);


            Vacancies.bAvailable = Resources.GetBoolean(Resource.Boolean.bAvailable);


            Vacancies.bEmail = Resources.GetBoolean(Resource.Boolean.bEmail);

           
            Vacancies.bTweet = Resources.GetBoolean(Resource.Boolean.bTweet);

            Vacancies.bSimilar = Resources.GetBoolean(Resource.Boolean.bSimilar);

            Vacancies.bForceApply = Resources.GetBoolean(Resource.Boolean.bForceApply);
            Vacancies.bExtra = Resources.GetBoolean(Resource.Boolean.bExtra);
            Vacancies.bExtra2 = Resources.GetBoolean(Resource.Boolean.bExtra2);
            Vacancies.bCitz = Resources.GetBoolean(Resource.Boolean.bCitz);
            Vacancies.bNick = Resources.GetBoolean(Resource.Boolean.bNick);
            Vacancies.bNews = Resources.GetBoolean(Resource.Boolean.bNews);
         
            Vacancies.bSalary = Resources.GetBoolean(Resource.Boolean.bSalary);

           Vacancies.dropboxAppKey  = Resources.GetString(Resource.String.dropboxAppKey);
         Vacancies.agency_guid=   Resources.GetString(Resource.String.agencyguid);
        
            // ExpenseClaim is only filled when the expenses flag is on; otherwise it keeps its
            // earlier value.
            if (Resources.GetBoolean(Resource.Boolean.bExpenses))
            {
                Vacancies.ExpenseClaim = DefaultExpenses.Get();
               
            };

            // For agency 3049 the badge default colour follows the tint colour, so TintColor must
            // already be parsed above.
            if (Vacancies.nAgency == 3049)
            {
                BadgeView.DEFAULT_BADGE_COLOR = (Vacancies.TintColor);
            }
            // Reads the last saved token from private preferences named after the package, with an
            // empty default when none has been stored.
            Vacancies.Token = GetSharedPreferences(this.PackageName,
                FileCreationMode.Private).GetString("lasttoken", "");
              GcmClient.Register(this, GcmBroadcastReceiver.SENDER_IDS);


            // On API level 15 web images are switched off, overriding the resource value read
            // above.
            if ((int)Build.VERSION.SdkInt == 15)
            {
                Vacancies.bWebImages = false;
            }


            string DBFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            SetContentView(Resource.Layout.splash);

            // Splash delay in milliseconds: 5500 by default, 1000 for agency 3049.
            int delay = 5500;
          
            if (Vacancies.nAgency == 3049)
            {
                delay = 1000;
            }

            t1 = new System.Timers.Timer((double)delay);
            t1.Elapsed += new System.Timers.ElapsedEventHandler(OnTimeEvent2);

            t1.Interval = (double)delay;

            t1.Enabled = true;
            t1.Start();
        }

        protected override void OnDestroy()
        {
            // Stops the timer so its handler cannot start another activity after this one is
            // destroyed.
            t1.Stop();
            base.OnDestroy();
        }



      

    }






}

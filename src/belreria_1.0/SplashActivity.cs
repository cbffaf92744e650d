using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Gcm.Client;
using datamap;


namespace belreria
{



    [Activity(MainLauncher =true, Theme = "@style/Theme.Splash", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {

        Android.Graphics.Drawables.AnimationDrawable animation;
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

            intent.AddFlags(ActivityFlags.SingleTop);
            t1.Stop();
            StartActivity(intent);
        }

        System.Timers.Timer t1;

        protected override void OnCreate(Bundle bundle)
        {
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            base.OnCreate(bundle);

            Vacancies.nAgency = Resources.GetInteger(Resource.Integer.agencynum);
           


            Vacancies.bImages = Resources.GetBoolean(Resource.Boolean.images);

            Vacancies.nLayout = Resources.GetInteger(Resource.Integer.tablelayout);
           
            Vacancies.bWebImages = Resources.GetBoolean(Resource.Boolean.webimages);
            Vacancies.bTableViews = Resources.GetBoolean(Resource.Boolean.tablecoloured);

            Vacancies.V1 = Resources.GetBoolean(Resource.Boolean.V1);

           
            Vacancies.bSocial = Resources.GetBoolean(Resource.Boolean.social);
            Vacancies.restart = false;
            Vacancies.bTemp =  Resources.GetBoolean(Resource.Boolean.temp);

            Vacancies.bTypes = Resources.GetBoolean(Resource.Boolean.type);

            Vacancies.maxRange = Resources.GetInteger(Resource.Integer.maxr);
            Vacancies.maxValue = Vacancies.maxRange;
            Vacancies.callus = Resources.GetBoolean(Resource.Boolean.callus);
            Vacancies.bCallme = Resources.GetBoolean(Resource.Boolean.Callme);

            Vacancies.bRefer = Resources.GetBoolean(Resource.Boolean.Refer);

            Vacancies.bPayslip = Resources.GetBoolean(Resource.Boolean.RefPayslipertool);



            Vacancies.TitleColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.titlecolor));

            Vacancies.TintColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.tintcolor));


            Vacancies.WindowColorA = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.windowcolora));
            Vacancies.MenuColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.menucolor));

            Vacancies.WindowColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.windowcolorb));
            Vacancies.TextColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.textcolor));
            Vacancies.HeadlineColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.headlinecolor));
            Vacancies.ButtonColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.buttoncolor));

            Vacancies.bDiag = Resources.GetBoolean(Resource.Boolean.diag);

            Vacancies.bNeg = Resources.GetBoolean(Resource.Boolean.neg);

            Vacancies.bSlider = Resources.GetBoolean(Resource.Boolean.rangeslider);


            Vacancies.bAvailable = Resources.GetBoolean(Resource.Boolean.available);


            Vacancies.bEmail = Resources.GetBoolean(Resource.Boolean.email);

           
            Vacancies.bTweet = Resources.GetBoolean(Resource.Boolean.tweet);

            Vacancies.bSimilar = Resources.GetBoolean(Resource.Boolean.similar);

            Vacancies.bForceApply = Resources.GetBoolean(Resource.Boolean.forceapply);
            Vacancies.bExtra = Resources.GetBoolean(Resource.Boolean.extra);
            Vacancies.bExtra2 = Resources.GetBoolean(Resource.Boolean.extra2);
            Vacancies.bCitz = Resources.GetBoolean(Resource.Boolean.citz);
            Vacancies.bNick = Resources.GetBoolean(Resource.Boolean.nickname);
            Vacancies.bNews = Resources.GetBoolean(Resource.Boolean.news);
         
            Vacancies.bSalary = Resources.GetBoolean(Resource.Boolean.displaysalary);

           Vacancies.dropboxAppKey  = Resources.GetString(Resource.String.dropboxkey);
         Vacancies.agency_guid=   Resources.GetString(Resource.String.agencyguid);
        
            if (Resources.GetBoolean(Resource.Boolean.claims))
            {
                Vacancies.ExpenseClaim = DefaultExpenses.Get();
               
            };

            if (Vacancies.nAgency == 3049)
            {
                BadgeView.DEFAULT_BADGE_COLOR = (Vacancies.TintColor);
            }
            Vacancies.Token = GetSharedPreferences(this.PackageName,
                FileCreationMode.Private).GetString("lasttoken", "");
              GcmClient.Register(this, GcmBroadcastReceiver.SENDER_IDS);


            if ((int)Build.VERSION.SdkInt == 15)
            {
                Vacancies.bWebImages = false;
            }


            string DBFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            SetContentView(Resource.Layout.splash);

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



      

    }






}

/*
 * Acts as a portrait home screen whose background image is split into four touch regions, each
 * switching the app to a colour scheme and reopening the main activity. On creation it resets
 * shared Vacancies flags. If the local "pol.db3" database is missing, it downloads it and marks
 * the user signed out. Otherwise it binds CoolStorage to the file and restores the sign-in state
 * from user record 1. Touch positions are scaled to a 640×960 reference layout by the static
 * ratios computed in OnCreate.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using datamap;
using Android.Views;
using Vici.CoolStorage;
using System.IO;
using Android.Runtime;
using Android.Content.Res;
using System.Timers;
using Android.Util;

namespace belreria
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class Cog : ActivityA
    {
        ImageView sv;
        private string strPrefix = "BZ";

        /// <summary>
        /// Maps reference coordinates to a region number: below y 689 gives 4 on the left (x under
        /// 300) and 2 on the right; between 456 and 689 gives 1 on the left and 3 on the right;
        /// anything higher gives -1. For example, (100, 500) gives 1.
        /// </summary>
        public int getHotspotColor(int x, int y)
        {
            int nRes = -1;
            if (y > 689)
            { 
                nRes = 2;
                if (x < 300) nRes = 4;
                return nRes;
            }
            if (y > 455)
            {
                nRes = 3;
                if (x < 300) nRes = 1;
                return nRes;
            }
            return -1;
        }


        public override bool OnTouchEvent(MotionEvent e)
        {
            // Divides raw pixels by the screen ratios: on a 1080×1920 display hRatio is 1.6875 and
            // vRatio is 2, so a touch at (540, 1600) becomes (320, 800), region 2.
            int x = (int)(e.GetX() / hRatio);
            int y = (int)(e.GetY() / vRatio);
            int nCo = getHotspotColor(x, y);
            if (nCo != -1)
            {
                if (nCo == 6)
                {
                    return base.OnTouchEvent(e);
                }
                Vacancies.bSwitch = true;
                Vacancies.screen = nCo;
                Vacancies.SelectColors();
                Intent ni = new Intent(this, typeof(MainActivity));
                ni.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                StartActivity(ni);
            }
            return base.OnTouchEvent(e);
        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            int nID = item.ItemId;
            // Passes 8 as an extra argument to the menu handler, and unlike the other screens it
            // does not finish itself afterwards.
            Vacancies.DoMenu(this, nID,8);
            return true;
        }



        protected override void OnResume()
        {
            base.OnResume();
            if (sv != null)
            {
                // Clearing the background first forces the shared drawable to be reattached.
                sv.SetBackgroundDrawable(null);
                sv.SetBackgroundDrawable(Vacancies.SelectBg);
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            this.RequestWindowFeature(WindowFeatures.NoTitle);
            RequestedOrientation = ScreenOrientation.Portrait;
            base.OnCreate(bundle);
            Vacancies.nLayout = 1;
            Vacancies.bImages = false;
            // A screen value of 0 means no scheme has been chosen yet, so scheme 1 is used.
            if (Vacancies.screen == 0) Vacancies.screen = 1;
            Vacancies.bSwitch = true;
            Vacancies.SelectColors();
            Vacancies.bTableViews = false;
            string dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            string output = System.IO.Path.Combine(dir, "pol.db3");
            Console.WriteLine(dir);
            if (!System.IO.File.Exists(output))
            {
                helper.download(this, output);
                Vacancies.signedin = false;
            }
            else
            {
                CSConfig.SetDB(output);
                // Reads agency and user records, so it relies on SetDB having just pointed
                // CoolStorage at the file.
                Vacancies.ats = CSObject.ReadSafe<datamap.Agency>(Vacancies.nAgency).Attributes.CountFast;
                datamap.User u = CSObject.ReadSafe<datamap.User>(1);
                if (u != null)
                {
                    Vacancies.signedin = u.SignedIn;
                    Vacancies.strGUID = u.GUID;
                    ((Vacancies)(this.Application)).strCit = u.Citizenship;
                }
                if (Vacancies.bSwitch)
                {
                    Vacancies.SelectVert();
                    Vacancies.Bad = true;
                }
            }
            GC.Collect();
            strPrefix = "BZ";
            SetContentView(Resource.Layout.huband);
            FindViewById<ImageView>(Resource.Id.wine);
         
            // Get screen resolution
            DisplayMetrics metrics = Resources.DisplayMetrics;
            // These ratios must be set before any touch arrives, because OnTouchEvent divides by
            // them.
            hRatio = metrics.WidthPixels / 640d;
            vRatio = metrics.HeightPixels / 960d;
            sv = FindViewById<ImageView>(Resource.Id.mainsom);
            // Loads "BZmainBg.png", built from the prefix set a few lines earlier.
            sv.SetImageBitmap(helper.LayoutImage(this, strPrefix + "mainBg.png"));
            GC.Collect();
        }

        static double hRatio;
        static double vRatio;
    }

}

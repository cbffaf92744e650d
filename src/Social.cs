/*
 * Shows the sign-in choice screen, whose caption and title text depend on Vacancies.nAgency and,
 * for agency 3140, on Vacancies.nIRet. The registration image opens Profile, and the second image
 * sets Vacancies.bLinkedReg and opens authdrop. For agency 3196, both images first ask a yes/no
 * question, and only Yes proceeds. When nAgency is 3085, an extra button opens an external
 * registration page in the browser. OnResume closes the screen once Vacancies.signedin is true, so
 * returning here after a completed sign-in goes straight back to the previous activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Vici.CoolStorage;

namespace belreria
{ 
	[Activity(Label = "Sign In With")]
    public class Social : ActivityA
    {
        /// <summary>
        /// The window's decor view, used both for the background and as the root that setCustomText
        /// searches for its TextViews.
        /// </summary>
        ViewGroup view;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;

        }

        protected override void OnResume()
        {
            base.OnResume();
            // This check runs on every resume, including the first, so the screen closes as soon
            // as it becomes visible while a user is signed in.
            if (Vacancies.signedin == true)
            {
                this.Finish();

            }

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            Vacancies.DoMenu(this, id, -1);
            // Every menu choice closes this screen after Vacancies.DoMenu has handled the item id.
            this.Finish();
            return true;
        }

        /// <summary>
        /// Sets a TextView's text to the string resource a, a newline and strExtra, in the theme
        /// text color. Size is 16 on phones and 22 otherwise. An id that is missing or not a
        /// TextView is ignored. For example, resource text "Title" with strExtra "Name" shows two
        /// lines, "Title" then "Name".
        /// </summary>
        private void setCustomText(ViewGroup layout, int i, int a, String strExtra)
        {
            if (layout.FindViewById(i) is TextView)
            {
                var l = layout.FindViewById(i) as TextView;
                l.TextSize = 16;
                if (Vacancies.bPhone == false) l.TextSize = 22;
                String strName = GetString(a) + "\n" + strExtra;
                l.SetText(strName, TextView.BufferType.Normal);
                l.SetTextColor(Vacancies.TextColor);
            }
        }

        /// <summary>
        /// This variant has no extra text. It keeps the layout's text size on phones and uses 22
        /// elsewhere. Buttons pass the is TextView test because Button derives from TextView.
        /// </summary>
        private void setCustomText(ViewGroup layout, int i, int a)
        {
            if (layout.FindViewById(i) is TextView)
            {
                var l = (layout.FindViewById(i)) as TextView;
                if (Vacancies.bPhone == false) l.TextSize = 22;
                l.SetText(a);
                l.SetTextColor(Vacancies.TextColor);

            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
            }
            SetContentView(Resource.Layout.auth);
            // The caption uses the same agency tests as the title text below, so the two stay in
            // step.
            if (Vacancies.nAgency == 3085) Caption = "Log in with";
            else if (Vacancies.nAgency==3140 && Vacancies.nIRet==1)
                Caption = GetString(Resource.String.Teacher);
            else  Caption = GetString(Resource.String.regular);
            base.OnCreate(bundle);
            view = (ViewGroup)Window.PeekDecorView();
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                view.SetBackgroundColor(Vacancies.WindowColor);
            }
            // The agency record supplies the name appended to the title in the two branches other
            // than 3085.
            var rec = CSObject<datamap.Agency, int>.ReadSafe(Vacancies.nAgency);
            if (Vacancies.nAgency == 3085)
            {
                this.setCustomText(view, Resource.Id.txtlinkedTitle, Resource.String.ixmeLiaTitle, "");
                var linkedin = FindViewById<Button>(Resource.Id.btnixmeLia);
                // The button is made visible only here, for agency 3085.
                linkedin.Visibility = ViewStates.Visible;
                this.setCustomText(view, Resource.Id.btnixmeLia, Resource.String.ixmeLia);
                helper.ButtonColor(linkedin);
                linkedin.Click += delegate
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse("http://www.agency-signup.example/register/");
                    StartActivity(new Intent(Intent.ActionView, uri));
                };

            }
            else if (Vacancies.nAgency == 3140 && Vacancies.nIRet == 1)
            {
                this.setCustomText(view, Resource.Id.txtlinkedTitle, Resource.String.BELRERIATitleTeacher, rec.Name);
            }
            else {
                this.setCustomText(view, Resource.Id.txtlinkedTitle, Resource.String.BELRERIATitle, rec.Name);
            }
            var TableRowReg = FindViewById<TableRow>(Resource.Id.tableRowReg);
            TableRowReg.SetBackgroundColor(Color.LightGray);
            ImageView img3 = (ImageView)FindViewById(Resource.Id.imgReg);

            img3.Click += delegate
            {
                var intentb = new Intent(this, typeof(Profile));
                // ClearTop with SingleTop reuses an existing Profile instance in the task and
                // closes the activities above it, instead of stacking a second copy.
                intentb.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                // For agency 3196, Profile opens only after Yes. No shows a notice whose OK does
                // nothing, leaving the user on this screen.
                if (Vacancies.nAgency == 3196)
                {
                    var b1 = new AlertDialog.Builder(this);
                    b1.SetMessage("Do you have the right to work in the UK?");
                    b1.SetPositiveButton(Resource.String.yes, (c, d) =>
                    {
                        StartActivity(intentb);
                    });
                    b1.SetNegativeButton(Resource.String.no, (c, d) =>
                    {
                        AlertDialog.Builder b2 = new AlertDialog.Builder(this);
                        b2.SetMessage("Sorry we can not process your applcation at this time?");
                        b2.SetPositiveButton(Resource.String.ok, (e, f) =>
                        {
                        });
                        b2.Show();
                    });
                    b1.Show();

                }
                else
                {
                    StartActivity(intentb);
                }
            };






            var TableRowLinked = FindViewById<TableRow>(Resource.Id.tableRowLinked);
            TableRowLinked.SetBackgroundColor(Color.ParseColor("#1C94CC"));
            ImageView img2 = (ImageView)FindViewById(Resource.Id.imgLinked);

            img2.Click += delegate
            {
                // The flag is set before any dialog appears, so it stays set even if the user
                // answers No.
                Vacancies.bLinkedReg = true;
                var intent = new Intent(this, typeof(authdrop));
                // These are the same reuse flags as for Profile, applied to authdrop.
                intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                if (Vacancies.nAgency == 3196)
                {
                    var builder = new AlertDialog.Builder(this);
                    builder.SetMessage("Do you have the right to work in the UK?");
                    builder.SetPositiveButton(Resource.String.yes, (c, d) =>
                    {
                        StartActivity(intent);
                    });
                    builder.SetNegativeButton(Resource.String.no, (c, d) =>
                    {
                        AlertDialog.Builder builder1 = new AlertDialog.Builder(this);
                        builder1.SetMessage("Sorry we can not process your applcation at this time?");
                        builder1.SetPositiveButton(Resource.String.ok, (e, f) =>
                        {
                        });
                        builder1.Show();
                    });
                    builder.Show();

                }
                else
                {
                    StartActivity(intent);
                }

            };





        }



    }
}

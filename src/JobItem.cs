/*
 * Shows one stored story, chosen by the shared static Vacancies.StoryID, as HTML in a WebView,
 * using the shared colours and background. The story id is written to the instance bundle and read
 * back on restore or create, so a recreated activity reloads the same record. When the story is
 * flagged Interested and the user is signed in, a button sends an "interested" request on a
 * thread-pool thread and reports the result in a toast on the UI thread. Menu choices go to
 * Vacancies and then close the screen, and one message dialog is built once and given fresh text
 * before each showing.
 */
using System;
using System.Text;

using Android.App;
using Android.App.Admin;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gestures;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Nfc;
using Android.Nfc.CardEmulators;
using Android.OS;
using Android.Preferences;
using Android.TV;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using datamap;
using Newtonsoft.Json;

namespace belreria
{
    [Activity(Label = "")]
    public class JobItem : ActivityA
    {
        protected Dialog currentDialog;
        string dialogMessage;
        protected const int MESSAGE_DIALOG = 2;
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // StoryID lives in a static field, so it is saved here and put back in
            // OnRestoreInstanceState and OnCreate after the process is recreated.
            outState.PutInt("StoryID", Vacancies.StoryID);
            base.OnSaveInstanceState(outState);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }


        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            Vacancies.StoryID = savedInstanceState.GetInt("StoryID");
        }

        datamap.NewStory item;
        WebView webItem;

        protected override void OnCreate(Bundle bundle)
        {


            // Below API 11 the title bar is removed; window features must be requested before
            // SetContentView.
            if ((int)Android.OS.Build.VERSION.SdkInt < 11)
                RequestWindowFeature(WindowFeatures.NoTitle);



            SetContentView(Resource.Layout.Item);

            // sync state if required
            if (bundle != null)
            {
                // A saved bundle takes precedence over whatever StoryID the static field currently
                // holds.
                Vacancies.StoryID = bundle.GetInt("StoryID");
            }
            SetDB();
            // Read after the bundle sync so the restored id selects the record.
            item = Vici.CoolStorage.CSObject<datamap.NewStory, int>.ReadSafe(Vacancies.StoryID);
            // Agency 3049 gets the fixed caption "News" instead of the story title.
            if (Vacancies.nAgency == 3049)
            {
                Caption = "News";
            }
            else
            {
                Caption = item.Title;
            }
            base.OnCreate(bundle);
            string itemText = "";
            ViewGroup root2 = (ViewGroup)this.Window.DecorView;


            webItem = FindViewById<WebView>(Resource.Id.webItem);
            // The button is only set up and shown when both conditions hold; otherwise it keeps
            // its layout state.
            if (item.Interested && Vacancies.signedin)
            {
                FindViewById<View>(Resource.Id.notbar).SetBackgroundColor(Vacancies.TintColor);

                var btn = FindViewById<Button>(Resource.Id.imgApply);
                helper.ButtonColor(btn);


                btn.Text = ("Interested");
                btn.Visibility = (ViewStates.Visible);

                btn.Click += (a, b) =>
                {
                    // The web call runs off the UI thread, so the toast has to be posted back with
                    // RunOnUiThread.
                    System.Threading.ThreadPool.QueueUserWorkItem(o =>
                    {
                        // Query parameters are appended directly to strAPI and the agency number;
                        // CATID is always 0.
                        string strReturn = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=interested&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId + "&ID=" + Vacancies.StoryID.ToString() + "&CATID=0", null, false);

                        // An empty or null response shows no toast at all.
                        if (string.IsNullOrEmpty(strReturn)) return;

                        string strResponse = "Your Interest has been noted.";

                        datamap.deviceresult result = JsonConvert.DeserializeObject<datamap.deviceresult>(strReturn);
                        // A nonzero errorCode replaces the default confirmation with the server's
                        // errorMessage.
                        if (result.errorCode != 0)
                        {
                            strResponse = result.errorMessage;
                        }
                        RunOnUiThread(() => Toast.MakeText(this, strResponse, ToastLength.Short).Show());
                    });

                };
            }


            if (Vacancies.bWebImages)
                root2.SetBackgroundDrawable(Vacancies.background);
            else
                root2.SetBackgroundColor(Vacancies.WindowColor);



            itemText = item.Body;

            webItem.Settings.JavaScriptEnabled = true;
            // ToArgb gives AARRGGBB; Substring(2) drops the alpha pair, e.g. opaque white gives
            // "FFFFFFFF", leaving "FFFFFF" for the font colour. Relative references in the body
            // resolve against the app's assets.
            webItem.LoadDataWithBaseURL("file:///android_asset", "<html><body><font color='#" + Vacancies.TextColor.ToArgb().ToString("x").ToUpper().Substring(2) + "'>" + itemText + "</font></body></html>", "text/html", "utf-8", "");

            if (Vacancies.bWebImages)
            {
                if (Android.OS.Build.VERSION.SdkInt == Android.OS.BuildVersionCodes.IceCreamSandwichMr1)
                {
                    webItem.SetBackgroundColor(Vacancies.WindowColor);
                }
                else
                {
                    webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
                }
            }
            // This check runs after the one above and decides the final colour: transparent when
            // web images are on and the device is not API 15, otherwise the window colour.
            if (Vacancies.bWebImages && Android.OS.Build.VERSION.SdkInt != Android.OS.BuildVersionCodes.IceCreamSandwichMr1)
            {
                webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
            else
                webItem.SetBackgroundColor(Vacancies.WindowColor);


        }

        public string getCustomString(int id)
        {
            return base.GetString(id);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);


            return true;

        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            int id = item.ItemId;

            // Passing -1 to DoMenu and then calling Finish means every menu choice closes this
            // screen.
            Vacancies.DoMenu(this, id, -1);
            Finish();
            return true;

        }




        protected override Dialog OnCreateDialog(int id)
        {
            if (id == MESSAGE_DIALOG)
            {
                var alert = new AlertDialog.Builder(this);
                // A non-empty message is set at build time so the dialog has a message view that
                // OnPrepareDialog can fill later.
                alert.SetMessage("                                 ");
                alert.SetPositiveButton(belreria.Resource.String.Ok, (a, b) =>
                {
                });
                return alert.Create();
            }
            else
            {
                return base.OnCreateDialog(id);
            }

        }

        /// <summary>
        /// OnCreateDialog runs once per id and the dialog is reused, so the current text is applied
        /// here on every ShowDialog.
        /// </summary>
        protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
        {
            if (id == MESSAGE_DIALOG)
            {
                ((AlertDialog)dialog).SetMessage(dialogMessage);
                currentDialog = dialog;
            }
            else
            {
                base.OnPrepareDialog(id, dialog, args);
            }
        }

        protected void showCustomDialog(string text)
        {
            dismissDialog();
            // The text must be stored before ShowDialog because OnPrepareDialog reads it.
            dialogMessage = text;
            ShowDialog(MESSAGE_DIALOG);
        }

        protected void dismissDialog()
        {
            // currentDialog is only set in OnPrepareDialog, so it is null until the first showing.
            if (currentDialog != null && currentDialog.IsShowing)
            {
                currentDialog.Dismiss();
            }
        }


    }

}

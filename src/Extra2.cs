/*
 * Edits five free-text profile fields that are stored in NSUserDefaults. The values are loaded
 * into the fields when the screen resumes and written back when it pauses and when it stops. The
 * storage keys do not match the captions: "Address2" holds the current salary and "PostCode" holds
 * the previous employer. For agency 3002, two captions are relabelled.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Vici.CoolStorage;
using MonoDroid.Dialog;

namespace belreria
{
    [Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class Extra2 : DialogActivity
    {
        /// <summary>
        /// The elements are static, so every instance of this screen shares the same objects for
        /// the whole process, and they are first filled when the class loads.
        /// </summary>
        private static EntryElement CurentJobTitle = new EntryElement("Current job title", NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle"));
        private static EntryElement Address1 = new EntryElement("Current employer", NSUserDefaults.StandardUserDefaults.StringForKey("Address1"));
        private static EntryElement Address2 = new EntryElement("Current salary", NSUserDefaults.StandardUserDefaults.StringForKey("Address2"));
        private static EntryElement Town = new EntryElement("Town", NSUserDefaults.StandardUserDefaults.StringForKey("Town"));
        private static EntryElement PostCode = new EntryElement("Previous employer", NSUserDefaults.StandardUserDefaults.StringForKey("PostCode"));

        protected override void OnCreate(Bundle bundle)
        {
            // A non-null bundle means the activity is being recreated, so the agency and the theme
            // colours are restored from the bundle and the string resources.
            if (bundle != null)
            {
                Vacancies.nAgency = bundle.GetInt("Agency");
                Vacancies.TitleColor = Color.ParseColor(Resources.GetString(Resource.String.TitleColor));
                Vacancies.TintColor = Color.ParseColor(Resources.GetString(Resource.String.TintColor));
                Vacancies.WindowColorA = Color.ParseColor(Resources.GetString(Resource.String.WindowColorA));
                Vacancies.MenuColor = Color.ParseColor(Resources.GetString(Resource.String.MenuColor));
                Vacancies.WindowColor = Color.ParseColor(Resources.GetString(Resource.String.WindowColor));
                Vacancies.TextColor = Color.ParseColor(Resources.GetString(Resource.String.TextColor));
                Vacancies.HeadlineColor = Color.ParseColor(Resources.GetString(Resource.String.HeadlineColor));
                Vacancies.ButtonColor = Color.ParseColor(Resources.GetString(Resource.String.ButtonColor));
            }
            InitializeRoot();
            base.OnCreate(bundle);
        }

        private void Save()
        {
            string strCJob = CurentJobTitle.Value;
            string strAdd1 = Address1.Value;
            string strAdd2 = Address2.Value;
            string strTown = Town.Value;
            string strPost = PostCode.Value;
            // SetString takes the value first and the key second.
            NSUserDefaults.StandardUserDefaults.SetString(strCJob, "CJobTitle");
            NSUserDefaults.StandardUserDefaults.SetString(strAdd1, "Address1");
            NSUserDefaults.StandardUserDefaults.SetString(strAdd2, "Address2");
            NSUserDefaults.StandardUserDefaults.SetString(strTown, "Town");
            NSUserDefaults.StandardUserDefaults.SetString(strPost, "PostCode");
        }
        protected override void OnResume()
        {
            if (CurentJobTitle != null)
            {
                // Re-reading on resume discards any field edits that were not saved, and picks up
                // values written elsewhere since the class loaded.
                CurentJobTitle.Value = NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle");
                Address1.Value = NSUserDefaults.StandardUserDefaults.StringForKey("Address1");
                Address2.Value = NSUserDefaults.StandardUserDefaults.StringForKey("Address2");
                Town.Value = NSUserDefaults.StandardUserDefaults.StringForKey("Town");
                PostCode.Value = NSUserDefaults.StandardUserDefaults.StringForKey("PostCode");
            }
            base.OnResume();
        }


        protected override void OnPause()
        {
            Save();
            base.OnPause();
        }

        protected override void OnStop()
        {
            // Saves again on stop, so the stored values follow both pause and stop.
            Save();
            base.OnStop();
        }

        void InitializeRoot()
        {
            if (Vacancies.nAgency == 3002)
            {
                // Because the elements are static, these relabelled captions stay in place for
                // every later instance in the same process.
                Town.Caption = "Preferred job title";
                PostCode.Caption = "Location";
            }
            Root = new RootElement("Extra Details")
                {
                    new Section("")
                    {
                        CurentJobTitle, Address1, Address2, Town, PostCode
                    }
                };
        }
    }

}

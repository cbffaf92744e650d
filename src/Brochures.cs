/*
 * Builds a single hidden-header list of the contacts in the "_Internal" category, one tappable
 * brochure row per contact. A tap either opens the matching contact's detail screen or, when the
 * row's value holds a link wrapped in "hpdf-" and "-hpdf" markers, hands that link to the system
 * viewer.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;
using datamap;
using Vici.CoolStorage;
using Android.Net;

namespace belreria
{
    [Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class Brochures : DialogActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The Root tree is built before the base dialog activity is created.
            MakeRoot();
            base.OnCreate(bundle);
        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            int nID = item.ItemId;
            // Unlike the Cog screen, this screen closes itself after any menu choice.
            Vacancies.DoMenu(this, nID);
            Finish();
            return true;
        }

        private void MakeRoot()
        {
            var root = new RootElement("Brochures");
            var section = new Section("") { Hidden = true };
       
            var cat = CSObject.All<datamap.ContactCat>().Where("Title ='_Internal'").FirstOrDefault();
            foreach (Contact co in cat.Contacts)
            {
                // Declared before the delegate and assigned after it, so each tap handler reads
                // the element it belongs to.
                BrochureElement be = null;
                Action tapped = delegate
                {
                    string strLink = be.Value;
                    if (strLink.IndexOf("hpdf-") == -1)
                    {
                        // Without the marker, the row is matched back to its contact by title.
                        Vacancies.ContactID = CSObject.All<datamap.Contact>().Where("Title = @Title", "@Title", be.Caption).FirstOrDefault().ContactID;
                        StartActivity(typeof(ContactItem));
                        return;
                    }

                    int i1 = strLink.IndexOf("hpdf-");
                    int i2 = strLink.IndexOf("-hpdf");
                    // Takes the text between the markers: for "hpdf-ABC-hpdf", i1 is 0 and i2 is
                    // 8, so Substring(5, 3) gives "ABC".
                    string str1 = strLink.Substring(i1 + 5, i2 - i1 - 5);
                    Intent iu = new Intent(Intent.ActionView, Android.Net.Uri.Parse(str1));
                    this.StartActivity(iu);
                };


                be = new BrochureElement(co.Title, co.Body, tapped);
                section.Add(be);
            }
            root.Add(section);
            Root = root;
        }
    }
}

/*
 * Builds a two-level checklist of tickets and qualifications from the asset "3084Extra.txt". When
 * the screen closes, it saves each item's on or off state and publishes the selected items to
 * Vacancies.strExtra.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;
using RadioGroup = MonoDroid.Dialog.RadioGroup;
using Vici.CoolStorage;
using datamap;
using System.IO;

namespace belreria
{
    [Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ExtraDetailsITS : DialogActivity
    {
        List<RadioElement3> all = new List<RadioElement3>();
        public int i = 0;
        RadioElement3 rad;
        RootElement re;
        Section sc, main;

        protected override void OnCreate(Bundle bundle)
        {
            InitializeRoot();
            base.OnCreate(bundle);
        }

        public override void Finish()
        {
            // Builds entries of the form "Group-Caption,": for groups "Cards" with "Forklift"
            // switched on, the result is "Cards-Forklift,".
            string st = "";
            Vacancies.strExtra = "";
            for(int i=0;i<all.Count;i++)
            {
                if (all[i].bOn)
                {
                    st += all[i].Group + "-" + all[i].Caption + ",";
                }
                // Each item's state is saved under its list position as the key, the same key
                // InitializeRoot reads back.
                NSUserDefaults.StandardUserDefaults.SetBool(all[i].bOn, i.ToString());
            }
            
            Vacancies.strExtra = st;

            Intent intent1 = new Intent();
            SetResult(Result.Ok, intent1);
            base.Finish();
        }

        void InitializeRoot()
        {
            Root = new RootElement("Tickets / Qualifications");
            StreamReader sr = new StreamReader(Assets.Open("3084Extra.txt"));
            string strCat = "";
            // The first line of the asset is read and discarded.
            strCat = sr.ReadLine();
            main = new Section() ;
            Root.Sections.Add(main);
            int i2 = 0;
            while(!sr.EndOfStream)
            {
                strCat = sr.ReadLine();
                // A line starting with '!' opens a new group, and every other line is an item in
                // the current group. Item lines therefore rely on sc and re having been set by an
                // earlier '!' line.
                if (strCat[0] != '!')
                {
                    // The index i2 keeps counting across groups, so the keys stay unique and their
                    // order matches the order of all.
                    rad = new RadioElement3(strCat, i2, null);
                    all.Add(rad);
                    sc.Elements.Add(rad);
                    rad.Group = re.Caption;
                    try
                    {
                        // If reading the stored flag throws, the item falls back to off.
                        rad.bOn = NSUserDefaults.StandardUserDefaults.BoolForKey(i2.ToString());
                    }
                    catch
                    {
                        rad.bOn = false;
                    }
                    i2++;
                }
                else
                {
                    i++;
                    re = new RootElement(strCat.Substring(1), new RadioGroup("tst", -1));
                    sc = new Section() ;
                    re.Add(sc);
                    main.Elements.Add(re);
                }
            }
            sr.Close();
        }
    }
}

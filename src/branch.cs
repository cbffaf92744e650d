/*
 * Lets the user pick a branch from a list that depends on the agency: two branches for 3084, eight
 * for 3094, and thirteen otherwise. Tapping a branch stores its 1-based position in
 * Vacancies.nBranch and returns Ok to the caller.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;

namespace belreria
{
    [Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class branch : DialogActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            InitializeRoot();
            base.OnCreate(bundle);
        }

        private void InitializeRoot()
        {
            string[] BranchListing = null;
            if (Vacancies.nAgency == 3084)
            { BranchListing = new string[] { "Bristol & the West of England", "Wales" }; }
            else if (Vacancies.nAgency == 3094)
            { BranchListing = new string[] { "Nottingham", "Derby", "Leicester", "Warrington", "Manchester", "Birmingham", "Sheffield", "Newcastle" }; }
            else
            { BranchListing = new string[] { "Barnsley", "Hull", "Liverpool", "Newcastle", "Portsmouth", "Stoke", "Warrington", "London & South East – Primary", "London & South East – Secondary", "London & South East – SEN/TA", "London & South East – Nursery", "International", "Cardiff" }; }
            Root = new RootElement("Branch");
            var section = new Section("Please select your Branch");
            for (int i = 0; i < BranchListing.Length; i++)
            {
                // Declared inside the loop, so each delegate captures its own element rather than
                // the last one.
                RadioElement3 ra = null;
                Action asend = delegate
                {
                    Vacancies.nBranch = ra.nIdx;
                    Intent intent1 = new Intent();
                    SetResult(Result.Ok, intent1);
                    Finish();
                };
                // Uses i+1, so the first branch is stored as 1 and 0 never names a branch.
                ra = new RadioElement3(BranchListing[i],i+1, asend);
                section.Add(ra);
            }
            Root.Add(section);
        }
    }
}

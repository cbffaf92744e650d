/*
 * List adapters that turn database rows into list rows styled by the static settings on Vacancies.
 * Each GetView reuses the recycled view or inflates a row layout, stripes backgrounds when
 * bTableViews is set, and tints icons when Vacancies.screen is non-zero. GetItem and GetItemId
 * both return the position, so callers fetch the typed row through GetItemAtPosition. The four
 * category and contact adapters keep the rows they are given. JobListAdapter2 holds only query
 * results and reads each Job by its ID every time a row is drawn or fetched, adding per-agency
 * layouts and salary text.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Vici.CoolStorage;
using datamap;

namespace belreria
{
    /// <summary>
    /// Rows for job categories, showing the title, a count line and an arrow.
    /// </summary>
    public class CustomListAdapter : BaseAdapter
    {
        private Activity context;
        /// <summary>
        /// Computed once in the constructor; when false the text sizes are enlarged in GetView.
        /// </summary>
        private Boolean bPhone;
        public CSList<JobCat> items;


        public CustomListAdapter(Activity context, CSList<JobCat> it)
            : base()
        {
            bPhone = Vacancies.IsPhone(context);

            this.context = context;
            items = it;
        }


        public override Int32 Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Returns the position itself, converted to a Java object, not the category; use
        /// GetItemAtPosition for the row.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            JobCat l;


            l = items[position];


            // The row layout's root must be a RelativeLayout, or the as-cast yields null and the
            // next call on view throws.
            RelativeLayout view = (convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.list_item_cat, parent, false)) as RelativeLayout;
            if (Vacancies.bTableViews)
            {
                // Both parities set a colour, so a recycled row always gets its own stripe: rows
                // 0, 2, 4 use WindowColorA and rows 1, 3, 5 use WindowColor.
                if (position % 2 == 0)
                {

                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }
            ImageView image = (ImageView)view.FindViewById(Resource.Id.imageView1);
            TextView titles = view.FindViewById(Resource.Id.textView1) as TextView;
            TextView numbers = view.FindViewById(Resource.Id.textView2) as TextView;
            ImageView im = (ImageView)view.FindViewById(Resource.Id.imageView2);
            image.SetImageResource(Resource.Drawable.cog_icon);
            // Multiply keeps the icon's shading while colouring it with TintColor.
            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);

            }

            titles.SetText(l.Title, TextView.BufferType.Normal);
            titles.SetTextColor(Vacancies.TitleColor);

            titles.SetTypeface(null, TypefaceStyle.Bold);


            // Agency 3168 says " Opportunities " when NewOnes is above 1 and " Opportunity " for 0
            // or 1; others say " Entries ". Example: NewOnes 3 and Jobs 5 give "3 Opportunities 5
            // unread".
            string b1 = "";
            if (Vacancies.nAgency == 3168)
            {
                if (l.NewOnes > 1) b1 = " Opportunities ";
                else
                    b1 = " Opportunity ";
            }
            else
                b1 = " Entries ";


            numbers.SetText(l.NewOnes.ToString() + b1 + l.Jobs.ToString() + " unread", TextView.BufferType.Normal);


            numbers.SetTextColor(Vacancies.HeadlineColor);

            // Larger text is applied only off phones; on phones the layout's own sizes stand.
            if (!bPhone)
            {
                titles.TextSize = 22;
                numbers.TextSize = 18;
            }


            im.SetImageResource(Resource.Drawable.arrowright);

            if (Vacancies.screen != 0)
            {
                im.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);

            }
            return view;
        }

        public JobCat GetItemAtPosition(int position)
        {
            return items[position];
        }
    }


    /// <summary>
    /// Rows for contacts, showing the title in TextColor and an untinted arrow.
    /// </summary>
    public class ContactItemListAdapter : BaseAdapter
    {
        private Activity context;
        public CSList<Contact> items;
        private Boolean bPhone;

        public ContactItemListAdapter(Activity context, CSList<Contact> it)
            : base()
        {
            this.context = context;
            items = it;
            bPhone = Vacancies.IsPhone(context);
        }


        public override Int32 Count
        {
            get
            {
                // Uses CountFast where the other list adapters use Count.
                return items.CountFast;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            Contact l;


            l = items[position];

            RelativeLayout view = (convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.list_item_contact, parent, false)) as RelativeLayout;
            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {

                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }
            ImageView image = (ImageView)view.FindViewById(Resource.Id.imageView1);
            TextView tv = view.FindViewById(Resource.Id.textView1) as TextView;
            ImageView im = (ImageView)view.FindViewById(Resource.Id.imageView2);
            image.SetImageResource(Resource.Drawable.cog_icon);


            string roletext = l.Title;
            // Only the left icon is tinted here; the arrow set below keeps its own colour.
            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);

            }


            tv.SetText(roletext, TextView.BufferType.Normal);
            tv.SetTextColor(Vacancies.TextColor);
            tv.SetTypeface(null, TypefaceStyle.Bold);

            if (!bPhone)
            {
                tv.TextSize = 22;
            }

            im.SetImageResource(Resource.Drawable.arrowright);


            return view;
        }

        public Contact GetItemAtPosition(int position)
        {
            return items[position];
        }
    }


    /// <summary>
    /// Rows for contact categories, reusing the category row layout with the title cleaned before
    /// display.
    /// </summary>
    public class ContactCatListAdapter : BaseAdapter
    {
        private Activity context;
        private Boolean bPhone;
        public CSList<ContactCat> items;

        public ContactCatListAdapter(Activity context, CSList<ContactCat> it)
            : base()
        {
            this.context = context;
            items = it;
            bPhone = Vacancies.IsPhone(context);
        }


        public override Int32 Count
        {
            get
            {
                // A null list shows as an empty list instead of throwing.
                return items == null ? 0 : items.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            ContactCat l;


            l = items[position];

            RelativeLayout view = (convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.list_item_cat, parent, false)) as RelativeLayout;
            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {

                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }
            ImageView image = (ImageView)view.FindViewById(Resource.Id.imageView1);
            TextView titles = view.FindViewById(Resource.Id.textView1) as TextView;
            ImageView im = (ImageView)view.FindViewById(Resource.Id.imageView2);
            image.SetImageResource(Resource.Drawable.cog_icon);
            string roletext = l.Title;
            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
                // strIndustry is indexed by screen minus one, so screen counts from 1 and must not
                // exceed the array length. Example: with sector text "Retail", the title
                // "Retail-Managers" is shown as "Managers".
                string sectortext = Vacancies.strIndustry[Vacancies.screen - 1];
                // Replace removes every occurrence of the marker, not only a leading one.
                if (roletext.Contains(sectortext + "-")) roletext = roletext.Replace(sectortext + "-", "");
                if (roletext.Contains("General-")) roletext = roletext.Replace("General-", "");

            }
            // The "_!" marker is removed whatever the screen value.
            if (roletext.Contains("_!")) roletext = roletext.Replace("_!", "");

            titles.SetText(roletext, TextView.BufferType.Normal);
            titles.SetTextColor(Vacancies.TextColor);
            titles.SetTypeface(null, TypefaceStyle.Bold);

            if (!bPhone)
            {
                titles.TextSize = 22;
            }


            im.SetImageResource(Resource.Drawable.arrowright);

            if (Vacancies.screen != 0)
            {
                im.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);

            }
            return view;
        }

        public ContactCat GetItemAtPosition(int position)
        {
            return items[position];
        }
    }


    /// <summary>
    /// Rows for news categories, styled like the contact categories without the "_!" cleanup.
    /// </summary>
    public class NewsCatListAdapter : BaseAdapter
    {
        private Activity context;
        private Boolean bPhone;
        public CSList<NewCat> items;

        /// <summary>
        /// The ref parameter is only read; the adapter keeps the list the caller held at
        /// construction.
        /// </summary>
        public NewsCatListAdapter(Activity context, ref CSList<NewCat> it)
            : base()
        {
            this.context = context;
            items = it;
            bPhone = Vacancies.IsPhone(context);
        }


        public override Int32 Count
        {
            get
            {
                return items == null ? 0 : items.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            NewCat l;


            l = items[position];

            RelativeLayout view = (convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.list_item_cat, parent, false)) as RelativeLayout;
            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {

                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }
            ImageView image = (ImageView)view.FindViewById(Resource.Id.imageView1);
            TextView tv = view.FindViewById(Resource.Id.textView1) as TextView;
            ImageView im = (ImageView)view.FindViewById(Resource.Id.imageView2);
            image.SetImageResource(Resource.Drawable.cog_icon);
            string roletext = l.Title;
            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
                string sectortext = Vacancies.strIndustry[Vacancies.screen - 1];
                if (roletext.Contains(sectortext + "-")) roletext = roletext.Replace(sectortext + "-", "");
                if (roletext.Contains("General-")) roletext = roletext.Replace("General-", "");
            }
            tv.SetText(roletext, TextView.BufferType.Normal);
            tv.SetTextColor(Vacancies.TextColor);
            tv.SetTypeface(null, TypefaceStyle.Bold);
            if (!bPhone)
            {
                tv.TextSize = 22;
            }


            im.SetImageResource(Resource.Drawable.arrowright);

            if (Vacancies.screen != 0)
            {
                im.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);

            }
            return view;
        }

        public NewCat GetItemAtPosition(int position)
        {
            return items[position];
        }
    }


    /// <summary>
    /// Rows for jobs from query results, with layout and fields chosen per agency.
    /// </summary>
    public class JobListAdapter2 : BaseAdapter
    {
        Activity context;
        Boolean bPhone;
        /// <summary>
        /// Holds only result records; every Job is read from the database by JobID when its row is
        /// drawn.
        /// </summary>
        public QueryResult[] items;


        public JobListAdapter2(Activity context, QueryResult[] it)
            : base()
        {
            bPhone = Vacancies.IsPhone(context);

            this.context = context;
            items = it;
        }


        public override Int32 Count
        {
            get
            {
                // A null array counts as zero rows.
                if (items == null) return 0;
                else
                    return items.Length;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Builds the salary text: a symbol from the currency code, then an amount and a period.
        /// Unknown codes fall back to the code in lower case, such as "chf".
        /// </summary>
        private string getsalary(Job jb)
        {

            string per = "/Day";
            string c = "";
            if (jb.CurrCode == "GBP") c = "£";
            else if (jb.CurrCode == "EUR") c = "€";
            else if (jb.CurrCode == "USD" || jb.CurrCode == "CAD" || jb.CurrCode == "AUD" || jb.CurrCode == "NZD" || jb.CurrCode == "SGD") c = "$";
            else if (jb.CurrCode == "DKK" || jb.CurrCode == "SEK" || jb.CurrCode == "NOK") c = "kr";
            else if (jb.CurrCode == "PLN") c = "zł";
            else if (jb.CurrCode == "ANG") c = "ƒ";
            else if (jb.CurrCode == "RUB") c = "руб";
            if (string.IsNullOrEmpty(c)) c = jb.CurrCode.ToLower();
            // Side effect: the last currency formatted is left in shared state for other code to
            // read.
            Vacancies.currency = c;
            // A zero maximum means no salary: with bNeg the text is the symbol plus "Neg",
            // otherwise it is empty.
            if (jb.MaxSalary == 0.0m)
            {
                if (Vacancies.bNeg) return c + "Neg";
                return "";
            }
            // SalaryType 1, 3, 4 and 5 map to hour, week, month and year; any other value,
            // including 2, keeps "/Day".
            if (jb.SalaryType == 1) per = "/Hour";
            else if (jb.SalaryType == 3) per = "/Week";
            else if (jb.SalaryType == 4) per = "/Month";
            else if (jb.SalaryType == 5) per = "/Year";
            if (Vacancies.nAgency == 3010)
            {
                // Only MinSalary decides the thousands format. Example: GBP, min 25000, max 30000
                // gives "£25k(£30k OTE)" here, with no period suffix.
                if (jb.MinSalary > 1000)
                {
                    if (jb.MinSalary == jb.MaxSalary)
                    {
                        return c + (jb.MinSalary / 1000).ToString("###.#") + "k" + per;
                    }
                    else
                        return c + (jb.MinSalary / 1000).ToString("###.#") + "k(" + c + (jb.MaxSalary / 1000).ToString("###.#") + "k OTE)";
                }
                else
                {
                    // Amounts of 1000 or less print in full: 1000 shows as "1000" and 8.5 as
                    // "8.5".
                    if (jb.MinSalary == jb.MaxSalary)
                    {
                        return c + jb.MinSalary.ToString("##.##") + per;
                    }
                    else
                        return c + jb.MinSalary.ToString("##.##") + " - " + c + jb.MaxSalary.ToString("##.##") + per;
                }
            }
            else
            if (jb.MinSalary > 1000)
            {
                if (jb.MinSalary == jb.MaxSalary)
                {
                    return c + (jb.MinSalary / 1000).ToString("###.#") + "k" + per;
                }
                else
                    return c + (jb.MinSalary / 1000).ToString("###.#") + "k - " + c + (jb.MaxSalary / 1000).ToString("###.#") + "k" + per;
            }
            else
            {
                if (jb.MinSalary == jb.MaxSalary)
                {
                    return c + jb.MinSalary.ToString("##.##") + per;
                }
                else
                    return c + jb.MinSalary.ToString("##.##") + " - " + c + jb.MaxSalary.ToString("##.##") + per;

            }
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            // Reads the job on every call, so scrolling costs one database read per row shown.
            Job l = CSObject<Job, Int32>.ReadSafe(items[position].JobID);



            RelativeLayout view = null;
            // Agency 3049 uses list_item_new3, agency 3032 uses list_item_new2, and every other
            // agency uses list_item_new. A recycled view always comes from the same choice because
            // nAgency is fixed for the run.
            if (Vacancies.nAgency == 3049) view = (convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.list_item_new3, parent, false)) as RelativeLayout;
            else
                if (Vacancies.nAgency != 3032) view = (convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.list_item_new, parent, false)) as RelativeLayout;
            else
                view = (convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.list_item_new2, parent, false)) as RelativeLayout;

            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {
                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }
            ImageView image = (ImageView)view.FindViewById(Resource.Id.imageView1);
            TextView titletext = view.FindViewById(Resource.Id.textView2) as TextView;
            ImageView im = (ImageView)view.FindViewById(Resource.Id.im);
            // Viewed 0, 1 and 2 pick the unread, cog and applied icons; any other value leaves the
            // icon unchanged, and agency 3246 skips the icon entirely.
            Int32 nViewed = l.Viewed;
            if (Vacancies.nAgency != 3246)
            {
                if (nViewed == 1) image.SetImageResource(Resource.Drawable.cog_icon);
                else
                if (nViewed == 2) image.SetImageResource(Resource.Drawable.applied_icon);
                else
                if (nViewed == 0) image.SetImageResource(Resource.Drawable.unread_icon);
            }
            if (Vacancies.screen != 0)
            {
                // Rows with Viewed 0 are tinted yellow for agencies 3079 and 3061; all other rows
                // take TintColor.
                if (nViewed == 0)
                {
                    if (Vacancies.nAgency == 3079 || Vacancies.nAgency == 3061) image.SetColorFilter(Android.Graphics.Color.Yellow, PorterDuff.Mode.Multiply);
                    else
                    image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
                }
                else
                    image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
 
            }
            // Agency 3049 shows the title, the location in textView4 and the job's category titles
            // in textView3.
            if (Vacancies.nAgency == 3049)
            {
                TextView typestext = view.FindViewById(Resource.Id.textView3) as TextView;
                TextView headlinetext = view.FindViewById(Resource.Id.textView4) as TextView;
                titletext.SetText(l.Title, TextView.BufferType.Normal);
                headlinetext.SetTextColor(Vacancies.TextColor);

                titletext.SetTextColor(Vacancies.TextColor);

                titletext.SetTypeface(null, TypefaceStyle.Bold);

                string typestring = "";
                // Finds this job's category links by matching JobID in a filter string built from
                // the integer ID.
                CSList<CatJobs> jctemp = CSObject<CatJobs>.All().Where("JobID = " + l.JobID.ToString());
                for (int j =0; j < jctemp.CountFast;j++)
                {
                    // Links whose category no longer exists are skipped.
                    JobCat jca = CSObject<JobCat,Int32>.ReadSafe(jctemp[j].CatID);
                    if (jca != null)
                    {
                        if (j > 0)
                        typestring += "\n" + jca.Title; else
                            typestring += jca.Title; 

                    }
                }
                typestext.SetText(typestring, TextView.BufferType.Normal);
                headlinetext.SetText(l.Location, TextView.BufferType.Normal);
                if (!bPhone)
                {
                    titletext.TextSize = 22;
                    headlinetext.TextSize = 18;
                }
                else
                {
                    titletext.TextSize = 16;
                    headlinetext.TextSize = 12;

                }
                
            }
            else
                if (Vacancies.nAgency == 3032)
                {
                    // Agency 3032 shows only the headline, followed by two blank lines.
                    titletext.SetText(l.Headline + "\n\n", TextView.BufferType.Normal);
                }
                else
                {
                    TextView datetext = view.FindViewById(Resource.Id.textView1) as TextView;
                    TextView titlestext = view.FindViewById(Resource.Id.textView2) as TextView;
                    TextView headlinetext = view.FindViewById(Resource.Id.textView3) as TextView;
                    TextView headline2text = view.FindViewById(Resource.Id.textView4) as TextView;
                    titletext.SetText(l.Headline + "\n\n", TextView.BufferType.Normal);
                    DateTime date = l.Date;
                    string str = l.Location;
                    // For agencies 3090, 3251 and 3252 the location is cut to 30 characters on
                    // phones and 60 elsewhere. Example: a 45-character location on a phone becomes
                    // its first 30 characters plus "...".
                    if (Vacancies.nAgency == 3090 || Vacancies.nAgency == 3251 || Vacancies.nAgency == 3252)
                    {
                        Int32 ntrunc = 30;
                        if (!bPhone) ntrunc = 60;
                        if (str.Length > ntrunc) str = str.Substring(0, ntrunc) + "...";
                    }
                    // Agency 3168 puts the month first, as "Mar 05"; others write "05 Mar". Month
                    // names follow the current culture.
                    if (Vacancies.nAgency == 3168)
                        datetext.SetText(date.ToString("MMM dd"), TextView.BufferType.Normal);
                    else
                    datetext.SetText(date.ToString("dd MMM"), TextView.BufferType.Normal);
                    titlestext.SetText(l.Title, TextView.BufferType.Normal);
                    titlestext.SetTypeface(null, TypefaceStyle.Bold);
                    headlinetext.SetText(str, TextView.BufferType.Normal);
                    // Without bSalary the salary view is not set here.
                    if (Vacancies.bSalary)
                        headline2text.SetText(getsalary(l), TextView.BufferType.Normal);
                    if (Vacancies.nAgency == 3050)
                    {
                        headlinetext.SetTypeface(null, TypefaceStyle.Bold);
                    }
                    // Agency 3082 hides the date and salary views.
                    if (Vacancies.nAgency == 3082)
                    {
                        datetext.Visibility = Android.Views.ViewStates.Gone;
                            headline2text.Visibility = Android.Views.ViewStates.Gone;
                    }
                    // Agency 3110 hides the date and puts the job body in textView2.
                    if (Vacancies.nAgency == 3110)
                    {
                        datetext.Visibility = Android.Views.ViewStates.Gone;
                        titletext.SetText(l.Body, TextView.BufferType.Normal);
                    }
                    if (Vacancies.nAgency == 3246)
                        titlestext.SetTextColor(Vacancies.TintColor);
                    else
                        titlestext.SetTextColor(Vacancies.TitleColor);
                    headline2text.SetTextColor(Vacancies.TextColor);
                    datetext.SetTextColor(Vacancies.TextColor);
                    headlinetext.SetTextColor(Vacancies.TextColor);
                    if (!bPhone)
                    {
                        titlestext.TextSize = 22;
                        datetext.TextSize = 18;
                        headlinetext.TextSize = 18;
                        headline2text.TextSize = 18;
                       
                    }
                    else
                    {
                        titlestext.TextSize = 16;
                        datetext.TextSize = 12;
                        headlinetext.TextSize = 12;
                        headline2text.TextSize = 12;

                    }
                }
            // Runs after the per-agency branch for every agency except 3049. The colour and size
            // set here on the textView2 view take precedence over ones set on it earlier.
            if (Vacancies.nAgency != 3049)
            {
                titletext.SetTextColor(Vacancies.HeadlineColor);
                if (!bPhone)
                {
                    titletext.TextSize = 18;

                }
                else
                {
                    titletext.TextSize = 12;
                   
                }
            }
            
            // Agency 3246 rows get no arrow from this code.
            if (Vacancies.nAgency != 3246)
            {
                im.SetImageResource(Resource.Drawable.arrowright);

                if (Vacancies.screen != 0)
                {
                    im.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);

                }
            }
            return view;
        }
        /// <summary>
        /// Reads the job again by ID instead of reusing the one loaded in GetView.
        /// </summary>
        public Job GetItemAtPosition(int position)
        {
            return CSObject<Job, Int32>.ReadSafe(items[position].JobID);
        }
    }
}

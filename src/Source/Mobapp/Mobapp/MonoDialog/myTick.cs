/*
 * Shows a document-type row on a light grey background, with an icon picked by nType, a bold title
 * and a forward arrow. Clicking anywhere on the row stores nType in Vacancies.documenttype and
 * then runs the action the caller passed in. GetView reuses rows and moves the click handler from
 * the element recorded in the row's Tag to this one.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.IO;
using belreria;

namespace MonoDroid.Dialog
{
    public class myTick : Element
    {
        const int dimx = 48;
        const int dimy = 44;

        int nType;

        const int roundPx = 12;




        TextView _textView;
        ImageView _imageView;
        ImageView _imageView2;
        string strTitle = "";
        EventHandler act2;
        /// <summary>
        /// value reads and writes nType. act2 reads nType when it runs, so a change affects the
        /// next click, and the next GetView for the icon.
        /// </summary>
        public int value {get{return nType;}set{nType=value;}}
        public myTick(string strX,Action act,int i,Context ct) : base("")
        {
            nType = i;
            strTitle = strX;
            // documenttype is set before the caller's action runs, so that action sees the type of
            // the row that was clicked.
            act2 = (a, b) =>
            {

                Vacancies.documenttype = nType;
                act();
            };
            }


 

        public override View GetView(Context context, View convertView, ViewGroup parent)
        {
            RelativeLayout rowView = convertView as RelativeLayout;
            bool bFresh = false;
            if (rowView == null)
            {
                bFresh = true;
                rowView = new RelativeLayout(context);
                _imageView = new ImageView(context);
                _textView = new TextView(context);
                _imageView2 = new ImageView(context);

            }
            else
            {
                // A recycled row is taken to be one built here, with children in the order added
                // below: icon (0), title (1), arrow (2).
                _imageView = (ImageView)rowView.GetChildAt(0);
                _textView = (TextView)rowView.GetChildAt(1);
                _imageView2 = (ImageView)rowView.GetChildAt(2);
                // Tag holds the element that last bound this row. Its handler is removed so a
                // reused row runs only this element's action; if Tag is not a myTick, this
                // element's own act2 is removed.
                rowView.Click -= (rowView.Tag as myTick ?? this).act2;
            }
            {
                rowView.Tag = this;
                rowView.Click += act2;

                // The 4-pixel top and bottom padding and the grey background are applied to fresh
                // and recycled rows alike.
                rowView.SetPadding(0, 4, 0, 4);
                rowView.SetBackgroundColor(Android.Graphics.Color.LightGray);
                // Setting default not pressed state image path to the imageView
                if (Vacancies.nAgency == 3156)
                {
                    // Icons are chosen only when Vacancies.nAgency is 3156 and nType is 0 to 6. In
                    // every other case the icon's background is left untouched.
                    switch (nType)
                    {
                        case 0:

                            _imageView.SetBackgroundResource(Resource.Drawable.biometric);
                            break;
                        case 1:


                            _imageView.SetBackgroundResource(Resource.Drawable.id);
                            break;
                        case 2:

                            _imageView.SetBackgroundResource(Resource.Drawable.img);
                            break;
                        case 3:

                            _imageView.SetBackgroundResource(Resource.Drawable.medical);
                            break;
                        case 4:

                            _imageView.SetBackgroundResource(Resource.Drawable.n_i);
                            break;
                        case 5:

                            _imageView.SetBackgroundResource(Resource.Drawable.letter);
                            break;
                        case 6:

                            _imageView.SetBackgroundResource(Resource.Drawable.p_a);
                            break;

                    }
                }
                // The arrow at the right is the same for every type.
                _imageView2.SetBackgroundResource(Resource.Drawable.next2);
                // Initializing and setting text label on the imageView
                _textView.Text = strTitle;


                _textView.SetTextSize(ComplexUnitType.Pt, 10);
                _textView.SetTypeface(null, TypefaceStyle.Bold);
                _textView.SetTextColor(Android.Graphics.Color.Black);
                // Creating a LinearLayout.LayoutParams instance
                if (bFresh)
                {
                    RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(
                RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);

                    // Defining left right and top bottom margins

                    layoutParams.SetMargins(5, 2, 5, 2);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                    rowView.AddView(_imageView, layoutParams);


                    layoutParams = new RelativeLayout.LayoutParams(
                RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);

                    // The 90-pixel left margin keeps the title clear of the icon at the left edge.
                    layoutParams.SetMargins(90, 2, 5, 2);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                    rowView.AddView(_textView, layoutParams);

                    layoutParams = new RelativeLayout.LayoutParams(
                RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);

                    // Defining left right and top bottom margins
                    layoutParams.SetMargins(5, 5, 5, 5);
                    // The arrow is pinned to the right edge with 5-pixel margins on every side.
                    layoutParams.AddRule(LayoutRules.AlignParentRight);
                    rowView.AddView(_imageView2, layoutParams);

                }
            }

            return rowView;
        }
    }
}

/*
 * Shows one date row as its long date string, with a tick icon after it only when the date's
 * nColor is 14. The element keeps the belreria.Date and an int i in public fields for callers to
 * read. The public click handler act must be assigned before GetView, which attaches it to the
 * text view. GetView clears the row and rebuilds its children on every call.
 */
using System;

using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using CheckBox = Android.Widget.CheckBox;

using Fragment = Android.Support.V4.App.Fragment;
using Android.Util;
using Android.Graphics;
using belreria;

namespace MonoDroid.Dialog
{
	public class SelectElement : Element
	{
        private bool bOn;

        private TextView _textView;
        private ImageButton _imageView;
        /// <summary>
        /// Read only inside GetView, so a handler assigned later is not attached to rows that were
        /// already built.
        /// </summary>
        public EventHandler act;
        public belreria.Date d;
        public int i;
        public SelectElement(belreria.Date pd, int pi) : base("")
         {
                d = pd;
                i = pi;
        }


        public override View GetView(Context context, View convertView, ViewGroup parent)
        {
            // A recycled row is emptied and refilled, so its views and handlers come only from
            // this element.
            RelativeLayout rowView = convertView as RelativeLayout;
            if (rowView == null)
            {
                rowView = new RelativeLayout(context);
            }
            else
            {
                rowView.RemoveAllViews();
            }
            bool bFresh = true;
            if (true)
            {
                _imageView = new ImageButton(context);
                _textView = new TextView(context);
                _textView.Click += act;
                _imageView.SetBackgroundResource(Resource.Drawable.tick);
                // ToLongDateString formats the date using the current culture.
                _textView.Text = d.aDate.ToLongDateString();
                _textView.SetTextSize(ComplexUnitType.Dip, 20);
                _textView.SetTextColor(Android.Graphics.Color.Black);
                _textView.SetTypeface(null, TypefaceStyle.Italic);
                // Creating a LinearLayout.LayoutParams instance
                if (bFresh)
                {
                    LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(
             LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

                    layoutParams.LeftMargin = belreria.helper.dpToPx(5);
                    layoutParams.Gravity = GravityFlags.CenterVertical;
                    _imageView.LayoutParameters = layoutParams;
                    layoutParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

                    layoutParams.LeftMargin = belreria.helper.dpToPx(20);
                    layoutParams.Gravity = GravityFlags.CenterVertical;
                    // The text is given a fixed width of 300 units, converted to pixels, so the
                    // tick lands at a consistent position after it.
                    layoutParams.Width = belreria.helper.dpToPx(300);
                    _textView.LayoutParameters = layoutParams;

                    LinearLayout.LayoutParams layoutParams22 = new LinearLayout.LayoutParams(
            LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

                    layoutParams22.LeftMargin = belreria.helper.dpToPx(90);
                    layoutParams22.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;

                    LinearLayout ll = new LinearLayout(context);
                    ll.Orientation = Orientation.Horizontal;
                    ll.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

                    ll.AddView(_textView);
                    // Only an nColor of 14 adds the tick; for any other value the row shows the
                    // date alone.
                    if (d.nColor == 14)
                    {
                        ll.AddView(_imageView);
                    }
                    // The LinearLayout is inserted as the first child, the only child after the
                    // clear above.
                    rowView.AddView(ll, 0);
                }
            }
            return rowView;
        }

	}
}

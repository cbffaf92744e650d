/*
 * Builds an industry row with a bold title and a smaller counts line stacked on the left and an
 * arrow on the right. Click and IndustryID are stored for whoever handles the tap; GetView itself
 * attaches no listener.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using belreria;

namespace MonoDroid.Dialog
{
	// an industry on IndustrySelection: its title, its counts ("N entries M new entries") below, an arrow; a tap opens its categories
	public class SelectionElement : Element
	{
		/// <summary>
		/// Shown under the title exactly as given; null shows as an empty line.
		/// </summary>
		public string Value;
		public int IndustryID;

		TextView _textView;
		TextView _valueView;
		ImageView _imageView;

		public SelectionElement(string caption, string value, Action act, int industryId) : base(caption)
		{
			Value = value;
			Click = act;
			IndustryID = industryId;
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			RelativeLayout rowView = new RelativeLayout(context);
			rowView.SetPadding(0, 6, 0, 6);

			// Title and counts share this column so the pair is centred vertically as one block
			// against the arrow.
			LinearLayout ll = new LinearLayout(context);
			ll.Orientation = Orientation.Vertical;

			_textView = new TextView(context);
			_textView.Text = Caption;
			_textView.SetTextSize(ComplexUnitType.Dip, 18);
			_textView.SetTextColor(Vacancies.TitleColor);
			_textView.SetTypeface(null, TypefaceStyle.Bold);
			ll.AddView(_textView);

			_valueView = new TextView(context);
			_valueView.Text = Value ?? "";
			_valueView.SetTextSize(ComplexUnitType.Dip, 14);
			_valueView.SetTextColor(Vacancies.HeadlineColor);
			ll.AddView(_valueView);

			RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(
				RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
			// The 50-pixel right margin stops the text from running under the arrow.
			layoutParams.SetMargins(10, 2, 50, 2);
			layoutParams.AddRule(LayoutRules.AlignParentLeft);
			layoutParams.AddRule(LayoutRules.CenterVertical);
			rowView.AddView(ll, layoutParams);

			_imageView = new ImageView(context);
			_imageView.SetImageResource(Resource.Drawable.arrowright);
			// When Vacancies.screen is non-zero, the arrow is multiplied by TintColor; when it is
			// 0, the arrow keeps the drawable's own colours.
			if (Vacancies.screen != 0)
				_imageView.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
			RelativeLayout.LayoutParams imageParams = new RelativeLayout.LayoutParams(
				RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
			imageParams.SetMargins(5, 2, 10, 2);
			imageParams.AddRule(LayoutRules.AlignParentRight);
			imageParams.AddRule(LayoutRules.CenterVertical);
			rowView.AddView(_imageView, imageParams);
			return rowView;
		}
	}
}

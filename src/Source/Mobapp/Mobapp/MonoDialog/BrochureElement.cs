/*
 * Builds one list row for a brochure: the caption on the left in black 18dip text and a disclosure
 * arrow pinned right. A tap on the caption runs the Click action passed to the constructor. Each
 * GetView call makes a fresh row and ignores convertView, so _textView and _imageView always refer
 * to the latest row built.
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
	// a brochure (a contact of ContactCat _Internal, Brochures): its title, and its body in Value (hpdf-URL-hpdf for a document)
	public class BrochureElement : Element
	{
		/// <summary>
		/// Kept with the element for whoever handles the tap; GetView does not show it.
		/// </summary>
		public string Value;

		TextView _textView;
		ImageView _imageView;

		public BrochureElement(string caption, string value, Action act) : base(caption)
		{
			Value = value;
			Click = act;
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			RelativeLayout rowView = new RelativeLayout(context);

			_textView = new TextView(context);
			_textView.Text = Caption;
			_textView.SetTextSize(ComplexUnitType.Dip, 18);
			_textView.SetTextColor(Android.Graphics.Color.Black);
			// Only the caption gets a listener here; nothing is attached to the arrow or the rest
			// of the row.
			_textView.Click += (a, b) => { if (Click != null) Click.Invoke(); };

			RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(
				RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
			// The 50-pixel right margin stops long captions from running under the arrow.
			layoutParams.SetMargins(10, 2, 50, 2);
			layoutParams.AddRule(LayoutRules.AlignParentLeft);
			layoutParams.AddRule(LayoutRules.CenterVertical);
			rowView.AddView(_textView, layoutParams);

			_imageView = new ImageView(context);
			_imageView.SetImageResource(Resource.Drawable.disclosureIndicator);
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

/*
 * A toggle row with the caption on the left and a ticked or unticked image on the right. Selected
 * flips bOn, updates the image if a row exists, then runs Click, so the action sees the new state.
 * GetView reads bOn each time it builds the row, so a rebuilt row shows the current tick.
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
	// a choice with its number (nIdx: branch, position) and its own tick (bOn: the tickets of ExtraDetails); a tap ticks it on/off, then runs the action
	public class RadioElement3 : RadioElement
	{
		public int nIdx;
		/// <summary>
		/// Starts false, so a row is unticked until it is tapped or the caller sets it.
		/// </summary>
		public bool bOn;

		TextView _textView;
		ImageView _imageView;

		public RadioElement3(string caption, int idx, Action act) : base(caption)
		{
			nIdx = idx;
			Click = act;
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			RelativeLayout rowView = new RelativeLayout(context);
			rowView.SetPadding(0, 6, 0, 6);

			_textView = new TextView(context);
			_textView.Text = Caption;
			_textView.SetTextSize(ComplexUnitType.Dip, 18);
			_textView.SetTextColor(color);
			RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(
				RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
			// The 60-pixel right margin leaves room for the tick image on the right.
			layoutParams.SetMargins(10, 2, 60, 2);
			layoutParams.AddRule(LayoutRules.AlignParentLeft);
			layoutParams.AddRule(LayoutRules.CenterVertical);
			rowView.AddView(_textView, layoutParams);

			_imageView = new ImageView(context);
			_imageView.SetImageResource(bOn ? Resource.Drawable.ticked : Resource.Drawable.unticked);
			RelativeLayout.LayoutParams imageParams = new RelativeLayout.LayoutParams(
				RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
			imageParams.SetMargins(5, 2, 10, 2);
			imageParams.AddRule(LayoutRules.AlignParentRight);
			imageParams.AddRule(LayoutRules.CenterVertical);
			rowView.AddView(_imageView, imageParams);
			return rowView;
		}

		public override void Selected()
		{
			bOn = !bOn;
			// _imageView is null until GetView has run; the state still flips, and GetView draws
			// it later.
			if (_imageView != null)
				_imageView.SetImageResource(bOn ? Resource.Drawable.ticked : Resource.Drawable.unticked);
			if (Click != null)
				Click();
		}
	}
}

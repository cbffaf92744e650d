/*
 * Shows a bitmap centred in a list row, and lets the bitmap be swapped later through Value, which
 * repaints the row if it has already been built.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using belreria;

namespace MonoDroid.Dialog
{
	// an industry shown as its picture (IndustrySelection for 3101); Click opens its categories
	public class ImageElement : Element
	{
		public int IndustryID;

		Bitmap _image;
		ImageView _imageView;

		public ImageElement(Bitmap image) : base("")
		{
			_image = image;
		}

		public Bitmap Value
		{
			get { return _image; }
			// Before GetView has run there is no view, so the new bitmap is only stored, and
			// GetView shows it when it builds the row.
			set
			{
				_image = value;
				if (_imageView != null)
					_imageView.SetImageBitmap(_image);
			}
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			RelativeLayout rowView = new RelativeLayout(context);
			_imageView = new ImageView(context);
			_imageView.SetImageBitmap(_image);

			RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(
				RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
			layoutParams.SetMargins(5, 2, 5, 2);
			layoutParams.AddRule(LayoutRules.CenterHorizontal);
			rowView.AddView(_imageView, layoutParams);
			return rowView;
		}
	}
}

/*
 * Shows a row holding one horizontally centred image decoded from an app asset, and runs a
 * caller-supplied action when it is clicked. The constructor decodes the asset through the shared
 * Vacancies.options decode settings and keeps the bitmap. GetView creates or reuses a
 * RelativeLayout and places the element's ImageView in it. After that, setting Value pushes a new
 * bitmap straight into that ImageView. Dispose releases the bitmap along with the element.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.IO;
using Java.IO;
using belreria;

namespace MonoDroid.Dialog
{
    public class ImageButtonElement : Element
    {
        const int dimx = 48;
        const int dimy = 44;

        const int roundPx = 12;

        /// <summary>
        /// Bitmap shown in the row; this element disposes it in Dispose(true).
        /// </summary>
        Bitmap _image;

        /// <summary>
        /// ImageView last bound by GetView; it stays null until the first GetView call, so setting
        /// Value before then only stores the bitmap.
        /// </summary>
        ImageView _imageView;


        public Bitmap Value
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                if (_imageView != null)
                {
                    _imageView.SetImageBitmap(_image);
                }
            }
        }





        public ImageButtonElement(string strX, Action act, Context ct)
            : base("")
        {
            // The decode options are a static shared through Vacancies and are created on first
            // use. InSampleSize is reset on every call so a value left on the shared object by an
            // earlier decode cannot shrink this image; 1 means no downsampling.
            if (belreria.Vacancies.options == null)
            {
                belreria.Vacancies.options = new BitmapFactory.Options();
            }
            belreria.Vacancies.options.InSampleSize = 1;

            Stream imageStreamx = ct.Assets.Open(strX);
            Bitmap bitmapx = BitmapFactory.DecodeStream(imageStreamx, null, belreria.Vacancies.options);
            imageStreamx.Close();

            _image = bitmapx;

            Click = act;

        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _image.Dispose();
            base.Dispose(disposing);
        }

        public override View GetView(Context context, View convertView, ViewGroup parent)
        {
           Bitmap image=_image;
            
            RelativeLayout rowView = convertView as RelativeLayout;
            if (rowView == null)
            {
                rowView = new RelativeLayout(context);
                _imageView = new ImageView(context);
              
                         }
            else
            {
                // A recycled row is taken to be one built here, with the image view as its first
                // child.
                _imageView = (ImageView)rowView.GetChildAt(0);
            }
            
            
                _imageView.SetImageBitmap(image);

                    RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(
                RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);

                    layoutParams.SetMargins( 5, 2, 5, 2);
                    layoutParams.AddRule(LayoutRules.CenterHorizontal);
            // An Android view can have only one parent, and AddView throws if it already has one.
            // The view is therefore detached first; on a recycled row this removes it from the
            // same row so it can be re-added with fresh layout rules.
            if (_imageView.Parent != null)
            {
                if (_imageView.Parent is ViewGroup)
                {
                    ((ViewGroup)_imageView.Parent).RemoveView(_imageView);
                }

            }
                    rowView.AddView(_imageView, layoutParams);
          
            return rowView;
        }
    }
}

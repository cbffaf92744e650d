/*
 * Shows one document row with a delete icon at the right, a sign icon at the left when signed is
 * 2, and the title, which opens the local file at strfilename or offers to download it. The
 * constructor builds three handlers that capture the document ID, the path and the owning
 * DialogActivity. act3 either downloads on a thread-pool thread behind a progress dialog or opens
 * the file by its extension. act2 records the ID in Vacancies.signID and starts
 * belreria.Activity1. act deletes the document on the server and then removes the row. Because
 * GetView reuses row views, it moves the handlers from the element stored in the row's Tag onto
 * this one.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Threading;
using Android.OS;
using System.IO;
using Java.IO;
using belreria;
using Android.Webkit;
using System.Xml.Linq;

namespace MonoDroid.Dialog
{
	public class MyDocumentElement : Element
	{
		const int dimx=48;
		const int dimy=44;
        int ID;
       
		const int roundPx=12;
		

		
		
		TextView _textView;
		ImageView _imageView;
        ImageView _imageView2;
        string strTitle = "";
        string strfilename = "";
		/// <summary>
		/// Delete handler, bound to the right-hand image.
		/// </summary>
		EventHandler act;
        /// <summary>
        /// Signing handler, bound to the left-hand image only when signed is 2.
        /// </summary>
        EventHandler act2;
        /// <summary>
        /// Open-or-download handler, bound to the title text.
        /// </summary>
        EventHandler act3;

		Java.IO.File _dir;

        /// <summary>
        /// Only the value 2 is tested: it shows the sign icon and enables signing.
        /// </summary>
        public int signed;


        /// <summary>
        /// strX is the shown title, i is the server document ID, and strPath is the local path used
        /// both as the download target and as the file to open.
        /// </summary>
        public MyDocumentElement(int psigned,string strX, int i, string strPath,DialogActivity who):base("")
		{
            signed = psigned;
			strfilename=strPath;
			strTitle=strX;
            ID= i;

            act3 = (a, b) =>
            {
                // When the file is missing, the handler only offers the download and returns. The
                // file is not opened after the download finishes; the user taps again to open it.
                if (!System.IO.File.Exists(strfilename))
                {
                    Android.App.AlertDialog.Builder builder = null;
                    builder = new AlertDialog.Builder(who);
                    builder.SetMessage("Do you want to Download this Document?");
                    builder.SetPositiveButton(Resource.String.Yes, async (k, l) =>
                        {

                            string url = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=getdocument&GUID=" + Vacancies.strGUID + "&documentid=" + ID.ToString();

                            WebClientEx wc = new WebClientEx();

                            // The progress dialog is shown on the UI thread before the work is
                            // queued. The worker hides it through RunOnUiThread because Android
                            // views may only be touched from the UI thread.
                            ProgressDialog progress = ProgressDialog.Show(this.GetContext(), "Downloading ...            ", "Please Wait...", true);
                            ThreadPool.QueueUserWorkItem(_ =>
                            {
                                try
                                {
                                    // DownloadFile blocks until the whole file is written, which
                                    // is why it runs on a pool thread.
                                    wc.DownloadFile(new Uri(url), strfilename);

                                    Java.IO.File n = new Java.IO.File(strfilename);
                                    n.SetReadable(true);
                                }
                                catch
                                {
                                    // On any failure a partial file is deleted, so the File.Exists
                                    // check above does not treat it as downloaded on the next tap.
                                    if (System.IO.File.Exists(strfilename))
                                        System.IO.File.Delete(strfilename);
                                }
                                who.RunOnUiThread(() =>
                                    {
                                        progress.Hide();

                                    });

                            });
                        });
                    builder.SetNegativeButton(Resource.String.No, (p, q) =>
                        {
                            return;

                        });
                                            
                    builder.Show();
                    return;
                }

                try
                {
                    Java.IO.File fi = new Java.IO.File(strfilename);
                    fi.SetReadable(true);
                    string extension = MimeTypeMap.GetFileExtensionFromUrl(strfilename);
                    string mimetype = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);
                    // The match uses IndexOf on the lower-cased path, tested in this order: ".mp4"
                    // anywhere goes to VideoImage, then ".jpg" or ".png" go to ImageIntent, and
                    // anything else gets a generic ActionView. For example, "a.mp4.pdf" is sent to
                    // VideoImage.
                    if (strfilename.ToLower().IndexOf(".mp4") != -1)
                    {
                        Intent myIntent = new Intent(this.GetContext(),typeof(VideoImage));
                        myIntent.SetData(Android.Net.Uri.FromFile(fi));
                        who.StartActivity(myIntent);
                    }
                    else
                        if (strfilename.ToLower().IndexOf(".jpg") != -1 || strfilename.ToLower().IndexOf(".png") != -1)
                    {
                        Intent myIntent = new Intent(this.GetContext(), typeof(ImageIntent));
                        myIntent.SetData(Android.Net.Uri.FromFile(fi));
                        who.StartActivity(myIntent);
                    }
                    else
                    {
                        Intent myIntent = new Intent(Intent.ActionView, Android.Net.Uri.FromFile(fi));

                        if (strfilename.ToLower().IndexOf(".pdf") == -1)
                        {
                            myIntent.SetType(mimetype);
                        }
                        // SetDataAndType sets both the URI and the MIME type, so the type returned
                        // by MimeTypeMap is what the viewer receives in this branch.
                        myIntent.SetDataAndType(Android.Net.Uri.FromFile(fi), mimetype);

                        who.StartActivity(myIntent);
                    }
               }
			    catch (Exception ex)
                {
                    Android.App.AlertDialog.Builder builder = null;
                    builder = new AlertDialog.Builder(who);
                    builder.SetMessage("You need an application to view this file " + strfilename);
                    builder.Show();
                
                }

            };

            act2 = (a, b) =>
            {
                // Signing is offered only when signed is 2 and the file already exists locally.
                if (signed == 2)
                {
                    if (System.IO.File.Exists(strfilename))
                    {
                        Android.App.AlertDialog.Builder builder = null;
                        builder = new AlertDialog.Builder(who);
                        builder.SetMessage("Sign this document?");
                        builder.SetPositiveButton(Resource.String.Yes, (d, e) =>
                            {
                                // The Intent carries no extras; the document ID reaches Activity1
                                // only through the static Vacancies.signID.
                                Vacancies.signID = ID;
                                Intent abc = new Intent(this.GetContext(), typeof(belreria.Activity1));
                                who.StartActivity(abc);
                            });
                        builder.SetNegativeButton(Resource.String.No, (g, h) =>
                            {

                            });
                        builder.Show();
                    }
                }

            };
            act = (a, b) =>
            {
                AlertDialog.Builder builder = null;
                builder = new AlertDialog.Builder(who);
                builder.SetMessage("Delete this document?");
                builder.SetPositiveButton(Resource.String.Yes, (d, e) =>
                {
                    string url = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=deletedoc&GUID=" + Vacancies.strGUID + "&ID=" + ID.ToString();
                
                    // The web call runs on a pool thread. A null or empty result ends the work
                    // silently and keeps the row; removal from the Section and the reload happen
                    // on the UI thread.
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        string strRet = Vacancies.GetWeb(url);
                        if (String.IsNullOrEmpty(strRet))
                        {
                            return;
                        }
                        who.RunOnUiThread(() =>
                        {
                            Section s1 = Parent as Section;
                            if (s1 != null)
                            {
                                s1.Remove(this);
                                who.ReloadData();
                            }
                        });
                    });
                });
                builder.SetNegativeButton(Resource.String.No, (f, g) =>
                {

                });
                builder.Show();


            };
        }
		
		
		
	
		

	


		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			RelativeLayout rowView = convertView as RelativeLayout;
			// bFresh is true only for a newly created row; only then are the children added with
			// layout rules, and recycled rows keep their existing layout.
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
                // A recycled row is taken to be one built here, so its children are the delete
                // image (0), the sign image (1) and the title (2), in the order they were added
                // below.
                _imageView = (ImageView)rowView.GetChildAt(0);
                _textView = (TextView)rowView.GetChildAt(2);
                _imageView2  = (ImageView)rowView.GetChildAt(1);
                // Tag holds the element that last bound this row. Its handlers are unhooked so the
                // reused views stop firing another document's actions; if Tag is not a
                // MyDocumentElement, this element's own handlers are removed instead.
                MyDocumentElement owner = rowView.Tag as MyDocumentElement ?? this;
                _imageView2.Click -= owner.act2;
                _imageView.Click -= owner.act;
                _textView.Click -= owner.act3;
			}
			{
                rowView.Tag = this;
                _imageView.Click += act;
                if (signed == 2)
                {
                    _imageView2.Click += act2;
                }
                _textView.Click+= act3;
				// Setting default not pressed state image path to the imageView
                _imageView.SetBackgroundResource(Resource.Drawable.delete36);
                if (signed == 2)
                {

                    _imageView2.SetBackgroundResource(Resource.Drawable.sign);
                }
                else
                {

                    // Resource 0 clears any sign icon left over from a recycled row.
                    _imageView2.SetBackgroundResource(0);

                }
                    // Initializing and setting text label on the imageView
                _textView.Text = strTitle;

				
                _textView.SetTextSize(ComplexUnitType.Pt, 8);
                _textView.SetTextColor(Android.Graphics.Color.Black);
                _textView.SetTypeface(null, TypefaceStyle.Italic);
				// Creating a LinearLayout.LayoutParams instance
			    if(bFresh)
                {
                    RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(
                RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);

                    // Defining left right and top bottom margins

                    layoutParams.SetMargins(5, 2, 5, 2);
                    layoutParams.AddRule(LayoutRules.AlignParentRight);
                    rowView.AddView(_imageView, layoutParams);

                    layoutParams = new RelativeLayout.LayoutParams(
                  RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);

                    // Defining left right and top bottom margins

                    layoutParams.SetMargins(5, 2, 5, 2);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                    rowView.AddView(_imageView2, layoutParams);

                    layoutParams = new RelativeLayout.LayoutParams(
                RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);

                    // The 90-pixel left margin keeps the title clear of the sign icon at the left
                    // edge; SetMargins takes pixels.
                    layoutParams.SetMargins(90, 2, 5, 2);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                    rowView.AddView(_textView, layoutParams);
				}
			}

			return rowView;
		}
	}
}

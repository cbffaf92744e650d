/*
 * Captures a signature on a SignaturePadView and saves it as a JPEG under the external storage
 * root. It then uploads the file on a pool thread to the API's SendImage request, tagged with
 * Vacancies.signID and the document type. Results are shown through RunOnUiThread, and only a
 * successful send closes the activity once the user taps Okay. A blank pad only shows a message.
 */
using System;

using MonoDroid.Dialog;

using datamap;

using Newtonsoft.Json;

using Vici.CoolStorage;
using Android.Content;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.InputMethodServices;
using Android.Graphics;
using Android.Util;
using SignaturePad;
using System.Threading;
using System.Net;
using System.Text;



namespace belreria
{
	[Activity(Label = "Sign")]
	public class Activity1 : ActivityA
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView (Resource.Layout.Signature);
			var signature = FindViewById<SignaturePadView>(Resource.Id.signaturePad);
			var layout = FindViewById<View> (Resource.Id.signatureLayout);	
			layout.SetBackgroundColor (Color.White);

			signature.Caption.Text = "Authorization Signature";
			signature.Caption.SetTypeface(Typeface.Serif, TypefaceStyle.BoldItalic);
			signature.Caption.SetTextSize(ComplexUnitType.Sp, 16);
			signature.SignaturePrompt.Text = ">>";
			signature.SignaturePrompt.SetTypeface(Typeface.SansSerif, TypefaceStyle.Normal);
			signature.SignaturePrompt.SetTextSize(ComplexUnitType.Sp, 32);

			// The pad shows pale yellow while drawing, but the exported image is rendered black on
			// white.
			signature.BackgroundColor = Color.Rgb (255, 255, 200);
			signature.StrokeColor = Color.Black;

			RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.MatchParent);
			layoutParams.AddRule(LayoutRules.CenterInParent);
			layoutParams.SetMargins(20, 20, 20, 20);
			signature.BackgroundImageView.LayoutParameters = layoutParams;

			TextView captiontext = signature.Caption;
			// Keeps the side padding and sets top padding to 1 and bottom padding to 25.
			captiontext.SetPadding(captiontext.PaddingLeft, 1, captiontext.PaddingRight, 25);	

			Button b = FindViewById<Button> (Resource.Id.buttonSave);
			b.Click += delegate {

				if(signature.IsBlank)
				{
					Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
					builder.SetMessage("No signature for sign.");
					builder.SetNeutralButton("Okay", delegate {   
					});
					builder.Create ().Show ();
				}
				else
				{
					Bitmap img = signature.GetImage(Color.Black, Color.White, false, true);

					String myPicDirectory = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
					// A new GUID name makes every save a separate file. The stream is closed
					// before the upload starts, so the file is complete.
					string filename = System.IO.Path.Combine (myPicDirectory, Guid.NewGuid() + ".jpg"); 		
					var fs = new System.IO.FileStream(filename,System.IO.FileMode.Create);

					// The image is compressed as JPEG at quality 75.
					img.Compress(Bitmap.CompressFormat.Jpeg, 75, fs);
					fs.Close ();
				
					// The progress dialog is dismissed in both outcomes from inside RunOnUiThread.
					var progress = ProgressDialog.Show(this, "Uploading ...            ", "Please Wait...", true);	

					// The upload runs off the UI thread, so every dialog change goes through
					// RunOnUiThread.
					ThreadPool.QueueUserWorkItem(_ => {    
						
						WebClientEx wc = new WebClientEx();
						string filepost=Vacancies.strAPI+Vacancies.nAgency.ToString ()+"&ID="+Vacancies.signID.ToString ()+"&Request=SendImage&GUID="+Vacancies.strGUID+"&type="+Vacancies.documenttype.ToString (); 
						string str="";
						// A WebException leaves str empty, which is reported the same way as an
						// empty reply.
						try {
							byte[] bb=wc.UploadFile(filepost, filename);
							str=Encoding.UTF8.GetString(bb);
						}
						catch (WebException) {
						}
						if (string.IsNullOrEmpty(str)) {
							
							RunOnUiThread(()=>{
								
								progress.Dismiss();
								Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
								builder.SetMessage("Signature Failed To Send. Please try again.");
								builder.SetNeutralButton("Okay", delegate { 
								});
								builder.Create().Show(); });
						}
						else
						{		
							RunOnUiThread(()=>{

								progress.Dismiss();
								Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
								builder.SetMessage("Signature Sent.");
								// On failure the user stays on the pad to retry; here Okay closes
								// the activity.
								builder.SetNeutralButton("Okay", delegate {  Finish(); });
								builder.Create().Show(); });													
						}
					});
				}		

			};
			b.Dispose ();
		}

	}
}

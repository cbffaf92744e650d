/*
 * Shows one Contact record, or dynamic text when ContactID is -1, as HTML in a WebView. Text
 * colour and an optional font are added inline. WebViewClientEx catches every link tap and sends
 * it to a maps or browser intent, an email chooser, or the referral screens, which need a stored
 * GUID. Without the GUID a login prompt dialog appears instead. Opening the screen also decrements
 * and saves the current category's Jobs count. Dialogs use the older managed-dialog calls: the
 * text for MESSAGE_DIALOG is stored first and then applied in OnPrepareDialog.
 */
using System;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Util;
using Android.Net;
using Android.Webkit;
using Android.Graphics;
using Android.Database;
using Android.Content;

using Java.IO;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;


namespace belreria
{
	[Activity (Label = "")]
	public class ContactItem : ActivityA
	{	



   		protected Dialog currentDialog;
		private string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		string strText="";


		/// <summary>
		/// Null when ContactID is -1. Then the content comes from the Dynamic keys, and mail
		/// subjects use Caption.
		/// </summary>
		private datamap.Contact item;
		public class WebViewClientEx : WebViewClient
		{
			public WebViewClientEx ()
			{
			}
			/// <summary>
			/// Below API 11, a finished page whose URL contains the portal address is passed
			/// through the routing below by hand. The return value is ignored.
			/// </summary>
			public override void OnPageFinished (WebView view, string url)
			{

				base.OnPageFinished (view, url);

				if ((int)Android.OS.Build.VERSION.SdkInt < 11)		
					if (url.IndexOf ("http://www.portal.example")>-1)
						ShouldOverrideUrlLoading(view, url);

			}
			public override bool ShouldOverrideUrlLoading (WebView view, string url)
			{  
				
					
				// Works only because this client is attached to a WebView whose Context is the
				// ContactItem activity.
				ContactItem con = (ContactItem)  view.Context;

				System.Console.WriteLine( "In ===" + url);

				url =url.Replace("http://www.portal.example/http://www.portal.example/", "http://www.portal.example/");

				// Only Google Maps UK links carrying "&dg=brw" are stopped here and opened
				// externally. Other map links reach the generic branch at the end.
				if (url.StartsWith("https://www.google.co.uk/maps") &&  url.Contains("&dg=brw")  ) 
				{
					view.StopLoading();
				
					var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
					con.StartActivity(intent);
					return true;
				}

				// The anchors rewritten in OnCreate arrive here. Both referral screens need
				// Vacancies.strGUID; without it, dialog 4 asks the user to log in.
				if (url=="http://www.portal.example/#candrefer")
				{
					view.StopLoading();

					if (!string.IsNullOrEmpty(Vacancies.strGUID))					
						con.StartActivity(typeof(RefCandidate));
					else
						con.ShowDialog(4);
					return true;
				}
				if (url=="http://www.portal.example/#listref")
				{
					view.StopLoading();
					
					if (!string.IsNullOrEmpty(Vacancies.strGUID))					
						con.StartActivity(typeof(ListReferrals));
					else
						con.ShowDialog(4);
					return true;
				}
				if (url.StartsWith("mailto:"))
				{
					// Removes the "mailto:" scheme and keeps everything after it as the recipient.
					var email =  url.Replace("mailto:", "");
					
					var messageSend = new Intent(Intent.ActionSend);
					messageSend.SetType("text/plain");
					messageSend.PutExtra(Intent.ExtraSubject, con.item != null ? con.item.Title : con.Caption);
					messageSend.PutExtra(Intent.ExtraEmail, new string[] { email });

					con.StartActivity(Intent.CreateChooser (messageSend, "Send Email"));

					return true;
				}
				// Any other URL is handed to an outside app. Every branch returns true, so the
				// WebView itself never navigates away from the loaded HTML.
				var intentx = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
				con.StartActivity(intentx);

				return true;
				
			}

		}


		private WebView webItem;
	
		private WebViewClientEx wb;

		/// <summary>
		/// Back steps through the WebView's history before it closes the activity.
		/// </summary>
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back && webItem.CanGoBack())
			{
				webItem.GoBack();
				
				return true;
			}
			
			return base.OnKeyDown(keyCode, e);
		}


		/// <summary>
		/// Rebuilds the same HTML as OnCreate from strText. The colour is written as hex ARGB
		/// without its first two digits: an opaque red 0xFFFF0000 becomes "ffff0000", then
		/// "FFFF0000", then "FF0000".
		/// </summary>
		private void Reload()
		{
					
			var strHead = "";
			var font = "";
			if (Vacancies.nAgency == 3151)
			{
				strHead = "<style>@font-face {font-family:Lato; src:url('file:///android_asset/Lato-Bold.ttf');   }</style>";				
				font = "face='Lato'";
			}

			webItem.LoadDataWithBaseURL("file:///android_asset", strHead + "<font " +font+ " color='#" +  Vacancies.TextColor.ToArgb().ToString("x").ToUpper().Substring(2) + "'>" +strText + "</font>", "text/html", "utf-8", "");
				

		}
		/// <summary>
		/// The order matters. The no-title request must come before SetContentView, and ContactID,
		/// SetDB and Caption must be set before base.OnCreate, which draws the title from Caption.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			
			if 	((int)Android.OS.Build.VERSION.SdkInt<11)
				RequestWindowFeature(WindowFeatures.NoTitle);			
			SetContentView(Resource.Layout.contactitem);		

			
		
			if (bundle != null)	
			{
				
				Vacancies.ContactID =bundle.GetInt("ContactID");

			}
			SetDB ();
			if (Vacancies.ContactID == -1)
			{
				strText = NSUserDefaults.StandardUserDefaults.StringForKey("Dynamic");
				Caption = NSUserDefaults.StandardUserDefaults.StringForKey("DynamicT");
			}
			else
			{
				item = Vici.CoolStorage.CSObject <datamap.Contact , int>.ReadSafe(Vacancies.ContactID);
				// Removes every underscore from the title, so "Our_Team" becomes "OurTeam".
				if (item.Title.IndexOf("_") == -1)
					Caption = item.Title;
				else
					Caption = item.Title.Replace("_", "");
			}
			base.OnCreate(bundle); 						


			var main = (ViewGroup)Window.DecorView;

			webItem = FindViewById<WebView>(Resource.Id.webView1);
			wb = new ContactItem.WebViewClientEx ();
			webItem.SetWebViewClient( wb);
			if (Vacancies.bWebImages)
				main.SetBackgroundDrawable(Vacancies.background);		
				else	main.SetBackgroundColor(Vacancies.WindowColor);

			if (item != null)
				strText =	item.Body.Replace("#candrefer", "http://www.portal.example/#candrefer").Replace("#listref", "http://www.portal.example/#listref"); 
			else strText =	strText.Replace("#candrefer", "http://www.portal.example/#candrefer").Replace("#listref", "http://www.portal.example/#listref");

		
		
			webItem.Settings.JavaScriptEnabled = true;

			var strHead = "";
			var font = "";
			if (Vacancies.nAgency == 3151)
			{
				strHead = "<style>@font-face {font-family:Lato; src:url('file:///android_asset/Lato-Bold.ttf');   }</style>";				
				font = "face='Lato'";
			}

			webItem.LoadDataWithBaseURL("file:///android_asset", strHead + "<font " +font+ " color='#" +  Vacancies.TextColor.ToArgb().ToString("x").ToUpper().Substring(2) + "'>" +strText + "</font>", "text/html", "utf-8", "");
				

		
			if (Vacancies.bWebImages)
			{
				if((int)Android.OS.Build.VERSION.SdkInt==15)
					webItem.SetBackgroundColor(Vacancies.WindowColor);
				else webItem.SetBackgroundColor(Color.Transparent);
			}

			// This if/else sets the final colour whatever the block above chose. The view is
			// transparent only when bWebImages is set and the API level is not 15; otherwise it
			// uses WindowColor.
			if (Vacancies.bWebImages && (int)Android.OS.Build.VERSION.SdkInt!=15)
				webItem.SetBackgroundColor(Color.Transparent);
			else webItem.SetBackgroundColor(Vacancies.WindowColor);

			// Runs on every create of this activity, including re-creation, so each run lowers the
			// saved count by one.
			if (Vacancies.currentCat != null)
			{
				Vacancies.currentCat.Jobs--;
				Vacancies.currentCat.Save();
			}
		}
		public string getCustomString(int id ){

			return GetString(id);
		
		
		}


		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus(  menu);
			return true;
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			
		
		}

		/// <summary>
		/// The item is passed to DoMenu with -1, then this screen closes in every case.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			
			var itemId=item.ItemId;
			Vacancies.DoMenu (this ,   itemId, -1);

			Finish ();

			return true;	

		}

		/// <summary>
		/// MESSAGE_DIALOG is created with a blank message, and OnPrepareDialog fills in the real
		/// text. Dialog 4 is the login prompt, and its Close button opens Social.
		/// </summary>
		protected override Dialog OnCreateDialog(int id)
		{
			if (id == MESSAGE_DIALOG)
			{
				var diag = new AlertDialog.Builder(this);
				diag.SetMessage("                                 ");
				diag.SetPositiveButton(Resource.String.ok, delegate { });
				return diag.Create();
			}
			if (id == 4)
			{
				var diag = new AlertDialog.Builder(this);
				diag.SetMessage( "Please register or login to refer a Colleague.");
				diag.SetNegativeButton(Vacancies.Find("Close",0), new System.EventHandler<DialogClickEventArgs>(

					(object a, DialogClickEventArgs b) =>
				{
					
					Intent intent = new Intent( this, typeof( Social));							
					this.StartActivity(  intent);
				
				
				}));
			
				return diag.Create();
			}
			return base.OnCreateDialog(id);
		}

		/// <summary>
		/// Runs each time a managed dialog is shown. It applies the text stored by showCustomDialog
		/// and keeps the dialog so dismissDialog can close it later.
		/// </summary>
		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
		{
			if (id == MESSAGE_DIALOG)
			{
				((AlertDialog)dialog).SetMessage(dialogMessage);

				currentDialog = dialog;
			}
			else
				base.OnPrepareDialog(id, dialog, args);
		}

	

	
		/// <summary>
		/// The text must be stored before ShowDialog, because OnPrepareDialog reads it during that
		/// call. An open dialog is closed first.
		/// </summary>
		protected void showCustomDialog(string text)
		{
			dismissDialog();
			dialogMessage = text;
			ShowDialog(MESSAGE_DIALOG);
		}

		

		protected void dismissDialog()
		{
			if (currentDialog != null && currentDialog.IsShowing)
				currentDialog.Dismiss();
		}
	}
}

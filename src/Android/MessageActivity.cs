/*
 * Shows the agency's pushed messages as a threaded list and sends user messages to the server.
 * InitializeRoot fetches the messages once at creation and lists each top-level message followed
 * by its replies. SendAndReport posts a message with its reference; when the server replies, it
 * offers to close the screen or ring the agency. OnCreate also clears the unread message count and
 * flag.
 */
using System;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZXing.Mobile;
using Vici.CoolStorage;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Provider;
using Android.Text;
using Android.Webkit;
using Dropins.Chooser.Android;
using MonoDroid.Dialog;
using Location = Android.Locations.Location;

namespace belreria
{
	[Activity (Label = "", WindowSoftInputMode = SoftInput.StateAlwaysVisible)]			
	public class MessageActivity : DialogActivity
	{
		protected override void OnResume()
		{
			base.OnResume ();
		}

		void showCustomDialog(string strMessage)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(this);
			builder.SetMessage(strMessage);
			builder.SetPositiveButton(Resource.String.ok, delegate {
			});
			builder.Show();
		}

		public void SendAndReport(string strRef, string strUserMessage)
		{
			if (string.IsNullOrEmpty(strUserMessage))
				return;
			
			// The reference and the message are joined with an HTML line break into the single
			// "Details" value that is uploaded.
			string strMess = strRef + "<br/>" + strUserMessage;

			string html = Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() 
				+ "&Request=messagecall&M=1&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId, "Details", strMess);

			// An empty server response ends the call silently, with no confirmation shown.
			if (string.IsNullOrEmpty(html))
				return;

			AlertDialog.Builder builder = new AlertDialog.Builder(this);
			builder.SetMessage("Thank You. Your notification has been sent.");
			builder.SetPositiveButton(Resource.String.ok, delegate {
				Finish();
			});
			builder.SetNegativeButton("Ring Us", delegate {

				// Ring Us uses the first office's telephone number; agency 3188 uses a fixed
				// number instead.
				string str = CSObject<datamap.Agency, int>.ReadSafe(Vacancies.nAgency).Offices[0].Telephone;

				if (Vacancies.nAgency == 3188)
					str = "01632960000";

				// Devices that can place calls dial straight away; other devices just show the
				// number in a dialog.
				if (Vacancies.IsPhone(this))
				{
					Intent callintent = new Intent(Intent.ActionCall);

					callintent.SetData(Android.Net.Uri.Parse("tel:" + str));

					this.StartActivity(callintent);
				}
				else
					showCustomDialog("Please Ring " + str);
			});

			builder.Show();
	
		}
		void InitializeRoot()
		{
			
			Root = new RootElement ("Messages");
	
			string html = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=messages&GUID=" + Vacancies.strGUID 
				+ "&Date=2015-12-14");

			Section main = new Section ("");

			if (!string.IsNullOrEmpty (html))
			{
				try
				{
					datamap.extramessage em = JsonConvert.DeserializeObject<datamap.extramessage>(html);

					// Replies are grouped by the ThreadID of the message they answer, so a
					// thread's key equals the ID of its top-level message.
					var threads = em.data.Where(p => p.PushedMessage.ThreadID != null)
						.GroupBy(p => p.PushedMessage.ThreadID,p => p.PushedMessage)
							.Select(g => new {
							ThreadID = g.Key,
							Replies = g.ToList()
							});

					foreach (var d in em.data) 
					{
						if (d.PushedMessage.ThreadID == null)
						{
							Element ee = new MessageElement(d.PushedMessage.Message.Replace("�","£"), d.ID, this,d.PushedMessage.ThreadID != null);
							main.Add (ee);

							try
							{
								// First throws when a message has no replies, and the empty catch
								// turns that into no replies added. Any parse error in the outer
								// try leaves the section empty.
								var st = threads.Where(p => p.ThreadID == d.ID).First();
							
								if (st != null)
								{
									foreach (var ad in st.Replies)
									{
										Element ee1 = new MessageElement(ad.Message.Replace("�","£"), ad.ThreadID.Value,this, ad.ThreadID != null);
										main.Add (ee1);
									}
								}
							}
							catch {}
						}
					}
				}
				catch {}
			}
			Root.Add (main);
		}

		protected override void OnCreate (Bundle bundle)
		{	
			InitializeRoot();

			NSUserDefaults.StandardUserDefaults.SetInt(0, "NMessage");
			NSUserDefaults.StandardUserDefaults.SetBool(false, "Message");

			base.OnCreate (bundle);

			// The FMessage flag makes the welcome dialog appear only on the first visit.
			if (!NSUserDefaults.StandardUserDefaults.BoolForKey("FMessage"))
			{
				NSUserDefaults.StandardUserDefaults.SetBool(true, "FMessage");
				showCustomDialog("Welcome to your messages – simply press a message to reply or delete");
			}
		}
	}
}

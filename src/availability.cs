/*
 * Lets the user mark dates on a month calendar as available and send them to the server at
 * Vacancies.strAPI. Tapping a date toggles a Time entry in Vacancies.m_Hours, and the calendar's
 * marking callback reads the same list. Send posts Vacancies.m_Hoursx as JSON on a pool thread. On
 * success it copies that data into Vacancies.m_Hoursy through Duplicate, and Reset later copies
 * this snapshot back. Messages go through showCustomDialog, which stores the text that
 * OnPrepareDialog writes into the reused managed dialog.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Graphics;
using Newtonsoft.Json;
using System.Net;
using System.Threading;
using Android.Media;
namespace belreria
{
	[Activity (Label = "")]
	public class availability : ActivityA
	{		
		/// <summary>
		/// Holds the last dialog shown, so showCustomDialog can close it before showing another.
		/// </summary>
		protected Dialog currentDialog;
		/// <summary>
		/// Set by showCustomDialog before ShowDialog, so that OnPrepareDialog can read it.
		/// </summary>
		String dialogMessage;
		/// <summary>
		/// Id of the plain message dialog. Id 3 is the sign-in prompt.
		/// </summary>
		protected const int MESSAGE_DIALOG = 2;
		ViewGroup view;
		bool useEgyptianWeekend;
		

		public override bool OnCreateOptionsMenu(IMenu menu)
		{ 
			Vacancies.Menus (menu);	
			return true;
		}
		
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;
			Vacancies.DoMenu (this, id, 11);
			Finish ();
			return true;
		}

		/// <summary>
		/// Copies only slot 0 of x into a new three-slot array, building a new Time from each
		/// entry's OverTime and date. Slots 1 and 2 of the result stay null. For example, a slot 0
		/// with two entries gives y[0] with two new Time objects.
		/// </summary>
		public List<Time>[] Duplicate(List<Time>[] x)
		{
			List<Time>[] y = new List<Time>[3];
			y [0] = new List<Time> ();
			for (int n = 0; n < x [0].Count; n++) {
				y [0].Add (new Time (x [0] [n].OverTime, x [0] [n].date));
			}
			return y;
		}
		protected override void OnCreate (Bundle bundle)
		{	
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
			{
					RequestWindowFeature(WindowFeatures.NoTitle);
			}	
			Caption="My Availability";
			int p=Vacancies.m_Hours.Count;
			// The snapshot used by Reset is taken from the current m_Hoursx only when none exists
			// yet.
			if (Vacancies.m_Hoursy == null) {
				Vacancies.m_Hoursy = Duplicate (Vacancies.m_Hoursx);
			}
			SetContentView(Resource.Layout.calendar);
			base.OnCreate(bundle);
			view = (ViewGroup)Window.PeekDecorView();
			Button btnSend = (Button)FindViewById(Resource.Id.btnSend);	
			if (Vacancies.bImages) {
				view.SetBackgroundDrawable (Vacancies.background);    
			}else{
				view.SetBackgroundColor (Vacancies.WindowColor);							
			}
    	        var calendarView = FindViewById<CalendarMonthView>(Resource.Id.calendar_month_view);
                calendarView.SetDate(DateTime.Now,true);
                calendarView.OnDateSelect = date =>
                {
					// The match compares calendar days only, so the time of day in either value is
					// ignored.
					Time time=Vacancies.m_Hours.Find(
					delegate(Time x)
					{
						return (x.date.Date == date.Date);
					});
					// A missing day is added and an existing one removed, so each tap toggles the
					// day. Either way the change counts as unsent and Send is enabled.
					if (time==null)
					{	
						time=new Time("1",date);
						Vacancies.Add(time);
						Vacancies.bSend=true;
					 btnSend.Enabled=true;
                    }
					else 
					{	
						Vacancies.Remove(time);
						Vacancies.bSend=true;
					 btnSend.Enabled=true;
                    }
	                System.Console.WriteLine("Date: {0}", date.ToShortDateString());
                };
                calendarView.OnMonthChanged = date =>
                {
	                System.Console.WriteLine("Month changed! New date: {0}", date.ToShortDateString());
                };
                calendarView.IsDateAvailable = arg =>
                {
	                // Only today and later days can be picked.
	                if (arg.Date >= DateTime.Today.Date)
	                    return true;
	                
	                return false;
                };
                calendarView.IsDateExpense = (date) =>
                {
					return false;
                };
                calendarView.IsDateMarked = (date) =>
                {
         			// A day shows as marked exactly when m_Hours has an entry on that calendar
         			// day.
         			Time time=Vacancies.m_Hours.Find(
					delegate(Time x)
					{
						return (x.date.Date == date.Date);
					});
					if (time==null)
					{
						return false;						
					}
					else
					{
						return true;
                    }
                };		
			btnSend.SetTextColor(Vacancies.TextColor);								 		
   	 		helper.ButtonColor(btnSend);					
			btnSend.Click += delegate
			{
					// Users who are not signed in get dialog 3, whose OK opens Social.
					// bFromAvailable is set before that dialog appears.
					if (Vacancies.signedin==false)
					{
						Vacancies.bFromAvailable=true;
						showCustomDialog ("Please sign in to send your availability.", 3);							
					}		
					else 
    		       {
                    // Only m_Hoursx is serialized. It is sent with the filters from
                    // Vacancies.SendFilters as the form fields Data and Filters.
                    var json = JsonConvert.SerializeObject(Vacancies.m_Hoursx);
                    var url = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=available&GUID=" + Vacancies.strGUID;
                    WebClient wb = new WebClient();
                    var data = new System.Collections.Specialized.NameValueCollection();
                    data.Add("Data", json);
                    data.Add("Filters", Vacancies.SendFilters());
                    // The upload runs off the UI thread. Any exception leaves responseInString
                    // empty, which is then reported as a failed send.
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        string responseInString = "";
                        try
                        {
                            var response = wb.UploadValues(url, "POST", data);
                            responseInString = new UTF8Encoding().GetString(response);
                        }
                        catch (Exception)
                        {
                        }
                        // Dialogs and button state must change on the UI thread.
                        RunOnUiThread(() =>
                        {
                            if (String.IsNullOrEmpty(responseInString))
                            {
                                showCustomDialog ("Your availability has not been sent. Please try again.", MESSAGE_DIALOG);
                                return;
                            }
						Vacancies.bSend=false;
						btnSend.Enabled=false;
						// After a successful send, the sent data becomes the new Reset snapshot.
						Vacancies.m_Hoursy = Duplicate(Vacancies.m_Hoursx);
						showCustomDialog ("Your availability has been sent.", MESSAGE_DIALOG);							
                        });
                    });
					}		
				};
			Button btnClear = (Button) FindViewById(Resource.Id.btnClear);	
			btnClear.SetTextColor(Vacancies.TextColor);								 					
   	 		helper.ButtonColor(btnClear);					
			btnClear.Click += delegate
			{
				// Clear replaces m_Hours with an empty list and redraws, marking the change as
				// unsent.
				Vacancies.m_Hours=new List<Time>();
					calendarView.Redraw();
					Vacancies.bSend=true;
					btnSend.Enabled=true;
				
			};
			Button btnReset = (Button) FindViewById(Resource.Id.btnReset);	
			btnReset.SetTextColor(Vacancies.TextColor);								 					
   	 		helper.ButtonColor(btnReset);					
			btnReset.Click += delegate
			{
				// Reset restores the snapshot into m_Hoursx, calls Vacancies.Update and redraws.
				// bSend becomes false, but the Send button's enabled state is left as it was.
				Vacancies.m_Hoursx=Duplicate(Vacancies.m_Hoursy);
				Vacancies.Update ();
				calendarView.Redraw();
				Vacancies.bSend=false;
				
			};
		}
		
		protected override Dialog OnCreateDialog(int id)
		{
			// Managed dialogs are built once per id and then reused. A message is set here so that
			// the AlertDialog has a message view, which OnPrepareDialog fills with the real text
			// each time the dialog is shown.
			switch(id)
			{
		     case MESSAGE_DIALOG:
		        var builder = new AlertDialog.Builder(this);
                 builder.SetMessage("                                 ");
		        builder
		         .SetPositiveButton(Resource.String.ok, (a, b) => 
		         {});			        
		        return builder.Create();						

			case 3:
		        var builder2 = new AlertDialog.Builder(this);
                builder2.SetMessage("                                 ");
		        builder2.SetPositiveButton(Resource.String.ok, (a, b) => 
		         {
					var intent = new Intent(this,typeof(Social));
					intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop  );
					StartActivity(intent);		         	
		         });			        
		        return builder2.Create();						
		     default:
		      return base.OnCreateDialog(id);

			}
		}

	    /// <summary>
	    /// Runs before every showing, including the first, so the dialog always displays the latest
	    /// dialogMessage.
	    /// </summary>
	    protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
	    {
			((AlertDialog)dialog).SetMessage (dialogMessage);
			currentDialog=dialog;
	    }
	    
	    /// <summary>
	    /// Closes any open dialog first, then stores the text. ShowDialog then calls
	    /// OnCreateDialog, the first time only, followed by OnPrepareDialog.
	    /// </summary>
	    protected void showCustomDialog(String text, int id = MESSAGE_DIALOG) 
	    { 
			dismissDialog();
			dialogMessage=text;
			ShowDialog(id);
	    }

	    protected void dismissDialog() 
	    {
	        if (currentDialog != null) 
	        {
	            if (currentDialog.IsShowing)
	            {
	                currentDialog.Dismiss(); 
	            }
	        }
	    }


	}
}

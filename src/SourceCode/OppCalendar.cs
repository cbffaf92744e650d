/*
 * Lets the user pick dates from today onwards for the opportunity in Vacancies.opp, add an
 * optional question, and post both to the messagecall API. The picked dates live in days, which
 * the calendar both fills (OnDateSelect toggles a day) and reads (IsDateMarked highlights it);
 * Clear empties the list. Submit builds the message, posts it and shows one of two dialogs.
 * MESSAGE_DIALOG reuses one AlertDialog whose text comes from dialogMessage; SENT_DIALOG thanks
 * the user and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using datamap;

namespace belreria
{
	// an opportunity (Vacancies.opp, tapped in OpportunityActivity): pick the dates you're interested in,
	// add any questions for our team and submit; it goes to the team as a message (messagecall)
	[Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
	public class OppCalendar : ActivityA
	{
		protected Dialog currentDialog;
		private string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		protected const int SENT_DIALOG = 3;
		/// <summary>
		/// Holds dates only, with no time part: every add, remove and check goes through .Date, so
		/// taps at different times on the same day match.
		/// </summary>
		List<DateTime> days = new List<DateTime>();

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			Vacancies.DoMenu(this, item.ItemId, -1);
			// The screen closes after any menu choice.
			Finish();
			return true;
		}

		// the subject's first line ('*' between its parts, as OpportunityElement shows it), the rest and the place
		static string[] Heading(Oppts o)
		{
			// Example: SubJect 'Care*North<br/>Nights<br/>Weekends' gives 'Care*North' and
			// 'Nights\r\nWeekends', where the 5 skips the '<br/>' tag; Location 'Site A\rSite B'
			// becomes 'Site A, Site B'.
			string s = o.SubJect ?? "";
			int n = s.IndexOf("<br/>");
			string strHead = n == -1 ? s : s.Substring(0, n);
			string strMore = n == -1 ? "" : s.Substring(n + 5).Replace("<br/>", "\r\n");
			return new string[] { strHead, strMore, (o.Location ?? "").Replace("\r", ", ") };
		}

		void Submit(string strQuestion)
		{
			if (days.Count == 0)
			{
				showCustomDialog("Please select the dates you're interested in.");
				return;
			}
			// Sorted so the dates read in calendar order, whatever order they were tapped in.
			string strDates = string.Join(", ", days.OrderBy(d => d).Select(d => d.ToString("ddd dd MMM yyyy")));
			// Only the subject's first line goes in, with '*' shown as ' - ', e.g. 'Opportunity
			// 12: Care - North<br/>Dates: ...'.
			string strS = "Opportunity " + Vacancies.opp.ID.ToString() + ": " + Heading(Vacancies.opp)[0].Replace("*", " - ") + "<br/>Dates: " + strDates;
			if (!string.IsNullOrEmpty(strQuestion.Trim()))
				strS += "<br/>" + strQuestion.Trim().Replace("\n", "<br/>");
			string strOut = Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency + "&Request=messagecall&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId, "Details", strS, false);
			// A reply that fails to parse leaves res null, which gives the generic retry message.
			statusresult1 res = null;
			try
			{
				res = JsonConvert.DeserializeObject<statusresult1>(strOut);
			}
			catch { }
			if (res == null)
				showCustomDialog("Your request could not be sent. Please try again.");
			else if (res.errorCode != 0)
				showCustomDialog(res.errorMessage);
			else
				ShowDialog(SENT_DIALOG);
		}

		protected override void OnCreate(Bundle bundle)
		{
			SetContentView(Resource.Layout.OppCalendar);
			Caption = Vacancies.Find("Opportunities", 0);
			base.OnCreate(bundle);
			// With no opportunity there is nothing to show or send, so the screen closes before
			// anything reads Vacancies.opp.
			if (Vacancies.opp == null)
			{
				Finish();
				return;
			}
			ViewGroup view = (ViewGroup)Window.PeekDecorView();
			if (Vacancies.bImages)
				view.SetBackgroundDrawable(Vacancies.background);
			else
				view.SetBackgroundColor(Vacancies.WindowColor);
			FindViewById<View>(Resource.Id.top_bit).SetBackgroundColor(Vacancies.TintColor);

			string[] h = Heading(Vacancies.opp);
			TextView txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
			txtTitle.Text = h[0].Replace("*", "\r\n") + "\r\n" + h[1] + "\r\n" + h[2];
			txtTitle.SetTextColor(Vacancies.TextColor);
			EditText txtQuestion = FindViewById<EditText>(Resource.Id.textmessage);

			var calendarView = FindViewById<CalendarMonthView>(Resource.Id.calendar_month_view);
			calendarView.SetDate(DateTime.Now, true);
			calendarView.OnDateSelect = date =>
			{
				if (days.Contains(date.Date))
					days.Remove(date.Date);
				else
					days.Add(date.Date);
			};
			calendarView.OnMonthChanged = date =>
			{
				Console.WriteLine("Month changed! New date: {0}", date.ToShortDateString());
			};
			// Past days can't be picked; today and later days can.
			calendarView.IsDateAvailable = date => date.Date >= DateTime.Today;
			calendarView.IsDateMarked = date => days.Contains(date.Date);
			calendarView.IsDateExpense = date => false;

			Button btnSubmit = FindViewById<Button>(Resource.Id.btnSend);
			btnSubmit.Click += delegate
			{
				Submit(txtQuestion.Text ?? "");
			};
			Button btnClear = FindViewById<Button>(Resource.Id.btnClear);
			btnClear.Click += delegate
			{
				days.Clear();
				// Redraw repaints the month so the days that were cleared lose their highlight.
				calendarView.Redraw();
			};
			foreach (Button b in new Button[] { btnSubmit, btnClear })
			{
				b.SetTextSize(Android.Util.ComplexUnitType.Pt, 6);
				helper.ButtonColor(b);
			}
		}

		protected override Dialog OnCreateDialog(int id)
		{
			var builder = new AlertDialog.Builder(this);
			switch (id)
			{
				case MESSAGE_DIALOG:
					// Placeholder text only; OnPrepareDialog sets the real message every time the
					// dialog is shown.
					builder.SetMessage("                                 ");
					builder.SetPositiveButton(Resource.String.OK, (a, b) => { });
					return builder.Create();
				case SENT_DIALOG:
					builder.SetMessage("Thank You. Your dates have been sent to our team, who will be in touch as soon as possible.");
					builder.SetPositiveButton(Resource.String.OK, (a, b) =>
					{
						Finish();
					});
					return builder.Create();
			}
			return base.OnCreateDialog(id);
		}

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

		protected void showCustomDialog(string text)
		{
			if (currentDialog != null && currentDialog.IsShowing)
				currentDialog.Dismiss();
			// Set before ShowDialog because OnPrepareDialog reads it; dismissing first lets a new
			// message replace one still on screen.
			dialogMessage = text;
			ShowDialog(MESSAGE_DIALOG);
		}
	}
}

using System;
using System.Linq;
using Xunit;

namespace belreria.Tests
{
	// My availability (availability), the diary (NewAvailability, AvailTime, BookingsList) and the shifts, from the home screen.
	// Days are picked from B on: today, or the 1st of next month near a month's end (then "Nav" turns the calendar on).
	public class AvailabilityTests
	{
		/// <summary>
		/// A user ID, not the e-mail. AddBooking takes this, and FindUser takes the address.
		/// </summary>
		const string Sam = "0b8f8a52-3c1e-4c55-9d57-2f7a1c9e0001";
		/// <summary>
		/// Worked example: on the 10th, B is today. On the 27th of March, B is 1 April.
		/// B.AddDays(k) for k up to 4 therefore stays in B's month (24 + 4 = 28).
		/// </summary>
		static readonly DateTime B = DateTime.Today.Day <= 24 ? DateTime.Today : DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(1);

		static string Nav(string cal)
		{
			// Worked example: in April (30 days) this is "item … 31", which moves the calendar to
			// May. "screen" only reads the screen and changes nothing.
			return B.Month == DateTime.Today.Month ? "screen" : "item " + cal + " " + (DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month) + 1);
		}

		static string Day(string cal, int k)
		{
			// The calendar's item number is the day of the month, so the day must lie in the month
			// shown.
			return "item " + cal + " " + B.AddDays(k).Day;
		}

		static AppRun SignedIn(Action<AppRun> setup = null)
		{
			var run = AppRun.Home(setup);
			run.Run("start Profile", "type email sam.taylor@example.com", "type password letmein", "tap signInButton");
			run.Until("Sign Out");
			run.Run("back");
			return run;
		}

		static string Diary(AppRun run)
		{
			// Each server event as DayState@start, for example "Booked@" + a start time in "s"
			// format. The pieces are joined with "|".
			return string.Join("|", run.Server.State.FindUser("sam.taylor@example.com").Events.Select(e => e["DayState"] + "@" + e["StartDateTime"]));
		}

		static string[] Marked()
		{
			// Days picked in the app, in "s" format, to compare with B.AddDays(k).ToString("s").
			return Vacancies.m_Hours.Select(t => t.date.ToString("s")).ToArray();
		}

		// the days picked go to the agency as the available request's Data; with the agency out of reach, Send says so and the app stays
		[Fact]
		public void AvailabilitySendsTheDaysPicked()
		{
			using (var run = SignedIn())
			{
				string api = Vacancies.strAPI;
				// Nothing answers at this address. strAPI is static and is restored before the
				// retry.
				Vacancies.strAPI = "http://127.0.0.1:9/api.aspx?AgencyID=";
				run.Run("start availability", Nav("calendar_month_view"), Day("calendar_month_view", 1), Day("calendar_month_view", 3), "tap btnSend");
				run.Until("Your availability has not been sent.");
				Vacancies.strAPI = api;
				run.Run("dialog OK", "tap btnSend");
				run.Until("Your availability has been sent.");
				string data = run.Server.State.FindUser("sam.taylor@example.com").Notes.Single(n => n.Kind == "available").Fields["Data"];
				Assert.Contains(B.AddDays(1).ToString("s"), data);
				Assert.Contains(B.AddDays(3).ToString("s"), data);
			}
		}

		// Reset goes back to the last sent, also after the home screen discarded unsent days (its dialog 4)
		[Fact]
		public void ResetGoesBackToTheLastSent()
		{
			using (var run = SignedIn())
			{
				string cal = "calendar_month_view";
				run.Run("start availability", Nav(cal), Day(cal, 1), "tap btnSend");
				run.Until("Your availability has been sent.");
				// Day 2 is picked after the send and not sent, so Reset keeps only day 1.
				run.Run("dialog OK", Day(cal, 2), "tap btnReset");
				Assert.Equal(new[] { B.AddDays(1).ToString("s") }, Marked());
				run.Run(Day(cal, 2), "back");
				Assert.Contains("Unsent Changed will be lost", run.Phone.Screen());
				// After the unsent days were discarded and the screen reopened, Reset still goes
				// back to day 1, not to an empty list.
				run.Run("dialog Yes", "start availability", Nav(cal), Day(cal, 3), "tap btnReset");
				Assert.Equal(new[] { B.AddDays(1).ToString("s") }, Marked());
			}
		}

		// past days take no availability: the calendar ignores them, and the diary shows a past booking but marks nothing
		[Fact]
		public void PastDaysCannotBePicked()
		{
			using (var run = SignedIn())
			{
				// The 1st of last month. Calendar item 0 moves back a month, then item 1 taps that
				// 1st.
				DateTime past = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1);
				run.Run("start availability", "item calendar_month_view 0", "item calendar_month_view 1");
				Assert.Empty(Vacancies.m_Hours);
				// The booking is added after the calendar and before the diary tile fetches, so
				// the diary shows it.
				run.Server.State.AddBooking(Sam, past.AddHours(9), past.AddHours(17), "Cleaner - Headrow");
				run.Run("back", "tap btnMain1");
				run.Until("My Diary");
				run.Run("item calendarView2 0", "item calendarView2 1");
				Assert.Contains("Cleaner - Headrow", run.Phone.Screen());
				run.Run("tap btnUnavailable");
				Assert.Contains("You can only set your availability from today on.", run.Phone.Screen());
				// No "NOT - " state is added, so a past day never takes unavailability.
				Assert.DoesNotContain("NOT - ", string.Join("", Vacancies.bookings.Events.Select(e => e.DayState)));
			}
		}

		// not signed in: Send asks to sign in and opens Social; so does the diary's tile
		[Fact]
		public void NotSignedInGoesToSocial()
		{
			using (var run = AppRun.Home())
			{
				run.Run("start availability", Nav("calendar_month_view"), Day("calendar_month_view", 1), "tap btnSend");
				Assert.Contains("Please sign in to send your availability.", run.Phone.Screen());
				run.Run("dialog OK");
				Assert.Contains("== Social", run.Phone.Screen());
				// Two backs reach the home prompt about unsent days. Yes discards them before the
				// diary tile.
				run.Run("back", "back", "dialog Yes", "tap btnMain1");
				run.Until("== Social");
			}
		}

		// the home tile fetches the diary; a booking shows on its day and in the list (24-hour times); a shift picked in
		// AvailTime is synced to the bookings service
		[Fact]
		public void DiaryShowsBookingsAndSyncsShifts()
		{
			using (var run = SignedIn())
			{
				// A 14:00 to 22:00 booking on B + 1. The list must show 22:00, not a 12-hour time.
				run.Server.State.AddBooking(Sam, B.AddDays(1).AddHours(14), B.AddDays(1).AddHours(22), "Night Porter");
				run.Run("tap btnMain1");
				run.Until("My Diary");
				run.Run(Nav("calendarView2"), Day("calendarView2", 1));
				Assert.Contains("14:00 - 22:00", run.Phone.Screen());
				run.Run("tap btnList");
				Assert.Contains("[txt6] TextView \"22:00\"", run.Phone.Screen());
				run.Run("back", Day("calendarView2", 2), "tap btnNewshift", "item android:list 2", "dialog 0", "item android:list 3", "tap btnSend");
				run.Until(() => run.Phone.Log.Contains("toast: Your diary has been sent."));
				Assert.Contains("AM - Available@" + B.AddDays(2).AddHours(8).ToString("s"), Diary(run));
				Assert.Contains("Booked@" + B.AddDays(1).AddHours(14).ToString("s"), Diary(run));
			}
		}

		// while the bookings service is slow to answer, the phone still takes the user's taps: the diary tile of layout 3
		// (the shipped 3500) and of 3101's layout 1
		[Fact]
		public void DiaryTileLeavesTheScreenFree()
		{
			// Each pair is agency and layout, set as overrides before the app starts.
			foreach (string[] v in new[] { new[] { "3500", "3" }, new[] { "3101", "1" } })
				using (var run = SignedIn(r => { r.Phone.Overrides["nAgency"] = v[0]; r.Phone.Overrides["nLayout"] = v[1]; }))
				{
					// The lock on the server state keeps the diary fetch from finishing, so the
					// tap must return within this 5-second limit.
					run.Phone.CommandTimeoutSeconds = 5;
					lock (run.Server.State)
						Assert.DoesNotContain("busy", run.Run("tap btnMain1"));
					run.Until("My Diary");
				}
		}

		// unsent diary changes: home's dialog 6 syncs them (the agency's booking made meanwhile stays), or discards them
		[Fact]
		public void UnsentDiarySyncsOrDiscardsFromHome()
		{
			using (var run = SignedIn())
			{
				run.Run("tap btnMain1");
				run.Until("My Diary");
				run.Run(Nav("calendarView2"), Day("calendarView2", 3), "tap btnUnavailable", "back");
				// This booking is made on the same day as the unsent change. After the sync both
				// must be there.
				run.Server.State.AddBooking(Sam, B.AddDays(3).AddHours(9), B.AddDays(3).AddHours(17), "Picker");
				Assert.Contains("Your changes have not been synced?", run.Phone.Screen());
				run.Run("dialog Try Again");
				Assert.Contains("NOT - Unavailable@" + B.AddDays(3).ToString("s"), Diary(run));
				Assert.Contains("Booked@" + B.AddDays(3).AddHours(9).ToString("s"), Diary(run));
				Assert.True(Vacancies.Synced);
				run.Run("tap btnMain1");
				run.Until("My Diary");
				run.Run(Nav("calendarView2"), Day("calendarView2", 4), "tap btnUnavailable", "back", "dialog Discard");
				Assert.True(Vacancies.Synced);
				// Discard drops the unsent day-4 change from the phone's bookings.
				Assert.DoesNotContain(Vacancies.bookings.Events, e => e.StartDateTime.Date == B.AddDays(4));
			}
		}

		// ShiftCalendar's Add Shift opens ShiftView
		[Fact]
		public void ShiftCalendarOpensShiftView()
		{
			using (var run = AppRun.Home())
			{
				run.Run("start ShiftCalendar", "tap buttonshift");
				string s = run.Phone.Screen();
				Assert.Contains("Edit Shift", s);
				Assert.Contains("Start Time", s);
				Assert.Contains("None >", s);
			}
		}
	}
}

using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace belreria.Tests
{
	public class MessageTests
	{
		const string Welcome = "Welcome to Belreria Recruitment! Reply to this message any time and a consultant will answer.";
		const string Documents = "Please add your right to work documents in My Documents before your first shift.";

		// the seed user signed in through the Profile screen, back on the home screen
		static AppRun SignedIn()
		{
			var run = AppRun.Home();
			run.Run("start Profile", "type email sam.taylor@example.com", "type password letmein", "tap signInButton");
			run.Until("signOutButton");
			run.Run("menu Home");
			return run;
		}

		static AgencyServer.User Sam(AppRun run) => run.Server.State.FindUser("sam.taylor@example.com");

		/// <summary>
		/// The quotes match a row's whole text, so a row whose text only contains this one is not
		/// found.
		/// </summary>
		static int Row(string screen, string text) => screen.IndexOf("\"" + text + "\"");

		// agency 3050's messages tile: a reply goes to the server in the message's thread and shows under it; a delete removes the message there
		[Fact]
		public void MessagesAreRepliedToAndDeleted()
		{
			using (var run = SignedIn())
			{
				// Set after sign-in and before the tap, so btnMain1 acts as agency 3050's messages
				// tile.
				Vacancies.nAgency = 3050;
				// The first "dialog Reply" opens the answer box on the welcome message; the second
				// one sends what was typed.
				run.Run("tap btnMain1", "dialog OK", "tap " + Welcome, "dialog Reply", "type EditText Can I work weekends?", "dialog Reply");
				var reply = Sam(run).Messages.Single(m => m.FromCandidate);
				Assert.Equal("Can I work weekends?", reply.Text);
				// A reply carries the ID of the message it answers as its ThreadID.
				Assert.Equal(Sam(run).Messages.Single(m => m.Text == Welcome).ID, reply.ThreadID);
				// The tile is opened again so the list is read afresh and shows the reply.
				string s = run.Run("dialog OK", "tap btnMain1", "screen");
				Assert.True(Row(s, Welcome) < Row(s, "Can I work weekends?"), s);
				// Delete is answered twice: once in the message's dialog and once in the
				// confirmation.
				s = run.Run("tap " + Documents, "dialog Delete", "dialog Delete", "screen");
				Assert.DoesNotContain(Documents, s);
				// The server is checked as well as the screen, since the delete must reach the
				// agency.
				Assert.DoesNotContain(Sam(run).Messages, m => m.Text == Documents);
			}
		}

		// replies sit right under their own thread, can't be tapped, and go with their thread when it is deleted
		[Fact]
		public void RepliesAreGroupedUnderTheirThread()
		{
			using (var run = SignedIn())
			{
				var S = run.Server.State;
				// The replies go straight into the server state before the screen opens, so the
				// first load already holds them.
				S.SendMessage(Sam(run).GUID, "Welcome reply", Sam(run).Messages.Single(m => m.Text == Welcome).ID);
				S.SendMessage(Sam(run).GUID, "Documents reply", Sam(run).Messages.Single(m => m.Text == Documents).ID);
				string s = run.Run("start MessageActivity", "dialog OK", "screen");
				// Documents, then its reply, then Welcome, then its reply: each reply sits right
				// under its own thread, never gathered at the end.
				Assert.True(Row(s, Documents) < Row(s, "Documents reply") && Row(s, "Documents reply") < Row(s, Welcome) && Row(s, Welcome) < Row(s, "Welcome reply"), s);
				// A reply row opens no dialog, so the screen shows no "-- dialog" section.
				Assert.DoesNotContain("-- dialog", run.Run("tap Welcome reply", "screen"));
				s = run.Run("tap " + Documents, "dialog Delete", "dialog Delete", "screen");
				Assert.DoesNotContain("Documents reply", s);
				// Only the deleted thread's reply goes; the other thread's reply stays.
				Assert.Contains("Welcome reply", s);
			}
		}

		// agency 3008's call-back tile: a reason and a message are needed; then the request reaches the agency
		[Fact]
		public void CallBackRequestIsSent()
		{
			using (var run = SignedIn())
			{
				Vacancies.nAgency = 3008;
				// The send item with no reason chosen stops at the reason check.
				Assert.Contains("Select a reason", run.Run("tap btnMain5", "item android:list 2"));
				// A reason is picked (the second choice) but no message is typed, so the next
				// check stops it.
				Assert.Contains("Please enter a message.", run.Run("dialog Close", "item android:list 0", "dialog 1", "item android:list 2"));
				Assert.Empty(Sam(run).Notes);
				run.Run("dialog Close", "type dialog_ValueField Please ring me", "item android:list 2");
				run.Until("request has been sent");
				// Details is the reason's label, then "<br/>", then the typed message.
				Assert.Equal("Hours/Shift<br/>Please ring me", Sam(run).Notes.Single(n => n.Kind == "callback").Fields["Details"]);
			}
		}

		// layout 11's opportunities tile: the bookings service's opportunities; dates picked on one go to the agency; a delete removes it there
		[Fact]
		public void OpportunitiesAreListedBookedAndDeleted()
		{
			using (var run = SignedIn())
			{
				Vacancies.nLayout = 11;
				string s = run.Run("start MainActivity", "tap btnMain0", "screen");
				Assert.Contains("Warehouse Shifts / Northgate Distribution / LS10 1RS", s);
				Assert.Contains("Care Shifts / Roundhay Care Home / LS8 2ET", s);
				Assert.Contains("Please select the dates", run.Run("tap ImageButton[2]", "tap btnSend"));
				// The month view's row count less one is its last row, e.g. 6 rows gives 5.
				int next = int.Parse(Regex.Match(run.Run("dialog OK", "screen"), @"CalendarMonthView \((\d+) rows").Groups[1].Value) - 1;
				run.Run("item calendar_month_view " + next, "item calendar_month_view 5", "type textmessage Is there parking?", "tap btnSend", "dialog OK");
				// The second opportunity listed is the care one, booked above through
				// ImageButton[2].
				int care = Sam(run).Opportunities[1].ID;
				Assert.Matches("^Opportunity " + care + ": Care Shifts - Roundhay Care Home<br/>Dates: ... 05 ... \\d{4}<br/>Is there parking\\?$",
					Sam(run).Notes.Single().Fields["Details"]);
				// ImageButton[1] deletes the warehouse row; its own dialog answers "Ok", not "OK".
				run.Run("tap ImageButton[1]", "dialog Ok");
				// The delete goes to the server first, so the row leaves the list only after a
				// reload.
				run.Until(() => !run.Phone.Screen().Contains("Warehouse"));
				s = run.Phone.Screen();
				Assert.DoesNotContain("Warehouse", s);
				Assert.Equal(care, Sam(run).Opportunities.Single().ID);
			}
		}

		// the start registers the push token (kept as lasttoken); a push shows a notification that opens home with the message; unregistering drops the token
		[Fact]
		public void PushRegistersAndShowsTheMessage()
		{
			using (var run = AppRun.Home())
			{
				// The token is kept in the preferences file named after the package; "" when the
				// key is absent.
				string token = run.Phone.Application.GetSharedPreferences(run.Phone.Application.PackageName, Android.Content.FileCreationMode.Private).GetString("lasttoken", "");
				Assert.Contains(token, run.Server.State.PushTokens);
				run.Run("push alert=\"Your timesheet is approved\"");
				run.Until(() => run.Phone.Notifications.Count == 1);
				run.Run("notification 0");
				run.Until("Your timesheet is approved");
				Assert.Contains("buttons: [OK]", run.Run("screen"));
				// The unregister broadcast is what makes the app drop its token from the server.
				run.Run("broadcast com.google.android.c2dm.intent.REGISTRATION unregistered=belreria");
				run.Until(() => run.Server.State.PushTokens.Count == 0);
			}
		}

		// a push message without an alert still shows its notification
		[Fact]
		public void PushWithoutAnAlertShowsANotification()
		{
			using (var run = AppRun.Home())
			{
				run.Run("push message=\"Shift tomorrow\"");
				run.Until(() => run.Phone.Notifications.Count == 1);
			}
		}

		// a push message with a link: the home screen asks, and Yes opens just the link
		[Fact]
		public void PushMessageWithALinkOpensIt()
		{
			using (var run = AppRun.Home())
			{
				run.Run("push alert=\"New shifts: see https://agency.example/shifts today\"");
				run.Until(() => run.Phone.Notifications.Count == 1);
				run.Run("notification 0");
				run.Until("buttons: [Yes] | [No]");
				// The "\n" checks that the opened URL ends at "/shifts", without the words that
				// follow it in the alert.
				Assert.Contains("intent: android.intent.action.VIEW https://agency.example/shifts\n", run.Run("dialog Yes"));
			}
		}

		// the phone's start-up broadcast starts the app at its splash screen
		[Fact]
		public void BootStartsTheSplashScreen()
		{
			using (var run = AppRun.Home())
			{
				// "back" leaves the home screen first, so only the broadcast can bring the splash
				// screen up.
				Assert.Contains("SplashActivity", run.Run("back", "broadcast android.intent.action.BOOT_COMPLETED", "screen"));
				run.Until("MainActivity");
			}
		}
	}
}

using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AgencyServer;
using Vici.CoolStorage;
using Xunit;

namespace belreria.Tests
{
	public class StartTests
	{
		// the splash screen shows, its timer opens the home screen, and with no server the first-run download fails and closes the app
		[Fact]
		public void WithoutServerTheFirstRunClosesTheApp()
		{
			using (var run = new AppRun(server: false))
			{
				Assert.Contains("SplashActivity", run.Phone.Screen());
				run.Until(() => run.Phone.Closed);
				Assert.Contains("app closed", string.Join("\n", run.Phone.Log));
				// The failed download leaves no pol.db3 behind.
				Assert.False(File.Exists(run.Db));
			}
		}

		// with no network on the first start, dialog 2 says so and its OK closes the app
		[Fact]
		public void OfflineFirstStartAsksForAConnection()
		{
			// With start: false, the phone can be put offline before its first start.
			using (var run = new AppRun(start: false))
			{
				run.Phone.Online = false;
				run.Phone.Start();
				run.Until("The App needs an Initial Connection to the Internet.");
				run.Run("dialog OK");
				Assert.True(run.Phone.Closed);
			}
		}

		// the first start downloads the agency's pol.db3, applies the update feed and badges the new jobs and unread stories
		[Fact]
		public void FirstStartLandsOnHomeWithTheServersJobs()
		{
			using (var run = AppRun.Home())
			{
				Assert.Contains("== MainActivity", run.Phone.Screen());
				Assert.Equal(run.Server.State.All<Job>().Count, Count("Job"));
				// The badges read "6 4": six new jobs and four unread stories.
				Assert.Equal("6 4", Badges(run));
			}
		}

		// a second start opens the kept pol.db3 (no download) with its signed-in user; the logo tap then checks approval and registers the device
		[Fact]
		public void SecondStartReusesTheDatabase()
		{
			using (var run = AppRun.Home())
			{
				var sam = run.Server.State.FindUser("sam.taylor@example.com");
				// A signed-in user is written to pol.db3 itself, so the restart finds one without
				// signing in.
				CSDatabase.ExecuteNonQuery("insert into User (UserID, SignedIn, Email, GUID) values (1, 1, '" + sam.Email + "', '" + sam.GUID + "')");
				// The job added on the server must not show after the restart, since the second
				// start downloads nothing; the badges stay "6 4".
				run.Server.State.Put(new Job { Title = "Night Picker" });
				run.Restart();
				run.Until(() => run.Phone.WaitIdle() && run.Phone.Screen().Contains("BadgeView"));
				Assert.Equal("6 4", Badges(run));
				Assert.True(Vacancies.signedin);
				Update(run);
				run.Until(() => sam.Devices.Contains(Vacancies.DeviceId) && Vacancies.ballowed);
			}
		}

		// a job (in a new category), a changed job, a story and a contact from the server reach pol.db3 with the logo tap, and the badges rise
		[Fact]
		public void LogoTapBringsWhatTheServerAdded()
		{
			using (var run = AppRun.Home())
			{
				var s = run.Server.State;
				s.Put(new JobCat { Title = "Drivers", IndustryID = 1 });
				// Category 6 is the one just put, as the JobCat count below shows.
				s.Put(new Job { Title = "Night Picker", Cats = { 6 } });
				s.Change<Job>(3, j => j.Title = "CNC Setter");
				s.Put(new Story { CatID = 2, Title = "Open day" });
				s.Put(new Contact { CatID = 1, Title = "Careers" });
				Update(run);
				// The badges read "7 5": one more new job and one more unread story.
				Assert.Equal("7 5", Badges(run));
				Assert.Equal("1 1 1 1", Counts("JobCat where CatID = 6 and Jobs = 1", "Job where JobID = 3 and Title = 'CNC Setter'", "NewStory where Title = 'Open day'", "Contact where Title = 'Careers'"));
			}
		}

		// a job, a category (with its links), a story and a contact deleted on the server leave pol.db3 with the logo tap, and the badges fall
		[Fact]
		public void LogoTapRemovesWhatTheServerDeleted()
		{
			using (var run = AppRun.Home())
			{
				var s = run.Server.State;
				s.Delete("J", 1);
				s.Delete("JC", 2);
				s.Delete("NS", 1);
				s.Delete("C", 6);
				Update(run);
				Assert.Equal("4 3", Badges(run));
				// The CatJobs links of jobs 1 and 3 must go as well.
				Assert.Equal("0 0 0 0 0", Counts("Job where JobID = 1", "JobCat where CatID = 2", "CatJobs where JobID in (1, 3)", "NewStory where StoryID = 1", "Contact where ContactID = 6"));
			}
		}

		// a menu item opens its screen in place of the one it is chosen on, and Home goes back to the one home screen
		[Fact]
		public void MenuItemsOpenTheirScreens()
		{
			using (var run = AppRun.Home())
			{
				run.Run("menu News");
				Assert.Contains("== newslist", run.Phone.Screen());
				run.Run("menu Favourites");
				// Favourites is opened on top of home, and News is no longer on the stack.
				Assert.Equal("MainActivity Favourites", string.Join(" ", run.Phone.Activities.Select(a => a.GetType().Name)));
				run.Run("menu Home");
				Assert.Equal("MainActivity", string.Join(" ", run.Phone.Activities.Select(a => a.GetType().Name)));
			}
		}

		// agency 3050's tiles (without V1): dialog 9 asks a signed-out user to log in and opens Profile; dialog 3 offers the office's number and calls it
		[Fact]
		public void HomeDialogsLeadToProfileAndTheOffice()
		{
			using (var run = new AppRun(start: false))
			{
				run.Phone.Overrides["nAgency"] = "3050";
				// V1 off gives this agency its other home tiles.
				run.Phone.Overrides["V1"] = "false";
				run.Phone.Start();
				run.Until(() => run.Phone.WaitIdle() && run.Phone.Screen().Contains("BadgeView"));
				Assert.Contains("Please Login to see your messages.", run.Run("tap btnMain1"));
				run.Run("dialog OK");
				Assert.Contains("== Profile", run.Phone.Screen());
				run.Run("back");
				Assert.Contains("Call 0113 496 0000", run.Run("tap btnMain5"));
				Assert.Contains("tel:0113 496 0000", run.Run("dialog Yes"));
			}
		}

		static void Update(AppRun run)
		{
			// mainTable is the logo; a tap on it starts the update.
			run.Run("tap mainTable");
			// The update shows a dialog while it runs; it is over once the dialog is gone.
			run.Until(() => run.Phone.WaitIdle() && !run.Phone.Screen().Contains("-- dialog"));
		}

		// the counts on the home tiles: new jobs, unread stories
		static string Badges(AppRun run)
		{
			// Spaces around the number are allowed: "BadgeView \" 4 \"" gives "4".
			return string.Join(" ", Regex.Matches(run.Phone.Screen(), "BadgeView \" *(\\d+) *\"").Select(m => m.Groups[1].Value));
		}

		static int Count(string table)
		{
			// "table" may carry a where clause, as Counts passes it.
			return CSDatabase.GetScalar<int>("select count(*) from " + table);
		}

		static string Counts(params string[] tables)
		{
			return string.Join(" ", tables.Select(Count));
		}
	}
}

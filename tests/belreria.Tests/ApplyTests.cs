using System.IO;
using System.Linq;
using System.Text;
using AgencyServer;
using Xunit;

namespace belreria.Tests
{
	// CVs, applying for a job, cancelling, my applications, call me about a job, interest in a news story
	public class ApplyTests
	{
		/// <summary>
		/// An e-mail address. FindUser looks users up by it, and the sign-in screen takes it as
		/// typed.
		/// </summary>
		const string Sam = "sam.taylor@example.com";

		static void SignIn(AppRun run)
		{
			// Sign-in runs through Profile and waits for "Sign Out". Later steps need the session,
			// and the screen is left on Profile.
			run.Run("start Profile", "type email " + Sam, "type password letmein", "tap signInButton");
			run.Until("Sign Out");
		}

		static void OpenJob(AppRun run, string title)
		{
			run.Run("menu Home", "tap btnMain0", "item JobCategoryListLayout 4", "tap " + title);
			// The quoted title only shows on the job's own page, so this proves the job opened and
			// not just a list row.
			Assert.Contains("\"" + title + "\"", run.Phone.Screen());
		}

		static string AppJson(AppRun run)
		{
			// This is the applications file the app writes at sign-in and after applying. One
			// check compares its whole text, so field order matters.
			return File.ReadAllText(Path.Combine(run.Phone.DataFolder, "Documents", "App.json"));
		}

		// the CV list: a file from the phone's storage (only CV types), a Dropbox file, the LinkedIn profile; a CV deleted
		[Fact]
		public void CVsComeFromStorageDropboxAndLinkedInAndAreDeleted()
		{
			using (var run = AppRun.Home())
			{
				string sd = Path.Combine(run.Phone.DataFolder, "sdcard");
				Directory.CreateDirectory(Path.Combine(sd, "Docs"));
				File.WriteAllText(Path.Combine(sd, "cv.pdf"), "my cv");
				// README and photo.jpg are not CV types and must be hidden. The Docs folder must
				// show so that it can be entered.
				File.WriteAllText(Path.Combine(sd, "README"), "x");
				File.WriteAllText(Path.Combine(sd, "photo.jpg"), "x");
				File.WriteAllText(Path.Combine(sd, "Docs", "old.doc"), "x");
				SignIn(run);
				run.Run("tap cvRow", "item itemListView 0");
				string files = run.Phone.Screen();
				Assert.Contains("Docs", files);
				Assert.Contains("cv.pdf", files);
				Assert.DoesNotContain("README", files);
				Assert.DoesNotContain("photo.jpg", files);
				// Rows of the CV source list: 0 is storage, 1 is the Dropbox chooser, 2 is the
				// LinkedIn profile. "dialog OK" confirms sending cv.pdf.
				run.Run("tap cv.pdf", "dialog OK", "item itemListView 1", "pick " + Path.Combine(sd, "Docs", "old.doc"));
				// The link brings the sign-in back to the app. The LinkedIn CV arrives later,
				// hence the wait.
				run.Run("item itemListView 2", "link http://www.jobsredirect-uk.example/?code=1&email=" + Sam);
				run.Until("LinkedIn Profile");
				var u = run.Server.State.FindUser(Sam);
				// CVs keep the order they were added in.
				Assert.Equal(new[] { "cv.pdf", "old.doc", "LinkedIn Profile" }, u.CVs.Select(c => c.name));
				Assert.Equal("my cv", Encoding.UTF8.GetString(u.CVs[0].Bytes()));
				// The Dropbox CV is kept as a link to the file, not as its bytes.
				Assert.EndsWith("Docs/old.doc", u.CVs[1].Link);
				run.Run("tap old.doc", "dialog OK");
				Assert.Equal(new[] { "cv.pdf", "LinkedIn Profile" }, u.CVs.Select(c => c.name));
				Assert.DoesNotContain("old.doc", run.Phone.Screen());
			}
		}

		// a CV that cannot be sent (no network) leaves the file list showing
		[Fact]
		public void ACVThatCannotBeSentLeavesTheFileList()
		{
			using (var run = AppRun.Home())
			{
				string sd = Path.Combine(run.Phone.DataFolder, "sdcard");
				Directory.CreateDirectory(sd);
				File.WriteAllText(Path.Combine(sd, "cv.pdf"), "my cv");
				SignIn(run);
				run.Run("tap cvRow", "item itemListView 0", "tap cv.pdf");
				// The server stops after the file is tapped but before OK, so the send fails at
				// the confirm.
				run.Server.Stop();
				Assert.Contains("== FileList", run.Run("dialog OK", "screen"));
			}
		}

		// not signed in: the registration prompt; signed in with two CVs: the one picked goes with the application
		[Fact]
		public void ApplyingAsksToSignInThenSendsThePickedCVAndOffersCancel()
		{
			using (var run = AppRun.Home())
			{
				var u = run.Server.State.FindUser(Sam);
				// Two CVs exist before sign-in, so applying shows the CV picker instead of the
				// no-CV prompt.
				u.CVs.Add(new Upload { ID = 901, name = "First CV" });
				u.CVs.Add(new Upload { ID = 902, name = "Second CV" });
				OpenJob(run, "Warehouse Operative");
				Assert.Contains("Please sign in or register", run.Run("tap page2_button2"));
				run.Run("dialog OK", "tap imgReg", "type email " + Sam, "type password letmein", "tap signInButton");
				run.Until("Sign Out");
				// "back" leaves Profile for the job page that asked for the sign-in.
				run.Run("back", "tap page2_button2");
				Assert.Contains("Please select a CV", run.Phone.Screen());
				run.Run("tap Second CV");
				Assert.Contains("Your job application has been received.", run.Run("dialog OK"));
				var app = u.Applications.Single();
				Assert.Equal(1, app.JOBID);
				// 902 is the second CV, so the one picked is sent, not the first.
				Assert.Equal(902, app.CVID);
				Assert.Contains("Warehouse & Logistics", app.Filters);
				Assert.Contains("[page2_button2] ImageButton @cancel2", run.Phone.Screen());
				Assert.Contains("\"JOBID\":1", AppJson(run));
			}
		}

		// my applications from the menu: a row opens its job, whose cancel is sent once and shows it cancelled (8)
		[Fact]
		public void MyApplicationsOpensTheJobAndCancelIsSentOnce()
		{
			using (var run = AppRun.Home())
			{
				var u = run.Server.State.FindUser(Sam);
				// Seeded before sign-in, so the statuses fetched at sign-in already hold this
				// application.
				u.Applications.Add(new AgencyServer.Application { APPLICATIONID = 900, JOBID = 2, Statuses = { 1 } });
				SignIn(run);
				run.Run("menu Job Applications", "tap Forklift Driver");
				Assert.Contains("@cancel2", run.Phone.Screen());
				string said = run.Run("tap page2_button2");
				Assert.Contains("Your Application has been Cancelled.", said);
				// No "already" in the reply, and exactly one 8 appended, show the cancel went
				// once.
				Assert.DoesNotContain("already", said);
				Assert.Equal(new[] { 1, 8 }, u.Applications[0].Statuses);
				Assert.Contains("@cancelled2 (disabled)", run.Phone.Screen());
				Assert.Contains("{\"status\":8}", AppJson(run));
			}
		}

		// call me: CallJob with the job's reference
		[Fact]
		public void CallMeAsksTheAgencyToCall()
		{
			using (var run = AppRun.Home())
			{
				SignIn(run);
				OpenJob(run, "Forklift Driver");
				Assert.Contains("One of our consultants will call you shortly", run.Run("tap page2_button3"));
				// BR1002 is the Forklift Driver's reference. Single means exactly one CallJob was
				// sent.
				Assert.Equal("BR1002", run.Server.State.FindUser(Sam).Notes.Single(n => n.Kind == "CallJob").Fields["Ref"]);
			}
		}

		// the phone number is read back when the app starts again; none: dialog 4 leads to Profile; callus dials the office
		[Fact]
		public void CallMeNeedsAPhoneNumberAndCallusDialsTheOffice()
		{
			using (var run = AppRun.Home())
			{
				SignIn(run);
				// A null number still lets "call me" through. Only "Not Supplied" asks for a
				// number.
				Vacancies.strPhoneNo = null;
				OpenJob(run, "Forklift Driver");
				Assert.Contains("will call you shortly", run.Run("tap page2_button3"));
				Vacancies.strPhoneNo = "Not Supplied";
				Assert.Contains("Please enter a valid phone number", run.Run("dialog OK", "tap page2_button3"));
				run.Run("dialog Close");
				Assert.Contains("== Profile", run.Phone.Screen());
				run.Run("back");
				// These are static fields, and they hold for the rest of the run.
				Vacancies.callus = true;
				Assert.Contains("tel:0113 496 0000", run.Run("tap page2_button3"));
			}
		}

		// no CV: forced, the candidate is sent to upload one; else the application goes without a CV (CVID 0);
		// an application the agency refuses, with or without a CV, leaves the job to apply for
		[Fact]
		public void WithoutCVsTheApplicationGoesWithoutOneUnlessForced()
		{
			using (var run = AppRun.Home())
			{
				SignIn(run);
				OpenJob(run, "Forklift Driver");
				Vacancies.bForceApply = true;
				Assert.Contains("You can not Apply Without a CV", run.Run("tap page2_button2"));
				run.Run("dialog Close");
				// bForceApply is static and reset here, so the rest takes the without-CV path.
				Vacancies.bForceApply = false;
				Assert.Contains("Apply Without CV", run.Run("tap page2_button2"));
				Assert.Contains("Your job application has been received.", run.Run("dialog Yes"));
				var u = run.Server.State.FindUser(Sam);
				Assert.Equal(0, u.Applications.Single(a => a.JOBID == 2).CVID);
				Assert.Contains("@cancel2", run.Phone.Screen());
				// Job 1 (Warehouse Operative) is deleted on the server after the app has listed
				// it, so the agency refuses the application.
				run.Server.State.Delete<AgencyServer.Job>(1);
				OpenJob(run, "Warehouse Operative");
				run.Run("tap page2_button2");
				Assert.Contains("This job is no longer available.", run.Run("dialog Yes"));
				Assert.DoesNotContain("@cancel2", run.Phone.Screen());
				string cv = Path.Combine(run.Phone.DataFolder, "cv.txt");
				File.WriteAllText(cv, "my cv");
				// OK dismisses the refusal. The no-CV prompt's Upload CV leads to the CV sources.
				// After the upload the one CV is picked for a second attempt.
				run.Run("dialog OK", "tap page2_button2", "dialog Upload CV", "item itemListView 1", "pick " + cv, "back", "tap page2_button2", "tap cv.txt");
				Assert.Contains("This job is no longer available.", run.Run("dialog OK"));
				Assert.DoesNotContain("@cancel2", run.Phone.Screen());
				Assert.DoesNotContain(u.Applications, a => a.JOBID == 1);
			}
		}

		// jobstatus at sign-in: applications for jobs the phone has go to App.json, others are dropped; 8 = cancelled
		[Fact]
		public void StatusesMapToTheJobsOnThePhone()
		{
			using (var run = AppRun.Home())
			{
				var u = run.Server.State.FindUser(Sam);
				u.Applications.Add(new AgencyServer.Application { APPLICATIONID = 900, JOBID = 1, Statuses = { 1, 8 } });
				// Job 999 is not on the phone, so this application must be left out of App.json.
				u.Applications.Add(new AgencyServer.Application { APPLICATIONID = 901, JOBID = 999, Statuses = { 1 } });
				SignIn(run);
				// The exact text: one entry, statuses in the order they were given.
				Assert.Equal("{\"errorCode\":0,\"data\":[{\"JOBID\":1,\"APPLICATIONID\":900,\"statuses\":[{\"status\":1},{\"status\":8}]}]}", AppJson(run));
				run.Run("menu Job Applications");
				Assert.Contains("(1 rows)", run.Phone.Screen());
				run.Run("tap Warehouse Operative");
				Assert.Contains("@cancelled2 (disabled)", run.Phone.Screen());
			}
		}

		// a news story that asks for interest: the Interested button sends it, and the screen answers while the agency has not
		[Fact]
		public void InterestedInANewsStoryIsSent()
		{
			using (var run = AppRun.Home())
			{
				SignIn(run);
				run.Run("menu News", "tap Events-Candidates", "tap Jobs fair in Leeds this Saturday");
				// The tap must return, without the toast, while the lock on the server state is
				// held. The toast is awaited only after the lock is released.
				lock (run.Server.State)
					Assert.DoesNotContain("Your Interest has been noted.", run.Run("tap imgApply"));
				run.Until(() => run.Phone.Log.Contains("toast: Your Interest has been noted."));
				// "2" is the ID of the jobs-fair story.
				Assert.Equal("2", run.Server.State.FindUser(Sam).Notes.Single(n => n.Kind == "interested").Fields["ID"]);
			}
		}
	}
}

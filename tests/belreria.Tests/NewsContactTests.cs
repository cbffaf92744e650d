using System;
using System.Linq;
using AgencyServer;
using Xunit;
using NewsCat = AgencyServer.NewsCat;
using Story = AgencyServer.Story;
using Contact = AgencyServer.Contact;
using ContactCat = AgencyServer.ContactCat;

namespace belreria.Tests
{
	// news, the news feed, about & contacts, brochures, tigers, career tools, contact us and referrals
	public class NewsContactTests
	{
		// through the Profile screen, from the home or sector screen's tile
		static void SignIn(AppRun run, string tile = "btnMain3")
		{
			// The screen dump up to its first quote, e.g. "== MainActivity ", names the starting
			// screen.
			string home = run.Phone.Screen().Split('"')[0];
			run.Run("tap " + tile, "tap imgReg", "type email sam.taylor@example.com", "type password letmein", "tap signInButton");
			run.Until("signOutButton");
			// At most three backs; it stops as soon as the starting screen is on top again.
			for (int i = 0; i < 3 && !run.Phone.Screen().StartsWith(home); i++)
				run.Run("back");
		}

		static string[] Notes(AppRun run, string kind) =>
			run.Server.State.FindUser("sam.taylor@example.com").Notes.Where(n => n.Kind == kind).Select(n => n.Fields["Details"]).ToArray();

		/// <summary>
		/// The line after the btnMain2 tile holds its badge, e.g. "BadgeView \" 4 \"".
		/// </summary>
		static string NewsBadge(AppRun run) => run.Phone.Screen().Split("[btnMain2]")[1].Split('\n')[1].Trim();

		// a story opened from its category shows its body, turns read and lowers the news badge once, however often it is opened
		[Fact]
		public void OpeningAStoryMarksItReadOnce()
		{
			using (var run = AppRun.Home())
			{
				Assert.Equal("BadgeView \" 4 \"", NewsBadge(run));
				run.Run("tap btnMain2");
				Assert.Contains("[list] ListView (3 rows)", run.Phone.Screen());
				// The first item opens the first category, the second opens its first story.
				run.Run("item list 0", "item list 0");
				Assert.Contains("== JobItem", run.Phone.Screen());
				// The same story is opened a second time; the badge must still fall by one only,
				// from 4 to 3.
				run.Run("back", "item list 0", "back");
				string s = run.Phone.Screen();
				// The opened story now shows @unnread, ahead of the rows still marked @unread.
				Assert.True(s.IndexOf("@unnread") < s.IndexOf("@unread"), s);
				run.Run("back", "back");
				Assert.Equal("BadgeView \" 3 \"", NewsBadge(run));
			}
		}

		// 3079 starts on its sector screen (Selector)
		static AppRun Start3079(Action<AppRun> setup = null) =>
			AppRun.Home(r => { r.Phone.Overrides["nAgency"] = "3079"; setup?.Invoke(r); }, "Selector");

		// news of a sector (Healthcare, the third): the categories of the sector and the General ones, shown without the prefix;
		// with no sector (screen 0) every category
		[Fact]
		public void SectorNewsKeepsItsSectorAndGeneral()
		{
			using (var run = Start3079(r =>
			{
				// Each story gets a new category of its own, titled "sector-group".
				foreach (string t in new[] { "Healthcare-Shifts", "General-Updates", "Industrial-Safety" })
					r.Server.State.Put(new Story { CatID = r.Server.State.Put(new NewsCat { Title = t }).ID, Title = t + " story", Body = "<p>" + t + "</p>" });
			}))
			{
				// With screen 0 no sector is chosen, so even the Industrial category is listed.
				Vacancies.screen = 0;
				Assert.Contains("\"Industrial-Safety\"", run.Run("start newslist", "screen"));
				run.Run("back", "tap btnMain2");
				// The home screen must be settled, with no dialog left open, before its tile is
				// tapped.
				run.Until(() => run.Phone.Screen().StartsWith("== MainActivity") && !run.Phone.Screen().Contains("-- dialog"));
				run.Run("tap btnMain0");
				string s = run.Phone.Screen();
				// Only the Healthcare and General categories are listed, and both show without
				// their "sector-" prefix.
				Assert.Contains("(2 rows)", s);
				Assert.Contains("\"Shifts\"", s);
				Assert.Contains("\"Updates\"", s);
			}
		}

		// the feed lists every story newest first; a tap opens it
		[Fact]
		public void NewsFeedIsNewestFirst()
		{
			using (var run = AppRun.Home(r =>
			{
				for (int i = 1; i <= 4; i++)
					r.Server.State.Change<Story>(i, x => x.Date = DateTime.Today.AddDays(-new[] { 0, 2, 4, 1, 3 }[i]));
			}))
			{
				run.Run("start NewsViews");
				string s = run.Phone.Screen();
				int[] at = new[] { "Salary survey", "Warehouse demand", "New care contracts", "Jobs fair" }.Select(t => s.IndexOf(t)).ToArray();
				// Each title is found, and their positions rise in this order.
				Assert.True(at.All(x => x > 0) && at.SequenceEqual(at.OrderBy(x => x)), s);
				run.Run("item android:list 1");
				Assert.Contains("Distribution centres across Yorkshire", run.Phone.Screen());
			}
		}

		// a story shows while any of its groups (after "-" in its category's title) is on; the switch is kept
		[Fact]
		public void GroupFilterHidesStoriesWithAllGroupsOff()
		{
			using (var run = AppRun.Home())
			{
				// The second group switch is turned off; "back" closes the dialog and filters the
				// list.
				run.Run("start NewsViews", "tap btnTopAdd", "tap dialog_BoolField[1]", "back");
				string s = run.Phone.Screen();
				Assert.Contains("(3 rows)", s);
				Assert.DoesNotContain("Salary survey", s);
				run.Run("tap btnTopAdd");
				// Reopened, the switch still shows "[ ]", so the choice was kept.
				Assert.Contains("[ ]", run.Phone.Screen());
			}
		}

		// About & Contacts leaves out the internal and career-tool categories; a contact shows its body
		[Fact]
		public void ContactShowsItsBody()
		{
			using (var run = AppRun.Home())
			{
				run.Run("tap btnMain4");
				string s = run.Phone.Screen();
				Assert.Contains("(2 rows)", s);
				Assert.DoesNotContain("Career Tools", s);
				run.Run("item list 0", "tap Follow Us");
				Assert.Contains("| @BelreriaJobs on Twitter", run.Phone.Screen());
			}
		}

		// mailto: an e-mail; maps and web links: the browser; #candrefer and #listref need a signed-in user
		[Fact]
		public void ContactLinksAreRouted()
		{
			using (var run = AppRun.Home())
			{
				run.Run("tap btnMain4", "item list 0", "tap Contact Us");
				// "link" hands the URL to the page as a tapped link would.
				Assert.Contains("action.SEND type=text/plain SUBJECT=Contact Us EMAIL=[jobs@agency.example]", run.Run("link mailto:jobs@agency.example"));
				Assert.Contains("action.VIEW https://www.google.co.uk/maps?q=LS1&dg=brw", run.Run("link https://www.google.co.uk/maps?q=LS1&dg=brw"));
				Assert.Contains("action.VIEW https://twitter.com/BelreriaJobs", run.Run("link https://twitter.com/BelreriaJobs"));
				run.Run("back", "tap Refer a Candidate");
				foreach (string l in new[] { "#candrefer", "#listref" })
				{
					// Signed out, both links only ask for a sign-in and leave the user on the
					// Social screen.
					Assert.Contains("Please register or login", run.Run("link http://www.portal.example/" + l));
					run.Run("dialog Close");
					Assert.Contains("== Social", run.Phone.Screen());
					run.Run("back");
				}
			}
		}

		// Brochures: an hpdf body opens its document, any other body its page
		[Fact]
		public void BrochureOpensItsDocumentOrPage()
		{
			// A contact with a plain HTML body, to take the page branch.
			using (var run = AppRun.Home(r => r.Server.State.Put(new Contact { CatID = 3, Title = "Our Values", Body = "<p>Fair pay.</p>" })))
			{
				run.Run("start Brochures");
				Assert.Contains("action.VIEW https://agency.example/brochures/candidates.pdf", run.Run("tap Candidate Brochure"));
				run.Run("tap Our Values");
				Assert.Contains("| Fair pay.", run.Phone.Screen());
			}
		}

		[Fact]
		public void TigersListItsContacts()
		{
			using (var run = AppRun.Home(r => r.Server.State.Put(new Contact { CatID = r.Server.State.Put(new ContactCat { Title = "_Save Wild Tigers" }).ID,
				Title = "Adopt a Tiger", Body = "<p>Adopt one.</p>" })))
			{
				run.Run("start tigers", "item contactList 0");
				Assert.Contains("| Adopt one.", run.Phone.Screen());
			}
		}

		// 3139: Career Tools lists the categories marked _! and opens their contacts
		[Fact]
		public void CareerToolsOpenTheirContacts()
		{
			using (var run = AppRun.Home(r => r.Phone.Overrides["nAgency"] = "3139"))
			{
				run.Run("start Daltetra", "item listView1 0", "tap CV Tips");
				Assert.Contains("| Keep it to two pages", run.Phone.Screen());
			}
		}

		// 3032 without its agency record: the news, the contacts and Career Tools are empty lists
		[Fact]
		public void ListsWithoutTheAgencyRecord()
		{
			using (var run = AppRun.Home())
			{
				Vacancies.nAgency = 3032;
				Assert.Contains("ListView (0 rows)", run.Run("start newslist", "screen"));
				Assert.Contains("ListView (0 rows)", run.Run("back", "start ContactCatlist", "screen"));
				Assert.Contains("ListView (0 rows)", run.Run("back", "start Daltetra", "screen"));
			}
		}

		// another agency's Career Tools lists its contact categories
		[Fact]
		public void CareerToolsOfAnotherAgency()
		{
			using (var run = AppRun.Home())
			{
				Assert.Contains("\"Career Tools!\"", run.Run("start Daltetra", "screen"));
			}
		}

		// from home (Job unset): what it is about is asked first, and only a signed-in user sends
		[Fact]
		public void ContactUsFromHomeNeedsASubjectAndASignIn()
		{
			using (var run = AppRun.Home())
			{
				run.Run("start ContactUs");
				Assert.Contains("Please select what your message is regarding.", run.Run("tap ImageView"));
				// The subject is set (the second choice) and a message typed, but the user is
				// still signed out.
				run.Run("dialog Close", "item android:list 0", "dialog 1", "type dialog_ValueField When do you open?");
				Assert.Contains("Please register or login to contact us.", run.Run("tap ImageView"));
				// The send was refused on the phone, so no note reached the server.
				Assert.Empty(Notes(run, "callback"));
			}
		}

		// a job page's #contact: the message goes out about that job
		[Fact]
		public void ContactUsAboutAJobSendsItsReference()
		{
			using (var run = AppRun.Home())
			{
				SignIn(run);
				// The job page's #contact opens Contact Us with the job set, so no subject is
				// asked.
				run.Run("tap btnMain0", "item JobCategoryListLayout 0", "item listJobs 0", "link link://#contact", "type dialog_ValueField Is it remote?", "tap ImageView");
				run.Until("Your message has been sent");
				// Details is "Vacancy <reference> - <title>", then "<br/>" and the message.
				Assert.Equal(new[] { "Vacancy BR1005 - Finance Manager<br/>Is it remote?" }, Notes(run, "callback"));
			}
		}

		// refer a friend: no name, nothing is sent; then the friend goes to the agency with the job and shows in My Referrals
		[Fact]
		public void ReferAFriendNeedsAName()
		{
			using (var run = AppRun.Home())
			{
				SignIn(run);
				run.Run("tap btnMain0", "item JobCategoryListLayout 0", "item listJobs 0", "tap page2_button4", "type friendEmail alex@example.com");
				Assert.Contains("Please enter a name.", run.Run("tap editOKButton"));
				Assert.Empty(Notes(run, "refer"));
				run.Run("dialog OK", "type friendName Alex Jones", "tap editOKButton");
				run.Until("Thank you for Referring.");
				// Name, e-mail, job reference and title, each followed by "<br/>".
				Assert.Equal(new[] { "Alex Jones<br/>alex@example.com<br/>BR1005<br/>Finance Manager<br/>" }, Notes(run, "refer"));
				run.Run("dialog OK", "start ListReferrals");
				Assert.Contains("For: Finance Manager (BR1005)", run.Phone.Screen());
			}
		}

		static void FillReferral(AppRun run)
		{
			// The six values go into the first six value fields, in order.
			string[] v = { "Priya", "Patel", "priya@example.com", "07700 900456", "Supervisor", "Leeds" };
			for (int i = 0; i < v.Length; i++)
				run.Run("type dialog_ValueField[" + i + "] " + v[i]);
			run.Run("tap ImageView");
		}

		// refer a colleague from a contact's #candrefer: RefCol, thanks with Ring Us; the contact's #listref lists it
		[Fact]
		public void ReferAColleagueThenRingUs()
		{
			using (var run = AppRun.Home())
			{
				SignIn(run);
				run.Run("tap btnMain4", "item list 0", "tap Refer a Candidate", "link http://www.portal.example/#candrefer");
				FillReferral(run);
				run.Until("Thank you for Referring.");
				// "Permanent" ends the note although it was not typed.
				Assert.Equal(new[] { "Priya<br/>Patel<br/>priya@example.com<br/>07700 900456<br/>Supervisor<br/>Leeds<br/>Permanent<br/>" }, Notes(run, "RefCol"));
				Assert.Contains("action.CALL tel:0113 496 0000", run.Run("dialog Ring Us"));
				run.Run("back", "link http://www.portal.example/#listref");
				Assert.Contains("Colleague: Supervisor", run.Phone.Screen());
			}
		}

		// 3079 registers a vacancy (RegVac) from its sector screen
		[Fact]
		public void RegisterAVacancy()
		{
			using (var run = Start3079())
			{
				// 3079 starts on its sector screen, where the sign-in tile is btnMain4.
				SignIn(run, "btnMain4");
				run.Run("start Selector", "tap btnMain5");
				FillReferral(run);
				run.Until("Thank you for registering");
				Assert.Single(Notes(run, "RegVac"));
			}
		}
	}
}

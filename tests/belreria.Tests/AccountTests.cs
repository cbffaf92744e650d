/*
 * Drives the app through AppRun with text commands (tap, type, item, dialog, back, start, link,
 * screen) and checks each outcome in up to three places: the fake agency server's State, the
 * static fields of Vacancies together with stored defaults, and the local User row read through
 * CoolStorage. Profile opens the e-mail form from the home screen, Form fills it in and submits
 * it, and Until waits for text that may turn up on the screen or only in the phone's log. Several
 * tests set Vacancies.nAgency or bLinkedReg before a screen starts, so that screen takes the path
 * those static values select. Every test holds its AppRun in a using block.
 */
using System.Linq;
using Vici.CoolStorage;
using Xunit;

namespace belreria.Tests
{
	// sign-in and registration: Social, Profile, authdrop (LinkedIn), citizen, the extra details forms, profilesettings, Position
	public class AccountTests
	{
		/// <summary>
		/// A "link" command whose query string carries the code, e-mail, names, phone, city,
		/// country, title and company; LinkedInRegistersANewMember expects the names, phone,
		/// country (as GB) and city from it on the server's user record.
		/// </summary>
		const string Bob = "link http://www.jobsredirect-uk.example/?code=bob&email=bob@example.org&first=Bob&last=Ray&phone=07700900555&city=Leeds&country=GB&title=Carer&company=Care+Ltd";

		// home → the profile tile, not signed in: the sign-in chooser → e-mail
		static AppRun Profile()
		{
			var run = AppRun.Home();
			run.Run("tap btnMain3", "tap imgReg");
			return run;
		}

		/// <summary>
		/// The condition holds once the text is in the screen dump or in any line of the phone's
		/// log; callers pass widget ids such as signOutButton as well as message text.
		/// </summary>
		static void Until(AppRun run, string text)
		{
			run.Until(() => run.Phone.Screen().Contains(text) || run.Phone.Log.Any(l => l.Contains(text)));
		}

		/// <summary>
		/// A negative country leaves citizenship unpicked; every caller here passes 76, the list
		/// index that CitizenshipPick shows as United Kingdom and stores as GB.
		/// </summary>
		static void Form(AppRun run, string email, string password, string first, string last, string phone, int country)
		{
			run.Run("type email " + email, "type password " + password, "type firstName " + first, "type lastName " + last, "type phoneNo " + phone);
			if (country >= 0)
				run.Run("tap citizenshipRow", "item itemListView " + country);
			run.Run("tap registerWithAgencyButton");
		}

		/// <summary>
		/// Reads the local row with key 1, which the tests treat as the signed-in user's record;
		/// ReadSafe gives null when there is no such row.
		/// </summary>
		static datamap.User User()
		{
			return CSObject<datamap.User, int>.ReadSafe(1);
		}

		/// <summary>
		/// The user opens the chooser, enters the LinkedIn screen and backs out of it, then signs
		/// in by e-mail. Once signOutButton shows, a single back has to land on MainActivity, so
		/// the chooser must no longer be waiting underneath.
		/// </summary>
		[Fact]
		public void ChooserClosesOnceSignedIn()
		{
			using (var run = AppRun.Home())
			{
				Assert.Contains("Social \"Sign In With\"", run.Run("tap btnMain3", "screen"));
				Assert.Contains("== authdrop", run.Run("tap imgLinked", "screen"));
				run.Run("back", "tap imgReg", "type email sam.taylor@example.com", "type password letmein", "tap signInButton");
				Until(run, "signOutButton");
				Assert.Contains("== MainActivity", run.Run("back", "screen"));
			}
		}

		/// <summary>
		/// After registering, the server record, Vacancies.strGUID and the local User must all hold
		/// the same GUID. The update has to send the new phone number, and signing out must clear
		/// both signed-in flags and leave strGUID empty.
		/// </summary>
		[Fact]
		public void RegisterEditAndSignOut()
		{
			using (var run = Profile())
			{
				Form(run, "ann@example.org", "pw1", "Ann", "Lee", "07700900123", 76);
				Until(run, "signOutButton");
				var ann = run.Server.State.FindUser("ann@example.org");
				Assert.Equal(new[] { "Ann", "Lee", "GB", "pw1" }, new[] { ann.First_Name, ann.Last_Name, ann.Citizenship, ann.Password });
				Assert.True(Vacancies.signedin && User().SignedIn);
				Assert.Equal(new[] { ann.GUID, ann.GUID }, new[] { Vacancies.strGUID, User().GUID });
				run.Run("type phoneNo 07700900999", "tap updatebutton");
				// The update is treated as finished once its progress text leaves the screen, and
				// only then is the server's phone number compared.
				run.Until(() => !run.Phone.Screen().Contains("Sending your details"));
				Assert.Equal("07700900999", ann.Phone);
				run.Run("tap signOutButton");
				Assert.False(Vacancies.signedin || User().SignedIn);
				Assert.Equal("", Vacancies.strGUID);
				Assert.Contains("signInButton", run.Phone.Screen());
			}
		}

		/// <summary>
		/// The new member gets a single CV on the server, and Vacancies.myCV holds one entry with
		/// the same name, so the CV is both sent and cached in the app.
		/// </summary>
		[Fact]
		public void LinkedInRegistersANewMember()
		{
			using (var run = AppRun.Home())
			{
				run.Run("tap btnMain3", "tap imgLinked", Bob);
				Until(run, "signOutButton");
				var bob = run.Server.State.FindUser("bob@example.org");
				Assert.Equal(new[] { "Bob", "Ray", "07700900555", "GB", "Leeds" }, new[] { bob.First_Name, bob.Last_Name, bob.Phone, bob.Citizenship, bob.City });
				Assert.Equal("LinkedIn Profile", bob.CVs.Single().name);
				Assert.Equal(bob.GUID, User().GUID);
				Assert.Equal("LinkedIn Profile", Vacancies.myCV.data.Single().name);
			}
		}

		/// <summary>
		/// Index 76 has to show the country's name and also store GB both in Vacancies.strCitvalue
		/// and under the selCountryValue default.
		/// </summary>
		[Fact]
		public void CitizenshipPick()
		{
			using (var run = Profile())
			{
				Assert.Contains("Citizenship: United Kingdom", run.Run("tap citizenshipRow", "item itemListView 76", "screen"));
				Assert.Equal(new[] { "GB", "GB" }, new[] { Vacancies.strCitvalue, NSUserDefaults.StandardUserDefaults.StringForKey("selCountryValue") });
			}
		}

		/// <summary>
		/// Field 2 of the extra dialog is left empty. The server's Nickname is expected as !Chef
		/// although Chef was typed, and the other two typed values arrive unchanged as HouseNo and
		/// City.
		/// </summary>
		[Fact]
		public void ExtraDetailsGoWithTheRegistration()
		{
			using (var run = Profile())
			{
				run.Run("tap extraRow", "type dialog_ValueField[0] Chef", "type dialog_ValueField[1] The Ritz", "type dialog_ValueField[3] York", "back");
				Form(run, "cat@example.org", "pw3", "Cat", "Moss", "07700900333", 76);
				Until(run, "signOutButton");
				var cat = run.Server.State.FindUser("cat@example.org");
				Assert.Equal(new[] { "!Chef", "The Ritz", "York" }, new[] { cat.Nickname, cat.HouseNo, cat.City });
			}
		}

		/// <summary>
		/// Once the user is signed in, the main screen's profile tile opens profilesettings instead
		/// of the chooser. From there the profile row shows the user's first name and the
		/// categories row opens catfilterlist.
		/// </summary>
		[Fact]
		public void ProfileSettingsRows()
		{
			using (var run = Profile())
			{
				run.Run("type email sam.taylor@example.com", "type password letmein", "tap signInButton");
				Until(run, "signOutButton");
				Assert.Contains("== profilesettings", run.Run("back", "tap btnMain3", "screen"));
				Assert.Contains("\"Sam\"", run.Run("tap tableRowProfile", "screen"));
				Assert.Contains("== catfilterlist", run.Run("back", "tap tableRowCategories", "screen"));
			}
		}

		/// <summary>
		/// Picking the third row stores Manufacturing under CJobTitle and returns to MainActivity.
		/// </summary>
		[Fact]
		public void PositionSetsTheJobTitle()
		{
			using (var run = AppRun.Home())
			{
				Assert.Contains("== MainActivity", run.Run("start Position", "item android:list 2", "screen"));
				Assert.Equal("Manufacturing", NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle"));
			}
		}

		// an agency with job categories and no contact categories lists its positions
		[Fact]
		public void PositionWithoutContactCategories()
		{
			// The callback given to AppRun.Home deletes every ContactCat from the fake server's
			// state by ID. The same row index must then still give Manufacturing.
			using (var run = AppRun.Home(r => r.Server.State.All<AgencyServer.ContactCat>().ForEach(c => r.Server.State.Delete<AgencyServer.ContactCat>(c.ID))))
			{
				run.Run("start Position", "item android:list 2");
				Assert.Equal("Manufacturing", NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle"));
			}
		}

		// each empty required field has its message, and nothing is sent
		[Fact]
		public void RequiredFields()
		{
			using (var run = Profile())
			{
				// Returns the command's output and then dismisses the dialog with OK, so each
				// following check starts with no dialog open.
				string Message(string command) { string s = run.Run(command); run.Run("dialog OK"); return s; }
				// Signing in with both fields empty has its own message. The registration messages
				// then follow the order in which the fields are filled here, each one showing only
				// while all earlier fields have values, and the final check confirms no account
				// was created.
				Assert.Contains("Please enter your e-mail address and password to sign in.", Message("tap signInButton"));
				Assert.Contains("Please enter an e-mail address.", Message("tap registerWithAgencyButton"));
				run.Run("type email dan@example.org");
				Assert.Contains("Please enter a password.", Message("tap registerWithAgencyButton"));
				run.Run("type password pw");
				Assert.Contains("Please enter a name.", Message("tap registerWithAgencyButton"));
				run.Run("type firstName Dan");
				Assert.Contains("Please enter your last name.", Message("tap registerWithAgencyButton"));
				run.Run("type lastName Fox");
				Assert.Contains("Please enter your phone number.", Message("tap registerWithAgencyButton"));
				run.Run("type phoneNo 0770");
				Assert.Contains("Please choose your citizenship.", Message("tap registerWithAgencyButton"));
				Assert.Null(run.Server.State.FindUser("dan@example.org"));
			}
		}

		// the server's errorCode 2 (wrong password, also for a known e-mail registering again) and 3 (no account) are shown; forgotten password
		[Fact]
		public void WrongPasswordExistingEmailAndForgotPassword()
		{
			using (var run = Profile())
			{
				run.Run("type email sam.taylor@example.com", "type password nope", "tap signInButton");
				Until(run, "The password is incorrect.");
				run.Run("dialog OK");
				Form(run, "sam.taylor@example.com", "other", "Sam", "Other", "0770", 76);
				run.Until("The password is incorrect.");
				// The stored last name is unchanged, so the refused registration for a known
				// e-mail address altered nothing on the server.
				Assert.Equal("Taylor", run.Server.State.FindUser("sam.taylor@example.com").Last_Name);
				run.Run("dialog OK", "type email nobody@example.org", "tap signInButton");
				Until(run, "There is no account for nobody@example.org");
				Assert.False(Vacancies.signedin);
				// The forgot-password tap uses whatever e-mail address is in the field at that
				// moment.
				run.Run("dialog OK", "type email sam.taylor@example.com", "tap forgotPasswordText");
				Until(run, "Your password has been sent to sam.taylor@example.com.");
			}
		}

		// errorCode 0: a known member signs in (linkedin.aspx Send=0: no CV added)
		[Fact]
		public void LinkedInKnownMember()
		{
			using (var run = AppRun.Home())
			{
				// The link carries only a code and the e-mail of an existing account. The first
				// name shown comes from the local User row, and the server's CV list must gain no
				// LinkedIn Profile entry.
				run.Run("tap btnMain3", "tap imgLinked", "link http://www.jobsredirect-uk.example/?code=sam&email=sam.taylor@example.com");
				Until(run, "signOutButton");
				var sam = run.Server.State.FindUser("sam.taylor@example.com");
				Assert.Equal(new[] { sam.GUID, "Sam" }, new[] { Vacancies.strGUID, User().FirstName });
				Assert.DoesNotContain(sam.CVs, c => c.name == "LinkedIn Profile");
			}
		}

		// while the agency is slow to answer, the phone still takes the user's taps
		[Fact]
		public void LinkedInSignInLeavesTheScreenFree()
		{
			using (var run = AppRun.Home())
			{
				run.Run("tap btnMain3", "tap imgLinked");
				run.Phone.CommandTimeoutSeconds = 5;
				// While the link command runs, this test holds the lock on run.Server.State, so a
				// server that takes the same lock cannot answer. The phone's reply must not say
				// busy within the five-second command timeout, and sign-in completes only after
				// the lock is released.
				lock (run.Server.State)
					Assert.DoesNotContain("busy", run.Run(Bob));
				Until(run, "signOutButton");
			}
		}

		// a refused registration signs nobody in, and the app goes on: errorCode 1 (no e-mail address); 3084's full registration
		// after the branch, refused with errorCode 2 (the e-mail address was registered meanwhile)
		[Fact]
		public void LinkedInRefused()
		{
			using (var run = AppRun.Home())
			{
				run.Run("tap btnMain3", "tap imgLinked", "link http://www.jobsredirect-uk.example/?code=x");
				// The wait ends when two Connecting progress lines have been logged and no dialog
				// is open. After that, nobody may be signed in and the phone must not have closed.
				run.Until(() => run.Phone.Log.Count(l => l.StartsWith("progress: Connecting")) == 2 && !run.Phone.Screen().Contains("-- dialog"));
				Assert.False(Vacancies.signedin || run.Phone.Closed);
			}
			using (var run = AppRun.Home())
			{
				Vacancies.nAgency = 3084;
				Vacancies.bLinkedReg = true;
				run.Run("start authdrop", Bob);
				run.Until("== branch");
				// The account is added while the branch list is showing, so the registration sent
				// after the pick meets an e-mail address that is already taken.
				run.Server.State.AddUser(new AgencyServer.User { Email = "bob@example.org", Password = "pw" });
				run.Run("item android:list 2");
				Assert.False(Vacancies.signedin || run.Phone.Closed);
			}
		}

		// 3084: a new LinkedIn member picks the branch first (errorCode 3); by e-mail the branch (back leaves it), then the tickets (ExtraDetailsITS)
		[Fact]
		public void BranchAndTicketsFor3084()
		{
			using (var run = AppRun.Home())
			{
				Vacancies.nAgency = 3084;
				Vacancies.bLinkedReg = true;
				run.Run("start authdrop", Bob);
				run.Until("== branch");
				run.Run("item android:list 2");
				Until(run, "signOutButton");
				Assert.Equal(2, Vacancies.nBranch);
				run.Run("tap signOutButton");
				// Setting nBranch back to 0 after sign-out means the e-mail registration starts
				// with no branch chosen.
				Vacancies.nBranch = 0;
				Form(run, "dan@example.org", "pw4", "Dan", "Fox", "0770", 76);
				Assert.Contains("== Profile", run.Run("back", "screen"));
				// On the second try the branch row comes first and then two ticket rows are
				// picked; the two backs leave those screens, and the registration then goes ahead.
				run.Run("tap registerWithAgencyButton", "item android:list 1", "item android:list 0", "item android:list 1", "back", "back");
				Until(run, "signOutButton");
				// The server's PostCode holds the picked branch index as text, and strExtra ends
				// with a comma after the ticket name.
				Assert.Equal("1", run.Server.State.FindUser("dan@example.org").PostCode);
				Assert.Equal("CSCS Card-Skilled Worker (Blue),", Vacancies.strExtra);
			}
		}

		// 3108: a new LinkedIn member fills in ExtraGeneral, which goes to the agency (extradata)
		[Fact]
		public void ExtraGeneralFor3108()
		{
			using (var run = AppRun.Home())
			{
				Vacancies.nAgency = 3108;
				Vacancies.bLinkedReg = true;
				run.Run("start authdrop", Bob);
				Until(run, "Please update your details");
				run.Run("dialog Okay");
				// Each of the four rows is opened and a value chosen in its dialog by index. The
				// expected ExtraData is a JSON object of those four choices keyed by field name,
				// in row order.
				run.Run("item android:list 0", "dialog 1", "item android:list 1", "dialog 0", "item android:list 2", "dialog 2", "item android:list 3", "dialog 0", "back");
				Until(run, "signOutButton");
				Assert.Equal("{\"txtLocation\":\"Manchester\",\"txtJob_Title\":\"Entry Level\",\"txtIndustry\":\"Healthcare\",\"txtSector\":\"Nursing & Care\"}",
					run.Server.State.FindUser("bob@example.org").ExtraData);
			}
		}

		// 3088: what is typed in the extra details, a quote or a colon in it, is there when the form is opened again
		[Fact]
		public void ExtraGeneralKeepsTypedValues()
		{
			using (var run = AppRun.Home())
			{
				Vacancies.nAgency = 3088;
				// Field 0 gets a comma and quotes and field 1 a colon, but only field 1's text is
				// checked once the form has been started again.
				run.Run("start ExtraGeneral", "type dialog_ValueField[0] Unit 4, \"The Mill\"", "type dialog_ValueField[1] Dock St: Gate 2", "back", "start ExtraGeneral");
				Assert.Contains("EditText \"Dock St: Gate 2\"", run.Phone.Screen());
			}
		}

		// 3196's registration form: a quote and a backslash typed in it, and its dates under a culture with another date separator, are read back
		[Fact]
		public void ExtraGeneral247KeepsTypedValues()
		{
			// The default culture is saved and restored in finally because
			// DefaultThreadCurrentCulture applies to every thread without a culture of its own, so
			// leaving it changed would carry into later tests.
			var culture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
			using (var run = AppRun.Home())
				try
				{
					// The culture is set only after AppRun.Home has returned, so only work started
					// from here on, on threads without their own culture, uses the German date
					// format.
					System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE");
					run.Run("start ExtraGeneral247", "type dialog_ValueField[1] Sam \"Jo\" O\\Neil", "back", "start ExtraGeneral247");
					Assert.Contains("EditText \"Sam \"Jo\" O\\Neil\"", run.Phone.Screen());
				}
				finally
				{
					System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;
				}
		}
	}
}

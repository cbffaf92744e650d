using System;
using Xunit;

namespace belreria.Tests
{
	public class VariantTests
	{
		/// <summary>
		/// Both overrides are strings and are applied before the app starts.
		/// </summary>
		static Action<AppRun> Agency(int agency, int layout)
		{
			return r => { r.Phone.Overrides["nAgency"] = agency.ToString(); r.Phone.Overrides["nLayout"] = layout.ToString(); };
		}

		// Cog (3061): a touch outside the four areas does nothing; the right-middle area of the 640x960 picture is sector 3, whose
		// colour and industries (Healthcare) the home screen and its vacancies tile then show
		[Fact]
		public void CogTouchAreaChoosesTheSector()
		{
			using (var run = AppRun.Home(Agency(3061, 1), "Cog"))
			{
				// 300,300 lies outside all four areas, so the Cog screen stays up.
				Assert.Contains("== Cog", run.Run("touch 300 300", "screen"));
				Assert.Contains("== MainActivity", run.Run("touch 370 667", "screen"));
				// The touch leaves its choice in Vacancies' static fields, which later screens
				// read.
				Assert.Equal(3, Vacancies.screen);
				Assert.Equal(Android.Graphics.Color.ParseColor("#27AE60"), Vacancies.TintColor);
				string s = run.Run("tap btnMain0", "screen");
				Assert.Contains("(1 rows)", s);
				Assert.Contains("Nursing & Care", s);
			}
		}

		// Selector: 3079's third sector button opens home on Healthcare (its second tile searches that sector's jobs), its other buttons
		// open contacts, sign-in and refer; 3023's ninth sector has no industry, its last button opens sign-in
		[Fact]
		public void SelectorButtonsChooseSectorOrOpenTheirScreens()
		{
			using (var run = AppRun.Home(Agency(3079, 1), "Selector"))
			{
				Assert.Contains("== MainActivity", run.Run("tap btnMain2", "screen"));
				string s = run.Run("tap btnMain1", "screen");
				Assert.Contains("== search", s);
				Assert.Contains("(1 rows)", s);
				Assert.Contains("Senior Care Assistant", s);
				Assert.Contains("== ContactCatlist", run.Run("start Selector", "tap btnMain3", "screen"));
				Assert.Contains("== Social", run.Run("start Selector", "tap btnMain4", "screen"));
				Assert.Contains("== RefCandidate", run.Run("start Selector", "tap btnMain5", "screen"));
			}
			using (var run = AppRun.Home(Agency(3023, 1), "Selector"))
			{
				// Button index n chooses sector n + 1: btnMain8 gives sector 9, which has no
				// industry, so its list is empty.
				Assert.Contains("(0 rows)", run.Run("tap btnMain8", "tap btnMain0", "screen"));
				Assert.Equal(9, Vacancies.screen);
				Assert.Contains("== Social", run.Run("start Selector", "tap btnMain9", "screen"));
			}
		}

		// 3246 (layout 12): language, back from sign-in to the language, sign-in, the filters, About & Contacts, then home in Welsh;
		// after a restart the tiles lead to search, Profile and ContactUs
		[Fact]
		public void OnboardingOf3246()
		{
			using (var run = AppRun.Home(Agency(3246, 12), "SelectLang"))
			{
				Assert.Contains("\"Mewngofnodi\"", run.Run("tap btnWelsh", "screen"));
				Assert.Contains("== SelectLang", run.Run("back", "screen"));
				Assert.Contains("== SocialLogo", run.Run("tap btnWelsh", "screen"));
				run.Run("tap imgReg", "type email sam.taylor@example.com", "type password letmein", "tap signInButton");
				// Sign-in finishes asynchronously, so the run waits for Sign Out before going
				// back.
				run.Until("Sign Out");
				Assert.Contains("\"Hidlwyr\"", run.Run("back", "screen"));
				Assert.Contains("== ContactCatlist", run.Run("back", "screen"));
				Assert.Contains("\"Chwilio am Swyddi\"", run.Run("back", "screen"));
				// After the restart, the run goes straight to home, because the language and
				// onboarding were kept.
				run.Restart();
				run.Until("MainActivity");
				Assert.Contains("== search", run.Run("tap btnMain0", "screen"));
				Assert.Contains("== Profile", run.Run("back", "tap btnMain1", "screen"));
				Assert.Contains("== ContactUs", run.Run("back", "tap btnMain2", "screen"));
			}
		}

		/// <summary>
		/// A dialog over home still needs a back, so it does not count as home.
		/// </summary>
		static bool Home(string screen)
		{
			return screen.StartsWith("== MainActivity") && !screen.Contains("-- dialog");
		}

		// each home layout's tiles (signed out, agency 3500) open what NewMain.cs gives them
		[Theory]
		[InlineData("1 5 7 9 99", "btnMain0 joblist|btnMain1 jobapps|btnMain2 newslist|btnMain3 Social|btnMain4 ContactCatlist")]
		[InlineData("2 8", "btnMain0 joblist|btnMain1 jobapps|btnMain2 ContactCatlist|btnMain3 Social")]
		[InlineData("3", "btnMain0 joblist|btnMain1 Social|btnMain2 newslist|btnMain3 Social|btnMain4 ContactCatlist|btnMain5 ContactItem")]
		[InlineData("6", "btnMain0 joblist|btnMain1 availability|btnMain2 Social|btnMain3 ContactItem|btnMain4 ContactCatlist|btnMain5 newslist")]
		[InlineData("10", "txtBtn0 joblist|txtBtn1 jobapps|txtBtn2 newslist|txtBtn3 Social|txtBtn4 ContactCatlist")]
		[InlineData("11", "btnMain0 Please Login to see your Opportunities.|btnMain2 Please Login to see your messages.|btnMain3 Profile|btnMain4 ContactItem|btnMain5 staffportal.example")]
		public void HomeLayoutTilesOpenTheirScreens(string layouts, string tiles)
		{
			using (var run = AppRun.Home())
				foreach (string layout in layouts.Split(' '))
				{
					// Setting the static layout and restarting MainActivity rebuilds the tiles
					// without a new run.
					Vacancies.nLayout = int.Parse(layout);
					run.Run("start MainActivity");
					foreach (string tile in tiles.Split('|'))
					{
						// With a count of 2, the spaces in the expected text are kept, as in
						// "Please Login to see your Opportunities.".
						string[] t = tile.Split(new[] { ' ' }, 2);
						// The expected text may be a toast in the log or the name of the opened
						// screen, so both are searched.
						string s = run.Run("tap " + t[0]) + run.Phone.Screen();
						Assert.Contains(t[1], s);
						// At most two backs: one for a screen, one for a dialog over it; a toast
						// alone leaves home as it was.
						for (int i = 0; i < 2 && !Home(run.Phone.Screen()); i++)
							run.Run("back");
					}
				}
		}
	}
}

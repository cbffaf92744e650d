using System.Linq;
using Android.Graphics.Drawables;
using Android.Widget;
using Xunit;

namespace belreria.Tests
{
	/// <summary>
	/// Each test drives the app through AppRun's text commands and checks the text dump of the top
	/// screen.
	/// </summary>
	public class VacancyTests
	{
		/// <summary>
		/// The commands run in order before the dump is taken, so the assertion sees the screen the
		/// last command left.
		/// </summary>
		static string Screen(AppRun run, params string[] commands)
		{
			run.Run(commands);
			return run.Phone.Screen();
		}

		/// <summary>
		/// Only the button triggers the search here; the Enter key path is exercised separately.
		/// </summary>
		static string Search(AppRun run, string text)
		{
			return Screen(run, "type txtSearch " + text, "tap btnSearch");
		}

		// the vacancies tile lists the categories with their counts, a category its jobs, a row the job's page
		[Fact]
		public void BrowseByCategoryOpensAJob()
		{
			using (var run = AppRun.Home())
			{
				string s = Screen(run, "tap btnMain0");
				Assert.Contains("ListView (5 rows)", s);
				Assert.Contains("2 Entries 2 unread", s);
				s = Screen(run, "item JobCategoryListLayout 4");
				Assert.Contains("\"Warehouse & Logistics\"", s);
				Assert.Contains("\"Forklift Driver\"", s);
				s = Screen(run, "tap Forklift Driver");
				Assert.Contains("== AgencyJobItem", s);
				Assert.Contains("| Six-month contract driving counterbalance trucks", s);
			}
		}

		// IndustrySelection lists the sectors with their counts; a sector opens its own categories; the tile still opens them all
		[Fact]
		public void BrowseBySectorShowsTheSectorsCategories()
		{
			using (var run = AppRun.Home())
			{
				string s = Screen(run, "start IndustrySelection");
				Assert.Contains("3 entries 3 new entries", s);
				s = Screen(run, "tap Industrial");
				Assert.Contains("[title_text] TextView \"Industrial\"", s);
				Assert.Contains("ListView (2 rows)", s);
				Assert.Contains("\"2 Entries 2 unread\"", s);
				s = Screen(run, "back", "back", "tap btnMain0");
				Assert.Contains("ListView (5 rows)", s);
			}
		}

		// 3101 shows its sectors as pictures (ImageElement); a picture opens that sector's categories
		[Fact]
		public void SectorPicturesOpenTheSector()
		{
			using (var run = AppRun.Home(r => r.Phone.Overrides["nAgency"] = "3101"))
			{
				Assert.Contains("ImageView picture 24x24", Screen(run, "start IndustrySelection"));
				string s = Screen(run, "tap ImageView[2]");
				Assert.Contains("[title_text] TextView \"Office & Commercial\"", s);
				Assert.Contains("\"Administration\"", s);
			}
		}

		// search shows every filtered job, a keyword narrows them, a row opens the job
		[Fact]
		public void SearchOpensAFoundJob()
		{
			using (var run = AppRun.Home())
			{
				Assert.Contains("ListView (6 rows)", Screen(run, "menu Search"));
				Assert.Contains("ListView (1 rows)", Search(run, "Finance"));
				Assert.Contains("[title_text] TextView \"Finance Manager\"", Screen(run, "item listView1 0"));
			}
		}

		// the phrase first; none: all the words anywhere (here on the Enter key, through search's DispatchKeyEvent); none: any word;
		// none of any: an empty list
		[Fact]
		public void KeywordSearchTriesThePhraseThenAllWordsThenAnyWord()
		{
			using (var run = AppRun.Home())
			{
				run.Run("menu Search");
				string s = Search(run, "counterbalance trucks");
				Assert.Contains("ListView (1 rows)", s);
				Assert.Contains("\"Forklift Driver\"", s);
				// Enter on the field takes the place of btnSearch, so this search goes through the
				// key event handler.
				s = Screen(run, "type txtSearch licence Trafford", "enter txtSearch");
				Assert.Contains("ListView (1 rows)", s);
				Assert.Contains("\"Forklift Driver\"", s);
				s = Search(run, "Warehouse Finance");
				Assert.Contains("ListView (2 rows)", s);
				Assert.Contains("\"Finance Manager\"", s);
				Assert.Contains("ListView (0 rows)", Search(run, "plumber"));
				// Braces in the keyword still find the job.
				Assert.Contains("\"Finance Manager\"", Search(run, "Finance {Manager}"));
			}
		}

		// a category, a sector or an attribute item turned off takes its jobs out of search, the categories and the sectors' counts
		[Fact]
		public void FiltersTurnedOffRemoveTheirJobsFromEveryList()
		{
			using (var run = AppRun.Home())
			{
				run.Run("menu Search", "tap btnFilters", "item listView1 0");
				// The first attribute item is turned off, so Healthcare keeps its one job but
				// shows none of it.
				string s = Screen(run, "tap imageatt[0]");
				Assert.Contains("\"Healthcare (0 of 1)\"", s);
				s = Screen(run, "item JobCategoryListLayout 1", "item listView1 1");
				Assert.Contains("[imageatt] ImageView @unticked", s);
				s = Screen(run, "back", "back", "item listView1 1", "item listView1 2", "back", "back");
				Assert.Contains("ListView (2 rows)", s);
				Assert.Contains("\"CNC Machinist\"", s);
				Assert.Contains("\"Office Administrator\"", s);
				s = Screen(run, "menu Home", "tap btnMain0");
				Assert.Contains("ListView (3 rows)", s);
				Assert.DoesNotContain("Warehouse", s);
				Assert.Contains("\"0 Entries 0 unread\"", s);
				s = Screen(run, "start IndustrySelection");
				Assert.DoesNotContain("Healthcare", s);
				// Reading from "Office" on ties the count to that sector's row; if Office is
				// missing, IndexOf gives -1 and Substring throws.
				Assert.Contains("1 entry 1 new entry", s.Substring(s.IndexOf("Office")));
			}
		}

		// the page: favourite, share by e-mail and tweet (buttons and in-page links), the PAYE button with the hourly rate
		[Fact]
		public void AJobPageSharesTweetsAndWorksOutPay()
		{
			using (var run = AppRun.Home())
			{
				run.Run("menu Search");
				Search(run, "CNC");
				Assert.Contains("== AgencyJobItem", Screen(run, "item listView1 0"));
				// Run returns the log of intents and toasts, not the screen dump, so shares and
				// tweets are checked on its result.
				Assert.Contains("SEND type=text/html EMAIL=[] SUBJECT=CNC Machinist TEXT=CNC Machinist", run.Run("tap page2_button6"));
				Assert.Contains("SUBJECT=CNC Machinist", run.Run("link link://#email"));
				Assert.Contains("VIEW https://twitter.com/intent/tweet?text=New Job : CNC+Machinist", run.Run("tap page2_button5"));
				Assert.Contains("twitter.com/intent/tweet", run.Run("link link://#tweet"));
				// The PAYE screen opens with the job's hourly rate already in the field.
				Assert.Contains("[editTextRate] EditText \"17.78\"", Screen(run, "tap page2_button2p"));
			}
		}

		// the favourites: none (its toast), one after the banner's tap, none again after the second tap
		[Fact]
		public void FavouritesToggleOnAndOff()
		{
			using (var run = AppRun.Home())
			{
				Assert.Contains("toast: There are currently no jobs flagged as Favourite", run.Run("menu Favourites"));
				run.Run("back", "menu Search", "type txtSearch Forklift", "tap btnSearch", "item listView1 0");
				Assert.Contains("toast: Added to Favourites", run.Run("tap ImageFavP"));
				string s = Screen(run, "back", "menu Favourites");
				Assert.Contains("ListView (1 rows)", s);
				Assert.Contains("\"Forklift Driver\"", s);
				Assert.Contains("toast: Removed from Favourites", run.Run("item listView1 0", "tap textbanner"));
				// Back from the job re-reads the favourites, now empty, which raises the toast
				// again.
				Assert.Contains("no jobs flagged", run.Run("back"));
				Assert.Contains("ListView (0 rows)", run.Phone.Screen());
			}
		}

		// a job read lowers the unread count of each of its categories and the tile's badge
		[Fact]
		public void ReadingAJobLowersTheUnreadCounts()
		{
			// The extra job sits in categories 3 and 4, so one read must lower two category
			// counts.
			using (var run = AppRun.Home(r => r.Server.State.Put(new AgencyServer.Job { Title = "Payroll Clerk", Body = "<p>Payroll.</p>", Cats = { 3, 4 } })))
			{
				// The badge drops from 7 to 6 on one read although two categories drop, so it
				// counts jobs, not category entries.
				Assert.Contains("BadgeView \" 7 \"", run.Phone.Screen());
				string s = Screen(run, "tap btnMain0");
				// Each count is read from its own category name on, because both rows show the
				// same text.
				Assert.Contains("\"2 Entries 2 unread\"", s.Substring(s.IndexOf("Accounts")));
				Assert.Contains("\"2 Entries 2 unread\"", s.Substring(s.IndexOf("Administration")));
				s = Screen(run, "item JobCategoryListLayout 0", "tap Payroll Clerk", "back", "back");
				Assert.Contains("\"2 Entries 1 unread\"", s.Substring(s.IndexOf("Accounts")));
				Assert.Contains("\"2 Entries 1 unread\"", s.Substring(s.IndexOf("Administration")));
				Assert.Contains("BadgeView \" 6 \"", Screen(run, "back"));
			}
		}

		// a job's page link opens the jobs named in its hidden related list (references REF!...) once the page has built it;
		// back from one of them, the list is the same
		[Fact]
		public void SimilarJobsComeFromThePageLink()
		{
			using (var run = AppRun.Home(r =>
			{
				r.Server.State.Put(new AgencyServer.Job { Title = "Reach Truck Driver", Reference = "BR2007!1", Body = "<p>Reach.</p><job_related hidden>BR2008</job_related><a href=\"hlink://#similar\">Similar</a>" });
				r.Server.State.Put(new AgencyServer.Job { Title = "Counterbalance Driver", Reference = "BR2008!1", Body = "<p>Counterbalance.</p>" });
			}))
			{
				run.Run("menu Search");
				Search(run, "Reach");
				// The email button is tapped before the link so the page, with its related list,
				// has been built.
				string s = Screen(run, "item listView1 0", "tap page2_button6", "link hlink://#similar");
				Assert.Contains("== Similar", s);
				Assert.Contains("ListView (1 rows)", s);
				Assert.Contains("\"Counterbalance Driver\"", s);
				// Returning from a related job must not rebuild the list empty.
				s = Screen(run, "item MyRecyclerView 0", "back");
				Assert.Contains("== Similar", s);
				Assert.Contains("\"Counterbalance Driver\"", s);
			}
		}

		// the qrcode screen shows a real QR code of the app's address and the agency number
		[Fact]
		public void QrCodeHoldsTheAppsAddress()
		{
			using (var run = AppRun.Home())
			{
				run.Run("start qrcode");
				var b = ((BitmapDrawable)run.Phone.TopActivity.FindViewById<ImageView>(Resource.Id.image).Drawable).Bitmap;
				// Pixels are read row by row: width 200 and i = 401 give x = 1, y = 2.
				var bytes = Enumerable.Range(0, b.Width * b.Height).Select(i => (byte)b.GetPixel(i % b.Width, i / b.Width)).ToArray();
				var result = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(
					new ZXing.RGBLuminanceSource(bytes, b.Width, b.Height, ZXing.RGBLuminanceSource.BitmapFormat.Gray8))));
				// 3500 is the agency every test runs as unless overridden.
				Assert.Equal(run.Server.BaseUrl + "/app.aspx?refNumber=3500", result.Text);
			}
		}
	}
}

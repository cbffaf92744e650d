using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using System.Timers;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Format;

using Vici.CoolStorage;
using datamap;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Path = System.IO.Path;


namespace belreria
{
	/// <summary>
	/// Activity with an empty label. Branches throughout test Vacancies.nAgency against fixed
	/// numbers and change the layout, colours or HTML for those values only.
	/// </summary>
	[Activity(Label = "")]
	public class AgencyJobItem : ActivityA
	{
		/// <summary>
		/// Set only in OnPrepareDialog for MESSAGE_DIALOG, so dismissDialog can close the message
		/// dialog but not dialogs 1, 3 or 4.
		/// </summary>
		protected Dialog currentDialog;
		/// <summary>
		/// Text for MESSAGE_DIALOG. OnPrepareDialog copies it into the dialog each time the dialog
		/// is shown, and the dialog's OK handler checks it for "Please Ring".
		/// </summary>
		string dialogMessage;

		/// <summary>
		/// Managed-dialog id for the generic message box. The other ids handled in OnCreateDialog
		/// are 1, 3 and 4.
		/// </summary>
		protected const int MESSAGE_DIALOG = 2;
		/// <summary>
		/// Job row loaded in OnCreate from Vacancies.JobID. Every handler and WebViewClientEx reads
		/// it, so it must be set before any click or page load.
		/// </summary>
		public Job item;
		/// <summary>
		/// Assigned in OnCreate after the handlers are built. Reload writes into it, which works
		/// because OnResume only runs after OnCreate has finished.
		/// </summary>
		WebView webItem;

		/// <summary>
		/// Handlers are kept in fields so Reload and OnCreate can detach the same delegate instance
		/// before attaching it again. This stops a handler from being subscribed twice across
		/// repeated Reload calls.
		/// </summary>
		EventHandler handleshare, handleapply, handlecancel, handletweet, handlepayslip, handlerefer, handlecallme;

		/// <summary>
		/// Formats the salary line used in the agency 3246 header and returns "" when
		/// Vacancies.bSalary is off. Otherwise the currency symbol comes from CurrCode and is
		/// stored in Vacancies.currency as a side effect. Example: GBP, SalaryType 5, MinSalary
		/// 25000, MaxSalary 30000 gives "£25k - £30k/Year". An hourly 12.5 to 12.5 gives
		/// "£12.5/Hour".
		/// </summary>
		String getsalary(Job jb)
		{
			if (!Vacancies.bSalary)
				return "";

			// SalaryType 2, and any type not matched below, keeps this per-day suffix.
			string per = "/Day";
			String c = "";
			if (jb.CurrCode == "GBP")
				c = "£";
			else if (jb.CurrCode == "EUR")
				c = "€";
			else if (jb.CurrCode == "USD" || jb.CurrCode == "CAD" || jb.CurrCode == "AUD" || jb.CurrCode == "NZD" || jb.CurrCode=="SGD")
				c = "$";
			else if (jb.CurrCode == "DKK" || jb.CurrCode == "SEK" || jb.CurrCode == "NOK" )
				c = "kr";
			else if (jb.CurrCode == "PLN" )
				c = "zł";
			else if (jb.CurrCode == "ANG")
				c = "ƒ";
			else if (jb.CurrCode == "RUB" )
				c = "руб";

			// Codes with no symbol mapping fall back to the lower-case code itself, so CHF becomes
			// "chf".
			if(String.IsNullOrEmpty(c))
				c = jb.CurrCode.ToLower();

			Vacancies.currency = c;

			// A zero maximum means no figure is shown. The result is the symbol plus "Neg" (or
			// "MRKT" for agency 3168) when Vacancies.bNeg is set, else an empty string. No
			// per-period suffix is added on this path.
			if (jb.MaxSalary == 0)
			{
				if (Vacancies.bNeg)
				{
					string str = "Neg";
					if (Vacancies.nAgency == 3168)
						str = "MRKT";

					return c + str;
				}
				else
					return "";
			}


			if (jb.SalaryType == 1)
				per = "/Hour";
			else if (jb.SalaryType == 3)
				per = "/Week";
			else if (jb.SalaryType == 4)
				per = "/Month";
			else if (jb.SalaryType == 5)
				per = "/Year";

			// Agency 3010 shows a range as the minimum plus the maximum as OTE, with no period
			// suffix: 25000 to 40000 in GBP gives "£25k(£40k OTE)". Equal values keep the suffix.
			if (Vacancies.nAgency == 3010)
			{
				if (jb.MinSalary > 1000)
				{
					if (jb.MinSalary == jb.MaxSalary)
						return c + (jb.MinSalary / 1000).ToString("###.#") + "k" + per;
					else
						return c + (jb.MinSalary / 1000).ToString("###.#") + "k(" + c + (jb.MaxSalary / 1000).ToString("###.#") + "k OTE)";
				}
				else if (jb.MinSalary == jb.MaxSalary)
					return c + jb.MinSalary.ToString("##.##") + per;
				else
					return c + jb.MinSalary.ToString("##.##") + " - " + c + jb.MaxSalary.ToString("##.##") + per;

			}

			// Only MinSalary decides whether thousands are shown as k. So an hourly 800 to 30000
			// renders as "£800 - £30000/Hour", while 25000 to 30000 uses k units. The "###.#"
			// format keeps at most one decimal, so 25500 becomes "25.5k".
			if (jb.MinSalary > 1000)
			{
				if (jb.MinSalary == jb.MaxSalary)
					return c + (jb.MinSalary / 1000).ToString("###.#") + "k" + per;
				else
					return c + (jb.MinSalary / 1000).ToString("###.#") + "k - " + c + (jb.MaxSalary / 1000).ToString("###.#") + "k" + per;
			}
			else if (jb.MinSalary == jb.MaxSalary)
				return c + jb.MinSalary.ToString("##.##") + per;
			else
				return c + jb.MinSalary.ToString("##.##") + " - " + c + jb.MaxSalary.ToString("##.##") + per;
		}

		/// <summary>
		/// Looks up this job in the cached application status list. A match marks the application
		/// as cancellable and stores its APPLICATIONID in Vacancies.AppID for the cancelapply
		/// request. A status entry equal to 8 then turns it into cancelled instead. With no status
		/// list or no match the flags are left as they are, so callers reset them first.
		/// </summary>
		protected void updateVac()
		{
			if (Vacancies.status != null)
			{
				datamap.retap re = Vacancies.status.data.Where(p => p.JOBID == item.JobID).FirstOrDefault();

				if (re != null)
				{
					Vacancies.cancancel = true;
					Vacancies.AppID = re.APPLICATIONID.ToString();

					if (re.statuses.Where(k => k.status == 8).FirstOrDefault() != null)
					{
						Vacancies.cancancel = false;
						Vacancies.cancelled = true;
					}
				}
			}
		}

		/// <summary>
		/// Clears the per-job application flags when the activity leaves the screen, so the next
		/// job shown starts from a clean state before OnResume recomputes them.
		/// </summary>
		protected override void OnStop()
		{
			base.OnStop();

			Vacancies.bApplied = false;
			Vacancies.cancancel = false;
			Vacancies.cancelled = false;
		}
		protected override void OnResume()
		{
			base.OnResume();

			// bApplied is a one-shot signal: it is cleared before use so the result dialog appears
			// once. cancancel takes the recorded Success value, and updateVac may then refine it
			// from the status list.
			if (Vacancies.bApplied)
			{
				Vacancies.bApplied = false;
				Vacancies.cancancel = Vacancies.Success;
				showCustomDialog(Vacancies.strMessage);
				updateVac();
			}
			else if (Vacancies.signedin)
			{
				// For a signed-in user the flags are reset and rebuilt from the status list,
				// because updateVac changes them only when it finds a matching entry.
				Vacancies.cancancel = false;
				Vacancies.cancelled = false;
				updateVac();
			}

			// Reload runs on every resume, including the first one after OnCreate. This keeps the
			// page and the apply button in step with the flags computed above.
			Reload();
		}

		/// <summary>
		/// Returns the body with the hidden related-jobs block removed, and clears
		/// Vacancies.strLinked. 20 is the length of "&lt;job_related hidden&gt;" and 14 the length
		/// of "&lt;/job_related&gt;", so "A&lt;job_related hidden&gt;x,y&lt;/job_related&gt;B"
		/// becomes "AB". A body without the marker is returned unchanged.
		/// </summary>
		public string strip()
		{
			string s = item.Body;
			string b = "";

			b = item.Body;
			int i = b.IndexOf("<job_related hidden>");
			Vacancies.strLinked = "";

			if (i != -1)
			{
				i += 20;
				int b2 = b.IndexOf("<", i);


				s = b.Substring(0, i-20) + b.Substring(b2+14);
			}

			return s ;
		}

		/// <summary>
		/// Works like strip, but also turns the comma list inside the hidden block into an SQL
		/// filter on reference prefixes, and puts the title and a rule in front. For "R1,R2" the
		/// filter is " reference like 'R1!%' or  reference like 'R2!%' ", with single quotes
		/// doubled. The filter is kept in Vacancies.strLinked only if at least one local job
		/// matches. Used for agency 3049 rendering and for the share e-mail.
		/// </summary>
		public string build()
		{
			string s = item.Body;
			string b = "";

			b = item.Body;
			int i = b.IndexOf("<job_related hidden>");
			Vacancies.strLinked = "";

			if (i != -1)
			{
				i += 20;
				int b2 = b.IndexOf("<", i);


				s = b.Substring(0, i - 20) + b.Substring(b2 + 14);
				string strLinks = b.Substring(i, b2 - i);

				string[] strList = strLinks.Split(',');

				string strL = "";

				// Every entry except the last gets a trailing "or". The last is appended after the
				// loop so the clause never ends with a dangling "or". A block with no comma yields
				// a single like clause.
				for (int ik = 0; ik < (strList.Length - 1); ik++)
				{
						strL =  strL + " reference like '" + strList[ik].Replace("'", "''") + "!%' or ";
				}

				strL = strL + " reference like '" + strList[strList.Length - 1].Replace("'", "''") + "!%' ";

				Vacancies.strLinked = strL;

				// Counts matching jobs in the local database to decide whether to keep the
				// linked-jobs filter or clear it.
				int sc = CSDatabase.GetScalar<int>("select Count(job.JobID) from job  where  " + strL);


				if (sc == 0)
					Vacancies.strLinked = "";
			}

			s = item.Title + "<hr/>" + s;

			return s;
		}

		/// <summary>
		/// Re-renders the job page and refreshes the button bar from the current Vacancies flags.
		/// It is called from OnResume and after a successful cancel or apply, so it must cope with
		/// running many times on the same activity.
		/// </summary>
		public void Reload()
		{
			string body = "";
			body = item.Body;

			// Viewed 1 is moved to 2, and the current category's Jobs count drops by one. No code
			// here sets Viewed back to 1, so this happens once per job. Favourites use 0 and are
			// left alone.
			if (item.Viewed == 1)
			{
				item.Viewed = 2;
				item.Save();

				if (Vacancies.currentCat != null)
				{
					Vacancies.currentCat.Jobs--;
					Vacancies.currentCat.Save();
					Vacancies.reduceforjob(0);
				}
			}

			// Per-agency body rewriting: 3049 gets build (title, rule, hidden block removed) and
			// 3091 gets strip.
			if (Vacancies.nAgency == 3049)
				body = build();

			if (Vacancies.nAgency == 3091)
				body = strip();

			string st = "";
			string f = "";

			// For agency 3151, a style block loads the Lato font from the app assets, and f
			// becomes a face attribute on the outer font tag.
			if (Vacancies.nAgency == 3151)
			{
				st = "<style>@font-face {font-family:Lato; src:url('file:///android_asset/Lato-Bold.ttf');   }</style>";
				f = "face='Lato'";
			}

			string header = "";

			if (Vacancies.nAgency == 3139)
				header = "<img src='LatestJobs.jpg' Width='100%'/>";

			if (Vacancies.nAgency == 3246)
			{
				string typ = "Long Term Contract";
				if (item.JobType != 1)
					typ = "Permanent";

				header = "<font face=\"" + f + "\"><p><b>" + item.Title + "</b><br/>" + item.Location + "<br/>" + typ + "<br/>" + "<font color='blue'>" + getsalary(item) + "</font>" + "<hr/>#" + item.Reference.Substring(0, item.Reference.IndexOf('!'))+ "<br/>" + item.Date.ToString("MMMM dd, yyyy") + "</p></font>";


				string addstr = "<div style ='position: relative; left:-5px'><center>";
				if (Vacancies.cancancel)
					addstr = addstr + "<p style='margin: 4px;'><a href='link://#contact'><img src='ContactUs.png' width='305' height='45' border='0' /></a></p></center></div><br/><br/><br/><br/><br/>";
				else
				{
					addstr = addstr + "<p style='margin: 4px;'><a href='link://#apply'><img src='ApplyJob.png' width='305' height='45' border='0' /></a></p>";
					addstr = addstr + "<p style='margin: 4px;'><a href='link://#contact'><img src='ContactUs.png' width='305' height='45' border='0' /></a></p></center></div><br/><br/><br/><br/><br/>";
				}

				body = body + addstr;
			}

			webItem.LoadDataWithBaseURL("file:///android_asset/", header + st + "<font " + f + " color='#" + Vacancies.TextColor.ToArgb().ToString("x").ToUpper().Substring(2) + "'>" + body + "</font>", "text/html", "utf-8", "");

			// Agency 3246 skips this block. For everyone else the bar colour is reapplied as in
			// OnCreate: ButtonColor by default, with fixed colours for the listed agencies.
			if (Vacancies.nAgency != 3246)
			{
				ImageButton btnApply = FindViewById<ImageButton>(Resource.Id.page2_button2);
				TableLayout gs = FindViewById<TableLayout>(Resource.Id.LinearLayoutG);
				gs.SetBackgroundColor(Vacancies.ButtonColor);

				if (Vacancies.nAgency == 3240)
					gs.SetBackgroundColor(Color.White);

				if (Vacancies.nAgency == 3198)
					gs.SetBackgroundColor(Color.Black);
					
				if (Vacancies.nAgency == 3142)
					gs.SetBackgroundColor(Color.ParseColor("#db7b39"));

				if (Vacancies.nAgency == 3038)
					gs.SetBackgroundColor(Color.ParseColor("#e5eff6"));

				if (Vacancies.nAgency == 3050)
					gs.SetBackgroundColor(Color.ParseColor("#098ec4"));

				if (Vacancies.nAgency == 3139)
					gs.SetBackgroundColor(Color.ParseColor("#ececec"));

				if (Vacancies.nAgency == 3132)
					gs.SetBackgroundColor(Color.ParseColor("#1e263a"));
					
				if (Vacancies.nAgency == 3140)
					gs.SetBackgroundColor(Color.White);

				if (Vacancies.nAgency == 3156)
					gs.SetBackgroundColor(Color.Transparent);

				if (Vacancies.nAgency == 3251 || Vacancies.nAgency == 3252)
					gs.SetBackgroundColor(Color.ParseColor("#818384"));

				// A cancelled application disables the button. The handler binding below still
				// runs, but a disabled button takes no clicks.
				if (Vacancies.cancelled)
				{
					btnApply.SetImageResource(Resource.Drawable.cancelled2);
					btnApply.Enabled = false;
				}

				// A cancellable application gets the cancel2 image and handlecancel; otherwise
				// handleapply is bound. Removing a handler before adding it keeps it from being
				// attached twice when Reload runs again.
				if (!Vacancies.cancelled && Vacancies.cancancel)
				{
					btnApply.SetImageResource(Resource.Drawable.cancel2);
					btnApply.Click -= handleapply;
					btnApply.Click -= handlecancel;
					btnApply.Click += handlecancel;
				}
				else
				{
					btnApply.Click -= handleapply;
					btnApply.Click += handleapply;
				}

				// The payslip button is disabled unless the job has a non-zero maximum salary in
				// GBP, matching the early returns in handlepayslip.
				if (Vacancies.bPayslip)
				{
					ImageButton btnap = FindViewById<ImageButton>(Resource.Id.page2_button2p);

					if (item.MaxSalary == 0 || item.CurrCode != "GBP")
					{
						btnap.SetImageResource(Resource.Drawable.calcdisabled);
						btnap.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Builds the screen in a fixed order: layout; job id (restored from the bundle when
		/// present); Job row; base.OnCreate with Caption already set; colours; favourite toggle;
		/// WebView setup; button handlers. Rendering the page is left to Reload through OnResume.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			// Below API level 11 the title bar is removed. Android requires this call to come
			// before SetContentView.
			if ((int)Build.VERSION.SdkInt < 11)
				RequestWindowFeature(WindowFeatures.NoTitle);
		
			// Chooses the layout: Page2a for 3246, Page2p when payslips are enabled, Page2
			// otherwise. The FindViewById calls below depend on which ids that layout contains.
			if (Vacancies.nAgency == 3246)
				SetContentView(Resource.Layout.Page2a);
			else if (Vacancies.bPayslip)
				SetContentView(Resource.Layout.Page2p);
			else
			{
				SetContentView(Resource.Layout.Page2);

				// Agencies 3139 and 3155 may have an extra button22 that toggles the favourite the
				// same way as the star, always using the "Favourites" spelling.
				if (Vacancies.nAgency == 3139 || Vacancies.nAgency == 3155)
				{
					ImageView button22 = FindViewById<ImageView>(Resource.Id.button22);

					if (button22 != null)
					{
						ImageView fava = FindViewById<ImageView>(Resource.Id.ImageFavP);

						button22.Click += delegate
						{
							string strF = "Favourites";

							if (item.Viewed == 0)
							{
								item.Viewed = 2;
								item.Save();
								fava.SetBackgroundResource(Resource.Drawable.Unfavourite);
								Toast.MakeText(this, Vacancies.nIRet == 1 ? "Tynnu oddi ffefrynnau" : "Removed from " + strF, ToastLength.Short).Show();
							}
							else
							{
								item.Viewed = 0;
								item.Save();
								fava.SetBackgroundResource(Resource.Drawable.Favourite);
								Toast.MakeText(this, Vacancies.nIRet == 1 ? "Yn ychwanegol at ffefrynnau" : "Added to " + strF, ToastLength.Short).Show();
							}
						};
					}
				}
			}

			// After a restart, the saved JobID and application flags are put back into Vacancies
			// before the job row is read.
			if (bundle != null)
			{
				Vacancies.JobID = bundle.GetInt("JobID");
				Vacancies.cancancel = bundle.GetBoolean("cancancel");
				Vacancies.cancelled = bundle.GetBoolean("cancelled");
			}

			// SetDB runs before the job row for Vacancies.JobID is read.
			SetDB();
			item = Job.ReadSafe(Vacancies.JobID);



			Caption = item.Title;


			// The reference is kept in Vacancies.strJobRef for the CallJob and applyjob requests.
			Vacancies.strJobRef = item.Reference;

			if (Vacancies.nAgency == 3027 || Vacancies.nAgency == 3030 || Vacancies.nAgency == 3049)
				Caption = "Job Details";

			base.OnCreate(bundle);

			string body = "";

			var layout = (ViewGroup)Window.DecorView;
			WebViewClientEx wvc = new WebViewClientEx();

			// The banner takes the tint colour and also toggles the favourite, sharing togglefav
			// with the star image.
			View V = FindViewById<View>(Resource.Id.textbanner);
			V.SetBackgroundColor(Vacancies.TintColor);

			if (Vacancies.nAgency != 3246)
			{
				TableLayout gs = FindViewById<TableLayout>(Resource.Id.LinearLayoutG);
				gs.SetBackgroundColor(Vacancies.ButtonColor);

				if (Vacancies.nAgency == 3240)
					gs.SetBackgroundColor(Color.White);
					
				if (Vacancies.nAgency == 3198)
					gs.SetBackgroundColor(Color.Black);

				if (Vacancies.nAgency == 3172)
					gs.SetBackgroundColor(Color.White);

				if (Vacancies.nAgency == 3142)
					gs.SetBackgroundColor(Color.ParseColor("#db7b39"));

				if (Vacancies.nAgency == 3038)
					gs.SetBackgroundColor(Color.ParseColor("#e5eff6"));

				if (Vacancies.nAgency == 3050)
					gs.SetBackgroundColor(Color.ParseColor("#098ec4"));

				if (Vacancies.nAgency == 3139)
					gs.SetBackgroundColor(Color.ParseColor("#ececec"));

				if (Vacancies.nAgency == 3132)
					gs.SetBackgroundColor(Color.ParseColor("#1e263a"));
					
				if (Vacancies.nAgency == 3140)
					gs.SetBackgroundColor(Color.White);

				if (Vacancies.nAgency == 3156)
					gs.SetBackgroundColor(Color.Transparent);

				if (Vacancies.nAgency == 3251 || Vacancies.nAgency == 3252)
					gs.SetBackgroundColor(Color.ParseColor("#818384"));
			}

			// The star shows Favourite only when Viewed is 0; any other value shows Unfavourite.
			ImageView fav = FindViewById<ImageView>(Resource.Id.ImageFavP);

			fav.SetBackgroundResource(Resource.Drawable.Unfavourite);
			if (item.Viewed == 0)
				fav.SetBackgroundResource(Resource.Drawable.Favourite);

			fav.Visibility = ViewStates.Visible;

			string strFavs = "Favourites";
			if (Vacancies.nAgency == 3168)
				strFavs = "Favorites";

			// Toggles Viewed between 0 (favourite) and 2 and saves the row each time. The toast
			// text switches when Vacancies.nIRet is 1, and agency 3168 uses the "Favorites"
			// spelling.
			EventHandler togglefav = delegate
			{
				if (item.Viewed == 0)
				{
					item.Viewed = 2;
					item.Save();
					fav.SetBackgroundResource(Resource.Drawable.Unfavourite);
					Toast.MakeText(this, Vacancies.nIRet == 1 ? "Tynnu oddi ffefrynnau" : "Removed from " + strFavs, ToastLength.Short).Show();
				}
				else
				{
					item.Viewed = 0;
					item.Save();
					fav.SetBackgroundResource(Resource.Drawable.Favourite);
					Toast.MakeText(this, Vacancies.nIRet == 1 ? "Yn ychwanegol at ffefrynnau" : "Added to " + strFavs, ToastLength.Short).Show();
				}
			};

			fav.Click += togglefav;
			V.Click += togglefav;

			// JavaScript and automatic window opening are enabled, and the cache and history are
			// cleared before any content loads. Navigation inside the page is handed to
			// WebViewClientEx.
			webItem = FindViewById<WebView>(Resource.Id.webView1);
			webItem.SetWebChromeClient(new WebChromeClient());
			webItem.SetWebViewClient(wvc);
			webItem.Settings.JavaScriptEnabled = true;
			webItem.ClearCache(true);
			webItem.ClearHistory();
			webItem.Settings.JavaScriptCanOpenWindowsAutomatically = true;

			// The window background is either the shared background drawable or plain WindowColor,
			// depending on Vacancies.bWebImages.
			if (Vacancies.bWebImages)
				layout.SetBackgroundDrawable(Vacancies.background);
			else
				layout.SetBackgroundColor(Vacancies.WindowColor);

			if (Vacancies.nAgency != 3246)
			{
				ImageButton btnTweet = FindViewById<ImageButton>(Resource.Id.page2_button5);
				// Opens a tweet intent in the browser, with the URL-encoded job title and a link
				// carrying the agency number.
				handletweet = delegate
				{
					Android.Net.Uri u = Android.Net.Uri.Parse("https://twitter.com/intent/tweet?text=New Job : " + HttpUtility.UrlEncode(item.Title) + "&url=http://www.app-host.example/app.aspx?refNumber=" + Vacancies.nAgency.ToString());
					StartActivity(new Intent(Intent.ActionView, u));
				};
				btnTweet.Click += handletweet;

				ImageButton btnShare = FindViewById<ImageButton>(Resource.Id.page2_button6);
				// Shares the job as HTML e-mail text built by build(), which also refreshes
				// Vacancies.strLinked. If no app can handle the chooser, a toast is shown instead.
				handleshare = delegate
				{
					Intent email = new Intent(Android.Content.Intent.ActionSend);
					email.SetType("text/html");
					email.PutExtra(Android.Content.Intent.ExtraEmail, new[] { "" });

					email.PutExtra(Android.Content.Intent.ExtraSubject, item.Title);

					email.PutExtra(Android.Content.Intent.ExtraText, Html.FromHtml(build()));

					try
					{
						StartActivity(Intent.CreateChooser(email, "Send mail..."));
					}
					catch (Android.Content.ActivityNotFoundException)
					{
						Toast.MakeText(this, "There are no email clients installed.", ToastLength.Short).Show();
					}
				};
				btnShare.Click += handleshare;

				ImageButton btnRefer = FindViewById<ImageButton>(Resource.Id.page2_button4);
				// Referral needs a signed-in user. Otherwise the register prompt appears in the
				// message dialog, whose OK button then opens Social.
				handlerefer = delegate
				{
					if (Vacancies.signedin)
					{
						Intent ri = new Intent(this, typeof(refer));
						ri.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
						StartActivity(ri);
					}
					else
						showCustomDialog(getCustomString(Vacancies.nIRet == 1 ? Resource.String.referregister_cy : Resource.String.referregister));
				};
				btnRefer.Click += handlerefer;

				if (Vacancies.bPayslip)
				{
					ImageButton btnPay = FindViewById<ImageButton>(Resource.Id.page2_button2p);

					if (item.MaxSalary == 0 || item.CurrCode != "GBP")
					{
						btnPay.SetImageResource(Resource.Drawable.calcdisabled);
						btnPay.Enabled = false;
					}

					// Turns MaxSalary into the rate the calculator reads from Vacancies.Rate,
					// dividing type 2, 3, 4 and 5 amounts by 7.5, 37.5, 150 and 1800. A type-5
					// salary of 27000 gives 15, and a type-2 salary of 120 gives 16. Other types
					// leave Rate unchanged. Zero or non-GBP salaries return without opening the
					// calculator.
					handlepayslip = delegate
					{
						if (item.MaxSalary == 0)
							return;

						if (item.CurrCode != "GBP")
							return;

						switch (item.SalaryType)
						{
						case 1:
							Vacancies.Rate = Math.Round(item.MaxSalary, 2).ToString();
							break;
						case 2:
							Vacancies.Rate = Math.Round(item.MaxSalary / 7.5m, 2).ToString();
							break;
						case 3:
							Vacancies.Rate = Math.Round(item.MaxSalary / 37.5m, 2).ToString();
							break;
						case 4:
							Vacancies.Rate = Math.Round(item.MaxSalary / 150m, 2).ToString();
							break;
						case 5:
							Vacancies.Rate = Math.Round(item.MaxSalary / 1800m, 2).ToString();
							break;
						}

						// Stores 0 under "Monthly" before the calculator activity starts.
						NSUserDefaults.StandardUserDefaults.SetInt(0, "Monthly");
						Intent pi = new Intent(this, typeof(payecalculator));
						pi.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
						StartActivity(pi);
					};
					btnPay.Click += handlepayslip;
				}

				ImageButton btnCall = FindViewById<ImageButton>(Resource.Id.page2_button3);
				// Works in two modes. With Vacancies.callus, the phone dials the first office
				// number directly, or tells the user to ring it on devices that are not phones.
				// Otherwise, a signed-in user with a phone number on file posts a CallJob request
				// with the job reference and the current filters. A non-zero errorCode replaces
				// the default reply with the server's errorMessage.
				handlecallme = delegate
				{
					string s = "";

					if (Vacancies.callus)
					{
						Agency a = Agency.ReadSafe(Vacancies.nAgency);

						if (!Vacancies.IsPhone(this))
						{
							showCustomDialog("Please Ring " + a.Offices[0].Telephone);
							return;
						}

						s = a.Offices[0].Telephone;

						// Agencies 3056 and 3098 may put their own number in a hidden "<job_call
						// hidden>" block, 17 characters long. Spaces are removed and the number is
						// put in international form: "00353 123" becomes "+353123", and "0123 456"
						// becomes "+44123456".
						if (Vacancies.nAgency == 3056 || Vacancies.nAgency == 3098)
						{
							int i = item.Body.IndexOf("<job_call hidden>");

							if (i != -1)
							{
								i += 17;
								int b2 = item.Body.IndexOf("<", i);

								s = item.Body.Substring(i, b2 - i).Trim().Replace(" ", "");
								if (s.Substring(0, 2) == "00")
									s = "+" + s.Substring(2);
								else if (s.Substring(0, 1) == "0")
									s = "+44" + s.Substring(1);
							}
						}

						Intent call = new Intent(Intent.ActionCall);
						call.SetData(Android.Net.Uri.Parse("tel:" + s));
						StartActivity(call);
						return;
					}

					if (Vacancies.signedin)
					{
						User u = User.ReadSafe(1);

						if (u != null)
						{
							Vacancies.strGUID = u.GUID;

							// A missing or "Not Supplied" phone number opens dialog 4, which sends
							// the user to Profile.
							if (string.IsNullOrEmpty(Vacancies.strPhoneNo) || Vacancies.strPhoneNo == "Not Supplied")
							{
								ShowDialog(4);
								return;
							}

							string strR = Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=CallJob&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId + "&Ref=" + HttpUtility.UrlEncode(Vacancies.strJobRef), "Filters", Vacancies.SendFilters(), false);

							// An empty reply is reported as no connection, without being parsed.
							if (string.IsNullOrEmpty(strR))
							{
								showCustomDialog("There has been a problem. No connection?");
								return;
							}

							deviceresult dev = JsonConvert.DeserializeObject<deviceresult>(strR);

							string strText = "One of our consultants will call you shortly";

							if (dev.errorCode != 0)
								strText = dev.errorMessage;

							showCustomDialog(strText);
						}
					}
					else
						showCustomDialog(getCustomString(Vacancies.nIRet == 1 ? Resource.String.needregister_cy : Resource.String.needregister));
				};
				btnCall.Click += handlecallme;

				ImageButton btnApply = FindViewById<ImageButton>(Resource.Id.page2_button2);

				// For signed-in users, agency 3108 first requires every ExtraGeneral value to be
				// filled in. The CV list is then fetched once and cached in Vacancies.myCV and
				// CV.json. With at least one CV, the user picks one in CVList. With none, dialog 3
				// (bForceApply, CV required) or dialog 1 (confirm applying without a CV) is shown.
				handleapply = delegate
				{
					if (Vacancies.signedin)
					{
						if (Vacancies.nAgency == 3108)
						{
							string extra = NSUserDefaults.StandardUserDefaults.StringForKey("ExtraGeneral");

							if (!string.IsNullOrEmpty(extra))
							{
								// Each token renders as "name": "value" and is split on ':'. For
								// example, "txtFirst_Name": "" yields the field name "First Name"
								// and an empty value, which stops the apply with a prompt naming
								// that field.
								foreach (JToken tok in JsonConvert.DeserializeObject<JContainer>(extra))
								{
									string[] parts = tok.ToString().Split(':');
									parts[0] = parts[0].Replace("\"", "").Replace("_", " ").Replace("txt", "");
									parts[1] = parts[1].Replace("\"", "").Trim();

									if (string.IsNullOrEmpty(parts[1]))
									{
										RunOnUiThread(() => showCustomDialog("Please fill in your Extra Details and Update for " + parts[0]));
										return;
									}
								}
							}
							else
							{
								RunOnUiThread(() => showCustomDialog("Please fill in your Extra Details and Update"));
								return;
							}
						}

						string s = "";
						User u = User.ReadSafe(1);

						if (u != null)
						{
							Vacancies.strGUID = u.GUID;
							// The CV list is requested only when nothing is cached. A failed or
							// error reply leaves myCV null, and the flow falls through to the
							// no-CV dialogs.
							if (Vacancies.myCV == null)
							{
								s = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + Vacancies.strGUID, null, false);
								if (!string.IsNullOrEmpty(s))
								{
									cvresult cvr = JsonConvert.DeserializeObject<cvresult>(s);

									if (cvr.errorCode == 0)
									{
										Vacancies.myCV = cvr;
										StreamWriter sw = new StreamWriter(Path.Combine(Vacancies.strPath, "CV.json"));
										sw.Write(s); sw.Close();
									}
								}
							}

							if (Vacancies.myCV != null && Vacancies.myCV.data.Count > 0)
							{
								Intent ci = new Intent(this, typeof(CVList));
								ci.PutExtra("Select", "true");
								ci.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
								StartActivity(ci);
								return;
							}

							if (Vacancies.bForceApply)
								showApplyWithout2("Apply");
							else
								showApplyWithout("Apply");
						}
					}
					else
						showCustomDialog(getCustomString(Vacancies.nIRet == 1 ? Resource.String.apply_cy : Resource.String.apply));
				};

				// Cancels the application identified by Vacancies.AppID and reports the server's
				// result. On success it refreshes the status list so that updateVac and Reload
				// show the cancelled state.
				handlecancel = delegate
				{
					if (Vacancies.signedin)
					{
						User u = User.ReadSafe(1);

						if (u != null)
						{
							Vacancies.strGUID = u.GUID;

							string s = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=cancelapply&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId + "&ID=" + Vacancies.AppID, null, false);

							if (string.IsNullOrEmpty(s))
								return;

							statusresult1 sr = JsonConvert.DeserializeObject<statusresult1>(s);

							string strText = "Your Application has been Cancelled.";

							if (sr.errorCode != 0)
								strText = sr.errorMessage;

							showCustomDialog(strText);

							if (sr.errorCode == 0)
							{
								string strS = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=jobstatus&GUID=" + Vacancies.strGUID, null, false);

								if (!string.IsNullOrEmpty(strS))
								{
									statusresult srr = JsonConvert.DeserializeObject<statusresult>(strS);

									if (srr.errorCode == 0)
									{
										if ((srr.data != null) && (srr.data.Count > 0))
										{
											foreach (retap r in srr.data)
											{
												// Server job ids are mapped to local rows, and a
												// lookup result of 0 marks a job not held locally.
												// Those entries are removed walking backwards, so
												// RemoveAt does not skip the next item.
												int nID = CSDatabase.GetScalar<int>(string.Format("select jobid from job where JobID='{0}'", r.JOBID.ToString()));
												r.JOBID = nID;
											}

											for (int i = srr.data.Count - 1; i >= 0; i--)
											{
												if (srr.data[i].JOBID == 0)
													srr.data.RemoveAt(i);
											}
										}

										// The refreshed list is written to App.json and becomes
										// Vacancies.status, the list updateVac reads.
										StreamWriter sw = new StreamWriter(Path.Combine(Vacancies.strPath, "App.json"));
										sw.Write(JsonConvert.SerializeObject(srr));
										sw.Close();

										// cancelled stays true whatever updateVac finds, so Reload
										// disables the button. updateVac can still set AppID and
										// cancancel from the refreshed entry.
										Vacancies.status = srr;
										Vacancies.cancancel = false;
										Vacancies.cancelled = true;

										updateVac();

										Reload();

										if (Vacancies.cancelled)
											btnApply.SetImageResource(Resource.Drawable.cancelled2);
									}
								}
							}
						}
					}
					else
						showCustomDialog(getCustomString(Vacancies.nIRet == 1 ? Resource.String.apply_cy : Resource.String.apply));
				};

				// Initial button state. Reload recomputes it on every resume.
				if (Vacancies.cancelled)
				{
					btnApply.SetImageResource(Resource.Drawable.cancelled2);
					btnApply.Enabled = false;
				}

				if (!Vacancies.cancelled && Vacancies.cancancel)
				{
					btnApply.SetImageResource(Resource.Drawable.cancel2);
					btnApply.Click += handlecancel;
				}
				else
				{
					btnApply.Click -= handleapply;
					btnApply.Click += handleapply;
				}
			}

			body = item.Body;
			webItem.Settings.JavaScriptEnabled = true;

			if (item.Viewed == 1)
			{
				item.Viewed = 2;
				item.Save();

				if (Vacancies.currentCat != null)
				{
					Vacancies.currentCat.Jobs--;
					Vacancies.currentCat.Save();
					Vacancies.reduceforjob(0);
				}
			}

			if (Vacancies.nAgency == 3049)
				body = build();

			if (Vacancies.nAgency == 3091)
				body = strip();

			if (Build.VERSION.SdkInt == BuildVersionCodes.IceCreamSandwichMr1)
				webItem.SetBackgroundColor(Vacancies.WindowColor);
			else
				webItem.SetBackgroundColor(Color.Transparent);

			if ((int)Build.VERSION.SdkInt >= 11)
				webItem.SetLayerType(LayerType.Software, null);
		}

		/// <summary>
		/// Handles links clicked inside the job page. view.Context is cast to AgencyJobItem, so
		/// this client works only inside this activity. Every URL returns true, so the WebView
		/// never navigates away from the rendered job. Known pseudo-links run the same actions as
		/// the native buttons.
		/// </summary>
		public class WebViewClientEx : WebViewClient
		{
			public override void OnPageFinished (WebView view, string url)
			{
				// Pages other than the asset base URL are also passed to ShouldOverrideUrlLoading,
				// so a link that does load as a page still triggers its action.
				if (!url.Equals ("file:///android_asset/")) {
					ShouldOverrideUrlLoading (view, url);
				}
			}

			public override bool ShouldOverrideUrlLoading (Android.Webkit.WebView view, string request)
			{
				AgencyJobItem vc = (AgencyJobItem)view.Context;

				string strreq = request.Replace ("http://www.app-host.example/http://www.app-host.example/", "link://");

				System.Console.WriteLine (strreq);
				if (strreq == "link://#tweet") {
					view.StopLoading ();

					Android.Net.Uri u = Android.Net.Uri.Parse ("https://twitter.com/intent/tweet?text=New Job : " + HttpUtility.UrlEncode(vc.item.Title) + "&url=http://www.app-host.example/app.aspx?refNumber=" + Vacancies.nAgency.ToString ());
					vc.StartActivity (new Intent (Intent.ActionView, u));
					return true;
				}

				if (strreq == "link://#contact") {
					view.StopLoading ();

					NSUserDefaults.StandardUserDefaults.SetString ("Yes", "Job");
					Intent i = new Intent (vc, typeof(ContactUs));
					i.SetFlags (ActivityFlags.NewTask | ActivityFlags.SingleTop);
					vc.StartActivity (i);
					return true;
				}

				// Mirrors handlecallme, except that after dialing or after the "Please Ring"
				// message it falls through to the shared return instead of returning early.
				if (strreq == "link://#callme") {
					view.StopLoading ();

					string s = "";

					if (Vacancies.callus) {

						Agency a = Agency.ReadSafe (Vacancies.nAgency);

						if (!Vacancies.IsPhone (vc)) {
							vc.showCustomDialog ("Please Ring " + a.Offices[0].Telephone);
						}
						else 
						{
							s = a.Offices [0].Telephone;

							if (Vacancies.nAgency == 3056 || Vacancies.nAgency == 3098) {
								int i = vc.item.Body.IndexOf ("<job_call hidden>");

								if (i != -1) {
									i += 17;
									int b2 = vc.item.Body.IndexOf ("<", i);


									s = vc.item.Body.Substring (i, b2 - i).Trim ().Replace (" ", "");
									if (s.Substring (0, 2) == "00") {
										s = "+" + s.Substring (2);
									} else if (s.Substring (0, 1) == "0") {
										s = "+44" + s.Substring (1);
									}
								}
							}

							Intent call = new Intent (Intent.ActionCall);

							call.SetData (Android.Net.Uri.Parse ("tel:" + s));

							vc.StartActivity (call);
						}

					}
					else if (Vacancies.signedin) {
						User u = User.ReadSafe (1);

						if (u != null) {
							Vacancies.strGUID = u.GUID;

							if (string.IsNullOrEmpty (Vacancies.strPhoneNo) || Vacancies.strPhoneNo == "Not Supplied") {
								vc.ShowDialog (4);
								return true;
							}

							string strReq = Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=CallJob&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId + "&Ref=" + HttpUtility.UrlEncode(Vacancies.strJobRef);

							string strR = Vacancies.uploadWeb (strReq, "Filters", Vacancies.SendFilters (), false);


							if (string.IsNullOrEmpty (strR)) {
								vc.showCustomDialog ("There has been a problem. No connection?");
								return true;
							}

							deviceresult dev = JsonConvert.DeserializeObject<deviceresult> (strR);


							string strText = "One of our consultants will call you shortly";

							if (dev.errorCode != 0) {
								strText = dev.errorMessage;
							}


							vc.showCustomDialog (strText);
						}
					} else
						vc.showCustomDialog (vc.getCustomString (Resource.String.needregister));


					return true;
				}

				// Mirrors handlecancel: cancel request, status refresh, App.json rewrite, then
				// updateVac and Reload on the hosting activity.
				if (strreq == "link://#cancel") {
					view.StopLoading ();

					if (Vacancies.signedin) {
						User u = User.ReadSafe (1);

						if (u != null) {
							Vacancies.strGUID = u.GUID;

							string strReq = Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=cancelapply&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId + "&ID=" + Vacancies.AppID;

							string s = Vacancies.GetWeb (strReq, null, false);


							if (string.IsNullOrEmpty (s)) {
								return true;
							}


							statusresult1 sr = JsonConvert.DeserializeObject<statusresult1> (s);


							string strText = "Your Application has been Cancelled.";

							if (sr.errorCode != 0) {
								strText = sr.errorMessage;
							}
							vc.showCustomDialog (strText);

							if (sr.errorCode == 0) {

								string strS = Vacancies.GetWeb (Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=jobstatus&GUID=" + Vacancies.strGUID, null, false);

								if (!string.IsNullOrEmpty (strS)) {
									statusresult srr = JsonConvert.DeserializeObject<statusresult> (strS);

									if (srr.errorCode == 0) {

										if ((srr.data != null) && (srr.data.Count > 0)) {
											foreach (retap r in srr.data) {
												int nID = CSDatabase.GetScalar<int> (string.Format ("select jobid from job where JobID='{0}'",r.JOBID.ToString()));
												r.JOBID = nID;
											}

											for (int i = srr.data.Count - 1; i >= 0; i--) {
												if (srr.data [i].JOBID == 0)
													srr.data.RemoveAt (i);
											}
										}

										StreamWriter sw = new StreamWriter (Path.Combine (Vacancies.strPath, "App.json"));
										sw.Write (JsonConvert.SerializeObject (srr));
										sw.Close ();

										Vacancies.status = srr;
										Vacancies.cancancel = false;
										Vacancies.cancelled = true;
										
										//update AgencyJobItem
										vc.updateVac ();

										vc.Reload ();
									}
								}

							}
						}
					} else
						vc.showCustomDialog (vc.getCustomString (Vacancies.nIRet == 1 ? Resource.String.apply_cy : Resource.String.apply));


					return true;
				}

				// Opens the Similar screen without stopping the load first.
				if (strreq == "hlink://#similar") {
					Intent i = new Intent(vc, typeof(Similar));
					i.SetFlags (ActivityFlags.NewTask | ActivityFlags.SingleTop);
					vc.StartActivity(i);
					return true;
				}

				if (strreq == "link://#email") {
					Intent email = new Intent(Android.Content.Intent.ActionSend);
					email.SetType("text/html");
					email.PutExtra(Android.Content.Intent.ExtraEmail, new[] { "" });

					email.PutExtra(Android.Content.Intent.ExtraSubject, vc.item.Title);

					email.PutExtra(Android.Content.Intent.ExtraText, Html.FromHtml(vc.build ()));

					try
					{
						vc.StartActivity(Intent.CreateChooser(email, "Send mail..."));
					}
					catch (Android.Content.ActivityNotFoundException)
					{
						Toast.MakeText(vc, "There are no email clients installed.", ToastLength.Short).Show();
					}
					return true;
				}

				if (strreq == "link://#refer") {
					if (Vacancies.signedin)
					{
						Intent i = new Intent(vc, typeof(refer));
						i.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
						vc.StartActivity(i);
					}
					else
						vc.showCustomDialog(vc.getCustomString(Resource.String.referregister));
					return true;
				}

				// Mirrors handleapply, without the agency 3108 extra-details check.
				if (strreq == "link://#apply") {
					view.StopLoading ();
					if (Vacancies.signedin) {
						string s = "";
						User u = User.ReadSafe (1);

						if (u != null) {
							Vacancies.strGUID = u.GUID;
							if (Vacancies.myCV == null) {
								s = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + Vacancies.strGUID, null,false);
								if (!string.IsNullOrEmpty(s)) {
									cvresult cvr = JsonConvert.DeserializeObject<cvresult>(s);

									if (cvr.errorCode == 0) {
										Vacancies.myCV = cvr;
										StreamWriter sw = new StreamWriter(Path.Combine(Vacancies.strPath, "CV.json"));
										sw.Write(s); sw.Close();
									}
								}
							}

							if (Vacancies.myCV != null && Vacancies.myCV.data.Count > 0) {
								Intent i = new Intent (vc, typeof(CVList));
								i.PutExtra ("Select", "true");
								i.SetFlags (ActivityFlags.NewTask | ActivityFlags.SingleTop);
								vc.StartActivity (i);
								return true;
							}
							else
							{
								if (Vacancies.bForceApply)
									vc.showApplyWithout2 ("Apply");
								else
									vc.showApplyWithout ("Apply");
							}
							return true;
						}
					} else
						vc.showCustomDialog (vc.getCustomString (Resource.String.apply));

					return true;
				}



				// A mailto link opens a plain-text e-mail chooser addressed to the link's address,
				// with the job title as the subject. As with every URL, true is then returned.
				if (strreq.StartsWith ("mailto:")) {
					string strMail = strreq.Replace ("mailto:", "");

					Intent i = new Intent (Intent.ActionSend);
					i.SetType ("text/plain");
					i.PutExtra (Intent.ExtraSubject, vc.item.Title);
					i.PutExtra (Intent.ExtraEmail, new string[] { strMail });
					vc.StartActivity (Intent.CreateChooser (i, "Send Email"));


				}

				System.Console.WriteLine(strreq);
				return true;

			}
		}

		/// <summary>
		/// Managed dialogs are built once per id and then reused; only MESSAGE_DIALOG has its text
		/// refreshed in OnPrepareDialog. Id 4 asks for a phone number and opens Profile, id 3
		/// blocks applying without a CV, and id 1 offers to apply without one.
		/// </summary>
		protected override Dialog OnCreateDialog (int id)
		{

			switch (id) {
			case 4:
				AlertDialog.Builder nk = new AlertDialog.Builder (this);
				nk.SetMessage ("Please enter a valid phone number in your profile");
				nk.SetNegativeButton (Vacancies.Find("Close",0), delegate {
					Intent i = new Intent(this,typeof(Profile));
					StartActivity(i);
				});
				return nk.Create();
			case 3:
				AlertDialog.Builder no = new AlertDialog.Builder (this);
				no.SetMessage ("You can not Apply Without a CV");
				no.SetNegativeButton (Vacancies.Find("Close",0), delegate {
				});
				no.SetPositiveButton ("Upload CV", delegate {
					Intent intent = new Intent(this, typeof(CVList));
					intent.PutExtra("Select", "false");
					intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
					StartActivity(intent);
				});
				return no.Create();
			case 1:
				AlertDialog.Builder n = new AlertDialog.Builder (this);
				n.SetMessage ("Apply Without CV");
				n.SetNeutralButton ("Upload CV", delegate {
					Intent intent = new Intent(this, typeof(CVList));
					intent.PutExtra("Select", "false");
					intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
					StartActivity(intent);
				});
				n.SetNegativeButton (Vacancies.Find("Close",0), delegate {
				});
				// Relies on Vacancies.strGUID having been set by the apply handler before this
				// dialog opened. Sends CVID=0 with the job reference and JobID. On success the
				// status list is refreshed, re-mapped to local ids and saved, as in the cancel
				// path.
				n.SetPositiveButton (Resource.String.yes, delegate {
				

					string strR = Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=applyjob&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId + "&Ref=" + HttpUtility.UrlEncode(Vacancies.strJobRef) + "&CVID=0&ID=" + Vacancies.JobID.ToString(),"Filters",Vacancies.SendFilters (),false);


					// An empty reply leaves the screen unchanged and shows no message.
					if (!string.IsNullOrEmpty (strR)) {
						statusresult1 sr = JsonConvert.DeserializeObject<statusresult1> (strR);

						string strText = "Your job application has been received.";

						if (sr.errorCode != 0) {
							strText = sr.errorMessage;
						} else 
						{
							string strS = Vacancies.GetWeb (Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=jobstatus&GUID=" + Vacancies.strGUID, null, false);

							if (!string.IsNullOrEmpty (strS)) {

								statusresult srr = JsonConvert.DeserializeObject<statusresult> (strS);

								if (srr != null) {
									if (srr.errorCode == 0) {
										if ((srr.data != null) && (srr.data.Count > 0)) {
											foreach (retap r in srr.data) {
												int nID = CSDatabase.GetScalar<int> (string.Format ("select jobid from job where JobID={0}",r.JOBID.ToString()));
												r.JOBID = nID;
											}

											for (int i = srr.data.Count - 1; i >= 0; i--) {
												if (srr.data [i].JOBID == 0)
													srr.data.RemoveAt (i);
											}
										}

										StreamWriter sw = new StreamWriter (Path.Combine (Vacancies.strPath, "App.json"));
										sw.Write (JsonConvert.SerializeObject (srr));
										sw.Close ();

										Vacancies.status = srr;
									}
								}
							}

						}
						// cancancel follows the apply result first. updateVac then refines it from
						// the refreshed status list before Reload redraws the button.
						Vacancies.cancancel = sr.errorCode == 0;
						//update AgencyJobItem
						updateVac();

						showCustomDialog (strText);

						Reload ();
					}
				});
				return n.Create();
			case MESSAGE_DIALOG:
				AlertDialog.Builder ml = new AlertDialog.Builder (this);
				// A blank placeholder message makes the AlertDialog include a message view, which
				// OnPrepareDialog later fills with dialogMessage.
				ml.SetMessage ("                                 ");
				ml.SetPositiveButton (Resource.String.ok, delegate {
					// The second if is the body of the first. OK opens Social only when the
					// message is not a "Please Ring" notice and the user is not signed in.
					if (dialogMessage.IndexOf("Please Ring") == -1)
					if (!Vacancies.signedin)
					{
						Intent ri = new Intent(this,typeof(Social));
						ri.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
						StartActivity(ri);
					}
				});
				return ml.Create();

			default:
				return base.OnCreateDialog (id);
			}
		}

		/// <summary>
		/// Runs before each showing of a managed dialog. For the message dialog it installs the
		/// latest text and records the dialog so dismissDialog can close it.
		/// </summary>
		protected override void OnPrepareDialog (int id, Dialog dialog, Bundle args)
		{
			if (id == MESSAGE_DIALOG) {
				((AlertDialog)dialog).SetMessage (dialogMessage);
				currentDialog = dialog;
			} else
				base.OnPrepareDialog (id, dialog, args);
		}

		/// <summary>
		/// Closes any visible message dialog, then shows it again with new text. dialogMessage must
		/// be set before ShowDialog, because OnPrepareDialog reads it.
		/// </summary>
		protected void showCustomDialog (String text)
		{
			dismissDialog ();
			dialogMessage = text;
			ShowDialog (MESSAGE_DIALOG);
		}

		/// <summary>
		/// Shows dialog 3, the CV-required notice, after closing any visible message dialog.
		/// </summary>
		protected void showApplyWithout2 (String text)
		{
			dismissDialog ();
			dialogMessage = text;
			ShowDialog (3);
		}

		/// <summary>
		/// Shows dialog 1, the apply-without-CV confirmation, after closing any visible message
		/// dialog.
		/// </summary>
		protected void showApplyWithout (String text)
		{
			dismissDialog ();
			dialogMessage = text;
			ShowDialog (1);
		}

		protected void dismissDialog ()
		{
			if (currentDialog != null) {
				if (currentDialog.IsShowing) {
					currentDialog.Dismiss ();
				}
			}
		}

		/// <summary>
		/// Public wrapper so WebViewClientEx can read string resources through the activity.
		/// </summary>
		public string getCustomString(int id)
		{
			return GetString(id);
		}

		public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
		{
			Vacancies.Menus(menu);

			return true;
		}

		/// <summary>
		/// Passes the chosen item id to the shared menu handler with -1 as the third argument, then
		/// closes this job screen whichever item was chosen.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int i = item.ItemId;
			Vacancies.DoMenu(this,i,-1);
			Finish();

			return true;
		}
	}
}

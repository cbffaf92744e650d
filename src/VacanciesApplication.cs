using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;
using Newtonsoft.Json;
using Vici.CoolStorage;
using datamap;
using connex;

namespace belreria
{
	/// <summary>
	/// Android creates this once per process before any activity, so the static fields last until
	/// the process dies; Regen reads the user back afterwards.
	/// </summary>
	[Application]
	public class Vacancies : Application
	{
		public static int nAgency, nLayout, screen, nLastScreen, nLang, nIRet, signID, ats;
		public static int JobID, CatID, StoryID, NewsCatID, ContactCatID, ContactID, ExpenseCatID, IndustryID, nBranch;
		public static int nBadge, newBadge, oBadge, documenttype, FileAdded, ExpenseRow;
		public static int BookingID = -1;
		public static double maxRange, maxValue, minValue;
		public static bool bImages, bWebImages, bTableViews, V1, bSocial, restart, bTemp, bTypes, callus, bCallme, bRefer, bPayslip;
		public static bool bDiag, bNeg, bSlider, bAvailable, bEmail, bTweet, bSimilar, bForceApply, bExtra, bExtra2, bCitz, bNick, bNews, bSalary, bFilters;
		public static bool bLinkedReg, cancancel, cancelled, ballowed, signedin, bSwitch, Bad, bPhone, bJob, bApplied, Success, advance;
		public static bool bEnteredNoSync, bInEdit, bSend, bFromAvail, bFromAvailable, bFromcallme;
		/// <summary>
		/// Synced starts true, so the first StoreAvail also saves the fallback copy.
		/// </summary>
		public static bool Synced = true;
		public static Color TitleColor, TintColor, WindowColorA, MenuColor, WindowColor, TextColor, HeadlineColor, ButtonColor;
		public static string dropboxAppKey, agency_guid, Token, Twitter, strGUID, DeviceId, strPhoneNo, strPassword, strCitizen, strCitvalue, strExtra;
		public static string strAPI, strApp, strPath, strProdUrl, strProduction, strDrop, strDropFile, strBookings, dropurl;
		public static string strJobRef, AppID, strMessage, strLinked, Rate, currency, Category;
		public static string[] strIndustry = new string[0];
		public static DateTime ExpenseDate = DateTime.Today, lasttime;
		public static datamap.ExpenseClaim ExpenseClaim;
		public static Receipt selected;
		public static Availability bookings;
		public static statusresult status;
		public static cvresult myCV;
		public static JobCat currentCat;
		public static Job currentJob;
		public static Oppts opp;
		public static Bitmap[] images = new Bitmap[20];
		public static BitmapFactory.Options options;
		public static BitmapDrawable background, background2, SelectBg;
		public static BadgeView bv, nv, ov;
		public static View ib, nb, ob;
		public static Activity Main;
		public static ProgressDialog progress;
		public static LinkedINSharp.LinkedINRestClient client;
		public static LinkedINSharp.OAuthToken requestToken, accessToken2;
		public static List<Time>[] m_Hoursx = new List<Time>[] { new List<Time>(), new List<Time>(), new List<Time>() };
		public static List<Time>[] m_Hoursy;
		public static List<Time> m_Hours
		{
			get { return m_Hoursx[0]; }
			set { m_Hoursx[0] = value; }
		}
		public string strCit;
		static List<Oppts> opps = new List<Oppts>();

		/// <summary>
		/// Xamarin.Android needs this constructor to wrap the Java-side object.
		/// </summary>
		public Vacancies(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		public override void OnCreate()
		{
			base.OnCreate();
			strAPI = Resources.GetString(Resource.String.serviceUrl);
			strProduction = Resources.GetString(Resource.String.updateUrl);
			strProdUrl = Resources.GetString(Resource.String.downloadAssetsUrl);
			strDrop = Resources.GetString(Resource.String.dropUrl);
			strDropFile = Resources.GetString(Resource.String.dropFileUrl);
			strBookings = Resources.GetString(Resource.String.bookingsUrl);
			strApp = Resources.GetString(Resource.String.appUrl);
			strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			strIndustry = Resources.GetStringArray(Resource.Array.strIndustry);
		}

		// reads the agency and the signed-in user back from the database after the process was restarted
		public void Regen(Activity act)
		{
			Agency ag = CSObject<Agency, int>.ReadSafe(nAgency);
			if (ag != null)
			{
				Twitter = ag.Twitter;
				// ats is the agency's attribute count; FilteredJobs keeps only jobs with a visible
				// item in every attribute.
				ats = ag.Attributes.CountFast;
			}
			User u = CSObject<User, int>.ReadSafe(1);
			if (u != null)
			{
				signedin = u.SignedIn;
				strGUID = u.GUID;
				strPhoneNo = u.PhoneNo;
				strCit = u.Citizenship;
			}
		}

		// the screens' background picture
		public static void BuildB(Activity act)
		{
			// The picture is loaded once; a later screen change keeps the old one until background
			// is set to null.
			if (bImages && background == null)
			{
				// Screen 0 uses mainBg.png, and screen 2 uses B2mainBg.png.
				string strFile = screen == 0 ? "mainBg.png" : "B" + screen + "mainBg.png";
				Bitmap b = helper.LayoutImage(act, strFile);
				if (b != null)
					background = new BitmapDrawable(b);
			}
		}

		// the colours of the sector chosen on the sector screens (screen 1..n)
		public static void SelectColors()
		{
			if (screen <= 0)
				return;
			var res = Application.Context.Resources;
			string[] tints = res.GetStringArray(Resource.Array.sectorColors);
			// The index wraps around, so with 4 colours screen 5 takes the first; the array must
			// not be empty, or % throws.
			TintColor = Color.ParseColor(tints[(screen - 1) % tints.Length]);
			TitleColor = TintColor;
			HeadlineColor = TintColor;
			ButtonColor = TintColor;
		}

		// shows only the industries of the chosen sector
		public static void SelectVert()
		{
			// Only screens 1 to strIndustry.Length map to a sector.
			if (screen <= 0 || screen > strIndustry.Length)
				return;
			string strSector = strIndustry[screen - 1];
			// The visibility changes are committed together in one transaction.
			using (CSTransaction t = new CSTransaction(System.Data.IsolationLevel.ReadCommitted))
			{
				foreach (Industry ind in CSObject<Industry>.All())
				{
					// An industry is visible when its title starts with the sector name, ignoring
					// case; its categories follow it.
					ind.Visible = ind.Title.StartsWith(strSector, StringComparison.OrdinalIgnoreCase);
					ind.Save();
					foreach (JobCat jc in ind.JobCats)
					{
						jc.Visible = ind.Visible;
						jc.Save();
					}
				}
				t.Commit();
			}
		}

		public static bool IsPhone(Context ct)
		{
			Android.Util.DisplayMetrics metrics = ct.Resources.DisplayMetrics;
			// The shorter side in dp decides: 1080 px at density 3 is 360 dp, so below 600 counts
			// as a phone.
			return Math.Min(metrics.WidthPixels, metrics.HeightPixels) / metrics.Density < 600;
		}

		static readonly Dictionary<string, string> welsh = new Dictionary<string, string>
		{
			{ "Close", "Cau" }, { "Cancel", "Canslo" }, { "Profile & Settings", "Proffil a Gosodiadau" }, { "Career Tools", "Offer Gyrfa" },
			{ "Sector", "Sector" }, { "Job Applications", "Ceisiadau am Swyddi" }, { "Search", "Chwilio" }, { "Opportunities", "Cyfleoedd" },
			{ "Filters", "Hidlwyr" }, { "About & Contacts", "Amdanom ni a Chysylltiadau" }, { "Favourites", "Ffefrynnau" }, { "Home", "Hafan" },
			{ "News", "Newyddion" }, { "Location", "Lleoliad" }, { "Search Jobs", "Chwilio am Swyddi" }, { "My Profile", "Fy Mhroffil" },
			{ "Contact Us", "Cysylltwch â Ni" }, { "Language", "Iaith" }
		};

		// the text in the language chosen (nIRet 1 = Welsh)
		public static string Find(string str, int n = 0)
		{
			string strOut;
			// Text without a Welsh entry, and null, come back unchanged.
			if (nIRet == 1 && str != null && welsh.TryGetValue(str, out strOut))
				return strOut;
			return str;
		}

		// the jobs after the job-type, salary and attribute filters, of one category (CatID) or of all visible categories (0)
		static string FilteredJobs(int nCat)
		{
			// A category of 0 means all visible categories.
			string strCat = nCat == 0 ? "jobcat.Visible = 1" : "catjobs.catid = " + nCat.ToString();
			// A job type passes when all its bits are set in the agency's setting: setting 5
			// admits type 4 (4 & 5 = 4) but not type 2. HAVING counts distinct attributes per job,
			// so it must equal ats.
			return "from job,agency where agency.agencyid =" + nAgency.ToString() + " and ((agency.JobtypeSetting & job.jobtype ) = job.jobtype) and " + Salary() +
				" jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId FROM catjobs inner join jobcat on jobcat.catid = catjobs.catid" +
				" inner join attribjob on attribjob.jobid = catjobs.jobid inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId" +
				" inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID WHERE attribute.AgencyID =" + nAgency.ToString() + " and " + strCat +
				" and AttributeItem.Visible = 1) group by jobid having count(attributeId)=" + ats.ToString() + ")";
		}

		// counts of new jobs: per category (Jobs unread, NewOnes entries) when Bad, the vacancies badge and the opportunities badge
		public static void GetBadge()
		{
			// Bad asks for every category to be recounted; it is cleared once they are saved.
			if (Bad)
			{
				using (CSTransaction t = new CSTransaction(System.Data.IsolationLevel.ReadCommitted))
				{
					foreach (JobCat jc in CSObject<JobCat>.All())
					{
						// NewOnes counts every filtered job, and Jobs only those with Viewed = 1.
						jc.NewOnes = CSDatabase.GetScalar<int>("select count(jobid) " + FilteredJobs(jc.CatID));
						jc.Jobs = CSDatabase.GetScalar<int>("select count(jobid) " + FilteredJobs(jc.CatID) + " and job.Viewed = 1");
						jc.Save();
					}
					t.Commit();
				}
				Bad = false;
			}
			// nBadge is recounted on every call, whether Bad was set or not.
			nBadge = CSDatabase.GetScalar<int>("select count(jobid) " + FilteredJobs(0) + " and job.Viewed = 1");
			// oBadge counts the opportunities of the last Opps call and is 0 until one is made.
			oBadge = opps.Count;
		}

		// unread stories in the visible news categories
		public static void GetNewBadge()
		{
			newBadge = CSDatabase.GetScalar<int>("select count(StoryID) from NewStory inner join NewCat on NewCat.CatID = NewStory.CatID where NewCat.Visible = 1 and NewStory.Viewed = 0");
		}

		// a job was read: lower the unread count of its other categories and the badge, not below n
		public static void reduceforjob(int n)
		{
			// The current category is skipped.
			foreach (CatJobs cj in CSObject<CatJobs>.All().Where("JobID = " + JobID.ToString()))
			{
				if (currentCat != null && cj.CatID == currentCat.CatID)
					continue;
				JobCat jc = CSObject<JobCat, int>.ReadSafe(cj.CatID);
				// Counts are lowered only while above n, so none drops below n.
				if (jc != null && jc.Jobs > n)
				{
					jc.Jobs--;
					jc.Save();
				}
			}
			if (nBadge > n)
				nBadge--;
		}

		// the salary range filter, a condition ending in "and", or nothing when the whole range is allowed
		public static string Salary()
		{
			// With the whole range allowed, no condition is added, and the query's "and" chain
			// stays intact.
			if (!bSlider || (minValue <= 0 && maxValue >= maxRange))
				return "";
			// InvariantCulture keeps "." as the decimal point; min 20000 and max 30000 select jobs
			// whose salary range overlaps 20000 to 30000.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, " job.MaxSalary >= {0} and job.MinSalary <= {1} and ", minValue, maxValue);
		}

		// the candidate's filters, sent with applications and availability
		public static string SendFilters()
		{
			return JsonConvert.SerializeObject(new
			{
				Industries = CSObject<Industry>.All().Where("Visible = 1").Select(i => i.Title).ToArray(),
				Categories = CSObject<JobCat>.All().Where("Visible = 1").Select(c => c.Title).ToArray(),
				Attributes = CSObject<AttributeItem>.All().Where("Visible = 1").Select(a => a.Title).ToArray()
			});
		}

		public static void CheckDeviceId(Activity act)
		{
			string strId = Android.Provider.Settings.Secure.GetString(act.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
			// DeviceId is the MD5 of the Android ID as 32 lowercase hex digits.
			using (var md5 = System.Security.Cryptography.MD5.Create())
				DeviceId = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(strId))).Replace("-", "").ToLower();
		}

		// the agency's approval of the signed-in candidate
		public static void CheckAllowed()
		{
			if (!signedin)
				return;
			ThreadPool.QueueUserWorkItem(_ =>
			{
				string strResult = GetWeb(strProdUrl + "allowed.aspx?Agency=" + nAgency.ToString() + "&GUID=" + strGUID);
				// An empty reply, which means a failed request, leaves ballowed as it was.
				if (string.IsNullOrEmpty(strResult))
					return;
				// Any reply other than NO counts as allowed.
				ballowed = strResult.Trim() != "NO";
				NSUserDefaults.StandardUserDefaults.SetBool(ballowed, "Allowed");
			});
		}

		// registers this device for the signed-in candidate again
		public static void Testing()
		{
			ThreadPool.QueueUserWorkItem(_ =>
			{
				GetWeb(strAPI + nAgency.ToString() + "&Request=device&GUID=" + strGUID + "&Device=" + Uri.EscapeDataString("{\"DeviceMD5\":\"" + DeviceId + "\"}"));
			});
		}

		public static void Menus(IMenu menu)
		{
			// DoMenu switches on these item ids (the second argument); the third argument sets the
			// order.
			menu.Add(0, 0, 0, Find("Home"));
			menu.Add(0, 1, 1, Find("Search"));
			menu.Add(0, 7, 2, Find("Favourites"));
			menu.Add(0, 4, 3, Find("Job Applications"));
			menu.Add(0, 6, 4, Find("News"));
		}

		// opens the screen of a menu item, unless it is the screen it is chosen on
		public static void DoMenu(Activity act, int id, int nFrom = -1)
		{
			// -1 matches no item, so a menu item is always opened.
			if (id == nFrom)
				return;
			Type t = null;
			switch (id)
			{
			case 0:
				t = typeof(MainActivity);
				break;
			case 1:
				t = typeof(search);
				break;
			case 4:
				t = typeof(jobapps);
				break;
			case 6:
				t = typeof(newslist);
				break;
			case 7:
				t = typeof(Favourites);
				break;
			}
			if (t == null)
				return;
			Intent intent = new Intent(act, t);
			// ClearTop with SingleTop returns to an existing instance and closes the screens above
			// it.
			intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
			act.StartActivity(intent);
		}

		/// <summary>
		/// Any failure returns an empty string, which callers treat as no connection; the timeout
		/// is 30 s, or 120 s when bLong.
		/// </summary>
		public static string GetWeb(string url, object state = null, bool bLong = false)
		{
			try
			{
				using (var wc = new WebClientTimeout(bLong ? 120000 : 30000))
					return wc.DownloadString(url);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return "";
			}
		}

		public static string uploadWeb(string url, string field, string value, bool bLong = false)
		{
			return uploadWeb2(url, new string[] { field }, new string[] { value }, bLong);
		}

		public static string uploadWeb2(string url, string[] fields, string[] values, bool bLong)
		{
			var data = new NameValueCollection();
			// values needs at least as many entries as fields; extra values are ignored.
			for (int i = 0; i < fields.Length; i++)
				data.Add(fields[i], values[i]);
			try
			{
				using (var wc = new WebClientTimeout(bLong ? 120000 : 30000))
					return Encoding.UTF8.GetString(wc.UploadValues(url, "POST", data));
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return "";
			}
		}

		public static string SendJson(string url, string json, int timeout)
		{
			try
			{
				using (var wc = new WebClientTimeout(timeout))
				{
					wc.Headers.Add("Content-Type", "application/json");
					return wc.UploadString(url, "POST", json);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return "";
			}
		}

		class WebClientTimeout : WebClient
		{
			int timeout;
			public WebClientTimeout(int timeout)
			{
				this.timeout = timeout;
				// UTF-8 is used for the strings sent and for DownloadString.
				Encoding = Encoding.UTF8;
			}
			protected override WebRequest GetWebRequest(System.Uri address)
			{
				WebRequest r = base.GetWebRequest(address);
				r.Timeout = timeout;
				return r;
			}
		}

		// the bookings as the service sent them ("NewAvail"), and while in sync the copy to fall back on ("OldAvail")
		public static void StoreAvail(string json)
		{
			NSUserDefaults.StandardUserDefaults.SetString(json, "NewAvail");
			// OldAvail is updated only while in sync, so after a failed sync it keeps the last
			// confirmed copy for ReplaceStore.
			if (Synced)
				NSUserDefaults.StandardUserDefaults.SetString(json, "OldAvail");
		}

		// sends the diary's changes to the bookings service
		public static bool SyncAvail(ref List<Event> events)
		{
			var a = new Availability { command = "sync", candidate_guid = strGUID, username = "<username>", password = "<password>", agency_guid = agency_guid, Events = events };
			string strResult = SendJson(strBookings + "json.aspx", JsonConvert.SerializeObject(a), 30000);
			if (string.IsNullOrEmpty(strResult))
			{
				// On failure the caller's events are left as they were.
				Synced = false;
				return false;
			}
			Synced = true;
			bookings = JsonConvert.DeserializeObject<Availability>(strResult);
			// The caller's list is replaced by the service's copy.
			events = bookings.Events;
			StoreAvail(strResult);
			return true;
		}

		// drops the unsent changes: back to the copy last received
		public static void ReplaceStore()
		{
			string strAvail = NSUserDefaults.StandardUserDefaults.StringForKey("OldAvail");
			NSUserDefaults.StandardUserDefaults.SetString(strAvail, "NewAvail");
			// With no saved copy, bookings becomes null.
			bookings = string.IsNullOrEmpty(strAvail) ? null : JsonConvert.DeserializeObject<Availability>(strAvail);
		}

		public static void Add(Time time)
		{
			m_Hours.Add(time);
		}

		public static void Remove(Time time)
		{
			m_Hours.Remove(time);
		}

		// the days shown again after m_Hoursx was replaced (by m_Hoursy itself on the home screen): its own lists, so edits leave the last sent alone
		public static void Update()
		{
			// Each list is copied, so edits do not reach lists shared with m_Hoursy; null entries
			// stay null, and index 0 is never null afterwards.
			m_Hoursx = m_Hoursx.Select(l => l == null ? null : new List<Time>(l)).ToArray();
			if (m_Hoursx[0] == null)
				m_Hoursx[0] = new List<Time>();
		}

		// the opportunities from the bookings service
		public static RootElement Opps(DialogActivity act)
		{
			var a = new Availability { command = "opps", candidate_guid = strGUID, username = "<username>", password = "<password>", agency_guid = agency_guid };
			string strResult = SendJson(strBookings + "json.aspx", JsonConvert.SerializeObject(a), 30000);
			// A failed request gives an empty list, so the next GetBadge sets oBadge to 0.
			opps = string.IsNullOrEmpty(strResult) ? new List<Oppts>() : JsonConvert.DeserializeObject<List<Oppts>>(strResult);
			var section = new Section();
			foreach (Oppts o in opps)
				section.Add(new OpportunityElement(o, act));
			return new RootElement(Find("Opportunities")) { section };
		}

		// the LinkedIn sign-in client and the page that asks for it
		public static void linkedin()
		{
			client = new LinkedINSharp.LinkedINRestClient("YOUR_LINKEDIN_CLIENT_ID", "YOUR_LINKEDIN_CLIENT_SECRET");
			requestToken = client.GetRequestToken("http://www.jobsredirect-uk.example");
			dropurl = client.GetAuthorizationUrl(requestToken);
		}
	}
}

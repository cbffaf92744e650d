/*
 * Provides static helpers for an Android app. It posts XML over HTTP and renders a QR code. It
 * sizes buttons, text and asset images to the screen. It downloads and unpacks the app's SQLite
 * database, then applies incremental server updates to it through CoolStorage. Image helpers share
 * one BitmapFactory.Options and a bitmap cache in Vacancies.images, so each asset is decoded and
 * scaled once per slot index. download and updatedata do their network and database work on a
 * ThreadPool thread and marshal UI changes back with RunOnUiThread. A successful download calls
 * updatedata, which ends by refreshing the badge counters.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Net;
using System.IO.Compression;
using ZXing.Mobile;
using Android.Views;
using Android.App;
using Android.Graphics;
using Android.Util;
using Android.Content;
using Android.Widget;
using Vici.CoolStorage;
using datamap;
using Newtonsoft.Json;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Environment = System.Environment;
using Path = System.IO.Path;
using Android.OS;
using System.Data;

namespace belreria
{
    /// <summary>
    /// Stateless static class. All mutable state it touches lives in static members of Vacancies,
    /// so callers must set fields such as nAgency and strPath before using these helpers.
    /// </summary>
    public static class helper
    {
        /// <summary>
        /// Sends an XML payload and parses the XML reply. When xDoc is non-null its OuterXml is
        /// sent and strData is ignored; otherwise strData is sent as-is. The call blocks until the
        /// server answers, and network or parse errors propagate to the caller.
        /// </summary>
        public static XmlDocument SubmitDocument(XmlDocument xDoc, string strData, string URL)
        {
            byte[] data = null;
            // Both branches encode as UTF-8, so the request body bytes always match the text/xml
            // content type set below.
            if (xDoc != null) data = Encoding.UTF8.GetBytes(xDoc.OuterXml);
            else data = Encoding.UTF8.GetBytes(strData);
            var c = new WebClient();

            c.Headers.Add("Content-Type", "text/xml");
            // UploadData with no method argument issues an HTTP POST and returns the raw response
            // body.
            var response = c.UploadData(URL, data);

            var sr = Encoding.UTF8.GetString(response);
            XmlDocument d = new XmlDocument();
            // Trim removes leading whitespace, because XmlDocument.LoadXml rejects any characters
            // before an XML declaration. A non-XML reply throws XmlException.
            d.LoadXml(sr.Trim());
            return d;
        }
        /// <summary>
        /// Builds a 248x248 QR code bitmap encoding Vacancies.strApp followed by the decimal agency
        /// number. For example, "abc" and agency 12 encode the text "abc12".
        /// </summary>
        public static Bitmap GetBar()
        {
            string strData = Vacancies.strApp + Vacancies.nAgency.ToString();
            var b = new BarcodeWriter();
            b.Format = ZXing.BarcodeFormat.QR_CODE;
            // Margin 0 removes the quiet zone, so the code fills the full 248 pixels.
            b.Options = new ZXing.Common.EncodingOptions()
            {
                Height = 248,
                Width = 248,
                Margin = 0
            };
            return b.Write(strData);
        }
        /// <summary>
        /// Extension method that tints a button with the shared Vacancies colours. The cast throws
        /// InvalidCastException when the button's background is not a GradientDrawable, so it only
        /// suits buttons whose background is a shape drawable.
        /// </summary>
        public static void ButtonColor(this Button b)
        {
            ((Android.Graphics.Drawables.GradientDrawable)b.Background).SetColor(Vacancies.ButtonColor.ToArgb());
            b.SetTextColor(Vacancies.MenuColor);
        }
        public static bool IsValidEmail(string email)
        {
            try
            {
                System.Net.Mail.MailAddress m = new System.Net.Mail.MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Converts density-independent pixels to physical pixels using the application's display
        /// metrics. The cast truncates; at density 1.5, 7dp gives 10.5 and returns 10.
        /// </summary>
        public static int dpToPx(int dp)
        {
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, Application.Context.Resources.DisplayMetrics);
        }
        /// <summary>
        /// Loads an asset image and shrinks it to the screen width, keeping the aspect ratio;
        /// images narrower than the screen are returned unscaled. Returns null when the asset
        /// cannot be opened or decoded, or when both scaling attempts fail.
        /// </summary>
        public static Bitmap LayoutImage(Activity act, string strFile)
        {
            DisplayMetrics metrics = act.Resources.DisplayMetrics;
            Bitmap feed = null;
            try
            {
                // Vacancies.options is shared with the LayoutView methods and created lazily by
                // whichever runs first. InSampleSize is reset to 1 on every call so a value left
                // by another caller cannot downsample this decode.
                if (Vacancies.options == null)
                    Vacancies.options = new BitmapFactory.Options();
                Vacancies.options.InSampleSize = 1;
                Vacancies.options.InPurgeable = true;

                Stream stream = act.Assets.Open(strFile);
                feed = BitmapFactory.DecodeStream(stream, null, Vacancies.options);
                stream.Close();
            }
            catch (Exception ex)
            {
                return null;
            }
            // The scale factor is the screen width over the bitmap width. For a 720-pixel screen
            // and a 1440-pixel image, x is 0.5, giving a 720-pixel-wide result with half the
            // height.
            double x = metrics.WidthPixels / ((double)feed.Width);
            // The early return skips upscaling and hands back the decoded bitmap itself, which is
            // not recycled.
            if (x > 1) return feed;
            Bitmap feed2 = null;
            try
            {
                // The first scaling attempt can fail under memory pressure. The catch forces a
                // collection and retries once; a second failure yields null.
                feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x), (int)(feed.Height * x), true);
            }
            catch (Exception ex)
            {
                GC.Collect();
                try
                {
                    feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x), (int)(feed.Height * x), true);
                }
                catch (Exception ex2)
                {
                    feed2 = null;
                }
            }
            // The source bitmap is recycled once a scaled copy has been attempted. On this path
            // the caller only ever receives feed2, which is null if both attempts failed.
            feed.Recycle();
            return feed2;
        }
        /// <summary>
        /// Sets the text and size of a TextView. Phones narrower than 600 physical pixels get 28sp,
        /// all other phones and non-phones get 32sp, and the text is always black.
        /// </summary>
        public static void LayoutTextButton(Activity act, int ViewId, string strText)
        {
            TextView tx = act.FindViewById<TextView>(ViewId);
            if (Vacancies.IsPhone(act))
            {
                if (act.Resources.DisplayMetrics.WidthPixels < 600)
                    tx.SetTextSize(Android.Util.ComplexUnitType.Sp, 28);
                else
                    tx.SetTextSize(Android.Util.ComplexUnitType.Sp, 32);
            }
            else
                tx.SetTextSize(Android.Util.ComplexUnitType.Sp, 32);
            tx.SetTextColor(Color.Black);
            tx.Text = strText;
        }
        /// <summary>
        /// Fills an ImageView from an asset, decoding and scaling only on the first call for cache
        /// slot i; later calls reuse Vacancies.images[i] regardless of strFile. The width is scaled
        /// to the screen width. The height uses the same factor, reduced to 88% when the device has
        /// no hardware menu key.
        /// </summary>
        public static void LayoutView(Activity act, int ViewId, string strFile, int i)
        {
            ImageView im = act.FindViewById<ImageView>(ViewId);
            // Callers must pass an index within Vacancies.images. Two views sharing an index share
            // one bitmap, whichever file loaded it first.
            if (Vacancies.images[i] == null)
            {
                DisplayMetrics metrics = act.Resources.DisplayMetrics;
                if (Vacancies.options == null)
                    Vacancies.options = new BitmapFactory.Options();
                Vacancies.options.InSampleSize = 1;
                Bitmap feed = null;
                try
                {
                    Stream stream = act.Assets.Open(strFile);
                    feed = BitmapFactory.DecodeStream(stream, null, Vacancies.options);
                    stream.Close();
                }
                catch (Exception ex)
                {
                    // On an asset error the method returns before SetImageBitmap, leaving the view
                    // unchanged and the cache slot null, so a later call tries again.
                    return;
                }
                double x = metrics.WidthPixels / ((double)feed.Width);
                double y = x;
                // Example: 1080-pixel screen, 540x800 image gives x = 2. Without a menu key y is
                // 1.76, so the result is 1080x1408; with one it is 1080x1600.
                if (!HasMenuButton(act)) y *= .88;
                Bitmap feed2 = null;
                try
                {
                    feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x), (int)(feed.Height * y), true);
                }
                catch (Exception ex)
                {
                    GC.Collect();
                    try
                    {
                        feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x), (int)(feed.Height * y), true);
                    }
                    catch (Exception ex2)
                    {
                        feed2 = null;
                    }
                }
                feed.Recycle();
                // A failed scale stores null, so the view is cleared and the next call for this
                // slot retries the decode.
                Vacancies.images[i] = feed2;
            }
            im.SetImageBitmap(Vacancies.images[i]);
        }
        /// <summary>
        /// On API 14 and later this asks ViewConfiguration whether the device has a permanent menu
        /// key. Earlier versions report true except Honeycomb (API 11); API 12 and 13 also report
        /// true.
        /// </summary>
        public static bool HasMenuButton(Activity act)
        {
            if ((int)Build.VERSION.SdkInt >= 14) return ViewConfiguration.Get(act.BaseContext).HasPermanentMenuKey;
            return !(Build.VERSION.SdkInt == BuildVersionCodes.Honeycomb);
        }
        /// <summary>
        /// Same scaling and caching as LayoutView, except that opening and decoding the asset is
        /// not wrapped in a try. Asset errors therefore propagate to the caller instead of
        /// returning quietly.
        /// </summary>
        public static void LayoutView4(Activity act, int ViewId, string strFile, int i)
        {
            ImageView im = act.FindViewById<ImageView>(ViewId);
            if (Vacancies.images[i] == null)
            {
                DisplayMetrics metrics = act.Resources.DisplayMetrics;
                var density = metrics.Density;
                if (Vacancies.options == null)
                    Vacancies.options = new BitmapFactory.Options();
                Vacancies.options.InSampleSize = 1;
                Stream stream = act.Assets.Open(strFile);
                Bitmap feed = BitmapFactory.DecodeStream(stream, null, Vacancies.options);
                // The ratio is taken before the stream is closed. Only the decoded bitmap's width
                // is needed, so the order does not affect the result.
                double x = metrics.WidthPixels / ((double)feed.Width);
                stream.Close();
                double y = x;
                if (!HasMenuButton(act)) y *= .88;
                Bitmap feed2 = null;
                try
                {
                    feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x), (int)(feed.Height * y), true);
                }
                catch (Exception ex)
                {
                    GC.Collect();
                    try
                    {
                        feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x), (int)(feed.Height * y), true);
                    }
                    catch (Exception ex2)
                    {
                        feed2 = null;
                    }
                }
                feed.Recycle();
                Vacancies.images[i] = feed2;
            }
            im.SetImageBitmap(Vacancies.images[i]);
        }
        /// <summary>
        /// Cached asset loader that scales the image to half the screen width, keeping its aspect
        /// ratio, with no menu-key adjustment. Asset errors propagate as in LayoutView4.
        /// </summary>
        public static void LayoutView2(Activity act, int ViewId, string strFile, int i)
        {
            ImageView im = act.FindViewById<ImageView>(ViewId);
            if (Vacancies.images[i] == null)
            {
                DisplayMetrics metrics = act.Resources.DisplayMetrics;
                if (Vacancies.options == null)
                    Vacancies.options = new BitmapFactory.Options();
                Vacancies.options.InSampleSize = 1;
                Stream stream = act.Assets.Open(strFile);
                Bitmap feed = BitmapFactory.DecodeStream(stream, null, Vacancies.options);
                double x = metrics.WidthPixels / ((double)feed.Width);
                stream.Close();
                double y = x;
                Bitmap feed2 = null;
                try
                {
                    // Both axes use x * 0.5. A 1080-pixel screen and a 540x800 image give x = 2
                    // and a result of 540x800.
                    feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x * .5), (int)(feed.Height * y * .5), true);
                }
                catch (Exception ex)
                {
                    GC.Collect();
                    try
                    {
                        feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x * .5), (int)(feed.Height * y * .5), true);
                    }
                    catch (Exception ex2)
                    {
                        feed2 = null;
                    }
                }
                feed.Recycle();
                Vacancies.images[i] = feed2;
            }
            im.SetImageBitmap(Vacancies.images[i]);
        }
        /// <summary>
        /// Cached asset loader scaling to a fraction fmod of the screen width, 0.6 by default, with
        /// the same factor on both axes.
        /// </summary>
        public static void LayoutView6(Activity act, int ViewId, string strFile, int i, float fmod = .6f)
        {
            ImageView im = act.FindViewById<ImageView>(ViewId);
            if (Vacancies.images[i] == null)
            {
                DisplayMetrics metrics = act.Resources.DisplayMetrics;
                if (Vacancies.options == null)
                    Vacancies.options = new BitmapFactory.Options();
                Vacancies.options.InSampleSize = 1;
                Stream stream = act.Assets.Open(strFile);
                Bitmap feed = BitmapFactory.DecodeStream(stream, null, Vacancies.options);
                double x = metrics.WidthPixels / ((double)feed.Width);
                stream.Close();
                // Only for agency numbers 3045 and 3048 on devices without a menu key, the width
                // factor is reduced to 88% before y copies it, so both axes shrink together.
                if ((Vacancies.nAgency == 3045) || Vacancies.nAgency == 3048)
                    if (!HasMenuButton(act)) x *= .88;
                double y = x;
                Bitmap feed2 = null;
                try
                {
                    // Example with defaults: 1000-pixel screen and a 500x500 image give x = 2 and
                    // a 600x600 result; under the agency condition above x becomes 1.76 and the
                    // result is 528x528.
                    feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x * fmod), (int)(feed.Height * y * fmod), true);
                }
                catch (Exception ex)
                {
                    GC.Collect();
                    try
                    {
                        feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x * fmod), (int)(feed.Height * y * fmod), true);
                    }
                    catch (Exception ex2)
                    {
                        feed2 = null;
                    }
                }
                feed.Recycle();
                Vacancies.images[i] = feed2;
            }
            im.SetImageBitmap(Vacancies.images[i]);
        }
        /// <summary>
        /// Identical to LayoutView6 apart from a default fmod of 0.35. A 1000-pixel screen and a
        /// 500-pixel-wide image give a 350-pixel-wide result.
        /// </summary>
        public static void LayoutView3(Activity act, int ViewId, string strFile, int i, float fmod = .35f)
        {
            ImageView im = act.FindViewById<ImageView>(ViewId);
            if (Vacancies.images[i] == null)
            {
                DisplayMetrics metrics = act.Resources.DisplayMetrics;
                if (Vacancies.options == null)
                    Vacancies.options = new BitmapFactory.Options();
                Vacancies.options.InSampleSize = 1;
                Stream stream = act.Assets.Open(strFile);
                Bitmap feed = BitmapFactory.DecodeStream(stream, null, Vacancies.options);
                double x = metrics.WidthPixels / ((double)feed.Width);
                stream.Close();
                if ((Vacancies.nAgency == 3045) || Vacancies.nAgency == 3048)
                    if (!HasMenuButton(act)) x *= .88;
                double y = x;
                Bitmap feed2 = null;
                try
                {
                    feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x * fmod), (int)(feed.Height * y * fmod), true);
                }
                catch (Exception ex)
                {
                    GC.Collect();
                    try
                    {
                        feed2 = Bitmap.CreateScaledBitmap(feed, (int)(feed.Width * x * fmod), (int)(feed.Height * y * fmod), true);
                    }
                    catch (Exception ex2)
                    {
                        feed2 = null;
                    }
                }
                feed.Recycle();
                Vacancies.images[i] = feed2;
            }
            im.SetImageBitmap(Vacancies.images[i]);
        }
        /// <summary>
        /// Fetches the agency's zipped database and installs it at path in the background while a
        /// modal progress dialog is shown, then switches CoolStorage to it and starts updatedata.
        /// On any failure during download, unpacking or copying, the zip is removed and the process
        /// kills itself. The Context must be an Activity, because every UI callback casts it to
        /// one.
        /// </summary>
        public static void download(Context ct, string path)
        {
            bool bFail = false;
            ProgressDialog progress = ProgressDialog.Show(ct, "Setting Up", "Please Wait...", true);
            // QueueUserWorkItem returns immediately, so the caller continues while the work runs.
            // Everything after this line inside the lambda runs on a pool thread.
            var sThread = ThreadPool.QueueUserWorkItem(_ =>
            {
                // The archive name is the decimal agency number with .zip appended. For agency 12
                // the URL is Vacancies.strProdUrl followed by "12.zip".
                string strFile = Vacancies.nAgency.ToString() + ".zip";
                var uri = new Uri(Vacancies.strProdUrl + strFile);
                System.Net.WebClient webClient = new System.Net.WebClient();
                try
                {
                    webClient.DownloadFile(uri, Path.Combine(Vacancies.strPath, strFile));
                    Console.WriteLine("Downloaded");
                    // UncompressZip writes each entry into the personal folder with an "x" prefix.
                    // The next line finds xpol.db3 only if that folder is Vacancies.strPath and
                    // the archive holds an entry named pol.db3.
                    helper.UncompressZip(Path.Combine(Vacancies.strPath, strFile));
                    Console.WriteLine("Uncompressed");
                    // Overwrite is enabled, so an existing database at path is replaced. The
                    // extracted copy and the zip are then deleted so only the installed database
                    // remains.
                    File.Copy(Path.Combine(Vacancies.strPath, "xpol.db3"), path, true);
                    File.Delete(Path.Combine(Vacancies.strPath, "xpol.db3"));
                    Console.WriteLine("Deleted1");
                    File.Delete(Path.Combine(Vacancies.strPath, strFile));
                    Console.Write("Done");
                }
                catch (Exception x)
                {
                    // bFail is captured by the lambda and set here, so the code after the try can
                    // choose between installing and tearing down.
                    bFail = true;
                    ((Activity)ct).RunOnUiThread(() =>
                    {
                        progress.Hide();
                    });
                }
                if (!bFail)
                {
                    // From here on, all CoolStorage reads and writes in the app use the newly
                    // copied database file.
                    CSConfig.SetDB(path);
                    var ag = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
                    Vacancies.Twitter = ag.Twitter;
                    Vacancies.ats = ag.Attributes.CountFast;
                    // For agency 3246 only, every Attribute whose title is not 'Locations' and
                    // every Job whose title starts with 'DummyJob' is deleted right after install.
                    // Both lists are walked from the last index down.
                    if (Vacancies.nAgency == 3246)
                    {
                        var a = CSObject<datamap.Attribute>.All().Where("Title<>'Locations'");
                        for (int i = a.Count - 1; i >= 0; i--)
                            a[i].Delete();
                        var j = CSObject<Job>.All().Where("Title like 'DummyJob%'");
                        for (int i = j.Count - 1; i >= 0; i--)
                            j[i].Delete();
                    }
                    ((Activity)ct).RunOnUiThread(() =>
                    {
                        progress.Hide();
                        updatedata(ct);
                        if (Vacancies.bSwitch) Vacancies.SelectVert();
                        // For agency numbers 3086 and 3108 the Social activity is opened after
                        // setup.
                        if (Vacancies.nAgency == 3086 || Vacancies.nAgency == 3108)
                        {
                            Intent i = new Intent(ct, typeof(Social));
                            ct.StartActivity(i);
                        }
                    });
                }
                else
                {
                    // After a failure the partial zip is removed before the process is terminated,
                    // so the next launch starts without it.
                    if (File.Exists(Path.Combine(Vacancies.strPath, strFile)))
                        File.Delete(Path.Combine(Vacancies.strPath, strFile));
                    Process.KillProcess(Process.MyPid());
                }
            });
        }
        /// <summary>
        /// Pulls incremental changes since the last recorded update, applies them to the local
        /// database in one transaction, refreshes signed-in application status, then updates the
        /// badge views. The work runs on a pool thread and the Context must be an Activity.
        /// </summary>
        public static void updatedata(Context ct)
        {
            ProgressDialog progress = ProgressDialog.Show(ct, "Updating               ", "Please Wait...", true);
            var sThread = ThreadPool.QueueUserWorkItem(_ =>
            {
                Agency agency = null;
                agency = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
                // Row 1 of Updates holds the timestamp of the last applied sync. It is sent as an
                // ISO 8601 UTC string, for example 2020-01-02T03:04:05.000Z, so the server returns
                // only newer changes.
                Updates u = CSObject<Updates, int>.ReadSafe(1);

                string sURL = Vacancies.strProduction + Vacancies.nAgency.ToString() + "&Date=" + u.Updated.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                string strResult = Vacancies.GetWeb(sURL, null, true);
                ((Activity)ct).RunOnUiThread(() =>
                {
                    progress.SetTitle("Deleting Expired Jobs");
                });

                // An empty or null reply skips the database pass and the status refresh, but the
                // badge refresh at the end still runs.
                if (!string.IsNullOrEmpty(strResult))
                {
                    try
                    {
                        // All deletes and upserts below share one transaction. Commit is reached
                        // only if every line is handled without an exception; any throw jumps to
                        // the outer catch, which just logs it.
                        using (CSTransaction t = new CSTransaction(IsolationLevel.ReadUncommitted))
                        {
                            // Jobs whose expiry date is already past are removed before the server
                            // changes are applied. A job whose expiry could not be parsed is
                            // stored with DateTime.MaxValue and so never matches here.
                            CSDatabase.ExecuteNonQuery("DELETE FROM JOB WHERE EXPIRES IS NOT NULL AND EXPIRES < DATE('now');");
                            // The reply is a list of records separated by '^'. Each record's
                            // fields are separated by '~', and field 0 is a type code selecting
                            // the case below.
                            string[] Lines = strResult.Split(new char[] { '^' });
                            string[] Vals = null;
                            Job j = null;
                            for (int i = 0; i < Lines.Length; i++)
                            {
                                Vals = Lines[i].Split(new char[] { '~' });
                                // i is copied into n because the UI lambda runs later on another
                                // thread. The progress title changes on every 50th record: 0, 50,
                                // 100 and so on.
                                int n = i;
                                if ((i % 50) == 0)
                                    ((Activity)ct).RunOnUiThread(() =>
                                    {
                                        progress.SetTitle("Processing " + n.ToString() + " of " + Lines.Length.ToString());
                                    });
                                // Codes without a leading 'd' upsert a row keyed by field 1: it is
                                // read, created with that ID if absent, then overwritten and
                                // saved. Codes starting with 'd' delete by ID, or, for dCJI and
                                // dAJI, delete by a foreign key.
                                switch (Vals[0])
                                {
                                    case "U":
                                        #region "updates"
                                        // The new sync time is stored in UTC so the next request's
                                        // "Z" timestamp is correct. Field 3 is the version; field
                                        // 2 is not read.
                                        u.Updated = DateTime.Parse(Vals[1]).ToUniversalTime();
                                        u.Version = Convert.ToInt32(Vals[3]);
                                        u.Save();
                                        #endregion
                                        break;
                                    case "J":
                                        #region "jobs"
                                        // Job record layout: 1 ID, 2 date, 3 title, 4 body, 5-6
                                        // salary range, 7 salary type, 8 job type, 9 reference, 10
                                        // currency, 11 country, 13 location, 14 headline, 17
                                        // longitude, 18 latitude, 19-20 local salary range, 21
                                        // expiry. Fields 12, 15 and 16 are not read.
                                        int ji = Convert.ToInt32(Vals[1]);
                                        j = CSObject<Job, int>.ReadSafe(ji);
                                        if (j == null) { j = new Job(); j.JobID = ji; }
                                        j.Date = DateTime.Parse(Vals[2]);
                                        j.Title = Vals[3];
                                        j.Body = Vals[4];
                                        j.MinSalary = Convert.ToDecimal(Vals[5]);
                                        j.MaxSalary = Convert.ToDecimal(Vals[6]);
                                        j.SalaryType = Convert.ToInt32(Vals[7]);
                                        j.JobType = Convert.ToInt32(Vals[8]);
                                        j.Reference = Vals[9];
                                        j.CurrCode = Vals[10];
                                        j.Country = Vals[11];
                                        // Every upserted job is reset to undeleted, visible and
                                        // viewed = 1, whatever its previous local values were.
                                        j.Deleted = false;
                                        j.Location = Vals[13];
                                        j.Headline = Vals[14];
                                        j.Viewed = 1;
                                        j.Visible = true;
                                        j.Longitude = Convert.ToDecimal(Vals[17]);
                                        j.Latitude = Convert.ToDecimal(Vals[18]);
                                        j.LocalMin = Convert.ToDecimal(Vals[19]);
                                        j.LocalMax = Convert.ToDecimal(Vals[20]);
                                        try
                                        {
                                            // A missing or unparseable expiry field lands in the
                                            // catch, which stores DateTime.MaxValue, meaning the
                                            // job does not expire.
                                            j.Expires = DateTime.Parse(Vals[21]);
                                        }
                                        catch (Exception ex) { j.Expires = DateTime.MaxValue; }
                                        j.Save();
                                        #endregion
                                        break;
                                    case "dJ":
                                        #region "delete jobs"
                                        j = CSObject<Job, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (j != null) j.Delete();
                                        #endregion
                                        break;
                                    case "CJ":
                                        #region "cat jobs"
                                        CatJobs cj = CSObject<CatJobs, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (cj == null) { cj = new CatJobs(); cj.ID = Convert.ToInt32(Vals[1]); }
                                        cj.CatID = Convert.ToInt32(Vals[2]);
                                        cj.JobID = Convert.ToInt32(Vals[3]);
                                        cj.Save();
                                        #endregion
                                        break;
                                    case "dCJ":
                                        #region "del cat jobs"
                                        cj = CSObject<CatJobs, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (cj != null) cj.Delete();
                                        #endregion
                                        break;
                                    case "dCJI":
                                        #region "del cat jobs"
                                        // Removes every CatJobs link for the category ID in field
                                        // 1. The ID text is inserted directly into the filter
                                        // expression.
                                        var d = CSObject<CatJobs>.All().Where("CatID=" + Vals[1]);
                                        if (d != null)
                                        {
                                            for (int k = 0; k < d.Count; k++)
                                                d[k].Delete();
                                        }
                                        #endregion
                                        break;
                                    case "AJ":
                                        #region "attrib jobs"
                                        AttribJob aj = CSObject<AttribJob, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (aj == null) { aj = new AttribJob(); aj.ID = Convert.ToInt32(Vals[1]); }
                                        aj.AttributeItemID = Convert.ToInt32(Vals[2]);
                                        aj.JobID = Convert.ToInt32(Vals[3]);
                                        aj.Save();
                                        #endregion
                                        break;
                                    case "dJC":
                                        #region "del job cat"
                                        JobCat jc = CSObject<JobCat, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (jc != null) jc.Delete();
                                        #endregion
                                        break;
                                    case "JC":
                                        #region "job cat"
                                        int jci = Convert.ToInt32(Vals[1]);
                                        JobCat j2 = CSObject<JobCat, int>.ReadSafe(jci);
                                        // New job categories start visible; existing ones keep
                                        // their Visible flag. Jobs and NewOnes are reset to 0 on
                                        // every upsert, and fields 2 and 4 are not read.
                                        if (j2 == null) { j2 = new JobCat(); j2.CatID = jci; j2.Visible = true; }
                                        j2.AgencyID = Vacancies.nAgency;
                                        j2.Title = Vals[3];
                                        j2.Deleted = false;
                                        j2.Date = DateTime.Parse(Vals[5]);
                                        j2.IndustryID = Convert.ToInt32(Vals[6]);
                                        j2.Jobs = 0;
                                        j2.NewOnes = 0;
                                        j2.Save();
                                        #endregion
                                        break;
                                    case "dAJ":
                                        #region "del attrib job"
                                        AttribJob a2 = CSObject<AttribJob, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (a2 != null) a2.Delete();
                                        #endregion
                                        break;
                                    case "dAJI":
                                        #region "del attrib job"
                                        // Removes every AttribJob link for the attribute item ID
                                        // in field 1.
                                        var a3 = CSObject<AttribJob>.All().Where("AttributeItemID=" + Vals[1]);
                                        if (a3 != null)
                                        {
                                            for (int k = 0; k < a3.Count; k++)
                                                a3[k].Delete();
                                        }
                                        #endregion
                                        break;
                                    case "A":
                                        #region "attrib"
                                        int ai = Convert.ToInt32(Vals[1]);
                                        datamap.Attribute a = CSObject<datamap.Attribute, int>.ReadSafe(ai);
                                        // Attributes are always stored under the current agency
                                        // with CatID 0. Field 2 is not read.
                                        if (a == null) { a = new datamap.Attribute(); a.AttributeID = ai; }
                                        a.AgencyID = Vacancies.nAgency;
                                        a.Title = Vals[3];
                                        a.CatID = 0;
                                        a.Save();
                                        #endregion
                                        break;
                                    case "dA":
                                        #region "del attrib"
                                        datamap.Attribute a4 = CSObject<datamap.Attribute, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (a4 != null) a4.Delete();
                                        #endregion
                                        break;
                                    case "dAI":
                                        #region "del attrib item"
                                        AttributeItem a5 = CSObject<AttributeItem, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (a5 != null) a5.Delete();
                                        #endregion
                                        break;
                                    case "AI":
                                        #region "attrib item"
                                        int ai2 = Convert.ToInt32(Vals[1]);
                                        AttributeItem a6 = CSObject<AttributeItem, int>.ReadSafe(ai2);
                                        if (a6 == null) { a6 = new AttributeItem(); a6.AttributeItemID = ai2; a6.Visible = true; }
                                        // The item links to the Attribute whose ID is in field 2.
                                        // If no such Attribute exists locally, ReadSafe yields
                                        // null and that is stored.
                                        a6.Attribute = CSObject<datamap.Attribute, int>.ReadSafe(Convert.ToInt32(Vals[2]));
                                        a6.Title = Vals[3];
                                        a6.Save();
                                        #endregion
                                        break;
                                    case "I":
                                        #region "industry"
                                        int ii = Convert.ToInt32(Vals[1]);
                                        Industry n1 = CSObject<Industry, int>.ReadSafe(ii);
                                        if (n1 == null) { n1 = new Industry(); n1.IndustryID = ii; n1.Visible = true; }
                                        n1.Title = Vals[2];
                                        n1.Save();
                                        #endregion
                                        break;
                                    case "dNC":
                                        #region "delete cat"
                                        NewCat e = CSObject<NewCat, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (e != null) e.Delete();
                                        #endregion
                                        break;
                                    case "NC":
                                        #region "new cat"
                                        int ii2 = Convert.ToInt32(Vals[1]);
                                        NewCat np = CSObject<NewCat, int>.ReadSafe(ii2);
                                        if (np == null) { np = new NewCat(); np.CatID = ii2; np.Visible = true; }
                                        // News categories are tied to the Agency row read at the
                                        // start of this method. New ones start visible, while
                                        // existing ones keep their flag.
                                        np.Agency = agency;
                                        np.Title = Vals[3];
                                        np.Date = DateTime.Parse(Vals[4]);
                                        np.Deleted = false;
                                        np.Save();
                                        #endregion
                                        break;
                                    case "NS":
                                        #region "new story"
                                        int ii3 = Convert.ToInt32(Vals[1]);
                                        NewStory ns = CSObject<NewStory, int>.ReadSafe(ii3);
                                        // Viewed is set to false only when the story is first
                                        // created, so re-sending a story does not mark it unread.
                                        // Field 7 equal to 1 sets Interested.
                                        if (ns == null) { ns = new NewStory(); ns.StoryID = ii3; ns.Viewed = false; }
                                        ns.CatID = Convert.ToInt32(Vals[2]);
                                        ns.Title = Vals[3];
                                        ns.Body = Vals[4];
                                        ns.Date = DateTime.Parse(Vals[5]);
                                        ns.Deleted = false;
                                        ns.Interested = (Convert.ToInt32(Vals[7]) == 1) ? true : false;
                                        ns.Save();
                                        #endregion
                                        break;
                                    case "dNS":
                                        #region "delete cat"
                                        NewStory ns2 = CSObject<NewStory, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (ns2 != null) ns2.Delete();
                                        #endregion
                                        break;

                                    case "C":
                                        #region "contacts"
                                        int ci = Convert.ToInt32(Vals[1]);
                                        Contact po = CSObject<Contact, int>.ReadSafe(ci);
                                        if (po == null) { po = new Contact(); po.ContactID = ci; }
                                        po.CatID = Convert.ToInt32(Vals[2]);
                                        po.Title = Vals[3];
                                        po.Body = Vals[4];
                                        po.Deleted = false;
                                        po.Date = DateTime.Parse(Vals[6]); ;
                                        // Field 7 equal to 1 sets CallMe; field 5 is not read.
                                        po.CallMe = (Convert.ToInt32(Vals[7]) == 1) ? true : false;
                                        po.Save();
                                        #endregion
                                        break;
                                    case "dC":
                                        #region "delete cat"
                                        Contact c = CSObject<Contact, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (c != null) c.Delete();
                                        #endregion
                                        break;

                                    case "CC":
                                        #region "contacts cat"
                                        int ci2 = Convert.ToInt32(Vals[1]);
                                        ContactCat cc = CSObject<ContactCat, int>.ReadSafe(ci2);
                                        if (cc == null) { cc = new ContactCat(); cc.CatID = ci2; }
                                        cc.Agency = agency;
                                        cc.Title = Vals[3];
                                        cc.Date = DateTime.Parse(Vals[4]);
                                        cc.Deleted = false;
                                        cc.Save();
                                        #endregion
                                        break;
                                    case "dCC":
                                        #region "delete cat"
                                        ContactCat cc2 = CSObject<ContactCat, int>.ReadSafe(Convert.ToInt32(Vals[1]));
                                        if (cc2 != null) cc2.Delete();
                                        #endregion
                                        break;
                                    default:
                                        // Unknown codes are logged and skipped without aborting
                                        // the transaction.
                                        Console.WriteLine("Unknown " + Vals[0]);
                                        break;

                                }
                            }
                            t.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error " + ex.Message);
                    }

                    #region "Update Application Status"
                    // Status refresh runs only for signed-in users, whether or not the transaction
                    // committed.
                    if (Vacancies.signedin)
                    {
                        string s = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=jobstatus&GUID=" + Vacancies.strGUID, null, false);
                        if (!string.IsNullOrEmpty(s))
                        {
                            statusresult sr = JsonConvert.DeserializeObject<statusresult>(s);
                            if (sr.errorCode == 0)
                            {
                                if (sr.data != null && sr.data.Count > 0)
                                {
                                    // Each returned JOBID is looked up in the local job table.
                                    // Entries whose lookup yields 0 are then removed, so the saved
                                    // status only refers to jobs present locally.
                                    foreach (retap ra in sr.data)
                                        ra.JOBID = Vici.CoolStorage.CSDatabase.GetScalar<int>(string.Format("select jobid from job where jobID='{0}'", ra.JOBID.ToString()));
                                    // Removal walks backwards so RemoveAt does not shift the
                                    // indices still to be checked.
                                    for (int i = sr.data.Count - 1; i >= 0; i--)
                                        if (sr.data[i].JOBID == 0) sr.data.RemoveAt(i);
                                }
                                // The filtered status is saved to App.json under strPath and also
                                // kept in memory in Vacancies.status.
                                System.IO.StreamWriter w = new System.IO.StreamWriter(Path.Combine(Vacancies.strPath, "App.json"));
                                w.Write(Newtonsoft.Json.JsonConvert.SerializeObject(sr));
                                w.Close();
                                Vacancies.status = sr;
                            }
                        }
                    }
                    #endregion
                }
                ((Activity)ct).RunOnUiThread(() =>
                {
                    progress.Hide();
                    // Vacancies.Bad is set just before GetBadge, which recomputes Vacancies.nBadge
                    // used below.
                    Vacancies.Bad = true;
                    Vacancies.GetBadge();
                    string strCount = "";
                    // The badge view is created lazily, only once the button it attaches to,
                    // Vacancies.ib, exists.
                    if ((Vacancies.bv == null) && (Vacancies.ib != null))
                        Vacancies.bv = new BadgeView(Vacancies.ib.Context, Vacancies.ib, BadgeView.DEFAULT_BADGE_COLOR);

                    if (Vacancies.bv != null)
                    {
                        strCount = Vacancies.nBadge.ToString();
                        // Single-digit counts are padded with a space on each side, so 7 shows as
                        // " 7 " and 12 as "12". A zero count hides the badge.
                        if (Vacancies.nBadge < 10) strCount = " " + strCount + " ";
                        Vacancies.bv.Text = strCount;
                        if (Vacancies.nBadge != 0) Vacancies.bv.show();
                        else Vacancies.bv.hide();
                    }
                    #region "New Button Badge"
                    // The new-items badge is skipped entirely when Vacancies.nLayout is 2.
                    if (Vacancies.nLayout != 2)
                    {
                        if ((Vacancies.nv == null) && (Vacancies.nb != null))
                            Vacancies.nv = new BadgeView(Vacancies.nb.Context, Vacancies.nb, BadgeView.DEFAULT_BADGE_COLOR);
                        if (Vacancies.nv != null)
                        {
                            Vacancies.GetNewBadge();
                            strCount = Vacancies.newBadge.ToString();
                            if (Vacancies.newBadge < 10) strCount = " " + strCount + " ";
                            Vacancies.nv.Text = strCount;
                            if (Vacancies.newBadge != 0) Vacancies.nv.show();
                            else Vacancies.nv.hide();
                        }
                    }
                    #endregion
                });
            });
        }
        /// <summary>
        /// Extracts every entry of the zip at sFile into the app's personal folder, adding "x" to
        /// the front of each entry name and overwriting existing files. Entries are copied in
        /// 2048-byte chunks until Read returns 0, which marks the end of that entry.
        /// </summary>
        public static void UncompressZip(string sFile)
        {
            ZipInputStream s = new ZipInputStream(File.OpenRead(sFile));
            ZipEntry theEntry;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                // Each entry gets its own output file, closed before the next entry is read.
                FileStream streamWriter = File.Create(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "x" + theEntry.Name));
                long size = 2048;
                byte[] data = new byte[2048];
                while (true)
                {
                    size = s.Read(data, 0, data.Length);
                    if (size > 0)
                    {
                        streamWriter.Write(data, 0, (int)size);
                    }
                    else
                    {
                        break;
                    }
                }
                streamWriter.Close();
            }
            s.Close();
            Console.WriteLine("Done!!");
        }
    }
}

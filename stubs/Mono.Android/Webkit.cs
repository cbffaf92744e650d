// Stand-in for Xamarin.Android's Android.Webkit, as the app calls it: a web view that keeps what it loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Android.Content;
using Android.Device;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public enum ClientError { Unknown = -1, HostLookup = -2, Unsupported = -3, Authentication = -4, ProxyAuthentication = -5, Connect = -6, Io = -7, Timeout = -8, RedirectLoop = -9, UnsupportedScheme = -10, FailedSslHandshake = -11, BadUrl = -12, File = -13, FileNotFound = -14, TooManyRequests = -15 }
    public enum CacheModes { Default = -1, Normal = 0, CacheElseNetwork = 1, NoCache = 2, CacheOnly = 3 }

    public class WebSettings : Java.Lang.Object
    {
        public sealed class PluginState : Java.Lang.Object { PluginState() { } public static readonly PluginState On = new PluginState(), OnDemand = new PluginState(), Off = new PluginState(); }
        public sealed class LayoutAlgorithm : Java.Lang.Object { LayoutAlgorithm() { } public static readonly LayoutAlgorithm Normal = new LayoutAlgorithm(), SingleColumn = new LayoutAlgorithm(), NarrowColumns = new LayoutAlgorithm(), TextAutosizing = new LayoutAlgorithm(); }
        public sealed class RenderPriority : Java.Lang.Object { RenderPriority() { } public static readonly RenderPriority Normal = new RenderPriority(), High = new RenderPriority(), Low = new RenderPriority(); }
        public bool JavaScriptEnabled { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        LayoutAlgorithm layout = LayoutAlgorithm.Normal;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnLoadResource(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
        public virtual void OnReceivedTitle(WebView view, string title) { }
    }

    /// <summary>android.webkit.WebView: keeps the page it loaded (data, or a URL fetched only from this machine), its settings and clients.</summary>
    public class WebView : Android.Widget.AbsoluteLayout
    {
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public WebSettings Settings { get; } = new WebSettings();
        internal WebViewClient Client;
        internal WebChromeClient Chrome;
        public void SetWebViewClient(WebViewClient client) => Client = client;
        public void SetWebChromeClient(WebChromeClient client) => Chrome = client;
        public string Url { get; private set; }
        public string OriginalUrl { get; private set; }
        public string Title { get; private set; }
        public int Progress { get; private set; }
        internal string Html { get; private set; }
        internal string BaseUrl { get; private set; }
        readonly List<string> history = new List<string>();
        int load;
        public void StopLoading() => load++;
        /// <summary>
        /// Does nothing in this stub; Android's WebView clears its resource cache, and with
        /// includeDiskFiles also the cached files on disk.
        /// </summary>
        public void ClearCache(bool includeDiskFiles) { }
        public void ClearHistory() => history.Clear();
        public bool CanGoBack() => history.Count > 1;
        public void GoBack() { if (history.Count > 1) { history.RemoveAt(history.Count - 1); var u = history[history.Count - 1]; history.RemoveAt(history.Count - 1); LoadUrl(u); } }
        public void Reload() { if (Url != null && Url != "about:blank" && !Url.StartsWith("data:")) Open(Url, false); else Finished(Url); }

        /// <summary>
        /// The page counts as finished before this returns, and OnPageStarted is never called.
        /// Android's WebView loads the data asynchronously and reports the start and finish of the
        /// load through its client later.
        /// </summary>
        public void LoadData(string data, string mimeType, string encoding) { load++; Html = data ?? ""; BaseUrl = null; Url = "data:" + (mimeType ?? "text/html") + "," ; Title = null; Finished(Url); }
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        { load++; Html = data ?? ""; BaseUrl = baseUrl; Url = baseUrl ?? "about:blank"; Title = null; if (historyUrl != null) history.Add(historyUrl); Finished(Url); }
        public void LoadUrl(string url) => Open(url, true);

        void Open(string url, bool record)
        {
            var my = ++load;
            Url = OriginalUrl = url; Html = null; Title = null; BaseUrl = null;
            if (record) history.Add(url);
            // A javascript: URL runs no script here: it still replaces Url, clears the page and is
            // added to the history, then stops. Android's WebView evaluates the script against the
            // current page instead.
            if (url.StartsWith("javascript:")) return;
            Client?.OnPageStarted(this, url, null);
            if (url == "about:blank") { Html = ""; Finished(url); return; }
            if (url.StartsWith("file:///android_asset/"))
            {
                try { using var s = Phone.Current.Resources.Assets.Open(url.Substring(22)); Html = new StreamReader(s).ReadToEnd(); }
                catch (Exception) { Error(ClientError.FileNotFound, "net::ERR_FILE_NOT_FOUND", url); return; }
                Finished(url); return;
            }
            if (url.StartsWith("file://"))
            {
                var p = Android.Net.Uri.Parse(url).Path;
                if (!File.Exists(p)) { Error(ClientError.FileNotFound, "net::ERR_FILE_NOT_FOUND", url); return; }
                Html = File.ReadAllText(p); Finished(url); return;
            }
            System.Uri u;
            if (!System.Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https")) { Error(ClientError.UnsupportedScheme, "net::ERR_UNKNOWN_URL_SCHEME", url); return; }
            // Only hosts that Phone.IsLocal accepts are fetched. Any other http or https address
            // finishes with no content and no request is made, unlike Android's WebView, which
            // loads it over the network.
            if (!Phone.IsLocal(u)) { Html = null; Finished(url); return; }
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                string html = null, location = null; Exception err = null;
                try
                {
                    using var h = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(30) };
                    var r = h.GetAsync(u).Result;
                    if ((int)r.StatusCode >= 300 && (int)r.StatusCode < 400 && r.Headers.Location != null) location = new System.Uri(u, r.Headers.Location).ToString();
                    else html = r.Content.ReadAsStringAsync().Result;
                }
                catch (Exception e) { err = e; }
                Phone.Current.Post(() =>
                {
                    if (my != load) return;
                    // Every failure of the request, whether a timeout, an unknown host or a
                    // refused connection, is reported as Connect with the refused-connection text.
                    // Android's WebView reports distinct codes such as HostLookup or Timeout.
                    if (err != null) { Error(ClientError.Connect, "net::ERR_CONNECTION_REFUSED", url); return; }
                    if (location != null) { if (Client != null && Client.ShouldOverrideUrlLoading(this, location)) return; Open(location, true); return; }
                    Html = html; Finished(url);
                });
            });
        }
        void Finished(string url)
        {
            var m = Html == null ? null : System.Text.RegularExpressions.Regex.Match(Html, @"<title[^>]*>(.*?)</title>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            Title = m != null && m.Success ? System.Net.WebUtility.HtmlDecode(m.Groups[1].Value.Trim()) : Url;
            // Progress goes straight to 100 in one step; Android reports intermediate values while
            // the page loads.
            Progress = 100;
            Chrome?.OnProgressChanged(this, 100);
            if (Title != null) Chrome?.OnReceivedTitle(this, Title);
            Client?.OnPageFinished(this, url);
        }
        void Error(ClientError code, string desc, string url) { Html = "<p>Webpage not available</p><p>" + desc + "</p>"; Client?.OnReceivedError(this, code, desc, url); Finished(url); }

        /// <summary>A tap on a link: the client decides; with no client the system browser opens it.</summary>
        internal void TapLink(string url)
        {
            if (BaseUrl != null && !url.Contains(":")) url = new System.Uri(new System.Uri(BaseUrl), url).ToString();
            if (Client == null) { Phone.Current.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)), null, -1); return; }
            if (!Client.ShouldOverrideUrlLoading(this, url)) LoadUrl(url);
        }

        internal override string Describe()
        {
            if (Html == null) return Url == null ? "(blank)" : "(page " + Url + " not fetched)";
            return null;
        }
    }

    public interface IDownloadListener : Android.Runtime.IJavaObject { }
    public interface IValueCallback : Android.Runtime.IJavaObject { void OnReceiveValue(Java.Lang.Object value); }

    public class MimeTypeMap : Java.Lang.Object
    {
        static readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["png"] = "image/png", ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["gif"] = "image/gif", ["bmp"] = "image/bmp", ["webp"] = "image/webp",
            ["mp4"] = "video/mp4", ["3gp"] = "video/3gpp", ["mov"] = "video/quicktime", ["pdf"] = "application/pdf", ["doc"] = "application/msword",
            ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document", ["rtf"] = "application/rtf", ["txt"] = "text/plain",
            ["htm"] = "text/html", ["html"] = "text/html", ["xls"] = "application/vnd.ms-excel", ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            ["zip"] = "application/zip", ["mp3"] = "audio/mpeg", ["json"] = "application/json", ["xml"] = "text/xml"
        };
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
        public string GetMimeTypeFromExtension(string extension) => extension != null && types.TryGetValue(extension, out var t) ? t : null;
        public string GetExtensionFromMimeType(string mimeType) => types.FirstOrDefault(kv => kv.Value == mimeType).Key;
        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            var u = url.Split('#')[0].Split('?')[0];
            var name = u.Substring(u.LastIndexOf('/') + 1);
            var dot = name.LastIndexOf('.');
            return dot >= 0 && System.Text.RegularExpressions.Regex.IsMatch(name, @"^[A-Za-z0-9_.\-~!*'()]+$") ? name.Substring(dot + 1) : "";
        }
    }
}

namespace Android.Widget
{
    public class AbsoluteLayout : Android.Views.ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
        public AbsoluteLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public AbsoluteLayout(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }
}

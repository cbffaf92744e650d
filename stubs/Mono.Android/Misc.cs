// Stand-in for Xamarin.Android's smaller namespaces (Android.Net, .Util, .Telephony, .Locations, .Media, .Provider, .Preferences, .Database, .Text and the ones only imported), as the app calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Device;
using Android.Runtime;

namespace Android.Net
{
    /// <summary>android.net.Uri for file, content, http(s), mailto, tel and other URIs, as Android parses them.</summary>
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable, Java.Lang.IComparable
    {
        public static Uri Parse(string uriString) => new StringUri(uriString ?? throw new Java.Lang.NullPointerException("uriString"));
        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + Escape(file.AbsolutePath));
        public static string Decode(string s) => s == null ? null : System.Uri.UnescapeDataString(s);
        static string Escape(string path) => string.Join("/", path.Split('/').Select(System.Uri.EscapeDataString));

        public abstract string Scheme { get; }
        public abstract string SchemeSpecificPart { get; }
        public abstract string Authority { get; }
        public abstract string Host { get; }
        public abstract int Port { get; }
        public abstract string Path { get; }
        public abstract string EncodedPath { get; }
        public abstract string Query { get; }
        public abstract string Fragment { get; }
        public abstract IList<string> PathSegments { get; }
        public string LastPathSegment => PathSegments.LastOrDefault();
        public abstract string GetQueryParameter(string key);
        public int CompareTo(Java.Lang.Object o) => string.CompareOrdinal(ToString(), o?.ToString());
        public override bool Equals(object obj) => obj is Uri u && u.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();

        sealed class StringUri : Uri
        {
            readonly string s;
            public StringUri(string s) { this.s = s; }
            public override string ToString() => s;
            int SchemeSep { get { var c = s.IndexOf(':'); var sl = s.IndexOfAny(new[] { '/', '?', '#' }); return c > 0 && (sl < 0 || c < sl) ? c : -1; } }
            public override string Scheme => SchemeSep < 0 ? null : s.Substring(0, SchemeSep);
            string Ssp { get { var r = s.Substring(SchemeSep + 1); var h = r.IndexOf('#'); return h < 0 ? r : r.Substring(0, h); } }
            public override string SchemeSpecificPart => Decode(Ssp);
            public override string Fragment { get { var h = s.IndexOf('#'); return h < 0 ? null : Decode(s.Substring(h + 1)); } }
            string EncodedAuthority { get { var r = Ssp; if (!r.StartsWith("//")) return null; r = r.Substring(2); var e = r.IndexOfAny(new[] { '/', '?' }); return e < 0 ? r : r.Substring(0, e); } }
            public override string Authority => Decode(EncodedAuthority);
            public override string Host { get { var a = Authority; if (a == null) return null; a = a.Substring(a.IndexOf('@') + 1); var c = a.LastIndexOf(':'); return c < 0 ? a : a.Substring(0, c); } }
            public override int Port { get { var a = Authority; if (a == null) return -1; a = a.Substring(a.IndexOf('@') + 1); var c = a.LastIndexOf(':'); return c >= 0 && int.TryParse(a.Substring(c + 1), out var p) ? p : -1; } }
            public override string EncodedPath
            {
                get
                {
                    if (SchemeSep >= 0 && !Ssp.StartsWith("/")) return null;
                    var r = Ssp;
                    if (r.StartsWith("//")) { r = r.Substring(2); var e = r.IndexOfAny(new[] { '/', '?' }); r = e < 0 ? "" : r.Substring(e); }
                    var q = r.IndexOf('?');
                    return q < 0 ? r : r.Substring(0, q);
                }
            }
            public override string Path => Decode(EncodedPath);
            public override string Query { get { var r = Ssp; var q = r.IndexOf('?'); return q < 0 || (SchemeSep >= 0 && !r.StartsWith("/")) ? null : Decode(r.Substring(q + 1)); } }
            public override IList<string> PathSegments => (EncodedPath ?? "").Split('/').Where(x => x != "").Select(Decode).ToList();
            public override string GetQueryParameter(string key)
            {
                var r = Ssp; var q = r.IndexOf('?'); if (q < 0) return null;
                foreach (var kv in r.Substring(q + 1).Split('&'))
                {
                    var eq = kv.IndexOf('=');
                    var k = Decode(eq < 0 ? kv : kv.Substring(0, eq));
                    if (k == key) return eq < 0 ? "" : Decode(kv.Substring(eq + 1).Replace('+', ' '));
                }
                return null;
            }
        }
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1, Wimax = 6, Ethernet = 9, Bluetooth = 7 }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// In this stub the network always reads as connected over Wi-Fi, whatever the phone's
        /// state. Android reports the real network's state and type.
        /// </summary>
        public bool IsConnected => true;
        public ConnectivityType Type => ConnectivityType.Wifi;
    }

    /// <summary>The phone's network: none while Phone.Online is false.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => Android.Device.Phone.Current?.Online == false ? null : new NetworkInfo();
    }
}

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceURI, string name);
        int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue);
        int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue);
        string IdAttribute { get; }
    }

    public enum DisplayMetricsDensity { Low = 120, Medium = 160, Tv = 213, High = 240, Xhigh = 320, Xxhigh = 480, Xxxhigh = 640, Default = 160 }

    /// <summary>A phone of 720x1280 at density 2.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        internal static readonly DisplayMetrics Phone = new DisplayMetrics();
        public int WidthPixels { get; set; } = 720;
        public int HeightPixels { get; set; } = 1280;
        public float Density { get; set; } = 2f;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xhigh;
        public float ScaledDensity { get; set; } = 2f;
        public float Xdpi { get; set; } = 320f;
        public float Ydpi { get; set; } = 320f;
        public void SetTo(DisplayMetrics o) { WidthPixels = o.WidthPixels; HeightPixels = o.HeightPixels; Density = o.Density; DensityDpi = o.DensityDpi; ScaledDensity = o.ScaledDensity; Xdpi = o.Xdpi; Ydpi = o.Ydpi; }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }
        internal static float ParseDimension(string v)
        {
            var m = Regex.Match(v ?? "", @"^\s*(-?[0-9.]+)\s*(dp|dip|sp|px|pt|in|mm)?\s*$");
            if (!m.Success) throw new Android.Content.Res.Resources.NotFoundException("Not a dimension: " + v);
            var n = float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            var u = m.Groups[2].Value;
            var unit = u == "dp" || u == "dip" ? ComplexUnitType.Dip : u == "sp" ? ComplexUnitType.Sp : u == "pt" ? ComplexUnitType.Pt : u == "in" ? ComplexUnitType.In : u == "mm" ? ComplexUnitType.Mm : ComplexUnitType.Px;
            return ApplyDimension(unit, n, DisplayMetrics.Phone);
        }
    }


    /// <summary>android.util.Log: logcat is not shown on the screen; lines go to the phone's logcat list.</summary>

    /// <summary>Java's String.format as Resources.GetString(id, args) uses it (%s, %d, %1$s...).</summary>
    internal static class JavaFormat
    {
        internal static string Format(string format, object[] args)
        {
            int next = 0;
            // Flags, width and precision (except for %f) are matched but ignored. So "%5d" with 42
            // gives "42" here, while Java's String.format pads it to "   42".
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([sdfxXc%n])", m =>
            {
                var conv = m.Groups[5].Value;
                if (conv == "%") return "%";
                if (conv == "n") return "\n";
                var idx = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                var a = idx < args.Length ? args[idx] : throw new FormatException("Missing argument " + (idx + 1));
                switch (conv)
                {
                    // A floating-point argument such as 2.7 is rounded to 3 here. Java's
                    // String.format throws IllegalFormatConversionException when %d gets a
                    // floating-point value.
                    case "d": return Convert.ToInt64(a).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    case "f": return Convert.ToDouble(a).ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), System.Globalization.CultureInfo.InvariantCulture);
                    case "x": return Convert.ToInt64(a).ToString("x");
                    case "X": return Convert.ToInt64(a).ToString("X");
                    default: return Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture);
                }
            });
        }
    }
}

namespace Android.Telephony
{
    public enum PhoneType { None = 0, Gsm = 1, Cdma = 2, Sip = 3 }

    /// <summary>The phone's identity: a fixed id derived from the data folder.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        public string DeviceId => Phone.Current.DeviceId;
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
    }




    /// <summary>A location manager with no fix.</summary>
    public class LocationManager : Java.Lang.Object
    {
        /// <summary>
        /// Always null in this stub. Android returns the provider's last fix when it has one.
        /// </summary>
        public Location GetLastKnownLocation(string provider) => null;
    }
}

namespace Android.Media
{
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }

    /// <summary>A silent media player.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        /// <summary>
        /// Neither Create overload loads the resource or URI, so a missing or unreadable source
        /// still gives a player. Android's Create returns null when it fails to prepare the source.
        /// </summary>
        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer();
        public static MediaPlayer Create(Context context, Android.Net.Uri uri) => new MediaPlayer();
        public void SetDataSource(Context context, Android.Net.Uri uri) { }
        /// <summary>
        /// Start only sets IsPlaying, and no sound is played. IsPlaying never turns false on its
        /// own, unlike Android's player, which stops playing when the media completes.
        /// </summary>
        public void Start() { IsPlaying = true; }
        public void Pause() { IsPlaying = false; }
        public void Stop() { IsPlaying = false; }
        public void Reset() { IsPlaying = false; }
        public void Release() { IsPlaying = false; }
        public bool IsPlaying { get; private set; }
        /// <summary>
        /// Always 0 here. Android gives the loaded media's length in milliseconds.
        /// </summary>
        public int Duration => 0;
    }


}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>
            /// Only android_id gives a value, and any other name gives null. Android returns
            /// whatever secure setting is stored under that name.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? Phone.Current.AndroidId : null;
        }
        public static class System
        {
            /// <summary>
            /// Always null in this stub. Android returns the stored value of any system setting
            /// that has been set.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => null;
        }
    }

    /// <summary>android.provider.MediaStore: the camera and the media pickers are the device's.</summary>
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE", ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraOutput = "output", ExtraVideoQuality = "android.intent.extra.videoQuality", ExtraDurationLimit = "android.intent.extra.durationLimit", ExtraSizeLimit = "android.intent.extra.sizeLimit";
        public static class MediaColumns { public const string Data = "_data", DisplayName = "_display_name", Size = "_size", MimeType = "mime_type", Title = "title", Id = "_id"; }
        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
                public static Android.Graphics.Bitmap GetBitmap(ContentResolver cr, Android.Net.Uri url) => Android.Graphics.BitmapFactory.DecodeFile(Phone.PathOf(url));
            }
            public static class ImageColumns { public const string Data = "_data"; }
        }
        public static class Video
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/video/media");
                public static Android.Net.Uri InternalContentUri => Android.Net.Uri.Parse("content://media/internal/video/media");
            }
        }
        public static class Audio
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/audio/media");
            }
        }
        public static class Files
        {
            public static class FileColumns { public const string Data = "_data", MimeType = "mime_type", MediaType = "media_type", Title = "title"; }
        }
    }

    /// <summary>The device hands out file URIs only, none of them a document URI.</summary>
    public static class DocumentsContract
    {
        public static bool IsDocumentUri(Context context, Android.Net.Uri uri) => false;
        public static string GetDocumentId(Android.Net.Uri documentUri) => documentUri?.LastPathSegment;
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => context.GetSharedPreferences(Phone.Current.PackageName + "_preferences", FileCreationMode.Private);
    }
}

namespace Android.Database
{
    public interface ICursor : IJavaObject, IDisposable
    {
        int Count { get; }
        int Position { get; }
        int ColumnCount { get; }
        bool IsClosed { get; }
        bool MoveToFirst();
        bool MoveToNext();
        bool MoveToPosition(int position);
        bool MoveToLast();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetColumnName(int columnIndex);
        string[] GetColumnNames();
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        double GetDouble(int columnIndex);
        bool IsNull(int columnIndex);
        void Close();
    }

    /// <summary>A cursor over rows held in memory.</summary>
    internal class ListCursor : Java.Lang.Object, ICursor
    {
        readonly string[] cols; readonly object[][] rows; int pos = -1;
        public ListCursor(string[] cols, object[][] rows) { this.cols = cols; this.rows = rows; }
        public int Count => rows.Length;
        public int Position => pos;
        public int ColumnCount => cols.Length;
        public bool IsClosed { get; private set; }
        public bool MoveToPosition(int p) { pos = Math.Max(-1, Math.Min(p, rows.Length)); return pos >= 0 && pos < rows.Length; }
        public bool MoveToFirst() => MoveToPosition(0);
        public bool MoveToNext() => MoveToPosition(pos + 1);
        public bool MoveToLast() => MoveToPosition(rows.Length - 1);
        public int GetColumnIndex(string columnName) => Array.IndexOf(cols, columnName);
        public int GetColumnIndexOrThrow(string columnName) { var i = GetColumnIndex(columnName); if (i < 0) throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist"); return i; }
        public string GetColumnName(int i) => cols[i];
        public string[] GetColumnNames() => cols.ToArray();
        /// <summary>
        /// Reading before the first or after the last row throws IllegalStateException here.
        /// Android's cursors throw CursorIndexOutOfBoundsException, so a catch for that type will
        /// not see this exception.
        /// </summary>
        object Cell(int i) { if (pos < 0 || pos >= rows.Length) throw new Java.Lang.IllegalStateException("CursorIndexOutOfBoundsException: Index " + pos + " requested, with a size of " + rows.Length); return rows[pos][i]; }
        public string GetString(int i) => Cell(i)?.ToString();
        public int GetInt(int i) => Convert.ToInt32(Cell(i));
        public long GetLong(int i) => Convert.ToInt64(Cell(i));
        public double GetDouble(int i) => Convert.ToDouble(Cell(i));
        public bool IsNull(int i) => Cell(i) == null;
        public void Close() => IsClosed = true;
    }
}

namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence { }
    public interface ISpanned : Java.Lang.ICharSequence { }

    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, NumberFlagSigned = 4096, NumberFlagDecimal = 8192,
        TextVariationEmailAddress = 32, TextVariationPassword = 128, TextVariationVisiblePassword = 144, TextVariationPersonName = 96,
        TextVariationPostalAddress = 112, TextVariationUri = 16, TextFlagCapSentences = 16384, TextFlagCapWords = 8192, TextFlagMultiLine = 131072,
        TextFlagNoSuggestions = 524288, NumberVariationPassword = 16, DatetimeVariationDate = 16, DatetimeVariationTime = 32
    }

    /// <summary>Text that keeps the HTML it came from (Html.FromHtml) and shows it with the tags stripped.</summary>
    internal sealed class SpannedText : Java.Lang.Object, ISpanned, IEditable
    {
        readonly string text;
        internal SpannedText(string text, string html = null) { this.text = text ?? ""; Html = html; }
        internal string Html { get; }
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end) => new SpannedText(text.Substring(start, end - start));
        public override string ToString() => text;
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => text.GetEnumerator();
    }

    public static class Html
    {
        /// <summary>
        /// The result carries no styling spans, unlike Android's, which turns tags such as b, i and
        /// a into spans. Here the text is plain, and the markup survives only in the Html property.
        /// </summary>
        public static ISpanned FromHtml(string source) => new SpannedText(HtmlText.ToText(source), source);
    }

    /// <summary>HTML as the screen shows it: tags stripped, entities decoded, blocks on their own lines.</summary>
    internal static class HtmlText
    {
        public static string ToText(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            var s = Regex.Replace(html, @"<(script|style|head)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<!--.*?-->", "", RegexOptions.Singleline);
            s = Regex.Replace(s, @"<\s*(br|/p|/div|/h[1-6]|/li|/tr|/table|p|div|h[1-6]|li|tr)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            s = System.Net.WebUtility.HtmlDecode(s).Replace('\u00a0', ' ');
            var lines = s.Split('\n').Select(l => Regex.Replace(l, @"[ \t\r]+", " ").Trim()).Where(l => l.Length > 0);
            return string.Join("\n", lines);
        }
        public static IEnumerable<string> Links(string html)
            => html == null ? Enumerable.Empty<string>() : Regex.Matches(html, @"<a\b[^>]*?\bhref\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase)
                .Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value)).Distinct();
    }

    public static class TextUtils
    {
        public sealed class TruncateAt : Java.Lang.Object { TruncateAt() { } public static readonly TruncateAt Start = new TruncateAt(), Middle = new TruncateAt(), End = new TruncateAt(), Marquee = new TruncateAt(); }
        public static bool IsEmpty(Java.Lang.ICharSequence str) => str == null || str.Length() == 0;
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public interface IInputFilter : IJavaObject { }
}

namespace Android.Text.Format { internal static class Imported { } }
namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject { }
    public interface ITransformationMethod : IJavaObject { }
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod { public static IMovementMethod Instance { get; } = new LinkMovementMethod(); }
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod { public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod(); }
}
namespace Android.Text.Util { internal static class Imported { } }
namespace Android.App.Admin { internal static class Imported { } }
namespace Android.Appwidget { internal static class Imported { } }
namespace Android.Database.Sqlite { internal static class Imported { } }
namespace Android.Gestures { internal static class Imported { } }
namespace Android.Graphics.Drawables.Shapes { internal static class Imported { } }
namespace Android.InputMethodServices { internal static class Imported { } }
namespace Android.Nfc { internal static class Imported { } }
namespace Android.Nfc.CardEmulators { internal static class Imported { } }
namespace Android.Speech { internal static class Imported { } }
namespace Android.TV { internal static class Imported { } }
namespace Android.Support.V4.Widget { internal static class Imported { } }

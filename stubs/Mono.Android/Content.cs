// Stand-in for Xamarin.Android's Android.Content, Android.Content.PM and Android.Content.Res, as the app calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Device;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    /// <summary>
    /// Mimics Android's content, package and resource classes on the desktop, with most Context
    /// members reading from or calling into Phone.Current. File and directory paths resolve under
    /// the phone's data folder, and system services, activity and service starts, and broadcasts
    /// are all passed to the phone. Resources look up ids through a ResourceTable, and assets are
    /// read from its assets folder. SharedPreferences objects are cached per XML file path. Changes
    /// are staged in an Editor, whose Commit applies a pending clear, then removals, then puts,
    /// writes the file and notifies listeners.
    /// </summary>
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, MultiProcess = 4, Append = 32, EnableWriteAheadLogging = 8 }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1, GrantWriteUriPermission = 0x2, ClearTask = 0x8000, NoAnimation = 0x10000, ReorderToFront = 0x20000,
        NoUserAction = 0x40000, ClearWhenTaskReset = 0x80000, NewDocument = 0x80000, ResetTaskIfNeeded = 0x200000, BroughtToFront = 0x400000,
        ExcludeFromRecents = 0x800000, PreviousIsTop = 0x1000000, ForwardResult = 0x2000000, ClearTop = 0x4000000, MultipleTask = 0x8000000,
        NewTask = 0x10000000, SingleTop = 0x20000000, NoHistory = 0x40000000
    }

    /// <summary>android.content.Context: everything goes to the phone.</summary>
    public abstract class Context : Java.Lang.Object
    {
        internal int Generation = Phone.Current?.Generation ?? 0;
        public const string ActivityService = "activity", AlarmService = "alarm", AudioService = "audio", ClipboardService = "clipboard",
            ConnectivityService = "connectivity", InputMethodService = "input_method", LayoutInflaterService = "layout_inflater",
            LocationService = "location", NotificationService = "notification", PowerService = "power", TelephonyService = "phone",
            VibratorService = "vibrator", WindowService = "window", WifiService = "wifi", DownloadService = "download";

        public virtual Android.Content.Res.Resources Resources => Phone.Current.Resources;
        public virtual Android.Content.Res.AssetManager Assets => Phone.Current.Resources.Assets;
        public virtual string PackageName => Phone.Current.PackageName;
        public virtual Context ApplicationContext => Phone.Current.Application;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Android.Content.PM.PackageManager PackageManager => Android.Content.PM.PackageManager.Instance;
        /// <summary>
        /// A new object is built on each call, with only DataDir set; on Android the application
        /// info also carries the package name.
        /// </summary>
        public virtual Android.Content.PM.ApplicationInfo ApplicationInfo => new Android.Content.PM.ApplicationInfo { DataDir = Phone.Current.DataFolder };
        public virtual Java.IO.File FilesDir => Dir("files");
        public virtual Java.IO.File CacheDir => Dir("cache");
        /// <summary>
        /// Gives the external storage root itself, whereas Android gives the app's own cache folder
        /// under Android/data on external storage.
        /// </summary>
        public virtual Java.IO.File ExternalCacheDir => new Java.IO.File(Phone.Current.ExternalStorage);
        public virtual Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(Path.Combine(Phone.Current.ExternalStorage, "Android/data", PackageName, "files", type ?? ""));
        /// <summary>
        /// The mode is ignored here.
        /// </summary>
        public virtual Java.IO.File GetDir(string name, FileCreationMode mode) => Dir("app_" + name);
        static Java.IO.File Dir(string name) { var p = Path.Combine(Phone.Current.DataFolder, name); Directory.CreateDirectory(p); return new Java.IO.File(p); }
        public virtual Stream OpenFileOutput(string name, FileCreationMode mode) => new FileStream(Path.Combine(FilesDir.Path, name), mode.HasFlag(FileCreationMode.Append) ? FileMode.Append : FileMode.Create);
        public virtual Stream OpenFileInput(string name) => new FileStream(Path.Combine(FilesDir.Path, name), FileMode.Open, FileAccess.Read);
        public virtual string GetString(int resId) => Resources.GetString(resId);
        public virtual string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public virtual Java.Lang.ICharSequence GetTextFormatted(int resId) => new Java.Lang.String(Resources.GetString(resId));
        public virtual string GetText(int resId) => Resources.GetString(resId);
        /// <summary>
        /// The mode is ignored, and every name maps to one cached instance per file.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);
        public virtual Java.Lang.Object GetSystemService(string name) => Phone.Current.SystemService(name, this);
        public virtual void StartActivity(Intent intent) => Phone.Current.StartActivity(intent, null, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual ComponentName StartService(Intent service) => Phone.Current.StartService(this, service);
        /// <summary>
        /// Always returns true and stops nothing; on Android it returns false when no matching
        /// service was running.
        /// </summary>
        public virtual bool StopService(Intent service) => true;
        public virtual void SendBroadcast(Intent intent) => Phone.Current.Broadcast(intent);
        /// <summary>
        /// The receiver permission is ignored, so every registered receiver can get the intent.
        /// </summary>
        public virtual void SendBroadcast(Intent intent, string receiverPermission) => Phone.Current.Broadcast(intent);
        /// <summary>
        /// Delivered as a plain broadcast: there is no ordering and no result passing between
        /// receivers as on Android.
        /// </summary>
        public virtual void SendOrderedBroadcast(Intent intent, string receiverPermission) => Phone.Current.Broadcast(intent);
        /// <summary>
        /// Always returns null; on Android this returns the current sticky intent that matches the
        /// filter, if there is one.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Phone.Current.Register(receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => Phone.Current.Unregister(receiver);
        public virtual bool DeleteFile(string name) { var p = Path.Combine(FilesDir.Path, name); if (!File.Exists(p)) return false; File.Delete(p); return true; }
        public virtual Java.IO.File GetDatabasePath(string name) => new Java.IO.File(Path.Combine(Dir("databases").Path, name));
        /// <summary>
        /// Empty body: the theme is not applied.
        /// </summary>
        public virtual void SetTheme(int resid) { }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context @base) { baseContext = @base; }
        /// <summary>
        /// The Java handle and ownership are ignored, and no base context is set.
        /// </summary>
        public ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) { }
        Context baseContext;
        /// <summary>
        /// Returns this when no base was given, whereas Android's getBaseContext can return null.
        /// </summary>
        public Context BaseContext { get => baseContext ?? this; private set => baseContext = value; }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context pkg, Type cls) { PackageName = pkg?.PackageName; ClassName = cls.FullName; Type = cls; }
        public ComponentName(Context pkg, string cls) { PackageName = pkg?.PackageName; ClassName = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
        public string ShortClassName => ClassName?.Split('.').Last();
        internal Type Type { get; set; }
        public string FlattenToString() => PackageName + "/" + ClassName;
        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }

    /// <summary>android.content.Intent: action, data, type, flags, component and typed extras.</summary>
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN", ActionView = "android.intent.action.VIEW", ActionEdit = "android.intent.action.EDIT",
            ActionPick = "android.intent.action.PICK", ActionGetContent = "android.intent.action.GET_CONTENT", ActionChooser = "android.intent.action.CHOOSER",
            ActionDial = "android.intent.action.DIAL", ActionCall = "android.intent.action.CALL", ActionSend = "android.intent.action.SEND",
            ActionSendto = "android.intent.action.SENDTO", ActionSendMultiple = "android.intent.action.SEND_MULTIPLE", ActionWebSearch = "android.intent.action.WEB_SEARCH",
            ActionBootCompleted = "android.intent.action.BOOT_COMPLETED", ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE",
            ActionInsert = "android.intent.action.INSERT", ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ExtraEmail = "android.intent.extra.EMAIL", ExtraCc = "android.intent.extra.CC", ExtraBcc = "android.intent.extra.BCC",
            ExtraSubject = "android.intent.extra.SUBJECT", ExtraText = "android.intent.extra.TEXT", ExtraStream = "android.intent.extra.STREAM",
            ExtraIntent = "android.intent.extra.INTENT", ExtraTitle = "android.intent.extra.TITLE", ExtraHtmlText = "android.intent.extra.HTML_TEXT",
            ExtraPhoneNumber = "android.intent.extra.PHONE_NUMBER", ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE", ExtraLocalOnly = "android.intent.extra.LOCAL_ONLY";
        public const string CategoryDefault = "android.intent.category.DEFAULT", CategoryLauncher = "android.intent.category.LAUNCHER",
            CategoryBrowsable = "android.intent.category.BROWSABLE", CategoryOpenable = "android.intent.category.OPENABLE", CategoryHome = "android.intent.category.HOME";

        Bundle extras;
        readonly List<string> categories = new List<string>();
        public Intent() { }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component;
            if (o.extras != null) extras = new Bundle(o.extras);
            categories.AddRange(o.categories);
        }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type) : this(packageContext, type) { Action = action; Data = uri; }

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public ComponentName Component { get; private set; }
        public string Package { get; private set; }
        public ICollection<string> Categories => categories.Count == 0 ? null : categories;
        public Bundle Extras => extras == null ? null : new Bundle(extras);
        Bundle X => extras ??= new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        /// <summary>
        /// Duplicates are kept in this list, unlike Android, which stores categories in a set and
        /// adds each one only once.
        /// </summary>
        public Intent AddCategory(string category) { categories.Add(category); return this; }
        public bool HasCategory(string category) => categories.Contains(category);
        public Intent SetClass(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); return this; }
        public Intent SetClassName(Context packageContext, string className) { Component = new ComponentName(packageContext, className); return this; }
        public Intent SetClassName(string packageName, string className) { Component = new ComponentName(packageName, className); return this; }
        public Intent SetComponent(ComponentName component) { Component = component; return this; }

        public Intent PutExtra(string name, string value) { X.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { X.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { X.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { X.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { X.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, float value) { X.PutFloat(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { X.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, int[] value) { X.PutIntArray(name, value); return this; }
        public Intent PutExtra(string name, byte[] value) { X.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { X.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { X.PutParcelable(name, value); return this; }
        public Intent PutExtra(string name, Java.IO.ISerializable value) { X.PutSerializable(name, value); return this; }
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) { X.PutCharSequence(name, value); return this; }
        public Intent PutExtras(Bundle extras) { X.PutAll(extras); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { X.PutStringArrayList(name, value); return this; }
        public void RemoveExtra(string name) => extras?.Remove(name);

        public string GetStringExtra(string name) => extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);
        public long GetLongExtra(string name, long defaultValue) => extras == null ? defaultValue : extras.GetLong(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => extras == null ? defaultValue : extras.GetDouble(name, defaultValue);
        public float GetFloatExtra(string name, float defaultValue) => extras == null ? defaultValue : extras.GetFloat(name, defaultValue);
        public Java.Lang.Object GetParcelableExtra(string name) => extras?.GetParcelable(name);
        public Java.Lang.ICharSequence GetCharSequenceExtra(string name) => extras?.GetCharSequence(name);

        public static Intent CreateChooser(Intent target, string title) => CreateChooser(target, title == null ? null : new Java.Lang.String(title));
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title)
        {
            var i = new Intent(ActionChooser);
            i.PutExtra(ExtraIntent, target);
            if (title != null) i.PutExtra(ExtraTitle, title);
            return i;
        }

        /// <summary>One line as the device prints it: action, data, type, component, extras.</summary>
        public override string ToString()
        {
            // The output is a bare space-separated list, not Android's "Intent { act=... dat=...
            // }" form.
            var parts = new List<string>();
            if (Action != null) parts.Add(Action);
            if (Data != null) parts.Add(Data.ToString());
            if (Type != null) parts.Add("type=" + Type);
            if (Component != null) parts.Add(Component.ShortClassName);
            if (extras != null)
                foreach (var k in extras.KeySet())
                {
                    var v = extras.GetRaw(k);
                    var s = v is string[] a ? "[" + string.Join(", ", a) + "]" : v is System.Collections.IEnumerable e && !(v is string) && !(v is Java.Lang.ICharSequence) ? "[" + string.Join(", ", e.Cast<object>()) + "]" : v?.ToString();
                    parts.Add(k.Replace("android.intent.extra.", "") + "=" + s);
                }
            return string.Join(" ", parts);
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal readonly List<string> actions = new List<string>();
        public IntentFilter(string action) { actions.Add(action); }
        public void AddAction(string action) => actions.Add(action);
    }

    /// <summary>android.content.BroadcastReceiver.</summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Permission { get; set; }
        public string Icon { get; set; }
    }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener : IJavaObject { void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key); }

    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
        void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
        void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
    }

    /// <summary>SharedPreferences kept, as on Android, in dataFolder/shared_prefs/NAME.xml.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        internal static void Reset() { lock (open) open.Clear(); }
        internal static SharedPreferences Get(string name)
        {
            lock (open)
            {
                var file = Path.Combine(Phone.Current.DataFolder, "shared_prefs", (name ?? "null") + ".xml");
                if (!open.TryGetValue(file, out var p)) open[file] = p = new SharedPreferences(file);
                return p;
            }
        }

        readonly string file;
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();
        SharedPreferences(string file)
        {
            this.file = file;
            if (!File.Exists(file)) return;
            foreach (var e in XDocument.Load(file).Root.Elements())
            {
                var k = (string)e.Attribute("name"); var v = (string)e.Attribute("value");
                switch (e.Name.LocalName)
                {
                    case "string": map[k] = e.Value; break;
                    case "int": map[k] = int.Parse(v); break;
                    case "long": map[k] = long.Parse(v); break;
                    case "float": map[k] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "boolean": map[k] = v == "true"; break;
                    case "set": map[k] = e.Elements().Select(x => x.Value).ToList(); break;
                }
            }
        }
        /// <summary>
        /// A stored value of another type gives the default here, where Android throws a
        /// ClassCastException.
        /// </summary>
        T Get<T>(string key, T def) { lock (map) return map.TryGetValue(key, out var v) && v is T t ? t : def; }
        public IDictionary<string, object> All { get { lock (map) return new Dictionary<string, object>(map); } }
        public bool Contains(string key) { lock (map) return map.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() => new Editor(this);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) => Get(key, defValues);
        public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener l) { lock (listeners) listeners.Add(l); }
        public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener l) { lock (listeners) listeners.Remove(l); }

        void Save()
        {
            XElement root;
            lock (map)
                root = new XElement("map", map.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv =>
                    kv.Value is string s ? new XElement("string", new XAttribute("name", kv.Key), s)
                    : kv.Value is bool b ? new XElement("boolean", new XAttribute("name", kv.Key), new XAttribute("value", b ? "true" : "false"))
                    : kv.Value is int i ? new XElement("int", new XAttribute("name", kv.Key), new XAttribute("value", i))
                    : kv.Value is long l ? new XElement("long", new XAttribute("name", kv.Key), new XAttribute("value", l))
                    : kv.Value is float f ? new XElement("float", new XAttribute("name", kv.Key), new XAttribute("value", f.ToString(System.Globalization.CultureInfo.InvariantCulture)))
                    : new XElement("set", new XAttribute("name", kv.Key), ((IEnumerable<string>)kv.Value).Select(x => new XElement("string", x)))));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            lock (this) { var tmp = file + ".tmp"; new XDocument(root).Save(tmp); File.Move(tmp, file, true); }
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences p;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removed = new HashSet<string>();
            bool clear;
            public Editor(SharedPreferences p) { this.p = p; }
            ISharedPreferencesEditor Put(string k, object v) { lock (changes) { changes[k] = v; removed.Remove(k); } return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => value == null ? Remove(key) : Put(key, value);
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => values == null ? Remove(key) : Put(key, values.ToList());
            public ISharedPreferencesEditor Remove(string key) { lock (changes) { removed.Add(key); changes.Remove(key); } return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            public bool Commit()
            {
                List<string> keys;
                lock (p.map) lock (changes)
                {
                    if (clear) p.map.Clear();
                    foreach (var k in removed) p.map.Remove(k);
                    foreach (var kv in changes) p.map[kv.Key] = kv.Value;
                    keys = removed.Concat(changes.Keys).ToList();
                    changes.Clear(); removed.Clear(); clear = false;
                }
                p.Save();
                ISharedPreferencesOnSharedPreferenceChangeListener[] ls;
                lock (p.listeners) ls = p.listeners.ToArray();
                // Each removed or put key is reported, even if its value did not change, whereas
                // Android skips keys whose value stayed the same.
                foreach (var l in ls) foreach (var k in keys) l.OnSharedPreferenceChanged(p, k);
                // A failed write throws instead of returning false as on Android.
                return true;
            }
            /// <summary>
            /// Writes to disk at once on the calling thread, while Android's apply writes in the
            /// background.
            /// </summary>
            public void Apply() => Commit();
        }
    }

    /// <summary>android.content.ContentResolver: a file Uri (or a content Uri the device handed out) answers with its path in the data column.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        /// <summary>
        /// The selection, its arguments and the sort order are ignored; the cursor always holds one
        /// row built from the Uri's path.
        /// </summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var path = Phone.PathOf(uri);
            if (path == null) return null;
            var cols = projection ?? new[] { "_data", "_display_name", "_size" };
            return new Android.Database.ListCursor(cols, new[] { cols.Select(c => c == "_display_name" ? Path.GetFileName(path) : c == "_size" ? (File.Exists(path) ? new FileInfo(path).Length.ToString() : "0") : c == "mime_type" ? Phone.MimeOf(path) : (object)path).ToArray() });
        }
        public Stream OpenOutputStream(Android.Net.Uri uri) => File.Create(Phone.PathOf(uri) ?? throw new Java.IO.FileNotFoundException(uri?.ToString()));
        /// <summary>
        /// The where clause and its arguments are ignored.
        /// </summary>
        public int Delete(Android.Net.Uri uri, string where, string[] selectionArgs) { var p = Phone.PathOf(uri); if (p == null || !File.Exists(p)) return 0; File.Delete(p); return 1; }
    }

    public static class ContentUris
    {
        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id) => Android.Net.Uri.Parse(contentUri.ToString().TrimEnd('/') + "/" + id);
    }

    public interface IDialogInterface : IJavaObject { void Cancel(); void Dismiss(); }
    public interface IDialogInterfaceOnClickListener : IJavaObject { void OnClick(IDialogInterface dialog, int which); }
    public interface IDialogInterfaceOnCancelListener : IJavaObject { void OnCancel(IDialogInterface dialog); }
    public interface IDialogInterfaceOnDismissListener : IJavaObject { void OnDismiss(IDialogInterface dialog); }
    public interface IDialogInterfaceOnShowListener : IJavaObject { void OnShow(IDialogInterface dialog); }
    public interface IDialogInterfaceOnMultiChoiceClickListener : IJavaObject { void OnClick(IDialogInterface dialog, int which, bool isChecked); }
    public interface IDialogInterfaceOnKeyListener : IJavaObject { bool OnKey(IDialogInterface dialog, Android.Views.Keycode keyCode, Android.Views.KeyEvent e); }

    public static class DialogInterface
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class DialogMultiChoiceClickEventArgs : EventArgs
    {
        public DialogMultiChoiceClickEventArgs(int which, bool isChecked) { Which = which; IsChecked = isChecked; }
        public int Which { get; }
        public bool IsChecked { get; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7,
        ReverseLandscape = 8, ReversePortrait = 9, FullSensor = 10, UserLandscape = 11, UserPortrait = 12, FullUser = 13, Locked = 14
    }

    [Flags]
    public enum ConfigChanges
    {
        Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256,
        UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, LayoutDirection = 8192, FontScale = 1073741824
    }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, Receivers = 2, Services = 4, Providers = 8, Instrumentation = 16, Intents = 32, Signatures = 64, MetaData = 128, MatchDefaultOnly = 65536 }

    public enum Permission { Denied = -1, Granted = 0 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string DataDir { get; set; }
        public string PackageName { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object { }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        public class NameNotFoundException : Java.Lang.Exception { public NameNotFoundException() { } public NameNotFoundException(string m) : base(m) { } }
        /// <summary>The device's system apps answer the implicit intents it handles (camera, picker, browser, mail...).</summary>
        public IList<ResolveInfo> QueryIntentActivities(Android.Content.Intent intent, PackageInfoFlags flags)
            => intent.Component != null || Phone.HandlesImplicit(intent) ? new List<ResolveInfo> { new ResolveInfo() } : new List<ResolveInfo>();
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2, Square = 3 }

    [Flags]
    public enum ScreenLayout { SizeUndefined = 0, SizeSmall = 1, SizeNormal = 2, SizeLarge = 3, SizeXlarge = 4, SizeMask = 15 }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }


    /// <summary>android.content.res.Resources: an id is turned into its name through the app's Resource table, then read from the values files.</summary>
    public class Resources : Java.Lang.Object
    {
        internal readonly ResourceTable Table;
        internal Resources(ResourceTable table) { Table = table; Assets = new AssetManager(table.AssetsFolder); }
        public class NotFoundException : Java.Lang.RuntimeException { public NotFoundException() { } public NotFoundException(string m) : base(m) { } }

        public AssetManager Assets { get; }
        public Android.Util.DisplayMetrics DisplayMetrics => Android.Util.DisplayMetrics.Phone;

        public string GetString(int id) => Table.Value(id, "String", "Color", "Integer", "Boolean", "Dimension");
        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            var s = GetString(id);
            // A format error returns the raw string, unlike Android, where a bad format throws.
            try { return Android.Util.JavaFormat.Format(s, formatArgs.Select(o => Java.Lang.Object.Unwrap(o)).ToArray()); }
            catch (FormatException) { return s; }
        }
        public string GetText(int id) => GetString(id);
        public Java.Lang.ICharSequence GetTextFormatted(int id) => new Java.Lang.String(GetString(id));
        /// <summary>
        /// The quantity is ignored, so no plural form is chosen as on Android.
        /// </summary>
        public string GetQuantityString(int id, int quantity) => GetString(id);
        public bool GetBoolean(int id) { var v = Table.Value(id, "Boolean"); return v.Trim().ToLowerInvariant() == "true"; }
        public int GetInteger(int id) { var v = Table.Value(id, "Integer"); return int.Parse(v.Trim(), global::System.Globalization.CultureInfo.InvariantCulture); }
        public Android.Graphics.Color GetColor(int id) => Android.Graphics.Color.ParseColor(Table.Value(id, "Color", "String").Trim());
        public float GetDimension(int id) => Android.Util.TypedValue.ParseDimension(Table.Value(id, "Dimension"));
        public string[] GetStringArray(int id) => Table.Array(id);
        public int[] GetIntArray(int id) => Table.Array(id).Select(s => int.Parse(s.Trim())).ToArray();
        /// <summary>Any drawable id gives a blank picture.</summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) { Table.Name(id, "Drawable", "Color", "Mipmap"); return Android.Graphics.Drawables.BitmapDrawable.Blank(id); }
        /// <summary>
        /// The theme is ignored.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);
        /// <summary>
        /// The package is ignored.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => Table.Id(defType, name);
        public class Theme : Java.Lang.Object { }
    }

    public enum Access { Unknown = 0, Random = 1, Streaming = 2, Buffer = 3 }

    /// <summary>android.content.res.AssetManager over the Assets folder beside the app assembly.</summary>
    public sealed class AssetManager : Java.Lang.Object
    {
        readonly string root;
        internal AssetManager(string root) { this.root = root; }
        string Full(string name) => Path.Combine(root, (name ?? "").TrimStart('/'));
        public Stream Open(string fileName)
        {
            var p = Full(fileName);
            if (!File.Exists(p)) throw new Java.IO.FileNotFoundException(fileName);
            return new MemoryStream(File.ReadAllBytes(p), false);
        }
    }

}

// Stand-in for the phone and its OS: the UI thread, the activity stack, the system's apps (browser, camera, picker...), the screen as text and the user's fingers as commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Device
{
    /// <summary>The phone. One at a time in a process (Phone.Current); its UI thread runs the app's activities.</summary>
    public sealed class Phone : IDisposable
    {
        // the phone whose app runs the calling code (its threads and timers carry it), else the last one made: a thread left
        // over from an earlier phone in the same process (a test's download, say) reaches its own phone, not the next one
        public static Phone Current { get => own.Value ?? last; private set => last = value; }
        static Phone last;
        static readonly AsyncLocal<Phone> own = new AsyncLocal<Phone>();

        public string DataFolder { get; }
        public string ExternalStorage { get; }
        public Assembly App { get; }
        public TextWriter Output { get; }
        /// <summary>Resource values by name, consulted before the values files (e.g. the service addresses).</summary>
        public Dictionary<string, string> Overrides { get; } = new Dictionary<string, string>();
        /// <summary>Called by `pick PATH` when something waits for the user to pick a file (the system picker, the Dropbox chooser...).</summary>
        public Action<string> PendingPick { get; set; }
        public int CommandTimeoutSeconds { get; set; } = 60;
        /// <summary>Whether the phone has a network, as ConnectivityManager reports it.</summary>
        public bool Online { get; set; } = true;

        internal Android.Content.Res.Resources Resources { get; }
        internal string PackageName { get; }
        internal string AppLabel { get; }
        internal string VersionName { get; } = "1.0";
        internal int VersionCode { get; } = 1;
        internal string DeviceId { get; }
        internal string AndroidId { get; }
        public Application Application { get; private set; }
        public bool Closed => Application == null;
        internal int Generation;

        readonly List<string> log = new List<string>();
        readonly object outLock = new object();
        StringBuilder capture;

        public Phone(string dataFolder, Assembly app, TextWriter output)
        {
            if (last != null && !last.disposed) throw new InvalidOperationException("A phone is already running in this process; dispose it first.");
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            System.Environment.SetEnvironmentVariable("HOME", DataFolder);
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Directory.CreateDirectory(Path.Combine(DataFolder, "Documents"));
            ExternalStorage = Path.Combine(DataFolder, "sdcard");
            Directory.CreateDirectory(ExternalStorage);
            App = app ?? throw new ArgumentNullException(nameof(app));
            Output = output ?? TextWriter.Null;
            Current = own.Value = this;
            SharedPreferences.Reset();
            var h = System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(DataFolder));
            DeviceId = "35" + string.Concat(h.Take(13).Select(b => (b % 10).ToString()));
            AndroidId = Convert.ToHexString(h, 13, 8).ToLowerInvariant();
            var manifest = Path.Combine(Path.GetDirectoryName(app.Location), "Properties", "AndroidManifest.xml");
            string label = null;
            if (File.Exists(manifest))
            {
                try
                {
                    var m = System.Xml.Linq.XDocument.Load(manifest).Root;
                    System.Xml.Linq.XNamespace a = "http://schemas.android.com/apk/res/android";
                    PackageName = (string)m.Attribute("package");
                    VersionName = (string)m.Attribute(a + "versionName") ?? VersionName;
                    int.TryParse((string)m.Attribute(a + "versionCode"), out var vc); if (vc > 0) VersionCode = vc;
                    label = (string)m.Element("application")?.Attribute(a + "label");
                }
                catch (Exception) { }
            }
            PackageName ??= app.GetName().Name.ToLowerInvariant() + "." + app.GetName().Name.ToLowerInvariant();
            Resources = new Android.Content.Res.Resources(new ResourceTable(app, n => { lock (Overrides) return Overrides.TryGetValue(n, out var v) ? v : null; }));
            var appType = ApplicationType();
            label ??= (appType?.GetCustomAttribute<ApplicationAttribute>())?.Label;
            AppLabel = label == null ? app.GetName().Name : ResolveText(label);
            ui = new Thread(Loop) { IsBackground = true, Name = "main" };
            ui.Start();
            uiId = ui.ManagedThreadId;
            foreach (var p in Resources.Table.Problems) Print("resource error: " + p);
        }

        // ------------------------------------------------------------ output

        /// <summary>Prints a line to the output and keeps it in the Log.</summary>
        public void Print(string line)
        {
            lock (outLock)
            {
                log.Add(line);
                Output.WriteLine(line);
                Output.Flush();
                capture?.AppendLine(line);
            }
        }
        void Show(string text)
        {
            lock (outLock) { Output.Write(text); Output.Flush(); capture?.Append(text); }
        }
        /// <summary>Every line the device printed: toasts, intents, notifications, dialogs, crashes, "app closed".</summary>
        public IReadOnlyList<string> Log { get { lock (outLock) return log.ToList(); } }
        /// <summary>The app's Android.Util.Log lines (not printed).</summary>

        // ------------------------------------------------------------ the UI thread

        readonly Thread ui;
        readonly int uiId;
        readonly object gate = new object();
        readonly LinkedList<(int gen, Action a)> queue = new LinkedList<(int, Action)>();
        readonly List<(DateTime due, int gen, Action a)> delayed = new List<(DateTime, int, Action)>();
        bool busy, disposed;

        public bool OnUiThread => Thread.CurrentThread.ManagedThreadId == uiId;
        internal void Post(Action a) => Enqueue(Generation, a);
        internal void PostSystem(Action a) => Enqueue(-1, a);
        void Enqueue(int gen, Action a) { lock (gate) { queue.AddLast((gen, a)); Monitor.PulseAll(gate); } }
        internal void PostDelayed(Action a, long ms) { lock (gate) { delayed.Add((DateTime.UtcNow.AddMilliseconds(Math.Max(0, ms)), Generation, a)); Monitor.PulseAll(gate); } }
        internal void RemoveDelayed(Action a) { lock (gate) delayed.RemoveAll(d => d.a == a); }
        internal void RunOnUiThread(Action a) { if (OnUiThread) a(); else Post(a); }
        internal void RunOnUiThread(Action a, int gen) { if (gen != Generation) return; if (OnUiThread) a(); else Enqueue(gen, a); }

        void Loop()
        {
            own.Value = this;
            while (true)
            {
                (int gen, Action a) next;
                lock (gate)
                {
                    while (true)
                    {
                        var now = DateTime.UtcNow;
                        foreach (var d in delayed.Where(d => d.due <= now).OrderBy(d => d.due).ToList()) { delayed.Remove(d); queue.AddLast((d.gen, d.a)); }
                        if (queue.Count > 0) { next = queue.First.Value; queue.RemoveFirst(); busy = true; break; }
                        if (disposed) return;
                        var wait = delayed.Count == 0 ? 1000 : (int)Math.Clamp((delayed.Min(d => d.due) - now).TotalMilliseconds, 1, 1000);
                        Monitor.Wait(gate, wait);
                    }
                }
                try { if (next.gen == -1 || next.gen == Generation) next.a(); }
                catch (ProcessKilled) { }
                catch (Exception e) { Crash(e); }
                finally { lock (gate) { busy = false; Monitor.PulseAll(gate); } }
            }
        }

        sealed class ProcessKilled : Exception { }

        void Crash(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Print("FATAL EXCEPTION: main");
            foreach (var l in e.ToString().Split('\n')) Print("  " + l.TrimEnd('\r'));
            Print("Unfortunately, " + AppLabel + " has stopped.");
            KillNow();
        }

        /// <summary>Waits until the UI queue is empty and nothing runs on the UI thread.</summary>
        public bool WaitIdle(int timeoutMs = 30000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (gate)
            {
                while (true)
                {
                    var now = DateTime.UtcNow;
                    var dueSoon = delayed.Any(d => d.due <= now);
                    if (queue.Count == 0 && !busy && !dueSoon) return true;
                    if (now >= end) return false;
                    Monitor.Wait(gate, 20);
                }
            }
        }

        /// <summary>Runs f on the UI thread and waits for its result.</summary>
        internal T OnUi<T>(Func<T> f)
        {
            if (OnUiThread) return f();
            T result = default; Exception error = null;
            using var done = new ManualResetEventSlim();
            PostSystem(() => { try { result = f(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            if (!done.Wait(TimeSpan.FromSeconds(CommandTimeoutSeconds))) throw new TimeoutException("The UI thread is busy (more than " + CommandTimeoutSeconds + " s).");
            if (error is ProcessKilled) return result;
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        internal void Worker(Action a)
        {
            var gen = Generation;
            new Thread(() =>
            {
                try { if (gen == Generation) a(); }
                catch (Exception e) { if (gen == Generation) PostSystem(() => Crash(e)); }
            }) { IsBackground = true, Name = "IntentService" }.Start();
        }

        public void Dispose()
        {
            if (disposed) return;
            lock (gate) { disposed = true; Monitor.PulseAll(gate); }
            ui.Join(5000);
            if (last == this) last = null;
        }

        // ------------------------------------------------------------ the app's process

        Type ApplicationType() => Types().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract);
        internal IEnumerable<Type> Types()
        {
            try { return App.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        void EnsureApp()
        {
            if (Application != null) return;
            var t = ApplicationType();
            Application app;
            if (t == null) app = new Application();
            else
            {
                var ctor = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
                app = ctor != null ? (Application)ctor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer })
                    : (Application)Activator.CreateInstance(t, true);
            }
            Application = app;
            app.OnCreate();
        }

        /// <summary>Creates the app's Application and launches the activity marked MainLauncher = true.</summary>
        public void Start()
        {
            OnUi(() =>
            {
                EnsureApp();
                var main = Types().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true) ?? throw new InvalidOperationException("No activity has MainLauncher = true");
                var i = new Intent(Intent.ActionMain).SetClass(Application, main).AddCategory(Intent.CategoryLauncher).AddFlags(ActivityFlags.NewTask);
                Post(() => Launch(i, null, -1));
                return 0;
            });
            WaitIdle();
        }

        /// <summary>As Process.KillProcess(MyPid()): the activity stack is cleared and the app closed. On the UI thread the app's code stops there.</summary>
        internal void KillApp()
        {
            // Unlike Process.KillProcess, the phone itself keeps running here. ProcessKilled only
            // unwinds the UI thread's current code. A Worker thread that has already passed its
            // generation check keeps running its action, and KillNow does not stop it.
            if (OnUiThread) { KillNow(); throw new ProcessKilled(); }
            PostSystem(KillNow);
        }
        void KillNow()
        {
            if (Application == null) return;
            Generation++;
            stack.Clear(); dialogs.Clear(); services.Clear(); receivers.Clear();
            pickWaiter = null; PendingPick = null; home = false;
            lock (gate) { delayed.Clear(); }
            Application = null;
            SharedPreferences.Reset();
            Print("app closed");
        }

        // ------------------------------------------------------------ activities

        readonly List<Activity> stack = new List<Activity>();
        bool home;
        public Activity TopActivity => OnUi(() => home ? null : stack.LastOrDefault());
        public IReadOnlyList<Activity> Activities => OnUi(() => stack.ToList());

        Type ActivityType(Intent i)
        {
            var c = i.Component;
            if (c.Type != null) return c.Type;
            var n = c.ClassName;
            return Types().FirstOrDefault(t => t.FullName == n) ?? Types().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.Name == n.Split('.').Last());
        }

        internal void StartActivity(Intent intent, Activity caller, int requestCode)
        {
            if (caller != null && caller.Generation != Generation) return;
            if (intent == null) throw new Java.Lang.NullPointerException();
            var i = new Intent(intent);
            if (i.Component != null)
            {
                var t = ActivityType(i);
                if (t == null || !typeof(Activity).IsAssignableFrom(t))
                    throw new ActivityNotFoundException("Unable to find explicit activity class {" + i.Component.ClassName + "}; have you declared this activity in your AndroidManifest.xml?");
            }
            else if (!HandlesImplicit(i)) throw new ActivityNotFoundException("No Activity found to handle Intent { act=" + i.Action + (i.Data != null ? " dat=" + i.Data : "") + " }");
            Post(() => Launch(i, caller, requestCode));
        }

        void Launch(Intent i, Activity caller, int req)
        {
            if (i.Component == null) { SystemApp(i, caller, req); return; }
            var type = ActivityType(i);
            var attr = type.GetCustomAttribute<ActivityAttribute>();
            var flags = i.Flags;
            bool singleTop = (flags & ActivityFlags.SingleTop) != 0 || attr?.LaunchMode == Android.Content.PM.LaunchMode.SingleTop;
            bool clearTop = (flags & ActivityFlags.ClearTop) != 0 || attr?.LaunchMode == Android.Content.PM.LaunchMode.SingleTask || attr?.LaunchMode == Android.Content.PM.LaunchMode.SingleInstance;
            // Unlike Android, which gives a singleInstance activity a task of its own,
            // SingleInstance is handled here exactly like SingleTask: the activity is looked for
            // in the one shared stack, the activities above it are destroyed and it gets
            // OnNewIntent.
            if (attr?.LaunchMode == Android.Content.PM.LaunchMode.SingleTask || attr?.LaunchMode == Android.Content.PM.LaunchMode.SingleInstance) singleTop = true;
            home = false;

            if ((flags & ActivityFlags.ClearTask) != 0 && (flags & ActivityFlags.NewTask) != 0)
            {
                foreach (var a in stack.ToList()) Destroy(a);
            }
            else if (clearTop)
            {
                var existing = stack.LastOrDefault(a => a.GetType() == type && !a.finishing);
                if (existing != null)
                {
                    foreach (var a in stack.Skip(stack.IndexOf(existing) + 1).Reverse().ToList()) Destroy(a);
                    if (singleTop)
                    {
                        if (existing.resumed) existing.PerformPause();
                        existing.PerformNewIntent(i);
                        ResumeTop();
                        return;
                    }
                    Destroy(existing);
                }
            }
            else if (singleTop)
            {
                var top = stack.LastOrDefault();
                if (top != null && top.GetType() == type && !top.finishing)
                {
                    if (top.resumed) top.PerformPause();
                    top.PerformNewIntent(i);
                    ResumeTop();
                    return;
                }
            }

            var prev = stack.LastOrDefault();
            if (prev != null && prev.resumed) prev.PerformPause();
            var act = (Activity)Activator.CreateInstance(type, true);
            act.Attach(i);
            if (req >= 0 && caller != null) { act.caller = caller; act.requestCode = req; }
            stack.Add(act);
            act.PerformCreate(null);
            if (act.finishing || !stack.Contains(act)) return;
            act.PerformStart();
            Deliver(act);
            act.PerformResume();
            if (prev != null && stack.Contains(prev) && prev != act)
            {
                if (prev.started) { prev.savedState = prev.PerformSave(); prev.PerformStop(); }
                if (prev.noHistory && !prev.finishing) { prev.finishing = true; Destroy(prev); }
            }
        }

        List<Dialog> dialogsOf(Activity a) => dialogs.Where(d => a != null && d.OwnerActivity == a).ToList();

        internal void Finish(Activity act) => Post(() => DoFinish(act));
        void DoFinish(Activity act)
        {
            if (!stack.Contains(act)) return;
            var wasTop = act == stack.Last();
            if (act.resumed) act.PerformPause();
            stack.Remove(act);
            if (act.caller != null && act.requestCode >= 0 && stack.Contains(act.caller))
                act.caller.pendingResults.Add((act.requestCode, act.resultCode, act.resultData));
            if (wasTop && !home) ResumeTop();
            if (act.started) act.PerformStop();
            act.PerformDestroy();
            foreach (var d in dialogsOf(act)) d.Hide();
        }

        void Destroy(Activity act)
        {
            stack.Remove(act);
            if (act.resumed) act.PerformPause();
            if (act.started) act.PerformStop();
            if (!act.destroyed) act.PerformDestroy();
            foreach (var d in dialogsOf(act)) d.Hide();
        }

        void Deliver(Activity act)
        {
            while (act.pendingResults.Count > 0)
            {
                var r = act.pendingResults[0];
                act.pendingResults.RemoveAt(0);
                act.PerformResult(r.req, r.res, r.data);
            }
        }

        void ResumeTop()
        {
            var top = stack.LastOrDefault();
            if (top == null || top.finishing) return;
            if (top.resumed) { Deliver(top); return; }
            if (!top.started) { if (top.created) top.PerformRestart(); top.PerformStart(); }
            Deliver(top);
            if (stack.LastOrDefault() == top && !top.finishing) top.PerformResume();
        }

        internal void FinishActivity(Activity caller, int requestCode) => Post(() => { foreach (var a in stack.Where(a => a.caller == caller && a.requestCode == requestCode).ToList()) { a.finishing = true; DoFinish(a); } });
        internal void FinishAll() => Post(() => { foreach (var a in stack.AsEnumerable().Reverse().ToList()) { a.finishing = true; DoFinish(a); } });
        internal void MoveTaskToBack() => Post(() => { var top = stack.LastOrDefault(); if (top == null) return; if (top.resumed) top.PerformPause(); if (top.started) top.PerformStop(); home = true; });
        internal void Recreate(Activity act) => Post(() =>
        {
            if (!stack.Contains(act)) return;
            var idx = stack.IndexOf(act);
            var state = act.PerformSave();
            if (act.resumed) act.PerformPause();
            if (act.started) act.PerformStop();
            act.PerformDestroy();
            var again = (Activity)Activator.CreateInstance(act.GetType(), true);
            again.Attach(act.Intent); again.caller = act.caller; again.requestCode = act.requestCode;
            stack[idx] = again;
            again.PerformCreate(state);
            if (again.finishing) return;
            again.PerformStart(); again.PerformResume();
        });

        /// <summary>Delivers an activity result to an activity (used by stand-ins that play a system activity, such as a chooser).</summary>
        public void DeliverResult(Activity caller, int requestCode, Result resultCode, Intent data) => Post(() =>
        {
            if (!stack.Contains(caller)) return;
            caller.pendingResults.Add((requestCode, resultCode, data));
            if (caller == stack.LastOrDefault()) ResumeTop();
        });

        // ------------------------------------------------------------ the system's apps

        static readonly string[] viewers = { Intent.ActionView, Intent.ActionDial, Intent.ActionCall, Intent.ActionSend, Intent.ActionSendto, Intent.ActionSendMultiple, Intent.ActionEdit, Intent.ActionInsert, Intent.ActionWebSearch, Intent.ActionMain };
        static readonly string[] pickers = { Intent.ActionGetContent, Intent.ActionPick, Intent.ActionOpenDocument };
        static readonly string[] cameras = { Android.Provider.MediaStore.ActionImageCapture, Android.Provider.MediaStore.ActionVideoCapture };
        internal static bool HandlesImplicit(Intent i)
        {
            var a = i.Action ?? "";
            if (a == Intent.ActionChooser) return i.GetParcelableExtra(Intent.ExtraIntent) is Intent t && HandlesImplicit(t);
            // Any intent whose action is in these three lists, or starts with android.settings.,
            // counts as handled here whatever its data, type or category. Android instead throws
            // ActivityNotFoundException when no installed activity resolves the intent.
            return viewers.Contains(a) || pickers.Contains(a) || cameras.Contains(a) || a.StartsWith("android.settings.");
        }

        (Activity caller, int req)? pickWaiter;

        void SystemApp(Intent i, Activity caller, int req)
        {
            var chooser = i.Action == Intent.ActionChooser ? i.GetCharSequenceExtra(Intent.ExtraTitle)?.ToString() : null;
            if (i.Action == Intent.ActionChooser) i = (Intent)i.GetParcelableExtra(Intent.ExtraIntent);
            var a = i.Action;
            if (cameras.Contains(a))
            {
                var output = i.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) as Android.Net.Uri;
                var path = PathOf(output);
                Intent data = new Intent();
                if (path != null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // A video capture writes the fixed BlankVideo bytes to the output path rather
                    // than a recording.
                    if (a == Android.Provider.MediaStore.ActionVideoCapture) File.WriteAllBytes(path, BlankVideo);
                    else
                    {
                        // Where a real camera app saves the photo it takes, this picture is always
                        // a blank white 640x480 bitmap. It is saved as JPEG for a .jpg or .jpeg
                        // path and as PNG otherwise.
                        var pic = Android.Graphics.Bitmap.CreateBitmap(640, 480, Android.Graphics.Bitmap.Config.Argb8888);
                        pic.EraseColor(Android.Graphics.Color.White);
                        var ext = Path.GetExtension(path).ToLowerInvariant();
                        using var f = File.Create(path);
                        pic.Compress(ext == ".jpg" || ext == ".jpeg" ? Android.Graphics.Bitmap.CompressFormat.Jpeg : Android.Graphics.Bitmap.CompressFormat.Png, 90, f);
                    }
                    data.SetData(Android.Net.Uri.FromFile(new Java.IO.File(path)));
                    Print("camera: " + (a == Android.Provider.MediaStore.ActionVideoCapture ? "video" : "picture") + " saved to " + path);
                }
                else
                {
                    // Without EXTRA_OUTPUT a real camera app returns a small preview of the shot
                    // in the "data" extra. Here that extra is an empty 160x120 bitmap.
                    data.PutExtra("data", Android.Graphics.Bitmap.CreateBitmap(160, 120, Android.Graphics.Bitmap.Config.Argb8888));
                    Print("camera: picture taken");
                }
                if (caller != null && req >= 0) { Cover(caller); caller.pendingResults.Add((req, Result.Ok, data)); Post(ResumeTop); }
                return;
            }
            if (pickers.Contains(a))
            {
                Print("picker: " + (chooser ?? "choose a file") + (i.Type != null ? " (" + i.Type + ")" : "") + " - waiting for `pick PATH`");
                if (caller == null || req < 0) return;
                Cover(caller);
                pickWaiter = (caller, req);
                PendingPick = path =>
                {
                    var w = pickWaiter; pickWaiter = null;
                    if (w == null || !stack.Contains(w.Value.caller)) return;
                    // The result carries a file: Uri of the full path given to `pick`, whereas the
                    // system pickers on Android usually hand back content: Uris.
                    var data = new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(path))));
                    w.Value.caller.pendingResults.Add((w.Value.req, Result.Ok, data));
                    ResumeTop();
                };
                return;
            }
            // Viewer, dialer, send and settings intents open no app here: the intent is only
            // printed. A caller that asked for a result gets Result.Canceled with no data at once,
            // with nothing for the user to do in between.
            Print("intent: " + i + (chooser != null ? " (chooser \"" + chooser + "\")" : ""));
            if (caller != null && req >= 0) { Cover(caller); caller.pendingResults.Add((req, Result.Canceled, null)); Post(ResumeTop); }
        }

        /// <summary>A system activity covers the caller: it pauses and stops.</summary>
        void Cover(Activity caller)
        {
            var top = stack.LastOrDefault();
            if (top == null) return;
            if (top.resumed) top.PerformPause();
            if (top.started) { top.savedState = top.PerformSave(); top.PerformStop(); }
        }

        static readonly byte[] BlankVideo = { 0, 0, 0, 0x18, (byte)'f', (byte)'t', (byte)'y', (byte)'p', (byte)'m', (byte)'p', (byte)'4', (byte)'2', 0, 0, 0, 0, (byte)'m', (byte)'p', (byte)'4', (byte)'2', (byte)'i', (byte)'s', (byte)'o', (byte)'m' };

        /// <summary>The file path a Uri stands for (file: URIs and plain paths), else null.</summary>
        public static string PathOf(Android.Net.Uri uri)
        {
            if (uri == null) return null;
            var s = uri.Scheme;
            if (s == "file") return uri.Path;
            if (s == null && uri.ToString().StartsWith("/")) return uri.ToString();
            return null;
        }
        internal static string MimeOf(string path) => Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Path.GetExtension(path).TrimStart('.')) ?? "application/octet-stream";
        /// <summary>Only addresses on this machine are fetched by the stand-in web view.</summary>
        internal static bool IsLocal(System.Uri u) => u.IsLoopback || u.Host == "localhost" || (global::System.Net.IPAddress.TryParse(u.Host.Trim('[', ']'), out var ip) && global::System.Net.IPAddress.IsLoopback(ip));

        // ------------------------------------------------------------ dialogs

        readonly List<Dialog> dialogs = new List<Dialog>();
        internal void ShowDialog(Dialog d)
        {
            RunOnUiThread(() =>
            {
                dialogs.Remove(d); dialogs.Add(d);
                var title = d.TitleText; var msg = d.MessageText;
                var buttons = string.Join(" | ", d.Buttons);
                Print((d is ProgressDialog ? "progress: " : "dialog: ") + string.Join(" - ", new[] { title, msg }.Where(x => !string.IsNullOrEmpty(x)).Select(TextView.Oneline)) + (buttons.Length > 0 ? " [" + buttons + "]" : ""));
            });
        }
        internal void HideDialog(Dialog d) => RunOnUiThread(() => dialogs.Remove(d));
        Dialog TopDialog => dialogs.LastOrDefault(d => d.IsShowing && (d.OwnerActivity == null || d.OwnerActivity == stack.LastOrDefault()));

        // ------------------------------------------------------------ services, broadcasts, notifications

        readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        int startId;
        internal ComponentName StartService(Context ctx, Intent intent)
        {
            var t = intent.Component?.Type ?? (intent.Component != null ? Types().FirstOrDefault(x => x.FullName == intent.Component.ClassName) : null);
            if (t == null || !typeof(Service).IsAssignableFrom(t)) return null;
            var i = new Intent(intent);
            Post(() =>
            {
                if (!services.TryGetValue(t, out var s))
                {
                    s = (Service)Activator.CreateInstance(t, true);
                    services[t] = s;
                    s.OnCreate();
                }
                s.OnStartCommand(i, 0, ++startId);
            });
            return intent.Component;
        }
        internal void StopService(Service s)
        {
            RunOnUiThread(() => { var k = services.FirstOrDefault(kv => kv.Value == s).Key; if (k != null) { services.Remove(k); s.OnDestroy(); } });
        }

        readonly List<(BroadcastReceiver r, IntentFilter f)> receivers = new List<(BroadcastReceiver, IntentFilter)>();
        internal void Register(BroadcastReceiver r, IntentFilter f) => RunOnUiThread(() => receivers.Add((r, f)));
        internal void Unregister(BroadcastReceiver r) => RunOnUiThread(() => receivers.RemoveAll(x => x.r == r));

        /// <summary>Delivers an intent to the app's BroadcastReceiver classes whose [IntentFilter] actions match (and to registered receivers); starts the app's process when closed.</summary>
        public void Broadcast(Intent intent)
        {
            var i = new Intent(intent);
            PostSystem(() =>
            {
                EnsureApp();
                var targets = new List<BroadcastReceiver>();
                if (i.Component != null)
                {
                    var t = i.Component.Type ?? Types().FirstOrDefault(x => x.FullName == i.Component.ClassName);
                    if (t != null && typeof(BroadcastReceiver).IsAssignableFrom(t)) targets.Add((BroadcastReceiver)Activator.CreateInstance(t, true));
                }
                else
                {
                    foreach (var t in Types().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters))
                        if (t.GetCustomAttributes<IntentFilterAttribute>(true).Any(f => f.Actions != null && f.Actions.Contains(i.Action)))
                            targets.Add((BroadcastReceiver)Activator.CreateInstance(t, true));
                    // Registered receivers are matched on the action alone, while Android's
                    // IntentFilter matching also checks categories and data.
                    targets.AddRange(receivers.Where(x => x.f.actions.Contains(i.Action)).Select(x => x.r));
                }
                if (targets.Count == 0) Print("broadcast: " + i.Action + " (no receiver)");
                foreach (var r in targets) r.OnReceive(Application, i);
            });
        }

        public sealed class Shown
        {
            public string Tag; public int Id; public Notification Notification;
            public string Title => Notification.Title ?? Notification.TickerText;
            public string Text => Notification.BigText ?? Notification.Text;
        }
        readonly List<Shown> notifications = new List<Shown>();
        /// <summary>The notifications showing in the status bar, newest last.</summary>
        public IReadOnlyList<Shown> Notifications { get { lock (notifications) return notifications.ToList(); } }
        internal void Notify(string tag, int id, Notification n)
        {
            lock (notifications) { notifications.RemoveAll(x => x.Tag == tag && x.Id == id); notifications.Add(new Shown { Tag = tag, Id = id, Notification = n }); }
            Print("notification: " + string.Join(" - ", new[] { n.Title ?? n.TickerText, n.BigText ?? n.Text }.Where(x => !string.IsNullOrEmpty(x)).Select(TextView.Oneline))
                + (n.ContentIntent != null ? " -> " + n.ContentIntent.Intent.Component?.ShortClassName : ""));
        }
        internal void CancelNotification(string tag, int? id) { lock (notifications) notifications.RemoveAll(x => id == null || (x.Tag == tag && x.Id == id)); }
        /// <summary>A tap on a notification: its PendingIntent is sent (and an auto-cancel notification goes).</summary>
        public void OpenNotification(int index)
        {
            Shown s;
            lock (notifications) { s = notifications[index]; if ((s.Notification.Flags & NotificationFlags.AutoCancel) != 0) notifications.Remove(s); }
            PostSystem(() => { EnsureApp(); s.Notification.ContentIntent?.Send(); });
        }

        internal Java.Lang.Object SystemService(string name, Context ctx)
        {
            switch (name)
            {
                case Context.ConnectivityService: return new Android.Net.ConnectivityManager();
                case Context.TelephonyService: return new Android.Telephony.TelephonyManager();
                case Context.LocationService: return new Android.Locations.LocationManager();
                case Context.NotificationService: return new NotificationManager();
                case Context.InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case Context.LayoutInflaterService: return LayoutInflater.From(ctx);
                case Context.VibratorService: return new Android.OS.Vibrator();
                case Context.PowerService: return new Android.OS.PowerManager();
                case Context.WindowService: return WindowManagerImpl.Instance;
                // Only the nine names above give a manager here. Any other name gives null, where
                // Android returns a manager for names such as Context.AlarmService or
                // Context.ClipboardService.
                default: return null;
            }
        }

        internal string ResolveText(string s) => s != null && s.StartsWith("@string/") ? Resources.GetString(Resources.Table.Id("string", s.Substring(8))) : s;

        // ------------------------------------------------------------ the screen

        /// <summary>The top activity and any showing dialog, as text.</summary>
        public string Screen() => OnUi(() =>
        {
            var sb = new StringBuilder();
            var top = home ? null : stack.LastOrDefault();
            if (Application == null) sb.AppendLine("(app closed)");
            else if (top == null) sb.AppendLine("(home screen)");
            else
            {
                sb.AppendLine("== " + top.GetType().Name + " \"" + TextView.Oneline(top.Title ?? "") + "\"");
                Tree(sb, top.Window.Decor, 1);
                var m = SafeMenu(top);
                if (m != null && m.Items.Any(x => x.IsVisible)) sb.AppendLine("  menu: " + string.Join(" | ", m.Items.Where(x => x.IsVisible).Select(x => x.Title)));
            }
            if (pickWaiter != null || PendingPick != null) sb.AppendLine("-- picker: waiting for `pick PATH`");
            var d = top == null ? null : TopDialog;
            if (d != null)
            {
                sb.AppendLine("-- dialog" + (d.TitleText != null ? " \"" + TextView.Oneline(d.TitleText) + "\"" : ""));
                if (d.MessageText != null) sb.AppendLine("  " + TextView.Oneline(d.MessageText));
                int n = 0;
                foreach (var it in d.Items) sb.AppendLine("  " + n++ + ": " + TextView.Oneline(it));
                if (d is AlertDialog ad && ad.CustomView != null) Tree(sb, ad.CustomView, 1);
                Tree(sb, d.Content, 1);
                var b = d.Buttons.ToList();
                if (b.Count > 0) sb.AppendLine("  buttons: " + string.Join(" | ", b.Select(x => "[" + x + "]")));
            }
            return sb.ToString();
        });

        MenuImpl SafeMenu(Activity a) { try { return a.Menu(); } catch (Exception) { return null; } }

        string NameOf(View v) => v.Id == View.NoId ? null : Resources.Table.NameOrNull(v.Id, "Id");

        void Tree(StringBuilder sb, View v, int depth)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var name = NameOf(v);
            var desc = v.Describe();
            bool show = name != null || desc != null || v.HasClickHandler || v is AdapterView || v is Android.Webkit.WebView;
            if (show)
            {
                var line = new StringBuilder(new string(' ', depth * 2));
                if (name != null) line.Append("[" + name + "] ");
                line.Append(v.GetType().Name);
                if (desc != null) line.Append(" " + desc);
                if (!v.Enabled) line.Append(" (disabled)");
                if (v is AdapterView av && !(v is Spinner)) line.Append(" (" + (v is ExpandableListView ev ? ev.FlatCount : av.Count) + " rows)");
                sb.AppendLine(line.ToString());
            }
            int inner = show ? depth + 1 : depth;
            if (v is Android.Webkit.WebView wv && wv.Html != null)
            {
                foreach (var l in Android.Text.HtmlText.ToText(wv.Html).Split('\n').Where(l => l.Length > 0)) sb.AppendLine(new string(' ', inner * 2) + "| " + l);
                var links = Android.Text.HtmlText.Links(wv.Html).ToList();
                if (links.Count > 0) sb.AppendLine(new string(' ', inner * 2) + "links: " + string.Join(" ", links));
                return;
            }
            if (v is AdapterView list && !(v is Spinner))
            {
                int i = 0;
                foreach (var row in v.ScreenChildren)
                {
                    sb.AppendLine(new string(' ', inner * 2) + "#" + i++ + (row.Describe() is string rd ? " " + row.GetType().Name + " " + rd : ""));
                    foreach (var c in row.ScreenChildren) Tree(sb, c, inner + 1);
                }
                return;
            }
            if (v is Spinner sp)
            {
                var sel = sp.ScreenChildren.FirstOrDefault();
                if (sel != null) sb.AppendLine(new string(' ', inner * 2) + "selected #" + sp.SelectedItemPosition + ": " + TextOf(sel));
                return;
            }
            foreach (var c in v.ScreenChildren) Tree(sb, c, inner);
        }

        /// <summary>The texts of a view tree, joined (a toast's view, a list row).</summary>
        internal string TextOf(View v)
        {
            if (v == null) return "";
            if (v is TextView t) return t.Text;
            return string.Join(" ", v.ScreenChildren.Where(c => c.Visibility == ViewStates.Visible).Select(TextOf).Where(s => s.Length > 0));
        }

        // ------------------------------------------------------------ the user's fingers

        internal static IEnumerable<View> All(View root)
        {
            if (root == null || root.Visibility != ViewStates.Visible) yield break;
            yield return root;
            foreach (var c in (root is AdapterView a ? a.FindChildren : root.ScreenChildren).ToList())
                foreach (var x in All(c)) yield return x;
        }

        IEnumerable<View> Roots()
        {
            var top = home ? null : stack.LastOrDefault();
            var d = top == null ? null : TopDialog;
            if (d != null) { if (d is AlertDialog ad && ad.CustomView != null) yield return ad.CustomView; yield return d.Content; yield break; } // a dialog is modal: the screen under it takes no touch
            if (top != null) yield return top.Window.Decor;
        }

        View Find(string spec)
        {
            int k = 0;
            var m = global::System.Text.RegularExpressions.Regex.Match(spec, @"^(.*)\[(\d+)\]$");
            if (m.Success) { spec = m.Groups[1].Value; k = int.Parse(m.Groups[2].Value); }
            var roots = Roots().ToList();
            var matches = roots.SelectMany(All).Where(v => NameOf(v) == spec).ToList();
            if (matches.Count == 0)
                matches = roots.SelectMany(All).Where(v => v is TextView t && string.Equals(t.Text.Trim(), spec.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
            if (matches.Count == 0)
                matches = roots.SelectMany(All).Where(v => v.Id == View.NoId && v.GetType().Name == spec).ToList();
            if (matches.Count == 0)
                matches = roots.SelectMany(All).Where(v => v is ImageView && v.Describe() == spec).ToList(); // an icon by its drawable: @name
            if (k >= matches.Count) throw new CommandError(matches.Count == 0 ? "no view " + spec + " on the screen" : "only " + matches.Count + " views " + spec + " on the screen");
            return matches[k];
        }

        void Focus(View v) // one view has the focus: the one before loses it
        {
            foreach (var o in Roots().SelectMany(All).Where(x => x.IsFocused && x != v).ToList()) o.FireFocus(false);
            v.FireFocus(true);
        }

        sealed class CommandError : Exception { public CommandError(string m) : base(m) { } }

        void Tap(View v)
        {
            if (!v.Enabled) { Print("(" + (NameOf(v) ?? v.GetType().Name) + " is disabled)"); return; }
            if (v.HasClickHandler || v is CompoundButton) { v.PerformClick(); return; }
            if (v.HasTouch)
            {
                v.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 1, 1, 0));
                v.DispatchTouchEvent(MotionEvent.Obtain(0, 50, MotionEventActions.Up, 1, 1, 0));
                return;
            }
            for (View c = v, p = v.Parent as View; p != null; c = p, p = p.Parent as View)
            {
                if (p is ExpandableListView ev) { ev.Tap(ev.Rows.IndexOf(c)); return; }
                if (p is AdapterView av) { var i = av.Rows.IndexOf(c); if (av.HasTouch) av.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 1, 1, 0)); av.PerformItemClick(c, i, av.GetItemIdAtPosition(i)); return; }
                if (p.HasClickHandler) { p.PerformClick(); return; }
            }
            Print("(nothing happens)");
        }

        static Android.Webkit.WebView FirstWeb(IEnumerable<View> views) => views.OfType<Android.Webkit.WebView>().FirstOrDefault();

        /// <summary>Runs one device command on the UI thread, waits until the UI queue is idle and returns what was printed.</summary>
        public string Run(string command)
        {
            if (OnUiThread) throw new InvalidOperationException("Run is called from the test, not from the UI thread.");
            var sb = new StringBuilder();
            lock (outLock) capture = sb;
            try
            {
                Execute((command ?? "").Trim());
                WaitIdle(CommandTimeoutSeconds * 1000);
            }
            catch (CommandError e) { Print("error: " + e.Message); }
            catch (TimeoutException e) { Print("error: " + e.Message); }
            finally { lock (outLock) capture = null; }
            return sb.ToString();
        }

        void Execute(string line)
        {
            if (line.Length == 0 || line.StartsWith("#")) return;
            var sp = line.IndexOf(' ');
            var cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
            var rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            string First(out string tail) { var s = rest.IndexOf(' '); tail = s < 0 ? "" : rest.Substring(s + 1); return s < 0 ? rest : rest.Substring(0, s); }
            switch (cmd)
            {
                case "screen": WaitIdle(); Show(Screen()); return;
                case "wait":
                    {
                        var ok = Wait(rest, 20);
                        if (!ok) Print("error: timed out waiting for \"" + rest + "\"");
                        Show(Screen());
                        return;
                    }
                case "start":
                    OnUi(() =>
                    {
                        EnsureApp();
                        var t = Types().FirstOrDefault(x => typeof(Activity).IsAssignableFrom(x) && (x.FullName == rest || x.Name == rest || x.FullName.EndsWith("." + rest)))
                            ?? throw new CommandError("no activity " + rest + " in " + App.GetName().Name);
                        StartActivity(new Intent(Application, t).AddFlags(ActivityFlags.NewTask), null, -1);
                        return 0;
                    });
                    return;
                case "push":
                    {
                        var i = new Intent("com.google.android.c2dm.intent.RECEIVE");
                        i.AddCategory(PackageName);
                        foreach (var kv in SplitPairs(rest)) i.PutExtra(kv.Key, kv.Value);
                        Broadcast(i);
                        return;
                    }
                case "broadcast":
                    {
                        var i = new Intent(First(out var tail));
                        foreach (var kv in SplitPairs(tail)) i.PutExtra(kv.Key, kv.Value);
                        Broadcast(i);
                        return;
                    }
                case "notification":
                    {
                        var n = Notifications.Count;
                        if (n == 0) throw new CommandError("no notification");
                        OpenNotification(rest.Length == 0 ? n - 1 : int.Parse(rest));
                        return;
                    }
                case "pick":
                    OnUi(() =>
                    {
                        var p = PendingPick ?? throw new CommandError("nothing waits for a pick");
                        PendingPick = null;
                        p(rest);
                        return 0;
                    });
                    return;
                case "quit": return;
            }
            OnUi(() =>
            {
                try { Finger(cmd, rest); }
                catch (CommandError) { throw; }
                catch (ProcessKilled) { }
                catch (Exception e) { Crash(e); }
                return 0;
            });
        }

        void Finger(string cmd, string rest)
        {
            string First(out string tail) { var s = rest.IndexOf(' '); tail = s < 0 ? "" : rest.Substring(s + 1); return s < 0 ? rest : rest.Substring(0, s); }
            {
                if (Application == null) throw new CommandError("the app is closed (use start ACTIVITY)");
                var top = home ? null : stack.LastOrDefault();
                switch (cmd)
                {
                    case "tap": Tap(Find(rest)); break;
                    case "touch": // a finger down and up at X Y of the screen, on what no view takes: the activity's own OnTouchEvent
                        {
                            var xy = rest.Split(' ').Select(t => float.Parse(t, global::System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                            if (top == null || xy.Length != 2) throw new CommandError("usage: touch X Y (on an activity)");
                            if (TopDialog != null) { Print("(the dialog takes the touch)"); break; }
                            foreach (var a in new[] { MotionEventActions.Down, MotionEventActions.Up }) top.DispatchTouchEvent(MotionEvent.Obtain(0, 0, a, xy[0], xy[1], 0));
                            break;
                        }
                    case "enter": // the Enter key in a text field: down and up through the activity's DispatchKeyEvent to the focused field's key listener
                        {
                            var v = Find(rest);
                            Focus(v);
                            foreach (var a in new[] { KeyEventActions.Down, KeyEventActions.Up })
                                if (TopDialog != null) v.FireKey(Keycode.Enter, new KeyEvent(a, Keycode.Enter)); else top.DispatchKeyEvent(new KeyEvent(a, Keycode.Enter));
                            break;
                        }
                    case "type":
                        {
                            var id = First(out var text);
                            View v;
                            try { v = Find(id); }
                            catch (CommandError) when (id == "date" || id == "time") { v = Roots().SelectMany(All).FirstOrDefault(x => id == "date" ? x is DatePicker : x is TimePicker) ?? throw new CommandError("no " + id + " picker on the screen"); }
                            if (v is DatePicker dp) dp.DateTime = DateTime.Parse(text, global::System.Globalization.CultureInfo.InvariantCulture);
                            else if (v is TimePicker tp) { var ts = TimeSpan.Parse(text, global::System.Globalization.CultureInfo.InvariantCulture); tp.CurrentHour = new Java.Lang.Integer(ts.Hours); tp.CurrentMinute = new Java.Lang.Integer(ts.Minutes); }
                            else if (v is TextView tv) { if (!tv.Enabled) throw new CommandError(id + " is disabled"); Focus(tv); tv.Text = text; }
                            else throw new CommandError(id + " is a " + v.GetType().Name + ", not a text field");
                            break;
                        }
                    case "item":
                    case "longtap":
                        {
                            var id = First(out var ns);
                            if (!int.TryParse(ns.Trim(), out var n)) throw new CommandError("usage: " + cmd + " LIST N");
                            var v = Find(id) as AdapterView ?? throw new CommandError(id + " is not a list");
                            if (v is Spinner s) { if (n < 0 || n >= s.Count) throw new CommandError(id + " has " + s.Count + " items"); s.Select(n); break; }
                            if (v is ExpandableListView ev) { if (n < 0 || n >= ev.FlatCount) throw new CommandError(id + " has " + ev.FlatCount + " rows"); ev.Tap(n); break; }
                            var row = v.RowView(n) ?? throw new CommandError(id + " has " + v.Count + " rows");
                            if (cmd == "longtap") { if (!v.PerformItemLongClick(row, n, v.GetItemIdAtPosition(n))) Print("(nothing happens)"); break; }
                            var adapter = v.RawAdapter as IListAdapter;
                            if (adapter != null && !adapter.IsEnabled(n)) { Print("(row " + n + " is disabled)"); break; }
                            if (v.HasTouch) v.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, Android.Util.DisplayMetrics.Phone.WidthPixels / 2, 1, 0)); // a finger in the row's middle
                            if (!v.PerformItemClick(row, n, v.GetItemIdAtPosition(n))) Print("(nothing happens)");
                            break;
                        }
                    case "menu":
                        {
                            if (top == null) throw new CommandError("no activity");
                            var m = top.Menu() ?? throw new CommandError(top.GetType().Name + " has no options menu");
                            var it = m.Items.FirstOrDefault(x => x.IsVisible && string.Equals(x.Title.Trim(), rest, StringComparison.OrdinalIgnoreCase))
                                ?? throw new CommandError("no menu item \"" + rest + "\" (menu: " + string.Join(" | ", m.Items.Select(x => x.Title)) + ")");
                            if (!it.IsEnabled) { Print("(menu item is disabled)"); break; }
                            if (it.Listener != null && it.Listener.OnMenuItemClick(it)) break;
                            if (!top.OnMenuItemSelected(0, it) && it.Intent != null) top.StartActivity(it.Intent);
                            top.OnOptionsMenuClosed(m);
                            break;
                        }
                    case "dialog":
                        {
                            var d = TopDialog ?? throw new CommandError("no dialog is showing");
                            var ok = int.TryParse(rest, out var n) ? d.Pick(n) || d.Press(rest) : d.Press(rest);
                            if (!ok) throw new CommandError("the dialog has no button or item \"" + rest + "\"");
                            break;
                        }
                    case "link":
                        {
                            var w = FirstWeb(Roots().SelectMany(All)) ?? throw new CommandError("no web view on the screen");
                            w.TapLink(rest);
                            break;
                        }
                    case "back":
                        {
                            if (pickWaiter != null)
                            {
                                var wt = pickWaiter.Value; pickWaiter = null; PendingPick = null;
                                wt.caller.pendingResults.Add((wt.req, Result.Canceled, null));
                                ResumeTop();
                                break;
                            }
                            var d = TopDialog;
                            if (d != null) { d.OnBackPressed(); break; }
                            if (top == null) throw new CommandError("no activity");
                            top.PerformKeyDown(Keycode.Back);
                            break;
                        }
                    default: throw new CommandError("unknown command " + cmd + " (screen, tap, touch, type, enter, item, longtap, menu, dialog, link, pick, back, start, push, wait, quit)");
                }
            }
        }

        static IEnumerable<KeyValuePair<string, string>> SplitPairs(string s)
        {
            foreach (global::System.Text.RegularExpressions.Match m in global::System.Text.RegularExpressions.Regex.Matches(s, @"(\S+?)=(""[^""]*""|\S*)"))
                yield return new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value.Trim('"'));
        }

        /// <summary>Waits until the screen shows text (or the Log has it), at most the given seconds.</summary>
        public bool Wait(string text, int seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                WaitIdle(1000);
                string s;
                try { s = Screen(); } catch (TimeoutException) { s = ""; }
                if (s.Contains(text)) return true;
                if (DateTime.UtcNow >= end) return false;
                Thread.Sleep(100);
            }
        }
    }
}

namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.RuntimeException { public ActivityNotFoundException() { } public ActivityNotFoundException(string message) : base(message) { } }
}

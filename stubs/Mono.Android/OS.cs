// Stand-in for Xamarin.Android's Android.Runtime and Android.OS, as the app calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Device;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { public bool AllMembers { get; set; } public bool Conditional { get; set; } }

    /// <summary>Calls the app's Resource.UpdateIdValues() once, as Xamarin's does for the application assembly.</summary>
    public static class ResourceIdManager
    {
        static bool done;
        public static void UpdateIdValues()
        {
            if (done) return;
            done = true;
            var asm = Phone.Current?.App ?? System.Reflection.Assembly.GetEntryAssembly();
            var t = ResourceTable.FindResourceType(asm);
            t?.GetMethod("UpdateIdValues", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)?.Invoke(null, null);
        }
    }

    public static class Extensions
    {
    }
}

namespace Android.OS
{
    using Android.Content;
    using Android.Runtime;

    public interface IParcelable : IJavaObject { }

    /// <summary>android.os.Bundle: a typed key/value map.</summary>
    public class Bundle : Java.Lang.Object, IParcelable
    {
        internal readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) foreach (var kv in b.map) map[kv.Key] = kv.Value; }
        T Get<T>(string key, T fallback) => map.TryGetValue(key, out var v) && v is T t ? t : fallback;
        public bool IsEmpty => map.Count == 0;
        public int Size() => map.Count;
        public ICollection<string> KeySet() => map.Keys.ToList();
        public void Remove(string key) => map.Remove(key);
        public void Clear() => map.Clear();
        public void PutAll(Bundle b) { foreach (var kv in b.map) map[kv.Key] = kv.Value; }
        public Java.Lang.Object Get(string key) => map.TryGetValue(key, out var v) ? Java.Lang.Object.Wrap(v) : null;
        internal object GetRaw(string key) => map.TryGetValue(key, out var v) ? v : null;
        internal void PutRaw(string key, object v) => map[key] = v;
        public void PutString(string key, string value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutLong(string key, long value) => map[key] = value;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public void PutDouble(string key, double value) => map[key] = value;
        public void PutFloat(string key, float value) => map[key] = value;
        public void PutStringArray(string key, string[] value) => map[key] = value;
        public void PutIntArray(string key, int[] value) => map[key] = value;
        public void PutStringArrayList(string key, IList<string> value) => map[key] = value;
        public void PutBundle(string key, Bundle value) => map[key] = value;
        public void PutParcelable(string key, IParcelable value) => map[key] = value;
        public void PutSerializable(string key, Java.IO.ISerializable value) => map[key] = value;
        public void PutCharSequence(string key, Java.Lang.ICharSequence value) => map[key] = value;
        /// <summary>
        /// Any stored value comes back through ToString, so an int 5 gives "5". Android's getString
        /// gives null for a value that is not a string.
        /// </summary>
        public string GetString(string key) => Get<object>(key, null)?.ToString();
        /// <summary>
        /// A key stored with a null value gives null here. Android gives the default both in that
        /// case and when the key is missing.
        /// </summary>
        public string GetString(string key, string defaultValue) => map.ContainsKey(key) ? GetString(key) : defaultValue;
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public double GetDouble(string key) => Get(key, 0.0);
        public double GetDouble(string key, double defaultValue) => Get(key, defaultValue);
        public float GetFloat(string key) => Get(key, 0f);
        public float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public Java.Lang.Object GetParcelable(string key) => Get<Java.Lang.Object>(key, null);
        public Java.Lang.ICharSequence GetCharSequence(string key) => Get<Java.Lang.ICharSequence>(key, null);
        public override string ToString() => "Bundle[{" + string.Join(", ", map.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
    }


    /// <summary>android.os.Handler: every handler posts to the phone's one UI loop.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        public bool Post(Action action) { Phone.Current.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Phone.Current.PostDelayed(action, delayMillis); return true; }
    }


    public enum BuildVersionCodes
    {
        Base = 1, Base11 = 2, Cupcake = 3, Donut = 4, Eclair = 5, Eclair01 = 6, EclairMr1 = 7, Froyo = 8, Gingerbread = 9, GingerbreadMr1 = 10,
        Honeycomb = 11, HoneycombMr1 = 12, HoneycombMr2 = 13, IceCreamSandwich = 14, IceCreamSandwichMr1 = 15, JellyBean = 16, JellyBeanMr1 = 17,
        JellyBeanMr2 = 18, Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28,
        CurDevelopment = 10000
    }

    public class Build : Java.Lang.Object
    {
        public class VERSION : Java.Lang.Object
        {
            /// <summary>
            /// Fixed at Kitkat (19), whatever the host runs, so any check for Lollipop or later is
            /// false.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Kitkat;
        }
    }

    /// <summary>android.os.Environment: external storage is the data folder's sdcard.</summary>
    public class Environment : Java.Lang.Object
    {
        public static string DirectoryDocuments = "Documents";
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Phone.Current.ExternalStorage);
        public static Java.IO.File RootDirectory => new Java.IO.File(System.IO.Path.Combine(Phone.Current.DataFolder, "system"));
        public static Java.IO.File DataDirectory => new Java.IO.File(System.IO.Path.Combine(Phone.Current.DataFolder, "data"));
        public static Java.IO.File DownloadCacheDirectory => new Java.IO.File(System.IO.Path.Combine(Phone.Current.DataFolder, "cache"));
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(System.IO.Path.Combine(Phone.Current.ExternalStorage, type ?? ""));
    }

    public class Process : Java.Lang.Object
    {
        /// <summary>
        /// A fixed id of 4242 in this stub, not the id of the running process.
        /// </summary>
        public static int MyPid() => Environment_.Pid;
        /// <summary>Killing the app's own process closes the app on the phone.</summary>
        public static void KillProcess(int pid) { if (pid == MyPid()) Phone.Current?.KillApp(); }
        static class Environment_ { public static readonly int Pid = 4242; }
    }

    public enum WakeLockFlags { Partial = 1, ScreenDim = 6, ScreenBright = 10, Full = 26, AcquireCausesWakeup = 268435456, OnAfterRelease = 536870912 }

    public class PowerManager : Java.Lang.Object
    {
        public static PowerManager FromContext(Context context) => new PowerManager();
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock();
        public class WakeLock : Java.Lang.Object
        {
            int count;
            public void Acquire() => count++;
            /// <summary>
            /// Releasing more times than acquired is ignored here. Android's reference-counted wake
            /// lock throws a RuntimeException when released at a count of zero. No lock in this
            /// stub keeps anything awake.
            /// </summary>
            public void Release() { if (count > 0) count--; }
        }
    }

    public class Vibrator : Java.Lang.Object
    {
        /// <summary>
        /// Reports a vibrator, but every call below does nothing, so the device never vibrates.
        /// </summary>
        public virtual bool HasVibrator => true;
        public virtual void Vibrate(long milliseconds) { }
        public virtual void Vibrate(long[] pattern, int repeat) { }
        public virtual void Cancel() { }
    }

}

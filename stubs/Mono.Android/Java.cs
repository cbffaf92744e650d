// Stand-in for Xamarin.Android's Java.Lang, Java.IO, Java.Net, Java.Util, Java.Text, Org.Json and Org.Apache.Http.Conn, as the app calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Java.Lang
{
    using Android.Runtime;

    public interface ICharSequence : IEnumerable<char>, IJavaObject
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    public interface IRunnable : IJavaObject { void Run(); }
    public interface IComparable : IJavaObject { int CompareTo(Java.Lang.Object o); }
    public interface ICloneable : IJavaObject { }

    /// <summary>The base of the Android types, as in Xamarin (a .NET object standing for a Java one).</summary>
    public class Object : IJavaObject
    {
        static long nextHandle = 1;
        /// <summary>
        /// Handles here come from a process-wide counter, so the first one is 2. They only keep
        /// each instance distinct and are not JNI references as in Xamarin.
        /// </summary>
        IntPtr handle = new IntPtr(System.Threading.Interlocked.Increment(ref nextHandle));
        public Object() { }
        public IntPtr Handle => handle;
        public bool IsDisposed { get; private set; }
        public void Dispose() { Dispose(true); IsDisposed = true; GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
        public virtual Java.Lang.Class Class => new Java.Lang.Class(GetType());
        public virtual Java.Lang.Object JavaCast() => this;
        public override string ToString() => GetType().FullName + "@" + handle.ToInt64().ToString("x");

        internal static object Unwrap(Java.Lang.Object o) => o is IBoxed b ? b.Value : o;
        internal static Java.Lang.Object Wrap(object o)
        {
            switch (o)
            {
                case null: return null;
                case Java.Lang.Object j: return j;
                case int i: return new Integer(i);
                case long l: return new Long(l);
                case bool b: return new Boolean(b);
                case double d: return new Double(d);
                case float f: return new Float(f);
                case string s: return new Java.Lang.String(s);
                case char c: return new Character(c);
                case short sh: return new Short(sh);
                case sbyte sb: return new Byte(sb);
                default: return new Boxed(o);
            }
        }

        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(string value) => value == null ? null : new Java.Lang.String(value);
    }

    internal interface IBoxed { object Value { get; } }

    /// <summary>A .NET value held as a Java object (what Xamarin's JavaObject wrapper does).</summary>
    internal class Boxed : Object, IBoxed
    {
        public Boxed(object v) { Value = v; }
        public object Value { get; }
        public override string ToString() => Value?.ToString();
        public override bool Equals(object obj) => obj is IBoxed b && Equals(Value, b.Value);
        public override int GetHashCode() => Value?.GetHashCode() ?? 0;
    }

    public class Class : Object
    {
        public Class(Type t) { Type = t; }
        public Type Type { get; }
    }

    public abstract class Number : Object, IBoxed
    {
        public abstract object Value { get; }
        public virtual int IntValue() => Convert.ToInt32(Value);
        public virtual long LongValue() => Convert.ToInt64(Value);
        public virtual double DoubleValue() => Convert.ToDouble(Value);
        public virtual float FloatValue() => Convert.ToSingle(Value);
        /// <summary>
        /// This stub uses invariant .NET formatting, so a Double of 1 prints as "1", where Java
        /// prints "1.0".
        /// </summary>
        public override string ToString() => Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is IBoxed b && Equals(Value, b.Value);
        public override int GetHashCode() => Value.GetHashCode();
    }
    /// <summary>
    /// ParseInt, ParseLong and ParseDouble use .NET parsing and throw System.FormatException on bad
    /// input, where Java throws NumberFormatException.
    /// </summary>
    public sealed class Integer : Number { readonly int v; public Integer(int value) { v = value; } public override object Value => v; public static Integer ValueOf(int i) => new Integer(i); public static int ParseInt(string s) => int.Parse(s); }
    public sealed class Long : Number { readonly long v; public Long(long value) { v = value; } public override object Value => v; public static long ParseLong(string s) => long.Parse(s); }
    public sealed class Double : Number { readonly double v; public Double(double value) { v = value; } public override object Value => v; public static double ParseDouble(string s) => double.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
    public sealed class Float : Number { readonly float v; public Float(float value) { v = value; } public override object Value => v; }
    public sealed class Short : Number { readonly short v; public Short(short value) { v = value; } public override object Value => v; }
    public sealed class Byte : Number { readonly sbyte v; public Byte(sbyte value) { v = value; } public override object Value => v; }
    public sealed class Boolean : Object, IBoxed
    {
        readonly bool v; public Boolean(bool value) { v = value; }
        public object Value => v; public bool BooleanValue() => v;
        public override string ToString() => v ? "true" : "false";
        public override bool Equals(object obj) => obj is IBoxed b && Equals(Value, b.Value);
        public override int GetHashCode() => v.GetHashCode();
    }
    public sealed class Character : Object, IBoxed
    {
        readonly char v; public Character(char value) { v = value; }
        public object Value => v; public char CharValue() => v;
        public override string ToString() => v.ToString();
    }

    public sealed class String : Object, ICharSequence, IBoxed
    {
        readonly string s;
        public String(string value) { s = value ?? ""; }
        public String() : this("") { }
        public object Value => s;
        public char CharAt(int index) => s[index];
        public int Length() => s.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(s.Substring(start, end - start));
        public override string ToString() => s;
        public IEnumerator<char> GetEnumerator() => s.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => s.GetEnumerator();
        public override bool Equals(object obj) => obj is IBoxed b && Equals(s, b.Value);
        public override int GetHashCode() => s.GetHashCode();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action handler) { action = handler; }
        public virtual void Run() => action?.Invoke();
    }

        
        
        
    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
        /// <summary>
        /// Handle is always zero and Dispose does nothing here, unlike Xamarin, where a Throwable
        /// is backed by a live Java object.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { }
        public virtual string LocalizedMessage => Message;
    }
    public class Exception : Throwable { public Exception() { } public Exception(string message) : base(message) { } public Exception(string m, System.Exception inner) : base(m, inner) { } }
    public class RuntimeException : Exception { public RuntimeException() { } public RuntimeException(string message) : base(message) { } }
    public class IllegalStateException : RuntimeException { public IllegalStateException() { } public IllegalStateException(string message) : base(message) { } }
    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException() { } public IllegalArgumentException(string message) : base(message) { } }
    public class NullPointerException : RuntimeException { public NullPointerException() { } public NullPointerException(string message) : base(message) { } }
    public class SecurityException : RuntimeException { public SecurityException() { } public SecurityException(string message) : base(message) { } }
    public class Error : Throwable { public Error() { } public Error(string message) : base(message) { } }
    public class OutOfMemoryError : Error { public OutOfMemoryError() { } public OutOfMemoryError(string message) : base(message) { } }
}

namespace Java.IO
{
    using Java.Lang;
    using Android.Runtime;

    public interface ISerializable : IJavaObject { }
    public interface ICloseable : IJavaObject { void Close(); }

    /// <summary>java.io.File over the real file system.</summary>
    public class File : Java.Lang.Object, ISerializable, Java.Lang.IComparable
    {
        readonly string path;
        public File(string pathname) { path = Norm(pathname); }
        public File(string parent, string child) { path = Norm(string.IsNullOrEmpty(parent) ? child : parent.TrimEnd('/') + "/" + child); }
        public File(File parent, string child) : this(parent?.Path, child) { }
        static string Norm(string p) { if (p == null) throw new NullPointerException(); return p.Length > 1 ? p.TrimEnd('/') : p; }
        public string Path => path;
        public string AbsolutePath => System.IO.Path.GetFullPath(path);
        public File AbsoluteFile => new File(AbsolutePath);
        /// <summary>
        /// GetFullPath only normalises the path text and does not resolve symbolic links, so this
        /// can differ from Java's getCanonicalPath.
        /// </summary>
        public string CanonicalPath => System.IO.Path.GetFullPath(path);
        public File CanonicalFile => new File(CanonicalPath);
        public string Name => System.IO.Path.GetFileName(path);
        public string Parent { get { var d = System.IO.Path.GetDirectoryName(path); return string.IsNullOrEmpty(d) ? null : d; } }
        public File ParentFile => Parent == null ? null : new File(Parent);
        public bool IsDirectory => System.IO.Directory.Exists(path);
        public bool IsFile => System.IO.File.Exists(path);
        public bool Exists() => IsDirectory || IsFile;
        public bool SetReadable(bool readable) => SetReadable(readable, true);
        /// <summary>
        /// Both arguments are ignored and no permission is changed; the result only says whether
        /// the path exists. Java changes the read permission and reports whether that worked.
        /// </summary>
        public bool SetReadable(bool readable, bool ownerOnly) => Exists();
        public long Length() => IsFile ? new System.IO.FileInfo(path).Length : 0;
        public bool Mkdir() { if (Exists()) return false; var p = Parent; if (p != null && !System.IO.Directory.Exists(p)) return false; System.IO.Directory.CreateDirectory(path); return true; }
        public bool Mkdirs() { if (Exists()) return false; System.IO.Directory.CreateDirectory(path); return true; }
        public bool CreateNewFile() { if (Exists()) return false; System.IO.File.WriteAllBytes(path, new byte[0]); return true; }
        /// <summary>
        /// Entries come back sorted by ordinal name, while Java's listFiles guarantees no order.
        /// </summary>
        public File[] ListFiles() => IsDirectory ? System.IO.Directory.EnumerateFileSystemEntries(path).OrderBy(n => n, StringComparer.Ordinal).Select(p => new File(p)).ToArray() : null;
        public int CompareTo(Java.Lang.Object o) => string.CompareOrdinal(path, (o as File)?.path);
        public override string ToString() => path;
        public override bool Equals(object obj) => obj is File f && f.path == path;
        public override int GetHashCode() => path.GetHashCode();
    }

    public class IOException : Java.Lang.Exception { public IOException() { } public IOException(string message) : base(message) { } }
    public class FileNotFoundException : IOException { public FileNotFoundException() { } public FileNotFoundException(string message) : base(message) { } }

    public class FileOutputStream : System.IO.FileStream
    {
        public FileOutputStream(string name) : base(name, System.IO.FileMode.Create) { }
        public FileOutputStream(File file) : base(file.Path, System.IO.FileMode.Create) { }
        public FileOutputStream(string name, bool append) : base(name, append ? System.IO.FileMode.Append : System.IO.FileMode.Create) { }
        public FileOutputStream(File file, bool append) : this(file.Path, append) { }
    }
    public class FileInputStream : System.IO.FileStream
    {
        public FileInputStream(File file) : base(file.Path, System.IO.FileMode.Open, System.IO.FileAccess.Read) { }
    }
}

namespace Java.Net { internal static class Imported { } }
namespace Java.Util { internal static class Imported { } }
namespace Java.Text { internal static class Imported { } }
namespace Org.Json { internal static class Imported { } }
namespace Org.Apache.Http.Conn { internal static class Imported { } }

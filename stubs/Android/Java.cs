// Stand-in for Mono.Android's Java.* and Android.Runtime bindings: plain managed objects, no JNI.
using System;
using System.Collections.Generic;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; protected set; }
        public virtual void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
        public override string ToString() { return base.ToString(); }
        public static implicit operator Object(string s) { return s == null ? null : new String(s); }
        public static implicit operator Object(int i) { return new Integer(i); }
        public static implicit operator Object(bool b) { return new Boolean(b); }
        public static implicit operator Object(long l) { return new Long(l); }
        public static explicit operator string(Object o) { return o?.ToString(); }
        public static explicit operator int(Object o) { return ((Integer)o).Value; }
        public static explicit operator bool(Object o) { return ((Boolean)o).Value; }
        public static explicit operator long(Object o) { return ((Long)o).Value; }
        /// <summary>Wraps a managed value the way Mono.Android's JavaObject wrapper does.</summary>
        public static Object FromManaged(object value) { return value as Object ?? new Wrapper(value); }
        public object ToManaged() { return this is Wrapper w ? w.Value : this; }
        public Class Class { get { return Class.FromType(GetType()); } }
    }

    public class Wrapper : Object
    {
        public Wrapper(object value) { Value = value; }
        public object Value { get; }
        public override string ToString() { return Value?.ToString(); }
    }

    public interface ICharSequence { }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string s) { value = s; }
        public override string ToString() { return value; }
        public override bool Equals(object obj) { return obj is String s && s.value == value; }
        public override int GetHashCode() { return value?.GetHashCode() ?? 0; }
    }

    public sealed class Integer : Object
    {
        public Integer(int v) { Value = v; }
        public int Value { get; }
        public int IntValue() { return Value; }
        public const int MaxValue = int.MaxValue, MinValue = int.MinValue;
        /// <summary>Parses a decimal int; anything else throws NumberFormatException, as in Java.</summary>
        public static int ParseInt(string s) { if (int.TryParse(s, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out var i)) return i; throw new NumberFormatException("For input string: \"" + s + "\""); }
        public override string ToString() { return Value.ToString(); }
    }

    public sealed class Long : Object
    {
        public Long(long v) { Value = v; }
        public long Value { get; }
        public override string ToString() { return Value.ToString(); }
    }

    public sealed class Boolean : Object
    {
        public Boolean(bool v) { Value = v; }
        public bool Value { get; }
        public override string ToString() { return Value ? "true" : "false"; }
    }

    public interface IRunnable { void Run(); }

    public partial class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public virtual void Run() { action?.Invoke(); }
    }

    public partial class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public partial class Thread : Object
    {
        readonly Action action;
        public Thread(Action action) { this.action = action; }
        public Thread(IRunnable runnable) { action = runnable.Run; }
        public void Start() { Android.OS.Looper.StartWork(action); }
        public static void Sleep(long ms) { System.Threading.Thread.Sleep((int)ms); }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }
}

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = path; }
        public File(File parent, string name) { AbsolutePath = System.IO.Path.Combine(parent.AbsolutePath, name); }
        public File(string parent, string name) { AbsolutePath = System.IO.Path.Combine(parent, name); }
        public string AbsolutePath { get; }
        public string Path { get { return AbsolutePath; } }
        public string Name { get { return System.IO.Path.GetFileName(AbsolutePath); } }
        public File AbsoluteFile { get { return new File(System.IO.Path.GetFullPath(AbsolutePath)); } }
        public bool Exists() { return System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath); }
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(AbsolutePath); return true; }
        public bool Delete() { if (System.IO.File.Exists(AbsolutePath)) System.IO.File.Delete(AbsolutePath); return true; }
        public long Length() { return System.IO.File.Exists(AbsolutePath) ? new System.IO.FileInfo(AbsolutePath).Length : 0; }
        public override string ToString() { return AbsolutePath; }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
        public bool Conditional { get; set; }
    }

    /// <summary>Names the class that holds an app's resource ids, as Xamarin's designer writes it.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public class JavaList<T> : List<T>
    {
        public JavaList() { }
        public JavaList(IEnumerable<T> items) : base(items) { }
    }

    public static class Extensions
    {
        public static T JavaCast<T>(this object instance) where T : class { return instance as T ?? (instance as Java.Lang.Object)?.ToManaged() as T; }
    }
}

namespace Java.Interop
{
    public static class JavaObjectExtensions
    {
        public static T JavaCast<T>(this Java.Lang.Object instance) where T : class { return instance as T ?? instance?.ToManaged() as T; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { }
    }
}

namespace Java.Lang
{
    /// <summary>A class object: the managed type it names.</summary>
    public sealed partial class Class : Object
    {
        Class(System.Type type) { Type = type; }
        public System.Type Type { get; }
        public string Name { get { return Type.FullName; } }
        public string SimpleName { get { return Type.Name; } }
        public static Class FromType(System.Type type) { return new Class(type); }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Annotation
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TargetApiAttribute : Attribute { public int Value { get; set; } }
}

namespace Java.Lang
{
    public partial class NumberFormatException : Exception { public NumberFormatException(string message) : base(message) { } }
}

namespace Java.Util
{
    /// <summary>A point in time, now when taken from Instance.</summary>
    public partial class Calendar : Java.Lang.Object
    {
        public static Calendar Instance { get { return new Calendar { TimeInMillis = Java.Lang.JavaSystem.CurrentTimeMillis() }; } }
        public long TimeInMillis { get; set; }
    }
}

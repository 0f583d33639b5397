// Stand-in for Mono.Android and AndroidX.Core: the Android APIs that src/Droid calls, on a machine with
// no Android. The package's facts come from AndroidManifest.xml beside the app, the build's from the
// environment (ANDROID_BUILD_FINGERPRINT, ANDROID_BUILD_TAGS).
using System;
using System.IO;
using System.Xml.Linq;

namespace Android.App
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ActivityAttribute : Attribute
  {
    public string Label { get; set; }
    public string Icon { get; set; }
    public string Theme { get; set; }
    public bool MainLauncher { get; set; }
    public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
  }

  public class Activity : Android.Content.Context
  {
    public Android.Views.Window Window { get; } = new Android.Views.Window();
    public Android.Content.Context ApplicationContext => Application.Context;

    protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
  }

  public class Application : Android.Content.Context
  {
    public static Android.Content.Context Context { get; } = new Application();
  }
}

namespace Android.Content
{
  public class Context
  {
    public string PackageName => Android.Content.PM.PackageManager.Manifest.Attribute("package").Value;
    public Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();
  }
}

namespace Android.Content.PM
{
  [Flags]
  public enum ConfigChanges
  {
    Orientation = 0x80,
    ScreenSize = 0x400
  }

  [Flags]
  public enum PackageInfoFlags
  {
    MetaData = 0x80
  }

  public class PackageInfo
  {
    public string PackageName;
    public string VersionName;
    public long LongVersionCode;
  }

  public class PackageManager
  {
    static readonly XNamespace AndroidNamespace = "http://schemas.android.com/apk/res/android";

    /// <summary>The installed package's manifest, read once.</summary>
    internal static readonly XElement Manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));

    /// <summary>
    /// The flags argument is ignored in this stub, unlike Android, where it selects which optional
    /// parts of the package information are filled in.
    /// </summary>
    public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
    {
      if (Manifest.Attribute("package").Value != packageName) throw new NameNotFoundException(packageName);
      return new PackageInfo
      {
        PackageName = packageName,
        VersionName = (string)Manifest.Attribute(AndroidNamespace + "versionName"),
        LongVersionCode = (long)Manifest.Attribute(AndroidNamespace + "versionCode")
      };
    }

    public class NameNotFoundException : Exception
    {
      public NameNotFoundException(string name) : base(name) { }
    }
  }
}

namespace AndroidX.Core.Content.PM
{
  public static class PackageInfoCompat
  {
    public static long GetLongVersionCode(Android.Content.PM.PackageInfo info) => info.LongVersionCode;
  }
}

namespace Android.OS
{
  public class Bundle { }

  public static class Build
  {
    /// <summary>
    /// An unset variable gives null in this stub; Android's Build fields read "unknown" when the
    /// property is missing.
    /// </summary>
    public static string Fingerprint => Environment.GetEnvironmentVariable("ANDROID_BUILD_FINGERPRINT");
    public static string Tags => Environment.GetEnvironmentVariable("ANDROID_BUILD_TAGS");
  }

  public static class Process
  {
    public static int MyPid() => Environment.ProcessId;
    public static void KillProcess(int pid) => System.Diagnostics.Process.GetProcessById(pid).Kill();
  }
}

namespace Android.Views
{
  public enum WindowFeatures
  {
    ActionBar = 8
  }

  [Flags]
  public enum WindowManagerFlags
  {
    Secure = 0x2000
  }

  public class Window
  {
    public WindowFeatures Features { get; private set; }
    public WindowManagerFlags Flags { get; private set; }

    /// <summary>
    /// Always returns true in this stub, unlike Android, which throws once the window has content.
    /// </summary>
    public bool RequestFeature(WindowFeatures featureId)
    {
      Features |= featureId;
      return true;
    }

    public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
  }
}

namespace Android.Runtime
{
  /// <summary>Keeps a member from the linker; here only so that the namespace exists.</summary>
  public sealed class PreserveAttribute : Attribute { }
}

namespace Android.Widget
{
  /// <summary>Here only so that the namespace exists.</summary>
  public class Toast { }
}

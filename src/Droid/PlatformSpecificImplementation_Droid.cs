/*
 * Android side of PlatformSpecificInterface, registered with the Xamarin.Forms DependencyService
 * so that shared code's DependencyService.Get calls land here. Most members delegate to
 * OSAuthenticityCheck, NetStat or AndroidKeys; the rest read package info, end the process or
 * build HTTP clients.
 */
using System.Net.Http;
using ZenveVan.Utilities;
using Android.App;
using Android.Content.PM;

using AndroidX.Core.Content.PM;
using Xamarin.Forms;

[assembly: Dependency(typeof(ZenveVan.Droid.PlatformSpecificImplementation_Droid))]

namespace ZenveVan.Droid
{
public class PlatformSpecificImplementation_Droid : PlatformSpecificInterface
  {
     public bool isSimulator()
     {
       return OSAuthenticityCheck.isSimulator();
     }

    public bool isOSAuthentic()
    {
      return OSAuthenticityCheck.isAuthentic();
    }

    public bool isOnline()
    {
      return NetStat.isOnline();
    }

    public void Exit()
    {
      // Kills the app's own process at once, without the normal activity shutdown.
      Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
    }

    public string UpgradeUrlKey()
    {
      // Returns a configuration key, not the URL itself; Notifications looks the URL up in the
      // loaded properties.
      return AndroidKeys.AndroidUpgradeUrlKey;
    }

    public string OSAuthenticityNotificationHeader()
    {
      return AndroidKeys.AndroidAuthenticityHeader;
    }

    public string OSAuthenticityNotificationText()
    {
      return AndroidKeys.AndroidAuthenticityText;
    }

    public string Version()
    {
      try
      {
        // The long version code is cast to int and contains no dots, so Connection.IsCurrent
        // compares it as a single number. On failure the empty string makes IsCurrent's int.Parse
        // throw, which IsConnectable treats as out of date.
        return ((int)PackageInfoCompat.GetLongVersionCode(Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, PackageInfoFlags.MetaData))).ToString();
      }
      catch
      {
        return string.Empty;
      }
    }

    private string VersionName()
    {
      try
      {
        return Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, PackageInfoFlags.MetaData).VersionName.ToString();
      }
      catch
      {
        return string.Empty;
      }
    }

    public string MinimumSupportedVersionKey()
    {
      return AndroidKeys.AndroidMinimumSupportedVersion;
    }

    public HttpClient GetHttpClient()
    {
      // Each call returns a new client, which callers dispose through using.
      return new HttpClient(new ModernHttpClient.NativeMessageHandler(false, true));
    }
  }
}

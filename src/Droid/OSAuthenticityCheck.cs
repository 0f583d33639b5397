/*
 * Judges whether an Android device looks rooted using three probes: whether su can be started,
 * whether a listed root package file exists, and whether the build tags include test-keys.
 * Emulators, recognized by their build fingerprint, skip all probes.
 */
using System;
using System.IO;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace ZenveVan.Droid
{
  class OSAuthenticityCheck
  {
    /// <summary>
    /// The flags start false, and isAuthentic stores each probe's result here; on an emulator they
    /// stay false, so isAuthentic returns true.
    /// </summary>
    private static bool canRunRootCommands = false;
    private static bool containsRootPackages = false;
    private static bool containsTestKeys = false;

    public static bool isAuthentic()
    {
      if(!isSimulator())
      {
        canRunRootCommands = CanRunRootCommands();
        containsRootPackages = ContainsRootPackages();
        containsTestKeys = ContainsTestKeys();
      }
      
      // Any single probe that succeeds makes the device inauthentic.
      return (!canRunRootCommands && !containsRootPackages && !containsTestKeys);
    }

    public static bool isSimulator()
    {
      if (Build.Fingerprint != null)
        {
            // Matches fingerprints containing "vbox" or "generic"; a null fingerprint counts as a
            // real device.
            if (Build.Fingerprint.Contains("vbox") || Build.Fingerprint.Contains("generic"))
                return true;
        }
        return false;
    }
    
    private static bool ContainsRootPackages()
    {
      // Returns true on the first listed path that exists.
      foreach(var packagePath in packages)
      {
        if(File.Exists(packagePath))
        {
          return true;
        }
      }

      return false;
    }


    private static bool ContainsTestKeys()
    {
      string buildTags = Build.Tags;

      return buildTags != null && buildTags.Contains("test-keys");
    }

    private static bool CanRunRootCommands()
    {
        try
        {
          // Any successful exec of "su" counts as rooted. The started process is destroyed at once.
          Java.Lang.Runtime.GetRuntime().Exec("su").Destroy();
          return true;
        }     
        catch (Java.Lang.Exception e)
        {
          // Exec throws when su can't be run, which lands here and logs the Java exception class.
          System.Console.WriteLine("Root access rejected [" + e.Class.Name + "] : " + e.Message);
          return false;
        }             
    }

    private static string[] packages = 
    {
      "/system/app/Superuser.apk"
    };
  }
}

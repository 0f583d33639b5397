/*
 * Tests that start the app on the Device stub and check PlatformSpecificImplementation_Droid's
 * root detection and version. TestDevice sets the variables the Android stub reads as
 * Build.Fingerprint and Build.Tags, and the PATH, which decides whether a program named su can be
 * started; it puts them back when disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;
using ZenveVan.Droid;

namespace ZenveVan.Tests
{
  public class DeviceTests
  {
    /// <summary>
    /// Per Root_checks_run_on_a_real_device_only, Release is checked as a real device and Emulator
    /// skips the root checks.
    /// </summary>
    public const string Release = "google/oriole/oriole:14/UQ1A/1:user/release-keys";
    public const string Emulator = "google/sdk_gphone64_x86_64/emu64x:14/UE1A/1:userdebug/dev-keys generic";

    [Theory]
    [InlineData(Release, "test-keys", "ALERT Root Detected | Your phone appears to be rooted, and so for security reasons PRINOTRA Mobile cannot be loaded. | Quit")]
    [InlineData(Emulator, "", "ALERT Connection Error | ")]
    public async Task The_device_starts_the_app_and_a_failed_check_ends_it(string fingerprint, string tags, string alert)
    {
      var start = TestDevice.Run("Device");
      start.Environment["ANDROID_BUILD_FINGERPRINT"] = fingerprint;
      start.Environment["ANDROID_BUILD_TAGS"] = tags;
      using var device = Process.Start(start);
      // Closing input makes every read return null: the alert counts as not accepted and the
      // screen's loop ends.
      device.StandardInput.Close();
      var screen = await device.StandardOutput.ReadToEndAsync().WaitAsync(TimeSpan.FromMinutes(2));

      Assert.True(device.WaitForExit(10000));
      Assert.StartsWith("NOTIFICATION ", screen);
      Assert.Contains(Environment.NewLine + alert, screen);
    }

    /// <summary>
    /// Release is not authentic with su on PATH or test-keys among its tags; the emulator passes
    /// even with both.
    /// </summary>
    [Theory]
    [InlineData(Release, null, true, false)]
    [InlineData(Release, null, false, true)]
    [InlineData(Release, "release-keys,test-keys", false, false)]
    [InlineData(Emulator, "test-keys", true, true)]
    public void Root_checks_run_on_a_real_device_only(string fingerprint, string tags, bool suOnPath, bool authentic)
    {
      using var device = TestDevice.Set(fingerprint, tags, suOnPath);

      Assert.Equal(authentic, new PlatformSpecificImplementation_Droid().isOSAuthentic());
    }

    [Fact]
    public void Version_is_the_manifest_version_code()
    {
      Assert.Equal("10", new PlatformSpecificImplementation_Droid().Version());
    }
  }

  /// <summary>
  /// Sets the device's build properties and PATH until disposed. A clean release device is checked
  /// first, so that what OSAuthenticityCheck keeps from earlier calls is the same whatever ran before.
  /// </summary>
  sealed class TestDevice : IDisposable
  {
    public static readonly string Root = FindRoot(AppContext.BaseDirectory);
    /// <summary>
    /// Each folder stands as the whole PATH; WithSu holds a program named su copied from /bin/true.
    /// </summary>
    static readonly string NoSu = Directory.CreateTempSubdirectory().FullName;
    static readonly string WithSu = Directory.CreateTempSubdirectory().FullName;
    readonly string path = Environment.GetEnvironmentVariable("PATH");

    static TestDevice()
    {
      File.Copy("/bin/true", Path.Combine(WithSu, "su"));
    }

    /// <summary>A stand-in in stubs/, started as the README does, its standard streams as pipes.</summary>
    public static ProcessStartInfo Run(string stub) => new ProcessStartInfo("dotnet", "run --no-build --project " + Path.Combine(Root, "stubs", stub))
    {
      RedirectStandardInput = true,
      RedirectStandardOutput = true
    };

    /// <summary>
    /// BaseDirectory ends with a separator, so it is trimmed first: /r/tests/bin/ becomes
    /// /r/tests/bin, whose parent is /r/tests.
    /// </summary>
    static string FindRoot(string folder) => File.Exists(Path.Combine(folder, "ZenveVan.sln")) ? folder : FindRoot(Path.GetDirectoryName(folder.TrimEnd('/')));

    public static TestDevice Set(string fingerprint, string tags, bool suOnPath)
    {
      // Created before Apply so its field keeps the PATH in force before any change, which Dispose
      // restores.
      var device = new TestDevice();
      Apply(DeviceTests.Release, null, NoSu);
      Assert.True(new PlatformSpecificImplementation_Droid().isOSAuthentic());
      Apply(fingerprint, tags, suOnPath ? WithSu : NoSu);
      return device;
    }

    static void Apply(string fingerprint, string tags, string path)
    {
      Environment.SetEnvironmentVariable("ANDROID_BUILD_FINGERPRINT", fingerprint);
      Environment.SetEnvironmentVariable("ANDROID_BUILD_TAGS", tags);
      Environment.SetEnvironmentVariable("PATH", path);
    }

    public void Dispose() => Apply(null, null, path);
  }
}

// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init gives the real Xamarin.Forms the platform
// services that it needs off a device; the page on screen is shown by stubs/Device.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
  public static class Forms
  {
    /// <summary>
    /// The activity and bundle are ignored here, unlike Xamarin.Forms, which keeps the activity as
    /// its Android context.
    /// </summary>
    public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
    {
      Device.PlatformServices = new Platform.Android.PlatformServices();
      DependencyService.Register<ISystemResourcesProvider, Platform.Android.SystemResourcesProvider>();
    }
  }
}

namespace Xamarin.Forms.Platform.Android
{
  public class FormsApplicationActivity : global::Android.App.Activity
  {
    protected void LoadApplication(Application application)
    {
      // Only sets Application.Current in this stub; the Android one also builds renderers and puts
      // the main page on screen.
      Application.Current = application;
    }
  }

  public class SystemResourcesProvider : ISystemResourcesProvider
  {
    public IResourceDictionary GetSystemResources() => new ResourceDictionary();
  }

  /// <summary>One thread is the main thread: whatever is asked to run on it runs at once.</summary>
  public class PlatformServices : IPlatformServices
  {
    public bool IsInvokeRequired => false;
    public string RuntimePlatform => Device.Android;
    public void BeginInvokeOnMainThread(Action action) => action();
    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
    public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

    // Not called by this app.
    public string GetHash(string input) => throw new NotSupportedException();
    public string GetMD5Hash(string input) => throw new NotSupportedException();
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
    public Color GetNamedColor(string name) => throw new NotSupportedException();
    public void QuitApplication() => throw new NotSupportedException();
    public void OpenUriAction(Uri uri) => throw new NotSupportedException();
    public Ticker CreateTicker() => throw new NotSupportedException();
    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
    public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
    public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
  }
}

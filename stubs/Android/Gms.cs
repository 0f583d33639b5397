// Stand-in for Google Play services (Android.Gms.Common, Android.Gms.Security): this device has none, so
// the security provider can't be updated and the error is shown as a system notification.
using System;

namespace Android.Gms.Common
{
  public class GooglePlayServicesNotAvailableException : Exception
  {
    public int ErrorCode { get; }

    public GooglePlayServicesNotAvailableException(int errorCode) : base("Google Play services not available: " + errorCode) { ErrorCode = errorCode; }
  }

  public class GooglePlayServicesRepairableException : Exception
  {
    public int ConnectionStatusCode { get; }
  }

  public class GoogleApiAvailability
  {
    public const int ServiceMissing = 1;

    public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

    public void ShowErrorNotification(Android.Content.Context context, int errorCode)
    {
      Console.WriteLine("NOTIFICATION Google Play services are not available on this device (error code " + errorCode + ")");
    }
  }
}

namespace Android.Gms.Security
{
  public static class ProviderInstaller
  {
    public static void InstallIfNeeded(Android.Content.Context context)
    {
      throw new Android.Gms.Common.GooglePlayServicesNotAvailableException(Android.Gms.Common.GoogleApiAvailability.ServiceMissing);
    }
  }
}

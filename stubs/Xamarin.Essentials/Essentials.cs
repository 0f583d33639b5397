// Stand-in for Xamarin.Essentials: the served package throws NotImplementedInReferenceAssemblyException
// off a device. Holds only the members that the app calls.
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
  public enum NetworkAccess
  {
    Unknown,
    None,
    Local,
    ConstrainedInternet,
    Internet
  }

  public static class Connectivity
  {
    public static NetworkAccess NetworkAccess =>
      NetworkInterface.GetIsNetworkAvailable() ? NetworkAccess.Internet : NetworkAccess.None;
  }

  /// <summary>
  /// The device hands the address to another app: printed on the screen as LAUNCH &lt;uri&gt;.
  /// </summary>
  public static class Launcher
  {
    public static Task OpenAsync(string uri)
    {
      Console.WriteLine("LAUNCH " + uri);
      return Task.CompletedTask;
    }

    public static Task OpenAsync(Uri uri) => OpenAsync(uri.ToString());
  }
}

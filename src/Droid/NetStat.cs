/*
 * Counts the device online only when Xamarin.Essentials reports full internet access; local-only
 * or constrained access counts as offline.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;


namespace ZenveVan.Droid
{
  public class NetStat
  { 
    public static bool isOnline()
    {
      return NetworkAccess.Internet == Xamarin.Essentials.Connectivity.NetworkAccess;
    }
  }
}

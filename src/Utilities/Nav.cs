using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace ZenveVan.Utilities
{
  public static class Nav
  {
    private static string[] accessibleDirectories = 
    {
      "/mobilerefunds/", "/refund/", "/webpay/", "/mobile/"
    };

    private static string[] helpDirectories =
    {
      "/help/"
    };

    // The root of each of the app's sites, e.g. "https://app.example/".
    private static string[] appSites = new[]
    {
      Urls.Local, Urls.Development, Urls.Staging, Urls.TST3, Urls.Production
    }.Select(site => new Uri(site).GetLeftPart(UriPartial.Authority) + "/").ToArray();

    public static bool NavigationIsWithinApp(WebNavigatingEventArgs e)
    {
      // Only the app's own sites stay in the app.
      if (!appSites.Any(site => e.Url.StartsWith(site, StringComparison.OrdinalIgnoreCase))) return false;

      foreach(string path in accessibleDirectories)
      {
        // An address stays in the app when it contains an allowed directory and no help directory,
        // e.g. "/mobile/help/" goes outside.
        if (e.Url.IndexOf(path, StringComparison.OrdinalIgnoreCase) >= 0 && !helpDirectories.Any(e.Url.ToLower().Contains)) return true;
      }

      return false;
    }

    public static void NavigateUrl(WebNavigatingEventArgs e)
    {
      try
      {
        string Url = e.Url;

        if(helpDirectories.Any(Url.ToLower().Contains))
        {
          // Help pages are opened externally with View=MobileView appended, after "&" when the
          // address already has a query string and after "?" otherwise.
          Url = string.Format("{0}{1}{2}={3}", Url, Url.Contains("?") ? "&" : "?", "View", "MobileView");
        }
                
        // Parsing first makes a malformed address throw before the launch. The catch swallows it.
        Uri uri = new Uri(Url);

        Launcher.OpenAsync(Url);
      }
      catch(Exception ex)
      {
        
      }   
      finally
      {
        // Always cancels the web view's own navigation, even when the launch fails.
        e.Cancel = true;
      }     
    }

    public static bool isPhoneNumberClick(WebNavigatingEventArgs e)
    {
      return e.Url.StartsWith("tel:");
    }
  }
}

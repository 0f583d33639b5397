/*
 * Turns a failed Connection into one alert for the user. Checks are taken in a fixed priority: OS
 * authenticity, network, site or certificate, then version. Only the first failing one is shown,
 * and if all pass nothing is shown. The authenticity texts are format strings filled with platform
 * words from PlatformSpecificInterface.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZenveVan.Utilities
{
  public static class Notifications
  {
      /// <summary>
      /// {0} gets the platform header, e.g. Android's "Root" gives "Root Detected".
      /// </summary>
      private static String OSAuthenticityNotificationHeader = "{0} Detected";
      /// <summary>
      /// {0} gets the platform word, e.g. "rooted" on Android.
      /// </summary>
      private static String OSAuthenticityNotificationText = "Your phone appears to be {0}, and so for security reasons PRINOTRA Mobile cannot be loaded.";
      private static String OSAuthenticityNotificationButtonText = "Quit";

      private static String NetworkNotificationHeader = "Network Connection Required";
      private static String NetworkNotificationText = "This service requires an active internet connection.  Please check your network settings and try again.";
      private static String NetworkNotifcationButtonText = "Exit";

      private static String ConnectionNotificationHeader = "Connection Error";
      private static String ConnectionNotificationText = "Go to your app store to download the latest version of this app. If you already have the latest version, please try again later.";
      private static String ConnectionNotificationButtonText = "Exit";

      private static String UpdateNotificationHeader = "Update Needed";
      private static String UpdateNotificationText = "A new version of this app is available. Would you like to update the app now?";
      private static String UpdateNotificationAcceptButtonText = "Yes";
      private static String UpdateNotificationDeclineButtonText = "No";
      public static async Task ReportConnectionErrors(Connection Connection, Page Page)
      { 
        if(!Connection.isOSAuthentic)
        {
          await Page.DisplayAlert(String.Format(OSAuthenticityNotificationHeader, DependencyService.Get<PlatformSpecificInterface>().OSAuthenticityNotificationHeader()), String.Format(OSAuthenticityNotificationText, DependencyService.Get<PlatformSpecificInterface>().OSAuthenticityNotificationText()), OSAuthenticityNotificationButtonText);
        }
        else if(!Connection.isOnline)
        {
          await Page.DisplayAlert(NetworkNotificationHeader, NetworkNotificationText, NetworkNotifcationButtonText);
        }
        else if(!Connection.isSiteAvailable || !Connection.isCertValid)
        {
          // Site and certificate failures share one message pointing at an update or a later
          // retry.
          await Page.DisplayAlert(ConnectionNotificationHeader, ConnectionNotificationText, ConnectionNotificationButtonText);
        }
        else if(!Connection.isCurrentVersion)
        {
          // A two-button DisplayAlert returns true for the accept button, and only then is the
          // upgrade page opened. Its URL comes from the loaded configuration under the platform's
          // key.
          if(await Page.DisplayAlert(UpdateNotificationHeader, UpdateNotificationText, UpdateNotificationAcceptButtonText, UpdateNotificationDeclineButtonText))
          {
            Launcher.OpenAsync(new Uri(Properties.LookUp(DependencyService.Get<PlatformSpecificInterface>().UpgradeUrlKey())));
          }
        }
      }
  }
}

using System.Net.Http;

namespace ZenveVan.Utilities
{
  /// <summary>
  /// What the shared code asks of the platform through DependencyService.
  /// </summary>
  public interface PlatformSpecificInterface
  {
    bool isOSAuthentic();
    bool isOnline();
    void Exit();
    string Version();
    string MinimumSupportedVersionKey();
    string UpgradeUrlKey();
    string OSAuthenticityNotificationHeader();
    string OSAuthenticityNotificationText();
    HttpClient GetHttpClient();
  }
}

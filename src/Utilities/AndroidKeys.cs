/*
 * Names the configuration keys Android looks up and the words placed into the rooted-device alert.
 */
namespace ZenveVan.Utilities
{
  public class AndroidKeys
  {
    public AndroidKeys() {}

    public static string AndroidMinimumSupportedVersion = "AndroidMinimumSupportedVersion";
    public static string AndroidUpgradeUrlKey = "GoogleAppStoreUpgradeUrl";
    public static string AndroidAuthenticityHeader = "Root";
    public static string AndroidAuthenticityText = "rooted";
  }
}

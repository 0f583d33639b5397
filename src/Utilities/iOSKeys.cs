/*
 * iOS counterparts of AndroidKeys: configuration key names, Info.plist bundle version keys, and
 * the words "Jailbreak" and "jailbroken" placed into the authenticity alert's format strings.
 */
using System;

namespace ZenveVan.Utilities
{
  public class iOSKeys
  {
    public iOSKeys() {}

    public static String CFBundleShortVersion = "CFBundleShortVersionString";
    public static String CFBundleVersion = "CFBundleVersion";
    public static string iOSMinimumSupportedVersion = "iOSMinimumSupportedVersion";
    public static string iOSUpgradeUrlKey = "AppleAppStoreUpgradeUrl";
    public static string iOSAuthenticityHeader = "Jailbreak";
    public static string iOSAuthenticityText = "jailbroken";
  }
}

/*
 * The environment base addresses. Each ends in "/", so relative paths resolve beneath it, and
 * ValidatePublicKey switches on them to choose pins.
 */
using System;

namespace ZenveVan.Utilities
{
  public class Urls
  {
    public const String Local = "https://local.example/mobile/";
    public const String Development = "https://dev.example/mobile/";
    public const String Staging = "https://stage.example/mobile/";
    public const String TST3 = "https://test3.example/mobile/";
    public const String Production = "https://app.example/mobile/";
  }
}

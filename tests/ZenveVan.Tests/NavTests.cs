/*
 * Tests how Nav treats a link the web view is about to open: whether navigation is cancelled and
 * what Launcher prints, captured by Printed.By. The assembly attribute turns off parallel runs, as
 * tests share Console.Out, environment variables and static state.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xunit;
using ZenveVan.Utilities;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenveVan.Tests
{
  public class NavTests
  {
    [Theory]
    [InlineData("https://app.example/mobile/account/", false, null)]
    [InlineData("https://app.example/WebPay/checkout", false, null)]
    [InlineData("https://www.example.org/news", true, "https://www.example.org/news")]
    [InlineData("https://www.example.org/mobile/news", true, "https://www.example.org/mobile/news")]
    [InlineData("https://app.example/mobile/help/faq", true, "https://app.example/mobile/help/faq?View=MobileView")]
    [InlineData("https://app.example/mobile/help/faq?topic=2", true, "https://app.example/mobile/help/faq?topic=2&View=MobileView")]
    [InlineData("tel:+15555550100", true, "tel:+15555550100")]
    [InlineData("http://[malformed/", true, null)]
    public void Links_stay_in_the_app_or_go_to_another_app(string url, bool cancelled, string launched)
    {
      var e = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
      var printed = Printed.By(() =>
      {
        // As MainPage's Navigating handler joins Nav.
        if (Nav.isPhoneNumberClick(e) || !Nav.NavigationIsWithinApp(e)) Nav.NavigateUrl(e);
      });

      Assert.Equal(cancelled, e.Cancel);
      Assert.Equal(launched == null ? "" : "LAUNCH " + launched + Environment.NewLine, printed);
    }
  }

  static class Printed
  {
    /// <summary>What the device prints while the action runs.</summary>
    public static string By(Action action)
    {
      var output = Console.Out;
      var captured = new StringWriter();
      Console.SetOut(captured);
      // Console.Out is restored even if the action throws, so later tests print to the real
      // output.
      try { action(); }
      finally { Console.SetOut(output); }
      return captured.ToString();
    }
  }
}

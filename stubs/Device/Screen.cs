// Stand-in for the device's screen: alerts and the web view are printed on standard output, and the
// user's answers and taps are read from the input, one line each (shared/DESIGN.md, "The screen").
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Device
{
  public sealed class Screen : IDisposable
  {
    readonly TextReader input;

    public Screen(TextReader input)
    {
      this.input = input;
      MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
      {
        Console.WriteLine("ALERT " + string.Join(" | ", new[] { alert.Title, alert.Message, alert.Accept, alert.Cancel }.Where(text => text != null)));
        var pressed = input.ReadLine();
        alert.SetResult(pressed != null && pressed == alert.Accept);
      });
    }

    /// <summary>
    /// Puts the page on screen as a renderer does, then runs its web view, if it has one, until the
    /// input ends.
    /// </summary>
    public void Show(Page page)
    {
      var shown = (page as NavigationPage)?.CurrentPage ?? page;
      page.IsPlatformEnabled = shown.IsPlatformEnabled = true;
      page.SendAppearing();

      if (!((shown as ContentPage)?.Content is WebView browser)) return;
      Console.WriteLine("WEBVIEW " + ((UrlWebViewSource)browser.Source).Url);
      for (var link = input.ReadLine(); link != null; link = input.ReadLine())
      {
        var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = link }, link);
        browser.SendNavigating(navigating);
        if (navigating.Cancel) continue;
        browser.Source = link;
        Console.WriteLine("WEBVIEW " + link);
      }
    }

    public void Dispose() => MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
  }
}

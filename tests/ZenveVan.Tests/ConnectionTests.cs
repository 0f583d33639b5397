using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Xamarin.Forms;
using Xunit;
using ZenveVan.Utilities;

namespace ZenveVan.Tests
{
  public class ConnectionTests : IClassFixture<ConnectionTests.Site>
  {
    const string UpgradeUrl = "https://store.example/apps/details?id=com.zenvevan.droid";

    static ConnectionTests()
    {
      // As MainActivity.OnCreate starts the app.
      Xamarin.Forms.Forms.Init(new ZenveVan.Droid.MainActivity(), new Android.OS.Bundle());
      // Forms.Init sets only the platform services and the resource provider; the tests also need
      // a current application.
      Application.Current = new Application();
    }

    [Fact]
    public void The_site_is_allowed_locally_and_refused_by_the_production_pins()
    {
      // The emulator fingerprint without su, which the root checks accept.
      using var device = TestDevice.Set(DeviceTests.Emulator, null, false);

      var local = new Connection { Url = Urls.Local };
      // The configuration loads without holding up its caller.
      var loading = Properties.Configure(local.Url);
      Assert.False(loading.IsCompleted);
      loading.Wait();
      Assert.True(local.IsConnectable());
      // The site's configuration gives a minimum of 8 and the manifest version is 10, so 10 >= 8
      // makes this build current.
      Assert.True(local.isCurrentVersion);
      Assert.Equal("8", Properties.LookUp(AndroidKeys.AndroidMinimumSupportedVersion));
      Assert.Equal(UpgradeUrl, Properties.LookUp(AndroidKeys.AndroidUpgradeUrlKey));

      var production = new Connection { Url = Urls.Production };
      // The stub site's self-signed key is refused here, so the site counts as unavailable and the
      // static isCertValid stays false.
      Assert.False(production.IsConnectable());
      Assert.False(production.isSiteAvailable);
      Assert.False(Connection.isCertValid);
    }

    [Theory]
    [InlineData(SslPolicyErrors.None, true)]
    [InlineData(SslPolicyErrors.RemoteCertificateChainErrors, false)]
    public void A_chain_holding_a_pinned_key_passes_only_when_the_platform_accepts_it(SslPolicyErrors errors, bool valid)
    {
      using var issuer = ECDsa.Create();
      // An RSA key (rsaEncryption, NULL parameters) whose bytes are the first development pin, in
      // a certificate signed by an unrelated ECDSA issuer, so the leaf holds the pinned key though
      // no trusted authority signed it.
      var pinnedKey = new PublicKey(new Oid("1.2.840.113549.1.1.1"), new AsnEncodedData(new byte[] { 5, 0 }), new AsnEncodedData(Convert.FromHexString(SslKeys.Pins.Development[0].Value)));
      using var certificate = new CertificateRequest(new X500DistinguishedName("CN=dev.example"), pinnedKey, HashAlgorithmName.SHA256)
        .Create(new X500DistinguishedName("CN=Interceptor"), X509SignatureGenerator.CreateForECDsa(issuer), DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1), new byte[] { 1 });
      using var chain = new X509Chain();
      // Built only for its elements; its outcome is ignored and the platform's errors come from
      // the test data.
      chain.Build(certificate);

      // With the same pinned key, None passes and chain errors fail: a matching pin doesn't
      // override the platform's verdict.
      Assert.Equal(valid, new Connection { Url = Urls.Development }.PinPublicKey(null, certificate, chain, errors));
    }

    /// <summary>
    /// Against manifest version 10: a minimum of 11 fails, 10 and 9 pass; a missing minimum, a
    /// non-numeric one, or text that is not XML counts as not current.
    /// </summary>
    [Theory]
    [InlineData("<MobileConfigurationItem key=\"AndroidMinimumSupportedVersion\" value=\"11\" />", false)]
    [InlineData("<MobileConfigurationItem key=\"AndroidMinimumSupportedVersion\" value=\"10\" />", true)]
    [InlineData("<MobileConfigurationItem key=\"AndroidMinimumSupportedVersion\" value=\"9\" />", true)]
    [InlineData("<MobileConfigurationItem key=\"GoogleAppStoreUpgradeUrl\" value=\"https://store.example/\" />", false)]
    [InlineData("<MobileConfigurationItem key=\"AndroidMinimumSupportedVersion\" value=\"ten\" />", false)]
    [InlineData(null, false)]
    public void The_app_version_is_gated_by_the_configured_minimum(string items, bool current)
    {
      using var device = TestDevice.Set(DeviceTests.Emulator, null, false);
      // A configuration that is not XML stands where items is null.
      using var server = new ConfigurationServer(items == null ? "\"not xml\"" : "\"<MobileConfiguration>" + items.Replace("\"", "\\\"") + "</MobileConfiguration>\"");
      var connection = new Connection { Url = server.Url };

      Assert.Equal(current, connection.IsConnectable());
      Assert.True(connection.isSiteAvailable);
      Assert.Equal(current, connection.isCurrentVersion);
    }

    [Fact]
    public void Each_load_replaces_the_properties_and_keeps_the_first_of_equal_keys()
    {
      Properties.Load(Items("<i key=\"old\" value=\"x\" />"));
      Properties.Load(Items("<i key=\"k\" value=\"1\" /><i key=\"k\" value=\"2\" />"));

      Assert.Equal("1", Properties.LookUp("k"));
      // The earlier load's key is gone, and a missing key looks up as an empty string.
      Assert.Equal("", Properties.LookUp("old"));
    }

    [Theory]
    [InlineData(0, "Root Detected")]
    [InlineData(1, "Network Connection Required")]
    [InlineData(2, "Connection Error")]
    [InlineData(3, "Connection Error")]
    [InlineData(4, "Update Needed")]
    public void Only_the_first_failed_check_is_reported(int passed, string title)
    {
      // passed counts checks that succeed in order: authentic, online, site, certificate. For
      // example passed = 2 leaves the site unavailable, giving Connection Error; with all four
      // passing and isCurrentVersion unset, the update alert shows.
      var connection = new Connection { isOSAuthentic = passed > 0, isOnline = passed > 1, isSiteAvailable = passed > 2 };
      Connection.isCertValid = passed > 3;

      var screen = Answered(connection, "No");

      Assert.StartsWith("ALERT " + title + " | ", screen);
      Assert.Single(screen.Split("ALERT ", StringSplitOptions.RemoveEmptyEntries));
    }

    [Theory]
    [InlineData("Yes", "LAUNCH " + UpgradeUrl + "\n")]
    [InlineData("No", "")]
    public void The_update_alert_opens_the_store_on_yes(string answer, string launched)
    {
      Properties.Load(Items("<i key=\"GoogleAppStoreUpgradeUrl\" value=\"" + UpgradeUrl + "\" />"));
      var connection = new Connection { isOSAuthentic = true, isOnline = true, isSiteAvailable = true };
      Connection.isCertValid = true;

      // Yes equals the accept text, so Screen sets the alert result to true and the store address
      // is launched.
      Assert.Equal("ALERT Update Needed | A new version of this app is available. Would you like to update the app now? | Yes | No\n" + launched, Answered(connection, answer));
    }

    /// <summary>
    /// Show runs before the report so the page is platform-enabled and its alerts reach the
    /// Screen's subscriber; disposing the screen unsubscribes it before the next test.
    /// </summary>
    static string Answered(Connection connection, string answer)
    {
      var page = new ContentPage();
      using var screen = new global::Device.Screen(new StringReader(answer + "\n"));
      return Printed.By(() =>
      {
        screen.Show(page);
        Notifications.ReportConnectionErrors(connection, page).Wait();
      });
    }

    /// <summary>
    /// The root element lets sibling items parse as one document; its child nodes are what
    /// Properties.Load receives.
    /// </summary>
    static XmlNodeList Items(string items)
    {
      var document = new XmlDocument();
      document.LoadXml("<c>" + items + "</c>");
      return document.DocumentElement.ChildNodes;
    }

    /// <summary>stubs/Site, for the tests of this class.</summary>
    public sealed class Site : IDisposable
    {
      readonly Process site = Process.Start(TestDevice.Run("Site"));

      public Site()
      {
        // Tries a TCP connection every 200 ms for up to a minute and returns on the first that
        // succeeds.
        for (var stop = DateTime.Now.AddMinutes(1); DateTime.Now < stop; Thread.Sleep(200))
        {
          try { new TcpClient("127.0.0.1", 443).Dispose(); return; }
          catch (SocketException) { }
        }
      }

      /// <summary>
      /// Kills the whole tree, since dotnet run starts the site as a child process.
      /// </summary>
      public void Dispose() => site.Kill(true);
    }

    /// <summary>A plain HTTP site on this machine whose Configuration/ is the given text.</summary>
    sealed class ConfigurationServer : IDisposable
    {
      readonly HttpListener listener = new HttpListener();
      public readonly string Url;

      public ConfigurationServer(string configuration)
      {
        // Binding port 0 lets the system pick a free port, released again so HttpListener can take
        // the same number.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(async () =>
        {
          while (listener.IsListening)
          {
            var context = await listener.GetContextAsync();
            // Any other path answers a plain body, so the site itself is reachable.
            context.Response.Close(Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/Configuration/" ? configuration : "page"), false);
          }
        });
      }

      public void Dispose() => listener.Close();
    }
  }
}

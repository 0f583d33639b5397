/*
 * Decides whether the app may load its site. IsConnectable runs the checks in order: OS
 * authenticity, network, site reachability, then the configuration fetch and version comparison.
 * It stores each outcome in a field, and IsAllowed requires all five. The constructor installs
 * PinPublicKey as the process-wide certificate callback, which sets the shared isCertValid during
 * HTTPS requests.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Xamarin.Forms;

namespace ZenveVan.Utilities
{
  public class Connection
  {
    public bool DebugEnabled;   
    
    public bool isSiteAvailable;
    public bool isOnline;
    /// <summary>
    /// Static, so it is shared by every instance and holds the result of the latest certificate
    /// check in the process.
    /// </summary>
    public static bool isCertValid;
    public bool isCurrentVersion;
    public bool isOSAuthentic;
    
    public string Url = string.Empty;

    public Connection()
    {
      // Each new Connection replaces the global callback, and the callback then reads this
      // instance's Url.
      System.Net.ServicePointManager.ServerCertificateValidationCallback = PinPublicKey;
    }

    public bool IsAllowed()
    {
      return (isSiteAvailable && isOnline && isCertValid && isCurrentVersion && isOSAuthentic);
    }

    public bool IsConnectable()
    {
      // && short-circuits, so a failed earlier check leaves the later fields false and skips the
      // configuration fetch.
      if(IsOSAuthentic() && IsOnline() && IsSiteAvailable())
      {
        try
        {         
           // Waits until the properties are loaded, so IsCurrent reads them and a failed fetch or
           // parse lands in the catch.
           Properties.Configure(Url).Wait();
           this.IsCurrent();
        }
        catch(Exception)
        {
           // Wait wraps failures in AggregateException, which this catch also takes, so a failed
           // fetch, parse or version parse all mark the app out of date.
           this.isCurrentVersion = false;
        }   
      }      

      return IsAllowed();
    }

    public bool IsOSAuthentic()
    {
      this.isOSAuthentic = DependencyService.Get<PlatformSpecificInterface>().isOSAuthentic();
      
      return this.isOSAuthentic;
    }

    public bool IsOnline()
    {
        isOnline = DependencyService.Get<PlatformSpecificInterface>().isOnline();
        return isOnline;
    }

    public void IsCurrent()
    {
        // Version() gives the numeric version code, e.g. "42", so this usually splits into one
        // part.
        var AppVersion = DependencyService.Get<PlatformSpecificInterface>().Version().Split('.');
        
        var MinimumVersion = Properties.LookUp(DependencyService.Get<PlatformSpecificInterface>().MinimumSupportedVersionKey()).Split('.');

        this.isCurrentVersion = true;
        
        // Parts are compared left to right as integers, and the first differing part decides. E.g.
        // app "42" against minimum "40" stays current, "41" against "42" sets false, and equal
        // values fall through as current. A non-integer part, a missing minimum key (looked up as
        // empty), or an index past the shorter array throws to IsConnectable's catch.
        for(int i = 0; i < (AppVersion.Length) || i < (MinimumVersion.Length); i++)
        {
            if(int.Parse(AppVersion[i]) > int.Parse(MinimumVersion[i]))
            {
                break;
            }

            if(int.Parse(AppVersion[i]) < int.Parse(MinimumVersion[i]))
            {
                this.isCurrentVersion = false;
                break;
            }
        }
    }

    public bool IsSiteAvailable()
    {
      try
      {
        using HttpClient Client = DependencyService.Get<PlatformSpecificInterface>().GetHttpClient();
        Client.BaseAddress = new Uri(this.Url);
        Client.DefaultRequestHeaders.Accept.Clear();
        
        using HttpResponseMessage response = Client.GetAsync(this.Url).Result;
        
        // Only a success status counts; any thrown error lands in the catch as unavailable.
        isSiteAvailable = response.IsSuccessStatusCode;
      }
      catch(Exception)
      {
        this.isSiteAvailable = false;
      }

      return this.isSiteAvailable;
    }


    public bool PinPublicKey(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
       // Refuses a chain that fails the platform's own validation, then returns as soon as any
       // certificate in the chain matches a pin, so pinning only an intermediate is enough. Local
       // skips both checks.
       if(certificate == null || chain == null || (sslPolicyErrors != SslPolicyErrors.None && Url != Urls.Local))
      { 
        isCertValid = false;
        return isCertValid;
      }
        
      // isCertValid ends as the last checked element's result, so the loop stops at the first
      // match.
      foreach(var element in chain.ChainElements)
      {
        isCertValid = ValidatePublicKey(element.Certificate);
        if(isCertValid)
        {
          break;
        }
      }

      return isCertValid;
    }

    /// <summary>
    /// GetPublicKeyString gives the key as hex, which is compared case-insensitively with the pins
    /// for the environment Url names. Local accepts any key, and a Url outside Urls matches
    /// nothing.
    /// </summary>
    private bool ValidatePublicKey(System.Security.Cryptography.X509Certificates.X509Certificate certificate)
    {
      var result = false;
      var publicKey = certificate.GetPublicKeyString();
      switch(Url)
      {
        case Urls.Local:
          result = true;
          break;
        case Urls.Development:
          foreach(SslKeys.Pin pin in SslKeys.Pins.Development)
          {
            if(publicKey.ToLower().Equals(pin.Value.ToLower()))
            {
              result = true;
              break;
            }
          }
          break;
        case Urls.Staging:
          foreach(SslKeys.Pin pin in SslKeys.Pins.Staging)
          {
            if(publicKey.ToLower().Equals(pin.Value.ToLower()))
            {
              result = true;
              break;
            }
          }
          break;
        case Urls.TST3:
          foreach(SslKeys.Pin pin in SslKeys.Pins.TST)
          {
            if(publicKey.ToLower().Equals(pin.Value.ToLower()))
            {
              result = true;
              break;
            }
          }
          break;
        case Urls.Production:
          foreach(SslKeys.Pin pin in SslKeys.Pins.Production)
          {
            if(publicKey.ToLower().Equals(pin.Value.ToLower()))
            {
              result = true;
              break;
            }
          }
          break;
        default:
          result = false;
          break;      
      }

      return result;
    }
  }
}

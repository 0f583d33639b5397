// Stand-in for ModernHttpClient's NativeMessageHandler: with custom SSL verification it hands every server
// certificate check to ServicePointManager.ServerCertificateValidationCallback, as the app's pinning expects.
using System.Net;
using System.Net.Http;
using System.Net.Security;

namespace ModernHttpClient
{
  public class NativeMessageHandler : HttpClientHandler
  {
    public NativeMessageHandler(bool throwOnCaptiveNetwork, bool customSSLVerification)
    {
      if (customSSLVerification)
      {
#pragma warning disable SYSLIB0014
        ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) =>
          ServicePointManager.ServerCertificateValidationCallback?.Invoke(request, certificate, chain, errors) ?? errors == SslPolicyErrors.None;
#pragma warning restore SYSLIB0014
      }
    }
  }
}

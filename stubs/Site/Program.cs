// Stand-in for the mobile web site: HTTPS on 127.0.0.1:443 with a self-signed certificate made at start
// for the hosts of src/Utilities/Urls.cs, serving the mobile page and the remote configuration.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using ZenveVan.Utilities;

var hosts = typeof(Urls).GetFields().Select(field => new Uri((string)field.GetValue(null)).Host).ToArray();
var names = new SubjectAlternativeNameBuilder();
foreach (var host in hosts) names.AddDnsName(host);
using var key = RSA.Create(2048);
var request = new CertificateRequest("CN=" + hosts[0], key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
request.CertificateExtensions.Add(names.Build());
var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, 443, listen => listen.UseHttps(certificate)));
var site = builder.Build();
string Served(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file));

site.MapGet("/mobile/", () => Results.Content(Served("mobile.html"), "text/html"));
// The configuration goes out as a JSON string holding the XML on one line, as the app unwraps it.
site.MapGet("/mobile/Configuration/", () => Results.Content(
  JsonSerializer.Serialize(string.Concat(Served("Configuration.xml").Split('\n').Select(line => line.Trim())),
    new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }), "application/json"));
site.Run();

/*
 * Keeps the server's mobile configuration in Application.Current.Properties. Configure fetches the
 * Configuration/ resource relative to the site URL, unwraps it into XML and hands the
 * MobileConfigurationItem elements to Load. LookUp then reads values by key, returning an empty
 * string for any missing one.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using Xamarin.Forms;

namespace ZenveVan.Utilities
{
  public static class Properties
  {
    public static void Load(XmlNodeList configItems)
    {
      // Clearing first drops every key from an earlier load, so only the latest configuration
      // remains.
      Application.Current.Properties.Clear();

      foreach (XmlNode childnode in configItems)
      {
        // Each item's first attribute is the key and its second is the value; for a duplicate key,
        // the first item wins.
        if(!Application.Current.Properties.ContainsKey(childnode.Attributes[0].Value))
        {
          Application.Current.Properties.Add(childnode.Attributes[0].Value, childnode.Attributes[1].Value);
        }
      }        
    }

    public static string LookUp(string key)
    {
      object value = string.Empty;

      Application.Current.Properties.TryGetValue(key, out value);
      // TryGetValue sets value to null on a miss, so a missing key returns an empty string.
      return value?.ToString() ?? string.Empty;
    }

    public static async Task Configure(string url)
    {
      // Against a base address ending in "/", this resolves beneath that path.
      string configurationPath = "Configuration/";

      using HttpClient Client = DependencyService.Get<PlatformSpecificInterface>().GetHttpClient();
        Client.BaseAddress = new Uri(url);
        Client.DefaultRequestHeaders.Accept.Clear();
        
        using HttpResponseMessage response = await Client.GetAsync(configurationPath).ConfigureAwait(false);

      // An unsuccessful status leaves the stored properties untouched and returns without error.
      if (response.IsSuccessStatusCode)
			{
			  var configurationInfo = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

				// Removes backslashes and the quotes around the outer tags, turning a JSON-quoted
				// string of XML into plain XML.
				configurationInfo = configurationInfo.Replace("\\", "").Replace("\"<", "<").Replace(">\"", ">");

                var xmlDoc = new XmlDocument();
                // With no resolver, the parser doesn't fetch external DTDs or entities named in
                // the document.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(configurationInfo);
                
                Properties.Load(xmlDoc.GetElementsByTagName("MobileConfigurationItem"));
			}
    }
  }
}

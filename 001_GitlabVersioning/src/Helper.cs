/*
 * Sends web requests with a given timeout and proxy and returns the response as an
 * HttpWebResponse; each request first sets the process-wide TLS protocol list. Also turns an enum
 * member into its Description attribute text, or its name when it has none.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;

namespace GitlabVersioning
{
    // Additional helper methods
    internal static class Helper
    {
        internal static HttpWebResponse GetResponse(string url, int timeout, IWebProxy proxy)
        {
            // Retrieve response
            return PrepareRequest(url, timeout, proxy).GetResponse() as HttpWebResponse;
        }

        private static HttpWebRequest PrepareRequest(string url, int timeout, IWebProxy proxy)
        {
            //Hack for mono
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Define request
            HttpWebRequest request = WebRequest.CreateHttp(url);
            // Milliseconds; it bounds the wait for GetResponse.
            request.Timeout = timeout;

            // Prepare headers
            request.UserAgent = "HammerThemes API, by BrasaRa";
            request.Proxy = proxy;

            return request;
        }

        // From https://stackoverflow.com/questions/6145888/how-to-get-enum-code-description-from-an-enum-value
        internal static string GetEnumDescription(Enum value)
        {
            // The value must be a single named member, since GetField looks it up by its ToString
            // name.
            DescriptionAttribute[] desc = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Without a Description attribute, the member name itself is returned.
            return (desc != null && desc.Length > 0) ? desc[0].Description : value.ToString();
        }
    }
}

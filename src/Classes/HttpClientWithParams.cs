using System;
using System.Net;
using System.Net.Http;

namespace Salary.Classes
{
    /// <summary>
    /// An HttpClient set up for the web services: TLS 1.2 and a 30-second timeout.
    /// </summary>
    public class HttpClientWithParams : HttpClient
    {
        public HttpClientWithParams()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            Timeout = TimeSpan.FromSeconds(30);
        }
    }
}

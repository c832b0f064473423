using System;
using DrivingTest.Services;

namespace DrivingTest.Console
{
    public class WebViewBaseUrl : IWebViewBaseUrl
    {
        /// <summary>
        /// The app's local folder as a file:// URL ending in '/'.
        /// </summary>
        public string Get()
        {
            return new Uri(InitDatabase.LocalFolder + "/").AbsoluteUri;
        }
    }
}

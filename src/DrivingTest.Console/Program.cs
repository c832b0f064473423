using System;
using DrivingTest.Services;
using Stubs.Phone;
using Xamarin.Forms;

namespace DrivingTest.Console
{
    public static class Program
    {
        /// <summary>
        /// Starts the app, then runs the commands of standard input until it ends.
        /// </summary>
        public static void Main(string[] args)
        {
            using (var phone = Start())
            {
                phone.Run(System.Console.In, System.Console.Out);
            }
        }

        /// <summary>
        /// What an Android MainActivity does: Forms initialised, the platform's services
        /// registered, and the app loaded.
        /// </summary>
        public static Phone Start()
        {
            var phone = new Phone();
            DependencyService.Register<IInitDatabase, InitDatabase>();
            DependencyService.Register<IWebViewBaseUrl, WebViewBaseUrl>();
            phone.Load(() => new App());
            return phone;
        }
    }
}

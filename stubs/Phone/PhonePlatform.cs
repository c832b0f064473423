// Part of the stand-in for the phone (see Phone.cs): the platform services Xamarin.Forms asks an
// Android device for. Members the app never reaches throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs.Phone
{
    class PhonePlatform : IPlatformServices
    {
        readonly UiThread ui;
        readonly HashSet<Timer> timers = new HashSet<Timer>();

        public PhonePlatform(UiThread ui)
        {
            this.ui = ui;
        }

        public string RuntimePlatform
        {
            get { return Device.Android; }
        }

        public bool IsInvokeRequired
        {
            get { return !ui.IsCurrent; }
        }

        public OSAppTheme RequestedTheme
        {
            // This is always Light, whatever the system theme, unlike Android, which reports the
            // device's setting.
            get { return OSAppTheme.Light; }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            ui.Enqueue(action);
        }

        /// <summary>
        /// Calls back on the UI thread each interval, in real time, until the callback returns false.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => ui.Enqueue(() =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    lock (timers) timers.Remove(timer);
                    timer.Dispose();
                }
            }));
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            // Every named size is 14 here, whereas Android gives each NamedSize its own font size.
            return 14;
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Every native view measures as empty here, where Android measures the real view.
            return new SizeRequest(new Size(0, 0));
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Ticker CreateTicker() { throw new NotSupportedException(); }

        public string GetHash(string input) { throw new NotSupportedException(); }

        public string GetMD5Hash(string input) { throw new NotSupportedException(); }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) { throw new NotSupportedException(); }

        public IIsolatedStorageFile GetUserStoreForApplication() { throw new NotSupportedException(); }

        public void OpenUriAction(Uri uri) { throw new NotSupportedException(); }

        public void QuitApplication() { throw new NotSupportedException(); }
    }

    class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize
        {
            get { return new Size(1080, 1920); }
        }

        public override Size ScaledScreenSize
        {
            get { return new Size(360, 640); }
        }

        public override double ScalingFactor
        {
            get { return 3; }
        }
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            // This is an empty dictionary, so the Device.Styles keys that Android supplies resolve
            // to nothing.
            return new ResourceDictionary();
        }
    }
}

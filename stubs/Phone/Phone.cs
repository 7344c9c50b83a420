// A plain stand-in for the phone that hosts WiFiToQR, with no renderer: it does the host's part
// of what Android's MainActivity does with Forms.Init and LoadApplication, and no more. Toasts and
// alerts are written to the console; an alert is answered with its accept button.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using WiFiToQR;
using WiFiToQR.DependencyServiceInterface;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    public static class Phone
    {
        /// <summary>
        /// Every toast and alert shown, in order.
        /// </summary>
        public static readonly List<string> Shown = new List<string>();

        static bool cancelNextAlert;

        public static int Main()
        {
            var shell = (Shell)Start().MainPage;
            foreach (var item in shell.Items)
            {
                Console.WriteLine(item.Title);
            }
            Console.WriteLine(ShownPage.Title);
            return 0;
        }

        public static App Start()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            Device.PlatformServices = new PlatformServices();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IMessageService>(new MessageService());
            MessagingCenter.Subscribe<Page, AlertArguments>(Shown, Page.AlertSignalName, (page, alert) =>
            {
                Show($"{alert.Title}: {alert.Message}");
                alert.SetResult(!cancelNextAlert);
                cancelNextAlert = false;
            });

            var app = new App();
            Application.Current = app;
            app.MainPage.IsPlatformEnabled = true;
            app.SendStart();
            _ = ShownPage;
            return app;
        }

        /// <summary>
        /// The page on the screen; as a renderer would, the current flyout page is created when it
        /// is first shown.
        /// </summary>
        public static Page ShownPage
        {
            get
            {
                var shell = (Shell)Application.Current.MainPage;
                ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
                return shell.CurrentPage;
            }
        }

        /// <summary>
        /// For a test's own call only: the next alert is answered with its cancel button.
        /// </summary>
        public static void CancelNextAlert()
        {
            cancelNextAlert = true;
        }

        static void Show(string text)
        {
            Shown.Add(text);
            Console.WriteLine(text);
        }

        class MessageService : IMessageService
        {
            public void LongAlert(string message) => Show(message);
            public void ShortAlert(string message) => Show(message);
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Dark;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
        }
    }
}

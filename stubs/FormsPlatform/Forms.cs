// Stand-in for a Xamarin.Forms phone platform (none runs here): Init does the part of a platform's
// Forms.Init that lets the app create its Application and pages. Members that nothing runs throw.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => "Console";
            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
            /// <summary>
            /// Runs the action at once on the calling thread, where a phone platform queues it to
            /// its UI thread, so work finished off the main thread updates bindings off it here.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public Ticker CreateTicker() => throw new NotImplementedException();
            public string GetHash(string input) => throw new NotImplementedException();
            public string GetMD5Hash(string input) => throw new NotImplementedException();
            public Color GetNamedColor(string name) => throw new NotImplementedException();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
                size == NamedSize.Micro ? 10 : size == NamedSize.Small ? 12 : size == NamedSize.Large ? 20 : 14;
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotImplementedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotImplementedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotImplementedException();
            public void OpenUriAction(Uri uri) => throw new NotImplementedException();
            public void QuitApplication() => throw new NotImplementedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotImplementedException();
        }
    }
}

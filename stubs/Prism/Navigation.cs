// Stand-in for Prism.Forms navigation: pages registered by name are resolved from the container with
// their view model auto-wired, navigated by absolute ("/A/B") or relative ("A/B?key=value") URIs across
// NavigationPage and MasterDetailPage, with the view-model lifecycle (IInitialize, IDestructible,
// IPageLifecycleAware) that Prism calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.AppModel
{
    public interface IPageLifecycleAware
    {
        void OnAppearing();
        void OnDisappearing();
    }
}

namespace Prism.Navigation
{
    public enum NavigationMode { Back, New, Forward, Refresh }

    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);
        bool ContainsKey(string key);
        int Count { get; }
        IEnumerable<string> Keys { get; }
        object this[string key] { get; }
        T GetValue<T>(string key);
        bool TryGetValue<T>(string key, out T value);
    }

    public class NavigationParameters : INavigationParameters
    {
        internal const string NavigationModeKey = "__NavigationMode";
        readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

        public NavigationParameters() { }

        /// <summary>Reads "key=value&amp;key2=value2" (a leading '?' is skipped); values are unescaped strings.</summary>
        public NavigationParameters(string query)
        {
            foreach (var pair in (query ?? string.Empty).TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                Add(Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty);
            }
        }

        public void Add(string key, object value) => entries.Add(new KeyValuePair<string, object>(key, value));
        public bool ContainsKey(string key) => entries.Any(e => e.Key == key);
        public int Count => entries.Count;
        public IEnumerable<string> Keys => entries.Select(e => e.Key);
        public object this[string key] => entries.FirstOrDefault(e => e.Key == key).Value;

        public T GetValue<T>(string key) => TryGetValue<T>(key, out var value) ? value : default;

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in entries.Where(e => e.Key == key))
            {
                if (entry.Value is T typed) { value = typed; return true; }
                if (entry.Value is string text && typeof(IConvertible).IsAssignableFrom(typeof(T)))
                {
                    value = (T)Convert.ChangeType(text, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                    return true;
                }
            }
            value = default;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => entries.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal NavigationParameters With(string query, NavigationMode mode)
        {
            var copy = new NavigationParameters(query);
            foreach (var entry in entries.Where(e => e.Key != NavigationModeKey)) copy.Add(entry.Key, entry.Value);
            copy.Add(NavigationModeKey, mode);
            return copy;
        }
    }

    public static class NavigationParametersExtensions
    {
        /// <summary>
        /// Falls back to New when the key is missing, where Prism throws.
        /// </summary>
        public static NavigationMode GetNavigationMode(this INavigationParameters parameters) =>
            parameters.TryGetValue<NavigationMode>(NavigationParameters.NavigationModeKey, out var mode) ? mode : NavigationMode.New;
    }

    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface INavigationResult
    {
        bool Success { get; }
        Exception Exception { get; }
    }

    public class NavigationResult : INavigationResult
    {
        public bool Success { get; set; }
        public Exception Exception { get; set; }
    }

    public interface INavigationService
    {
        Task<INavigationResult> NavigateAsync(string name);
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);
        Task<INavigationResult> GoBackAsync();
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters);
    }

    public static class INavigationServiceExtensions
    {
        public static Task<INavigationResult> GoBackAsync(this INavigationService navigationService, params (string Key, object Value)[] parameters)
        {
            var navigationParameters = new NavigationParameters();
            foreach (var (key, value) in parameters) navigationParameters.Add(key, value);
            return navigationService.GoBackAsync(navigationParameters);
        }
    }

    /// <summary>The navigation service of one page (or of the application when Page is null).</summary>
    public class PageNavigationService : INavigationService
    {
        readonly IContainerProvider container;

        public PageNavigationService(IContainerProvider container) => this.container = container;

        public Page Page { get; set; }

        /// <summary>Written for each navigation that fails (Prism reports it in the result instead of throwing).</summary>
        public static event Action<string, Exception> NavigationFailed;

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, null);

        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters)
        {
            try
            {
                await Navigate(name, (parameters as NavigationParameters) ?? Copy(parameters));
                return new NavigationResult { Success = true };
            }
            catch (Exception ex)
            {
                NavigationFailed?.Invoke(name, ex);
                return new NavigationResult { Success = false, Exception = ex };
            }
        }

        public Task<INavigationResult> GoBackAsync() => GoBackAsync(null);

        public async Task<INavigationResult> GoBackAsync(INavigationParameters parameters)
        {
            var page = Page ?? Application.Current.MainPage;
            var navigationPage = FindNavigationPage(page);
            if (navigationPage == null || navigationPage.Navigation.NavigationStack.Count < 2)
                return new NavigationResult { Success = false, Exception = new InvalidOperationException("Nothing to go back to") };

            backParameters[navigationPage] = (parameters as NavigationParameters) ?? Copy(parameters);
            // Only a NavigationPage stack is popped and never with animation, where Prism also
            // pops a modally shown page and animates by default.
            await navigationPage.PopAsync(false);
            return new NavigationResult { Success = true };
        }

        static NavigationParameters Copy(INavigationParameters parameters)
        {
            var copy = new NavigationParameters();
            if (parameters != null) foreach (var entry in parameters) copy.Add(entry.Key, entry.Value);
            return copy;
        }

        async Task Navigate(string uri, NavigationParameters parameters)
        {
            var segments = uri.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length == 0) throw new ArgumentException("Empty navigation URI", nameof(uri));

            var app = Application.Current;
            var current = Page ?? app.MainPage;
            if (uri.StartsWith("/") || current == null)
            {
                var old = app.MainPage;
                var root = await BuildChain(segments, parameters, null);
                app.MainPage = root;
                if (old != null) Destroy(old);
                return;
            }

            if (current is MasterDetailPage masterDetail)
            {
                var old = masterDetail.Detail;
                masterDetail.Detail = await BuildChain(segments, parameters, null);
                masterDetail.IsPresented = false;
                if (old != null) Destroy(old);
                return;
            }

            // Throws when no NavigationPage holds the current page, where Prism would push the new
            // pages modally instead.
            var navigationPage = current as NavigationPage ?? FindNavigationPage(current)
                ?? throw new InvalidOperationException($"'{uri}' needs a NavigationPage to push onto from {current.GetType().Name}");
            var rest = segments.SkipWhile(s => Name(s) == nameof(NavigationPage)).ToArray();
            await BuildChain(rest, parameters, navigationPage);
        }

        /// <summary>Creates the pages of the segments, each inside the one before, pushing onto target when given.</summary>
        async Task<Page> BuildChain(IList<string> segments, NavigationParameters parameters, NavigationPage target)
        {
            Page root = null;
            Page parent = target;
            foreach (var segment in segments)
            {
                var query = segment.Contains("?") ? segment.Substring(segment.IndexOf('?')) : string.Empty;
                var page = CreatePage(Name(segment));
                Initialize(page, parameters.With(query, NavigationMode.New));

                if (parent == null) root = page;
                else if (parent is NavigationPage navigation)
                {
                    // Throws here, where Prism would show the new NavigationPage modally.
                    if (page is NavigationPage) throw new InvalidOperationException("A NavigationPage cannot be pushed onto another");
                    await navigation.PushAsync(page, false);
                }
                else if (parent is MasterDetailPage masterDetail) masterDetail.Detail = page;
                else throw new InvalidOperationException($"{segment} cannot follow {parent.GetType().Name}");

                if (page is NavigationPage || page is MasterDetailPage) parent = page;
            }
            return root;
        }

        static string Name(string segment) => segment.Split('?')[0];

        Page CreatePage(string name)
        {
            var page = container.Resolve(typeof(object), name) as Page
                ?? throw new InvalidOperationException($"'{name}' is not a registered page");
            if (page is NavigationPage navigation)
                navigation.Popped += (s, e) => OnPopped(navigation, e.Page);
            ViewModelLocator.Autowire(page, container);
            return page;
        }

        static readonly Dictionary<NavigationPage, NavigationParameters> backParameters = new Dictionary<NavigationPage, NavigationParameters>();

        /// <summary>A page left the stack (GoBackAsync or the device's back button).</summary>
        static void OnPopped(NavigationPage navigation, Page popped)
        {
            backParameters.TryGetValue(navigation, out var parameters);
            backParameters.Remove(navigation);
            Destroy(popped);
            // Calls IInitialize on the page returned to, with mode Back, where Prism calls
            // IInitialize only on a newly created page and tells the page returned to through
            // INavigatedAware.OnNavigatedTo, an interface this stub does not have.
            Initialize(navigation.CurrentPage, (parameters ?? new NavigationParameters()).With(null, NavigationMode.Back));
        }

        static NavigationPage FindNavigationPage(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e is NavigationPage navigation) return navigation;
            return null;
        }

        static void Initialize(Page page, INavigationParameters parameters)
        {
            (page as IInitialize)?.Initialize(parameters);
            (page?.BindingContext as IInitialize)?.Initialize(parameters);
        }

        /// <summary>Calls Destroy on a removed page and every page it holds, inner pages first.</summary>
        public static void Destroy(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation:
                    foreach (var child in navigation.Navigation.NavigationStack.Reverse().ToList()) Destroy(child);
                    break;
                case MasterDetailPage masterDetail:
                    if (masterDetail.Detail != null) Destroy(masterDetail.Detail);
                    if (masterDetail.Master != null) Destroy(masterDetail.Master);
                    break;
            }
            (page.BindingContext as IDestructible)?.Destroy();
            (page as IDestructible)?.Destroy();
        }
    }
}

namespace Prism.Mvvm
{
    /// <summary>Maps views to view models: registered pairs first, else XxxPage in .Views to XxxPageViewModel in .ViewModels.</summary>
    public static class ViewModelLocationProvider
    {
        static readonly Dictionary<string, Type> registered = new Dictionary<string, Type>();
        static Func<object, Type, object> factory = (view, type) => Activator.CreateInstance(type);

        public static void Register(string viewTypeName, Type viewModelType) => registered[viewTypeName] = viewModelType;

        public static void SetDefaultViewModelFactory(Func<object, Type, object> viewModelFactory) => factory = viewModelFactory;

        public static Type GetViewModelType(Type viewType)
        {
            if (registered.TryGetValue(viewType.ToString(), out var type)) return type;
            // Always appends ViewModel, so Views.LoginView maps to ViewModels.LoginViewViewModel,
            // where Prism appends only Model after a name ending in View and finds
            // ViewModels.LoginViewModel.
            var name = viewType.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel";
            return viewType.Assembly.GetType(name);
        }

        public static object CreateViewModel(object view, Type viewModelType) => factory(view, viewModelType);
    }

    public static class ViewModelLocator
    {
        /// <summary>Gives the page its view model and hooks its appearing/disappearing to IPageLifecycleAware.</summary>
        public static void Autowire(Page page, IContainerProvider container)
        {
            if (page.BindingContext == null)
            {
                var type = ViewModelLocationProvider.GetViewModelType(page.GetType());
                if (type != null) page.BindingContext = ViewModelLocationProvider.CreateViewModel(page, type);
            }
            // Only the view model's IPageLifecycleAware is called, where Prism calls it on the
            // page as well.
            page.Appearing += (s, e) => (page.BindingContext as IPageLifecycleAware)?.OnAppearing();
            page.Disappearing += (s, e) => (page.BindingContext as IPageLifecycleAware)?.OnDisappearing();
        }
    }
}

namespace Prism.Ioc
{
    public static class NavigationRegistrationExtensions
    {
        /// <summary>
        /// A page with a parameterless constructor is made with it (a NavigationPage starts empty);
        /// one without is made with its dependencies from the container.
        /// </summary>
        public static IContainerRegistry RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) where TView : Page
        {
            name = name ?? typeof(TView).Name;
            if (registry is Prism.Unity.PrismContainerExtension unity && typeof(TView).GetConstructor(Type.EmptyTypes) != null)
            {
                global::Unity.UnityContainerExtensions.RegisterType(unity.Instance, typeof(object), typeof(TView), name, new global::Unity.Injection.InjectionConstructor());
                return registry;
            }
            return registry.Register(typeof(object), typeof(TView), name);
        }

        public static IContainerRegistry RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TView : Page
        {
            ViewModelLocationProvider.Register(typeof(TView).ToString(), typeof(TViewModel));
            return registry.RegisterForNavigation<TView>(name);
        }
    }
}

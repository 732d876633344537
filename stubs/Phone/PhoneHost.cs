// Stand-in for the phone: starts the app as its Android head does, then shows the current screen as
// numbered text lines and performs the user's actions on them (tap, type, pick, check, back, menu,
// answer, file, push, shortcut, sleep, resume, wait). The console program and the tests both use it.
using lanvaNix;
using lanvaNix.Helpers;
using lanvaNix.Interfaces;
using Prism.Events;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Unity;
using Shiny;
using Shiny.Push;
using StandIn;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Map = Xamarin.Forms.Maps.Map;

namespace Phone;

/// <summary>
/// Starts the app on the calling thread with a MainLoop as its synchronization context. It
/// describes the visible Xamarin.Forms page as a Screen of numbered items and carries out one text
/// command per Act call on those items. Boot and Act both end by settling: the loop is pumped until
/// quiet, appearing events are sent, and this repeats while the shown page changes. Alerts, sheets,
/// prompts and answerable phone events share one list of open dialogs, and while any is open,
/// settling stops waiting on async handlers.
/// </summary>
public sealed class PhoneOptions
{
    public string Brand { get; set; } = "Selnedor";
    public string Backend { get; set; } = "https://backend.example/api";
    public string Storage { get; set; }
    public (double Latitude, double Longitude)? Location { get; set; }
    public string Data { get; set; } = Path.Combine(Path.GetTempPath(), "lanvaNix-phone");
    public OSAppTheme SystemTheme { get; set; } = OSAppTheme.Light;
}

public sealed class ScreenItem
{
    public int Number { get; set; }
    public string Kind { get; set; }
    public string Text { get; set; }
    internal object Target { get; set; }
    internal Action Tap { get; set; }

    public override string ToString() => $"{Number,3}. {Kind}: {Text}";
}

public sealed class Screen
{
    public string Title { get; set; }
    public List<ScreenItem> Items { get; } = new();
    public List<string> Dialogs { get; } = new();
    public List<PhoneEvent> Events { get; } = new();

    /// <summary>The number of the first item whose text contains the given text (0 when none).</summary>
    public int Number(string text, string kind = null) =>
        Items.FirstOrDefault(i => i.Text.Contains(text, StringComparison.OrdinalIgnoreCase) && (kind == null || i.Kind == kind))?.Number ?? 0;

    public bool Shows(string text) => Text.Contains(text, StringComparison.OrdinalIgnoreCase);

    public string Text =>
        $"== {Title} ==\n" + string.Join("\n", Items) +
        string.Concat(Dialogs.Select(d => "\n  >> " + d)) +
        string.Concat(Events.Select(e => "\n  -- " + e));

    public override string ToString() => Text;
}

public sealed class PhoneHost : IDisposable
{
    readonly PhoneOptions options;
    readonly MainLoop loop = new();
    readonly HostPlatformServices platform;
    readonly HostEnvironment environment = new();
    readonly List<object> dialogs = new();
    readonly List<PhoneEvent> events = new();
    readonly List<PhoneEvent> toasts = new();
    IDisposable requestTracker;
    Page lastRoot, lastLeaf;
    Screen screen;

    public App App { get; private set; }
    public List<PhoneEvent> AllEvents { get; } = new();

    PhoneHost(PhoneOptions options)
    {
        this.options = options;
        platform = new HostPlatformServices(loop) { SystemTheme = options.SystemTheme };
    }

    /// <summary>Starts the app as the phone does and waits until its first screen has settled.</summary>
    public static PhoneHost Start(PhoneOptions options)
    {
        var host = new PhoneHost(options);
        host.Boot();
        return host;
    }

    void Boot()
    {
        // A phone set to English (US), so dates and numbers read the same on every machine.
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        SynchronizationContext.SetSynchronizationContext(loop);
        loop.ThreadId = System.Environment.CurrentManagedThreadId;
        loop.Crashed += ex => Record(new PhoneEvent { Kind = "crash", Text = ex.ToString() });
        requestTracker = loop.TrackRequests();

        Directory.CreateDirectory(options.Data);
        StandIn.Phone.DataFolder = options.Data;
        Realms.InteropConfig.DefaultStorageFolder = options.Data;
        StandIn.Phone.MainContext = loop;
        StandIn.Phone.MainThreadId = loop.ThreadId;
        StandIn.Phone.Location = options.Location;
        StandIn.Phone.Shown += Record;
        PageNavigationService.NavigationFailed += OnNavigationFailed;

        Settings.BackendUrl = options.Backend;
        if (!string.IsNullOrEmpty(options.Storage))
        {
            // The storage account the app uploads invoices and photos to has its container.
            Settings.BlobConnectionString = options.Storage;
            new Azure.Storage.Blobs.BlobContainerClient(options.Storage, "lanvanix").CreateIfNotExists();
        }

        Device.PlatformServices = platform;
        Device.SetIdiom(TargetIdiom.Phone);
        DependencyService.Register<ISystemResourcesProvider, SystemResources>();
        // Xamarin.Forms pages send these signals for DisplayAlert, DisplayActionSheet and
        // DisplayPromptAsync, and a device platform answers them with native dialogs; here they
        // are only kept, so the awaiting task stays pending until Answer or Back sets its result.
        MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (_, a) => dialogs.Add(a));
        MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (_, a) => dialogs.Add(a));
        MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (_, a) => dialogs.Add(a));

        var appInfoType = typeof(App).Assembly.GetType($"lanvaNix.Themes.{options.Brand}AppInfo")
            ?? throw new ArgumentException("Unknown brand " + options.Brand);
        var appInfo = (IAppInfo)Activator.CreateInstance(appInfoType);

        PrismContainerExtension.Reset();
        ShinyHost.Init(new Startup());
        App = new App(new HostInitializer(appInfo, environment));
        App.SendStart();
        Settle();
    }

    void OnNavigationFailed(string uri, Exception ex) => Record(new PhoneEvent { Kind = "navigation failed", Text = uri + ": " + ex.GetBaseException() });

    void Record(PhoneEvent e)
    {
        lock (events)
        {
            events.Add(e);
            AllEvents.Add(e);
            if (e.Kind == "prompt") dialogs.Add(e);
            if (e.Kind == "toast" && e.Answer != null) toasts.Add(e);
        }
    }

    bool WaitingForUser()
    {
        dialogs.RemoveAll(Answered);
        return dialogs.Count > 0;
    }

    static bool Answered(object dialog) => dialog switch
    {
        AlertArguments a => a.Result.Task.IsCompleted,
        ActionSheetArguments a => a.Result.Task.IsCompleted,
        PromptArguments a => a.Result.Task.IsCompleted,
        PhoneEvent e => e.Answer == null,
        _ => true
    };

    void Settle(int quietMilliseconds = 60)
    {
        for (var round = 0; round < 10; round++)
        {
            loop.Settle(WaitingForUser, quietMilliseconds: quietMilliseconds);
            if (!UpdateAppearing()) break;
        }
        screen = null;
    }

    /// <summary>Marks the pages platform-enabled and sends appearing/disappearing as the screen changes.</summary>
    bool UpdateAppearing()
    {
        var root = App.MainPage;
        if (root == null) return false;
        // On a device the platform renderers mark pages platform-enabled and raise Appearing and
        // Disappearing; with no renderers the host does both, and only the root and the visible
        // page get those events.
        foreach (var page in Pages(root)) page.IsPlatformEnabled = true;

        var changed = false;
        if (root != lastRoot)
        {
            lastRoot?.SendDisappearing();
            lastRoot = root;
            root.SendAppearing();
            changed = true;
        }
        var leaf = VisiblePage();
        if (leaf != lastLeaf)
        {
            lastLeaf?.SendDisappearing();
            lastLeaf = leaf;
            leaf?.SendAppearing();
            changed = true;
        }
        return changed;
    }

    static IEnumerable<Page> Pages(Page page)
    {
        yield return page;
        IEnumerable<Page> children = page switch
        {
            MasterDetailPage md => new[] { md.Master, md.Detail }.Where(p => p != null),
            NavigationPage nav => nav.Navigation.NavigationStack,
            _ => Enumerable.Empty<Page>()
        };
        foreach (var child in children.Concat(page.Navigation.ModalStack).Distinct())
            foreach (var inner in Pages(child)) yield return inner;
    }

    public Page VisiblePage()
    {
        Page page = App.MainPage?.Navigation.ModalStack.LastOrDefault() ?? App.MainPage;
        while (true)
        {
            switch (page)
            {
                case MasterDetailPage md: page = md.IsPresented ? md.Master : md.Detail; break;
                case NavigationPage nav: page = nav.CurrentPage; break;
                default: return page;
            }
        }
    }

    /// <summary>The current screen: title, numbered elements, open dialogs and what the device showed since the last action.</summary>
    public Screen Screen => screen ??= BuildScreen();

    Screen BuildScreen()
    {
        var result = new Screen();
        var page = VisiblePage();
        result.Title = page?.Title ?? string.Empty;
        if (page != null)
        {
            foreach (var item in page.ToolbarItems.Where(t => t.IsEnabled || t.Command != null))
                Add(result, "toolbar", Describe(item.Text, item.IconImageSource), item, () => ((IMenuItemController)item).Activate());
            // With no renderer nothing is laid out, so items are numbered in the order of logical
            // children rather than by where a device would draw them.
            Walk(page, result, null, null);
        }
        WaitingForUser();
        result.Dialogs.AddRange(dialogs.Select(DescribeDialog));
        lock (events) result.Events.AddRange(events);
        return result;
    }

    static ScreenItem Add(Screen screen, string kind, string text, object target, Action tap = null)
    {
        var item = new ScreenItem { Number = screen.Items.Count + 1, Kind = kind, Text = text, Target = target, Tap = tap };
        screen.Items.Add(item);
        return item;
    }

    void Walk(Element element, Screen screen, ScreenItem row, string hint)
    {
        if (element is VisualElement visual && !visual.IsVisible) return;

        // Anything with a tap recognizer is a row of its own; the texts inside it make its text.
        if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && !(view is Button))
        {
            row = Add(screen, "row", string.Empty, view, () =>
            {
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view);
            });
        }

        switch (element)
        {
            case Label label:
                var text = Clean(label.FormattedText?.ToString() ?? label.Text);
                if (text.Length == 0) break;
                if (row != null) row.Text = (row.Text + " " + text).Trim();
                else Add(screen, "label", text, label);
                break;
            case SearchBar search:
                Add(screen, "search", $"{search.Placeholder}: {search.Text}", search);
                break;
            case Entry entry:
                Add(screen, "entry", $"{hint ?? entry.Placeholder}: {(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text)}", entry);
                break;
            case Editor editor:
                Add(screen, "entry", $"{hint ?? editor.Placeholder}: {editor.Text}", editor);
                break;
            case Button button:
                Add(screen, "button", Describe(button.Text, button.ImageSource) + (button.IsEnabled ? "" : " (disabled)"), button, button.SendClicked);
                break;
            case ImageButton imageButton:
                Add(screen, "button", Describe(null, imageButton.Source), imageButton, imageButton.SendClicked);
                break;
            case Picker picker:
                Add(screen, "picker", $"{hint ?? picker.Title}: {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "")} [{string.Join(" | ", picker.Items)}]", picker);
                break;
            case DatePicker datePicker:
                Add(screen, "date", $"{hint}: {datePicker.Date:yyyy-MM-dd}", datePicker);
                break;
            case CheckBox checkBox:
                Add(screen, "check", checkBox.IsChecked ? "[x]" : "[ ]", checkBox, () => checkBox.IsChecked = !checkBox.IsChecked);
                break;
            case Switch toggle:
                Add(screen, "check", toggle.IsToggled ? "[on]" : "[off]", toggle, () => toggle.IsToggled = !toggle.IsToggled);
                break;
            case Image image when image.Source != null:
                if (row != null) row.Text = (row.Text + " [" + Describe(null, image.Source) + "]").Trim();
                else Add(screen, "image", Describe(null, image.Source), image);
                break;
            case ActivityIndicator indicator when indicator.IsRunning:
                Add(screen, "busy", "...", indicator);
                break;
            case Map map:
                Add(screen, "map", map.VisibleRegion == null ? "(no region)" : FormattableString.Invariant($"center {map.VisibleRegion.Center.Latitude:0.0000},{map.VisibleRegion.Center.Longitude:0.0000}"), map);
                foreach (var pin in map.Pins)
                    Add(screen, "pin", FormattableString.Invariant($"{pin.Label} ({pin.Position.Latitude:0.0000},{pin.Position.Longitude:0.0000})"), pin);
                break;
            case ListView listView:
                WalkListView(listView, screen);
                return;
            case CollectionView collectionView:
                WalkCollectionView(collectionView, screen);
                return;
        }

        if (element is SfTextInputLayout layout) hint = layout.Hint;

        foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            Walk(child, screen, row, hint);

        if (row != null && row.Target == element && row.Text.Length == 0) row.Text = "(empty)";
    }

    void WalkListView(ListView listView, Screen screen)
    {
        var items = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
        for (var i = 0; i < items.Count; i++)
        {
            var cell = items[i];
            var index = i;
            var row = Add(screen, "row", string.Empty, cell, () => listView.NotifyRowTapped(index, cell));
            if (cell is TextCell textCell) row.Text = Clean($"{textCell.Text} {textCell.Detail}");
            if (cell is ViewCell viewCell && viewCell.View != null) Walk(viewCell.View, screen, row, null);
        }
    }

    void WalkCollectionView(CollectionView collectionView, Screen screen)
    {
        foreach (var item in (collectionView.ItemsSource ?? Array.Empty<object>()).Cast<object>().ToList())
        {
            var template = collectionView.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, collectionView) : collectionView.ItemTemplate;
            var row = Add(screen, "row", string.Empty, item, () =>
            {
                if (collectionView.SelectionMode == SelectionMode.Multiple) collectionView.SelectedItems.Add(item);
                else collectionView.SelectedItem = item;
            });
            if (template?.CreateContent() is View view)
            {
                view.BindingContext = item;
                Walk(view, screen, row, null);
            }
        }
    }

    /// <summary>The app's icon-font glyphs by their names in lanvaNix.Helpers.Icon.</summary>
    static readonly Dictionary<char, string> Glyphs = typeof(Icon).GetFields()
        .Where(f => f.FieldType == typeof(string) && ((string)f.GetValue(null)).Length == 1)
        .GroupBy(f => ((string)f.GetValue(null))[0]).ToDictionary(g => g.Key, g => g.First().Name);

    /// <summary>Toolbar glyphs the pages use that Icon does not name.</summary>
    static readonly Dictionary<char, string> ToolbarGlyphs = new()
    {
        ['\uf021'] = "refresh", ['\uf2bc'] = "perfil", ['\uf232'] = "chat", ['\uf013'] = "opciones", ['\uf140'] = "ubicar", ['\uf1c5'] = "factura"
    };

    /// <summary>Text with icon-font glyphs (Unicode private use area) named, and spaces collapsed.</summary>
    static string Clean(string text) =>
        string.Join(" ", string.Concat((text ?? string.Empty).Select(c => c < '\uE000' || c > '\uF8FF' ? c.ToString()
                : " [" + (Glyphs.TryGetValue(c, out var name) || ToolbarGlyphs.TryGetValue(c, out name) ? name : ((int)c).ToString("x4")) + "] "))
            .Split((char[])null, StringSplitOptions.RemoveEmptyEntries));

    static string Describe(string text, ImageSource source)
    {
        var clean = Clean(text);
        if (clean.Length > 0) return clean;
        return source switch
        {
            FontImageSource font => Clean(font.Glyph) is var glyph && glyph.Length > 0 ? glyph : "(icon)",
            UriImageSource uri => uri.Uri?.ToString(),
            FileImageSource file => file.File,
            StreamImageSource stream => ResourceName(stream) ?? "(image)",
            null => "(icon)",
            _ => source.ToString()
        };
    }

    /// <summary>The embedded resource an ImageSource.FromResource reads (kept by its stream loader).</summary>
    static string ResourceName(StreamImageSource source)
    {
        string name = null;
        System.Reflection.Assembly assembly = null;
        void Search(Delegate loader, int depth)
        {
            if (loader?.Target == null || depth > 3) return;
            foreach (var field in loader.Target.GetType().GetFields())
            {
                var value = field.GetValue(loader.Target);
                if (value is string text) name ??= text;
                else if (value is System.Reflection.Assembly found) assembly ??= found;
                else if (value is Delegate inner) Search(inner, depth + 1);
            }
        }
        Search(source.Stream, 0);
        if (name == null) return null;
        if (name.Length == 0) return "(none)";
        return name.Replace("lanvaNix.Resources.Images.", "") + (assembly?.GetManifestResourceInfo(name) != null ? "" : " (missing)");
    }

    static string DescribeDialog(object dialog) => dialog switch
    {
        AlertArguments a => $"alert: {a.Title}: {a.Message} [{string.Join(" | ", new[] { a.Accept, a.Cancel }.Where(b => b != null))}]",
        ActionSheetArguments a => $"sheet: {a.Title} [{string.Join(" | ", a.Buttons.Concat(new[] { a.Destruction, a.Cancel }).Where(b => b != null))}]",
        PromptArguments a => $"prompt: {a.Title}: {a.Message} [{a.Accept} | {a.Cancel}]",
        PhoneEvent e => $"{e.Kind}: {e.Text} [{string.Join(" | ", e.Options ?? Array.Empty<string>())}]",
        _ => dialog.ToString()
    };

    /// <summary>Performs one user action (a console line) and returns the settled screen.</summary>
    public Screen Act(string line)
    {
        // The thread that acts is the phone's main thread.
        SynchronizationContext.SetSynchronizationContext(loop);
        loop.ThreadId = StandIn.Phone.MainThreadId = System.Environment.CurrentManagedThreadId;
        lock (events) events.Clear();
        screen = null;
        var parts = (line ?? string.Empty).Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var verb = parts.Length > 0 ? parts[0].ToLowerInvariant() : string.Empty;
        var rest = parts.Length > 1 ? parts[1] : string.Empty;
        var current = BuildScreen();
        lock (events) events.Clear();

        try
        {
            switch (verb)
            {
                case "tap": Item(current, rest, out _).Tap?.Invoke(); break;
                case "type": TypeInto(Item(current, rest, out var text), text); break;
                case "pick": Pick(Item(current, rest, out var option), option); break;
                case "check": Item(current, rest, out _).Tap?.Invoke(); break;
                case "answer": Answer(rest); break;
                case "back": Back(); break;
                case "menu":
                    if (App.MainPage is MasterDetailPage menu) menu.IsPresented = true;
                    else Note("there is no menu on this screen");
                    break;
                case "file": StandIn.Phone.PickedFile = Path.GetFullPath(rest); break;
                case "push": Push(rest); break;
                case "shortcut": App.Container.Resolve<IEventAggregator>().GetEvent<AppShortcutActionSelectedEvent>().Publish(rest.Trim()); break;
                // Sleep and resume go straight to the App methods, without the device lifecycle
                // that would raise them.
                case "sleep": App.SendSleep(); break;
                case "resume": App.SendResume(); break;
                case "wait": Settle(1500); break;
                case "": break;
                default: Note("unknown action: " + verb); break;
            }
        }
        catch (HostException ex)
        {
            Note(ex.Message);
        }

        Settle();
        return Screen;
    }

    void Note(string text) => Record(new PhoneEvent { Kind = "phone", Text = text });

    static ScreenItem Item(Screen screen, string arguments, out string rest)
    {
        var parts = arguments.Split(' ', 2);
        rest = parts.Length > 1 ? parts[1] : string.Empty;
        if (!int.TryParse(parts[0], out var number) || number < 1 || number > screen.Items.Count)
            throw new HostException($"no element {parts[0]} on this screen");
        var item = screen.Items[number - 1];
        if (item.Tap == null && (item.Target is Label || item.Target is Image))
            item = screen.Items.Take(number).LastOrDefault(i => i.Kind == "row" && i.Tap != null) ?? item;
        return item;
    }

    static void TypeInto(ScreenItem item, string text)
    {
        switch (item.Target)
        {
            case InputView input: input.Text = text; break;
            case DatePicker date: date.Date = DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture); break;
            default: throw new HostException($"element {item.Number} takes no text");
        }
    }

    static void Pick(ScreenItem item, string option)
    {
        if (!(item.Target is Picker picker)) throw new HostException($"element {item.Number} is not a picker");
        var index = picker.Items.IndexOf(option);
        if (index < 0) throw new HostException($"no option '{option}'");
        picker.SelectedIndex = index;
    }

    void Answer(string text)
    {
        WaitingForUser();
        var dialog = dialogs.LastOrDefault();
        switch (dialog)
        {
            case AlertArguments a:
                if (a.Accept != null && text == a.Accept) a.SetResult(true);
                else if (a.Accept == null || text == a.Cancel) a.SetResult(false);
                else throw new HostException($"the alert has no '{text}' button");
                break;
            case ActionSheetArguments a:
                if (!a.Buttons.Append(a.Cancel).Append(a.Destruction).Contains(text)) throw new HostException($"the sheet has no '{text}' option");
                a.SetResult(text);
                break;
            case PromptArguments a:
                a.SetResult(text == a.Cancel ? null : text);
                break;
            case PhoneEvent e:
                var answer = e.Answer;
                e.Answer = null;
                answer(text);
                break;
            default:
                var toast = toasts.LastOrDefault(t => t.Options.Contains(text))
                    ?? throw new HostException("nothing to answer");
                toasts.Remove(toast);
                toast.Answer(text);
                break;
        }
    }

    void Back()
    {
        WaitingForUser();
        switch (dialogs.LastOrDefault())
        {
            case AlertArguments a: a.SetResult(false); return;
            case ActionSheetArguments a: a.SetResult(a.Cancel); return;
            case PromptArguments a: a.SetResult(null); return;
            case PhoneEvent e: var answer = e.Answer; e.Answer = null; answer(e.Options?.LastOrDefault()); return;
        }
        // An open side menu closes first, as the Android head does.
        if (App.MainPage is MasterDetailPage { IsPresented: true } menu) menu.IsPresented = false;
        else if (!App.MainPage.SendBackButtonPressed()) Note("back at the first screen: the phone would leave the app");
    }

    void Push(string message)
    {
        var data = message.TrimStart().StartsWith("{")
            ? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(message)
            : new Dictionary<string, string> { ["message"] = message };
        _ = ((PushManager)ShinyHost.Resolve<IPushManager>()).Receive(data);
    }

    public void Dispose()
    {
        StandIn.Phone.Shown -= Record;
        PageNavigationService.NavigationFailed -= OnNavigationFailed;
        MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
        requestTracker?.Dispose();
        StandIn.Phone.MainContext = null;
        SynchronizationContext.SetSynchronizationContext(null);
    }

    sealed class HostException : Exception
    {
        public HostException(string message) : base(message) { }
    }
}

using Prism.Events;

namespace lanvaNix.Helpers
{
    /// <summary>
    /// True when a user signs in, false when the session is closed.
    /// </summary>
    public class LoginChangedEvent : PubSubEvent<bool> { }

    /// <summary>
    /// True when a sync starts fetching, false when it ends.
    /// </summary>
    public class DataFetchingChangedEvent : PubSubEvent<bool> { }

    /// <summary>
    /// The company options changed, so the menu items must be built again.
    /// </summary>
    public class MenuNeedsRebuildEvent : PubSubEvent { }

    /// <summary>
    /// The name of the app shortcut the user chose (see AppShortcut).
    /// </summary>
    public class AppShortcutActionSelectedEvent : PubSubEvent<string> { }

    /// <summary>
    /// The latitude and longitude the branches map must center on.
    /// </summary>
    public class MapNeedsRecenterEvent : PubSubEvent<(double Latitude, double Longitude)> { }
}

// Stand-in for Microsoft App Center (SDK, Analytics, Crashes): what the app reports is written to the
// phone host's log instead of the App Center service.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// The appSecret argument is ignored in this stub, unlike the App Center SDK, which uses it
        /// to identify the app to the service.
        /// </summary>
        public static void Start(string appSecret, params Type[] services) =>
            Phone.Show("log", $"AppCenter.Start {string.Join(", ", services.Select(s => s.Name))}");
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null) =>
            Phone.Show("log", $"Analytics.TrackEvent {name}{Crashes.Crashes.Format(properties)}");
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class ErrorAttachmentLog { }

    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments) =>
            Phone.Show("log", $"Crashes.TrackError {exception.GetType().Name}: {exception.Message}{Format(properties)}");

        internal static string Format(IDictionary<string, string> properties) =>
            properties == null || properties.Count == 0 ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
    }
}

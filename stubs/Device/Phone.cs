// Stand-in device hub (not part of any real package): what the phone host stand-in sets (data folder,
// location, build, main thread, the file its user names) and what it shows (the URLs, calls, chats,
// toasts, notifications, prompts and log lines the device packages below produce).
using System;
using System.Threading;

namespace StandIn
{
    /// <summary>Something the device showed; Answer, when set, takes the user's reply.</summary>
    public sealed class PhoneEvent
    {
        public string Kind { get; set; }
        public string Text { get; set; }
        public string[] Options { get; set; }
        public Action<string> Answer { get; set; }

        public override string ToString() => $"[{Kind}] {Text}" + (Options == null ? "" : " (" + string.Join(" | ", Options) + ")");
    }

    public static class Phone
    {
        public static string DataFolder { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lanvaNix");
        public static string Platform { get; set; } = "Android";
        public static Version OsVersion { get; set; } = new Version(10, 0);
        public static string AppVersion { get; set; } = "1.0";
        public static string AppBuild { get; set; } = "1";

        /// <summary>The device position (the host's --location); null when location is off.</summary>
        public static (double Latitude, double Longitude)? Location { get; set; }

        /// <summary>The file the user names to the media and file pickers; null cancels them.</summary>
        public static string PickedFile { get; set; }

        /// <summary>The app's main thread; null runs main-thread work inline.</summary>
        public static SynchronizationContext MainContext { get; set; }
        public static int MainThreadId { get; set; } = -1;

        public static event Action<PhoneEvent> Shown;

        public static bool HasListener => Shown != null;

        public static void Show(string kind, string text, string[] options = null, Action<string> answer = null)
            => Shown?.Invoke(new PhoneEvent { Kind = kind, Text = text, Options = options, Answer = answer });
    }
}

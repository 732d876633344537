// Stand-in for Xamarin.Essentials (its netstandard build throws off the phone): the device APIs the
// app calls, answered by the phone host through StandIn.Phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandIn;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object gate = new object();

        static string FilePath => Path.Combine(Phone.DataFolder, "preferences.json");

        static JObject Load()
        {
            var path = FilePath;
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }

        static T Read<T>(string key, T defaultValue)
        {
            lock (gate)
            {
                var token = Load()[key];
                return token == null || token.Type == JTokenType.Null ? defaultValue : token.ToObject<T>();
            }
        }

        static void Write<T>(string key, T value)
        {
            lock (gate)
            {
                var all = Load();
                // A null string is stored here as a JSON null, so ContainsKey then returns true
                // and Get returns the default; Xamarin.Essentials instead removes the key when Set
                // is given null.
                all[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                Directory.CreateDirectory(Phone.DataFolder);
                File.WriteAllText(FilePath, all.ToString(Formatting.Indented));
            }
        }

        public static bool ContainsKey(string key) { lock (gate) return Load()[key] != null; }

        public static void Remove(string key)
        {
            lock (gate)
            {
                var all = Load();
                if (all.Remove(key)) File.WriteAllText(FilePath, all.ToString(Formatting.Indented));
            }
        }

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue);
        public static long Get(string key, long defaultValue) => Read(key, defaultValue);
        public static double Get(string key, double defaultValue) => Read(key, defaultValue);
        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, bool value) => Write(key, value);
        public static void Set(string key, int value) => Write(key, value);
        public static void Set(string key, long value) => Write(key, value);
        public static void Set(string key, double value) => Write(key, value);
    }

    public static class VersionTracking
    {
        /// <summary>Keeps no history: the app only reads CurrentBuild.</summary>
        public static void Track() { }

        public static string CurrentBuild => Phone.AppBuild;
    }

    public static class AppInfo
    {
        public static string VersionString => Phone.AppVersion;
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;
        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform UWP { get; } = new DevicePlatform("UWP");

        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Any Phone.Platform other than "iOS" gives Android in this stub, so UWP never comes back,
        /// unlike Xamarin.Essentials, which reports the device's real platform.
        /// </summary>
        public static DevicePlatform Platform => Phone.Platform == "iOS" ? DevicePlatform.iOS : DevicePlatform.Android;
        public static Version Version => Phone.OsVersion;
    }

    public static class MainThread
    {
        public static bool IsMainThread => Phone.MainContext == null || System.Threading.Thread.CurrentThread.ManagedThreadId == Phone.MainThreadId;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action();
            else Phone.MainContext.Post(_ => action(), null);
        }

        public static Task InvokeOnMainThreadAsync(Action action) =>
            InvokeOnMainThreadAsync(() => { action(); return Task.CompletedTask; });

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) =>
            InvokeOnMainThreadAsync(() => Task.FromResult(func()));

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) =>
            InvokeOnMainThreadAsync(async () => { await funcTask(); return true; });

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            if (IsMainThread) return funcTask();
            var tcs = new TaskCompletionSource<T>();
            Phone.MainContext.Post(async _ =>
            {
                try { tcs.SetResult(await funcTask()); }
                catch (Exception ex) { tcs.SetException(ex); }
            }, null);
            return tcs.Task;
        }
    }

    public enum BrowserLaunchMode { SystemPreferred, External }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        /// <summary>
        /// The launchMode is ignored and the result is always true in this stub, unlike
        /// Xamarin.Essentials, where External opens the system browser instead of an in-app one.
        /// </summary>
        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            new Uri(uri); // a phone refuses what is not an absolute URI
            Phone.Show("url", uri);
            return Task.FromResult(true);
        }
    }

    public static class Clipboard
    {
        public static Task SetTextAsync(string value)
        {
            Phone.Show("clipboard", value);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentNullException(nameof(number));
            Phone.Show("dial", number);
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Phone.Show("email", $"{string.Join(", ", message.To)}: {message.Subject}");
            return Task.CompletedTask;
        }
    }

    public enum DistanceUnits { Kilometers, Miles }
    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>Great-circle (haversine) distance to the given point.</summary>
        public double CalculateDistance(double latitude, double longitude, DistanceUnits units)
        {
            const double earthRadiusKm = 6371.0;
            double rad(double deg) => deg * Math.PI / 180.0;
            var dLat = rad(latitude - Latitude);
            var dLon = rad(longitude - Longitude);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                    Math.Cos(rad(Latitude)) * Math.Cos(rad(latitude)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            var km = earthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return units == DistanceUnits.Kilometers ? km : km * 0.621371192;
        }
    }

    public class GeolocationRequest
    {
        public GeolocationRequest() { }
        public GeolocationRequest(GeolocationAccuracy accuracy) => DesiredAccuracy = accuracy;
        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }

    public class FeatureNotSupportedException : NotSupportedException { }
    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException() : base("Location services are not enabled on device.") { }
    }
    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync() => GetLocationAsync(new GeolocationRequest());

        /// <summary>
        /// The request is ignored here, so there is no accuracy or permission check, and a missing
        /// position throws at the call itself rather than through the returned task as the async
        /// Xamarin.Essentials method does.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            var position = Phone.Location;
            if (position == null) throw new FeatureNotEnabledException();
            return Task.FromResult(new Location(position.Value.Latitude, position.Value.Longitude));
        }
    }

    public enum NavigationMode { None, Default, Bicycling, Driving, Transit, Walking }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            Phone.Show("map", $"{location.Latitude},{location.Longitude} {options?.NavigationMode}");
            return Task.CompletedTask;
        }
    }
}

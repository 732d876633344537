// Stand-ins for Plugin.Media, Plugin.FilePicker and Xamarin.Forms.OpenWhatsApp: the camera, the photo
// gallery and the file picker return the file the phone host's user names; a chat is shown by the host.
using System;
using System.IO;
using System.Threading.Tasks;
using StandIn;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CompressionQuality { get; set; } = 100;
        public bool SaveMetaData { get; set; } = true;
    }

    public class StoreCameraMediaOptions : PickMediaOptions
    {
        public bool AllowCropping { get; set; }
        public bool RotateImage { get; set; } = true;
    }

    public sealed class MediaFile : IDisposable
    {
        public MediaFile(string path) => Path = path;
        public string Path { get; }
        public Stream GetStream() => File.OpenRead(Path);
        public void Dispose() { }
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<bool> Initialize();
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }
}

namespace Plugin.Media
{
    using Plugin.Media.Abstractions;

    public static class CrossMedia
    {
        public static IMedia Current { get; } = new PhoneMedia();

        class PhoneMedia : IMedia
        {
            /// <summary>
            /// Fixed to true in this stub, whereas Plugin.Media reports what the device actually
            /// has.
            /// </summary>
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;
            public bool IsPickPhotoSupported => true;
            public Task<bool> Initialize() => Task.FromResult(true);
            /// <summary>
            /// The options are ignored here, so the file comes back unresized and uncompressed,
            /// unlike Plugin.Media, which applies PhotoSize and CompressionQuality.
            /// </summary>
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Task.FromResult(Take("gallery"));
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(Take("camera"));

            static MediaFile Take(string source)
            {
                var path = Phone.PickedFile;
                Phone.PickedFile = null;
                if (path == null || !File.Exists(path)) return null;
                Phone.Show("log", $"{source}: {path}");
                return new MediaFile(path);
            }
        }
    }
}

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public FileData(string filePath)
        {
            FilePath = filePath;
            FileName = Path.GetFileName(filePath);
            DataArray = File.ReadAllBytes(filePath);
        }

        public string FileName { get; set; }
        public string FilePath { get; set; }
        public byte[] DataArray { get; set; }
        public Stream GetStream() => new MemoryStream(DataArray, false);
    }

    public interface IFilePicker
    {
        Task<FileData> PickFile(string[] allowedTypes = null);
    }
}

namespace Plugin.FilePicker
{
    using Plugin.FilePicker.Abstractions;

    public static class CrossFilePicker
    {
        public static IFilePicker Current { get; } = new PhoneFilePicker();

        class PhoneFilePicker : IFilePicker
        {
            /// <summary>
            /// The allowedTypes are ignored here, so any existing file is returned, unlike
            /// Plugin.FilePicker, which limits the picker to those types.
            /// </summary>
            public Task<FileData> PickFile(string[] allowedTypes = null)
            {
                var path = Phone.PickedFile;
                Phone.PickedFile = null;
                return Task.FromResult(path == null || !File.Exists(path) ? null : new FileData(path));
            }
        }
    }
}

namespace Xamarin.Forms.OpenWhatsApp
{
    public static class Chat
    {
        public static void Open(string number, string message)
        {
            if (string.IsNullOrEmpty(number)) throw new ArgumentNullException(nameof(number));
            Phone.Show("chat", "https://wa.me/" + number + (string.IsNullOrEmpty(message) ? "" : "?text=" + Uri.EscapeDataString(message)));
        }
    }
}

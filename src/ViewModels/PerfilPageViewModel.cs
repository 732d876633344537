/*
 * Backs the profile page: the user picks a photo, its bytes are uploaded to Azure Blob Storage
 * under a random name, and the resulting URL goes to the courier service; the photo can also be
 * cleared after the user confirms. The set command runs DoSetProfilePicture, which calls
 * DoPickImage. DoPickImage reads the media file into memory, calls UploadImage and then updates
 * the service. HasPhoto and the derived NoPhoto are recomputed after each change and announced by
 * hand. Initialize decides whether the carnet or the profile section is shown.
 */
using lanvaNix.Interfaces;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Azure.Storage.Blobs;
using System.IO;
using lanvaNix.Helpers;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace lanvaNix.ViewModels
{
    public class PerfilPageViewModel: BaseViewModel
    {
        public double AndroidPhotoRotation { get; private set; } = 90;

        /// <summary>
        /// Starts true, so the carnet is shown; only Initialize turns it off, and ShowProfile is
        /// always its inverse.
        /// </summary>
        public bool ShowCarnet { get; private set; } = true;
        private string ProfileUrl = "";
        public PerfilPageViewModel(LanvaNixService courierService, INavigationService navigationService,
            IEventAggregator eventAggegator, IPageDialogService pageDialogService,
            ITranslate translate, IAppInfo appInfo) : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Perfil";
            ClearProfilePictureCommand = new DelegateCommand(DoClearProfilePicture);
            SetProfilePictureCommand = new DelegateCommand(DoSetProfilePicture);
            HasPhoto = !string.IsNullOrEmpty(SysInfo.UserPhotoUrl);
            LogoImage = ImageSource.FromResource(appInfo.LogoResourceName);
            @_ = translate;
            ShowSucursal = !string.IsNullOrEmpty(SysInfo.UserSucursal);
        }

        public bool ShowSucursal { get; private set; }
        public ImageSource LogoImage { get; set; }
        public bool ShowProfile => !ShowCarnet;

        private async void DoSetProfilePicture()
        {
            // IsBusy stops a second tap from starting another pick and upload while one is
            // running; the finally block clears it even when the upload fails.
            if (IsBusy) return;

            try
            {
                IsBusy = true;
                await DoPickImage();
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task DoPickImage()
        {
            ProfileUrl = string.Empty;
            string result = await pageDialogService.DisplayActionSheetAsync(StringResources.Seleccione,
                StringResources.Cancelar, null, StringResources.SeleccionarImagen);

            if (result == StringResources.Cancelar)
            {
                return;
            }

            // The media plugin must be initialized before its camera flags or its pick and take
            // calls are used.
            await CrossMedia.Current.Initialize();

            if ((result == StringResources.TomarFoto) &&
                ((!CrossMedia.Current.IsCameraAvailable) || (!CrossMedia.Current.IsTakePhotoSupported)))
            {
                await pageDialogService.DisplayAlertAsync(_.@_("No Camara"), _.@_(":( No hay camara disponible."), _.@_("Aceptar"));
                return;
            }

            // Picking and uploading run inside a main-thread callback, and the outer await
            // completes only after that async lambda finishes, so IsBusy in DoSetProfilePicture
            // stays set until the upload and service calls are done.
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                MediaFile mediaFile = null; 
                if (result == StringResources.SeleccionarImagen)
                {
                    PickMediaOptions pickerOptions = new PickMediaOptions
                    {
                        PhotoSize = PhotoSize.Medium,
                        CompressionQuality = 100,
                        SaveMetaData = false
                    };
                    mediaFile = await CrossMedia.Current.PickPhotoAsync(pickerOptions);
                }
                else
                {
                    var cameraOptions =
                        new StoreCameraMediaOptions
                        {
                            AllowCropping = true,
                            CompressionQuality = 100,
                            PhotoSize = PhotoSize.Medium,
                            SaveMetaData = false,
                            RotateImage = false
                        };

                    mediaFile = await CrossMedia.Current.TakePhotoAsync(cameraOptions);
                }

                if (mediaFile == null) return;
                byte[] imageData;
                // The media file and both streams are disposed once the bytes are copied into
                // imageData, so only the byte array is used afterwards.
                using (mediaFile)
                using (MemoryStream ms = new MemoryStream())
                using (Stream picked = mediaFile.GetStream())
                {
                    picked.CopyTo(ms);
                    imageData = ms.ToArray();
                }

                ProfileUrl = await UploadImage(imageData);

                if (ProfileUrl != null)
                {
                    // The URL is first sent through UpdateUserProfilePhoto and then stored locally
                    // with SetProfilePicture; HasPhoto is then re-read from SysInfo.UserPhotoUrl
                    // rather than set to true.
                    await courierService.UpdateUserProfilePhoto(ProfileUrl);
                    courierService.SetProfilePicture(ProfileUrl);
                    HasPhoto = !string.IsNullOrEmpty(SysInfo.UserPhotoUrl);
                    // HasPhoto is an auto-property and NoPhoto is computed, so neither raises its
                    // own notification and the view only updates through these explicit raises.
                    RaisePropertyChanged("HasPhoto");
                    RaisePropertyChanged("NoPhoto");
                }
            });
        }

        public bool HasPhoto { get; set; }
        public bool NoPhoto => !HasPhoto;

        /// <summary>
        /// Builds a container client for the lanvanix container from the stored connection string
        /// and names the blob with a hyphenated GUID plus .jpg (36 characters plus 4). It uploads
        /// the bytes and returns the blob's URI as a string.
        /// </summary>
        private async Task<string> UploadImage(byte[] binData)
        {
            string connectionString = Settings.BlobConnectionString;
            BlobContainerClient container = new BlobContainerClient(connectionString, "lanvanix");
            string fileName = Guid.NewGuid().ToString("D") + ".jpg";
            MemoryStream stream = new MemoryStream(binData);
            await container.UploadBlobAsync(fileName, stream);

            return container.GetBlobClient(fileName).Uri.ToString();
        }

        /// <summary>
        /// Clearing needs the user to confirm; it only calls SetProfilePicture with an empty string
        /// and sets HasPhoto to false directly, with no upload involved.
        /// </summary>
        private async void DoClearProfilePicture()
        {
            if (await pageDialogService.DisplayAlertAsync(StringResources.Confirme,
                @_.@_("Seguro que desea limpiar foto de perfil?"), StringResources.Aceptar, StringResources.Cancelar))
            {
                courierService.SetProfilePicture(string.Empty);
                HasPhoto = false;
                RaisePropertyChanged("HasPhoto");
                RaisePropertyChanged("NoPhoto");
            }
        }

        public DelegateCommand SetProfilePictureCommand { get; set; }
        public DelegateCommand ClearProfilePictureCommand { get; set; }

        public ITranslate _ { get; }

        /// <summary>
        /// Navigating here with a SHOW_PERFIL parameter switches the page from the carnet to the
        /// profile section; only the key's presence matters, not its value.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            if (parameters.ContainsKey("SHOW_PERFIL"))
            {
                ShowCarnet = false;
                RaisePropertyChanged("ShowCarnet");
                RaisePropertyChanged("ShowProfile");
            }
        }
    }
}

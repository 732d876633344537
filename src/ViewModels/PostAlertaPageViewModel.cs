/*
 * Backs a form that sends either a pre-alert for a new shipment or a post-alert for an existing
 * Recepcion, each with an attached photo or file. Initialize chooses the mode: a RECEPCION_PARAM
 * entry sets isPostAlerta and pre-fills the fields, and without it the page stays a pre-alert.
 * DoPickFileOrImage and DoPickFile fill either imageData or FileData, and whether FileData is null
 * is what UsingImage and UsingFile report. DoSendPreAlerta validates, uploads the attachment
 * through UploadImage, sends the matching model through the sync service and goes back with
 * NEEDS_REFRESH.
 */
using lanvaNix.Helpers;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Plugin.FilePicker;
using Plugin.Media;

namespace lanvaNix.ViewModels
{
    public class PostAlertaPageViewModel : BaseViewModel
    {
        public bool IsNew { get; set; } = true;
        public string Tracking { get; set; } = "";
        public string Proveedor { get; set; } = "";
        public string Contenido { get; set; } = "";
        public DateTime Fecha { get; set; } = DateTime.Now.Date;
        /// <summary>
        /// Offers every name of the TrackingCarrier enum as a carrier choice; Transportista holds
        /// the chosen one and is sent as is.
        /// </summary>
        public List<string> Transportistas { get; } = new List<string>(Enum.GetNames(typeof(TrackingCarrier)));
        public string Transportista { get; set; }

        /// <summary>
        /// Starts at zero, which DoSendPreAlerta rejects, so the user must enter a positive value
        /// before sending.
        /// </summary>
        public double Valor { get; set; } = 0f;
        /// <summary>
        /// Holds the bytes of the attachment to upload: the photo bytes after an image pick,
        /// overwritten with the file bytes at send time when a file is attached.
        /// </summary>
        byte[] imageData;
        readonly ISyncService syncService;

        public PostAlertaPageViewModel(LanvaNixService courierService, INavigationService navigationService,
            IEventAggregator eventAggegator, IPageDialogService pageDialogService, ISyncService syncService) : base(
            courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Post-Alerta";
            ImageSource = ImageSource.FromResource("lanvaNix.Resources.Images.noimage.png");
            PickImageCommand = new DelegateCommand(DoPickFileOrImage);
            SendPreAlertaCommand = new DelegateCommand(DoSendPreAlerta);
            this.syncService = syncService;
        }

        /// <summary>
        /// Set only by Initialize when a Recepcion is passed in; it selects the post-alert
        /// validation, model, confirmation text and success text.
        /// </summary>
        bool isPostAlerta = false;
        async void DoSendPreAlerta()
        {
            if (IsBusy) return;
            
            // The checks run in a fixed order, and each one shows an alert and stops at the first
            // failure, before any confirmation or upload.
            if (Valor <= 0)
            {
                await pageDialogService.DisplayAlertAsync(StringResources.Alerta,StringResources.ValorFOBMayorDeCero, StringResources.Aceptar);
                return;
            }

            // Proveedor and Contenido are required only for pre-alerts; in post-alert mode they
            // come from the Recepcion and are not part of the sent model.
            if (isPostAlerta == false && string.IsNullOrEmpty(Proveedor))
            {
                await pageDialogService.DisplayAlertAsync(StringResources.Alerta, StringResources.ProveedorRequerido, StringResources.Aceptar);
                return;
            }

            if (isPostAlerta == false && string.IsNullOrEmpty(Contenido))
            {
                await pageDialogService.DisplayAlertAsync(StringResources.Alerta, StringResources.ContenidoRequerido, StringResources.Aceptar);
                return;
            }

            // Because UsingImage is simply FileData == null, a form with no attachment at all
            // fails here, so every send needs a photo or a file.
            if (UsingImage && (imageData == null || imageData.Length == 0))
            {
                await pageDialogService.DisplayAlertAsync(StringResources.Alerta, StringResources.DebeSeleccionarImagen, StringResources.Aceptar);
                return;
            }

            if (UsingFile && (FileData == null || FileData.DataArray == null || FileData.DataArray.Length == 0))
            {
                await pageDialogService.DisplayAlertAsync(StringResources.Alerta, StringResources.DebeSeleccionarImagen, StringResources.Aceptar);
                return;
            }

            bool confirmed = await pageDialogService.DisplayAlertAsync(StringResources.Confirme,
                isPostAlerta ? StringResources.EnviarPostalertaPregunta : StringResources.EnviarPrealertaPregunta, StringResources.Si, StringResources.No);

            if (!confirmed) return;
            
            try
            {
                IsBusy = true;
                // Copying the file bytes into imageData lets UploadImage handle both attachment
                // kinds from one buffer.
                if (UsingFile)
                {
                    imageData = FileData.DataArray;
                }
                var url = await UploadImage(imageData);
                // A post-alert sends only the uploaded URL, the value and RecepcionId; a pre-alert
                // sends all form fields, with Fecha formatted as a four-digit year, month and day
                // joined by hyphens.
                if (isPostAlerta)
                {
                    await syncService.SendPostAlerta(new PostAlertaModel{
                        EmpresaId = SysInfo.EmpresaID, SessionId = SysInfo.UserSession, FacturaUrl = url, Fob = Valor,
                        RecepcionId = RecepcionId
                    });
                }
                else
                {
                    await syncService.SendPreAlerta(new PreAlertaModel
                    {
                        EmpresaId = SysInfo.EmpresaID, SessionId = SysInfo.UserSession, Transportista = Transportista, Tracking = Tracking,
                        Fob = Valor, Contenido = Contenido, Proveedor = Proveedor, Fecha = Fecha.ToString("yyyy-MM-dd"), FacturaUrl = url
                    });
                }
                await pageDialogService.DisplayAlertAsync(StringResources.Aviso,
                    isPostAlerta ? StringResources.PostalertaEnviada : StringResources.PrealertaEnviada, StringResources.Aceptar);
                // PostAlertasPageViewModel reacts to this parameter on back navigation by calling
                // ForceRefresh.
                await navigationService.GoBackAsync(("NEEDS_REFRESH", true));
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

        /// <summary>
        /// Names the blob with a hyphenated GUID plus the picked file's extension, or .jpg for
        /// photos. A file named factura.pdf gives a name ending in .pdf, and a file without an
        /// extension gets no suffix. Returns the blob URI that is sent as FacturaUrl.
        /// </summary>
        private async Task<string> UploadImage(byte[] binData)
        {
            string connectionString = Settings.BlobConnectionString;
            BlobContainerClient container = new BlobContainerClient(connectionString, "lanvanix");
            string fileName = Guid.NewGuid().ToString("D") + (UsingFile ? Path.GetExtension(FileData.FileName) : ".jpg");
            MemoryStream stream = new MemoryStream(binData);
            await container.UploadBlobAsync(fileName, stream);

            return container.GetBlobClient(fileName).Uri.ToString();
        }

        public DelegateCommand SendPreAlertaCommand { get; set; }
        public Plugin.FilePicker.Abstractions.FileData FileData { get; set; }
        /// <summary>
        /// UsingFile and UsingImage are exact opposites, both driven only by whether FileData is
        /// set.
        /// </summary>
        public bool UsingFile => FileData != null;
        public bool UsingImage => FileData == null;
        private async void DoPickFileOrImage()
        {
            try
            {
                string result = await pageDialogService.DisplayActionSheetAsync(StringResources.Seleccione,
                    StringResources.Cancelar, null, StringResources.SeleccionarImagen, StringResources.TomarFoto, StringResources.AdjuntarArchivo);

                if (result == StringResources.Cancelar)
                {
                    return;
                }
                else
                if (result == StringResources.AdjuntarArchivo)
                {
                    await DoPickFile();
                    return;
                }

                await CrossMedia.Current.Initialize();
                if ((result == StringResources.TomarFoto) &&
                    ((!CrossMedia.Current.IsCameraAvailable) || (!CrossMedia.Current.IsTakePhotoSupported)))
                {
                    await pageDialogService.DisplayAlertAsync("No Camara", ":( No hay camara disponible.", "Aceptar");
                    return;
                }

                // Picking or taking the photo runs on the main thread; a null media file means
                // nothing was chosen and leaves the current attachment as it was.
                await Device.InvokeOnMainThreadAsync(async () =>
                {
                    Plugin.Media.Abstractions.MediaFile mediaFile = null;
                    if (result == StringResources.SeleccionarImagen)
                    {
                        var pickerOptions = new Plugin.Media.Abstractions.PickMediaOptions();
                        pickerOptions.PhotoSize = Plugin.Media.Abstractions.PhotoSize.Medium;
                        pickerOptions.CompressionQuality = 100;
                        mediaFile = await CrossMedia.Current.PickPhotoAsync(pickerOptions);
                    }
                    else
                    {
                        var cameraOptions =
                            new Plugin.Media.Abstractions.StoreCameraMediaOptions();
                        cameraOptions.AllowCropping = true;
                        cameraOptions.CompressionQuality = 100;
                        cameraOptions.PhotoSize = Plugin.Media.Abstractions.PhotoSize.Medium;

                        mediaFile = await CrossMedia.Current.TakePhotoAsync(cameraOptions);
                    }

                    if (mediaFile == null) return;
                    // The preview factory reopens the captured media file each time the image
                    // source loads, so the preview and the copied bytes come from separate
                    // streams.
                    ImageSource = ImageSource.FromStream(() =>
                    {
                        return mediaFile.GetStream();
                    });

                    using (MemoryStream ms = new MemoryStream())
                    using (Stream picked = mediaFile.GetStream())
                    {
                        picked.CopyTo(ms);
                        imageData = ms.ToArray();
                    };
                    // Clearing FileData switches the form back to image mode; the four
                    // notifications are needed because these properties raise nothing on their
                    // own.
                    FileData = null;
                    IsNew = false;
                    RaisePropertyChanged("IsNew");
                    RaisePropertyChanged("ImageSource");
                    RaisePropertyChanged("UsingImage");
                    RaisePropertyChanged("UsingFile");
                });
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
        }

        private async Task DoPickFile()
        {
            try
            {
                string[] fileType;
                // Android filters by MIME type and other platforms by uniform type identifiers,
                // covering images, PDF, Word and Excel documents.
                if (Device.RuntimePlatform == "Android")
                {
                    fileType = new string[] { "image/png", "image/jpeg", "application/pdf", "application/vnd.openxmlformats-officedocument.wordprocessingml.document", "application/msword", "application/vnd.ms-excel", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" };
                }
                else
                {
                    fileType = new string[] { "public.image", "com.adobe.pdf", "com.microsoft.word.doc", "com.microsoft.excel.xls" };
                }
                var fileData = await CrossFilePicker.Current.PickFile(fileType);
                // A null result leaves any earlier attachment in place, including imageData from a
                // photo; a picked file takes over because UsingFile becomes true.
                if (fileData == null)
                    return; 

                FileData = fileData;

                IsNew = false;
                RaisePropertyChanged("IsNew");
                RaisePropertyChanged("FileData");
                RaisePropertyChanged("UsingFile");
                RaisePropertyChanged("UsingImage");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception choosing file: " + ex.ToString());
                await HandleException(ex);
            }
        }

        public DelegateCommand PickImageCommand { get; set; }
        public string RecepcionId { get; set; }
        public ImageSource ImageSource { get; set; }

        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            // A RECEPCION_PARAM entry switches to post-alert mode and copies EnviadoPor, Suplidor
            // and Contenido into Tracking, Proveedor and Contenido, raising each change because
            // these properties do not notify on their own; Fecha is reset to today.
            if (parameters.ContainsKey("RECEPCION_PARAM"))
            {
                var recepcion = parameters["RECEPCION_PARAM"] as Recepcion;
                isPostAlerta = true;
                RecepcionId = recepcion.RecepcionID;
                Fecha = DateTime.Now.Date;
                Tracking = recepcion.EnviadoPor;
                Proveedor = recepcion.Suplidor;
                Contenido = recepcion.Contenido;
                RaisePropertyChanged("Fecha");
                RaisePropertyChanged("Tracking");
                RaisePropertyChanged("Proveedor");
                RaisePropertyChanged("Contenido");
            }
            else
            {
                // Without the parameter the form stays a pre-alert, and only the title changes
                // from the constructor's default.
                Title = "Pre-Alerta";
            }
        }
    }
}

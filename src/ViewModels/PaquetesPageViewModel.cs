/*
 * Shows the packages of one reception passed in through navigation. It offers a WhatsApp chat with
 * the company's sales number, copying a prefilled message about that reception to the clipboard
 * first.
 */
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms.OpenWhatsApp;

namespace lanvaNix.ViewModels
{
    public class PaquetesPageViewModel : BaseViewModel
    {
        public List<Paquete> Paquetes { get; private set; }

        private Recepcion Recepcion;

        public PaquetesPageViewModel(
            LanvaNixService courierService,
            INavigationService navigationService,
            IEventAggregator eventAggegator,
            IPageDialogService pageDialogService)
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Detalle Recepción";

            OpenChatCommand = new DelegateCommand(async () => {
                // The command does nothing when ChatIconText is null.
                if (ChatIconText == null)
                    return;

                // Crear mensaje precargado
                var message = $"Saludos, es {SysInfo.UserName}, cuenta: {SysInfo.UserAccount}. Quisiera información de mi paquete: {Recepcion.RecepcionID}, de {Recepcion.Suplidor}, conteniendo: {Recepcion.Contenido}";
                // Chat.Open is given no message text, so the message goes to the clipboard for the
                // user to paste.
                await Clipboard.SetTextAsync(message);

                // Obtener empresa (TelefonoVentas)
                var company = courierService.GetEmpresa();

                // Abrir Chat - Whatsapp
                Chat.Open(company.TelefonoVentas, null);
            });
        }

        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);

            if (parameters.ContainsKey("RECEPCION_PARAM")) {
                Recepcion = parameters["RECEPCION_PARAM"] as Recepcion;
                // Paquetes is a list copy of the reception's packages. If the key is absent,
                // Recepcion and Paquetes stay null.
                Paquetes = Recepcion.Paquetes.ToList();
                RaisePropertyChanged(nameof(Paquetes));
            }
        }

    }
}

/*
 * Backs the login screen. It checks that an account and password were entered, signs in through
 * the courier service, records the session and navigates to the main page. It also opens the
 * calculator, services, tracking, branches and guest main page without signing in, opens the
 * company's registration site, and sends password-reminder requests whose required input depends
 * on the company's Erp value. The login, create-account and reminder handlers share IsBusy, so
 * only one of them runs at a time, and each clears the flag in finally.
 */
using Acr.UserDialogs;
using lanvaNix.Helpers;
using lanvaNix.Interfaces;
using lanvaNix.Models;
using lanvaNix.Services;
using lanvaNix.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace lanvaNix.ViewModels
{
    public class LoginPageViewModel : BaseViewModel
    {
        public double BackgroundImageOpacity { get; private set; } = 0.1;
        public int LogoRadious { get; private set; } = 75;

        private readonly IAppInfo appInfo;
        private readonly ISyncService syncService;
        public LoginPageViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator, IPageDialogService pageDialogService
            , IAppInfo appInfo, ISyncService syncService) : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            LoginCommand = new DelegateCommand(DoLogin);
            this.CreateAccountCommand = new DelegateCommand(this.DoCreateAccount);
            this.RememberPasswordCommand = new DelegateCommand(this.DoRememberPassword);
            this.ShowCalculatorCommand = new DelegateCommand(async () => await this.navigationService.NavigateAsync(nameof(CalculadoraPage)));
            this.ShowServiciosCommand = new DelegateCommand(async () => await this.navigationService.NavigateAsync(nameof(ServiciosPage)));
            this.ShowRastreoCommand = new DelegateCommand(async () => await this.navigationService.NavigateAsync(nameof(RastreoPage)));
            this.ShowSucursalesCommand = new DelegateCommand(async () => await this.navigationService.NavigateAsync(nameof(SucursalesPage)));
            this.LoginAsGuestCommand = new DelegateCommand(async () => await this.navigationService.NavigateAsync(Navigation.MainPage));
            // Prefills the account with the last one used, or with an empty string when SysInfo or
            // the stored account is null.
            this.Cuenta = this.SysInfo?.OldUserAccount ?? string.Empty;

            // The logo comes from an embedded resource whose name the app info supplies.
            this.CourierLogo = ImageSource.FromResource(appInfo.LogoResourceName);
            this.appInfo = appInfo;
            this.syncService = syncService;
        }
        /// <summary>
        /// Opens the registration URL in a browser. When there is no company record or it has no
        /// RegisterURL, it shows an alert and returns, and finally still clears IsBusy.
        /// </summary>
        private async void DoCreateAccount()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                var empresa = courierService.GetEmpresa();
                if (empresa == null || string.IsNullOrEmpty(empresa.RegisterURL))
                {
                    await pageDialogService.DisplayAlertAsync("Alerta", "No es posible completar esta función en este momento, favor intentar mas tarde.", "Aceptar");
                    return;
                }
                await Browser.OpenAsync(empresa.RegisterURL);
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

        public DelegateCommand ShowServiciosCommand { get; private set; }
        public DelegateCommand ShowCalculatorCommand { get; private set; }
        public DelegateCommand ShowSucursalesCommand { get; private set; }
        public DelegateCommand ShowRastreoCommand { get; private set; }
        public DelegateCommand CreateAccountCommand { get; private set; }

        /// <summary>
        /// The request depends on Erp. For Erp 1, a typed account is required and the email is sent
        /// empty. For any other value, the user is prompted for an email that must pass
        /// Utils.IsValidEmail, while Cuenta is sent as typed, possibly empty. Cancelling the prompt
        /// returns without sending. The success notice appears only after RememberPassword
        /// completes without throwing.
        /// </summary>
        private async void DoRememberPassword()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;

                var empresa = courierService.GetEmpresa();
                if (empresa == null)
                {
                    await pageDialogService.DisplayAlertAsync("Alerta", "No fue posible completar la solicitud en este momento, favor intentar mas tarde.", "Aceptar");
                    return;
                }
                var email = string.Empty;

                if (empresa.Erp == 1)
                {
                    if (string.IsNullOrEmpty(this.Cuenta))
                    {
                        await pageDialogService.DisplayAlertAsync("Alerta", "Debe epsecificar su número de cuenta.", "Aceptar");
                        return;
                    }
                }
                else
                {
                    // The fifth argument is the placeholder shown in the email field.
                    var dlgResult = await UserDialogs.Instance.PromptAsync("Correo electrónico", "Recordar Contraseña", "Recordar", "Cancelar", "juanperez@ejemplo.com", InputType.Email);
                    if (!dlgResult.Ok)
                        return;

                    email = dlgResult.Text;
                    if (!Utils.IsValidEmail(email))
                    {
                        await pageDialogService.DisplayAlertAsync("Alerta", "El correo registrado no parece ser válido, favor revisar.", "Aceptar");
                        return;
                    }
                }

                var userModel = new UserModel
                {
                    Account = this.Cuenta,
                    Email = email,
                    EmpresaId = SysInfo.EmpresaID
                };
                await syncService.RememberPassword(userModel);
                await pageDialogService.DisplayAlertAsync("Aviso", "Solicitud enviada con éxito, favor revisar su correo registrado con nosotros.", "Aceptar");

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

        public ImageSource CourierLogo { get; private set; }


        /// <summary>
        /// Both fields must be non-empty before any network call is made. On success, the
        /// credentials and result are stored through SetLoggedIn before navigating, the stored
        /// login version is brought up to the app's current one, and LastNavigation is written only
        /// after navigation to the main page has completed.
        /// </summary>
        private async void DoLogin()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                if (string.IsNullOrEmpty(Cuenta) || string.IsNullOrEmpty(Clave))
                {
                    await pageDialogService.DisplayAlertAsync("Alerta", "Debe especificar un número de cuenta y clave, favor revisar.", "Aceptar");
                    return;
                }

                var result = await courierService.LoginAsync(Cuenta, Clave);
                // result?.Nombre treats a null result the same as an empty name, so both count as
                // a failed login.
                if (string.IsNullOrEmpty(result?.Nombre))
                {
                    await pageDialogService.DisplayAlertAsync("Alerta", "Número de cuenta o clave erronea, favor revisar.", "Aceptar");
                    return;
                }

                courierService.SetLoggedIn(Cuenta, Clave, result);
                // The check only avoids rewriting an unchanged setting; either way, the stored
                // value ends up equal to appInfo.LoginSystemVersion.
                if (Settings.LoginVersion != appInfo.LoginSystemVersion)
                {
                    Settings.LoginVersion = appInfo.LoginSystemVersion;
                }
                await navigationService.NavigateAsync(Navigation.MainPage);
                Settings.LastNavigation = "NavigationPage/MainPage";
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
        /// Cuenta is read by both DoLogin and DoRememberPassword.
        /// </summary>
        public string Cuenta { get; set; }
        public string Clave { get; set; }
        public string Email { get; set; }


        public DelegateCommand LoginCommand { get; set; }

        public DelegateCommand LoginAsGuestCommand { get; set; }

        public DelegateCommand RememberPasswordCommand { get; set; }
    }
}

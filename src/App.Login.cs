/*
 * Picks the first page after startup: a logged-in session resumes at the last or default page,
 * otherwise the login page opens, and any failure is reported and falls back to login.
 */
using System;
using lanvaNix.Helpers;
using lanvaNix.Interfaces;
using lanvaNix.Models;
using lanvaNix.Services;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.DependencyInjection;
using Prism;
using Prism.Ioc;
using Shiny;
using Syncfusion.Licensing;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix
{
    public partial class App : PrismApplicationBase
    {
        private async void NavigateToLogin()
        {
            try {
                var courierService = this.Container.CurrentScope.Resolve<LanvaNixService>();
                if (courierService.SysInfo.IsLogged)
                {
                    await this.NavigateToLastOrDefaultPage();
                }
                else
                {
                    await this.NavigationService.NavigateAsync(Navigation.LoginPage);
                }
            } catch (Exception ex) {
                // Errors from resolving the service or from navigating are sent to App Center
                // before the fallback navigation to login.
                Crashes.TrackError(ex);
                await this.NavigationService.NavigateAsync(Navigation.LoginPage);
            }
           
        }
    }
}

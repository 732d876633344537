using lanvaNix.Interfaces;
using Xamarin.Forms;

namespace lanvaNix.Views
{
    /// <summary>
    /// Page for user login
    /// </summary>
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// LoginPage constructor which sets the logo image displayed on the login screen
        /// </summary>
        /// <param name="appInfo">Interface implementation for platform specific app info</param>
        public LoginPage(IAppInfo appInfo)
        {
            // Loads the page's XAML and creates its named elements.
            InitializeComponent();
            // Runs after InitializeComponent, which creates bgImage from the XAML; before that
            // call the field is still null.
            bgImage.Source = ImageSource.FromResource(appInfo.LoginImageResourceName);
        }
    }
}

/*
 * Light-theme resource dictionary whose entries come from its paired XAML.
 */
namespace lanvaNix.Themes.TorriRen {
	using Xamarin.Forms;
	using Xamarin.Forms.PlatformConfiguration;
	using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
	using Xamarin.Forms.Xaml;

	public partial class LightTheme : ResourceDictionary {
		/// <summary>
		/// Without this call, none of the XAML-declared resources are loaded.
		/// </summary>
		public LightTheme() { this.InitializeComponent(); }
	}
}

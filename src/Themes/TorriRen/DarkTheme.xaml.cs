/*
 * Dark-theme resource dictionary whose entries come from its paired XAML.
 */
namespace lanvaNix.Themes.TorriRen {
	using Xamarin.Forms;
	using Xamarin.Forms.PlatformConfiguration;
	using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
	using Xamarin.Forms.Xaml;

	public partial class DarkTheme : ResourceDictionary {
		/// <summary>
		/// Loads the XAML-declared resources into this dictionary.
		/// </summary>
		public DarkTheme() { this.InitializeComponent(); }
	}
}

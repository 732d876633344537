namespace lanvaNix.Themes.Fenrorix {
	using Xamarin.Forms;
	using Xamarin.Forms.PlatformConfiguration;
	using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
	using Xamarin.Forms.Xaml;

	public partial class DarkTheme : ResourceDictionary {
		/// <summary>
		/// Same key set as the TorriRen themes; InitializeComponent loads the colours from the XAML.
		/// </summary>
		public DarkTheme() { this.InitializeComponent(); }
	}
}

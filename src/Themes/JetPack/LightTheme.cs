/*
 * Resource dictionary for the JetPack light theme, populated from its own XAML file.
 */
using System.CodeDom.Compiler;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Themes.JetPack {
	public partial class LightTheme : ResourceDictionary {
		public  LightTheme ()
		{
			// Adds the XAML-declared resources to this instance.
			InitializeComponent ();
		}
	}
}

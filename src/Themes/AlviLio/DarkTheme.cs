/*
 * Resource dictionary for the AlviLio dark theme, with entries defined in its XAML markup.
 */
using System.CodeDom.Compiler;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Themes.AlviLio {
	public partial class DarkTheme : ResourceDictionary {
		public  DarkTheme ()
		{
			// Loads the markup's resources into this dictionary.
			InitializeComponent ();
		}
	}
}

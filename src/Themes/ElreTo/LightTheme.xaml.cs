/*
 * Supplies the ElreTo light theme, whose content is loaded from its paired XAML markup.
 */
namespace lanvaNix.Themes.ElreTo
{
	public partial class LightTheme
	{
		public LightTheme ()
		{
			InitializeComponent ();
		}
	}
}

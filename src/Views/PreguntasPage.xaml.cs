/*
 * Loads the questions page's layout from its XAML through InitializeComponent; nothing else
 * happens in code.
 */
using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class PreguntasPage : ContentPage
    {
        public PreguntasPage()
        {
            InitializeComponent();
        }
    }
}

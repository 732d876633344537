namespace lanvaNix.Themes.ElreTo
{
    public partial class DarkTheme
    {
        public DarkTheme()
        {
            // Loads the dark palette, whose keys match the ElreTo light theme.
            InitializeComponent();
        }
    }
}

/*
 * Holds the bindable state of one side-menu entry; a separator keeps Titulo, Icon and Path null,
 * so UseImage is false for it. Badge raises HasBadge only when its value actually changes, and
 * IsSelected notifies the same way.
 */
using Prism.Mvvm;

namespace lanvaNix.Helpers
{
    /// <summary>
    /// One entry of the side menu; an item built without arguments is a separator.
    /// </summary>
    public class AppMenuItem : BindableBase
    {
        private bool isSelected;
        private string badge = string.Empty;

        public AppMenuItem()
        {
            IsSeparator = true;
        }

        public AppMenuItem(string titulo, string icon, string path)
        {
            Titulo = titulo;
            Icon = icon;
            Path = path;
        }

        public string Titulo { get; }
        public string Icon { get; }
        public string Path { get; }
        public bool IsSeparator { get; }

        /// <summary>
        /// This suffix test is case-sensitive: "logo.png" gives true, while "logo.PNG" or a glyph
        /// text gives false.
        /// </summary>
        public bool UseImage => Icon != null && Icon.EndsWith(".png");

        public bool HasBadge => !string.IsNullOrEmpty(Badge);

        public string Badge
        {
            get => badge;
            set
            {
                if (SetProperty(ref badge, value))
                    RaisePropertyChanged(nameof(HasBadge));
            }
        }

        public bool IsSelected
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value);
        }
    }
}

// Stand-in for PancakeView (Xamarin.Forms.PancakeView): a ContentView hosting its Content; corners,
// border and shadow settings are only stored (nothing is drawn).
namespace Xamarin.Forms.PancakeView
{
    /// <summary>
    /// Hosts its Content like any ContentView, but setting the four properties changes nothing on
    /// screen, unlike the PancakeView package, which draws corners, border and shadow.
    /// </summary>
    public class PancakeView : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default) =>
            BindableProperty.Create(name, typeof(T), typeof(PancakeView), defaultValue);

        public static readonly BindableProperty CornerRadiusProperty = Create(nameof(CornerRadius), default(CornerRadius));
        public static readonly BindableProperty BorderColorProperty = Create(nameof(BorderColor), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = Create(nameof(BorderThickness), 0f);
        public static readonly BindableProperty HasShadowProperty = Create(nameof(HasShadow), false);

        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public float BorderThickness { get => (float)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
    }
}

// Stand-in for PancakeView (Xamarin.Forms.PancakeView): a ContentView hosting its Content; corners,
// border, shadow and gradient settings are only stored (nothing is drawn).
namespace Xamarin.Forms.PancakeView
{
    public enum BorderDrawingStyle { Inside, Outside, Centered }

    public class PancakeView : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default) =>
            BindableProperty.Create(name, typeof(T), typeof(PancakeView), defaultValue);

        public static readonly BindableProperty CornerRadiusProperty = Create(nameof(CornerRadius), default(CornerRadius));
        public static readonly BindableProperty BorderColorProperty = Create(nameof(BorderColor), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = Create(nameof(BorderThickness), 0f);
        public static readonly BindableProperty BorderIsDashedProperty = Create(nameof(BorderIsDashed), false);
        public static readonly BindableProperty BorderDrawingStyleProperty = Create(nameof(BorderDrawingStyle), BorderDrawingStyle.Inside);
        public static readonly BindableProperty HasShadowProperty = Create(nameof(HasShadow), false);
        public static readonly BindableProperty ElevationProperty = Create(nameof(Elevation), 0);
        public static readonly BindableProperty SidesProperty = Create(nameof(Sides), 4);
        public static readonly BindableProperty OffsetAngleProperty = Create(nameof(OffsetAngle), 0d);
        public static readonly BindableProperty BackgroundGradientStartColorProperty = Create(nameof(BackgroundGradientStartColor), Color.Default);
        public static readonly BindableProperty BackgroundGradientEndColorProperty = Create(nameof(BackgroundGradientEndColor), Color.Default);
        public static readonly BindableProperty BackgroundGradientAngleProperty = Create(nameof(BackgroundGradientAngle), 0);

        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public float BorderThickness { get => (float)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public bool BorderIsDashed { get => (bool)GetValue(BorderIsDashedProperty); set => SetValue(BorderIsDashedProperty, value); }
        public BorderDrawingStyle BorderDrawingStyle { get => (BorderDrawingStyle)GetValue(BorderDrawingStyleProperty); set => SetValue(BorderDrawingStyleProperty, value); }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public int Elevation { get => (int)GetValue(ElevationProperty); set => SetValue(ElevationProperty, value); }
        /// <summary>Number of sides of the shape (4 for a rectangle).</summary>
        public int Sides { get => (int)GetValue(SidesProperty); set => SetValue(SidesProperty, value); }
        public double OffsetAngle { get => (double)GetValue(OffsetAngleProperty); set => SetValue(OffsetAngleProperty, value); }
        public Color BackgroundGradientStartColor { get => (Color)GetValue(BackgroundGradientStartColorProperty); set => SetValue(BackgroundGradientStartColorProperty, value); }
        public Color BackgroundGradientEndColor { get => (Color)GetValue(BackgroundGradientEndColorProperty); set => SetValue(BackgroundGradientEndColorProperty, value); }
        public int BackgroundGradientAngle { get => (int)GetValue(BackgroundGradientAngleProperty); set => SetValue(BackgroundGradientAngleProperty, value); }
    }
}

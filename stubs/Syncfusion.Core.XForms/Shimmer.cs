// Stand-in for Syncfusion SfShimmer (Syncfusion.Core.XForms, Syncfusion.XForms.Shimmer): while IsActive
// it shows its CustomView (or a plain BoxView placeholder), otherwise its Content. The wave is not drawn.
using Xamarin.Forms;

namespace Syncfusion.XForms.Shimmer
{
    public enum ShimmerTypes { Persona, Profile, Article, Video, Feed, Shopping, CirclePersona, SquarePersona }

    public enum WaveDirection { Default, LeftToRight, RightToLeft, TopToBottom, BottomToTop }

    [ContentProperty(nameof(Content))]
    public class SfShimmer : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, bool update = false) =>
            BindableProperty.Create(name, typeof(T), typeof(SfShimmer), defaultValue,
                propertyChanged: update ? (b, o, n) => ((SfShimmer)b).UpdateShownView() : (BindableProperty.BindingPropertyChangedDelegate)null);

        /// <summary>The view shown once loading is over (while IsActive is false).</summary>
        public static new readonly BindableProperty ContentProperty = Create<View>(nameof(Content), update: true);
        public static readonly BindableProperty IsActiveProperty = Create(nameof(IsActive), true, update: true);
        public static readonly BindableProperty CustomViewProperty = Create<View>(nameof(CustomView), update: true);
        public static readonly BindableProperty TypeProperty = Create(nameof(Type), ShimmerTypes.Persona);
        public static readonly BindableProperty ColorProperty = Create(nameof(Color), Color.Default, update: true);
        public static readonly BindableProperty WaveColorProperty = Create(nameof(WaveColor), Color.Default);
        public static readonly BindableProperty WaveWidthProperty = Create(nameof(WaveWidth), 200d);
        public static readonly BindableProperty DurationProperty = Create(nameof(Duration), 1000d);
        public static readonly BindableProperty WaveDirectionProperty = Create(nameof(WaveDirection), WaveDirection.Default);

        readonly BoxView placeholder = new BoxView();

        public SfShimmer()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();
            UpdateShownView();
        }

        public new View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }
        public View CustomView { get => (View)GetValue(CustomViewProperty); set => SetValue(CustomViewProperty, value); }
        public ShimmerTypes Type { get => (ShimmerTypes)GetValue(TypeProperty); set => SetValue(TypeProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public Color WaveColor { get => (Color)GetValue(WaveColorProperty); set => SetValue(WaveColorProperty, value); }
        public double WaveWidth { get => (double)GetValue(WaveWidthProperty); set => SetValue(WaveWidthProperty, value); }
        public double Duration { get => (double)GetValue(DurationProperty); set => SetValue(DurationProperty, value); }
        public WaveDirection WaveDirection { get => (WaveDirection)GetValue(WaveDirectionProperty); set => SetValue(WaveDirectionProperty, value); }

        void UpdateShownView()
        {
            placeholder.Color = Color;
            var shown = IsActive ? CustomView ?? placeholder : Content;
            if (base.Content != shown) base.Content = shown;
        }
    }
}

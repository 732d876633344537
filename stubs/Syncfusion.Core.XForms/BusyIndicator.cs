// Stand-in for Syncfusion SfBusyIndicator (Syncfusion.SfBusyIndicator.XForms): a ContentView holding an
// ActivityIndicator (running while IsBusy) and a Label with its Title, both shown only while IsBusy.
// The animation types are only stored.
using Xamarin.Forms;

namespace Syncfusion.SfBusyIndicator.XForms
{
    public enum AnimationTypes
    {
        Ball, Battery, DoubleCircle, ECG, Globe, HorizontalPulsingBox, MovieTimer, Print, Rectangle,
        RollingBall, SingleCircle, SlicedCircle, ZoomingTarget, Gear, Box
    }

    public enum TitlePlacement { Bottom, Top, None }

    public class SfBusyIndicator : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, bool update = false) =>
            BindableProperty.Create(name, typeof(T), typeof(SfBusyIndicator), defaultValue,
                propertyChanged: update ? (b, o, n) => ((SfBusyIndicator)b).Update() : (BindableProperty.BindingPropertyChangedDelegate)null);

        public static readonly BindableProperty IsBusyProperty = Create(nameof(IsBusy), false, true);
        public static readonly BindableProperty TitleProperty = Create<string>(nameof(Title), null, true);
        public static readonly BindableProperty TextColorProperty = Create(nameof(TextColor), Color.Default, true);
        public static readonly BindableProperty AnimationTypeProperty = Create(nameof(AnimationType), AnimationTypes.Ball);
        public static readonly BindableProperty TitlePlacementProperty = Create(nameof(TitlePlacement), TitlePlacement.Bottom, true);
        public static readonly BindableProperty ViewBoxHeightProperty = Create(nameof(ViewBoxHeight), 0d);
        public static readonly BindableProperty ViewBoxWidthProperty = Create(nameof(ViewBoxWidth), 0d);
        public static readonly BindableProperty DurationProperty = Create(nameof(Duration), 0.5d);
        public static readonly BindableProperty EnableAnimationProperty = Create(nameof(EnableAnimation), true);
        public static readonly BindableProperty SecondaryColorProperty = Create(nameof(SecondaryColor), Color.Default);
        public static readonly BindableProperty ForegroundProperty = Create(nameof(Foreground), Color.Default);
        public static readonly BindableProperty FontSizeProperty = Create(nameof(FontSize), -1d, true);

        readonly ActivityIndicator spinner = new ActivityIndicator();
        readonly Label title = new Label { HorizontalTextAlignment = TextAlignment.Center };
        readonly StackLayout panel = new StackLayout();

        public SfBusyIndicator()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();
            Content = panel;
            Update();
        }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public AnimationTypes AnimationType { get => (AnimationTypes)GetValue(AnimationTypeProperty); set => SetValue(AnimationTypeProperty, value); }
        public TitlePlacement TitlePlacement { get => (TitlePlacement)GetValue(TitlePlacementProperty); set => SetValue(TitlePlacementProperty, value); }
        public double ViewBoxHeight { get => (double)GetValue(ViewBoxHeightProperty); set => SetValue(ViewBoxHeightProperty, value); }
        public double ViewBoxWidth { get => (double)GetValue(ViewBoxWidthProperty); set => SetValue(ViewBoxWidthProperty, value); }
        public double Duration { get => (double)GetValue(DurationProperty); set => SetValue(DurationProperty, value); }
        public bool EnableAnimation { get => (bool)GetValue(EnableAnimationProperty); set => SetValue(EnableAnimationProperty, value); }
        public Color SecondaryColor { get => (Color)GetValue(SecondaryColorProperty); set => SetValue(SecondaryColorProperty, value); }
        public Color Foreground { get => (Color)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }

        void Update()
        {
            spinner.IsRunning = spinner.IsVisible = IsBusy;
            title.Text = Title;
            title.TextColor = TextColor;
            if (FontSize > 0) title.FontSize = FontSize;
            title.IsVisible = IsBusy && !string.IsNullOrEmpty(Title) && TitlePlacement != TitlePlacement.None;
            var order = TitlePlacement == TitlePlacement.Top ? new View[] { title, spinner } : new View[] { spinner, title };
            if (panel.Children.Count != 2 || panel.Children[0] != order[0])
            {
                panel.Children.Clear();
                foreach (var view in order) panel.Children.Add(view);
            }
        }
    }
}

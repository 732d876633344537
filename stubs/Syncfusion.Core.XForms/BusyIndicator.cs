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

    public class SfBusyIndicator : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, bool update = false) =>
            BindableProperty.Create(name, typeof(T), typeof(SfBusyIndicator), defaultValue,
                propertyChanged: update ? (b, o, n) => ((SfBusyIndicator)b).Update() : (BindableProperty.BindingPropertyChangedDelegate)null);

        public static readonly BindableProperty IsBusyProperty = Create(nameof(IsBusy), false, true);
        public static readonly BindableProperty TitleProperty = Create<string>(nameof(Title), null, true);
        public static readonly BindableProperty TextColorProperty = Create(nameof(TextColor), Color.Default, true);
        public static readonly BindableProperty AnimationTypeProperty = Create(nameof(AnimationType), AnimationTypes.Ball);
        /// <summary>
        /// ViewBoxHeight and Duration are only stored here, like the animation type. In the
        /// Syncfusion control they set the size and the speed of the animation.
        /// </summary>
        public static readonly BindableProperty ViewBoxHeightProperty = Create(nameof(ViewBoxHeight), 0d);
        public static readonly BindableProperty DurationProperty = Create(nameof(Duration), 0.5d);
        public static readonly BindableProperty FontSizeProperty = Create(nameof(FontSize), -1d, true);

        readonly ActivityIndicator spinner = new ActivityIndicator();
        readonly Label title = new Label { HorizontalTextAlignment = TextAlignment.Center };
        readonly StackLayout panel = new StackLayout();

        public SfBusyIndicator()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();
            Content = panel;
            panel.Children.Add(spinner);
            panel.Children.Add(title);
            Update();
        }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public AnimationTypes AnimationType { get => (AnimationTypes)GetValue(AnimationTypeProperty); set => SetValue(AnimationTypeProperty, value); }
        public double ViewBoxHeight { get => (double)GetValue(ViewBoxHeightProperty); set => SetValue(ViewBoxHeightProperty, value); }
        public double Duration { get => (double)GetValue(DurationProperty); set => SetValue(DurationProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }

        void Update()
        {
            spinner.IsRunning = spinner.IsVisible = IsBusy;
            title.Text = Title;
            title.TextColor = TextColor;
            if (FontSize > 0) title.FontSize = FontSize;
            title.IsVisible = IsBusy && !string.IsNullOrEmpty(Title);
        }
    }
}

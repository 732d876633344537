// Stand-in for Syncfusion SfEffectsView (Syncfusion.Core.XForms, Syncfusion.XForms.EffectsView): a
// ContentView that hosts its Content and, through a TapGestureRecognizer, does what a touch does: it runs
// TouchUpCommand. Effects are not drawn.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.XForms.EffectsView
{
    [Flags]
    public enum SfEffects { None = 0, Ripple = 1, Highlight = 2, Scale = 4, Selection = 8, Rotation = 16 }

    public enum AutoResetEffects { None, Ripple, Highlight, Scale }

    public enum RippleStartPosition { Default, Left, Top, Right, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class SfEffectsView : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default) =>
            BindableProperty.Create(name, typeof(T), typeof(SfEffectsView), defaultValue);

        public static readonly BindableProperty TouchDownEffectsProperty = Create(nameof(TouchDownEffects), SfEffects.Ripple);
        public static readonly BindableProperty AutoResetEffectProperty = Create(nameof(AutoResetEffect), AutoResetEffects.None);
        public static readonly BindableProperty TouchUpCommandProperty = Create<ICommand>(nameof(TouchUpCommand));
        public static readonly BindableProperty CornerRadiusProperty = Create(nameof(CornerRadius), new Thickness(0));
        public static readonly BindableProperty RippleAnimationColorProperty = Create(nameof(RippleAnimationColor), Color.Default);
        public static readonly BindableProperty RippleAnimationDurationProperty = Create(nameof(RippleAnimationDuration), 200d);
        public static readonly BindableProperty HighlightBackgroundColorProperty = Create(nameof(HighlightBackgroundColor), Color.Default);

        public SfEffectsView()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => OnTouch();
            GestureRecognizers.Add(tap);
        }

        public SfEffects TouchDownEffects { get => (SfEffects)GetValue(TouchDownEffectsProperty); set => SetValue(TouchDownEffectsProperty, value); }
        public AutoResetEffects AutoResetEffect { get => (AutoResetEffects)GetValue(AutoResetEffectProperty); set => SetValue(AutoResetEffectProperty, value); }
        public ICommand TouchUpCommand { get => (ICommand)GetValue(TouchUpCommandProperty); set => SetValue(TouchUpCommandProperty, value); }
        public Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Color RippleAnimationColor { get => (Color)GetValue(RippleAnimationColorProperty); set => SetValue(RippleAnimationColorProperty, value); }
        public double RippleAnimationDuration { get => (double)GetValue(RippleAnimationDurationProperty); set => SetValue(RippleAnimationDurationProperty, value); }
        public Color HighlightBackgroundColor { get => (Color)GetValue(HighlightBackgroundColorProperty); set => SetValue(HighlightBackgroundColorProperty, value); }

        /// <summary>Starts the given effects by code; nothing is drawn here, so it does nothing.</summary>
        public void ApplyEffects(SfEffects effects = SfEffects.Ripple, RippleStartPosition rippleStartPosition = RippleStartPosition.Default,
                                 Point? rippleStartPoint = null, bool repeat = false) { }

        void OnTouch()
        {
            // This runs once, after a completed tap, because the stub has no separate touch-down
            // and touch-up. The Syncfusion control runs TouchUpCommand at the moment the finger
            // lifts.
            if (TouchUpCommand?.CanExecute(null) == true) TouchUpCommand.Execute(null);
        }
    }
}

// Stand-in for Syncfusion SfEffectsView (Syncfusion.Core.XForms, Syncfusion.XForms.EffectsView): a
// ContentView that hosts its Content and, through a TapGestureRecognizer, does what a touch does:
// touch down/up events and commands, and the Selection effect's IsSelected toggle. Effects are not drawn.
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
        static BindableProperty Create<T>(string name, T defaultValue = default, BindingMode mode = BindingMode.OneWay) =>
            BindableProperty.Create(name, typeof(T), typeof(SfEffectsView), defaultValue, mode);

        public static readonly BindableProperty TouchDownEffectsProperty = Create(nameof(TouchDownEffects), SfEffects.Ripple);
        public static readonly BindableProperty LongPressEffectsProperty = Create(nameof(LongPressEffects), SfEffects.None);
        public static readonly BindableProperty AutoResetEffectProperty = Create(nameof(AutoResetEffect), AutoResetEffects.None);
        public static readonly BindableProperty TouchDownCommandProperty = Create<ICommand>(nameof(TouchDownCommand));
        public static readonly BindableProperty TouchDownCommandParameterProperty = Create<object>(nameof(TouchDownCommandParameter));
        public static readonly BindableProperty TouchUpCommandProperty = Create<ICommand>(nameof(TouchUpCommand));
        public static readonly BindableProperty TouchUpCommandParameterProperty = Create<object>(nameof(TouchUpCommandParameter));
        public static readonly BindableProperty LongPressedCommandProperty = Create<ICommand>(nameof(LongPressedCommand));
        public static readonly BindableProperty LongPressedCommandParameterProperty = Create<object>(nameof(LongPressedCommandParameter));
        public static readonly BindableProperty IsSelectedProperty = Create(nameof(IsSelected), false, BindingMode.TwoWay);
        public static readonly BindableProperty CornerRadiusProperty = Create(nameof(CornerRadius), new Thickness(0));
        public static readonly BindableProperty RippleAnimationColorProperty = Create(nameof(RippleAnimationColor), Color.Default);
        public static readonly BindableProperty RippleAnimationDurationProperty = Create(nameof(RippleAnimationDuration), 200d);
        public static readonly BindableProperty HighlightBackgroundColorProperty = Create(nameof(HighlightBackgroundColor), Color.Default);
        public static readonly BindableProperty SelectionBackgroundProperty = Create(nameof(SelectionBackground), Color.Default);
        public static readonly BindableProperty ScaleFactorProperty = Create(nameof(ScaleFactor), 1d);
        public static readonly BindableProperty ScaleAnimationDurationProperty = Create(nameof(ScaleAnimationDuration), 150d);
        public static readonly BindableProperty FadeOutRippleProperty = Create(nameof(FadeOutRipple), false);
        public static readonly BindableProperty ShouldIgnoreTouchesProperty = Create(nameof(ShouldIgnoreTouches), false);

        public SfEffectsView()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => OnTouch();
            GestureRecognizers.Add(tap);
        }

        public SfEffects TouchDownEffects { get => (SfEffects)GetValue(TouchDownEffectsProperty); set => SetValue(TouchDownEffectsProperty, value); }
        public SfEffects LongPressEffects { get => (SfEffects)GetValue(LongPressEffectsProperty); set => SetValue(LongPressEffectsProperty, value); }
        public AutoResetEffects AutoResetEffect { get => (AutoResetEffects)GetValue(AutoResetEffectProperty); set => SetValue(AutoResetEffectProperty, value); }
        public ICommand TouchDownCommand { get => (ICommand)GetValue(TouchDownCommandProperty); set => SetValue(TouchDownCommandProperty, value); }
        public object TouchDownCommandParameter { get => GetValue(TouchDownCommandParameterProperty); set => SetValue(TouchDownCommandParameterProperty, value); }
        public ICommand TouchUpCommand { get => (ICommand)GetValue(TouchUpCommandProperty); set => SetValue(TouchUpCommandProperty, value); }
        public object TouchUpCommandParameter { get => GetValue(TouchUpCommandParameterProperty); set => SetValue(TouchUpCommandParameterProperty, value); }
        public ICommand LongPressedCommand { get => (ICommand)GetValue(LongPressedCommandProperty); set => SetValue(LongPressedCommandProperty, value); }
        public object LongPressedCommandParameter { get => GetValue(LongPressedCommandParameterProperty); set => SetValue(LongPressedCommandParameterProperty, value); }
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }
        public Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Color RippleAnimationColor { get => (Color)GetValue(RippleAnimationColorProperty); set => SetValue(RippleAnimationColorProperty, value); }
        public double RippleAnimationDuration { get => (double)GetValue(RippleAnimationDurationProperty); set => SetValue(RippleAnimationDurationProperty, value); }
        public Color HighlightBackgroundColor { get => (Color)GetValue(HighlightBackgroundColorProperty); set => SetValue(HighlightBackgroundColorProperty, value); }
        public Color SelectionBackground { get => (Color)GetValue(SelectionBackgroundProperty); set => SetValue(SelectionBackgroundProperty, value); }
        public double ScaleFactor { get => (double)GetValue(ScaleFactorProperty); set => SetValue(ScaleFactorProperty, value); }
        public double ScaleAnimationDuration { get => (double)GetValue(ScaleAnimationDurationProperty); set => SetValue(ScaleAnimationDurationProperty, value); }
        public bool FadeOutRipple { get => (bool)GetValue(FadeOutRippleProperty); set => SetValue(FadeOutRippleProperty, value); }
        public bool ShouldIgnoreTouches { get => (bool)GetValue(ShouldIgnoreTouchesProperty); set => SetValue(ShouldIgnoreTouchesProperty, value); }

        public event EventHandler TouchDown;
        public event EventHandler TouchUp;
        public event EventHandler LongPressed;
        public event EventHandler AnimationCompleted;
        public event EventHandler SelectionChanged;

        /// <summary>Starts the given effects by code; nothing is drawn here, so it does nothing.</summary>
        public void ApplyEffects(SfEffects effects = SfEffects.Ripple, RippleStartPosition rippleStartPosition = RippleStartPosition.Default,
                                 Point? rippleStartPoint = null, bool repeat = false) { }

        /// <summary>Removes effects left on the view; nothing is drawn here, so it does nothing.</summary>
        public void Reset() { }

        /// <summary>What a long press does (the host may call it): LongPressed and LongPressedCommand.</summary>
        public void SendLongPress()
        {
            LongPressed?.Invoke(this, EventArgs.Empty);
            Execute(LongPressedCommand, LongPressedCommandParameter);
        }

        void OnTouch()
        {
            TouchDown?.Invoke(this, EventArgs.Empty);
            Execute(TouchDownCommand, TouchDownCommandParameter);
            if ((TouchDownEffects & SfEffects.Selection) != 0)
            {
                IsSelected = !IsSelected;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
            TouchUp?.Invoke(this, EventArgs.Empty);
            Execute(TouchUpCommand, TouchUpCommandParameter);
            if (TouchDownEffects != SfEffects.None) AnimationCompleted?.Invoke(this, EventArgs.Empty);
        }

        static void Execute(ICommand command, object parameter)
        {
            if (command?.CanExecute(parameter) == true) command.Execute(parameter);
        }
    }
}

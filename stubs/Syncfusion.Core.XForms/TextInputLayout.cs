// Stand-in for Syncfusion SfTextInputLayout (Syncfusion.Core.XForms, Syncfusion.XForms.TextInputLayout):
// a ContentView whose content is its InputView (the Entry, Editor, Picker, DatePicker... it decorates),
// with the Hint (the input's label) and the appearance settings, which are only stored.
using Xamarin.Forms;

namespace Syncfusion.XForms.TextInputLayout
{
    public enum ContainerType { Filled, Outlined, None }

    [ContentProperty(nameof(InputView))]
    public class SfTextInputLayout : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, BindableProperty.BindingPropertyChangedDelegate changed = null) =>
            BindableProperty.Create(name, typeof(T), typeof(SfTextInputLayout), defaultValue, propertyChanged: changed);

        public static readonly BindableProperty InputViewProperty = Create<View>(nameof(InputView), changed: (b, o, n) => ((SfTextInputLayout)b).Content = (View)n);
        public static readonly BindableProperty HintProperty = Create<string>(nameof(Hint));
        public static readonly BindableProperty ShowHelperTextProperty = Create(nameof(ShowHelperText), true);
        public static readonly BindableProperty IsHintAlwaysFloatedProperty = Create(nameof(IsHintAlwaysFloated), false);
        /// <summary>
        /// No visibility toggle is added here, so a password Entry keeps its text hidden. The
        /// Syncfusion control shows an icon that reveals and hides the password.
        /// </summary>
        public static readonly BindableProperty EnablePasswordVisibilityToggleProperty = Create(nameof(EnablePasswordVisibilityToggle), false);
        public static readonly BindableProperty ContainerTypeProperty = Create(nameof(ContainerType), ContainerType.Filled);
        public static readonly BindableProperty FocusedColorProperty = Create(nameof(FocusedColor), Color.Default);
        public static readonly BindableProperty UnfocusedColorProperty = Create(nameof(UnfocusedColor), Color.Default);
        public static readonly BindableProperty InputViewPaddingProperty = Create(nameof(InputViewPadding), new Thickness(0));

        public SfTextInputLayout() => Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();

        /// <summary>The input the layout decorates; it is the layout's Content.</summary>
        public View InputView { get => (View)GetValue(InputViewProperty); set => SetValue(InputViewProperty, value); }
        public string Hint { get => (string)GetValue(HintProperty); set => SetValue(HintProperty, value); }
        public bool ShowHelperText { get => (bool)GetValue(ShowHelperTextProperty); set => SetValue(ShowHelperTextProperty, value); }
        public bool IsHintAlwaysFloated { get => (bool)GetValue(IsHintAlwaysFloatedProperty); set => SetValue(IsHintAlwaysFloatedProperty, value); }
        public bool EnablePasswordVisibilityToggle { get => (bool)GetValue(EnablePasswordVisibilityToggleProperty); set => SetValue(EnablePasswordVisibilityToggleProperty, value); }
        public ContainerType ContainerType { get => (ContainerType)GetValue(ContainerTypeProperty); set => SetValue(ContainerTypeProperty, value); }
        public Color FocusedColor { get => (Color)GetValue(FocusedColorProperty); set => SetValue(FocusedColorProperty, value); }
        public Color UnfocusedColor { get => (Color)GetValue(UnfocusedColorProperty); set => SetValue(UnfocusedColorProperty, value); }
        public Thickness InputViewPadding { get => (Thickness)GetValue(InputViewPaddingProperty); set => SetValue(InputViewPaddingProperty, value); }
    }
}

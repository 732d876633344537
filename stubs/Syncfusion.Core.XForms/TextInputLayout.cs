// Stand-in for Syncfusion SfTextInputLayout (Syncfusion.Core.XForms, Syncfusion.XForms.TextInputLayout):
// a ContentView whose content is its InputView (the Entry, Editor, Picker, DatePicker... it decorates),
// with the Hint (the input's label), helper/error texts and the appearance settings, which are only stored.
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
        public static readonly BindableProperty HelperTextProperty = Create<string>(nameof(HelperText));
        public static readonly BindableProperty ErrorTextProperty = Create<string>(nameof(ErrorText));
        public static readonly BindableProperty HasErrorProperty = Create(nameof(HasError), false);
        public static readonly BindableProperty ShowHintProperty = Create(nameof(ShowHint), true);
        public static readonly BindableProperty ShowHelperTextProperty = Create(nameof(ShowHelperText), true);
        public static readonly BindableProperty ShowCharCountProperty = Create(nameof(ShowCharCount), false);
        public static readonly BindableProperty CharMaxLengthProperty = Create(nameof(CharMaxLength), int.MaxValue);
        public static readonly BindableProperty IsHintAlwaysFloatedProperty = Create(nameof(IsHintAlwaysFloated), false);
        public static readonly BindableProperty EnableFloatingProperty = Create(nameof(EnableFloating), true);
        public static readonly BindableProperty EnableHintAnimationProperty = Create(nameof(EnableHintAnimation), true);
        public static readonly BindableProperty EnablePasswordVisibilityToggleProperty = Create(nameof(EnablePasswordVisibilityToggle), false);
        public static readonly BindableProperty ContainerTypeProperty = Create(nameof(ContainerType), ContainerType.Filled);
        public static readonly BindableProperty ContainerBackgroundColorProperty = Create(nameof(ContainerBackgroundColor), Color.Default);
        public static readonly BindableProperty FocusedColorProperty = Create(nameof(FocusedColor), Color.Default);
        public static readonly BindableProperty UnfocusedColorProperty = Create(nameof(UnfocusedColor), Color.Default);
        public static readonly BindableProperty FocusedStrokeWidthProperty = Create(nameof(FocusedStrokeWidth), 2d);
        public static readonly BindableProperty UnfocusedStrokeWidthProperty = Create(nameof(UnfocusedStrokeWidth), 1d);
        public static readonly BindableProperty OutlineCornerRadiusProperty = Create(nameof(OutlineCornerRadius), 4d);
        public static readonly BindableProperty InputViewPaddingProperty = Create(nameof(InputViewPadding), new Thickness(0));

        public SfTextInputLayout() => Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();

        /// <summary>The input the layout decorates; it is the layout's Content.</summary>
        public View InputView { get => (View)GetValue(InputViewProperty); set => SetValue(InputViewProperty, value); }
        public string Hint { get => (string)GetValue(HintProperty); set => SetValue(HintProperty, value); }
        public string HelperText { get => (string)GetValue(HelperTextProperty); set => SetValue(HelperTextProperty, value); }
        public string ErrorText { get => (string)GetValue(ErrorTextProperty); set => SetValue(ErrorTextProperty, value); }
        public bool HasError { get => (bool)GetValue(HasErrorProperty); set => SetValue(HasErrorProperty, value); }
        public bool ShowHint { get => (bool)GetValue(ShowHintProperty); set => SetValue(ShowHintProperty, value); }
        public bool ShowHelperText { get => (bool)GetValue(ShowHelperTextProperty); set => SetValue(ShowHelperTextProperty, value); }
        public bool ShowCharCount { get => (bool)GetValue(ShowCharCountProperty); set => SetValue(ShowCharCountProperty, value); }
        public int CharMaxLength { get => (int)GetValue(CharMaxLengthProperty); set => SetValue(CharMaxLengthProperty, value); }
        public bool IsHintAlwaysFloated { get => (bool)GetValue(IsHintAlwaysFloatedProperty); set => SetValue(IsHintAlwaysFloatedProperty, value); }
        public bool EnableFloating { get => (bool)GetValue(EnableFloatingProperty); set => SetValue(EnableFloatingProperty, value); }
        public bool EnableHintAnimation { get => (bool)GetValue(EnableHintAnimationProperty); set => SetValue(EnableHintAnimationProperty, value); }
        public bool EnablePasswordVisibilityToggle { get => (bool)GetValue(EnablePasswordVisibilityToggleProperty); set => SetValue(EnablePasswordVisibilityToggleProperty, value); }
        public ContainerType ContainerType { get => (ContainerType)GetValue(ContainerTypeProperty); set => SetValue(ContainerTypeProperty, value); }
        public Color ContainerBackgroundColor { get => (Color)GetValue(ContainerBackgroundColorProperty); set => SetValue(ContainerBackgroundColorProperty, value); }
        public Color FocusedColor { get => (Color)GetValue(FocusedColorProperty); set => SetValue(FocusedColorProperty, value); }
        public Color UnfocusedColor { get => (Color)GetValue(UnfocusedColorProperty); set => SetValue(UnfocusedColorProperty, value); }
        public double FocusedStrokeWidth { get => (double)GetValue(FocusedStrokeWidthProperty); set => SetValue(FocusedStrokeWidthProperty, value); }
        public double UnfocusedStrokeWidth { get => (double)GetValue(UnfocusedStrokeWidthProperty); set => SetValue(UnfocusedStrokeWidthProperty, value); }
        public double OutlineCornerRadius { get => (double)GetValue(OutlineCornerRadiusProperty); set => SetValue(OutlineCornerRadiusProperty, value); }
        public Thickness InputViewPadding { get => (Thickness)GetValue(InputViewPaddingProperty); set => SetValue(InputViewPaddingProperty, value); }

        /// <summary>
        /// What the eye icon does when EnablePasswordVisibilityToggle is on: shows or hides the text of
        /// an Entry input (flips its IsPassword). Returns whether anything changed.
        /// </summary>
        public bool TogglePasswordVisibility()
        {
            if (!EnablePasswordVisibilityToggle || !(InputView is Entry entry)) return false;
            entry.IsPassword = !entry.IsPassword;
            return true;
        }
    }
}

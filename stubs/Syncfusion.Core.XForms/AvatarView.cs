// Stand-in for Syncfusion SfAvatarView (Syncfusion.Core.XForms, Syncfusion.XForms.AvatarView): a
// ContentView showing the avatar's image (ImageSource) or, without one, the initials of AvatarName as a
// Label (one or two letters per InitialsType). The border is only stored.
using System;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.AvatarView
{
    public enum ContentType { Default, Initials, AvatarCharacter, Custom, Group }

    public enum InitialsType { SingleCharacter, DoubleCharacter }

    public class SfAvatarView : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, bool update = false) =>
            BindableProperty.Create(name, typeof(T), typeof(SfAvatarView), defaultValue,
                propertyChanged: update ? (b, o, n) => ((SfAvatarView)b).UpdateContent() : (BindableProperty.BindingPropertyChangedDelegate)null);

        public static readonly BindableProperty ContentTypeProperty = Create(nameof(ContentType), ContentType.Default, true);
        public static readonly BindableProperty InitialsTypeProperty = Create(nameof(InitialsType), InitialsType.SingleCharacter, true);
        public static readonly BindableProperty AvatarNameProperty = Create<string>(nameof(AvatarName), null, true);
        public static readonly BindableProperty ImageSourceProperty = Create<ImageSource>(nameof(ImageSource), null, true);
        public static readonly BindableProperty InitialsColorProperty = Create(nameof(InitialsColor), Color.Default, true);
        public static readonly BindableProperty FontAttributesProperty = Create(nameof(FontAttributes), FontAttributes.None, true);
        public static readonly BindableProperty FontFamilyProperty = Create<string>(nameof(FontFamily), null, true);
        public static readonly BindableProperty BorderWidthProperty = Create(nameof(BorderWidth), 1d);
        public static readonly BindableProperty BorderColorProperty = Create(nameof(BorderColor), Color.Default);
        public static readonly BindableProperty CornerRadiusProperty = Create(nameof(CornerRadius), new Thickness(0));

        readonly Label initials = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
        readonly Image image = new Image { Aspect = Aspect.AspectFill };

        public SfAvatarView()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();
            UpdateContent();
        }

        public ContentType ContentType { get => (ContentType)GetValue(ContentTypeProperty); set => SetValue(ContentTypeProperty, value); }
        public InitialsType InitialsType { get => (InitialsType)GetValue(InitialsTypeProperty); set => SetValue(InitialsTypeProperty, value); }
        public string AvatarName { get => (string)GetValue(AvatarNameProperty); set => SetValue(AvatarNameProperty, value); }
        public ImageSource ImageSource { get => (ImageSource)GetValue(ImageSourceProperty); set => SetValue(ImageSourceProperty, value); }
        public Color InitialsColor { get => (Color)GetValue(InitialsColorProperty); set => SetValue(InitialsColorProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }

        /// <summary>The letters shown for AvatarName: its first letter, or with DoubleCharacter the first letters of its first and last words.</summary>
        public string Initials
        {
            get
            {
                var words = (AvatarName ?? string.Empty).Split(new[] { ' ', '\t', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) return string.Empty;
                if (InitialsType == InitialsType.SingleCharacter) return words[0].Substring(0, 1).ToUpperInvariant();
                return (words.Length > 1 ? words[0].Substring(0, 1) + words.Last().Substring(0, 1)
                                         : words[0].Substring(0, Math.Min(2, words[0].Length))).ToUpperInvariant();
            }
        }

        void UpdateContent()
        {
            // Only Initials is told apart here: Default, AvatarCharacter, Custom and Group all
            // show ImageSource when there is one, and the initials when there is none. The
            // Syncfusion control instead draws one of its built-in avatar characters for
            // AvatarCharacter and a group of avatars for Group.
            bool showImage = ImageSource != null && ContentType != ContentType.Initials;
            if (showImage) image.Source = ImageSource;
            initials.Text = Initials;
            initials.TextColor = InitialsColor;
            initials.FontAttributes = FontAttributes;
            initials.FontFamily = FontFamily;
            View shown = showImage ? image : (View)initials;
            if (Content != shown) Content = shown;
        }
    }
}

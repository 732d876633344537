/*
 * Fills the Prinelio dark palette dictionary with the same keys and loading flow as the GALRIVAN
 * dark one, but with its own primary, accent and panel colors.
 */
using System;
using System.Reflection;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Themes.Prinelio {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Themes/Prinelio/DarkTheme.xaml")]
    public class DarkTheme : global::Xamarin.Forms.ResourceDictionary {
        
        public DarkTheme() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Runtime XAML, when found, replaces the fixed values.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery {
                AssemblyName = typeof(DarkTheme).GetTypeInfo().Assembly.GetName(),
                ResourcePath = "Themes/Prinelio/DarkTheme.xaml",
                Instance = this,
            })) {
                __InitComponentRuntime();
                return;
            }
            if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null) {
                __InitComponentRuntime();
                return;
            }
            global::Xamarin.Forms.Color __RefColor0 = new global::Xamarin.Forms.Color(0.9215686321258545D, 0.2705882489681244D, 0.2549019753932953D, 1D);
            global::Xamarin.Forms.Color __RefColor1 = new global::Xamarin.Forms.Color(0.9215686321258545D, 0.2705882489681244D, 0.2549019753932953D, 1D);
            global::Xamarin.Forms.Color __RefColor2 = new global::Xamarin.Forms.Color(0.11764705926179886D, 0.13333334028720856D, 0.13333334028720856D, 1D);
            global::Xamarin.Forms.Color __RefColor3 = new global::Xamarin.Forms.Color(0.9607843160629272D, 0.9607843160629272D, 0.9607843160629272D, 1D);
            global::Xamarin.Forms.Color __RefColor4 = new global::Xamarin.Forms.Color(0.11764705926179886D, 0.13333334028720856D, 0.13333334028720856D, 0.5960784554481506D);
            global::Xamarin.Forms.Color __RefColor5 = new global::Xamarin.Forms.Color(0D, 0D, 0D, 0.501960813999176D);
            global::Xamarin.Forms.Color __RefColor6 = global::Xamarin.Forms.Color.White;
            global::Xamarin.Forms.Color __RefColor7 = new global::Xamarin.Forms.Color(0.03921568766236305D, 0.5176470875740051D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor8 = new global::Xamarin.Forms.Color(0.1882352977991104D, 0.8196078538894653D, 0.3450980484485626D, 1D);
            global::Xamarin.Forms.Color __RefColor9 = new global::Xamarin.Forms.Color(0.3686274588108063D, 0.3607843220233917D, 0.9019607901573181D, 1D);
            global::Xamarin.Forms.Color __RefColor10 = new global::Xamarin.Forms.Color(1D, 0.6235294342041016D, 0.03921568766236305D, 1D);
            global::Xamarin.Forms.Color __RefColor11 = new global::Xamarin.Forms.Color(1D, 0.21568627655506134D, 0.37254902720451355D, 1D);
            global::Xamarin.Forms.Color __RefColor12 = new global::Xamarin.Forms.Color(0.7490196228027344D, 0.3529411852359772D, 0.9490196108818054D, 1D);
            global::Xamarin.Forms.Color __RefColor13 = new global::Xamarin.Forms.Color(1D, 0.2705882489681244D, 0.22745098173618317D, 1D);
            global::Xamarin.Forms.Color __RefColor14 = new global::Xamarin.Forms.Color(0.3921568691730499D, 0.8235294222831726D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor15 = new global::Xamarin.Forms.Color(1D, 0.8392156958580017D, 0.03921568766236305D, 1D);
            global::Xamarin.Forms.Color __RefColor16 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor17 = new global::Xamarin.Forms.Color(0.9490196108818054D, 0.9490196108818054D, 0.9686274528503418D, 1D);
            global::Xamarin.Forms.Color __RefColor18 = new global::Xamarin.Forms.Color(0.12941177189350128D, 0.12941177189350128D, 0.12941177189350128D, 1D);
            global::Xamarin.Forms.Color __RefColor19 = new global::Xamarin.Forms.Color(0.9607843160629272D, 0.9607843160629272D, 0.9607843160629272D, 1D);
            global::Xamarin.Forms.Color __RefColor20 = new global::Xamarin.Forms.Color(0.9607843160629272D, 0.9607843160629272D, 0.9607843160629272D, 1D);
            global::Xamarin.Forms.Color __RefColor21 = new global::Xamarin.Forms.Color(0.12941177189350128D, 0.12941177189350128D, 0.12941177189350128D, 1D);
            global::Xamarin.Forms.Color __RefColor22 = new global::Xamarin.Forms.Color(0.5568627715110779D, 0.5568627715110779D, 0.5764706134796143D, 1D);
            global::Xamarin.Forms.Color __RefColor23 = new global::Xamarin.Forms.Color(0.38823530077934265D, 0.38823530077934265D, 0.4000000059604645D, 1D);
            global::Xamarin.Forms.Color __RefColor24 = new global::Xamarin.Forms.Color(0.2823529541492462D, 0.2823529541492462D, 0.2823529541492462D, 1D);
            global::Xamarin.Forms.Color __RefColor25 = new global::Xamarin.Forms.Color(0.22745098173618317D, 0.22745098173618317D, 0.23529411852359772D, 1D);
            global::Xamarin.Forms.Color __RefColor26 = new global::Xamarin.Forms.Color(0.1725490242242813D, 0.1725490242242813D, 0.18039216101169586D, 1D);
            global::Xamarin.Forms.Color __RefColor27 = new global::Xamarin.Forms.Color(0.10980392247438431D, 0.10980392247438431D, 0.11764705926179886D, 1D);
            global::Xamarin.Forms.Color __RefColor28 = new global::Xamarin.Forms.Color(0.03921568766236305D, 0.03921568766236305D, 0.03921568766236305D, 1D);
            global::Xamarin.Forms.Color __RefColor29 = new global::Xamarin.Forms.Color(0.03921568766236305D, 0.03921568766236305D, 0.03921568766236305D, 1D);
            global::Xamarin.Forms.Color __RefColor30 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor31 = new global::Xamarin.Forms.Color(0.9215686321258545D, 0.2705882489681244D, 0.2549019753932953D, 1D);
            global::Xamarin.Forms.Color __RefColor32 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor33 = new global::Xamarin.Forms.Color(0.9215686321258545D, 0.2705882489681244D, 0.2549019753932953D, 1D);
            global::Xamarin.Forms.Color __RefColor34 = new global::Xamarin.Forms.Color(0.03921568766236305D, 0.03921568766236305D, 0.03921568766236305D, 1D);
            global::Xamarin.Forms.Color __RefColor35 = new global::Xamarin.Forms.Color(0.03921568766236305D, 0.03921568766236305D, 0.03921568766236305D, 1D);
            global::Xamarin.Forms.Color __RefColor36 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor37 = new global::Xamarin.Forms.Color(0.4588235318660736D, 0.4588235318660736D, 0.4588235318660736D, 1D);
            global::Xamarin.Forms.Color __RefColor38 = new global::Xamarin.Forms.Color(0.4588235318660736D, 0.4588235318660736D, 0.4588235318660736D, 1D);
            global::Xamarin.Forms.Color __RefColor39 = new global::Xamarin.Forms.Color(0.11764705926179886D, 0.13333334028720856D, 0.13333334028720856D, 1D);
            global::Xamarin.Forms.Color __RefColor40 = new global::Xamarin.Forms.Color(0.3529411852359772D, 0.3607843220233917D, 0.3764705955982208D, 1D);
            global::Xamarin.Forms.Color __RefColor41 = new global::Xamarin.Forms.Color(0.23137255012989044D, 0.250980406999588D, 0.25882354378700256D, 1D);
            global::Xamarin.Forms.Color __RefColor42 = global::Xamarin.Forms.Color.Black;
            global::System.Int32 __RefInt0 = 2;
            lanvaNix.Themes.Prinelio.DarkTheme __TargetInstance = this;
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__TargetInstance, new global::System.Uri("Themes/Prinelio/DarkTheme.xaml" + ";assembly=" + "lanvaNix", global::System.UriKind.RelativeOrAbsolute), 3, 2);
            global::Xamarin.Forms.Internals.NameScope __nameScope = new global::Xamarin.Forms.Internals.NameScope();
            __TargetInstance.Add("PrimaryColor", __RefColor0);
            __TargetInstance.Add("AccentColor", __RefColor1);
            __TargetInstance.Add("WindowBackgroundColor", __RefColor2);
            __TargetInstance.Add("WindowForegroundColor", __RefColor3);
            __TargetInstance.Add("TransparentWindowBackgroundColor", __RefColor4);
            __TargetInstance.Add("LoadingBackgroundColor", __RefColor5);
            __TargetInstance.Add("LoadingTextColor", __RefColor6);
            __TargetInstance.Add("SystemBlue", __RefColor7);
            __TargetInstance.Add("SystemGreen", __RefColor8);
            __TargetInstance.Add("SystemIndigo", __RefColor9);
            __TargetInstance.Add("SystemOrange", __RefColor10);
            __TargetInstance.Add("SystemPink", __RefColor11);
            __TargetInstance.Add("SystemPurple", __RefColor12);
            __TargetInstance.Add("SystemRed", __RefColor13);
            __TargetInstance.Add("SystemTeal", __RefColor14);
            __TargetInstance.Add("SystemYellow", __RefColor15);
            __TargetInstance.Add("MainTextColor", __RefColor16);
            __TargetInstance.Add("SecondaryTextColor", __RefColor17);
            __TargetInstance.Add("PanelColor", __RefColor18);
            __TargetInstance.Add("PanelTextColor", __RefColor19);
            __TargetInstance.Add("GroupColor", __RefColor20);
            __TargetInstance.Add("GroupTextColor", __RefColor21);
            __TargetInstance.Add("SystemGray", __RefColor22);
            __TargetInstance.Add("SystemGray2", __RefColor23);
            __TargetInstance.Add("SystemGray3", __RefColor24);
            __TargetInstance.Add("SystemGray4", __RefColor25);
            __TargetInstance.Add("SystemGray5", __RefColor26);
            __TargetInstance.Add("SystemGray6", __RefColor27);
            __TargetInstance.Add("MenuBackgroundStartColor", __RefColor28);
            __TargetInstance.Add("MenuBackgroundEndColor", __RefColor29);
            __TargetInstance.Add("MenuTextColor", __RefColor30);
            __TargetInstance.Add("MenuSelectedColor", __RefColor31);
            __TargetInstance.Add("BadgeBackgroundColor", __RefColor32);
            __TargetInstance.Add("BadgeTextColor", __RefColor33);
            __TargetInstance.Add("TabBarBackgroundColor", __RefColor34);
            __TargetInstance.Add("NavBarBackgroundColor", __RefColor35);
            __TargetInstance.Add("NavBarTextColor", __RefColor36);
            __TargetInstance.Add("SeparatorColor", __RefColor37);
            __TargetInstance.Add("OpaqueSeparatorColor", __RefColor38);
            __TargetInstance.Add("FrameBackgroundColor", __RefColor39);
            __TargetInstance.Add("FrameBorderColor", __RefColor40);
            __TargetInstance.Add("EntryBackgroundColor", __RefColor41);
            __TargetInstance.Add("RefreshViewBackgroundColor", __RefColor42);
            __TargetInstance.Add("CloseButtonBorderWidth", __RefInt0);
        }
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(DarkTheme));
        }
    }
}

/*
 * Fills a light palette dictionary with the same keys as the dark themes, using runtime XAML when
 * offered and fixed colors otherwise; CloseButtonBorderWidth is 0 here.
 */
using System;
using System.Reflection;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Themes.GALRIVAN {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Themes/GALRIVAN/LightTheme.xaml")]
    public class LightTheme : global::Xamarin.Forms.ResourceDictionary {
        
        public LightTheme() {
            this.InitializeComponent();
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery {
                AssemblyName = typeof(LightTheme).GetTypeInfo().Assembly.GetName(),
                ResourcePath = "Themes/GALRIVAN/LightTheme.xaml",
                Instance = this,
            })) {
                __InitComponentRuntime();
                return;
            }
            if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null) {
                __InitComponentRuntime();
                return;
            }
            global::Xamarin.Forms.Color __RefColor0 = new global::Xamarin.Forms.Color(0D, 0.5764706134796143D, 0.8156862854957581D, 1D);
            global::Xamarin.Forms.Color __RefColor1 = new global::Xamarin.Forms.Color(0D, 0.5764706134796143D, 0.8156862854957581D, 1D);
            global::Xamarin.Forms.Color __RefColor2 = new global::Xamarin.Forms.Color(0.9607843160629272D, 0.9607843160629272D, 0.9607843160629272D, 1D);
            global::Xamarin.Forms.Color __RefColor3 = new global::Xamarin.Forms.Color(0.11764705926179886D, 0.13333334028720856D, 0.13333334028720856D, 1D);
            global::Xamarin.Forms.Color __RefColor4 = new global::Xamarin.Forms.Color(0.9607843160629272D, 0.9607843160629272D, 0.9607843160629272D, 0.5960784554481506D);
            global::Xamarin.Forms.Color __RefColor5 = new global::Xamarin.Forms.Color(0D, 0D, 0D, 0.501960813999176D);
            global::Xamarin.Forms.Color __RefColor6 = global::Xamarin.Forms.Color.White;
            global::Xamarin.Forms.Color __RefColor7 = new global::Xamarin.Forms.Color(0D, 0D, 0D, 1D);
            global::Xamarin.Forms.Color __RefColor8 = new global::Xamarin.Forms.Color(0.1725490242242813D, 0.1725490242242813D, 0.18039216101169586D, 1D);
            global::Xamarin.Forms.Color __RefColor9 = new global::Xamarin.Forms.Color(0D, 0.5764706134796143D, 0.8156862854957581D, 1D);
            global::Xamarin.Forms.Color __RefColor10 = new global::Xamarin.Forms.Color(0.9607843160629272D, 0.9607843160629272D, 0.9607843160629272D, 1D);
            global::Xamarin.Forms.Color __RefColor11 = new global::Xamarin.Forms.Color(0.0235294122248888D, 0.1882352977991104D, 0.07058823853731155D, 1D);
            global::Xamarin.Forms.Color __RefColor12 = new global::Xamarin.Forms.Color(0.9607843160629272D, 0.9607843160629272D, 0.9607843160629272D, 1D);
            global::Xamarin.Forms.Color __RefColor13 = new global::Xamarin.Forms.Color(0D, 0.47843137383461D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor14 = new global::Xamarin.Forms.Color(0.20392157137393951D, 0.7803921699523926D, 0.3490196168422699D, 1D);
            global::Xamarin.Forms.Color __RefColor15 = new global::Xamarin.Forms.Color(0.3450980484485626D, 0.33725491166114807D, 0.8392156958580017D, 1D);
            global::Xamarin.Forms.Color __RefColor16 = new global::Xamarin.Forms.Color(1D, 0.5843137502670288D, 0D, 1D);
            global::Xamarin.Forms.Color __RefColor17 = new global::Xamarin.Forms.Color(1D, 0.1764705926179886D, 0.3333333432674408D, 1D);
            global::Xamarin.Forms.Color __RefColor18 = new global::Xamarin.Forms.Color(0.686274528503418D, 0.32156863808631897D, 0.8705882430076599D, 1D);
            global::Xamarin.Forms.Color __RefColor19 = new global::Xamarin.Forms.Color(1D, 0.23137255012989044D, 0.1882352977991104D, 1D);
            global::Xamarin.Forms.Color __RefColor20 = new global::Xamarin.Forms.Color(0.3529411852359772D, 0.7843137383460999D, 0.9803921580314636D, 1D);
            global::Xamarin.Forms.Color __RefColor21 = new global::Xamarin.Forms.Color(1D, 0.800000011920929D, 0D, 1D);
            global::Xamarin.Forms.Color __RefColor22 = new global::Xamarin.Forms.Color(0.5568627715110779D, 0.5568627715110779D, 0.5764706134796143D, 1D);
            global::Xamarin.Forms.Color __RefColor23 = new global::Xamarin.Forms.Color(0.6823529601097107D, 0.6823529601097107D, 0.6980392336845398D, 1D);
            global::Xamarin.Forms.Color __RefColor24 = new global::Xamarin.Forms.Color(0.7803921699523926D, 0.7803921699523926D, 0.800000011920929D, 1D);
            global::Xamarin.Forms.Color __RefColor25 = new global::Xamarin.Forms.Color(0.8196078538894653D, 0.8196078538894653D, 0.8392156958580017D, 1D);
            global::Xamarin.Forms.Color __RefColor26 = new global::Xamarin.Forms.Color(0.8980392217636108D, 0.8980392217636108D, 0.9176470637321472D, 1D);
            global::Xamarin.Forms.Color __RefColor27 = new global::Xamarin.Forms.Color(0.9490196108818054D, 0.9490196108818054D, 0.9686274528503418D, 1D);
            global::Xamarin.Forms.Color __RefColor28 = new global::Xamarin.Forms.Color(0D, 0.5764706134796143D, 0.8156862854957581D, 1D);
            global::Xamarin.Forms.Color __RefColor29 = new global::Xamarin.Forms.Color(0D, 0.5764706134796143D, 0.8156862854957581D, 1D);
            global::Xamarin.Forms.Color __RefColor30 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor31 = new global::Xamarin.Forms.Color(1D, 0.800000011920929D, 0D, 1D);
            global::Xamarin.Forms.Color __RefColor32 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor33 = new global::Xamarin.Forms.Color(0D, 0.5764706134796143D, 0.8156862854957581D, 1D);
            global::Xamarin.Forms.Color __RefColor34 = new global::Xamarin.Forms.Color(0D, 0.5764706134796143D, 0.8156862854957581D, 1D);
            global::Xamarin.Forms.Color __RefColor35 = new global::Xamarin.Forms.Color(0D, 0.5764706134796143D, 0.8156862854957581D, 1D);
            global::Xamarin.Forms.Color __RefColor36 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor37 = new global::Xamarin.Forms.Color(0.4588235318660736D, 0.4588235318660736D, 0.4588235318660736D, 1D);
            global::Xamarin.Forms.Color __RefColor38 = new global::Xamarin.Forms.Color(0.4588235318660736D, 0.4588235318660736D, 0.4588235318660736D, 1D);
            global::Xamarin.Forms.Color __RefColor39 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor40 = global::Xamarin.Forms.Color.Default;
            global::Xamarin.Forms.Color __RefColor41 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color __RefColor42 = global::Xamarin.Forms.Color.White;
            global::System.Int32 __RefInt0 = 0;
            lanvaNix.Themes.GALRIVAN.LightTheme __TargetInstance = this;
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__TargetInstance, new global::System.Uri("Themes/GALRIVAN/LightTheme.xaml" + ";assembly=" + "lanvaNix", global::System.UriKind.RelativeOrAbsolute), 2, 2);
            global::Xamarin.Forms.Internals.NameScope __nameScope = new global::Xamarin.Forms.Internals.NameScope();
            __TargetInstance.Add("PrimaryColor", __RefColor0);
            __TargetInstance.Add("AccentColor", __RefColor1);
            __TargetInstance.Add("WindowBackgroundColor", __RefColor2);
            __TargetInstance.Add("WindowForegroundColor", __RefColor3);
            __TargetInstance.Add("TransparentWindowBackgroundColor", __RefColor4);
            __TargetInstance.Add("LoadingBackgroundColor", __RefColor5);
            __TargetInstance.Add("LoadingTextColor", __RefColor6);
            __TargetInstance.Add("MainTextColor", __RefColor7);
            __TargetInstance.Add("SecondaryTextColor", __RefColor8);
            __TargetInstance.Add("PanelColor", __RefColor9);
            __TargetInstance.Add("PanelTextColor", __RefColor10);
            __TargetInstance.Add("GroupColor", __RefColor11);
            __TargetInstance.Add("GroupTextColor", __RefColor12);
            __TargetInstance.Add("SystemBlue", __RefColor13);
            __TargetInstance.Add("SystemGreen", __RefColor14);
            __TargetInstance.Add("SystemIndigo", __RefColor15);
            __TargetInstance.Add("SystemOrange", __RefColor16);
            __TargetInstance.Add("SystemPink", __RefColor17);
            __TargetInstance.Add("SystemPurple", __RefColor18);
            __TargetInstance.Add("SystemRed", __RefColor19);
            __TargetInstance.Add("SystemTeal", __RefColor20);
            __TargetInstance.Add("SystemYellow", __RefColor21);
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
        
        /// <summary>
        /// Loads this dictionary's content from the XAML found for its type.
        /// </summary>
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(LightTheme));
        }
    }
}

[assembly: global::Android.Runtime.ResourceDesignerAttribute("Shared.Sydero.Android.Resource", IsApplication = true)]

namespace Shared.Sydero.Android {
    
    
    public partial class Resource {
        
        public partial class Color {
            
            // aapt resource value: 0x7f0c0000
            public const int colorPrimary = 2131492864;
            
            // aapt resource value: 0x7f0c0001
            public const int colorPrimaryDark = 2131492865;
            
            // aapt resource value: 0x7f0c0002
            public const int whiteBackground = 2131492866;
            
            // aapt resource value: 0x7f0c0003
            public const int white_pink = 2131492867;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        public partial class Style {
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7f070000
            public const int keyboard = 2131165184;
            
            // aapt resource value: 0x7f070001
            public const int provider_paths = 2131165185;
            
            // aapt resource value: 0x7f070002
            public const int widget_community = 2131165186;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}

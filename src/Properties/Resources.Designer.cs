namespace UCD_Win.Properties {
    using System;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("UCD_Win.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap Button_Play_58x58 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Button_Play_58x58")));
            }
        }
        
        internal static System.Drawing.Bitmap Button_Stop_58x58 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Button_Stop_58x58")));
            }
        }
    }
}

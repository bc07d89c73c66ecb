namespace UCD_Win.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("COM1")]
        public string ComPortName {
            get {
                return ((string)(this["ComPortName"]));
            }
            set {
                this["ComPortName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9600")]
        public int ComBaudRate {
            get {
                return ((int)(this["ComBaudRate"]));
            }
            set {
                this["ComBaudRate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SongEnable {
            get {
                return ((bool)(this["SongEnable"]));
            }
            set {
                this["SongEnable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SearchMenu_AdrStart {
            get {
                return ((int)(this["SearchMenu_AdrStart"]));
            }
            set {
                this["SearchMenu_AdrStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127")]
        public int SearchMenu_AdrEnd {
            get {
                return ((int)(this["SearchMenu_AdrEnd"]));
            }
            set {
                this["SearchMenu_AdrEnd"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SearchMenu_StopInFirstSearch {
            get {
                return ((bool)(this["SearchMenu_StopInFirstSearch"]));
            }
            set {
                this["SearchMenu_StopInFirstSearch"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SearchMenu_ShowAllDev {
            get {
                return ((bool)(this["SearchMenu_ShowAllDev"]));
            }
            set {
                this["SearchMenu_ShowAllDev"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SearchMenu_Autoscroll {
            get {
                return ((bool)(this["SearchMenu_Autoscroll"]));
            }
            set {
                this["SearchMenu_Autoscroll"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DiagnosticsMenu_AdrStart {
            get {
                return ((int)(this["DiagnosticsMenu_AdrStart"]));
            }
            set {
                this["DiagnosticsMenu_AdrStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127")]
        public int DiagnosticsMenu_AdrEnd {
            get {
                return ((int)(this["DiagnosticsMenu_AdrEnd"]));
            }
            set {
                this["DiagnosticsMenu_AdrEnd"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DiagnosticsMenu_StopInFirstSearch {
            get {
                return ((bool)(this["DiagnosticsMenu_StopInFirstSearch"]));
            }
            set {
                this["DiagnosticsMenu_StopInFirstSearch"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DiagnosticsMenu_Autoscroll {
            get {
                return ((bool)(this["DiagnosticsMenu_Autoscroll"]));
            }
            set {
                this["DiagnosticsMenu_Autoscroll"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 12pt")]
        public global::System.Drawing.Font Search_Menu_Font {
            get {
                return ((global::System.Drawing.Font)(this["Search_Menu_Font"]));
            }
            set {
                this["Search_Menu_Font"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 12pt")]
        public global::System.Drawing.Font Service_Menu_Font {
            get {
                return ((global::System.Drawing.Font)(this["Service_Menu_Font"]));
            }
            set {
                this["Service_Menu_Font"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 12pt")]
        public global::System.Drawing.Font Diagnostics_Menu_Font {
            get {
                return ((global::System.Drawing.Font)(this["Diagnostics_Menu_Font"]));
            }
            set {
                this["Diagnostics_Menu_Font"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 12pt")]
        public global::System.Drawing.Font Sys_Font {
            get {
                return ((global::System.Drawing.Font)(this["Sys_Font"]));
            }
            set {
                this["Sys_Font"] = value;
            }
        }
    }
}

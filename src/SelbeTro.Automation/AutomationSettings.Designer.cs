namespace SelbeTro.Automation {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class AutomationSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static AutomationSettings defaultInstance = ((AutomationSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AutomationSettings())));
        
        public static AutomationSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LoggerEnabled {
            get {
                return ((bool)(this["LoggerEnabled"]));
            }
            set {
                this["LoggerEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PlanWatcherEnabled {
            get {
                return ((bool)(this["PlanWatcherEnabled"]));
            }
            set {
                this["PlanWatcherEnabled"] = value;
            }
        }
    }
}

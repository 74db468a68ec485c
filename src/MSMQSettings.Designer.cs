namespace Framework.ServiceLocator {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed partial class MSMQSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static MSMQSettings defaultInstance = ((MSMQSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MSMQSettings())));
        
        public static MSMQSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("144")]
        public int MaxRetryCycles {
            get {
                return ((int)(this["MaxRetryCycles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:20:00")]
        public global::System.TimeSpan RetryCycleDelay {
            get {
                return ((global::System.TimeSpan)(this["RetryCycleDelay"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReceiveRetryCount {
            get {
                return ((int)(this["ReceiveRetryCount"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Fault")]
        public global::System.ServiceModel.ReceiveErrorHandling ReceiveErrorHandling {
            get {
                return ((global::System.ServiceModel.ReceiveErrorHandling)(this["ReceiveErrorHandling"]));
            }
        }

    }
}

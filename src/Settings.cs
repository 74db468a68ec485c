namespace Framework.ServiceLocator {
    
    
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
    }
}

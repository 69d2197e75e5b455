namespace vmount.Properties {
    
    internal sealed partial class Settings {
        
        public Settings() {
            // Mono writes a setting that was never set as empty; setting each value again before
            // a save writes its real value.
            this.SettingsSaving += delegate {
                foreach (global::System.Configuration.SettingsPropertyValue value in this.PropertyValues)
                    value.PropertyValue = value.PropertyValue;
            };
        }
    }
}

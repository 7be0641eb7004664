namespace App.Configuration {
    public partial class UserSettings {
        
        public bool IsEnabled() {
            return this.result.IsFound;
        }
        
        public string Label() {
            return this.result.Message;
        }
        
        public LinkResult Owner() {
            return this.owner;
        }
        
        public bool IsReadOnly() {
            return this.result.IsValid;
        }
        
        internal void HandleChanged(object sender, System.EventArgs e) {
            if ((this.changed != null)) {
                MessageDialogs.RaiseEventSafely(this.changed, sender, e, 880, '\u032B');
            }
        }
    }
}

namespace App.Configuration {
    public abstract class UserSettings2 : global::System.Configuration.ApplicationSettingsBase {

        private static UserSettings2 defaultInstance;

        public static UserSettings2 Instance {
            get {
                if ((UserSettings2.defaultInstance == null)) {
                    lock (typeof(UserSettings2)) {
                        if ((UserSettings2.defaultInstance == null)) {
                            if (WinFormsHelper.HasResource()) {
                                UserSettings2.defaultInstance = ((UserSettings2)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new RoamingSettings())));
                            } else {
                                UserSettings2.defaultInstance = ((UserSettings2)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new LocalSettings())));
                            }
                        }
                    }
                }
                return UserSettings2.defaultInstance;
            }
        }

        public static void Initialize() {
            ApplicationEvents.AddExitHandler(new System.EventHandler(OnApplicationExit), 536, 603);
        }

        protected UserSettings2() {
            object template = LocalizedUserControl.FindSettingsProperty(SettingsHolder.GetProperties(this, 'ʘ', 'ʁ'), ItemSet.LookupString(1999541256, 11, 2), 273, 'ĝ');
            foreach (object entry in ((XmlNodeBase[])(CommandTable.Entries))) {
                string name = GetSettingName(((XmlNodeBase)(entry)).GetTitle());
                if ((LocalizedUserControl.FindSettingsProperty(SettingsHolder.GetProperties(this, 'Ʋ', 'ƫ'), name, 587, 'ɇ') == null)) {
                    object property = new global::System.Configuration.SettingsProperty(((global::System.Configuration.SettingsProperty)(template)));
                    UserSettings.SetPropertyName(((global::System.Configuration.SettingsProperty)(property)), name, 111, 109);
                    FileDownloader.SetDefaultValue(((global::System.Configuration.SettingsProperty)(property)), null, 'Ȱ', 'ɔ');
                    ((global::System.Configuration.SettingsProperty)(property)).PropertyType = typeof(string);
                    this.Properties.Add(((global::System.Configuration.SettingsProperty)(property)));
                }
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long LastUpdateCheck {
            get {
                return ((long)(CipherHelper.GetSetting(this, ItemSet.LookupString(1999541261, 12, 7), 709, 'ʵ')));
            }
            set {
                CipherHelper.SetSetting(this, ItemSet.LookupString(1999541258, 5, 0), ((object)(value)), 600, 520);
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long UpdateCheckInterval {
            get {
                return ((long)(CipherHelper.GetSetting(this, ResourceDecoder.Decode(940089841, null, 1), 598, 'Ȧ')));
            }
            set {
                CipherHelper.SetSetting(this, ResourceDecoder.Decode(940089841, null, 1), ((object)(value)), 685, 765);
            }
        }

        public string GetSetting(string key) {
            return ((string)(this[StringJoiner.Concat(ResourceDecoder.DecodePrefix(1043015911, 6, null), key, 854, 874)]));
        }

        public void SetSetting(string key, string value) {
            this[StringJoiner.Concat(ResourceDecoder.DecodePrefix(1043015910, 7, key), key, 568, 516)] = ((object)(value));
        }

        private static string GetSettingName(string key) {
            return StringJoiner.Concat(ResourceDecoder.DecodePrefix(1043015905, 0, key), key, 330, 374);
        }

        public static void SaveDefault() {
            if ((UserSettings2.defaultInstance != null)) {
                Archive.SaveSettings(UserSettings2.defaultInstance, 831, 820);
            }
        }

        private static void OnApplicationExit(object sender, System.EventArgs e) {
            SaveDefault();
        }

        internal static System.AggregateException UnwrapAggregate(System.AggregateException exception, short tag, int seed) {
            return exception.Flatten();
        }

        internal static void SetContentLength(System.Net.WebRequest request, long length, int seed, char code) {
            request.ContentLength = length;
        }

        internal static System.Windows.Forms.FlatStyle GetFlatStyle(System.Windows.Forms.ButtonBase button, short tag, short seed) {
            return button.FlatStyle;
        }

        internal static void SetImage(System.Windows.Forms.PictureBox pictureBox, System.Drawing.Image image, char code, int seed) {
            pictureBox.Image = image;
        }

        internal static void RunForm(System.Windows.Forms.Form form, short tag, char code) {
            System.Windows.Forms.Application.Run(form);
        }
    }
}

/*
 * Declares two concrete settings classes that share every property of UserSettings2 and differ
 * only in the provider named by their attribute: one stores values through
 * RegistrySettingsProvider, the other in an XML file through FileSettingsProvider.
 * FileSettingsProvider gives XmlSettingsProviderBase that file's location, built from a looked-up
 * name passed through ResolvePath and rooted at the program's startup folder. The remaining static
 * members each forward to a single framework call and return its result.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace App.Configuration {
    /// <summary>
    /// ApplicationSettingsBase reads this attribute to choose the provider that loads and saves
    /// every property of the class.
    /// </summary>
    [global::System.Configuration.SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
    public sealed class LocalSettings : UserSettings2 {
        public LocalSettings() {
        }

        internal static string GetLocalPath(Uri uri, char code, char tag) {
            return uri.LocalPath;
        }

        internal static string ToLowerCulture(string text, System.Globalization.CultureInfo culture, char code, int seed) {
            return text.ToLower(culture);
        }

        internal static void SetTimerInterval(System.Windows.Forms.Timer timer, int interval, char code, char tag) {
            timer.Interval = interval;
        }

        internal static XmlNodeList SelectXmlNodes(XmlNode node, string xpath, XmlNamespaceManager namespaceManager, char code, short tag) {
            return node.SelectNodes(xpath, namespaceManager);
        }

        internal static string[] GetSubdirectories(string path, short tag, int seed) {
            return Directory.GetDirectories(path);
        }
    }
}

namespace App.Configuration {
    /// <summary>
    /// Same properties as LocalSettings, but persisted by FileSettingsProvider instead of the
    /// registry provider.
    /// </summary>
    [global::System.Configuration.SettingsProviderAttribute(typeof(FileSettingsProvider))]
    public sealed class RoamingSettings : UserSettings2 {
        public RoamingSettings() {
        }
    }
}

namespace App.Configuration {
    internal sealed class FileSettingsProvider : XmlSettingsProviderBase {
        /// <summary>
        /// The settings file: its name with environment variables expanded, in the program's folder
        /// unless the name is a full path.
        /// </summary>
        internal static string FilePath {
            get {
                // Path.Combine returns the second part unchanged when it is already rooted, so a
                // full path in the name bypasses the startup folder.
                return Path.Combine(Application.StartupPath, ResolvePath(ItemSet.LookupString(1999541474, 5, 6), 62, 0));
            }
        }

        /// <summary>
        /// Supplies the file path that XmlSettingsProviderBase asks its subclasses for.
        /// </summary>
        protected override string GetFilePath() {
            return FilePath;
        }

        public FileSettingsProvider() {
        }

        /// <summary>
        /// Picks the transformation from (selector ^ tag) - 61. FilePath passes 62 and 0, giving 62
        /// - 61 = 1, so environment variables are expanded. Passing 61 with 0 gives 0, which
        /// upper-cases the path. Any other result returns the path unchanged.
        /// </summary>
        internal static string ResolvePath(string path, int selector, short tag) {
            switch ((selector ^ tag) - 61) {
                case 0:
                    return path.ToUpper();
                case 1:
                    return global::System.Environment.ExpandEnvironmentVariables(path);
                default:
                    return path;
            }
        }

        internal static System.Drawing.Color CreateColor(int alpha, int red, int green, int blue, int seed, short tag) {
            return System.Drawing.Color.FromArgb(alpha, red, green, blue);
        }

        internal static void RefreshLayout(System.Windows.Forms.Control control, short tag, char code) {
            control.PerformLayout();
        }

        internal static void SetTabStop(System.Windows.Forms.RadioButton radioButton, bool tabStop, char code, int seed) {
            radioButton.TabStop = tabStop;
        }

        internal static float GetY(ref RectangleF rectangle, char code, int seed) {
            return rectangle.Y;
        }

        internal static void SetBalloonTipText(System.Windows.Forms.NotifyIcon notifyIcon, string text, short tag, short seed) {
            notifyIcon.BalloonTipText = text;
        }

        internal static string FormatMessage(string format, object first, object second, short tag, int seed) {
            return global::System.String.Format(format, first, second);
        }
    }
}

/*
 * Keeps per-instance settings state (an owner given at construction, a change handler and a read
 * result) and offers static helpers, each forwarding to one framework member: setting a property
 * name, closing a stream, reading the current thread or runtime version, drawing a focus
 * rectangle, joining strings or opening a named mutex.
 */
namespace App.Configuration {
    using System;
    using System.Configuration;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    
    public partial class UserSettings {
        
        private LinkResult owner;
        
        /// <summary>
        /// Raised only through HandleChanged, which does nothing while no handler is attached.
        /// </summary>
        private EventHandler changed;
        
        /// <summary>
        /// Created up front so IsEnabled, Label and IsReadOnly can read it without a null check.
        /// </summary>
        private MinSizeButton.ReadResult result = new MinSizeButton.ReadResult();
        
        public UserSettings(LinkResult owner) {
            this.owner = owner;
        }
        
        internal sealed class LoadState {
            internal int Position;
            
            internal int Length;
            
            internal int Offset;
            
            internal bool IsLoaded;
            
            internal long Timestamp;
            
            internal bool IsDirty;
            
            internal Token Source;
            
            internal Cursor Target;
            
            internal Range Primary;
            
            internal Range Secondary;
            
            internal Adler32Checksum Status;
            
            internal LoadState() {
            }
        }
        
        [System.Security.SecuritySafeCritical()]
        internal static void SetPropertyName(System.Configuration.SettingsProperty property, string name, int code, short flag) {
            property.Name = name;
        }
        
        [System.Security.SecuritySafeCritical()]
        internal static void CloseStream(System.IO.Stream stream, int code, char flag) {
            // After Close the stream is disposed, so later reads or writes on it throw.
            stream.Close();
        }
        
        [System.Security.SecuritySafeCritical()]
        internal static System.Threading.Thread GetCurrentThread(char code, short flag) {
            return System.Threading.Thread.CurrentThread;
        }
        
        [System.Security.SecuritySafeCritical()]
        internal static System.Version GetRuntimeVersion(char code, short flag) {
            return System.Environment.Version;
        }
        
        [System.Security.SecuritySafeCritical()]
        internal static void DrawFocus(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds, int code, char flag) {
            System.Windows.Forms.ControlPaint.DrawFocusRectangle(graphics, bounds);
        }
        
        [System.Security.SecuritySafeCritical()]
        internal static string JoinStrings(string separator, string[] values, char code, int flag) {
            // A null separator or null elements are joined as empty strings.
            return string.Join(separator, values);
        }

        [System.Security.SecuritySafeCritical()]
        internal static System.Threading.Mutex OpenMutex(string name, short code, short flag) {
            // Throws if no mutex with this name exists; it never creates one.
            return System.Threading.Mutex.OpenExisting(name);
        }
    }
}

using System;
using System.Configuration;
using System.Data;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace App.Configuration
{
    public class SettingsHolder
    {
        private readonly bool readOnly;
        private WorkQueue.QueueItem entry;

        /// <summary>
        /// The title comes from DescriptionText rather than from the caller; the remaining
        /// arguments pass through unchanged.
        /// </summary>
        public SettingsHolder(LoadOption source, bool readOnly, UpdateInfo info) : this(source, DescriptionText.GetString(1043015737, 4, null), readOnly, info)
        {
        }
        /// <summary>
        /// Defaults to writable settings with no release details, so Info is null for instances
        /// built this way.
        /// </summary>
        public SettingsHolder(LoadOption source, string title) : this(source, title, false, null)
        {
        }
        public SettingsHolder(LoadOption source, string title, bool readOnly, UpdateInfo info)
        {
            this.entry.Sender = source;
            this.entry.Label = title;
            this.entry.Detail = info;
            // Read-only state is fixed at construction; nothing in this class changes it
            // afterwards.
            this.readOnly = readOnly;
        }
        public LoadOption Source
        {
            get
            {
                return this.entry.Sender;
            }
        }

        public string Title
        {
            get
            {
                string title = this.entry.Label;
                ItemLoader.Blob[210] = (byte) (((uint) ItemLoader.Blob[210] ^ (uint) ItemLoader.Blob[237]) & 91u);
                return title;
            }
        }

        public UpdateInfo Info
        {
            get
            {
                byte[] payload = ConfigSource.payload;
                return this.entry.Detail;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return this.readOnly;
            }
        }

        [SecuritySafeCritical]
        static SettingsHolder()
        {
            // Runs once, before the first instance is built or any static helper runs, so
            // Bootstrap is initialized before any member is used.
            Bootstrap.Initialize();
        }

        [SecuritySafeCritical]
        internal static SettingsPropertyCollection GetProperties(SettingsBase settings, char marker, char token)
        {
            return settings.Properties;
        }

        [SecuritySafeCritical]
        internal static System.Type ResolveType(object value, int key, char check)
        {
            // The selector is 0 or 1 only when check XOR key equals 43 or 44. For example, key 0
            // with check '+' (43) gives 0. Any other pair falls back to typeof(Program).
            int selector = (check ^ key) - 43;
            // value.GetType() is only called for selector 0 or 1. A null value throws
            // NullReferenceException there and nowhere else.
            System.Type result = (selector == 0 || selector == 1) ? value.GetType() : typeof(Program);
            Credentials.KeyBytes[397] = (byte) ((Credentials.KeyBytes[397] ^ key) & 53);
            return result;
        }

        [SecuritySafeCritical]
        internal static ICryptoTransform CreateDecryptor(SymmetricAlgorithm algorithm, byte[] key, byte[] iv, char marker, short token)
        {
            return algorithm.CreateDecryptor(key, iv);
        }

        [SecuritySafeCritical]
        internal static IButtonControl GetCancelButton(Form form, char marker, short token)
        {
            return form.CancelButton;
        }

        [SecuritySafeCritical]
        internal static string TrimValue(string value, char[] trimChars, char marker, short token)
        {
            return value.Trim(trimChars);
        }

        [SecuritySafeCritical]
        internal static void BindItemChecked(ListView listView, ItemCheckedEventHandler handler, char marker, int token)
        {
            listView.ItemChecked += handler;
        }

        /// <summary>
        /// Plain holder with no checks: Offset and Length are not validated against Buffer.
        /// </summary>
        internal sealed class DataBlock
        {
            internal int Offset;
            internal int Length;
            internal byte[] Buffer;

            internal DataBlock()
            {
            }
        }
    }
}

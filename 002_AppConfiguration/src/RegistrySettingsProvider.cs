/*
 * Stores application settings as registry values, one per settings property and named after it, by
 * serving as a .NET SettingsProvider. GetPropertyValues and SetPropertyValues both go through
 * GetRegistryKey, which picks HKEY_CURRENT_USER for user-scoped properties and HKEY_LOCAL_MACHINE
 * for the rest. The subkey path is built once by FormatKeyPath and cached in the field k, along
 * with the version-derived key name. A few static wrappers and two small holder classes sit beside
 * the provider.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using Microsoft.Win32;

namespace App.Configuration
{
    internal sealed class RegistrySettingsProvider : SettingsProvider
    {
        /// <summary>
        /// Caches the subkey path in First and the key name in Second; null means not yet computed.
        /// </summary>
        private SymmetricCipher.StringPair k = new SymmetricCipher.StringPair();

        public RegistrySettingsProvider()
        {
        }

        public override string ApplicationName
        {
            get
            {
                // The name always comes from PathRootParser.GetProductName, and the setter
                // discards anything assigned.
                return PathRootParser.GetProductName('ƺ', 'Ɓ');
            }
            set
            {
            }
        }

        public override void Initialize(string ApplicationNameParam, NameValueCollection cfgParam)
        {
            // Passes this.ApplicationName instead of the incoming name, so the base provider takes
            // its name from the getter above.
            base.Initialize(this.ApplicationName, cfgParam);
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection spvc)
        {
            foreach (SettingsPropertyValue value in spvc)
            {
                // Clean values are skipped, so only settings changed since loading reach the
                // registry.
                if (!value.IsDirty)
                {
                    continue;
                }

                object serializedValue = value.SerializedValue;
                // Any exception for one property is swallowed and the loop moves on, so one failed
                // write does not stop the others.
                try
                {
                    using (RegistryKey key = GetRegistryKey(value.Property, true))
                    {
                        if (key != null)
                        {
                            if (serializedValue != null)
                            {
                                key.SetValue(value.Name, serializedValue);
                            }
                            else if (key.GetValue(value.Name) != null)
                            {
                                key.DeleteValue(value.Name, false);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection spc)
        {
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in spc)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(property);
                // Marked clean so a later SetPropertyValues does not write back values that were
                // only read.
                value.IsDirty = false;
                try
                {
                    using (RegistryKey key = GetRegistryKey(property, false))
                    {
                        if (key != null)
                        {
                            value.SerializedValue = key.GetValue(property.Name);
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Each requested property is added even when its key is absent or the read failed,
                // in which case no serialized value is set.
                values.Add(value);
            }
            return values;
        }

        private RegistryKey GetRegistryKey(SettingsProperty property, bool writable)
        {
            RegistryKey root;
            if (IsUserScoped(property))
            {
                root = Registry.CurrentUser;
            }
            else
            {
                root = Registry.LocalMachine;
            }

            string path = ResolveKeyPath(writable);
            if (writable)
            {
                // Writing creates missing subkeys, while reading uses OpenSubKey, which returns
                // null for an absent key; both callers check for null.
                return root.CreateSubKey(path);
            }
            return root.OpenSubKey(path);
        }

        private bool IsUserScoped(SettingsProperty property)
        {
            foreach (DictionaryEntry entry in property.Attributes)
            {
                Attribute attribute = (Attribute)entry.Value;
                // Compares exact types, so only UserScopedSettingAttribute itself marks a property
                // as user-scoped.
                if (attribute.GetType() == typeof(UserScopedSettingAttribute))
                {
                    return true;
                }
            }
            return false;
        }

        protected string ResolveKeyPath(bool writable)
        {
            // The path is computed on first use and reused afterwards.
            if (k.First == null)
            {
                k.First = FormatKeyPath();
            }
            return k.First;
        }

        protected string FormatKeyPath()
        {
            // Fills a decrypted format string with the company name, product name and key name.
            return string.Format(RegistryInstallInfo.DecryptString('\u0082', 1640683563, null, 4), Archive.GetCompanyName(699, 654), PathRootParser.GetProductName('ο', '΄'), GetKeyName());
        }

        protected string GetKeyName()
        {
            if (k.Second == null)
            {
                // Converts the int returned for this assembly's version to a decimal string,
                // computed once.
                int version = AssemblyLocation.Ⴀ(GetType().Assembly.GetName().Version, '˽', 'ʺ');
                k.Second = version.ToString();
            }
            return k.Second;
        }

        /// <summary>
        /// Thin static wrappers around a single framework call each.
        /// </summary>
        internal static bool StringsEqual(string first, string second, int unused1, short unused2)
        {
            return first == second;
        }

        internal static DateTime ToDateTime(long fileTime, char unused1, int unused2)
        {
            return DateTime.FromFileTime(fileTime);
        }

        internal static Type GetExceptionType(Exception exception, char unused1, int unused2)
        {
            return exception.GetType();
        }

        internal static byte[] ToByteArray(MemoryStream stream, int unused1, char unused2)
        {
            return stream.ToArray();
        }

        internal sealed class EventHolder
        {
            internal EventHandler Changed;

            internal EventHolder()
            {
            }
        }

        internal sealed class KeyState
        {
            internal int Position;
            internal int Length;

            internal KeyState()
            {
            }
        }
    }
}

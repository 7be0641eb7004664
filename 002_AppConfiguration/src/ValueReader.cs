/*
 * Builds a SettingsHolder from update information. It loads UpdateInfo from a source, may reload
 * it from a named component's location, then compares the result with the current and installed
 * versions. Any failure becomes a Secondary result that carries a message. The other members each
 * forward to a single framework member and ignore their trailing arguments.
 */
using System;
using System.Windows.Forms;
using System.Configuration;

namespace App.Configuration
{
	internal sealed class ValueReader
	{
		/// <summary>
		/// Returns Secondary with a message when the component is missing or anything throws.
		/// Otherwise it returns Primary when the update is newer than currentVersion and None when
		/// it is not, together with the IsAtLeast result for installedVersion.
		/// </summary>
		public SettingsHolder CreateResult(string source, string name, System.Version currentVersion, System.Version installedVersion, string componentName)
		{
			try
			{
				UpdateInfo updateInfo = UpdateInfo.Load(source, name, installedVersion);
				// A blank componentName skips the component lookup entirely.
				if (!SystemHelpers.IsBlank(componentName, 'Ƚ', 614))
				{
					Credentials component = (Credentials)updateInfo.FindComponent(componentName);
					if (component == null)
					{
						return new SettingsHolder(LoadOption.Secondary, LocalizedResources.FormatString(ResourceStrings2.ResourceText07(), componentName, 745, 666));
					}
					// Reloading happens only when the component's value differs from source, which
					// avoids loading the same source twice.
					if (ColorFactory.AreDifferent(source, component.GetUserName(), 'ϴ', 'Ϻ'))
					{
						updateInfo = UpdateInfo.Load(component.GetUserName(), name, installedVersion);
					}
				}
				bool isNewer = updateInfo.IsNewerThan(currentVersion);
				bool isAtLeast = updateInfo.IsAtLeast(installedVersion);
				return new SettingsHolder(isNewer ? LoadOption.Primary : LoadOption.None, isAtLeast, updateInfo);
			}
			catch (Exception ex)
			{
				return new SettingsHolder(LoadOption.Secondary, ex.Message);
			}
		}

		[System.Security.SecuritySafeCritical]
		internal static char GetCharAt(string text, int index, short unusedShort, char unusedChar)
		{
			// An index outside 0 to Length - 1 throws IndexOutOfRangeException.
			return text[index];
		}

		[System.Security.SecuritySafeCritical]
		internal static string GetSettingName(System.Configuration.SettingsProperty property, int unusedInt1, int unusedInt2)
		{
			return property.Name;
		}

		[System.Security.SecuritySafeCritical]
		internal static System.Globalization.CultureInfo GetCurrentCulture(System.Threading.Thread thread, short unusedShort, int unusedInt)
		{
			return thread.CurrentCulture;
		}

		[System.Security.SecuritySafeCritical]
		internal static int GetDay(ref System.DateTime date, short unusedShort, int unusedInt)
		{
			// Passing by ref avoids copying the struct; the result is in the range 1 to 31.
			return date.Day;
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetRowStyle(System.Windows.Forms.TableLayoutRowStyleCollection rowStyles, int index, System.Windows.Forms.RowStyle rowStyle, int unusedInt, short unusedShort)
		{
			// Replaces an existing entry, so index must be below the collection's Count.
			rowStyles[index] = rowStyle;
		}

		[System.Security.SecuritySafeCritical]
		internal static int GetPaddingBottom(ref System.Windows.Forms.Padding padding, char unusedChar, int unusedInt)
		{
			return padding.Bottom;
		}
	}
}

using System.Text;

namespace App.Configuration
{
	/// <summary>
	/// An entry of the command table: a component with a title, a description and a key, whose
	/// installed version, folder and versions can be read.
	/// </summary>
	internal abstract class XmlNodeBase
	{
		internal abstract string GetTitle();

		internal abstract string GetDescription();

		internal abstract string GetKey();

		protected abstract string GetValueText();

		/// <summary>
		/// The value text of the entry; a wrapper forwards this call, as it cannot reach the
		/// protected GetValueText of the entry it wraps.
		/// </summary>
		internal virtual string ToXmlString()
		{
			return GetValueText();
		}

		internal abstract bool IsEnabled();

		internal abstract bool IsVisible();

		/// <summary>
		/// Whether the component is installed (it has a version).
		/// </summary>
		internal abstract bool IsReadOnly();

		internal abstract System.Version GetVersion();

		/// <summary>
		/// The folder of the installed component.
		/// </summary>
		internal abstract string GetSource();

		/// <summary>
		/// The version in use.
		/// </summary>
		internal abstract ComponentVersion GetParent();

		internal abstract void SetParent(ComponentVersion version);

		/// <summary>
		/// The versions present, in ascending order.
		/// </summary>
		internal abstract ComponentVersion[] GetChildren();

		/// <summary>
		/// The name of the mutex the running program holds.
		/// </summary>
		internal abstract string GetPath();

		internal abstract bool IsCompatibleWith(XmlNodeBase other);

		[System.Security.SecuritySafeCritical]
		internal static void FillCharacters(StringBuilder builder, int index, char value, int unused1, char unused2)
		{
			builder[index] = value;
		}

		internal struct Marker
		{
			internal int Position;

			internal bool IsActive;
		}
	}
}

using System;
using System.Collections;
using System.Windows.Forms;

namespace App.Configuration
{
	/// <summary>
	/// A version of a component and the name of the folder holding it. Ordered by version; equal
	/// when version and name both match.
	/// </summary>
	internal sealed class ComponentVersion : IComparable
	{
		/// <summary>
		/// Must not be null, because CompareTo and GetHashCode read it without a check.
		/// </summary>
		private readonly System.Version version;

		private readonly string name;

		internal ComponentVersion(System.Version version, string name)
		{
			this.version = version;
			this.name = name;
		}

		internal System.Version Version()
		{
			return version;
		}

		internal string Name()
		{
			return name;
		}

		/// <summary>
		/// Ordering ignores the name, so two entries with one version compare as 0 yet are not
		/// Equal. A SortedList keyed on them rejects the second.
		/// </summary>
		public int CompareTo(object obj)
		{
			// Casts directly, so another type throws InvalidCastException.
			return version.CompareTo(((ComponentVersion)obj).version);
		}

		public override bool Equals(object obj)
		{
			ComponentVersion other = obj as ComponentVersion;
			return other != null && version == other.version && name == other.name;
		}

		public override int GetHashCode()
		{
			return version.GetHashCode();
		}

		[System.Security.SecuritySafeCritical]
		internal static IDictionaryEnumerator GetSortedListEnumerator(SortedList list, int unused1, int unused2)
		{
			return list.GetEnumerator();
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetViewMode(ListView listView, View view, int unused1, int unused2)
		{
			listView.View = view;
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetControlName(Control control, string name, int unused1, char unused2)
		{
			control.Name = name;
		}
	}
}

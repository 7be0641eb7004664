using System;
using System.Collections;

namespace App.Configuration
{
	/// <summary>
	/// An entry that only carries texts: a title, a description, a key, a value and the name of its
	/// program's mutex. It has no installed version.
	/// </summary>
	internal sealed class ValueInfo : XmlNodeBase
	{
		private readonly string title;
		private readonly string description;
		private readonly string key;
		private readonly string value;
		private readonly string path;

		internal ValueInfo(string title, string description, string key, string value, string path)
		{
			this.title = title;
			this.description = description;
			this.key = key;
			this.value = value;
			this.path = path;
		}

		internal override string GetTitle()
		{
			return title;
		}

		internal override string GetDescription()
		{
			return description;
		}

		internal override string GetKey()
		{
			return key;
		}

		protected override string GetValueText()
		{
			return value;
		}

		internal override bool IsEnabled()
		{
			return true;
		}

		internal override bool IsVisible()
		{
			return true;
		}

		internal override bool IsReadOnly()
		{
			// False, matching GetVersion's null: by XmlNodeBase's rule this entry counts as not
			// installed.
			return false;
		}

		internal override Version GetVersion()
		{
			return null;
		}

		internal override string GetSource()
		{
			return null;
		}

		internal override ComponentVersion GetParent()
		{
			// A new ComponentVersion on every call, holding a null version and an empty name.
			return new ComponentVersion(GetVersion(), string.Empty);
		}

		internal override void SetParent(ComponentVersion version)
		{
			// Always throws: GetChildren is empty, so there is no version to switch to.
			throw new NotSupportedException();
		}

		internal override ComponentVersion[] GetChildren()
		{
			// Empty rather than null, so callers can loop over it without a null check.
			return new ComponentVersion[0];
		}

		internal override string GetPath()
		{
			return path;
		}

		internal override bool IsCompatibleWith(XmlNodeBase other)
		{
			// Always false, even when other is this same entry.
			return false;
		}

		[System.Security.SecuritySafeCritical]
		internal static Array ToTypedArray(ArrayList list, Type type, char unused1, int unused2)
		{
			// Throws InvalidCastException when an element cannot be stored in an array of that
			// type.
			return list.ToArray(type);
		}
	}
}

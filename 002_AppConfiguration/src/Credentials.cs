using System;

namespace App.Configuration
{
	/// <summary>
	/// One component entry of an update document: the address of its own document, its name and
	/// a third text, as UpdateInfo reads them.
	/// </summary>
	internal sealed class Credentials
	{
		internal static byte[] KeyBytes = new byte[398];

		private readonly string userName;
		private readonly string password;
		private readonly string domain;
		private readonly bool isDefault;

		internal Credentials(string userName, string password, string domain, bool isDefault)
		{
			this.userName = userName;
			this.password = password;
			this.domain = domain;
			this.isDefault = isDefault;
		}

		internal string GetUserName()
		{
			return this.userName;
		}

		internal string GetPassword()
		{
			return this.password;
		}
	}
}

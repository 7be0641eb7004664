using System;
using System.Collections.Generic;
using System.Xml;

namespace App.Configuration
{
	public class ResultStream
	{
		/// <summary>
		/// The fields an UpdateInfo keeps for the document it was read from.
		/// </summary>
		internal sealed class UpdateRecord
		{
			internal string SourceUrl;
			internal string ProductName;
			internal string ProductTitle;
			internal string DownloadUrl;
			internal string Publisher;
			internal string Changes;
			internal string RedirectUrl;
			internal List<Credentials> Components;
			internal XmlDocument Document;
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using App.Configuration;
using Xunit;

// Update check (job 4) against documents served on 127.0.0.1. Element names are the hidden-string
// stand-ins; the program appends its (hidden) version query to each address, so documents are
// served by path prefix.
public class UpdateCheckTests : IDisposable
{
	private readonly HttpListener listener = new HttpListener();
	private readonly Dictionary<string, byte[]> documents = new Dictionary<string, byte[]>();
	private readonly string root;

	public UpdateCheckTests()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(root);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Dispose() => listener.Close();

	private void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); } catch { return; }
			string name = documents.Keys.FirstOrDefault(k => context.Request.Url.AbsolutePath.StartsWith("/" + k));
			if (name == null)
				context.Response.StatusCode = 404;
			else
				context.Response.OutputStream.Write(documents[name], 0, documents[name].Length);
			context.Response.Close();
		}
	}

	private static string Doc(string latest, string extra = "") =>
		"<s0><s1999542005>Product</s1999542005><s749893479>" + latest + "</s749893479><s1043016482>Title</s1043016482>" +
		"<s940090263>2.0</s940090263><s1621843960>Publisher</s1621843960><s644006455>Changes</s644006455>" + extra + "</s0>";

	private void Put(string name, string xml) => documents[name] = Encoding.UTF8.GetBytes(xml);

	private SettingsHolder Check(string name, string key = null, string component = null) =>
		new ValueReader().CreateResult(root + name, key, new Version(1, 0), new Version(1, 5), component);

	[Fact]
	public void NewerLatestVersionGivesPrimaryWithProductFields_EqualGivesNone()
	{
		Put("new", Doc("1.2"));
		Put("same", Doc("1.0"));

		SettingsHolder result = Check("new");
		Assert.Equal(LoadOption.Primary, result.Source);
		Assert.True(result.IsReadOnly);
		Assert.Equal(new[] { "Product", "1.2", "Title", "2.0", "Publisher", "Changes" },
			new[] { result.Info.ProductName, result.Info.LatestVersion, result.Info.ProductTitle, result.Info.DownloadUrl, result.Info.Publisher, result.Info.Changes });

		Assert.Equal(LoadOption.None, Check("same").Source);
	}

	[Fact]
	public void EncryptedDocumentLoadsTheSameFields()
	{
		const string key = "0123456789abcdef";
		using (Aes aes = Aes.Create())
		{
			aes.Key = Encoding.UTF8.GetBytes(key);
			byte[] plain = Encoding.UTF8.GetBytes(Doc("1.2"));
			byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
			documents["secret"] = aes.IV.Concat(cipher).ToArray();
		}

		SettingsHolder result = Check("secret", key);
		Assert.Equal(LoadOption.Primary, result.Source);
		Assert.Equal("Product", result.Info.ProductName);
		Assert.Equal("Publisher", result.Info.Publisher);
	}

	[Fact]
	public void RedirectIsFollowedToTheNextDocument()
	{
		Put("first", "<s0><s1999541767>" + root + "second</s1999541767></s0>");
		Put("second", Doc("3.0"));

		SettingsHolder result = Check("first");
		Assert.Equal(LoadOption.Primary, result.Source);
		Assert.Equal("3.0", result.Info.LatestVersion);
	}

	[Fact]
	public void ComponentIsLoadedFromItsOwnDocument_UnknownGivesSecondaryWithMessage()
	{
		Put("main", Doc("1.0", "<s749893462><s749893452>Plugin</s749893452><s644006446>x</s644006446><s1999541791>" + root + "plugin</s1999541791></s749893462>"));
		Put("plugin", Doc("4.0"));

		SettingsHolder known = Check("main", component: "plugin");
		Assert.Equal(LoadOption.Primary, known.Source);
		Assert.Equal("4.0", known.Info.LatestVersion);

		SettingsHolder unknown = Check("main", component: "other");
		Assert.Equal(LoadOption.Secondary, unknown.Source);
		Assert.False(string.IsNullOrEmpty(unknown.Title));
		Assert.Null(unknown.Info);
	}

	[Fact]
	public void MissingDocumentGivesSecondaryWithTheErrorMessage()
	{
		SettingsHolder result = Check("missing");
		Assert.Equal(LoadOption.Secondary, result.Source);
		Assert.Contains("404", result.Title);
	}
}

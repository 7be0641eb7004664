using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Threading;
using App.Configuration;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

// Update run (jobs 5, 6, 7, 12) against files served on 127.0.0.1. Names are the hidden-string
// stand-ins: the date header is "s1999541873", HEAD is "s1640684453", and a downloaded file lands
// only where its name holds "s940089485" (the stand-in of the separator the temp name is cut at).
public class UpdateRunTests : IDisposable
{
	private static readonly DateTime Stamp = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
	private readonly HttpListener listener = new HttpListener();
	private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
	private readonly List<string> requests = new List<string>();
	private readonly List<string> events = new List<string>();
	private readonly string url, root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
	// The state document lives beside the program, in the folder "<program folder>s940089483".
	private readonly string docDir = Path.GetDirectoryName(typeof(FileCopyJob).Assembly.Location) + "s940089483";

	public UpdateRunTests()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
		Directory.CreateDirectory(Path.Combine(root, "cfg", "apps940089483"));
		File.WriteAllText(Path.Combine(root, "cfg", "AutoUpdaterConfig.xml"), "<Config><Application>app</Application></Config>");
		Directory.CreateDirectory(docDir);
	}

	public void Dispose()
	{
		listener.Close();
		Directory.Delete(root, true);
		Directory.Delete(docDir, true);
	}

	private void Serve()
	{
		while (true)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); } catch { return; }
			string ims = c.Request.Headers["If-Modified-Since"];
			lock (requests) requests.Add(c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + (ims != null ? " ims" : ""));
			if (!files.TryGetValue(c.Request.Url.AbsolutePath, out byte[] body))
				c.Response.StatusCode = 404;
			else if (ims != null)
				c.Response.StatusCode = 304;
			else
			{
				c.Response.AddHeader("s1999541873", Stamp.ToString("R"));
				if (c.Request.HttpMethod != "s1640684453")
					c.Response.OutputStream.Write(body, 0, body.Length);
			}
			c.Response.Close();
		}
	}

	private static byte[] Zip(params string[] nameAndText)
	{
		MemoryStream stream = new MemoryStream();
		using (ZipOutputStream zip = new ZipOutputStream(stream))
			for (int i = 0; i < nameAndText.Length; i += 2)
			{
				zip.PutNextEntry(new ZipEntry(nameAndText[i]));
				byte[] bytes = Encoding.UTF8.GetBytes(nameAndText[i + 1]);
				zip.Write(bytes, 0, bytes.Length);
			}
		return stream.ToArray();
	}

	private FileCopyJob Job()
	{
		FileCopyJob job = new FileCopyJob { DisplayName = "AutoUpdaterConfig.xml", Arguments = Path.Combine(root, "cfg") };
		job.Completed += (s, e) => events.Add("Completed");
		job.StatusChanged += t => events.Add("Status " + t);
		job.DetailChanged += t => events.Add("Detail " + t);
		job.MessageLogged += t => events.Add("Log " + t);
		job.ErrorOccurred += (s, e) => events.Add(e.Message.IsReadOnly + " " + e.Message.Text);
		job.Exited += (s, e) => events.Add("Exited");
		return job;
	}

	private static UpdateInfo Info() => (UpdateInfo)Activator.CreateInstance(typeof(UpdateInfo), true);

	private ViewOptions State() => Document.Load(Path.Combine(docDir, "AppConfigurations1640684169")).GetOptions();

	[Fact]
	public void UpdateExtractsCopiesRemovesListedAndStopsAtTheInstallDirectoryCulture()
	{
		files["/s940089485update.zip"] = Zip("a.txt", "new", "sub/b.txt", "b", "old.txt", "old",
			"s1640684394", "<r><s1043016474 s1640684409='old.txt'/></r>");
		File.WriteAllText(Path.Combine(root, "cfg", "apps940089483", "a.txt"), "current");
		UpdateInfo info = Info();
		info.ProductName = url + "s940089485files/";
		info.ProductTitle = url + "s940089485update.zip";

		Job().Run(info, false);

		string temp = Path.Combine(root, "s644006488s1043015738s940089486");
		Assert.Equal("new", File.ReadAllText(Path.Combine(temp, "a.txt")));
		Assert.True(File.Exists(Path.Combine(temp, "sub", "b.txt")));
		Assert.False(File.Exists(Path.Combine(temp, "old.txt")) || File.Exists(Path.Combine(temp, "s940089485update.zip")));
		// ApplyInstallDirectory compares folders through new CultureInfo("s749893263"), which Mono refuses.
		Assert.Equal(new[] { "Completed", "Detail s940089485update.zip", "Status s749893406", "Log s940090283" }, events.GetRange(0, 4));
		Assert.StartsWith("ReadOnly Culture name s749893263", events[4]);
		Assert.Equal(new[] { "ReadOnly s749893353", "Exited" }, events.GetRange(5, 2));
		Assert.Contains("<Application>app</Application>", File.ReadAllText(Path.Combine(root, "cfg", "AutoUpdaterConfig.xml")));
		Assert.Equal(temp, State().GetTooltip());
		Assert.Equal(1, State().GetIndex());
	}

	[Fact]
	public void FailingDownloadOnItsThreadReportsTheReasonAndCountsTheFailure()
	{
		File.WriteAllText(Path.Combine(docDir, "AppConfigurations1640684169"), "unreadable");
		UpdateInfo info = Info();
		info.Publisher = url + "s940089485missing.exe";
		ManualResetEvent exited = new ManualResetEvent(false);
		FileCopyJob job = Job();
		job.Exited += (s, e) => exited.Set();

		job.BeginRun(info, true);

		Assert.True(exited.WaitOne(10000));
		Assert.Equal(new[] { "Completed", "Status s644006552", "ReadOnly The remote server returned an error: (404) Not Found.",
			"ReadOnly s749893353", "Exited" }, events);
		Assert.Equal(1, State().GetIndex());
	}

	[Fact]
	public void InstallerIsDownloadedAndStartedWithItsArguments()
	{
		string output = Path.Combine(root, "args.txt");
		AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("setup"), AssemblyBuilderAccess.Save, root);
		TypeBuilder type = assembly.DefineDynamicModule("setup", "setup.exe").DefineType("Setup");
		MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, null, new[] { typeof(string[]) });
		ILGenerator il = main.GetILGenerator();
		il.Emit(OpCodes.Ldstr, output);
		il.Emit(OpCodes.Ldstr, "|");
		il.Emit(OpCodes.Ldarg_0);
		il.Emit(OpCodes.Call, typeof(string).GetMethod("Join", new[] { typeof(string), typeof(string[]) }));
		il.Emit(OpCodes.Call, typeof(File).GetMethod("WriteAllText", new[] { typeof(string), typeof(string) }));
		il.Emit(OpCodes.Ret);
		type.CreateType();
		assembly.SetEntryPoint(main);
		assembly.Save("setup.exe");
		files["/s940089485setup.exe"] = File.ReadAllBytes(Path.Combine(root, "setup.exe"));
		UpdateInfo info = Info();
		info.Publisher = url + "s940089485setup.exe";
		info.Checksum = "/quiet now";

		Job().Run(info, true);

		for (int i = 0; i < 300 && !File.Exists(output); i++)
			Thread.Sleep(100);
		Thread.Sleep(200);
		File.Delete(Path.Combine(Path.GetTempPath(), "s940089485setup.exe"));
		Assert.Equal("/quiet|now", File.ReadAllText(output));
		// The installer path never marks the state Ready, so Execute also reports and counts a failure.
		Assert.Equal(new[] { "Completed", "Status s644006552", "Detail s940089485setup.exe", "Status s749893323",
			"ReadOnly s749893353", "Exited" }, events);
	}

	[Fact]
	public void ExtractionRefusesAnEntryOutsideTheFolder()
	{
		string archive = Path.Combine(root, "evil.zip");
		File.WriteAllBytes(archive, Zip("../evil.txt", "x"));
		MethodInfo extract = typeof(FileCopyJob).GetMethod("ExtractArchive", BindingFlags.Instance | BindingFlags.NonPublic);

		Exception e = Assert.Throws<TargetInvocationException>(() => extract.Invoke(new FileCopyJob(), new object[] { archive, Path.Combine(root, "cfg") }));

		Assert.IsType<IOException>(e.InnerException);
		Assert.False(File.Exists(Path.Combine(root, "evil.txt")));
	}

	[Fact]
	public void MirrorDatesFilesKeepsThemOn304_ListingStopsAtItsHiddenHeader()
	{
		files["/s940089485a.txt"] = Encoding.UTF8.GetBytes("A");
		string target = Path.Combine(root, "s940089485a.txt");

		FileDownloader.DownloadFile(url + "s940089485a.txt", target, null);
		File.WriteAllText(target, "kept");
		FileDownloader.DownloadFile(url + "s940089485a.txt", target, null);

		Assert.Equal("kept", File.ReadAllText(target));
		Assert.Equal(Stamp, FileDownloader.GetLastModified(url + "s940089485a.txt").ToUniversalTime());
		// WebDAV listing: the header text "s940089938" has no ':' and WebHeaderCollection.Add refuses it.
		Assert.Throws<ArgumentException>(() => FileDownloader.ReadFileList(url, false));
		Assert.Equal(new[] { "GET /s940089485a.txt", "GET /s940089485a.txt ims", "s1640684453 /s940089485a.txt" }, requests);
	}

	[Fact]
	public void ConfigRoundTripKeepsForcedMode_ListedNamesAndItemsLoad()
	{
		string cfg = Path.Combine(root, "cfg");
		File.WriteAllText(Path.Combine(cfg, "AutoUpdaterConfig.xml"), "<Config><Application>app</Application><Server>srv</Server><force>TRUE</force></Config>");
		XmlConfigFile config = new XmlConfigFile("AutoUpdaterConfig.xml", Path.Combine(cfg, "apps940089483"));
		config.SettingName = "app2";
		config.SaveConfig();
		config = new XmlConfigFile("AutoUpdaterConfig.xml", cfg);
		Assert.Equal(new[] { "app2", "srv", "On" }, new[] { config.SettingName, config.Description, config.Mode.ToString() });

		File.WriteAllText(Path.Combine(cfg, "s1640684394"), "<r><s1043016474 s1640684409='x.dll'/><s1043016474/>" +
			"<s1640684409 s749893447='2.0' s940089930='u' s644006410='5'/></r>");
		ItemLoader loader = new ItemLoader();
		loader.LoadFromXml(cfg);
		Assert.Equal(new[] { "x.dll" }, loader.Names);
		ServiceConfig item = Assert.Single(loader.Items);
		Assert.Equal(new object[] { "2.0", "u", 5, true }, new object[] { item.Version, item.UpdateUrl, item.ConnectionTimeout, item.RequiresApplicationRestart });
	}
}

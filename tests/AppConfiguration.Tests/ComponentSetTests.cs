using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App.Configuration;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

// Component sets (job 9) on entry 0 of CommandTable, a folder made here: the default value of its
// registry key s1999540727 names main.dll (2.0); folders v1.5, v2.1, v2.0 hold comp.dll with those
// file versions; the descriptor s1043016265 names the folder in use (s1640684121) and the file
// (s1999542135); SetParent writes s1640684123 in s1043016266; AutoUpdaterConfig.xml names the
// update server. Names are hidden-string stand-ins.
public class ComponentSetTests : IDisposable
{
	static readonly string Built = Build();
	readonly string dir = Path.Combine(Path.GetTempPath(), "set" + Guid.NewGuid().ToString("N"), "app");
	readonly HttpListener listener = new HttpListener();
	string latest = "9.0";
	int requests;

	static string Build()
	{
		// One folder, rebuilt on each run, holds the three assemblies the entry folders copy.
		string path = Path.Combine(Path.GetTempPath(), "component-set-versions");
		Directory.CreateDirectory(path);
		foreach (string version in new[] { "1.5", "2.0", "2.1" })
			new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = Path.Combine(path, version + ".dll") },
				"[assembly: System.Reflection.AssemblyFileVersion(\"" + version + "\")]");
		return path;
	}

	public ComponentSetTests()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(root);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();

		foreach (string version in new[] { "1.5", "2.1", "2.0" })
		{
			Directory.CreateDirectory(Path.Combine(dir, "v" + version));
			File.Copy(Path.Combine(Built, version + ".dll"), Path.Combine(dir, "v" + version, "comp.dll"));
		}
		File.Copy(Path.Combine(Built, "2.0.dll"), Path.Combine(dir, "main.dll"));
		File.WriteAllText(Path.Combine(dir, "s1043016265"), "<d><s1640684121>v2.0</s1640684121><s1999542135>comp.dll</s1999542135></d>");
		File.WriteAllText(Path.Combine(dir, "s1043016266"), "<d><s1640684123>v2.0</s1640684123></d>");
		File.WriteAllText(Path.Combine(dir, "AutoUpdaterConfig.xml"), "<Config><Application>app</Application><Server>" + root + "u</Server></Config>");
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey("s1999540727"))
			key.SetValue("", Path.Combine(dir, "main.dll"));
	}

	public void Dispose()
	{
		listener.Close();
		Registry.LocalMachine.DeleteSubKeyTree("s1999540727", false);
		Directory.Delete(Path.GetDirectoryName(dir), true);
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); } catch { return; }
			Interlocked.Increment(ref requests);
			// The download version 9.0 is above the installed one, so the update runs the installer,
			// whose address (anything but the document) answers 404.
			byte[] body = Encoding.UTF8.GetBytes("<s0><s1999542005>P</s1999542005><s749893479>" + latest + "</s749893479>" +
				"<s940090263>9.0</s940090263><s1621843960>" + listener.Prefixes.First() + "setup</s1621843960></s0>");
			if (context.Request.Url.AbsolutePath.StartsWith("/u"))
				context.Response.OutputStream.Write(body, 0, body.Length);
			else
				context.Response.StatusCode = 404;
			context.Response.Close();
		}
	}

	// Resets the set (which queues it) or activates it, and waits until its state is one of these.
	static ItemKind RunUntil(ItemSet set, Action start, params ItemKind[] states)
	{
		var done = new ManualResetEvent(false);
		set.AddChanged((s, e) => { if (states.Contains(set.GetStatus())) done.Set(); });
		start();
		Assert.True(done.WaitOne(30000));
		return set.GetStatus();
	}

	static ItemSet NewSet() => new ItemSet(null, CommandTable.Entries[0], new WorkQueue());

	[Fact]
	public void SetLoadsThroughQueue_RemovedHandlerIsNotCalled_DialogListsVersions_ConfirmedPickIsWrittenBySetParent()
	{
		ItemSet set = NewSet();
		int removedCalls = 0;
		EventHandler removed = (s, e) => removedCalls++;
		set.AddChanged(removed);
		set.RemoveChanged(removed);
		Assert.Equal(ItemKind.Available, RunUntil(set, set.Reset, ItemKind.Available, ItemKind.Ready, ItemKind.Blocked));
		Assert.Equal(0, removedCalls);

		string[][] rows = null;
		bool okAtStart = true;
		ComponentVersion picked = null;
		var thread = new Thread(() =>
		{
			using (var dialog = new ItemDialog())
			{
				dialog.PopulateList(set);
				ListView list = dialog.Controls.OfType<ListView>().Single();
				Button ok = (Button)dialog.AcceptButton;
				var timer = new System.Windows.Forms.Timer { Interval = 200 };
				timer.Tick += (s, e) =>
				{
					timer.Stop();
					rows = list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray()).ToArray();
					okAtStart = ok.Enabled;
					list.Items[1].Selected = true;
					ok.PerformClick();
				};
				timer.Start();
				if (dialog.ShowDialog() == DialogResult.OK)
					picked = dialog.GetSelectedItem;
			}
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		thread.Join();

		// 1.5 is below the installed 2.0 and is left out; only the installed row has the third column.
		Assert.Equal(new[] { "2.0|v2.0", "2.1|v2.1" }, rows.Select(r => r[0] + "|" + r[1]));
		Assert.Equal(new[] { 3, 2 }, rows.Select(r => r.Length));
		Assert.False(okAtStart);
		set.GetRepository().SetParent(picked);
		Assert.Contains("<s1640684123>v2.1</s1640684123>", File.ReadAllText(Path.Combine(dir, "s1043016266")));
	}

	[Fact]
	public void VersionsAreSortedAndFilteredToTheInstalledOneAndNewer()
	{
		XmlNodeBase node = CommandTable.Entries[0];
		Assert.Equal(new[] { "1.5", "2.0", "2.1" }, node.GetChildren().Select(v => v.Version().ToString()));
		Assert.Equal(new ComponentVersion(new Version(2, 0), "v2.0"), node.GetParent());
		Assert.False(new ComponentVersion(new Version(2, 0), "other").Equals(node.GetParent()));

		ItemSet set = NewSet();
		Assert.Equal(new[] { "v2.0", "v2.1" }, set.GetItems().Select(v => v.Name()));
		Assert.True(set.HasSingleItem());
	}

	[Fact]
	public void RunningProgramsMutexIsSeen()
	{
		ItemSet set = NewSet();
		Assert.False(set.TryAcquireLock());
		using (new Mutex(true, CommandTable.Entries[0].GetPath()))
			Assert.True(set.TryAcquireLock());
	}

	[Fact]
	public void ActivateRunsTheUpdateOfAnAvailableSetOnly()
	{
		// The run keeps its state document in "<program folder>s940089483".
		string stateDir = Directory.CreateDirectory(Path.GetDirectoryName(typeof(FileCopyJob).Assembly.Location) + "s940089483").FullName;
		try
		{
			ItemSet set = NewSet();
			RunUntil(set, set.Reset, ItemKind.Available);
			ItemKind end = RunUntil(set, set.Activate, ItemKind.Ready, ItemKind.Blocked);
			Assert.True(end == ItemKind.Ready || end == ItemKind.Blocked);

			set.Activate();
			Assert.Equal(end, set.GetStatus());
		}
		finally
		{
			Directory.Delete(stateDir, true);
		}
	}

	// Without the state folder the run throws when it saves its failure: the set ends Blocked with that message, on
	// the queue's thread, and the process goes on.
	[Fact]
	public void UpdateRunThatThrowsEndsBlockedWithItsMessage()
	{
		ItemSet set = NewSet();
		RunUntil(set, set.Reset, ItemKind.Available);
		var done = new ManualResetEvent(false);
		set.AddChanged((s, e) => { if (set.GetStatus() == ItemKind.Blocked && set.GetName2().Contains("s940089483")) done.Set(); });
		set.Activate();
		Assert.True(done.WaitOne(30000));
	}

	// Entry 1 has no registry key, so no folder: it is not checked, even with a config beside the program.
	[Fact]
	public void EntryWithoutFolderIsBlockedWithoutARequest()
	{
		string besideProgram = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ItemSet).Assembly.CodeBase).LocalPath), "AutoUpdaterConfig.xml");
		File.Copy(Path.Combine(dir, "AutoUpdaterConfig.xml"), besideProgram);
		try
		{
			ItemSet set = new ItemSet(null, CommandTable.Entries[1], new WorkQueue());
			Assert.Equal(ItemKind.Blocked, RunUntil(set, set.Reset, ItemKind.Available, ItemKind.Ready, ItemKind.Blocked));
			Assert.Equal(0, requests);
		}
		finally
		{
			File.Delete(besideProgram);
		}
	}

	[Fact]
	public void LoadEndsReadyWithoutNewerVersion_BlockedWithoutConfigFile()
	{
		latest = "2.0";
		ItemSet set = NewSet();
		Assert.Equal(ItemKind.Ready, RunUntil(set, set.Reset, ItemKind.Available, ItemKind.Ready, ItemKind.Blocked));

		File.Delete(Path.Combine(dir, "AutoUpdaterConfig.xml"));
		Assert.Equal(ItemKind.Blocked, RunUntil(set, set.Reset, ItemKind.Available, ItemKind.Ready, ItemKind.Blocked));
	}
}

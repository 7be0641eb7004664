/*
 * Wraps another XmlNodeBase and forwards title, description, key, XML, state, version, source,
 * path and compatibility queries to it. It answers the version questions itself from files under
 * the wrapped node's source directory. ReadSetting and WriteSetting load a settings XML file there
 * and read or replace one node's text. GetParent and GetChildren use those settings to find a file
 * and read its file version. The static constructor runs Bootstrap.Initialize before the class is
 * first used.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;
using System.Configuration;
using System.Linq;

namespace App.Configuration
{
  sealed class PackageInfoWrapper : XmlNodeBase
  {
    /// <summary>
    /// Holds the wrapped node, set once in the constructor; every forwarding method calls through
    /// em.Context without a null check.
    /// </summary>
    private InteropHelpers.ContextHolder em = new InteropHelpers.ContextHolder();

    static PackageInfoWrapper()
    {
      Bootstrap.Initialize();
    }

    internal PackageInfoWrapper(XmlNodeBase inner)
    {
      PackageInfoWrapper wrapper = this;
      object context = inner;
      // The parameter is already typed XmlNodeBase, so the as-cast stores it unchanged.
      wrapper.em.Context = context as XmlNodeBase;
    }

    internal override string GetTitle()
    {
      return em.Context.GetTitle();
    }

    internal override string GetDescription()
    {
      return em.Context.GetDescription();
    }

    internal override string GetKey()
    {
      return em.Context.GetKey();
    }

    /// <summary>
    /// The wrapper supplies no value text of its own, so this returns null instead of forwarding.
    /// </summary>
    protected override string GetValueText() { return null; }

    internal override string ToXmlString()
    {
      string xml = em.Context.ToXmlString();
      return xml;
    }

    internal override bool IsEnabled()
    {
      bool enabled = em.Context.IsEnabled();
      return (enabled);
    }

    internal override bool IsVisible()
    {
      return em.Context.IsVisible();
    }

    internal override bool IsReadOnly()
    {
      return em.Context.IsReadOnly();
    }

    internal override System.Version GetVersion()
    {
      System.Version version = em.Context.GetVersion();
      return (version);
    }

    internal override string GetSource()
    {
      return em.Context.GetSource();
    }

    /// <summary>
    /// Reads a folder name and a file name from the settings, combines them under GetSource() and
    /// reads that file's version. A missing file or any exception, including one caused by a
    /// missing setting, falls back to version 0.0 with an empty name.
    /// </summary>
    internal override ComponentVersion GetParent()
    {
      try
      {
        string name = ReadSetting(RegistryInstallInfo.DecryptString((char)150, 1640684121, null, 7));
        string fileName = ReadSetting(ItemSet.LookupString(1999542135, 13, 0));
        string path = DomainHelper.CombinePath(DomainHelper.CombinePath(GetSource(), name, 386, 'Ơ'), fileName, 223, 'ý');
        if (MainForm2.PathExists(path, 'W', 45))
        {
          FileVersionInfo versionInfo = Token.GetVersionInfo(path, '\x0001', '?');
          return new ComponentVersion(new System.Version(MainForm.GetFileVersion(versionInfo, 102, 27)), name);
        }
      }
      catch { }
      return new ComponentVersion(new System.Version(0, 0), string.Empty);
    }

    internal override void SetParent(ComponentVersion version)
    {
      // A missing descriptor, a missing node or a failed save leaves the setting unchanged and
      // throws, so the caller does not take the version as switched.
      if (!WriteSetting(RegistryInstallInfo.DecryptString((char)105, 1640684123, null, 5), version.Name()))
      {
        throw new ConfigException(string.Concat("unable to write the version to '", GetSource(), "'"));
      }
    }

    /// <summary>
    /// Returns an empty array unless the wrapped node reports read-only, or if the file-name
    /// setting or the source is null.
    /// </summary>
    internal override ComponentVersion[] GetChildren()
    {
      List<ComponentVersion> versions = new List<ComponentVersion>();
      if (IsReadOnly())
      {
        string fileName = ReadSetting(ItemSet.LookupString(1999542135, 9, 0));
        string source = GetSource();
        if (fileName != null && source != null)
        {
          // Each subdirectory that contains the configured file adds one version, named from that
          // directory's path; directories without the file are skipped.
          string[] directories = LocalSettings.GetSubdirectories(source, 984, 1017);
          for (int index = 0; index < directories.Length; index++)
          {
            string path = DomainHelper.CombinePath(directories[index], fileName, 825, '̛');
            if (MainForm2.PathExists(path, 'ǰ', 394))
            {
              FileVersionInfo versionInfo = Token.GetVersionInfo(path, 'v', 'H');
              versions.Add(new ComponentVersion(new System.Version(MainForm.GetFileVersion(versionInfo, 909, 1008)), XorTransform.ResolvePathValue(directories[index], '͗', 844)));
            }
          }
        }
      }
      // Ordering comes from ComponentVersion's own comparison, so callers get the found versions
      // in that order.
      versions.Sort();
      return versions.ToArray();
    }

    internal override string GetPath()
    {
      return em.Context.GetPath();
    }

    internal override bool IsCompatibleWith(XmlNodeBase other)
    {
      return em.Context.IsCompatibleWith(other);
    }

    /// <summary>
    /// Reloads the settings file from disk on every call, so each read reflects the current file.
    /// The XPath is evaluated against the document element. A missing file, no match, a non-XmlNode
    /// result or any exception gives null.
    /// </summary>
    private string ReadSetting(string xpath)
    {
      try
      {
        string settingsPath = DomainHelper.CombinePath(GetSource(), DescriptionText.Decode(1043016265, 6, null), 767, '˝');
        if (MainForm2.PathExists(settingsPath, 'Ͻ', 903))
        {
          XmlDocument document = new XmlDocument();
          FileDownloader.LoadXmlDocument(document, settingsPath, 620, 'ɉ');
          object node = XPathQuery.SelectSingleNode(ControlHelper2.GetDocumentElement(document, 297, 'İ'), xpath, 648, 730);
          if (node is XmlNode)
            return ((XmlNode)node).InnerText;
        }
      }
      catch { }
      return null;
    }

    /// <summary>
    /// Uses the same lookup as ReadSetting, then replaces the node's text and saves to the same
    /// path. It returns true only once Save finishes; a missing file, no match or any exception
    /// returns false and leaves the file unsaved.
    /// </summary>
    private bool WriteSetting(string xpath, string value)
    {
      try
      {
        string settingsPath = DomainHelper.CombinePath(GetSource(), DescriptionText.Decode(1043016266, 5, value), 85, 'w');
        if (MainForm2.PathExists(settingsPath, '͆', 828))
        {
          XmlDocument document = new XmlDocument();
          FileDownloader.LoadXmlDocument(document, settingsPath, 533, 'Ȱ');
          object node = XPathQuery.SelectSingleNode(ControlHelper2.GetDocumentElement(document, 765, 'ˤ'), xpath, 381, 303);
          if (node is XmlNode)
          {
            ((XmlNode)node).InnerText = value;
            document.Save(settingsPath);
            return (true);
          }
        }
      }
      catch { }
      return (false);
    }

    internal static XmlElement CreateXmlElement(XmlDocument document, string name, short seed, char marker)
    {
      return document.CreateElement(name);
    }

    internal static int MeasureLength(string text, short seed, short marker)
    {
      return text.Length;
    }

    internal static int GetTypeSize(Type type, char marker, short seed)
    {
      return System.Runtime.InteropServices.Marshal.SizeOf(type);
    }

    internal static void InitializeControl(System.Windows.Forms.Control control, string text, short selector, int key)
    {
      // (selector ^ key) - 95 picks the property. For example, selector 95 with key 0 gives 0,
      // which sets Name; selector 96 with key 0 gives 1, which sets Text. Any other result changes
      // nothing.
      int operation = (selector ^ key) - 95;
      if (operation == 0) control.Name = text;
      else if (operation == 1) control.Text = text;
    }

    internal static void InitializeItem(System.Windows.Forms.ToolStripItem item, string text, int selector, char key)
    {
      // Same dispatch with offset 36. For example, selector 37 with key '\0' gives 1, which sets
      // Text; any result other than 0 or 1 leaves the item unchanged.
      int operation = (selector ^ key) - 36;
      if (operation == 0) item.Name = text;
      else if (operation == 1) item.Text = text;
    }
  }
}

/*
 * Stores settings as a flat XML file whose path the subclass supplies through GetFilePath. Saving
 * builds a Settings root with one child element per non-null value, named after the property and
 * holding its ToString text, then replaces the file. Loading reads that file if it exists and sets
 * each requested property's serialized text from the element of the same name.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using System.Text;

namespace App.Configuration {
  internal abstract class XmlSettingsProviderBase: SettingsProvider {

    /// <summary>
    /// Called by Initialize, by every save and by every load.
    /// </summary>
    protected abstract string GetFilePath();

    public XmlSettingsProviderBase() {
    }

    public override string ApplicationName {
      get { return "Settings"; }
      // Assigned names are discarded, so the application name stays fixed.
      set { }
    }

    public override void Initialize(string name, NameValueCollection values) {
      // The file path, not the passed name, becomes the provider's name.
      base.Initialize(this.GetFilePath(), values);
    }

    public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection col) {

      XmlDocument doc = new XmlDocument();
      XmlElement setting = doc.CreateElement("Settings");
      doc.AppendChild(setting);

      foreach(SettingsPropertyValue item in col) {
        try {
          object x = item.PropertyValue;
          if(x == null) {
            continue;
          }
          // A property name that is not a valid XML element name throws here, and the catch leaves
          // that property out of the file.
          XmlElement e = doc.CreateElement(item.Name);
          setting.AppendChild(e);
          e.InnerText = item.PropertyValue.ToString();
        }
        catch(Exception) {
        }
      }
      string filename = this.GetFilePath();
      // Creates the missing folders first, since FileMode.Create fails when the directory does not
      // exist.
      Directory.CreateDirectory(Path.GetDirectoryName(filename));
      // The document is written to memory first, so the existing file is truncated only after
      // serialization finishes.
      using(MemoryStream memoryStream = new MemoryStream()) {
        using(XmlTextWriter writer = new XmlTextWriter(memoryStream, Encoding.Unicode)) {
          writer.Formatting = Formatting.Indented;
          doc.WriteTo(writer);
          writer.Flush();
          using(FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write)) {
            memoryStream.WriteTo(stream);
          }
        }
      }
    }

    public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection col) {
      SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      string filename = GetFilePath();
      if(File.Exists(filename)) {
        // With no file, DocumentElement is null, and every property is returned with no serialized
        // value.
        doc.Load(filename);
      }
      XmlNode settings = doc.DocumentElement;
      foreach(SettingsProperty item in col) {
        SettingsPropertyValue value = new SettingsPropertyValue(item);
        // Freshly loaded values are marked as unchanged.
        value.IsDirty = false;
        try {
          if(settings is XmlElement) {
            // A missing element yields null and fails the check below, so that property's
            // serialized value stays unset.
            XmlNode node = (settings as XmlElement)[item.Name];
            if(node is XmlElement) {
              value.SerializedValue = (node as XmlElement).InnerText;
            }
          }
        }
        catch(Exception) {
        }
        values.Add(value);
      }
      return values;
    }

    [SecuritySafeCritical]
    internal static Color GetDefaultColor(int selector, int key) {
      // The selector is XOR-ed with the key and offset by 73: 0 gives Color.Transparent (the
      // buttons and labels), 1 gives SystemColors.Window (MainForm's page), anything else
      // Color.Empty.
      switch((selector ^ key) - 73) {
        case 0:
          return Color.Transparent;
        case 1:
          return SystemColors.Window;
        default:
          return Color.Empty;
      }
    }
  }
}

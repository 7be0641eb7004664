/*
 * Provides a base user control that keeps two localizable strings, LocalizedText and Caption, in
 * one pair object that starts out empty, plus virtual state hooks with fixed defaults. The static
 * constructor runs Bootstrap.Initialize once per type, before any instance or static member is
 * used. The internal static helpers each pass through to a single framework member and return its
 * result directly; their trailing marker and check arguments do not affect that result.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace App.Configuration
{
    /// <summary>
    /// Keeps this base control out of the designer Toolbox, so only derived controls are placed on
    /// forms.
    /// </summary>
    [ToolboxItem(false)]
    public class LocalizedUserControl
        : System.Windows.Forms.UserControl
    {
        // *********************************************************************
        // Used internally

        private object tag;
        /// <summary>
        /// First backs LocalizedText and Second backs Caption.
        /// </summary>
        private SymmetricCipher.StringPair texts;


        // *********************************************************************

        public LocalizedUserControl()
        {
            // Both strings start empty, so each getter returns "" until a value is assigned.
            texts = new SymmetricCipher.StringPair();
            texts.First = string.Empty;
            texts.Second = string.Empty;
        }


        // *********************************************************************

        static LocalizedUserControl()
        {
            Bootstrap.Initialize();
        }


        // *********************************************************************

        [Localizable(true)]
        public virtual System.String LocalizedText
        {
            // Localizable(true) tells the designer to serialize this value into per-culture
            // resources.
            get
            {
                return texts.First;
            }
            set
            {
                texts.First = value;
            }
        }


        [Localizable(true)]
        public virtual System.String Caption
        {
            get
            {
                return texts.Second;
            }
            set
            {
                texts.Second = value;
            }
        }


        /// <summary>
        /// The default does nothing; derived controls override it to change their state.
        /// </summary>
        public virtual void SetEnabledState(bool enabled)
        {
        }


        public virtual bool IsActiveState()
        {
            bool result = true;
            return result;
        }


        public virtual bool IsVisibleState()
        {
            return true;
        }


        /// <summary>
        /// Stores the value in the private tag field, separate from Control.Tag, which
        /// GetControlTag reads.
        /// </summary>
        public void SetTag(object value)
        {
            tag = value;
        }


        // *********************************************************************

        internal static XmlNode AppendXmlChild(XmlNode parent, XmlNode child, char marker, short check)
        {
            return parent.AppendChild(child);
        }


        internal static object CloneArray(Array source, int marker, char check)
        {
            // Array.Clone makes a shallow copy, so reference-type elements are shared with the
            // source.
            return source.Clone();
        }


        internal static IDictionaryEnumerator GetHashtableEnumerator(Hashtable table, char marker, char check)
        {
            return table.GetEnumerator();
        }


        internal static SettingsProperty FindSettingsProperty(SettingsPropertyCollection properties, string name, int marker, char check)
        {
            return properties[name];
        }


        internal static void SetTabIndex(Control control, int tabIndex, int marker, char check)
        {
            control.TabIndex = tabIndex;
        }


        internal static int GetMouseX(MouseEventArgs e, int marker, short check)
        {
            return e.X;
        }


        internal static XmlNodeList GetChildNodes(XmlNode node, int marker, char check)
        {
            return node.ChildNodes;
        }


        internal static object GetControlTag(Control control, short marker, short check)
        {
            return control.Tag;
        }


        internal static void AddSelectionChangedHandler(ListView listView, EventHandler handler, int marker, char check)
        {
            // Adds the handler without removing earlier ones, so repeated calls make it run more
            // than once.
            listView.SelectedIndexChanged += handler;
        }


        internal static AssemblyName LoadAssemblyName(string path, short marker, short check)
        {
            // Reads the assembly identity from the file without loading it.
            return AssemblyName.GetAssemblyName(path);
        }
    }
}

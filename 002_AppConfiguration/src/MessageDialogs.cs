using System;
using System.Windows.Forms;
using System.Xml;
using System.Windows.Forms.VisualStyles;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Security;



namespace App.Configuration
{
    /// <summary>
    /// Static class containing message box and event helpers.
    /// </summary>
    public static class MessageDialogs
    {
        /// <summary>
        /// Displays a message.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text) =>
            LinkMessageBox.ShowWithOwner(owner, text);

        /// <summary>
        /// Displays a message with the specified caption.
        /// </summary>
        public static DialogResult ShowWithCaption(IWin32Window owner, string text, string caption) =>
            LinkMessageBox.ShowWithCaption(owner, text, caption);

        /// <summary>
        /// Displays a message box with specified text, caption, and buttons.
        /// </summary>
        public static DialogResult ShowWithButtons(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) =>
            LinkMessageBox.ShowWithButtons(owner, text, caption, buttons);

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, and icon.
        /// </summary>
        public static DialogResult ShowWithIcon(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            LinkMessageBox.Show(owner, text, caption, buttons, icon);

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, and icon, and default button.
        /// </summary>
        public static DialogResult ShowWithDefaultButton(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) =>
            LinkMessageBox.Show(owner, text, caption, buttons, icon, defaultButton);

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, and icon, without an owner window.
        /// </summary>
        public static DialogResult ShowWithoutOwner(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            => LinkMessageBox.Show(text, caption, buttons, icon);



        /// <summary>
        /// Invokes the handler directly on the calling thread; a null target throws
        /// NullReferenceException rather than being skipped. The key and selector arguments are not
        /// used.
        /// </summary>
        internal static void RaiseEventSafely(EventHandler target, object sender,
            EventArgs eventArgs, int key, char selector)
        {
            target(sender, eventArgs);
        }

        /// <summary>
        /// Returns the Tag as stored, so the caller must cast it; key and selector are ignored.
        /// </summary>
        internal static object GetControlTag(Control control, short key, int selector)
            => control.Tag;

        /// <summary>
        /// Same direct invocation as RaiseEventSafely: no null check, and any exception from a
        /// handler reaches the caller.
        /// </summary>
        internal static void RaiseLinkClicked(LinkLabelLinkClickedEventHandler target, object sender,
            LinkLabelLinkClickedEventArgs eventArgs, char key, char selector)
        {
            target(sender, eventArgs);
        }

        /// <summary>
        /// Attributes is null for node kinds that cannot carry attributes, so callers must allow
        /// for null.
        /// </summary>
        internal static XmlAttributeCollection GetXmlAttributes(XmlNode node, char key, int selector)
            => node.Attributes;

        /// <summary>
        /// CheckedItems is already this type, so the cast always succeeds for a non-null list view.
        /// </summary>
        internal static ListView.CheckedListViewItemCollection GetCheckedItems(ListView listView, short key, int selector)
            => listView.CheckedItems as ListView.CheckedListViewItemCollection;

        /// <summary>
        /// Plain field holder with no logic; whoever creates an instance fills the fields, and all
        /// of them start as null or false.
        /// </summary>
        internal sealed class HandlerState
        {
            internal EventHandler PrimaryHandler;
            internal EventHandler SecondaryHandler;
            internal ItemKind Context;
            internal WorkQueue Payload;
            internal string Text;
            internal ComponentVersion[] Items;
            internal bool IsBound;

            internal HandlerState()
            {
            }
        }
    }   
}

/*
 * Carries a setting's name and value in event arguments built from an ItemSet, and defines a main
 * window that shows a SettingsForm above a bottom panel holding one button that closes the window.
 * Both classes also hold static one-line wrappers that forward to framework members such as
 * Application.Exit, Encoding.GetEncoding and control sizes. The event arguments copy their strings
 * from the source's repository when they are constructed.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace App.Configuration
{
    internal sealed class SettingChangedEventArgs : EventArgs
    {
        private string name;
        private string value;
        private ItemSet itemSet;

        public string GetName()
        {
            return this.name;
        }

        public void SetName(string name)
        {
            this.name = name;
        }

        public string GetValue()
        {
            return value;
        }

        public void SetValue(string value)
        {
            this.value = value;
        }

        internal sealed class ChangeRecord
        {
            internal string Key;
            internal string Value;
            internal DateTime Timestamp;

            internal ChangeRecord()
            {
            }
        }

        /// <summary>
        /// The name comes from the repository key and the value from its XML string, both read once
        /// here, so the event carries the state at creation time. A null source, or a null
        /// repository, throws NullReferenceException.
        /// </summary>
        internal SettingChangedEventArgs(ItemSet source)
        {
            itemSet = source;
            SetName(source.GetRepository().GetKey());
            SetValue(source.GetRepository().ToXmlString());
        }

        internal static object DeserializeValue(SettingsPropertyValue property, char key, short seed)
        {
            return property.SerializedValue;
        }

        internal static Encoding ResolveEncoding(int codePage, short seed, int key)
        {
            return Encoding.GetEncoding(codePage);
        }

        internal static void ExitApplication(short seed, char key)
        {
            Application.Exit();
        }

        internal static Graphics GetGraphics(PaintEventArgs e, int key, short seed)
        {
            return e.Graphics;
        }

        /// <summary>
        /// The size is picked from (selector ^ key) - 46. A result of 0 returns ClientSize, 1
        /// returns Size, and anything else returns an empty Size. For example, selector 47 with key
        /// 1 gives 46 - 46 = 0, so ClientSize is returned.
        /// </summary>
        internal static Size GetControlSize(Control control, short selector, char key)
        {
            switch ((selector ^ key) - 46)
            {
            case 0:
                return control.ClientSize;
            case 1:
                return control.Size;
            default:
                return default(Size);
            }
        }

        /// <summary>
        /// The name is picked from (key ^ selector) - 26. A result of 0 returns FullName, 1 returns
        /// Name, and any other value returns null, which callers must allow for. For example, key 0
        /// with selector 27 gives 1, so Name is returned.
        /// </summary>
        internal static string GetEntryName(FileSystemInfo entry, int selector, char key)
        {
            switch ((key ^ selector) - 26)
            {
            case 0:
                return entry.FullName;
            case 1:
                return entry.Name;
            default:
                return null;
            }
        }

        internal static Stream GetRequestStream(WebRequest request, short seed, char key)
        {
            return request.GetRequestStream() as Stream;
        }

        internal static void SetCheckBoxes(ListView listView, bool value, char key, short seed)
        {
            listView.CheckBoxes = value;
        }
    }
}

namespace App.Configuration
{
    public class MainForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Panel buttonPanel;
        private SettingsForm source;
        private Button actionButton;

        public MainForm()
        {
            // This call must come first, because actionButton is only created inside
            // InitializeComponent.
            this.InitializeComponent();
            // DialogResult alone closes the form only when it is shown modally; as the main
            // window it is closed here.
            actionButton.Click += delegate { Close(); };
        }

        /// <summary>
        /// Disposes the component container only on an explicit Dispose; the finalizer path passes
        /// false and skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two children are sized 470 by 277 and 470 by 40, which together match the 317-pixel
        /// client height set below. The button sits at x 360 with width 96, leaving 14 pixels to
        /// the right edge. It is also the CancelButton, so Escape closes the window.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            source = new SettingsForm();
            buttonPanel = new Panel();
            actionButton = new Button();
            ControlHelper.Ⴄ(buttonPanel, 948, 910);
            UpdateInfo.ႷႤ(this, 591, 601);
            TimestampPacket.SetBackColor(source, XmlSettingsProviderBase.GetDefaultColor(988, 918), 58, 39);
            source.SetTag(null);
            EnvironmentInfo.SetDock(source, DockStyle.Fill, 613, 561);
            ((LocalizedUserControl)source).LocalizedText = DomainHelper.ResolveString(null, 3, 1621843726);
            TrayController.MoveControl(source, new Point(0, 0), '̎', '̀');
            PackageInfoWrapper.InitializeControl(source, ProductDescriptor.DecodeLookupString(null, 1, 749892358), 318, 353);
            ControlHelpers.ApplySize(source, new Size(470, 277), 'ł', 340);
            source.Caption = DescriptionText.Ⴃ(940090505, null, 5);
            LocalizedUserControl.SetTabIndex(source, 0, 102, 'U');
            ControlHelper2.GetChildControls(buttonPanel, 854, 780).Add(actionButton);
            EnvironmentInfo.SetDock(buttonPanel, DockStyle.Bottom, 111, 59);
            TrayController.MoveControl(buttonPanel, new Point(0, 277), 'ĉ', 'ć');
            PackageInfoWrapper.InitializeControl(buttonPanel, RegistryInstallInfo.DecryptString('g', 1640683612, null, 3), 602, 517);
            ControlHelpers.ApplySize(buttonPanel, new Size(470, 40), 'Ϧ', 1008);
            LocalizedUserControl.SetTabIndex(buttonPanel, 1, 653, 'ʾ');
            ForwardingStream.SetAnchor(actionButton, AnchorStyles.Top | AnchorStyles.Right, 775, 788);
            InputDialog.SetButtonResult(actionButton, DialogResult.Cancel, '˧', 759);
            TrayController.MoveControl(actionButton, new Point(360, 8), 'Ĳ', 'ļ');
            PackageInfoWrapper.InitializeControl(actionButton, RegistryInstallInfo.DecryptString('\u001D', 1640683601, null, 2), 184, 231);
            ControlHelpers.ApplySize(actionButton, new Size(96, 24), '9', 47);
            LocalizedUserControl.SetTabIndex(actionButton, 0, 979, 'Ϡ');
            PackageInfoWrapper.InitializeControl(actionButton, DomainHelper.ResolveString(null, 4, 1621843241), 706, 674);
            ControlHelper.Ⴓ(actionButton, true, 'Ŗ', 'ď');
            FeedLoader.SetAcceptButton(this, actionButton, 952, 1002);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = actionButton;
            ClientSize = new Size(470, 317);
            Controls.Add(source);
            Controls.Add(buttonPanel);
            Icon = (Icon)resources.GetObject(ProductDescriptor.DecodeLookupString(null, 2, 749893294));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = RegistryInstallInfo.DecryptString(';', 1640684999, null, 0);
            StartPosition = FormStartPosition.CenterParent;
            Text = RegistryInstallInfo.DecryptString('ï', 1640685009, null, 8);
            buttonPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        internal static Assembly GetTypeAssembly(Type type, char key, char seed)
        {
            return type.Assembly as Assembly;
        }

        internal static void SetCancelButton(Form form, IButtonControl button, int key, int seed)
        {
            form.CancelButton = button;
        }

        internal static void SetArguments(ProcessStartInfo startInfo, string arguments, int key, int seed)
        {
            startInfo.Arguments = arguments;
        }

        internal static string GetFileVersion(FileVersionInfo info, short seed, short key)
        {
            return info.FileVersion;
        }

        internal static void SetTabStop(PictureBox pictureBox, bool value, short seed, short key)
        {
            pictureBox.TabStop = value;
        }

        internal sealed class ViewState
        {
            internal ArgumentMode[] Entries;
            internal bool IsEnabled;
            internal ArgumentKind Options;
            internal string Title;
            internal string[] Tags;
            internal ArgumentMode Fallback;

            internal ViewState()
            {
            }
        }
    }
}

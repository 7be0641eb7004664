/*
 * A fixed-size modal input dialog with a prompt label, one text box and OK and Cancel buttons;
 * callers set or read the entered text through InputText and check the dialog result. Enter and
 * Escape close it through AcceptButton and CancelButton. The static constructor runs Bootstrap.Ⴃ
 * once before the type is first used, and the static members pass straight through to single
 * framework calls, ignoring their trailing parameters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
    public class InputDialog : Form
    {
        private IContainer components;
        private Label promptLabel;
        private TextBox inputTextBox;
        private Button okButton;
        private Button cancelButton;

        public InputDialog()
        {
            this.InitializeComponent();
        }

        public string InputText
        {
            get
            {
                return ControlHost.GetControlText(this.inputTextBox, 263, 306);
            }
            set
            {
                PackageInfoWrapper.InitializeControl(this.inputTextBox, value, 142, 238);
            }
        }

        /// <summary>
        /// The null check lets disposal run when no components container was assigned.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Geometry fits the 503x73 client area: the text box spans x 88 to 496, and the buttons
        /// sit at y 40 to 63, anchored bottom-right.
        /// </summary>
        private void InitializeComponent()
        {
            this.promptLabel = new Label();
            this.inputTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            UpdateInfo.ႷႤ(this, 211, 197);
            WinFormsHelper.ApplyControlState(this.promptLabel, true, 692, '˓');
            this.promptLabel.Location = new Point(8, 8);
            PackageInfoWrapper.InitializeControl(this.promptLabel, RegistryInstallInfo.DecryptString('L', 1640683607, null, 0), 144, 207);
            this.promptLabel.Size = new Size(70, 13);
            this.promptLabel.TabIndex = 0;
            PackageInfoWrapper.InitializeControl(this.promptLabel, ResourceStrings2.DecodeString(null, 644006882, 4), 756, 660);
            this.inputTextBox.Location = new Point(88, 8);
            PackageInfoWrapper.InitializeControl(this.inputTextBox, ProductDescriptor.DecodeLookupString(null, 2, 749892357), 347, 260);
            this.inputTextBox.Size = new Size(408, 20);
            this.inputTextBox.TabIndex = 1;
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(336, 40);
            PackageInfoWrapper.InitializeControl(this.okButton, RegistryInstallInfo.DecryptString('ô', 1640683613, null, 2), 380, 291);
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            PackageInfoWrapper.InitializeControl(this.okButton, DescriptionText.ႥႠ(1043016289, 6, null), 17, 113);
            ControlHelper.Ⴓ(this.okButton, true, '¬', 'õ');
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(416, 40);
            PackageInfoWrapper.InitializeControl(this.cancelButton, RegistryInstallInfo.DecryptString('@', 1640684395, null, 2), 253, 162);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = ProductDescriptor.DecodeLookupString(null, 1, 749893541);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(503, 73);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.promptLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ProductDescriptor.DecodeLookupString(null, 1, 749893534);
            this.Text = ItemSet.LookupString(1999540671, 2, 2);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [SecuritySafeCritical]
        static InputDialog()
        {
            Bootstrap.Ⴃ();
        }

        /// <summary>
        /// Revision is -1 when the Version was built without that part, for example new Version(1,
        /// 2).
        /// </summary>
        [SecuritySafeCritical]
        internal static int GetVersionComponent(Version version, short unused1, short unused2)
        {
            return version.Revision;
        }

        [SecuritySafeCritical]
        internal static Assembly FindExecutingAssembly(short unused1, char unused2)
        {
            return Assembly.GetExecutingAssembly();
        }

        [SecuritySafeCritical]
        internal static WebRequest CreateWebRequest(string requestUri, short unused1, char unused2)
        {
            return WebRequest.Create(requestUri);
        }

        [SecuritySafeCritical]
        internal static void SetButtonResult(Button button, DialogResult result, char unused1, int unused2)
        {
            button.DialogResult = result;
        }

        [SecuritySafeCritical]
        internal static int GetRectangleTop(ref Rectangle rectangle, char unused1, short unused2)
        {
            return rectangle.Top;
        }

        [SecuritySafeCritical]
        internal static void SetColumnWidth(ColumnHeader column, int width, char unused1, short unused2)
        {
            column.Width = width;
        }

        /// <summary>
        /// With overwrite false, an existing destination makes CopyTo throw IOException.
        /// </summary>
        [SecuritySafeCritical]
        internal static FileInfo CopyFile(FileInfo file, string destinationPath, bool overwrite, char unused1, short unused2)
        {
            return file.CopyTo(destinationPath, overwrite);
        }
    }
}

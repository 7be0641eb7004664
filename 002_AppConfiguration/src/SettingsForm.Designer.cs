using System;
using System.Drawing;
using System.Windows.Forms;

namespace App.Configuration
{
    internal class SettingsForm
        : LocalizedUserControl
    {
        // *********************************************************************
        // Used internally

        private System.ComponentModel.Container components;
        internal System.Windows.Forms.Panel HeaderPanel;
        internal System.Windows.Forms.Panel FooterPanel;
        internal System.Windows.Forms.Label TitleLabel;
        internal System.Windows.Forms.Label DescriptionLabel;


        // *********************************************************************

        public SettingsForm()
        {
            InitializeComponent();
        }


        // *********************************************************************

        static SettingsForm()
        {
            Bootstrap.Initialize();
        }


        // *********************************************************************

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                ForwardingStream.DisposeContainer(this.components, '˩', 718);
            }
            base.Dispose(disposing);
        }


        // *********************************************************************

        private void InitializeComponent()
        {
            // Required for Windows Form Designer support
            TimestampPacket.SetBackColor(this, ListViewEnabler.FromRgb(239, 239, 239, '=', '3'), 893, 864);
            ComponentVersion.SetControlName(this, DescriptionText.GetText(1043016448, 6, null), 548, 'ɟ');
            this.Size = new System.Drawing.Size(288, 230);
        }


        // *********************************************************************

        internal static void SetFullRowSelect(System.Windows.Forms.ListView listView, bool value, char marker, short check)
        {
            listView.FullRowSelect = value;
        }


        internal sealed class AssemblyVersionHolder
        {
            internal System.Version Version;

            internal AssemblyVersionHolder()
            {
            }
        }


        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal struct LayoutPair
        {
            internal ItemConverter First;
            internal ViewOptions Second;
        }
    }
}

namespace App.Configuration
{
	partial class ErrorDialog
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDialog));
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.sendButton = new System.Windows.Forms.Button();
			this.abortButton = new System.Windows.Forms.Button();
			this.ignoreButton = new System.Windows.Forms.Button();
			this.detailsButton = new System.Windows.Forms.Button();
			this.headerPanel = new System.Windows.Forms.Panel();
			this.headerLabel = new System.Windows.Forms.Label();
			this.detailsPanel = new System.Windows.Forms.Panel();
			this.commentTextBox = new System.Windows.Forms.TextBox();
			this.messageTextBox = new System.Windows.Forms.TextBox();
			this.commentLabel = new System.Windows.Forms.Label();
			this.buttonPanel.SuspendLayout();
			this.headerPanel.SuspendLayout();
			this.detailsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// sendButton
			// 
			this.sendButton.Location = new System.Drawing.Point(272, 8);
			this.sendButton.Name = ResourceDecoder.GetString(940089640, null, 6);
			this.sendButton.Size = new System.Drawing.Size(104, 24);
			this.sendButton.TabIndex = 2;
			this.sendButton.Text = ProductDescriptor.DecodeLookupString(null, 5, 749892391);
			this.sendButton.Click += new System.EventHandler(this.SendButton_Click);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.sendButton);
			this.buttonPanel.Controls.Add(this.abortButton);
			this.buttonPanel.Controls.Add(this.ignoreButton);
			this.buttonPanel.Controls.Add(this.detailsButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 286);
			this.buttonPanel.Name = ResourceDecoder.Lookup(1043015725, 5, null);
			this.buttonPanel.Size = new System.Drawing.Size(520, 40);
			this.buttonPanel.TabIndex = 2;
			// 
			// ignoreButton
			// 
			this.ignoreButton.Location = new System.Drawing.Point(152, 8);
			this.ignoreButton.Name = ItemSet.LookupString(1999541716, 8, 8);
			this.ignoreButton.Size = new System.Drawing.Size(104, 24);
			this.ignoreButton.TabIndex = 1;
			this.ignoreButton.Text = DomainHelper.ResolveString(null, 3, 1621842909);
			this.ignoreButton.Click += new System.EventHandler(this.IgnoreButton_Click);
			// 
			// abortButton
			// 
			this.abortButton.Location = new System.Drawing.Point(32, 8);
			this.abortButton.Name = ProductDescriptor.DecodeLookupString(null, 4, 749892365);
			this.abortButton.Size = new System.Drawing.Size(104, 24);
			this.abortButton.TabIndex = 0;
			this.abortButton.Text = ItemSet.LookupString(1999541696, 1, 5);
			this.abortButton.Click += new System.EventHandler(this.AbortButton_Click);
			// 
			// detailsButton
			// 
			this.detailsButton.Location = new System.Drawing.Point(392, 8);
			this.detailsButton.Name = RegistryInstallInfo.DecryptString('¸', 1640683607, null, 8);
			this.detailsButton.Size = new System.Drawing.Size(104, 24);
			this.detailsButton.TabIndex = 3;
			this.detailsButton.Text = ProductDescriptor.DecodeLookupString(null, 2, 749892367);
			this.detailsButton.Click += new System.EventHandler(this.DetailsButton_Click);
			// 
			// headerPanel
			// 
			this.headerPanel.Controls.Add(this.headerLabel);
			this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPanel.Location = new System.Drawing.Point(0, 0);
			this.headerPanel.Name = RegistryInstallInfo.DecryptString('\u0015', 1640683603, null, 0);
			this.headerPanel.Size = new System.Drawing.Size(520, 88);
			this.headerPanel.TabIndex = 0;
			// 
			// headerLabel
			// 
			this.headerLabel.Location = new System.Drawing.Point(20, 8);
			this.headerLabel.Name = ProductDescriptor.DecodeLookupString(null, 7, 749892352);
			this.headerLabel.Size = new System.Drawing.Size(484, 72);
			this.headerLabel.TabIndex = 1;
			this.headerLabel.Text = resources.GetString(ResourceDecoder.Lookup(1043015723, 7, null));
			// 
			// detailsPanel
			// 
			this.detailsPanel.Controls.Add(this.commentTextBox);
			this.detailsPanel.Controls.Add(this.messageTextBox);
			this.detailsPanel.Controls.Add(this.commentLabel);
			this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailsPanel.Location = new System.Drawing.Point(0, 88);
			this.detailsPanel.Name = RegistryInstallInfo.DecryptString('·', 1640683605, null, 2);
			this.detailsPanel.Size = new System.Drawing.Size(520, 198);
			this.detailsPanel.TabIndex = 1;
			// 
			// commentTextBox
			// 
			this.commentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.commentTextBox.Location = new System.Drawing.Point(88, 168);
			this.commentTextBox.Name = ResourceStrings2.DecodeString(null, 644006095, 1);
			this.commentTextBox.Size = new System.Drawing.Size(424, 20);
			this.commentTextBox.TabIndex = 1;
			// 
			// messageTextBox
			// 
			this.messageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.messageTextBox.Location = new System.Drawing.Point(8, 8);
			this.messageTextBox.Multiline = true;
			this.messageTextBox.Name = ResourceDecoder.GetString(940089661, null, 8);
			this.messageTextBox.ReadOnly = true;
			this.messageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.messageTextBox.Size = new System.Drawing.Size(504, 152);
			this.messageTextBox.TabIndex = 0;
			// 
			// commentLabel
			// 
			this.commentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.commentLabel.AutoSize = true;
			this.commentLabel.Location = new System.Drawing.Point(8, 168);
			this.commentLabel.Name = ResourceDecoder.GetString(940089653, null, 4);
			this.commentLabel.Size = new System.Drawing.Size(78, 13);
			this.commentLabel.TabIndex = 2;
			this.commentLabel.Text = ItemSet.LookupString(1999541537, 1, 6);
			// 
			// ErrorDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 326);
			this.ControlBox = false;
			this.Controls.Add(this.detailsPanel);
			this.Controls.Add(this.headerPanel);
			this.Controls.Add(this.buttonPanel);
			this.MinimumSize = new System.Drawing.Size(512, 0);
			this.Name = ItemSet.LookupString(1999541582, 15, 7);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = ItemSet.LookupString(1999541577, 14, 5);
			this.buttonPanel.ResumeLayout(false);
			this.headerPanel.ResumeLayout(false);
			this.detailsPanel.ResumeLayout(false);
			this.detailsPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Button sendButton;
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Button ignoreButton;
		private System.Windows.Forms.Button abortButton;
		private System.Windows.Forms.Button detailsButton;
		private System.Windows.Forms.Panel headerPanel;
		private System.Windows.Forms.Label headerLabel;
		private System.Windows.Forms.Panel detailsPanel;
		private System.Windows.Forms.TextBox commentTextBox;
		private System.Windows.Forms.TextBox messageTextBox;
		private System.Windows.Forms.Label commentLabel;
		#endregion
	}
}

/*
 * Lists the versions held in an ItemSet, marks the one its repository reports as parent, and lets
 * the user pick another. PopulateList fills the list and stores that parent as currentVersion.
 * Each selection change calls UpdateButtons, which reads GetSelectedItem and enables OK only for a
 * different version. The constructor runs InitializeComponent first, so the controls exist before
 * PopulateList uses them.
 */
namespace App.Configuration
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class ItemDialog : Form
	{
		private IContainer components;

		private Label promptLabel;

		private Button okButton;

		private Button cancelButton;

		private Label versionLabel;

		private ListView versionList;

		private ColumnHeader versionColumn;

		private ColumnHeader nameColumn;

		private ColumnHeader statusColumn;

		private ComponentVersion currentVersion;

		public ItemDialog()
		{
			this.InitializeComponent();
		}

		internal void PopulateList(ItemSet items)
		{
			// Stored before the loop because each row and, later, UpdateButtons compare against
			// it.
			this.currentVersion = (ComponentVersion)items.GetRepository().GetParent();
			InteropHelpers.GetListViewItems(this.versionList, 'ϑ', 'ϣ').Clear();
			ComponentVersion[] versions = (ComponentVersion[])items.GetItems();
			for (int i = 0; i < versions.Length; i++)
			{
				ComponentVersion version = versions[i];
				ListViewItem item = new ListViewItem(ResourceStrings2.FormatValue(version.Version(), 574, 'ɻ'));
				FeedLoader.FeedEntry.GetSubItems(item, 735, 705).Add(version.Name());
				if (SystemHelpers.AreEqual(version, this.currentVersion, 508, 'ǲ'))
				{
					FeedLoader.FeedEntry.GetSubItems(item, 519, 537).Add(ResourceStrings2.ResourceText01);
				}
				UpdateInfo.ႷႳ(item, version, 116, 'A');
				this.versionList.Items.Add(item);
			}
			// Runs after all rows are added so the OK state matches the refilled list.
			this.UpdateButtons();
		}

		internal ComponentVersion GetSelectedItem
		{
			get
			{
				if (FeedLoader.FeedEntry.GetSelectedItems(this.versionList, 360, 'Ż').Count <= 0)
				{
					return null;
				}
				return (ComponentVersion)FeedLoader.FeedEntry.GetSelectedItems(this.versionList, 626, 'ɡ')[0].Tag;
			}
		}

		private void UpdateButtons()
		{
			ComponentVersion selected = this.GetSelectedItem;
			// A null selection or the current version both leave OK disabled, so OK cannot re-pick
			// the version already in use.
			this.okButton.Enabled = selected != null && !SystemHelpers.AreEqual(selected, this.currentVersion, 692, 'ʺ');
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			this.UpdateButtons();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ItemDialog));
			this.promptLabel = new Label();
			this.versionLabel = new Label();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.versionList = new ListView();
			this.versionColumn = new ColumnHeader();
			this.nameColumn = new ColumnHeader();
			this.statusColumn = new ColumnHeader();
			UpdateInfo.ႷႤ(this, 910, 920);

			WinFormsHelper.ApplyControlState(this.promptLabel, true, 390, 'ǡ');
			TrayController.MoveControl(this.promptLabel, new Point(8, 8), '\u0012', '\u001C');
			PackageInfoWrapper.InitializeControl(this.promptLabel, DescriptionText.Ⴃ(940089652, null, 1), 868, 827);
			ControlHelpers.ApplySize(this.promptLabel, new Size(297, 13), 'ú', 236);
			LocalizedUserControl.SetTabIndex(this.promptLabel, 0, 594, 'ɡ');
			PackageInfoWrapper.InitializeControl(this.promptLabel, DomainHelper.ResolveString(null, 1, 1621843848), 318, 350);

			WinFormsHelper.ApplyControlState(this.versionLabel, true, 484, 'ƃ');
			TrayController.MoveControl(this.versionLabel, new Point(8, 32), 'ϧ', 'ϩ');
			PackageInfoWrapper.InitializeControl(this.versionLabel, ResourceStrings2.DecodeString(null, 644006425, 2), 849, 782);
			ControlHelpers.ApplySize(this.versionLabel, new Size(50, 13), 'ɀ', 598);
			LocalizedUserControl.SetTabIndex(this.versionLabel, 2, 906, 'ι');
			PackageInfoWrapper.InitializeControl(this.versionLabel, DescriptionText.Ⴃ(940089958, null, 8), 6, 102);

			InputDialog.SetButtonResult(this.okButton, DialogResult.OK, 'ʢ', 690);
			TrayController.MoveControl(this.okButton, new Point(192, 168), 'ǖ', 'ǘ');
			PackageInfoWrapper.InitializeControl(this.okButton, RegistryInstallInfo.DecryptString('t', 1640683602, null, 5), 422, 505);
			ControlHelpers.ApplySize(this.okButton, new Size(75, 23), 'ŧ', 369);
			LocalizedUserControl.SetTabIndex(this.okButton, 4, 52, '\u0007');
			PackageInfoWrapper.InitializeControl(this.okButton, ItemSet.LookupString(1999541884, 14, 0), 109, 13);
			ControlHelper.Ⴓ(this.okButton, true, 'ο', 'Ϧ');

			InputDialog.SetButtonResult(this.cancelButton, DialogResult.Cancel, 'Ə', 415);
			TrayController.MoveControl(this.cancelButton, new Point(272, 168), 'ǽ', 'ǳ');
			PackageInfoWrapper.InitializeControl(this.cancelButton, RegistryInstallInfo.DecryptString('.', 1640684385, null, 8), 305, 366);
			ControlHelpers.ApplySize(this.cancelButton, new Size(75, 23), 'ˮ', 760);
			LocalizedUserControl.SetTabIndex(this.cancelButton, 5, 817, '̂');
			PackageInfoWrapper.InitializeControl(this.cancelButton, DescriptionText.Ⴃ(940090126, null, 1), 485, 389);
			ControlHelper.Ⴓ(this.cancelButton, true, '͠', '̹');

			ForwardingStream.SetAnchor(this.versionList, AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, 443, 424);
			PluginInfo.GetColumns(this.versionList, 'ź', 344).AddRange(new ColumnHeader[]
			{
				this.versionColumn,
				this.nameColumn,
				this.statusColumn
			});
			SettingsForm.SetFullRowSelect(this.versionList, true, 'ά', 983);
			ListViewEnabler.ႠႳ(this.versionList, false, '8', 114);
			TrayController.MoveControl(this.versionList, new Point(8, 48), 'Ġ', 'Į');
			ListViewEnabler.ႠႳ(this.versionList, false, '̿', 884);
			PackageInfoWrapper.InitializeControl(this.versionList, RegistryInstallInfo.DecryptString('è', 1640683612, null, 3), 839, 792);
			ControlHelpers.ApplySize(this.versionList, new Size(344, 112), 'ζ', 928);
			LocalizedUserControl.SetTabIndex(this.versionList, 6, 323, 'Ű');
			ListViewEnabler.ႠႳ(this.versionList, false, 'ƻ', 503);
			ComponentVersion.SetViewMode(this.versionList, View.Details, 64, 45);
			LocalizedUserControl.AddSelectionChangedHandler(this.versionList, new EventHandler(this.OnSelectionChanged), 342, 'č');

			ItemSet.SetColumnText(this.versionColumn, DomainHelper.ResolveString(null, 3, 1621843786), 78, 'k');
			InputDialog.SetColumnWidth(this.versionColumn, 100, 'ʰ', 656);

			this.nameColumn.Text = ResourceStrings2.DecodeString(null, 644006425, 6);
			this.nameColumn.Width = 100;

			this.statusColumn.Text = DescriptionText.Ⴃ(940089974, null, 4);
			this.statusColumn.Width = 80;

			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(359, 198);
			this.Controls.Add(this.versionList);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.versionLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = (Icon)resources.GetObject(ProductDescriptor.DecodeLookupString(null, 7, 749893291));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = DomainHelper.ResolveString(null, 1, 1621843798);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = DomainHelper.ResolveString(null, 6, 1621843807);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Rectangle.Contains excludes the right and bottom edges: for a 10×10 rectangle at the
		/// origin, (9,9) is inside but (10,0) is not. The last two arguments are unused.
		/// </summary>
		internal static bool IsInside(ref Rectangle rectangle, int x, int y, short reserved1, short reserved2)
		{
			return rectangle.Contains(x, y);
		}

		internal sealed class ItemData
		{
			internal string Name;

			internal string Description;

			internal FeedLoader.FeedEntry[] Items;
		}
	}
}

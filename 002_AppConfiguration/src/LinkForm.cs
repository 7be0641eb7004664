/*
 * Builds a modal WinForms dialog and exposes setters that shape it before it is shown: a header
 * with an icon and large text, a subtitle link, an expandable detail area, an optional check box
 * and footer, and up to eleven result buttons driven by a UserSettings array. Parts are hidden by
 * collapsing their TableLayoutPanel row or column to an absolute size of zero, so the autosizing
 * form shrinks around them. The chosen UserSettings ends up in the form's Tag. A button click
 * stores it there, and closing without a choice fills Tag from the cancel button or a new Cancel
 * setting. ApplyPageStyle picks the header icon, an optional gradient band and a sound cue, which
 * OnShown refreshes. OnShown also clears Tag and applies the 1-based Selection, so the setters are
 * meant to run before the form is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace App.Configuration
{
	/// <summary>
	/// Dialog whose outcome is the UserSettings object left in Tag. DialogResult is only set to OK
	/// when a clicked result's owner is not LinkResult.None.
	/// </summary>
	internal sealed class LinkForm : Form
	{
		/// <summary>
		/// Win32 window class style bit. CreateParams adds it when canCancel is false, which
		/// disables the title-bar close button.
		/// </summary>
		private const int CS_NOCLOSE = 0x200;

		/// <summary>
		/// Null means ActiveStyle() falls back to SoundCue.MainCue().
		/// </summary>
		private FixedBlock76 activeStyle;

		/// <summary>
		/// SetResults replaces null with an empty array. Entry i drives button i.
		/// </summary>
		private UserSettings[] results;

		private Color gradientStartColor;

		private ConfigControl page;

		private ButtonIndex selection;

		/// <summary>
		/// Chooses where SetHasErrors places the expanded text. When true it goes in footerLayout
		/// row 3 (tertiary link); when false it goes in header row 2 (linkLabel).
		/// </summary>
		private bool isModified;

		/// <summary>
		/// Expanded state of the detail toggle. SetHasErrors sets it, and OnApplyButtonClick flips
		/// it.
		/// </summary>
		private bool hasErrors;

		/// <summary>
		/// Hosted in cell (0,0) of mainLayout. OnFormClosed removes it from the form's control
		/// tree, so disposing the form does not dispose it.
		/// </summary>
		private Control detailControl;

		internal Panel topPanel;

		internal Panel middlePanel;

		internal Panel bottomPanel;

		internal Label titleLabel;

		internal Label footerLabel;

		internal Label descriptionLabel;

		private Label previewLabel;

		internal StyledLinkLabel helpLink;

		internal TableLayoutPanel mainLayout;

		internal TableLayoutPanel footerLayout;

		internal TableLayoutPanel contentLayout;

		internal Label subtitleLabel;

		internal FlowLayoutPanel buttonFlow;

		private MinSizeButton okButton;

		internal TableLayoutPanel buttonLayout;

		private MinSizeButton fourthButton;

		private MinSizeButton sixthButton;

		private MinSizeButton eighthButton;

		internal TableLayoutPanel listLayout;

		private StyledLinkLabel linkLabel;

		internal FlowLayoutPanel listFlow;

		private ApplyButton applyButton;

		internal CheckBox enabledCheck;

		/// <summary>
		/// Set true by SetResults when a result has owner Cancel or when there is exactly one
		/// result. CreateParams reads it when the window handle is created, so it must be set
		/// before then to take effect.
		/// </summary>
		private bool canCancel;

		/// <summary>
		/// Read by both paint handlers, which draw the gradient only when this is true.
		/// UpdateLinkMargins also reads it and uses a 16-pixel top margin instead of 8.
		/// </summary>
		private bool useGradientHeader;

		private string titleText;

		private string helpText;

		/// <summary>
		/// Multicast handler filled by AddLinkClicked. The primary, secondary and tertiary links
		/// and linkLabel all forward their LinkClicked events to it through OnLinkClicked.
		/// </summary>
		private LinkLabelLinkClickedEventHandler linkClicked;

		private Color gradientEndColor;

		private ConfigControl pageStyle;

		private IContainer components;

		/// <summary>
		/// Header table returned by GetMainLayout, distinct from the mainLayout field. Its rows are
		/// 0 for helpLink, 1 for the primary link, 2 for linkLabel and 3 for mainLayout, which
		/// hosts the detail control.
		/// </summary>
		private TableLayoutPanel layoutPanel;

		/// <summary>
		/// Built lazily by GetButtons in a fixed order from OkButton to the eleventh button.
		/// </summary>
		private MinSizeButton[] buttons;

		private StyledLinkLabel primaryLink;

		private StyledLinkLabel secondaryLink;

		private StyledLinkLabel tertiaryLink;

		private MinSizeButton secondButton;

		private MinSizeButton thirdButton;

		private MinSizeButton fifthButton;

		private MinSizeButton seventhButton;

		private MinSizeButton ninthButton;

		private MinSizeButton tenthButton;

		private MinSizeButton eleventhButton;

		/// <summary>
		/// Handlers are hooked before the controls exist. The designer font is then replaced by the
		/// system message-box font, and helpLink gets 1.5 times its size; a 9 pt message font gives
		/// 13.5 pt.
		/// </summary>
		public LinkForm()
		{
			FormClosed += OnFormClosed;
			FormClosing += OnFormClosing;
			InitializeComponent();
			SuspendLayouts();
			Font = SystemFonts.MessageBoxFont;
			helpLink.Font = new Font(Font.FontFamily, Font.Size * 1.5f, Font.Style, Font.Unit, Font.GdiCharSet, Font.GdiVerticalFont);
			ResumeLayouts();
		}

		/// <summary>
		/// Suspends the same containers in the same order as InitializeComponent. Pair each call
		/// with ResumeLayouts.
		/// </summary>
		public void SuspendLayouts()
		{
			GetMainLayout().SuspendLayout();
			topPanel.SuspendLayout();
			listLayout.SuspendLayout();
			middlePanel.SuspendLayout();
			contentLayout.SuspendLayout();
			bottomPanel.SuspendLayout();
			buttonLayout.SuspendLayout();
			buttonFlow.SuspendLayout();
			listFlow.SuspendLayout();
			footerLayout.SuspendLayout();
			SuspendLayout();
		}

		/// <summary>
		/// Each container resumes with false and then lays out explicitly. This runs one layout
		/// pass per container instead of one per pending change.
		/// </summary>
		public void ResumeLayouts()
		{
			GetMainLayout().ResumeLayout(false);
			GetMainLayout().PerformLayout();
			topPanel.ResumeLayout(false);
			topPanel.PerformLayout();
			listLayout.ResumeLayout(false);
			listLayout.PerformLayout();
			middlePanel.ResumeLayout(false);
			middlePanel.PerformLayout();
			contentLayout.ResumeLayout(false);
			contentLayout.PerformLayout();
			bottomPanel.ResumeLayout(false);
			bottomPanel.PerformLayout();
			buttonLayout.ResumeLayout(false);
			buttonLayout.PerformLayout();
			buttonFlow.ResumeLayout(false);
			buttonFlow.PerformLayout();
			listFlow.ResumeLayout(false);
			listFlow.PerformLayout();
			footerLayout.ResumeLayout(false);
			footerLayout.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// The close-button class style is decided when the handle is created. Changing canCancel
		/// afterwards does not update an existing window.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				if (!canCancel)
				{
					createParams.ClassStyle = createParams.ClassStyle | CS_NOCLOSE;
				}
				return createParams;
			}
		}

		/// <summary>
		/// Caches the array on first call. If it were called before InitializeComponent had created
		/// the buttons, the cached array would hold nulls.
		/// </summary>
		private MinSizeButton[] GetButtons()
		{
			if (buttons == null)
			{
				buttons = new MinSizeButton[11]
				{
					OkButton(),
					GetSecondButton(),
					GetThirdButton(),
					GetFourthButton(),
					GetFifthButton(),
					GetSixthButton(),
					GetSeventhButton(),
					GetEighthButton(),
					GetNinthButton(),
					GetTenthButton(),
					GetEleventhButton()
				};
			}
			return buttons;
		}

		public FixedBlock76 ActiveStyle()
		{
			if (activeStyle == null)
			{
				return SoundCue.MainCue();
			}
			return activeStyle;
		}

		public void SetActiveStyle(FixedBlock76 value)
		{
			activeStyle = value;
		}

		/// <summary>
		/// The text is assigned even when blank. Only the visibility and the height of header row 1
		/// depend on it.
		/// </summary>
		public void SetSubtitle(string value)
		{
			GetPrimaryLink().Text = value;
			if (string.IsNullOrWhiteSpace(value))
			{
				GetPrimaryLink().Visible = false;
				GetMainLayout().RowStyles[1] = new RowStyle(SizeType.Absolute, 0f);
			}
			else
			{
				GetMainLayout().RowStyles[1] = new RowStyle(SizeType.AutoSize);
				GetPrimaryLink().Visible = true;
			}
		}

		/// <summary>
		/// Same pattern as SetSubtitle, applied to helpLink and header row 0.
		/// </summary>
		public void SetDescription(string value)
		{
			helpLink.Text = value;
			if (string.IsNullOrWhiteSpace(value))
			{
				helpLink.Visible = false;
				GetMainLayout().RowStyles[0] = new RowStyle(SizeType.Absolute, 0f);
			}
			else
			{
				GetMainLayout().RowStyles[0] = new RowStyle(SizeType.AutoSize);
				helpLink.Visible = true;
			}
		}

		public void SetText(string value)
		{
			Text = value;
		}

		/// <summary>
		/// Only null collapses the row; an empty string keeps it auto-sized. Column 0 of
		/// contentLayout is also set by SetPreviewImage, so whichever call runs last wins.
		/// </summary>
		public void SetFooter(string value)
		{
			GetSecondaryLink().Text = value;
			if (value == null)
			{
				contentLayout.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, 0f);
				footerLayout.RowStyles[2] = new RowStyle(SizeType.Absolute, 0f);
			}
			else
			{
				contentLayout.ColumnStyles[0] = new ColumnStyle(SizeType.AutoSize);
				footerLayout.RowStyles[2] = new RowStyle(SizeType.AutoSize);
			}
		}

		public UserSettings[] Results()
		{
			return results;
		}

		/// <summary>
		/// Example: three results whose second has owner Cancel. Buttons 0 to 2 become visible,
		/// buttons 3 to 10 are hidden, and the second button becomes CancelButton with canCancel
		/// set. With an empty array, the button column collapses, and footer row 1 collapses as
		/// well only if column 0, the check box and toggle column, is already collapsed.
		/// </summary>
		public void SetResults(UserSettings[] value)
		{
			if (value == null)
			{
				value = new UserSettings[0];
			}
			results = value;
			if (value.Length == 0)
			{
				buttonLayout.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, 0f);
				if (buttonLayout.ColumnStyles[0].SizeType == SizeType.Absolute)
				{
					footerLayout.RowStyles[1] = new RowStyle(SizeType.Absolute, 0f);
				}
			}
			else
			{
				footerLayout.RowStyles[1] = new RowStyle(SizeType.AutoSize);
				buttonLayout.ColumnStyles[1] = new ColumnStyle(SizeType.AutoSize);
			}
			for (int i = 0; i <= GetButtons().Length - 1; i++)
			{
				GetButtons()[i].Visible = i < value.Length;
				if (i >= value.Length)
				{
					continue;
				}
				// Each Cancel result overwrites CancelButton, so the last one in the array wins.
				if (value[i].Owner() == LinkResult.Cancel)
				{
					canCancel = true;
					CancelButton = GetButtons()[i];
				}
				// Enabled results show their own label. Otherwise the caption comes from the owner
				// value through ControlHelpers.ToMessageText.
				if (value[i].IsEnabled())
				{
					GetButtons()[i].Text = value[i].Label();
				}
				else
				{
					GetButtons()[i].Text = ControlHelpers.ToMessageText(value[i].Owner());
				}
				if (value[i].IsReadOnly())
				{
					GetButtons()[i].Image = LocalizedResources.GetBitmap20();
				}
				else
				{
					GetButtons()[i].Image = null;
				}
				// OnButtonClick and OnFormClosing read the result back from this Tag.
				GetButtons()[i].Tag = value[i];
			}
			// A single button is both AcceptButton and CancelButton, so Enter and Escape both
			// choose it.
			if (value.Length == 1)
			{
				canCancel = true;
				CancelButton = GetButtons()[0];
				AcceptButton = GetButtons()[0];
			}
		}

		/// <summary>
		/// A null image collapses header column 0, so the header text starts at the left edge.
		/// </summary>
		public void SetHeaderImage(Image value)
		{
			GetPreviewLabel().Image = value;
			if (value == null)
			{
				GetMainLayout().ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, 0f);
			}
			else
			{
				GetMainLayout().ColumnStyles[0] = new ColumnStyle(SizeType.AutoSize);
			}
		}

		/// <summary>
		/// Without an image the secondary link's left margin becomes 16, matching subtitleLabel's
		/// own left margin. Beside an image it is 4.
		/// </summary>
		public void SetPreviewImage(Image value)
		{
			subtitleLabel.Image = value;
			if (value == null)
			{
				contentLayout.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, 0f);
				StyledLinkLabel link = GetSecondaryLink();
				link.Margin = new Padding(16, link.Margin.Top, link.Margin.Right, link.Margin.Bottom);
			}
			else
			{
				contentLayout.ColumnStyles[0] = new ColumnStyle(SizeType.AutoSize);
				StyledLinkLabel link = GetSecondaryLink();
				link.Margin = new Padding(4, link.Margin.Top, link.Margin.Right, link.Margin.Bottom);
			}
		}

		/// <summary>
		/// Resets the row span, text colour, gradient flag and sound cue first, so switching styles
		/// leaves no earlier settings behind. Bar styles shrink the icon's row span to 1 so the
		/// gradient cell in row 0 is clear, and give helpLink white or black text. The default case
		/// only clears the icon and keeps MainCue.
		/// </summary>
		public void ApplyPageStyle(ConfigControl value)
		{
			pageStyle = value;
			GetMainLayout().SetRowSpan(GetPreviewLabel(), 2);
			helpLink.ForeColor = SystemColors.HotTrack;
			useGradientHeader = false;
			SetActiveStyle(SoundCue.MainCue());
			switch (pageStyle)
			{
			case ConfigControl.Information:
				SetHeaderImage(ToolbarImages.Icon2);
				SetActiveStyle(SoundCue.AltCue());
				break;
			case ConfigControl.Question:
				SetHeaderImage(ToolbarImages.Icon1);
				SetActiveStyle(SoundCue.HoverCue());
				break;
			case ConfigControl.Warning:
				SetHeaderImage(ToolbarImages.Icon3);
				SetActiveStyle(SoundCue.ClickCue());
				break;
			case ConfigControl.Error:
				SetHeaderImage(ToolbarImages.Icon4);
				SetActiveStyle(SoundCue.ErrorCue());
				break;
			case ConfigControl.SuccessBar:
				GetMainLayout().SetRowSpan(GetPreviewLabel(), 1);
				SetHeaderImage(ToolbarImages.Icon6);
				useGradientHeader = true;
				gradientStartColor = Color.FromArgb(21, 118, 21);
				gradientEndColor = Color.FromArgb(57, 150, 63);
				helpLink.ForeColor = Color.White;
				SetActiveStyle(SoundCue.AltCue());
				break;
			case ConfigControl.InformationBar:
				GetMainLayout().SetRowSpan(GetPreviewLabel(), 1);
				SetHeaderImage(ToolbarImages.Icon7);
				useGradientHeader = true;
				gradientStartColor = Color.FromArgb(0, 177, 242);
				gradientEndColor = Color.FromArgb(72, 205, 254);
				helpLink.ForeColor = Color.White;
				SetActiveStyle(SoundCue.HoverCue());
				break;
			case ConfigControl.WarningBar:
				GetMainLayout().SetRowSpan(GetPreviewLabel(), 1);
				SetHeaderImage(ToolbarImages.Icon8);
				useGradientHeader = true;
				gradientStartColor = Color.FromArgb(242, 177, 0);
				gradientEndColor = Color.FromArgb(254, 205, 72);
				helpLink.ForeColor = Color.Black;
				SetActiveStyle(SoundCue.ClickCue());
				break;
			case ConfigControl.ErrorBar:
				GetMainLayout().SetRowSpan(GetPreviewLabel(), 1);
				SetHeaderImage(ToolbarImages.Icon9);
				useGradientHeader = true;
				gradientStartColor = Color.FromArgb(172, 1, 0);
				gradientEndColor = Color.FromArgb(227, 1, 0);
				helpLink.ForeColor = Color.White;
				SetActiveStyle(SoundCue.ErrorCue());
				break;
			case ConfigControl.Shield:
				SetHeaderImage(ToolbarImages.Icon5);
				SetActiveStyle(SoundCue.StartupCue());
				break;
			case ConfigControl.ShieldBar:
				GetMainLayout().SetRowSpan(GetPreviewLabel(), 1);
				SetHeaderImage(ToolbarImages.Icon5);
				useGradientHeader = true;
				gradientStartColor = Color.FromArgb(4, 80, 130);
				gradientEndColor = Color.FromArgb(28, 120, 133);
				helpLink.ForeColor = Color.White;
				SetActiveStyle(SoundCue.StartupCue());
				break;
			case ConfigControl.ShieldGrayBar:
				GetMainLayout().SetRowSpan(GetPreviewLabel(), 1);
				SetHeaderImage(ToolbarImages.Icon5);
				useGradientHeader = true;
				gradientStartColor = Color.FromArgb(157, 143, 133);
				gradientEndColor = Color.FromArgb(164, 152, 144);
				helpLink.ForeColor = Color.White;
				SetActiveStyle(SoundCue.StartupCue());
				break;
			default:
				SetHeaderImage(null);
				break;
			}
		}

		/// <summary>
		/// Uses the same enum as ApplyPageStyle but only picks the small badge beside the footer
		/// text. The three Shield variants share one badge.
		/// </summary>
		public void SetPage(ConfigControl value)
		{
			page = value;
			switch (page)
			{
			case ConfigControl.Information:
				SetPreviewImage(StatusImages.Badge2);
				break;
			case ConfigControl.Question:
				SetPreviewImage(StatusImages.Badge1);
				break;
			case ConfigControl.Warning:
				SetPreviewImage(StatusImages.Badge3);
				break;
			case ConfigControl.Error:
				SetPreviewImage(StatusImages.Badge4);
				break;
			case ConfigControl.SuccessBar:
				SetPreviewImage(StatusImages.Badge6);
				break;
			case ConfigControl.InformationBar:
				SetPreviewImage(StatusImages.Badge7);
				break;
			case ConfigControl.WarningBar:
				SetPreviewImage(StatusImages.Badge8);
				break;
			case ConfigControl.ErrorBar:
				SetPreviewImage(StatusImages.Badge9);
				break;
			case ConfigControl.Shield:
			case ConfigControl.ShieldBar:
			case ConfigControl.ShieldGrayBar:
				SetPreviewImage(StatusImages.Badge5);
				break;
			default:
				SetPreviewImage(null);
				break;
			}
		}

		public ButtonIndex Selection()
		{
			return selection;
		}

		public void SetSelection(ButtonIndex value)
		{
			selection = value;
		}

		private bool IsCheckBoxVisible()
		{
			return enabledCheck.Visible;
		}

		/// <summary>
		/// Column 0 and listFlow hold both the check box and the apply toggle. They are collapsed
		/// only when both are hidden; SetLinkVisible mirrors this logic.
		/// </summary>
		private void SetCheckBoxVisible(bool value)
		{
			if (value)
			{
				buttonLayout.ColumnStyles[0] = new ColumnStyle(SizeType.AutoSize);
				listFlow.Visible = true;
				enabledCheck.Visible = true;
				return;
			}
			enabledCheck.Visible = false;
			if (!IsDetailVisible())
			{
				listFlow.Visible = false;
				buttonLayout.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, 0f);
			}
		}

		public bool IsDetailVisible()
		{
			return GetApplyButton().Visible;
		}

		/// <summary>
		/// The caption is refreshed before the toggle is shown so it never shows stale text.
		/// </summary>
		public void SetLinkVisible(bool value)
		{
			if (value)
			{
				UpdateButtonText();
				buttonLayout.ColumnStyles[0] = new ColumnStyle(SizeType.AutoSize);
				listFlow.Visible = true;
				GetApplyButton().Visible = true;
				return;
			}
			GetApplyButton().Visible = false;
			if (!IsCheckBoxVisible())
			{
				listFlow.Visible = false;
				buttonLayout.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, 0f);
			}
		}

		public string GetLinkText()
		{
			return GetLinkLabel().Text;
		}

		/// <summary>
		/// Visibility uses IsNullOrWhiteSpace but the expanded state uses IsNullOrEmpty. Text made
		/// only of spaces therefore hides the toggle but still sets the expanded state.
		/// </summary>
		public void SetLinkText(string value)
		{
			GetLinkLabel().Text = value;
			GetTertiaryLink().Text = value;
			SetLinkVisible(!string.IsNullOrWhiteSpace(value));
			SetHasErrors(!string.IsNullOrEmpty(value));
		}

		public bool IsModified()
		{
			return isModified;
		}

		public void SetModified(bool value)
		{
			isModified = value;
		}

		public bool HasErrors()
		{
			return hasErrors;
		}

		/// <summary>
		/// Example: when IsModified() is false and value is true, linkLabel appears in header row 2
		/// and footer row 3 stays collapsed. When IsModified() is true, header row 2 always
		/// collapses and footer row 3 opens only while value is true. Margins are recomputed last
		/// because they depend on linkLabel's visibility.
		/// </summary>
		public void SetHasErrors(bool value)
		{
			hasErrors = value;
			GetApplyButton().SetExpanded(value);
			UpdateButtonText();
			if (IsModified())
			{
				GetMainLayout().RowStyles[2] = new RowStyle(SizeType.Absolute, 0f);
				GetLinkLabel().Visible = false;
				if (value)
				{
					footerLayout.RowStyles[3] = new RowStyle(SizeType.AutoSize);
					listLayout.ColumnStyles[0] = new ColumnStyle(SizeType.AutoSize);
				}
				else
				{
					footerLayout.RowStyles[3] = new RowStyle(SizeType.Absolute, 0f);
				}
			}
			else
			{
				listLayout.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, 0f);
				footerLayout.RowStyles[3] = new RowStyle(SizeType.Absolute, 0f);
				if (value)
				{
					GetLinkLabel().Visible = true;
					GetMainLayout().RowStyles[2] = new RowStyle(SizeType.AutoSize);
				}
				else
				{
					GetMainLayout().RowStyles[2] = new RowStyle(SizeType.Absolute, 0f);
					GetLinkLabel().Visible = false;
				}
			}
			UpdateLinkMargins();
		}

		/// <summary>
		/// While expanded the toggle shows the title text; while collapsed it shows the help text.
		/// Each falls back to a localized string when blank.
		/// </summary>
		private void UpdateButtonText()
		{
			if (HasErrors())
			{
				GetApplyButton().Text = GetTitle();
			}
			else
			{
				GetApplyButton().Text = GetHelpText();
			}
		}

		public string GetTitle()
		{
			if (string.IsNullOrWhiteSpace(titleText))
			{
				return LocalizedResources.GetText06();
			}
			return titleText;
		}

		/// <summary>
		/// Each change refreshes the toggle caption at once; SetHelpText does the same.
		/// </summary>
		public void SetTitle(string value)
		{
			titleText = value;
			UpdateButtonText();
		}

		public string GetHelpText()
		{
			if (string.IsNullOrWhiteSpace(helpText))
			{
				return LocalizedResources.GetText04();
			}
			return helpText;
		}

		public void SetHelpText(string value)
		{
			helpText = value;
			UpdateButtonText();
		}

		public CheckState GetCheckState()
		{
			return enabledCheck.CheckState;
		}

		public void SetCheckState(CheckState value)
		{
			enabledCheck.CheckState = value;
		}

		/// <summary>
		/// Blank text hides the check box, and may collapse its column through SetCheckBoxVisible.
		/// </summary>
		public void SetCheckText(string value)
		{
			enabledCheck.Text = value;
			SetCheckBoxVisible(!string.IsNullOrWhiteSpace(value));
		}

		public Control GetDetailControl()
		{
			return detailControl;
		}

		/// <summary>
		/// Clearing mainLayout first keeps at most one detail control hosted. A null value
		/// collapses header row 3. Margins are updated afterwards because the primary link's bottom
		/// margin depends on whether a detail control exists.
		/// </summary>
		public void SetDetailControl(Control value)
		{
			mainLayout.Controls.Clear();
			if (value == null)
			{
				mainLayout.Visible = false;
				GetMainLayout().RowStyles[3] = new RowStyle(SizeType.Absolute, 0f);
			}
			else
			{
				mainLayout.Controls.Add(value, 0, 0);
				value.Dock = DockStyle.Fill;
				GetMainLayout().RowStyles[3] = new RowStyle(SizeType.AutoSize);
				mainLayout.Visible = true;
			}
			detailControl = value;
			UpdateLinkMargins();
		}

		/// <summary>
		/// A non-null Tag means a button already chose a result, so it is kept. Otherwise the
		/// cancel button's settings are used, or a new Cancel result when there is no cancel button
		/// or it has no settings.
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			if (Tag != null)
			{
				return;
			}
			MinSizeButton cancel = CancelButton as MinSizeButton;
			if (cancel != null && cancel.Tag != null)
			{
				Tag = (UserSettings)cancel.Tag;
			}
			else
			{
				Tag = new UserSettings(LinkResult.Cancel);
			}
		}

		private void OnFormClosed(object sender, FormClosedEventArgs e)
		{
			if (detailControl != null)
			{
				mainLayout.Controls.Remove(detailControl);
				detailControl = null;
			}
		}

		/// <summary>
		/// When both the description and the subtitle are visible, the description's bottom margin
		/// is set to 0 so the two stack tightly. The expanded state is re-applied so its rows match
		/// the final IsModified value, and the dialog is then centred at its loaded size.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (helpLink.Visible && GetPrimaryLink().Visible)
			{
				helpLink.Margin = new Padding(helpLink.Margin.Left, helpLink.Margin.Top, helpLink.Margin.Right, 0);
				UpdateLinkMargins();
			}
			if (!string.IsNullOrEmpty(GetLinkText()) && HasErrors())
			{
				SetHasErrors(true);
			}
			CenterDialog();
		}

		/// <summary>
		/// Top margin is 16 under a gradient band and 8 otherwise. Bottom margin is 16 when nothing
		/// follows the link (linkLabel hidden or empty and no detail control) and 8 otherwise.
		/// Example: a bar style with no details gives top 16, bottom 16.
		/// </summary>
		private void UpdateLinkMargins()
		{
			StyledLinkLabel link = GetPrimaryLink();
			Padding margin = GetPrimaryLink().Margin;
			int left = margin.Left;
			int top = useGradientHeader ? 16 : 8;
			margin = GetPrimaryLink().Margin;
			bool noDetails = (!GetLinkLabel().Visible || string.IsNullOrEmpty(GetLinkLabel().Text)) && GetDetailControl() == null;
			link.Margin = new Padding(left, top, margin.Right, noDetails ? 16 : 8);
		}

		/// <summary>
		/// Tag is cleared so a leftover result from an earlier showing is not taken as this
		/// showing's choice.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			Tag = null;
			// Selection is 1-based. A value of 3 focuses and accepts the third button. Zero or a
			// value past the result or button count focuses the content link instead.
			int index = (int)Selection();
			if (index > 0 && index <= Results().Length && index <= GetButtons().Length)
			{
				AcceptButton = GetButtons()[index - 1];
				GetButtons()[index - 1].Focus();
			}
			else
			{
				GetPrimaryLink().Focus();
			}
			if (ActiveStyle() != null)
			{
				ActiveStyle().Refresh();
			}
			base.OnShown(e);
		}

		/// <summary>
		/// Tag is set before anything else so OnFormClosing keeps this choice. Only results whose
		/// owner is not LinkResult.None close the dialog; a None result runs its handler and leaves
		/// the dialog open.
		/// </summary>
		private void OnButtonClick(object sender, EventArgs e)
		{
			MinSizeButton button = sender as MinSizeButton;
			UserSettings settings = (UserSettings)button.Tag;
			Tag = settings;
			settings.HandleChanged(sender, e);
			if (settings.Owner() != LinkResult.None)
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Paints only cell (row 0, column 1) of the header. The brush spans the whole footerLayout
		/// width so its colours line up with the band painted by OnPreviewLabelPaint.
		/// </summary>
		private void OnHeaderCellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			if (useGradientHeader && e.Row == 0 && e.Column == 1)
			{
				Rectangle bounds = new Rectangle(0, 0, footerLayout.Width, e.CellBounds.Height);
				using (LinearGradientBrush brush = new LinearGradientBrush(bounds, gradientStartColor, gradientEndColor, LinearGradientMode.Horizontal))
				{
					e.Graphics.FillRectangle(brush, bounds);
				}
			}
		}

		private void OnPreviewLabelPaint(object sender, PaintEventArgs e)
		{
			if (useGradientHeader)
			{
				Rectangle bounds = new Rectangle(0, 0, footerLayout.Width, GetPreviewLabel().Height);
				// The gradient spans the full footerLayout width. It is shifted by the label's
				// Left before the brush is made, so it lines up with the band painted in header
				// cell (1,0). The icon is then drawn over it.
				bounds.X = bounds.X - GetPreviewLabel().Left;
				using (Brush brush = new LinearGradientBrush(bounds, gradientStartColor, gradientEndColor, LinearGradientMode.Horizontal))
				{
					e.Graphics.FillRectangle(brush, bounds);
				}
				e.Graphics.DrawImage(GetPreviewLabel().Image, 0, 0);
			}
		}

		/// <summary>
		/// Toggling the expanded state changes the autosized height, so the dialog is re-centred.
		/// </summary>
		private void OnApplyButtonClick(object sender, EventArgs e)
		{
			SetHasErrors(!HasErrors());
			CenterDialog();
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LinkLabelLinkClickedEventHandler handler = linkClicked;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Centres over the owner when there is one, otherwise on the screen.
		/// </summary>
		private void CenterDialog()
		{
			if (Owner != null)
			{
				CenterToParent();
			}
			else
			{
				CenterToScreen();
			}
		}

		/// <summary>
		/// Lock-free add. It combines with the handler it last read and retries whenever
		/// CompareExchange finds that another thread replaced the field in between.
		/// </summary>
		public void AddLinkClicked(LinkLabelLinkClickedEventHandler value)
		{
			LinkLabelLinkClickedEventHandler current = linkClicked;
			LinkLabelLinkClickedEventHandler previous;
			do
			{
				previous = current;
				LinkLabelLinkClickedEventHandler combined = (LinkLabelLinkClickedEventHandler)Delegate.Combine(previous, value);
				current = Interlocked.CompareExchange(ref linkClicked, combined, previous);
			}
			while (current != previous);
		}

		/// <summary>
		/// Disposes the designer container, then always runs the base disposal, even if the
		/// container's disposal throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Builds the control tree. footerLayout fills the form with four rows: 0 for the header
		/// table, 1 for bottomPanel with the buttons, 2 for middlePanel with the footer text and 3
		/// for topPanel with the tertiary link. The setters collapse these rows by index. Controls
		/// are created through the Set* accessors so their event handlers attach, and all eleven
		/// buttons and the toggle start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LinkForm));
			SetMainLayout(new TableLayoutPanel());
			SetPreviewLabel(new Label());
			mainLayout = new TableLayoutPanel();
			topPanel = new Panel();
			listLayout = new TableLayoutPanel();
			titleLabel = new Label();
			middlePanel = new Panel();
			contentLayout = new TableLayoutPanel();
			subtitleLabel = new Label();
			footerLabel = new Label();
			bottomPanel = new Panel();
			buttonLayout = new TableLayoutPanel();
			buttonFlow = new FlowLayoutPanel();
			listFlow = new FlowLayoutPanel();
			enabledCheck = new CheckBox();
			descriptionLabel = new Label();
			footerLayout = new TableLayoutPanel();
			helpLink = new StyledLinkLabel();
			SetPrimaryLink(new StyledLinkLabel());
			SetLinkLabel(new StyledLinkLabel());
			SetOkButton(new MinSizeButton());
			SetSecondButton(new MinSizeButton());
			SetThirdButton(new MinSizeButton());
			SetFourthButton(new MinSizeButton());
			SetFifthButton(new MinSizeButton());
			SetSixthButton(new MinSizeButton());
			SetSeventhButton(new MinSizeButton());
			SetEighthButton(new MinSizeButton());
			SetNinthButton(new MinSizeButton());
			SetTenthButton(new MinSizeButton());
			SetTestButton(new MinSizeButton());
			SetApplyButton(new ApplyButton());
			SetSecondaryLink(new StyledLinkLabel());
			SetTertiaryLink(new StyledLinkLabel());
			GetMainLayout().SuspendLayout();
			topPanel.SuspendLayout();
			listLayout.SuspendLayout();
			middlePanel.SuspendLayout();
			contentLayout.SuspendLayout();
			bottomPanel.SuspendLayout();
			buttonLayout.SuspendLayout();
			buttonFlow.SuspendLayout();
			listFlow.SuspendLayout();
			footerLayout.SuspendLayout();
			SuspendLayout();
			GetMainLayout().Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			GetMainLayout().AutoSize = true;
			GetMainLayout().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetMainLayout().BackColor = Color.White;
			GetMainLayout().ColumnCount = 2;
			GetMainLayout().ColumnStyles.Add(new ColumnStyle());
			GetMainLayout().ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			GetMainLayout().Controls.Add(GetPreviewLabel(), 0, 0);
			GetMainLayout().Controls.Add(helpLink, 1, 0);
			GetMainLayout().Controls.Add(GetPrimaryLink(), 1, 1);
			GetMainLayout().Controls.Add(mainLayout, 1, 3);
			GetMainLayout().Controls.Add(GetLinkLabel(), 1, 2);
			GetMainLayout().Location = new Point(0, 0);
			GetMainLayout().Margin = new Padding(0);
			GetMainLayout().Name = DomainHelper.ResolveString(null, 8, 1621842201);
			GetMainLayout().RowCount = 4;
			GetMainLayout().RowStyles.Add(new RowStyle());
			GetMainLayout().RowStyles.Add(new RowStyle());
			GetMainLayout().RowStyles.Add(new RowStyle());
			GetMainLayout().RowStyles.Add(new RowStyle());
			GetMainLayout().Size = new Size(1176, 117);
			GetMainLayout().TabIndex = 0;
			GetPreviewLabel().BackColor = XmlSettingsProviderBase.GetDefaultColor(969, 896);
			GetPreviewLabel().Location = new Point(12, 12);
			GetPreviewLabel().Margin = new Padding(12, 12, 0, 12);
			GetPreviewLabel().Name = DomainHelper.ResolveString(null, 1, 1621842222);
			GetMainLayout().SetRowSpan(GetPreviewLabel(), 2);
			GetPreviewLabel().Size = new Size(32, 32);
			GetPreviewLabel().TabIndex = 0;
			mainLayout.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			mainLayout.AutoSize = true;
			mainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			mainLayout.ColumnCount = 1;
			mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
			mainLayout.Location = new Point(56, 109);
			mainLayout.Margin = new Padding(12, 8, 16, 8);
			mainLayout.Name = ProductDescriptor.DecodeLookupString(null, 1, 749892095);
			mainLayout.RowCount = 1;
			mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 1f));
			mainLayout.Size = new Size(1104, 0);
			mainLayout.TabIndex = 3;
			topPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			topPanel.AutoSize = true;
			topPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			topPanel.Controls.Add(listLayout);
			topPanel.Controls.Add(titleLabel);
			topPanel.Location = new Point(0, 218);
			topPanel.Margin = new Padding(0);
			topPanel.Name = ResourceStrings2.DecodeString(null, 644006094, 0);
			topPanel.Size = new Size(1176, 31);
			topPanel.TabIndex = 3;
			listLayout.AutoSize = true;
			listLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			listLayout.ColumnCount = 1;
			listLayout.ColumnStyles.Add(new ColumnStyle());
			listLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
			listLayout.Controls.Add(GetTertiaryLink(), 0, 0);
			listLayout.Dock = DockStyle.Fill;
			listLayout.Location = new Point(0, 2);
			listLayout.Margin = new Padding(0);
			listLayout.Name = ResourceStrings2.DecodeString(null, 644006609, 7);
			listLayout.RowCount = 1;
			listLayout.RowStyles.Add(new RowStyle());
			listLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
			listLayout.Size = new Size(1176, 29);
			listLayout.TabIndex = 1;
			titleLabel.BorderStyle = BorderStyle.Fixed3D;
			titleLabel.Dock = DockStyle.Top;
			titleLabel.Location = new Point(0, 0);
			titleLabel.Name = ItemSet.LookupString(1999542218, 3, 2);
			titleLabel.Size = new Size(1176, 2);
			titleLabel.TabIndex = 0;
			middlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			middlePanel.AutoSize = true;
			middlePanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			middlePanel.Controls.Add(contentLayout);
			middlePanel.Controls.Add(footerLabel);
			middlePanel.Location = new Point(0, 186);
			middlePanel.Margin = new Padding(0);
			middlePanel.Name = DescriptionText.ResolveText(940089651, null, 2);
			middlePanel.Size = new Size(1176, 32);
			middlePanel.TabIndex = 2;
			contentLayout.AutoSize = true;
			contentLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			contentLayout.ColumnCount = 2;
			contentLayout.ColumnStyles.Add(new ColumnStyle());
			contentLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			contentLayout.Controls.Add(subtitleLabel, 0, 0);
			contentLayout.Controls.Add(GetSecondaryLink(), 1, 0);
			contentLayout.Dock = DockStyle.Fill;
			contentLayout.Location = new Point(0, 2);
			contentLayout.Margin = new Padding(0);
			contentLayout.Name = DomainHelper.ResolveString(null, 4, 1621842274);
			contentLayout.RowCount = 1;
			contentLayout.RowStyles.Add(new RowStyle());
			contentLayout.Size = new Size(1176, 30);
			contentLayout.TabIndex = 1;
			subtitleLabel.Location = new Point(16, 6);
			subtitleLabel.Margin = new Padding(16, 6, 0, 8);
			subtitleLabel.Name = ProductDescriptor.DecodeLookupString(null, 4, 749892076);
			subtitleLabel.Size = new Size(16, 16);
			subtitleLabel.TabIndex = 0;
			footerLabel.BorderStyle = BorderStyle.Fixed3D;
			footerLabel.Dock = DockStyle.Top;
			footerLabel.Location = new Point(0, 0);
			footerLabel.Name = DescriptionText.ResolveValue(1043016178, 6, null);
			footerLabel.Size = new Size(1176, 2);
			footerLabel.TabIndex = 0;
			bottomPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			bottomPanel.AutoSize = true;
			bottomPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			bottomPanel.Controls.Add(buttonLayout);
			bottomPanel.Controls.Add(descriptionLabel);
			bottomPanel.Location = new Point(0, 117);
			bottomPanel.Margin = new Padding(0);
			bottomPanel.Name = ProductDescriptor.DecodeLookupString(null, 2, 749893178);
			bottomPanel.Size = new Size(1176, 69);
			bottomPanel.TabIndex = 1;
			buttonLayout.AutoSize = true;
			buttonLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonLayout.ColumnCount = 2;
			buttonLayout.ColumnStyles.Add(new ColumnStyle());
			buttonLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			buttonLayout.Controls.Add(buttonFlow, 1, 0);
			buttonLayout.Controls.Add(listFlow, 0, 0);
			buttonLayout.Dock = DockStyle.Fill;
			buttonLayout.Location = new Point(0, 2);
			buttonLayout.Margin = new Padding(0);
			buttonLayout.Name = DescriptionText.ResolveText(940089478, null, 3);
			buttonLayout.RowCount = 1;
			buttonLayout.RowStyles.Add(new RowStyle());
			buttonLayout.Size = new Size(1176, 67);
			buttonLayout.TabIndex = 1;
			buttonFlow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonFlow.AutoSize = true;
			buttonFlow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonFlow.Controls.Add(OkButton());
			buttonFlow.Controls.Add(GetSecondButton());
			buttonFlow.Controls.Add(GetThirdButton());
			buttonFlow.Controls.Add(GetFourthButton());
			buttonFlow.Controls.Add(GetFifthButton());
			buttonFlow.Controls.Add(GetSixthButton());
			buttonFlow.Controls.Add(GetSeventhButton());
			buttonFlow.Controls.Add(GetEighthButton());
			buttonFlow.Controls.Add(GetNinthButton());
			buttonFlow.Controls.Add(GetTenthButton());
			buttonFlow.Controls.Add(GetEleventhButton());
			buttonFlow.Location = new Point(255, 4);
			buttonFlow.Margin = new Padding(8, 4, 8, 4);
			buttonFlow.Name = DomainHelper.ResolveString(null, 7, 1621842283);
			buttonFlow.Size = new Size(913, 33);
			buttonFlow.TabIndex = 0;
			buttonFlow.WrapContents = false;
			listFlow.Anchor = AnchorStyles.Left;
			listFlow.AutoSize = true;
			listFlow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			listFlow.Controls.Add(GetApplyButton());
			listFlow.Controls.Add(enabledCheck);
			listFlow.FlowDirection = FlowDirection.TopDown;
			listFlow.Location = new Point(8, 4);
			listFlow.Margin = new Padding(8, 4, 4, 4);
			listFlow.Name = DescriptionText.ResolveText(940090188, null, 2);
			listFlow.Size = new Size(196, 59);
			listFlow.TabIndex = 1;
			enabledCheck.AutoSize = true;
			enabledCheck.Location = new Point(8, 38);
			enabledCheck.Margin = new Padding(8, 4, 8, 4);
			enabledCheck.Name = DescriptionText.ResolveText(940089478, null, 6);
			enabledCheck.Size = new Size(180, 17);
			enabledCheck.TabIndex = 1;
			enabledCheck.Text = ProductDescriptor.DecodeLookupString(null, 4, 749893229);
			enabledCheck.UseVisualStyleBackColor = true;
			descriptionLabel.BorderStyle = BorderStyle.Fixed3D;
			descriptionLabel.Dock = DockStyle.Top;
			descriptionLabel.Location = new Point(0, 0);
			descriptionLabel.Name = ProductDescriptor.DecodeLookupString(null, 5, 749893175);
			descriptionLabel.Size = new Size(1176, 2);
			descriptionLabel.TabIndex = 0;
			footerLayout.AutoSize = true;
			footerLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			footerLayout.ColumnCount = 1;
			footerLayout.ColumnStyles.Add(new ColumnStyle());
			footerLayout.Controls.Add(GetMainLayout(), 0, 0);
			footerLayout.Controls.Add(bottomPanel, 0, 1);
			footerLayout.Controls.Add(middlePanel, 0, 2);
			footerLayout.Controls.Add(topPanel, 0, 3);
			footerLayout.Dock = DockStyle.Fill;
			footerLayout.Location = new Point(0, 0);
			footerLayout.Margin = new Padding(0);
			footerLayout.Name = DescriptionText.ResolveText(940089488, null, 8);
			footerLayout.RowCount = 4;
			footerLayout.RowStyles.Add(new RowStyle());
			footerLayout.RowStyles.Add(new RowStyle());
			footerLayout.RowStyles.Add(new RowStyle());
			footerLayout.RowStyles.Add(new RowStyle());
			footerLayout.Size = new Size(1176, 610);
			footerLayout.TabIndex = 0;
			helpLink.ActiveLinkColor = Color.FromArgb(0, 102, 204);
			helpLink.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			helpLink.AutoSize = true;
			helpLink.BackColor = XmlSettingsProviderBase.GetDefaultColor(829, 884);
			helpLink.DisabledLinkColor = Color.FromArgb(126, 133, 156);
			helpLink.Font = new Font(DescriptionText.ResolveValue(1043016164, 7, null), 12f, FontStyle.Regular, GraphicsUnit.Point, 238);
			helpLink.ForeColor = SystemColors.HotTrack;
			helpLink.LinkArea = new LinkArea(0, 0);
			helpLink.LinkColor = Color.FromArgb(0, 102, 204);
			helpLink.Location = new Point(53, 16);
			helpLink.Margin = new Padding(9, 16, 16, 16);
			helpLink.Name = ItemSet.LookupString(1999542198, 3, 3);
			helpLink.Size = new Size(77, 19);
			helpLink.TabIndex = 1;
			helpLink.Text = ProductDescriptor.DecodeLookupString(null, 7, 749893199);
			GetPrimaryLink().ActiveLinkColor = Color.FromArgb(0, 102, 204);
			GetPrimaryLink().Anchor = AnchorStyles.Left;
			GetPrimaryLink().AutoSize = true;
			GetPrimaryLink().DisabledLinkColor = Color.FromArgb(126, 133, 156);
			GetPrimaryLink().LinkArea = new LinkArea(0, 0);
			GetPrimaryLink().LinkColor = SystemColors.HotTrack;
			GetPrimaryLink().Location = new Point(56, 59);
			GetPrimaryLink().Margin = new Padding(12, 8, 16, 8);
			GetPrimaryLink().Name = DescriptionText.ResolveText(940090193, null, 4);
			GetPrimaryLink().Size = new Size(71, 13);
			GetPrimaryLink().TabIndex = 2;
			GetPrimaryLink().Text = DescriptionText.ResolveText(940090199, null, 2);
			GetPrimaryLink().VisitedLinkColor = SystemColors.HotTrack;
			GetLinkLabel().ActiveLinkColor = Color.FromArgb(0, 102, 204);
			GetLinkLabel().Anchor = AnchorStyles.Left;
			GetLinkLabel().AutoSize = true;
			GetLinkLabel().DisabledLinkColor = Color.FromArgb(126, 133, 156);
			GetLinkLabel().LinkArea = new LinkArea(0, 0);
			GetLinkLabel().LinkColor = SystemColors.HotTrack;
			GetLinkLabel().Location = new Point(56, 80);
			GetLinkLabel().Margin = new Padding(12, 0, 16, 8);
			GetLinkLabel().Name = DomainHelper.ResolveString(null, 1, 1621842234);
			GetLinkLabel().Size = new Size(119, 13);
			GetLinkLabel().TabIndex = 2;
			GetLinkLabel().Text = DomainHelper.ResolveString(null, 8, 1621842227);
			GetLinkLabel().VisitedLinkColor = SystemColors.HotTrack;
			OkButton().AutoSize = true;
			OkButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			OkButton().Location = new Point(4, 4);
			OkButton().Margin = new Padding(4);
			OkButton().Name = DomainHelper.ResolveString(null, 6, 1621842122);
			OkButton().Size = new Size(75, 25);
			OkButton().TabIndex = 0;
			OkButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			OkButton().Visible = false;
			GetSecondButton().AutoSize = true;
			GetSecondButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetSecondButton().Location = new Point(87, 4);
			GetSecondButton().Margin = new Padding(4);
			GetSecondButton().Name = DomainHelper.ResolveString(null, 3, 1621842137);
			GetSecondButton().Size = new Size(75, 25);
			GetSecondButton().TabIndex = 1;
			GetSecondButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetSecondButton().Visible = false;
			GetThirdButton().AutoSize = true;
			GetThirdButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetThirdButton().Location = new Point(170, 4);
			GetThirdButton().Margin = new Padding(4);
			GetThirdButton().Name = DomainHelper.ResolveString(null, 6, 1621842150);
			GetThirdButton().Size = new Size(75, 25);
			GetThirdButton().TabIndex = 2;
			GetThirdButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetThirdButton().Visible = false;
			GetFourthButton().AutoSize = true;
			GetFourthButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetFourthButton().Location = new Point(253, 4);
			GetFourthButton().Margin = new Padding(4);
			GetFourthButton().Name = DomainHelper.ResolveString(null, 2, 1621842156);
			GetFourthButton().Size = new Size(75, 25);
			GetFourthButton().TabIndex = 3;
			GetFourthButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetFourthButton().Visible = false;
			GetFifthButton().AutoSize = true;
			GetFifthButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetFifthButton().Location = new Point(336, 4);
			GetFifthButton().Margin = new Padding(4);
			GetFifthButton().Name = DomainHelper.ResolveString(null, 3, 1621842167);
			GetFifthButton().Size = new Size(75, 25);
			GetFifthButton().TabIndex = 4;
			GetFifthButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetFifthButton().Visible = false;
			GetSixthButton().AutoSize = true;
			GetSixthButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetSixthButton().Location = new Point(419, 4);
			GetSixthButton().Margin = new Padding(4);
			GetSixthButton().Name = DomainHelper.ResolveString(null, 2, 1621842048);
			GetSixthButton().Size = new Size(75, 25);
			GetSixthButton().TabIndex = 5;
			GetSixthButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetSixthButton().Visible = false;
			GetSeventhButton().AutoSize = true;
			GetSeventhButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetSeventhButton().Location = new Point(502, 4);
			GetSeventhButton().Margin = new Padding(4);
			GetSeventhButton().Name = DomainHelper.ResolveString(null, 3, 1621842059);
			GetSeventhButton().Size = new Size(75, 25);
			GetSeventhButton().TabIndex = 6;
			GetSeventhButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetSeventhButton().Visible = false;
			GetEighthButton().AutoSize = true;
			GetEighthButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetEighthButton().Location = new Point(585, 4);
			GetEighthButton().Margin = new Padding(4);
			GetEighthButton().Name = DomainHelper.ResolveString(null, 4, 1621842066);
			GetEighthButton().Size = new Size(75, 25);
			GetEighthButton().TabIndex = 7;
			GetEighthButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetEighthButton().Visible = false;
			GetNinthButton().AutoSize = true;
			GetNinthButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetNinthButton().Location = new Point(668, 4);
			GetNinthButton().Margin = new Padding(4);
			GetNinthButton().Name = DomainHelper.ResolveString(null, 3, 1621842079);
			GetNinthButton().Size = new Size(75, 25);
			GetNinthButton().TabIndex = 8;
			GetNinthButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetNinthButton().Visible = false;
			GetTenthButton().AutoSize = true;
			GetTenthButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetTenthButton().Location = new Point(751, 4);
			GetTenthButton().Margin = new Padding(4);
			GetTenthButton().Name = DomainHelper.ResolveString(null, 2, 1621842088);
			GetTenthButton().Size = new Size(75, 25);
			GetTenthButton().TabIndex = 9;
			GetTenthButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetTenthButton().Visible = false;
			GetEleventhButton().AutoSize = true;
			GetEleventhButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetEleventhButton().Location = new Point(834, 4);
			GetEleventhButton().Margin = new Padding(4);
			GetEleventhButton().Name = DomainHelper.ResolveString(null, 2, 1621842101);
			GetEleventhButton().Size = new Size(75, 25);
			GetEleventhButton().TabIndex = 10;
			GetEleventhButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetEleventhButton().Visible = false;
			GetApplyButton().AutoSize = true;
			GetApplyButton().AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GetApplyButton().BackColor = Color.Transparent;
			GetApplyButton().SetExpanded(false);
			GetApplyButton().FlatAppearance.BorderColor = SystemColors.Control;
			GetApplyButton().FlatAppearance.BorderSize = 0;
			GetApplyButton().FlatAppearance.MouseDownBackColor = Color.Transparent;
			GetApplyButton().FlatAppearance.MouseOverBackColor = Color.Transparent;
			GetApplyButton().FlatStyle = FlatStyle.Flat;
			GetApplyButton().Image = (Image)resources.GetObject(ProductDescriptor.DecodeLookupString(null, 3, 749893188));
			GetApplyButton().ImageAlign = ContentAlignment.MiddleLeft;
			GetApplyButton().Location = new Point(0, 4);
			GetApplyButton().Margin = new Padding(0, 4, 8, 4);
			GetApplyButton().Name = ItemSet.LookupString(1999542059, 9, 1);
			GetApplyButton().Size = new Size(90, 26);
			GetApplyButton().TabIndex = 0;
			GetApplyButton().Text = DomainHelper.ResolveString(null, 6, 1621842106);
			GetApplyButton().TextAlign = ContentAlignment.MiddleLeft;
			GetApplyButton().TextImageRelation = TextImageRelation.ImageBeforeText;
			GetApplyButton().UseVisualStyleBackColor = false;
			GetApplyButton().Visible = false;
			GetSecondaryLink().ActiveLinkColor = Color.FromArgb(0, 102, 204);
			GetSecondaryLink().AutoSize = true;
			GetSecondaryLink().DisabledLinkColor = Color.FromArgb(126, 133, 156);
			GetSecondaryLink().LinkArea = new LinkArea(0, 0);
			GetSecondaryLink().LinkColor = SystemColors.HotTrack;
			GetSecondaryLink().Location = new Point(36, 8);
			GetSecondaryLink().Margin = new Padding(4, 8, 16, 8);
			GetSecondaryLink().Name = DescriptionText.ResolveValue(1043016164, 8, null);
			GetSecondaryLink().Size = new Size(64, 13);
			GetSecondaryLink().TabIndex = 0;
			GetSecondaryLink().Text = DescriptionText.ResolveValue(1043016172, 0, null);
			GetSecondaryLink().VisitedLinkColor = SystemColors.HotTrack;
			GetTertiaryLink().ActiveLinkColor = Color.FromArgb(0, 102, 204);
			GetTertiaryLink().AutoSize = true;
			GetTertiaryLink().DisabledLinkColor = Color.FromArgb(126, 133, 156);
			GetTertiaryLink().LinkArea = new LinkArea(0, 0);
			GetTertiaryLink().LinkColor = SystemColors.HotTrack;
			GetTertiaryLink().Location = new Point(16, 8);
			GetTertiaryLink().Margin = new Padding(16, 8, 16, 8);
			GetTertiaryLink().Name = DescriptionText.ResolveValue(1043016158, 4, null);
			GetTertiaryLink().Size = new Size(112, 13);
			GetTertiaryLink().TabIndex = 1;
			GetTertiaryLink().Text = DescriptionText.ResolveValue(1043016159, 5, null);
			GetTertiaryLink().VisitedLinkColor = SystemColors.HotTrack;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			ClientSize = new Size(1176, 610);
			Controls.Add(footerLayout);
			Font = new Font(DescriptionText.ResolveValue(1043016164, 7, null), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = ResourceStrings2.DecodeString(null, 644006160, 7);
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = DescriptionText.ResolveValue(1043016246, 6, null);
			GetMainLayout().ResumeLayout(false);
			GetMainLayout().PerformLayout();
			topPanel.ResumeLayout(false);
			topPanel.PerformLayout();
			listLayout.ResumeLayout(false);
			listLayout.PerformLayout();
			middlePanel.ResumeLayout(false);
			middlePanel.PerformLayout();
			contentLayout.ResumeLayout(false);
			contentLayout.PerformLayout();
			bottomPanel.ResumeLayout(false);
			bottomPanel.PerformLayout();
			buttonLayout.ResumeLayout(false);
			buttonLayout.PerformLayout();
			buttonFlow.ResumeLayout(false);
			buttonFlow.PerformLayout();
			listFlow.ResumeLayout(false);
			listFlow.PerformLayout();
			footerLayout.ResumeLayout(false);
			footerLayout.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		internal TableLayoutPanel GetMainLayout()
		{
			return layoutPanel;
		}

		/// <summary>
		/// Moves the cell-paint handler from the old table to the new one. The accessors below
		/// follow the same pattern for their own events.
		/// </summary>
		internal void SetMainLayout(TableLayoutPanel value)
		{
			if (layoutPanel != null)
			{
				layoutPanel.CellPaint -= OnHeaderCellPaint;
			}
			layoutPanel = value;
			if (layoutPanel != null)
			{
				layoutPanel.CellPaint += OnHeaderCellPaint;
			}
		}

		internal Label GetPreviewLabel()
		{
			return previewLabel;
		}

		/// <summary>
		/// Hooks OnPreviewLabelPaint so the gradient and icon are redrawn on this label.
		/// </summary>
		internal void SetPreviewLabel(Label value)
		{
			if (previewLabel != null)
			{
				previewLabel.Paint -= OnPreviewLabelPaint;
			}
			previewLabel = value;
			if (previewLabel != null)
			{
				previewLabel.Paint += OnPreviewLabelPaint;
			}
		}

		internal StyledLinkLabel GetPrimaryLink()
		{
			return primaryLink;
		}

		/// <summary>
		/// Each link accessor routes LinkClicked to OnLinkClicked and the shared linkClicked
		/// handler.
		/// </summary>
		internal void SetPrimaryLink(StyledLinkLabel value)
		{
			if (primaryLink != null)
			{
				primaryLink.LinkClicked -= OnLinkClicked;
			}
			primaryLink = value;
			if (primaryLink != null)
			{
				primaryLink.LinkClicked += OnLinkClicked;
			}
		}

		internal StyledLinkLabel GetSecondaryLink()
		{
			return secondaryLink;
		}

		internal void SetSecondaryLink(StyledLinkLabel value)
		{
			if (secondaryLink != null)
			{
				secondaryLink.LinkClicked -= OnLinkClicked;
			}
			secondaryLink = value;
			if (secondaryLink != null)
			{
				secondaryLink.LinkClicked += OnLinkClicked;
			}
		}

		internal StyledLinkLabel GetTertiaryLink()
		{
			return tertiaryLink;
		}

		internal void SetTertiaryLink(StyledLinkLabel value)
		{
			if (tertiaryLink != null)
			{
				tertiaryLink.LinkClicked -= OnLinkClicked;
			}
			tertiaryLink = value;
			if (tertiaryLink != null)
			{
				tertiaryLink.LinkClicked += OnLinkClicked;
			}
		}

		internal MinSizeButton OkButton()
		{
			return okButton;
		}

		/// <summary>
		/// Every result-button accessor hooks OnButtonClick, which reads the UserSettings stored in
		/// the button's Tag.
		/// </summary>
		internal void SetOkButton(MinSizeButton value)
		{
			if (okButton != null)
			{
				okButton.Click -= OnButtonClick;
			}
			okButton = value;
			if (okButton != null)
			{
				okButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetSecondButton()
		{
			return secondButton;
		}

		internal void SetSecondButton(MinSizeButton value)
		{
			if (secondButton != null)
			{
				secondButton.Click -= OnButtonClick;
			}
			secondButton = value;
			if (secondButton != null)
			{
				secondButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetThirdButton()
		{
			return thirdButton;
		}

		internal void SetThirdButton(MinSizeButton value)
		{
			if (thirdButton != null)
			{
				thirdButton.Click -= OnButtonClick;
			}
			thirdButton = value;
			if (thirdButton != null)
			{
				thirdButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetFourthButton()
		{
			return fourthButton;
		}

		internal void SetFourthButton(MinSizeButton value)
		{
			if (fourthButton != null)
			{
				fourthButton.Click -= OnButtonClick;
			}
			fourthButton = value;
			if (fourthButton != null)
			{
				fourthButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetFifthButton()
		{
			return fifthButton;
		}

		internal void SetFifthButton(MinSizeButton value)
		{
			if (fifthButton != null)
			{
				fifthButton.Click -= OnButtonClick;
			}
			fifthButton = value;
			if (fifthButton != null)
			{
				fifthButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetSixthButton()
		{
			return sixthButton;
		}

		internal void SetSixthButton(MinSizeButton value)
		{
			if (sixthButton != null)
			{
				sixthButton.Click -= OnButtonClick;
			}
			sixthButton = value;
			if (sixthButton != null)
			{
				sixthButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetSeventhButton()
		{
			return seventhButton;
		}

		internal void SetSeventhButton(MinSizeButton value)
		{
			if (seventhButton != null)
			{
				seventhButton.Click -= OnButtonClick;
			}
			seventhButton = value;
			if (seventhButton != null)
			{
				seventhButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetEighthButton()
		{
			return eighthButton;
		}

		internal void SetEighthButton(MinSizeButton value)
		{
			if (eighthButton != null)
			{
				eighthButton.Click -= OnButtonClick;
			}
			eighthButton = value;
			if (eighthButton != null)
			{
				eighthButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetNinthButton()
		{
			return ninthButton;
		}

		internal void SetNinthButton(MinSizeButton value)
		{
			if (ninthButton != null)
			{
				ninthButton.Click -= OnButtonClick;
			}
			ninthButton = value;
			if (ninthButton != null)
			{
				ninthButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetTenthButton()
		{
			return tenthButton;
		}

		internal void SetTenthButton(MinSizeButton value)
		{
			if (tenthButton != null)
			{
				tenthButton.Click -= OnButtonClick;
			}
			tenthButton = value;
			if (tenthButton != null)
			{
				tenthButton.Click += OnButtonClick;
			}
		}

		internal MinSizeButton GetEleventhButton()
		{
			return eleventhButton;
		}

		/// <summary>
		/// Sets the eleventhButton field that GetEleventhButton returns.
		/// </summary>
		internal void SetTestButton(MinSizeButton value)
		{
			if (eleventhButton != null)
			{
				eleventhButton.Click -= OnButtonClick;
			}
			eleventhButton = value;
			if (eleventhButton != null)
			{
				eleventhButton.Click += OnButtonClick;
			}
		}

		internal StyledLinkLabel GetLinkLabel()
		{
			return linkLabel;
		}

		internal void SetLinkLabel(StyledLinkLabel value)
		{
			if (linkLabel != null)
			{
				linkLabel.LinkClicked -= OnLinkClicked;
			}
			linkLabel = value;
			if (linkLabel != null)
			{
				linkLabel.LinkClicked += OnLinkClicked;
			}
		}

		internal ApplyButton GetApplyButton()
		{
			return applyButton;
		}

		/// <summary>
		/// Hooks OnApplyButtonClick, which flips the expanded state.
		/// </summary>
		internal void SetApplyButton(ApplyButton value)
		{
			if (applyButton != null)
			{
				applyButton.Click -= OnApplyButtonClick;
			}
			applyButton = value;
			if (applyButton != null)
			{
				applyButton.Click += OnApplyButtonClick;
			}
		}
	}
}

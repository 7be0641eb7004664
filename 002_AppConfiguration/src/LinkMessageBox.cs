/*
 * Shows a message box on a custom form that supports links, through MessageBox-style static Show
 * overloads and an instance API. The static overloads all lead to the six-argument Show. It fills
 * a new instance through its setters, maps the standard button and icon enums, calls Run and
 * converts the LinkResult back to a DialogResult. Run creates the form and keeps it in info.Data
 * while the modal dialog is open, and OnFormLoad copies the stored settings onto it. Link
 * collections can be filled before Run on detached labels, and OnFormLoad moves those links onto
 * the form's own labels.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace App.Configuration
{
	public sealed class LinkMessageBox
	{
		/// <summary>
		/// Runs Bootstrap.Initialize once, before any static overload or instance of this type is
		/// first used.
		/// </summary>
		static LinkMessageBox()
		{
			Bootstrap.Initialize();
		}

		public static DialogResult ShowWithOwner(IWin32Window owner, string text)
		{
			// With no caption given, the caption comes from PathRootParser.GetProductName. The
			// call then goes through ShowWithCaption and ShowWithButtons, which pick OK only and
			// no icon.
			return ShowWithCaption(owner, text, PathRootParser.GetProductName('Ƃ', 'ƹ'));
		}

		public static DialogResult ShowWithCaption(IWin32Window owner, string text, string caption)
		{
			return ShowWithButtons(owner, text, caption, MessageBoxButtons.OK);
		}

		public static DialogResult ShowWithButtons(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
		{
			return Show(owner, text, caption, buttons, MessageBoxIcon.None);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(defaultOwner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			LinkMessageBox box = new LinkMessageBox();
			box.Text(text);
			box.Caption(caption);
			// Turns the standard button set into an ordered choice array; YesNoCancel, for
			// example, gives Yes, No, Cancel in that order. MessageBoxButtons.OK and any value not
			// listed fall to default, which gives a single OK choice.
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:
					box.Choices(new UserSettings[] { new UserSettings(LinkResult.OK), new UserSettings(LinkResult.Cancel) });
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					box.Choices(new UserSettings[] { new UserSettings(LinkResult.Abort), new UserSettings(LinkResult.Retry), new UserSettings(LinkResult.Ignore) });
					break;
				case MessageBoxButtons.YesNoCancel:
					box.Choices(new UserSettings[] { new UserSettings(LinkResult.Yes), new UserSettings(LinkResult.No), new UserSettings(LinkResult.Cancel) });
					break;
				case MessageBoxButtons.YesNo:
					box.Choices(new UserSettings[] { new UserSettings(LinkResult.Yes), new UserSettings(LinkResult.No) });
					break;
				case MessageBoxButtons.RetryCancel:
					box.Choices(new UserSettings[] { new UserSettings(LinkResult.Retry), new UserSettings(LinkResult.Cancel) });
					break;
				default:
					box.Choices(new UserSettings[] { new UserSettings(LinkResult.OK) });
					break;
			}
			// MessageBoxIcon.Error and Stop share Hand's value, Warning shares Exclamation's and
			// Information shares Asterisk's, so those names reach the matching cases too. A mapped
			// icon is stored through Alignment, while None and any other value clear the image
			// instead.
			switch (icon)
			{
				case MessageBoxIcon.Hand:
					box.Alignment(ConfigControl.Error);
					break;
				case MessageBoxIcon.Question:
					box.Alignment(ConfigControl.Question);
					break;
				case MessageBoxIcon.Exclamation:
					box.Alignment(ConfigControl.Warning);
					break;
				case MessageBoxIcon.Asterisk:
					box.Alignment(ConfigControl.Information);
					break;
				default:
					box.Icon(null);
					break;
			}
			// The default button is stored as a ButtonIndex, and OnFormLoad applies it through
			// SetSelection.
			box.Mode(ControlHelpers.ToButtonIndex(defaultButton));
			box.Owner(owner);
			box.Run();
			// Run has already stored the chosen result, so Result here returns the user's pick,
			// which ControlHelpers.ToDialogResult converts back.
			return ControlHelpers.ToDialogResult(box.Result());
		}

		private static void PositionForm(Form form, IWin32Window owner)
		{
			// Without an owner there is no parent window to center on, so the form is centered on
			// the screen; with an owner, the form centers on that window.
			if (owner == null)
			{
				DescriptionText.SetStartPosition(form, FormStartPosition.CenterScreen, 215, 180);
			}
			else
			{
				form.StartPosition = FormStartPosition.CenterParent;
			}
		}

		public LinkResult Run()
		{
			return Run(Owner());
		}

		private LinkResult Run(IWin32Window owner)
		{
			LinkResult dialogResult;
			LinkForm form = new LinkForm();
			try
			{
				// The form must be in info.Data before the load handler runs, because OnFormLoad
				// and the Links, ExtraLinks and ButtonLinks accessors read it from there.
				this.info.Data = form;
				form.AddLinkClicked(OnLinkClicked);
				Message.AttachLoadHandler(form, OnFormLoad, 'Ē', 271);
				ConfigException.SetRightToLeft(form, this.TextDirection(), '\u007F', 'P');
				ServiceConfig.SetRightToLeft(form, this.ShowHelp(), 261, 367);
				PositionForm(this.info.Data, owner);
				WinApiHelpers.ShowFormDialog(form, owner, 272, 324);
				// Cleared once the modal call returns, so the link accessors no longer treat the
				// form as live.
				this.info.Data = null;
				this.CheckedState(form.GetCheckState());
				// The result is read from a form control's tag, which is cast to UserSettings. A
				// tag of another type throws InvalidCastException, and the finally block still
				// disposes the form.
				this.Result(((UserSettings)MessageDialogs.GetControlTag(form, 220, 240)).Owner());
				dialogResult = this.Result();
			}
			finally
			{
				if (form != null)
				{
					// Runs whether the dialog returned normally or threw, so each Run call creates
					// and releases one form.
					form.Dispose();
				}
			}
			return dialogResult;
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Click events are passed on only when a LinkClicked handler is set; otherwise they
			// are dropped.
			if (this.info.LinkClicked != null)
			{
				MessageDialogs.RaiseLinkClicked(this.info.LinkClicked, sender, e, 'ϳ', 'Σ');
			}
		}

		/// <summary>
		/// Runs once the form loads. It copies every setting onto it between SuspendLayouts and
		/// ResumeLayouts so the form sees them as one batch.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e)
		{
			this.info.Data.SuspendLayouts();
			this.info.Data.SetSubtitle(this.Text());
			// Links added before Run sit on a detached LinkLabel. If HostLabel is not already the
			// form's primary link, each link is copied to that link, the detached label is
			// disposed, and HostLabel is repointed so later Links calls change the form directly.
			if (this.info.HostLabel != null && !SystemHelpers.AreEqual(this.info.HostLabel, this.info.Data.GetPrimaryLink(), 511, 'ǲ'))
			{
				foreach (LinkLabel.Link link in this.Links())
				{
					SystemHelpers.GetLinkCollection(this.info.Data.GetPrimaryLink(), '#', 122).Add(link);
				}
				Token.DisposeControl(this.info.HostLabel, '´', 216);
				this.info.HostLabel = this.info.Data.GetPrimaryLink();
			}
			this.info.Data.SetText(this.Caption());
			this.info.Data.SetDescription(this.Heading());
			this.info.Data.SetResults(this.Choices());
			this.info.Data.ApplyPageStyle(this.Alignment());
			// Icon, Banner and Context are applied only when they are non-null, so otherwise the
			// form keeps its own image or style.
			if (this.Icon() != null)
			{
				this.info.Data.SetHeaderImage(this.Icon());
			}
			this.info.Data.SetPage(this.Layout());
			if (this.Banner() != null)
			{
				this.info.Data.SetPreviewImage(this.Banner());
			}
			this.info.Data.SetFooter(this.Footer());
			// The same hand-off as for HostLabel, here between ExtraLinks and the form's secondary
			// link.
			if (this.info.TargetLabel != null && !SystemHelpers.AreEqual(this.info.TargetLabel, this.info.Data.GetSecondaryLink(), 158, '\u0093'))
			{
				foreach (LinkLabel.Link link in this.ExtraLinks())
				{
					SystemHelpers.GetLinkCollection(this.info.Data.GetSecondaryLink(), 'ȧ', 638).Add(link);
				}
				Token.DisposeControl(this.info.TargetLabel, '˧', 651);
				this.info.TargetLabel = this.info.Data.GetSecondaryLink();
			}
			this.info.Data.SetSelection(this.Mode());
			this.info.Data.SetCheckState(this.CheckedState());
			this.info.Data.SetCheckText(this.Description());
			this.info.Data.SetModified(this.IsDismissible());
			this.info.Data.SetLinkText(this.Detail());
			// The target label depends on IsDismissible, with ControlHelpers.Select choosing
			// between the tertiary link and GetLinkLabel. The same choice is repeated for the
			// comparison, the copy and the repoint, so all three must stay in step.
			if (this.info.FocusLabel != null && !SystemHelpers.AreEqual(this.info.FocusLabel, ControlHelpers.Select<StyledLinkLabel>(this.IsDismissible(), this.info.Data.GetTertiaryLink(), this.info.Data.GetLinkLabel()), 559, 'Ȣ'))
			{
				foreach (LinkLabel.Link link in this.ButtonLinks())
				{
					SystemHelpers.GetLinkCollection(ControlHelpers.Select<StyledLinkLabel>(this.IsDismissible(), this.info.Data.GetTertiaryLink(), this.info.Data.GetLinkLabel()), 'ƛ', 450).Add(link);
				}
				Token.DisposeControl(this.info.FocusLabel, 'ʋ', 743);
				this.info.FocusLabel = ControlHelpers.Select<StyledLinkLabel>(this.IsDismissible(), this.info.Data.GetTertiaryLink(), this.info.Data.GetLinkLabel());
			}
			this.info.Data.SetHasErrors(this.IsLinkEnabled());
			this.info.Data.SetTitle(this.Url());
			this.info.Data.SetHelpText(this.Hint());
			this.info.Data.SetDetailControl(this.FocusedControl());
			if (this.Context() != null)
			{
				this.info.Data.SetActiveStyle(this.Context());
			}
			this.info.Data.ResumeLayouts();
		}

		public FixedBlock76 Context()
		{
			return this.info.Style;
		}

		public IWin32Window Owner()
		{
			return this.info.Owner;
		}

		public void Owner(IWin32Window value)
		{
			this.info.Owner = value;
		}

		public string Text()
		{
			return this.text;
		}

		public void Text(string value)
		{
			this.text = value;
		}

		public LinkLabel.LinkCollection Links()
		{
			// The label is created on first use. Before Run there is no form, so a standalone
			// LinkLabel collects the links; while the form is live, its primary link is used
			// directly.
			if (this.info.HostLabel == null)
			{
				if (this.info.Data == null)
				{
					this.info.HostLabel = new LinkLabel();
				}
				else
				{
					this.info.HostLabel = this.info.Data.GetPrimaryLink();
				}
			}
			return SystemHelpers.GetLinkCollection(this.info.HostLabel, 'ã', 186);
		}

		public string Caption()
		{
			return this.info.Text;
		}

		public void Caption(string value)
		{
			this.info.Text = value;
		}

		public string Heading()
		{
			return this.heading;
		}

		public UserSettings[] Choices()
		{
			return this.info.Items;
		}

		public void Choices(UserSettings[] value)
		{
			this.info.Items = value;
		}

		public ConfigControl Alignment()
		{
			return this.alignment;
		}

		public void Alignment(ConfigControl value)
		{
			this.alignment = value;
		}

		public Image Icon()
		{
			return this.info.NormalImage;
		}

		public void Icon(Image value)
		{
			this.info.NormalImage = value;
		}

		public ConfigControl Layout()
		{
			return this.layout;
		}

		public Image Banner()
		{
			return this.info.HoverImage;
		}

		public string Footer()
		{
			return this.info.LinkData;
		}

		public LinkLabel.LinkCollection ExtraLinks()
		{
			// Works like Links, backed by TargetLabel and the form's secondary link.
			if (this.info.TargetLabel == null)
			{
				if (this.info.Data == null)
				{
					this.info.TargetLabel = new LinkLabel();
				}
				else
				{
					this.info.TargetLabel = this.info.Data.GetSecondaryLink();
				}
			}
			return SystemHelpers.GetLinkCollection(this.info.TargetLabel, 'ǡ', 440);
		}

		public ButtonIndex Mode()
		{
			return this.mode;
		}

		public void Mode(ButtonIndex value)
		{
			this.mode = value;
		}

		public RightToLeft TextDirection()
		{
			return this.textDirection;
		}

		public bool ShowHelp()
		{
			return this.showHelp;
		}

		public LinkResult Result()
		{
			return this.result;
		}

		public void Result(LinkResult value)
		{
			this.result = value;
		}

		public Control FocusedControl()
		{
			return this.focusedControl;
		}

		public CheckState CheckedState()
		{
			return this.info.CheckState;
		}

		public void CheckedState(CheckState value)
		{
			this.info.CheckState = value;
		}

		public string Description()
		{
			return this.info.Caption;
		}

		public bool IsDismissible()
		{
			return this.info.IsVisited;
		}

		public bool IsLinkEnabled()
		{
			return this.linkEnabled;
		}

		public string Detail()
		{
			return this.info.Tooltip;
		}

		public LinkLabel.LinkCollection ButtonLinks()
		{
			// Works like Links, but while the form is live the label is chosen by IsDismissible,
			// as in OnFormLoad.
			if (this.info.FocusLabel == null)
			{
				if (this.info.Data == null)
				{
					this.info.FocusLabel = new LinkLabel();
				}
				else
				{
					this.info.FocusLabel = ControlHelpers.Select<StyledLinkLabel>(this.IsDismissible(), this.info.Data.GetTertiaryLink(), this.info.Data.GetLinkLabel());
				}
			}
			return SystemHelpers.GetLinkCollection(this.info.FocusLabel, '®', 247);
		}

		public string Url()
		{
			return this.info.Key;
		}

		public string Hint()
		{
			return this.info.Target;
		}

		private static readonly IWin32Window defaultOwner;

		private string text;

		private string heading;

		private ConfigControl alignment;

		private ConfigControl layout;

		private RightToLeft textDirection;

		private bool showHelp;

		private LinkResult result;

		private Control focusedControl;

		private bool linkEnabled;

		private ButtonIndex mode = ButtonIndex.Button1;

		/// <summary>
		/// Holds most of the state shared with the form: owner, caption, choices, images, the three
		/// link labels, and the live form in Data while Run is active.
		/// </summary>
		private ControlHost.LinkLabelInfo info = new ControlHost.LinkLabelInfo();
	}
}

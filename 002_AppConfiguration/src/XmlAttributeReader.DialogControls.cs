/*
 * Holds the controls and settings of one configuration dialog as fields only, with no behaviour:
 * its buttons and link labels, layout panel, texts, link click handler, flags and colour.
 */
using System.Windows.Forms;
using System.Drawing;

namespace App.Configuration
{
  partial class XmlAttributeReader
  {
    internal sealed class DialogControls
    {
      /// <summary>
      /// Button array kept apart from the individually named button fields.
      /// </summary>
      internal MinSizeButton[] items;
		internal bool isEnabled;
      internal bool isVisible;
      internal Color borderColor;
      internal ConfigControl owner;
      internal string titleText;
      internal string linkText;
      internal LinkLabelLinkClickedEventHandler linkClicked;
      internal System.ComponentModel.IContainer components;
      internal TableLayoutPanel layoutPanel;
      internal StyledLinkLabel saveButton;
      internal StyledLinkLabel cancelButton;
      internal StyledLinkLabel helpButton;
      internal MinSizeButton closeButton;
      internal MinSizeButton browseButton;
      internal MinSizeButton resetButton;
      internal MinSizeButton applyButton;
      internal MinSizeButton refreshButton;
      internal MinSizeButton testButton;
      internal MinSizeButton copyButton;
      /// <summary>
      /// Sets nothing, so every field stays null, false or Color.Empty until other code assigns it.
      /// </summary>
      internal DialogControls() {}
    }
  }
}

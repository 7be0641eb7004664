using System;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace App.Configuration
{
	/// <summary>
	/// Outcome of an update run: ReadWrite when it succeeded, ReadOnly with the reason otherwise.
	/// </summary>
	public class Message
	{
		private AccessMode m_eMode;
		private string m_strText;

		/// <summary>
		/// The text stays null.
		/// </summary>
		public Message(AccessMode eMode)
			: this(eMode, null)
		{
		}

		public Message(AccessMode eMode, string strText)
		{
			m_eMode = eMode;
			m_strText = strText;
		}

		public AccessMode IsReadOnly
		{
			get { return m_eMode; }
		}

		/// <summary>
		/// Null when no reason was given.
		/// </summary>
		public string Text
		{
			get { return m_strText; }
		}

		/// <summary>
		/// Throws ArgumentNullException when text is null.
		/// </summary>
		[SecuritySafeCritical]
		internal static byte[] EncodeText(Encoding encoding, string text, int unused1, char unused2)
		{
			return encoding.GetBytes(text);
		}

		/// <summary>
		/// Load fires once, before the form is first shown.
		/// </summary>
		[SecuritySafeCritical]
		internal static void AttachLoadHandler(Form form, EventHandler handler, char unused1, int unused2)
		{
			form.Load += handler;
		}
	}
}

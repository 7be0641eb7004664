using System;

namespace App.Configuration
{
	public class MessageEventArgs : EventArgs
	{
		private Message m_cMessage;

		/// <summary>
		/// Kept as passed, so it may be null.
		/// </summary>
		public MessageEventArgs(Message cMessage)
		{
			m_cMessage = cMessage;
		}

		public Message Message
		{
			get { return m_cMessage; }
		}
	}
}

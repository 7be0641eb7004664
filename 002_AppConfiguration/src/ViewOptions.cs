/*
 * Holds the serializable display options stored inside a Document: a window block, an enabled
 * flag, label, subtitle, tooltip, and an index and name kept in a record. The constructor fills
 * the texts from ResourceDecoder entries.
 */
using System;

namespace App.Configuration
{
	[Serializable]
	internal sealed class ViewOptions
	{
		private FixedBlock1024 window;

		private bool enabled;

		private string label;

		private string subtitle;

		private string tooltip;

		/// <summary>
		/// Static, so it belongs to the type and is not written out with each serialized instance.
		/// </summary>
		internal static byte[] lookupTable;

		/// <summary>
		/// The index and name accessors read and write this record's members rather than fields of
		/// their own.
		/// </summary>
		private XPathQuery.DataRecord record;

		public FixedBlock1024 GetWindow()
		{
			return window;
		}

		public void SetWindow(FixedBlock1024 value)
		{
			window = value;
		}

		public void SetEnabled(bool value)
		{
			enabled = value;
		}

		public int GetIndex()
		{
			return record.Ⴈ;
		}

		public void SetIndex(int value)
		{
			record.Ⴈ = value;
		}

		public string GetLabel()
		{
			return label;
		}

		public void SetLabel(string value)
		{
			label = value;
		}

		public string GetName()
		{
			return record.Ⴍ;
		}

		public void SetName(string value)
		{
			record.Ⴍ = value;
		}

		public string GetSubtitle()
		{
			return subtitle;
		}

		public void SetSubtitle(string value)
		{
			subtitle = value;
		}

		public string GetTooltip()
		{
			return tooltip;
		}

		public void SetTooltip(string value)
		{
			tooltip = value;
		}

		public ViewOptions()
		{
			label = ResourceDecoder.ႥႠ(1043015736, 5, null);
			// Passes the same arguments as the label call, so the name and the label start out
			// equal.
			var obj = ResourceDecoder.ႥႠ(1043015736, 5, null);
			record.Ⴍ = (string) obj;
			subtitle = ResourceDecoder.ႥႠ(1043015737, 4, null);
			tooltip = ResourceDecoder.ႥႠ(1043015738, 7, null);
		}
	}
}

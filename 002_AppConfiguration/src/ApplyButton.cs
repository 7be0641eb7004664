using System.Windows.Forms;

namespace App.Configuration
{
	/// <summary>
	/// The details toggle of LinkForm; it only remembers whether the details are expanded.
	/// </summary>
	internal sealed class ApplyButton : Button
	{
		private bool expanded;

		public void SetExpanded(bool value)
		{
			expanded = value;
		}
	}
}

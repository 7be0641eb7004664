using System;

namespace App.Configuration
{
	/// <summary>
	/// Same shape as EventHandler but a distinct type, and the two do not convert into each other.
	/// </summary>
	public delegate void ChangeHandler(object sender, EventArgs e);
}

using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Configuration;
using Xunit;

public class MessageBoxTests
{
	// Runs show on an STA thread; once the box has been seen on two timer ticks (so OnShown has
	// run), press acts on it. Returns what show returned.
	static DialogResult Run(Func<DialogResult> show, Action<LinkForm> press)
	{
		DialogResult result = DialogResult.None;
		Exception error = null;
		var thread = new Thread(() =>
		{
			int seen = 0;
			var timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				LinkForm form = Application.OpenForms.OfType<LinkForm>().FirstOrDefault(f => f.Visible);
				if (form == null || ++seen < 2) return;
				timer.Stop();
				try { press(form); } catch (Exception ex) { error = ex; form.Close(); }
			};
			timer.Start();
			try { result = show(); } catch (Exception ex) { error = ex; }
			timer.Dispose();
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		Assert.True(thread.Join(30000), "box did not close");
		if (error != null) throw error;
		return result;
	}

	static Button[] Shown(LinkForm form) =>
		form.OkButton().Parent.Controls.Cast<Button>().Where(b => b.Visible).ToArray();

	static string Captions(LinkForm form) => string.Join(" ", Shown(form).Select(b => b.Text));

	[Fact]
	public void ShowWithIcon_ShowsTextCaptionButtonsAndReturnsPressedButton()
	{
		string seen = null;
		DialogResult result = Run(
			() => MessageDialogs.ShowWithIcon(null, "Save changes?", "Editor", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning),
			form =>
			{
				seen = form.GetPrimaryLink().Text + "|" + form.Text + "|" + Captions(form) + "|" + (form.ActiveStyle() == SoundCue.ClickCue());
				Shown(form).First(b => b.Text == "No").PerformClick();
			});
		Assert.Equal("Save changes?|Editor|Yes No Cancel|True", seen);
		Assert.Equal(DialogResult.No, result);
	}

	// Esc presses the Cancel choice, or the only choice of a one-button box; without either
	// it does nothing and closing the window otherwise gives Cancel.
	[Theory]
	[InlineData(MessageBoxButtons.OK, "OK", DialogResult.OK)]
	[InlineData(MessageBoxButtons.OKCancel, "OK Cancel", DialogResult.Cancel)]
	[InlineData(MessageBoxButtons.YesNoCancel, "Yes No Cancel", DialogResult.Cancel)]
	[InlineData(MessageBoxButtons.RetryCancel, "Retry Cancel", DialogResult.Cancel)]
	[InlineData(MessageBoxButtons.YesNo, "Yes No", DialogResult.Cancel)]
	[InlineData(MessageBoxButtons.AbortRetryIgnore, "Abort Retry Ignore", DialogResult.Cancel)]
	public void ButtonSet_EscOrCloseWithoutClick(MessageBoxButtons buttons, string captions, DialogResult expected)
	{
		string seen = null;
		DialogResult result = Run(() => LinkMessageBox.Show("t", "c", buttons, MessageBoxIcon.None), form =>
		{
			seen = Captions(form);
			typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { Keys.Escape });
			if (form.DialogResult == DialogResult.None) form.Close();
		});
		Assert.Equal(captions, seen);
		Assert.Equal(expected, result);
	}

	[Fact]
	public void DefaultButton_IsWhatEnterPresses()
	{
		DialogResult result = Run(
			() => MessageDialogs.ShowWithDefaultButton(null, "t", "c", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2),
			form => typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { Keys.Enter }));
		Assert.Equal(DialogResult.No, result);
	}
}

using System.Media;

namespace App.Configuration
{
	/// <summary>
	/// The sounds LinkForm plays when it is shown, one per icon style. The plain style has no
	/// cue, so MainCue is null and nothing is played.
	/// </summary>
	internal sealed class SoundCue : FixedBlock76
	{
		private static readonly SoundCue alt = new SoundCue(SystemSounds.Asterisk);

		private static readonly SoundCue hover = new SoundCue(SystemSounds.Question);

		private static readonly SoundCue click = new SoundCue(SystemSounds.Exclamation);

		private static readonly SoundCue error = new SoundCue(SystemSounds.Hand);

		private static readonly SoundCue startup = new SoundCue(SystemSounds.Beep);

		private readonly SystemSound sound;

		private SoundCue(SystemSound sound)
		{
			this.sound = sound;
		}

		public void Refresh()
		{
			sound.Play();
		}

		public static FixedBlock76 MainCue()
		{
			return null;
		}

		public static FixedBlock76 AltCue()
		{
			return alt;
		}

		public static FixedBlock76 HoverCue()
		{
			return hover;
		}

		public static FixedBlock76 ClickCue()
		{
			return click;
		}

		public static FixedBlock76 ErrorCue()
		{
			return error;
		}

		public static FixedBlock76 StartupCue()
		{
			return startup;
		}
	}
}

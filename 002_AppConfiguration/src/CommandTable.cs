using System.Configuration;
using System.Diagnostics;
using System.Resources;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	/// <summary>
	/// Fixed table of the updater's command-line options. It is built once by the static
	/// constructor and only read afterwards.
	/// </summary>
	internal sealed class CommandTable
	{
		/// <summary>
		/// Readers should treat the array as read-only. Readonly only fixes the reference, so code
		/// that writes to an element changes the table for every caller.
		/// </summary>
		internal static readonly XmlNodeBase[] Entries;

		public CommandTable()
		{
		}

		/// <summary>
		/// The static constructor runs once, before the first use of CommandTable. If it throws,
		/// the runtime raises TypeInitializationException on every later access to the type, so a
		/// failing lookup here makes the whole table unusable.
		/// </summary>
		[SecuritySafeCritical]
		static CommandTable()
		{
			// Bootstrap.Initialize is called before any string lookup below. Keep it first,
			// because the lookup helpers are only called after it and may rely on it.
			Bootstrap.Initialize();

			// The size must match the highest index filled below plus one. Adding an option means
			// raising this count, or the new assignment throws IndexOutOfRangeException. Any slot
			// left unfilled stays null.
			XmlNodeBase[] entries = new XmlNodeBase[26];

			// Options built with ArgumentKind.Switch and false in the flag position are wrapped in
			// PackageInfoWrapper. Other switch entries are stored unwrapped, for example entry 20,
			// and entry 23, which passes true.
			entries[0] = new PackageInfoWrapper(new RegistryInstallInfo(
				DomainHelper.ResolveString(null, 6, 1621843746),
				RegistryInstallInfo.DecryptString('\u0012', 1640684577, null, 3),
				ItemSet.LookupString(1999540727, 13, 8),
				false, ArgumentKind.Switch,
				ItemSet.LookupString(1999540513, 14, 6),
				null, ArgumentMode.Normal));

			entries[1] = new PackageInfoWrapper(new RegistryInstallInfo(
				DomainHelper.ResolveString(null, 5, 1621843745),
				RegistryInstallInfo.DecryptString('¢', 1640684576, null, 2),
				ItemSet.LookupString(1999540734, 12, 1),
				false, ArgumentKind.Toggle,
				ItemSet.LookupString(1999540515, 11, 4),
				null, ArgumentMode.Normal));

			// ValueInfo takes five strings and no kind or mode, unlike RegistryInstallInfo.
			entries[2] = new ValueInfo(
				DescriptionText.ReadText(1043016549, 3, null),
				DescriptionText.ReadString(940090693, null, 5),
				DomainHelper.ResolveString(null, 4, 1621843761),
				ItemSet.LookupString(1999540728, 10, 7),
				ItemSet.LookupString(1999540512, 0, 7));

			entries[3] = new PluginInfo(
				DescriptionText.ReadString(940090710, null, 6),
				DomainHelper.ResolveString(null, 1, 1621843664),
				RegistryInstallInfo.DecryptString('G', 1640684598, null, 3));

			// This constructor form takes no explicit list of allowed modes and passes null for
			// the sixth argument. Entry 5 differs only in supplying a string there.
			entries[4] = new RegistryInstallInfo(
				DescriptionText.ReadText(1043016528, 8, null),
				DescriptionText.ReadString(940090673, null, 3),
				DomainHelper.ResolveString(null, 7, 1621843694),
				true, ArgumentKind.Parameter,
				null,
				null, ArgumentMode.Normal);

			entries[5] = new RegistryInstallInfo(
				DescriptionText.ReadText(1043016626, 0, null),
				DescriptionText.ReadString(940090640, null, 2),
				DomainHelper.ResolveString(null, 8, 1621843624),
				true, ArgumentKind.Parameter,
				DomainHelper.ResolveString(null, 4, 1621843548),
				null, ArgumentMode.Normal);

			entries[6] = new RegistryInstallInfo(
				ResourceStrings2.DecodeString(null, 644007093, 7),
				ProductDescriptor.DecodeLookupString(null, 5, 749893608),
				DescriptionText.ReadText(1043016623, 5, null),
				true, ArgumentKind.Parameter,
				DescriptionText.ReadText(1043016677, 6, null),
				null, ArgumentMode.Normal);

			// The ArgumentMode array lists the modes in which this option is accepted. Here only
			// Elevated is allowed, while entries 8 and 10 also allow Normal.
			entries[7] = new RegistryInstallInfo(
				RegistryInstallInfo.DecryptString('Ã', 1640684665, null, 4),
				ItemSet.LookupString(1999540573, 14, 1),
				ResourceStrings2.DecodeString(null, 644007065, 3),
				ProductDescriptor.DecodeLookupString(null, 7, 749893586),
				new ArgumentMode[] { ArgumentMode.Elevated },
				true, ArgumentKind.Parameter,
				DescriptionText.ReadText(1043016642, 8, null),
				null, ArgumentMode.Normal);

			// The second lookup repeats the key used by entry 7 with a different middle argument.
			// The fourth argument is identical to entry 7's, so the two options share that text.
			entries[8] = new RegistryInstallInfo(
				RegistryInstallInfo.DecryptString('ñ', 1640684614, null, 3),
				ItemSet.LookupString(1999540573, 0, 1),
				ResourceStrings2.DecodeString(null, 644007067, 1),
				ProductDescriptor.DecodeLookupString(null, 7, 749893586),
				new ArgumentMode[] { ArgumentMode.Normal, ArgumentMode.Elevated },
				true, ArgumentKind.Parameter,
				DescriptionText.ReadText(1043016651, 1, null),
				null, ArgumentMode.Normal);

			entries[9] = new RegistryInstallInfo(
				ProductDescriptor.DecodeLookupString(null, 8, 749892631),
				DescriptionText.ReadText(1043016726, 7, null),
				DescriptionText.ReadString(940090849, null, 8),
				DomainHelper.ResolveString(null, 1, 1621843456),
				new ArgumentMode[] { ArgumentMode.Elevated },
				true, ArgumentKind.Parameter,
				RegistryInstallInfo.DecryptString('\u0003', 1640684724, null, 8),
				null, ArgumentMode.Normal);

			entries[10] = new RegistryInstallInfo(
				DomainHelper.ResolveString(null, 1, 1621843518),
				DescriptionText.ReadText(1043016727, 6, null),
				DescriptionText.ReadString(940090863, null, 6),
				DomainHelper.ResolveString(null, 7, 1621843462),
				new ArgumentMode[] { ArgumentMode.Normal, ArgumentMode.Elevated },
				true, ArgumentKind.Parameter,
				RegistryInstallInfo.DecryptString('\u0016', 1640684735, null, 3),
				null, ArgumentMode.Normal);

			entries[11] = new RegistryInstallInfo(
				DescriptionText.ReadText(1043016716, 5, null),
				DescriptionText.ReadString(940090791, null, 8),
				DomainHelper.ResolveString(null, 6, 1621843430),
				RegistryInstallInfo.DecryptString('÷', 1640684690, null, 5),
				new ArgumentMode[] { ArgumentMode.Elevated },
				true, ArgumentKind.Parameter,
				ProductDescriptor.DecodeLookupString(null, 7, 749892608),
				null, ArgumentMode.Normal);

			entries[12] = new RegistryInstallInfo(
				ResourceStrings2.DecodeString(null, 644007000, 0),
				ProductDescriptor.DecodeLookupString(null, 5, 749892697),
				DomainHelper.ResolveString(null, 0, 1621843424),
				DescriptionText.ReadString(940090806, null, 6),
				new ArgumentMode[] { ArgumentMode.Elevated },
				true, ArgumentKind.Parameter,
				ProductDescriptor.DecodeLookupString(null, 5, 749892610),
				null, ArgumentMode.Normal);

			entries[13] = new RegistryInstallInfo(
				RegistryInstallInfo.DecryptString('t', 1640684742, null, 6),
				ItemSet.LookupString(1999540581, 12, 1),
				ResourceStrings2.DecodeString(null, 644006988, 7),
				ProductDescriptor.DecodeLookupString(null, 4, 749892674),
				new ArgumentMode[] { ArgumentMode.Elevated },
				true, ArgumentKind.Parameter,
				ProductDescriptor.DecodeLookupString(null, 0, 749892615),
				null, ArgumentMode.Normal);

			entries[14] = new PackageInfoWrapper(new RegistryInstallInfo(
				DescriptionText.ReadString(940090772, null, 8),
				DomainHelper.ResolveString(null, 1, 1621843348),
				RegistryInstallInfo.DecryptString('Û', 1640684834, null, 8),
				false, ArgumentKind.Switch,
				RegistryInstallInfo.DecryptString('\u0013', 1640684819, null, 2),
				null, ArgumentMode.Normal));

			entries[15] = new PackageInfoWrapper(new RegistryInstallInfo(
				RegistryInstallInfo.DecryptString('®', 1640684877, null, 5),
				ItemSet.LookupString(1999540357, 9, 6),
				ResourceStrings2.DecodeString(null, 644006932, 4),
				false, ArgumentKind.Switch,
				ResourceStrings2.DecodeString(null, 644007388, 7),
				null, ArgumentMode.Normal));

			// From here to entry 22, the flag argument is false. The non-null string arrays in
			// entries 18 and 19 name the only options each may be combined with.
			entries[16] = new RegistryInstallInfo(
				ResourceStrings2.DecodeString(null, 644007346, 0),
				ProductDescriptor.DecodeLookupString(null, 2, 749892765),
				DescriptionText.ReadText(1043016829, 4, null),
				false, ArgumentKind.Parameter,
				DescriptionText.ReadText(1043016886, 2, null),
				null, ArgumentMode.Normal);

			// This is the first entry whose last argument is Elevated rather than Normal.
			entries[17] = new RegistryInstallInfo(
				ProductDescriptor.DecodeLookupString(null, 2, 749892862),
				DescriptionText.ReadText(1043016851, 8, null),
				DescriptionText.ReadString(940090472, null, 6),
				false, ArgumentKind.Parameter,
				DescriptionText.ReadString(940090401, null, 2),
				null, ArgumentMode.Elevated);

			// Entry 18 lists 1043016913 among its partners, and entry 19 below uses the same
			// lookup as its first string. Changing entry 19's first string therefore breaks this
			// pairing unless the list is updated too.
			entries[18] = new RegistryInstallInfo(
				DescriptionText.ReadText(1043016952, 2, null),
				DescriptionText.ReadString(940090377, null, 1),
				DomainHelper.ResolveString(null, 1, 1621843364),
				false, ArgumentKind.Parameter,
				DomainHelper.ResolveString(null, 2, 1621843299),
				new string[]
				{
					DescriptionText.ReadString(940090594, null, 1),
					DescriptionText.ReadText(1043016913, 2, null)
				},
				ArgumentMode.Elevated);

			entries[19] = new RegistryInstallInfo(
				DescriptionText.ReadText(1043016913, 2, null),
				ProductDescriptor.DecodeLookupString(null, 1, 749892847),
				DescriptionText.ReadText(1043016906, 6, null),
				false, ArgumentKind.Parameter,
				ItemSet.LookupString(1999540513, 3, 6),
				new string[]
				{
					DescriptionText.ReadString(940090592, null, 3)
				},
				ArgumentMode.Normal);

			entries[20] = new RegistryInstallInfo(
				DescriptionText.ReadString(940090593, null, 2),
				ResourceStrings2.DecodeString(null, 644007329, 5),
				ProductDescriptor.DecodeLookupString(null, 8, 749892801),
				false, ArgumentKind.Switch,
				ItemSet.LookupString(1999540517, 2, 2),
				null, ArgumentMode.Normal);

			entries[21] = new PackageInfoWrapper(new RegistryInstallInfo(
				ResourceStrings2.DecodeString(null, 644007307, 6),
				ProductDescriptor.DecodeLookupString(null, 6, 749892883),
				DescriptionText.ReadText(1043016973, 5, null),
				false, ArgumentKind.Switch,
				DescriptionText.ReadText(1043017027, 0, null),
				null, ArgumentMode.Normal));

			entries[22] = new ValueInfo(
				DescriptionText.ReadText(1043017128, 2, null),
				DescriptionText.ReadString(940090619, null, 1),
				DomainHelper.ResolveString(null, 4, 1621843214),
				DescriptionText.ReadText(1043016968, 0, null),
				DescriptionText.ReadText(1043017025, 2, null));

			entries[23] = new RegistryInstallInfo(
				ItemSet.LookupString(1999540390, 5, 6),
				ResourceStrings2.DecodeString(null, 644007295, 1),
				ProductDescriptor.DecodeLookupString(null, 1, 749892866),
				true, ArgumentKind.Switch,
				ProductDescriptor.DecodeLookupString(null, 8, 749892935),
				null, ArgumentMode.Normal);

			// Unlike the other wrapped switches, this entry passes null for the fifth argument.
			entries[24] = new PackageInfoWrapper(new RegistryInstallInfo(
				ResourceStrings2.DecodeString(null, 644007260, 7),
				ProductDescriptor.DecodeLookupString(null, 0, 749893028),
				DescriptionText.ReadText(1043017119, 1, null),
				false, ArgumentKind.Switch,
				null,
				null, ArgumentMode.Normal));

			// The last slot is a ProductDescriptor built from three strings. It has no kind or
			// mode of its own.
			entries[25] = new ProductDescriptor(
				DomainHelper.ResolveString(null, 7, 1621843224),
				RegistryInstallInfo.DecryptString('ÿ', 1640684889, null, 7),
				ItemSet.LookupString(1999540429, 11, 6));

			// The static field is assigned only after every slot is filled. As a result, no reader
			// sees a partly filled array.
			Entries = entries;
		}
	}
}

/*
 * Turns arbitrary text into a single path segment and, through Revert, into a folder path ending
 * with a looked-up suffix. The static constructor builds two character sets from the characters
 * returned by SystemHelpers.InvalidPathCharacters, each extended with extra characters. Apply
 * strips a configured prefix, rewrites and trims the text, and replaces every character of the
 * name set with an underscore. Revert builds on Apply and rejects input that Apply reduces to
 * nothing.
 */
using System;
using System.IO;
using System.Text;

namespace App.Configuration
{
    /// <summary>
    /// This class provides some methods for converting path to valid paths
    /// </summary>
    public class SafePath : ITextTransform
    {
        private static readonly char[] InvalidNameChars;
        private static readonly char[] InvalidPathChars;
        private StringUtil.ItemDetail detail;

        public SafePath()
        {
        }

        [System.Security.SecuritySafeCritical]
        static SafePath()
        {
            Bootstrap.Initialize();
            char[] invalidChars = SystemHelpers.InvalidPathCharacters('ȳ', 534) as char[];

            // The copied characters fill the front; the two extra slots at the end hold '?' and
            // '*'.
            int length = invalidChars.Length + 2;
            InvalidPathChars = new char[length];
            DomainHelper.CopyArrayRange(invalidChars, 0, InvalidPathChars, 0, invalidChars.Length, 998, 965);
            InvalidPathChars[length - 1] = '*';
            InvalidPathChars[length - 2] = '?';

            // The name set also adds ':' and '\\', so drive and directory separators inside a
            // single name are replaced too.
            length = invalidChars.Length + 4;
            InvalidNameChars = new char[length];
            DomainHelper.CopyArrayRange(invalidChars, 0, InvalidNameChars, 0, invalidChars.Length, 189, 158);
            InvalidNameChars[length - 1] = ':';
            InvalidNameChars[length - 2] = '\\';
            InvalidNameChars[length - 3] = '*';
            InvalidNameChars[length - 4] = '?';
        }

        /// <summary>
        /// This method convert the given path to a valid folder path.
        /// </summary>
        /// <param name="path">string path</param>
        /// <returns> extended path </returns>
        public string Revert(string path)
        {
            path = Apply(path);
            // Input that Apply reduces to an empty string, including null, raises an error instead
            // of returning.
            if (PackageInfoWrapper.MeasureLength(path, 965, 966) <= 0)
                throw new WinApiHelpers(ProductDescriptor.DecodeLookupString(null, 4, 749892070));
            // The suffix is appended only when missing, so input that already ends with it keeps a
            // single copy.
            if (!PathOpener.EndsWithText(path, ItemSet.LookupString(1999542203, 0, 1), 525, 547))
                path = StringJoiner.Concat(path, ItemSet.LookupString(1999542206, 3, 4), 228, 216);
            return path;
        }

        public string Apply(string path)
        {
            if (path == null)
                return string.Empty;

            string normalized = GradientButton.NormalizeText(path, 'ɉ', 588) as string;
            // The prefix test uses the normalized text, but the cut is made on the original path
            // by the prefix's length, and only a match at position 0 removes anything.
            if (detail.Prefix != null && PathRootParser.IndexOfSegment(normalized, detail.Prefix, 869, 775) == 0)
                path = SubstringReader.Substring(path, PackageInfoWrapper.MeasureLength(detail.Prefix, 621, 622), 572, 564);

            path = UpdateCheckForm.ReplaceAll(path, DescriptionText.GetText(940089485, null, 2), ItemSet.LookupString(1999542203, 5, 1), 204, 153);
            path = PathRootParser.ExtractRoot(path);

            // Leading and trailing '/' are removed one character at a time; "//a/b/" becomes
            // "a/b".
            while (PackageInfoWrapper.MeasureLength(path, 311, 308) > 0 && ValueReader.GetCharAt(path, 0, 663, '˂') == '/')
                path = DomainHelper.RemoveSubstring(path, 0, 1, '\u00A0', 222);

            while (PackageInfoWrapper.MeasureLength(path, 697, 698) > 0 && ValueReader.GetCharAt(path, PackageInfoWrapper.MeasureLength(path, 377, 378) - 1, 609, 'ȴ') == '/')
                path = DomainHelper.RemoveSubstring(path, PackageInfoWrapper.MeasureLength(path, 773, 774) - 1, 1, 'Ʃ', 471);

            // Each pass removes only the first character of the match, then searches again from
            // the start until no match remains.
            int index = path.IndexOf(DescriptionText.GetString(1043016067, 6, null));
            while (index >= 0)
            {
                path = path.Remove(index, 1);
                index = path.IndexOf(DescriptionText.GetString(1043016067, 6, null));
            }

            return ReplaceInvalidChars(path, '_');
        }

        private static string ReplaceInvalidChars(string path, char replacement)
        {
            int index = SymmetricCipher.FindFirstIndex(path, InvalidNameChars, 594, 586);
            if (index >= 0)
            {
                StringBuilder stringBuilder = new StringBuilder(path);
                // The scan reads the unchanged path while writes go to the builder; each
                // replacement is one character for one, so positions in both stay aligned.
                while (index >= 0)
                {
                    XmlNodeBase.FillCharacters(stringBuilder, index, replacement, 445, 'Ƃ');
                    if (index < PackageInfoWrapper.MeasureLength(path, 565, 566))
                        index = ItemConverter.IndexOfAny(path, InvalidNameChars, index + 1, 218, 'Å');
                    else
                        index = -1;
                }
                path = stringBuilder.ToString();
            }

            // The length limit is checked after replacement, and longer results raise
            // PathTooLongException.
            if (path.Length > 65535)
                throw new PathTooLongException();
            return path;
        }
    }
}

/*
 * Thin internal wrappers over framework calls for formatting exception text, reading the clock,
 * testing strings and objects, and reading control or drawing properties. Most take key and
 * selector arguments; AreEqual is the only one whose result depends on them.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
namespace App.Configuration
{
    internal static class SystemHelpers
    {
        /// <summary>
        /// Gets the text associated with an exception. For an AggregateException with a single inner exception, the text of that inner exception is returned;
        ///  with several inner exceptions, the texts of the first 5 are joined.
        /// </summary>
        /// <param name="ex">System.Exception</param>
        internal static string DescribeException(Exception ex)
        {
            ReadOnlyCollection<Exception> inner;
            if (ex is AggregateException)
            {
                // The aggregate is first passed through UserSettings2.UnwrapAggregate, and the
                // result replaces ex, so with no inner exceptions the unwrapped aggregate's own
                // Message is returned.
                AggregateException aggregate = UserSettings2.UnwrapAggregate(ex as AggregateException, 981, 929);
                ex = aggregate;
                inner = aggregate.InnerExceptions;
                switch (inner.Count)
                {
                    case 0: return ex.Message;
                    // Recursion also unwraps nested aggregates: one inner aggregate holding three
                    // exceptions yields those three texts joined.
                    case 1: return DescribeException(inner[0]);
                    default:
                        // The separator comes from RegistryInstallInfo.DecryptString with these
                        // fixed arguments.
                        string separator = RegistryInstallInfo.DecryptString(')', 1640683565, null, 7);
                        // Each inner text is described recursively, and only the first five are
                        // kept, so seven inner exceptions give five joined parts.
                        return string.Join(separator, inner.Take(5).Select(ex2 => DescribeException(ex2)));
                }
            }//	if (ex is System.AggregateException)
            else return ex.Message;
        }

        [SecuritySafeCritical]
        internal static DateTime CurrentTime(char key, char selector)
        {
            return DateTime.Now;
        }

        internal static bool IsBlank(string targetString, char key, int selector)
        {
            return string.IsNullOrEmpty(targetString);
        }

        [SecuritySafeCritical]
        internal static bool AreEqual(object otherStr, object targetStr, int key, char selector)
        {
            // With key 8 and selector 5, the XOR is 13, so references are compared; any other
            // result calls Equals, which throws if otherStr is null.
            if ((selector ^ key) - 13 == 0)
                return ((otherStr == targetStr));
            else if ((selector ^ key) - 13 == 1)
                return otherStr.Equals(targetStr);
            else return otherStr.Equals(targetStr);
        }

        internal static char[] InvalidPathCharacters(char key, int selector)
        {
            return Path.GetInvalidPathChars();
        }

        /// <summary>
        /// Gets the LinkCollection
        /// </summary>
        internal static LinkLabel.LinkCollection GetLinkCollection(LinkLabel sender, char key, int selector)
            => sender.Links as LinkLabel.LinkCollection;

        internal static int GetRectangleHeight(ref Rectangle bound, char key, int selector)
            => bound.Height;

        internal static void ResetGraphicsClip(Graphics sender, short key, char selector)
            => sender.ResetClip();
    }
}

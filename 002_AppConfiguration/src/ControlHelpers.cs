/*
 * Maps link-dialog results and default-button choices onto localized caption text, WinForms
 * DialogResult values and button indices, and wraps a few single framework calls. Each mapping is
 * a self-contained switch or if-chain, so they share no state and need no call order. Each one
 * ends in a fallback that catches any value its branches do not name.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace App.Configuration
{
    internal static class ControlHelpers
    {
        /// <summary>
        /// Both whenTrue and whenFalse are evaluated by the caller before this runs, so unlike an
        /// inline conditional neither side is skipped.
        /// </summary>
        public static T Select<T>(bool condition, T whenTrue, T whenFalse)
        {
            return condition ? whenTrue : whenFalse;
        }
        /// <summary>
        /// Any result value not listed, including an out-of-range cast integer, falls through to
        /// the default caption text.
        /// </summary>
        public static string ToMessageText(LinkResult result)
        {
            switch (result)
            {
            case LinkResult.OK:
                return LocalizedResources.GetText11();

            case LinkResult.Cancel:
                return LocalizedResources.GetText02();

            case LinkResult.Close:
                return LocalizedResources.GetText03();

            case LinkResult.Yes:
                return LocalizedResources.GetText13();

            case LinkResult.No:
                return LocalizedResources.GetText09();

            case LinkResult.YesToAll:
                return LocalizedResources.GetText14();

            case LinkResult.NoToAll:
                return LocalizedResources.GetText10();

            case LinkResult.Abort:
                return LocalizedResources.GetText01();

            case LinkResult.Retry:
                return LocalizedResources.GetText12();

            case LinkResult.Ignore:
                return LocalizedResources.GetText07();

            case LinkResult.Continue:
                return LocalizedResources.GetText05();

            default:
                return LocalizedResources.GetText08();
            }
        }
        /// <summary>
        /// Several results collapse onto one DialogResult: Close becomes Cancel, YesToAll becomes
        /// Yes, NoToAll becomes No and Continue becomes OK. Callers therefore cannot tell those
        /// pairs apart afterwards. Unlisted values give None.
        /// </summary>
        public static DialogResult ToDialogResult(LinkResult result)
        {
            switch (result)
            {
            case LinkResult.OK:
                return DialogResult.OK;

            case LinkResult.Cancel:
                return DialogResult.Cancel;

            case LinkResult.Close:
                return DialogResult.Cancel;

            case LinkResult.Yes:
                return DialogResult.Yes;

            case LinkResult.No:
                return DialogResult.No;

            case LinkResult.YesToAll:
                return DialogResult.Yes;

            case LinkResult.NoToAll:
                return DialogResult.No;

            case LinkResult.Abort:
                return DialogResult.Abort;

            case LinkResult.Retry:
                return DialogResult.Retry;

            case LinkResult.Ignore:
                return DialogResult.Ignore;

            case LinkResult.Continue:
                return DialogResult.OK;

            default:
                return DialogResult.None;
            }
        }
        /// <summary>
        /// The chain is checked in order, so any value other than Button1 or Button2 returns None
        /// unless it is exactly Button3.
        /// </summary>
        public static ButtonIndex ToButtonIndex(MessageBoxDefaultButton button)
        {
            if (button == MessageBoxDefaultButton.Button1)
            {
                return ButtonIndex.Button1;
            }
            if (button == MessageBoxDefaultButton.Button2)
            {
                return ButtonIndex.Button2;
            }
            if (button != MessageBoxDefaultButton.Button3)
            {
                return ButtonIndex.None;
            }
            return ButtonIndex.Button3;
        }
        /// <summary>
        /// Replaces the algorithm's current key with a freshly generated random one.
        /// </summary>
        internal static void FillKeys(SymmetricAlgorithm algorithm, char tag, short code)
        {
            algorithm.GenerateKey();
        }
        internal static void ApplySize(Control control, Size size, char tag, short code)
        {
            control.Size = size;
        }
        /// <summary>
        /// The result is negative when end precedes start: with start at 10:00 and end at 09:30, it
        /// is minus thirty minutes.
        /// </summary>
        internal static TimeSpan GetElapsed(DateTime end, DateTime start, short code, int tag)
        {
            return end - start;
        }
        internal static void SetTransparentColor(ImageList imageList, Color color, short code, char tag)
        {
            imageList.TransparentColor = color;
        }
    }
}

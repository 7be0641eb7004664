/*
 * Strips the root from a file path, handling paths that begin with a separator and paths that
 * begin with a drive letter. It also offers thin static forwarders to Windows Forms, stream, text,
 * collection and web-request members. ExtractRoot reads characters and lengths through helper
 * classes. Each forwarder makes one framework call, and only SetSize uses its extra arguments.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
  public abstract class PathRootParser
  {
    /// <summary>
    /// The internal constructor limits subclassing to this assembly.
    /// </summary>
    internal PathRootParser()
    {
    }

    /// <summary>
    /// Returns null for null input. The path comes back unchanged when it is empty, is a lone
    /// separator, starts with only one separator, or is neither separator-led nor drive-prefixed.
    /// </summary>
    public static string ExtractRoot(string path)
    {
      if (path == null)
        return null;
      if (PackageInfoWrapper.MeasureLength(path, 214, 213) <= 0)
        return path;
      if (ValueReader.GetCharAt(path, 0, 726, 'ʃ') == '\\' || ValueReader.GetCharAt(path, 0, 408, 'Ǎ') == '/')
      {
        if (PackageInfoWrapper.MeasureLength(path, 101, 102) <= 1)
          return path;
        if (ValueReader.GetCharAt(path, 1, 659, 'ˆ') != '\\' && ValueReader.GetCharAt(path, 1, 380, 'ĩ') != '/')
          return path;
        int index = 2;
        // Counts the separators still to find after the leading pair. The second one ends the
        // scan, as in a server-and-share path.
        int remaining = 2;
        while (index < PackageInfoWrapper.MeasureLength(path, 710, 709))
        {
          if (ValueReader.GetCharAt(path, index, 418, 'Ƿ') == '\\' || ValueReader.GetCharAt(path, index, 753, 'ʤ') == '/')
          {
            if (--remaining <= 0)
              return SubstringReader.Substring(path, index, 726, 734);
            ++index;
          }
          else if (++index >= PackageInfoWrapper.MeasureLength(path, 118, 117))
          {
            // Reached when the path ends before a second separator is found.
            return ResourceDecoder.Decode(1043015742, 3, null);
          }
        }
        return ResourceDecoder.Decode(1043015742, 3, null);
      }
      // With a drive prefix, "C:\dir\f" loses three characters and yields "dir\f", while "C:f"
      // loses two and yields "f".
      if (path.Length > 1 && path[1] == ':')
      {
        int rootLength = 2;
        if (path.Length > 2 && (path[2] == '\\' || path[2] == '/'))
          rootLength = 3;
        return path.Remove(0, rootLength);
      }
      return path;
    }

    [SecuritySafeCritical]
    internal static string GetProductName(char key, char salt)
    {
      return Application.ProductName;
    }

    [SecuritySafeCritical]
    internal static void FlushStream(Stream stream, int key, int salt)
    {
      stream.Flush();
    }

    [SecuritySafeCritical]
    internal static void SeekStream(Stream stream, long position, int key, short salt)
    {
      stream.Position = position;
    }

    [SecuritySafeCritical]
    internal static int IndexOfSegment(string text, string segment, int key, short salt)
    {
      return text.IndexOf(segment);
    }

    [SecuritySafeCritical]
    internal static void SetSize(ref Size size, int value, int key, short selector)
    {
      // Selector XOR key, minus 98, chooses the member. With key 0, selector 98 sets Width and 99
      // sets Height. Any other result leaves size unchanged.
      switch ((selector ^ key) - 98)
      {
        case 0:
          size.Width = value;
          break;
        case 1:
          size.Height = value;
          break;
      }
    }

    [SecuritySafeCritical]
    internal static int GetTextLength(TextBoxBase textBox, int key, short salt)
    {
      return textBox.TextLength;
    }

    [SecuritySafeCritical]
    internal static int AddItem(ArrayList list, object item, int key, int salt)
    {
      return list.Add(item);
    }

    [SecuritySafeCritical]
    internal static string ReadAllText(TextReader reader, short key, short salt)
    {
      return reader.ReadToEnd();
    }

    [SecuritySafeCritical]
    internal static WebHeaderCollection GetHeaders(WebRequest request, int key, char salt)
    {
      return request.Headers;
    }

    [SecuritySafeCritical]
    internal static void AddHeader(WebHeaderCollection headers, string header, int key, char salt)
    {
      headers.Add(header);
    }
  }
}

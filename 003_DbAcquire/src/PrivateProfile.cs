/*
 * Reads and writes single key values in an INI-style text file using only managed file calls. The
 * reader scans line by line, tracking the latest section header, and takes the first matching key
 * found under a matching header. The writer loads every line and replaces the first matching key
 * in the first matching section. Otherwise it inserts the key after that section's last non-blank
 * line, or appends a new section at the end. Both compare names ordinally ignoring case, and the
 * writer rewrites the whole file on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DbAcquire
{
    /// <summary>
    /// Reads and writes one key of an INI file (KofaxSource.ini) as the kernel32 profile-string
    /// calls did, on any platform: sections and keys are matched without regard to case, other
    /// lines are kept, and a missing file, section or key gives the default.
    /// </summary>
    internal static class PrivateProfile
    {
        public static int GetPrivateProfileString(string section, string key,
            string def, StringBuilder retVal, int size, string filePath)
        {
            // The default stands unless a matching key is found, so a missing file leaves it
            // unchanged.
            string value = def;
            // Holds the name of the section the current line belongs to; it stays null for lines
            // above the first header.
            string current = null;
            if (File.Exists(filePath))
            {
                foreach (string raw in File.ReadAllLines(filePath))
                {
                    string line = raw.Trim();
                    // Requiring eq > 0 means a line starting with '=' is never read as a key.
                    int eq = line.IndexOf('=');
                    // A bracketed line is taken as a header even if it contains '='.
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        current = line.Substring(1, line.Length - 2).Trim();
                    }
                    else if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        // Only the first match is used; later copies of the key, in the same or a
                        // repeated section, are ignored.
                        value = line.Substring(eq + 1).Trim();
                        break;
                    }
                }
            }
            // Truncation leaves room for a terminator, so size must be at least 1. With size 5,
            // "abcdefg" becomes "abcd" and 4 is returned.
            if (value.Length > size - 1)
            {
                value = value.Substring(0, size - 1);
            }
            // Clears the buffer so the result replaces what the caller passed in rather than
            // extending it.
            retVal.Length = 0;
            retVal.Append(value);
            // Returns the number of characters copied, not counting any terminator.
            return value.Length;
        }

        public static long WritePrivateProfileString(string section,
            string key, string val, string filePath)
        {
            List<string> lines = new List<string>();
            if (File.Exists(filePath))
            {
                lines.AddRange(File.ReadAllLines(filePath));
            }
            // sectionline marks the header of the first matching section. insert is the line after
            // its last non-blank line, which is where a new key goes.
            int sectionline = -1;
            int insert = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // Reaching the next header after the target section ends the search, so only
                    // the first matching section is examined.
                    if (sectionline >= 0)
                    {
                        break;
                    }
                    if (string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                    {
                        sectionline = i;
                        insert = i + 1;
                    }
                }
                else if (sectionline >= 0 && line.Length > 0)
                {
                    insert = i + 1;
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        // The line is rewritten as key=val using the caller's key, which drops the
                        // old line's spacing and case.
                        lines[i] = key + "=" + val;
                        File.WriteAllLines(filePath, lines.ToArray());
                        return 1;
                    }
                }
            }
            // When no section matches, a header is appended and the key goes after it at the end
            // of the file.
            if (sectionline < 0)
            {
                lines.Add("[" + section + "]");
                insert = lines.Count;
            }
            lines.Insert(insert, key + "=" + val);
            File.WriteAllLines(filePath, lines.ToArray());
            // Returns 1 on both paths; file errors come out as exceptions from the File calls, not
            // as a return value.
            return 1;
        }
    }
}

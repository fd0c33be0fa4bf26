using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Reads and writes an INI file ([section] then key=value lines). Section and key names match
/// without regard to case. A missing file or key gives the default. A write reads the file again,
/// changes the key's line in place (or adds it at the end of its section, or adds the section at
/// the end) and writes the file back, so all other lines stay as they were.
/// </summary>
public class IniFile
{
    private string m_FileName;

    public IniFile(string fileName)
    {
        m_FileName = fileName;
    }

    public string GetString(string section, string key, string defaultValue)
    {
        List<string> lines = ReadLines();
        int index = FindKey(lines, section, key, out int sectionEnd);
        if (index < 0)
            return defaultValue;

        string line = lines[index];
        return line.Substring(line.IndexOf('=') + 1).Trim();
    }

    public int GetInt32(string section, string key, int defaultValue)
    {
        int value;
        if (Int32.TryParse(GetString(section, key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            return value;
        return defaultValue;
    }

    public double GetDouble(string section, string key, double defaultValue)
    {
        double value;
        if (Double.TryParse(GetString(section, key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            return value;
        return defaultValue;
    }

    public bool GetBool(string section, string key, bool defaultValue)
    {
        string text = GetString(section, key, "");
        bool value;
        int number;
        if (Boolean.TryParse(text, out value))
            return value;
        if (Int32.TryParse(text, out number))
            return number != 0;
        return defaultValue;
    }

    public void WriteValue(string section, string key, string value)
    {
        List<string> lines = ReadLines();
        int sectionEnd;
        int index = FindKey(lines, section, key, out sectionEnd);

        if (index >= 0)
        {
            // The key keeps the spelling it already has in the file.
            string line = lines[index];
            lines[index] = line.Substring(0, line.IndexOf('=')).Trim() + "=" + value;
        }
        else if (sectionEnd >= 0)
        {
            lines.Insert(sectionEnd, key + "=" + value);
        }
        else
        {
            lines.Add("[" + section + "]");
            lines.Add(key + "=" + value);
        }

        File.WriteAllLines(m_FileName, lines.ToArray());
    }

    public void WriteValue(string section, string key, int value)
    {
        WriteValue(section, key, value.ToString(CultureInfo.InvariantCulture));
    }

    public void WriteValue(string section, string key, double value)
    {
        WriteValue(section, key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public void WriteValue(string section, string key, float value)
    {
        // Written through double in round-trip form, so a whole number such as 12345678 is never
        // written in exponent form.
        WriteValue(section, key, ((double)value).ToString("R", CultureInfo.InvariantCulture));
    }

    public void WriteValue(string section, string key, bool value)
    {
        WriteValue(section, key, value.ToString());
    }

    private List<string> ReadLines()
    {
        if (!File.Exists(m_FileName))
            return new List<string>();
        return new List<string>(File.ReadAllLines(m_FileName));
    }

    /// <summary>
    /// Returns the line index of the key in the section, or -1. sectionEnd is the index just after
    /// the section's last non-blank line, or -1 when the section is not in the file.
    /// </summary>
    private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
    {
        sectionEnd = -1;
        bool inSection = false;

        for (int i = 0; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                inSection = String.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                if (inSection)
                    sectionEnd = i + 1;
                continue;
            }

            if (!inSection || line.Length == 0 || line.StartsWith(";"))
                continue;

            sectionEnd = i + 1;
            int pos = line.IndexOf('=');
            if (pos > 0 && String.Equals(line.Substring(0, pos).Trim(), key, StringComparison.OrdinalIgnoreCase))
                return i;
        }
        return -1;
    }
}

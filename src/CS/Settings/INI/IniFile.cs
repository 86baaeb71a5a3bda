/*
 * Settings as an INI text: sections of key=value lines.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CS.Settings.INI
{
    public class IniFile
    {
        /// <summary>
        /// Section name maps to that section's keys and values; a key read before any header is
        /// stored under the empty section name.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

        public static IniFile Parse(string text)
        {
            var ini = new IniFile();
            string section = string.Empty;
            foreach (string rawLine in text.Split('\n'))
            {
                string line = rawLine.Trim();
                // Split on '\n' leaves a '\r' on each line of a CRLF file, and Trim removes it;
                // blank lines and lines starting with ';' are skipped.
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // "[Audio]" gives "Audio". Spaces inside the brackets are kept, so "[ Audio ]"
                    // gives " Audio ".
                    section = line.Substring(1, line.Length - 2);
                    continue;
                }

                int equals = line.IndexOf('=');
                // equals > 0 drops lines with no '=' and lines that start with '=' (an empty key).
                // The split is at the first '=', so "a=b=c" gives key "a" and value "b=c"; a
                // repeated key keeps the later value.
                if (equals > 0)
                {
                    ini.SetString(section, line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim());
                }
            }

            return ini;
        }

        public string GetString(string section, string key, string defaultValue = null)
        {
            return sections.TryGetValue(section, out var values) && values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public void SetString(string section, string key, string value)
        {
            if (!sections.TryGetValue(section, out var values))
            {
                sections[section] = values = new Dictionary<string, string>();
            }

            values[key] = value;
        }

        public float GetFloat(string section, string key, float defaultValue)
        {
            // A missing key gives null, which fails TryParse, and unparsable text does too; both
            // return the default. The invariant culture reads "0.5" the same in any locale.
            return float.TryParse(GetString(section, key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;
        }

        public void SetFloat(string section, string key, float value)
        {
            SetString(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            var text = new StringBuilder();
            foreach (var section in sections)
            {
                // The empty section is written as "[]", which Parse reads back as section ""
                // because Substring(1, 0) is empty.
                text.Append('[').Append(section.Key).Append("]\n");
                foreach (var value in section.Value)
                {
                    text.Append(value.Key).Append('=').Append(value.Value).Append('\n');
                }
            }

            return text.ToString();
        }

        public void WriteTo(string path)
        {
            // Creates the folder if it is missing, so the first save works.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, ToString());
        }
    }
}

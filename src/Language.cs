using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace norlevio
{
    /// <summary>
    /// The translation table behind every text of the interface. The file holds one entry a line:
    /// the key, a tab, the text.
    /// </summary>
    public static class Language
    {
        private static Dictionary<string, string> _Table = new Dictionary<string, string>();

        /// <summary>
        /// A file that does not exist leaves the table empty, so every key shows as itself.
        /// </summary>
        public static void Load(string path)
        {
            _Table = new Dictionary<string, string>();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split(new[] {'\t'}, 2);
                if (parts.Length == 2)
                {
                    _Table[parts[0]] = parts[1];
                }
            }
        }

        /// <summary>
        /// A key that is not in the table comes back as it is and is added with itself as its text,
        /// so that Save writes every key that was met.
        /// </summary>
        public static string Translate(string key)
        {
            if (!_Table.ContainsKey(key))
            {
                _Table.Add(key, key);
            }
            return _Table[key];
        }

        /// <summary>
        /// Translates the Text of the control and of every control inside it. Empty texts and
        /// editors whose Text is a value are left alone.
        /// </summary>
        public static void Translate(Control control)
        {
            if (control.Text != "" && !(control is TextBoxBase || control is UpDownBase || control is ListControl))
            {
                control.Text = Translate(control.Text);
            }
            foreach (Control child in control.Controls)
            {
                Translate(child);
            }
        }

        public static void Save(string path)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in _Table)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(path, lines, new UTF8Encoding(false));
        }
    }
}

/*
 * Builds the main window, which holds an address box, a version label and three buttons, and
 * handles each button by opening a new TcpDataAccess to whatever address is typed at that moment.
 * The constructor gives every fixed text a key and only then lets Language.Translate replace the
 * keys. The configuration button reads config.xml from the device, deserializes it into the edit
 * dialog and serializes the dialog's result back only after OK. Nothing is cached between clicks,
 * so each click opens its own connection.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace norlevio
{
    /// <summary>
    /// The main window: the device's address and the jobs that reach it over the network.
    /// </summary>
    public class ComfortOutdoor : Form
    {
        private readonly TextBox _Address = new TextBox() { Dock = DockStyle.Fill };
        private readonly Label _Version = new Label() { Dock = DockStyle.Fill };
        /// <summary>
        /// The three columns match the three buttons: AddButton adds one 33 percent column style
        /// per call, giving three equal columns.
        /// </summary>
        private readonly TableLayoutPanel _Panel = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 3 };

        public ComfortOutdoor()
        {
            Text = "FRMMAIN";
            ClientSize = new System.Drawing.Size(450, 100);
            _Panel.Controls.Add(new Label() { Text = "LBLADDRESS", Dock = DockStyle.Fill }, 0, 0);
            _Panel.Controls.Add(_Address, 1, 0);
            // Spanning columns 1 and 2 leaves column 0 to the key label, so the button row below
            // sets the column widths.
            _Panel.SetColumnSpan(_Address, 2);
            _Panel.Controls.Add(new Label() { Text = "LBLVERSION", Dock = DockStyle.Fill }, 0, 1);
            _Panel.Controls.Add(_Version, 1, 1);
            _Panel.SetColumnSpan(_Version, 2);
            AddButton("BTNVERSION", 0, version_Click);
            AddButton("BTNCONFIG", 1, config_Click);
            AddButton("BTNRESTART", 2, restart_Click);
            Controls.Add(_Panel);
            // This must come last because Translate walks only the controls already added. It
            // skips the address TextBox, so a typed address is never looked up as a key.
            Language.Translate(this);
        }

        private void AddButton(string name, int column, EventHandler click)
        {
            Button button = new Button() { Text = name, Dock = DockStyle.Fill };
            button.Click += click;
            _Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33));
            _Panel.Controls.Add(button, column, 2);
        }

        private void version_Click(object sender, EventArgs e)
        {
            // The label is assigned only after GetVersion returns, so an IOException from a failed
            // request leaves the old text in place.
            _Version.Text = new TcpDataAccess(_Address.Text).GetVersion().ToString();
        }

        /// <summary>
        /// Reads config.xml from the device into the dialog, and writes the dialog's Config back
        /// only when it is closed with OK.
        /// </summary>
        private void config_Click(object sender, EventArgs e)
        {
            IDataAccess device = new TcpDataAccess(_Address.Text);
            XmlSerializer serializer = new XmlSerializer(typeof(ComfortOutdoorConfig));
            using (EditOutdoorConfig dialog = new EditOutdoorConfig())
            {
                // The file is fetched and parsed before the dialog opens, so a failed read throws
                // and no dialog is shown.
                dialog.Config = (ComfortOutdoorConfig)serializer.Deserialize(new MemoryStream(device.GetFile("config.xml")));
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // On Cancel this branch is skipped, so config.xml on the device keeps its
                    // bytes unchanged.
                    MemoryStream stream = new MemoryStream();
                    serializer.Serialize(stream, dialog.Config);
                    device.SetFile("config.xml", stream.ToArray());
                }
            }
        }

        private void restart_Click(object sender, EventArgs e)
        {
            new TcpDataAccess(_Address.Text).Restart();
        }
    }
}

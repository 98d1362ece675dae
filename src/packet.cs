/*
 * Models one command message as a flat map of string keys to string values. Typed properties
 * convert to and from text on each access: booleans become ok or error, byte arrays become Base64,
 * and numbers become decimal text. ToString renders the map as key: value lines ended by an empty
 * line, and FromStrings rebuilds a packet from such lines, so a packet can pass through text and
 * back. The command is write-only and is stored under its lowercase wire name.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace norlevio
{
    public class Packet
    {
        #region Type enum

        public enum CommandType
        {
            Invalid,
            GetVersion,
            GetFile,
            SetFile,
            Restart,
            MouseDown,
            MouseUp,
            GetPaths,
            SetPaths,
            GetUsers,
            SetUsers,
            GetConfig,
            SetConfig,
            DeleteDataFile,
            GetDataFile,
            SetDataFile,
            GetProductName,
            GetAutomatisationData,
            SetAutomatisationData,
            EnumDir,
            GetCameras,
            SetCameras,
            SetInternalCall,
            GetInternalCall,
            SetDateTime
        };

        #endregion

        /// <summary>
        /// The private constructor adopts the dictionary passed to it directly, so FromStrings
        /// hands over the one it built.
        /// </summary>
        private readonly Dictionary<string, string> _Data;

        private Packet(Dictionary<string, string> data)
        {
            _Data = data;
        }

        public Packet()
        {
            _Data = new Dictionary<string, string>();
        }

        #region Packet Access

        /// <summary>
        /// Absent keys read as an empty string, which the numeric getters cannot parse and which
        /// Base64 decoding turns into an empty array.
        /// </summary>
        private string ReadValue(string key)
        {
            if (_Data.ContainsKey(key))
            {
                return _Data[key];
            }
            return "";
        }

        /// <summary>
        /// Removes any existing entry first, so setting a key twice replaces the value instead of
        /// making Dictionary.Add throw.
        /// </summary>
        private void SetValue(string key, string value)
        {
            if (_Data.ContainsKey(key))
            {
                _Data.Remove(key);
            }
            _Data.Add(key, value);
        }

        /// <summary>
        /// Maps each enum member to the lowercase name written into the command field. Most are the
        /// member name lowercased, but GetProductName becomes getproduct. The default branch is
        /// reached only by values cast from integers outside the enum.
        /// </summary>
        private static string CommandTypeToString(CommandType command)
        {
            switch (command)
            {
                case CommandType.GetFile:
                    return "getfile";
                case CommandType.GetVersion:
                    return "getversion";
                case CommandType.Invalid:
                    return "invalid";
                case CommandType.SetFile:
                    return "setfile";
                case CommandType.Restart:
                    return "restart";
                case CommandType.MouseDown:
                    return "mousedown";
                case CommandType.MouseUp:
                    return "mouseup";
                case CommandType.GetUsers:
                    return "getusers";
                case CommandType.GetPaths:
                    return "getpaths";
                case CommandType.SetPaths:
                    return "setpaths";
                case CommandType.SetUsers:
                    return "setusers";
                case CommandType.GetConfig:
                    return "getconfig";
                case CommandType.SetConfig:
                    return "setconfig";
                case CommandType.DeleteDataFile:
                    return "deletedatafile";
                case CommandType.GetDataFile:
                    return "getdatafile";
                case CommandType.SetDataFile:
                    return "setdatafile";
                case CommandType.GetProductName:
                    return "getproduct";
                case CommandType.GetAutomatisationData:
                    return "getautomatisationdata";
                case CommandType.SetAutomatisationData:
                    return "setautomatisationdata";
                case CommandType.GetCameras:
                    return "getcameras";
                case CommandType.SetCameras:
                    return "setcameras";
                case CommandType.EnumDir:
                    return "enumdir";
                case CommandType.GetInternalCall:
                    return "getinternalcall";
                case CommandType.SetInternalCall:
                    return "setinternalcall";
                case CommandType.SetDateTime:
                    return "setdatetime";
                default:
                    return "invalid";
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// There is no getter, so a parsed packet's command is visible only through ToString.
        /// </summary>
        public CommandType Command
        {
            set { SetValue("command", CommandTypeToString(value)); }
        }

        public string Path
        {
            get { return ReadValue("path"); }
            set { SetValue("path", value); }
        }

        public List<string> Files
        {
            get
            {
                // Collects filename0, filename1 and so on, stopping at the first index that is
                // missing or empty. Keys filename0=a and filename1=b with no filename2 give [a,
                // b], while a gap after filename0 drops everything past it. These numbered keys
                // are separate from the plain filename key.
                List<string> list = new List<string>();
                int i = 0;
                while (true)
                {
                    string file = ReadValue("filename" + i);
                    if (string.IsNullOrEmpty(file))
                    {
                        break;
                    }
                    i++;
                    list.Add(file);
                }
                return list;
            }
        }

        public string FileName
        {
            get { return ReadValue("filename"); }
            set { SetValue("filename", value); }
        }

        public string ProductName
        {
            get { return ReadValue("product"); }
            set { SetValue("product", value); }
        }

        public string Version
        {
            get { return ReadValue("version"); }
            set { SetValue("version", value); }
        }

        public bool Status
        {
            // Any stored value other than ok, including a missing key, reads as false.
            get { return (ReadValue("status") == "ok"); }
            set { SetValue("status", value ? "ok" : "error"); }
        }

        public byte[] Data
        {
            get { return System.Convert.FromBase64String(ReadValue("data")); }
            set { SetValue("data", System.Convert.ToBase64String(value)); }
        }

        public int X
        {
            // int.Parse throws FormatException when the key is absent, because ReadValue then
            // returns an empty string.
            get { return int.Parse(ReadValue("x")); }
            set { SetValue("x", value.ToString()); }
        }

        public int Y
        {
            get { return int.Parse(ReadValue("y")); }
            set { SetValue("y", value.ToString()); }
        }

        public uint Date
        {
            get { return uint.Parse(ReadValue("date")); }
            set { SetValue("date", value.ToString()); }
        }

        #endregion

        public override string ToString()
        {
            string data = "";
            foreach (KeyValuePair<string, string> pair in _Data)
            {
                // Each pair becomes one key: value line.
                data += pair.Key + ": " + pair.Value + "\n";
            }
            // The extra newline leaves an empty line after the last pair.
            data += "\n";
            return data;
        }

        public static Packet FromStrings(List<string> data)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();

            foreach (string s in data)
            {
                // Only the first two pieces are used. A line without the separator, such as the
                // empty closing line, is skipped, and for a value that itself contains ': ' the
                // text after that second separator is dropped.
                string[] splits = s.Split(new[] {": "}, StringSplitOptions.None);
                if (splits.Length >= 2)
                {
                    // A repeated key in the input makes Dictionary.Add throw ArgumentException.
                    values.Add(splits[0], splits[1]);
                }
            }

            return new Packet(values);
        }
    }
}

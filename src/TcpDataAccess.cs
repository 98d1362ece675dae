using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace norlevio
{
    /// <summary>
    /// Access to the device over TCP: each call opens a connection, writes one request Packet and
    /// reads the reply's lines up to the first empty line.
    /// </summary>
    public class TcpDataAccess : IDataAccess
    {
        public const int Port = 47110;

        private readonly string _Address;

        public TcpDataAccess(string address)
        {
            _Address = address;
        }

        public byte[] GetFile(string fileName)
        {
            return Request(Packet.CommandType.GetFile, fileName, null).Data;
        }

        public void SetFile(string fileName, byte[] data)
        {
            Request(Packet.CommandType.SetFile, fileName, data);
        }

        public Version GetVersion()
        {
            return new Version(Request(Packet.CommandType.GetVersion, null, null).Version);
        }

        public void Restart()
        {
            Request(Packet.CommandType.Restart, null, null);
        }

        /// <summary>
        /// A failed connection and a reply whose Status is not ok both throw an IOException that
        /// names the command and the file, if any.
        /// </summary>
        private Packet Request(Packet.CommandType command, string fileName, byte[] data)
        {
            Packet request = new Packet() { Command = command };
            if (fileName != null)
            {
                request.FileName = fileName;
            }
            if (data != null)
            {
                request.Data = data;
            }
            string name = (command + " " + fileName).Trim();
            Packet reply;
            try
            {
                using (TcpClient client = new TcpClient(_Address, Port))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(request.ToString());
                    client.GetStream().Write(bytes, 0, bytes.Length);
                    StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                    List<string> lines = new List<string>();
                    string line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        lines.Add(line);
                    }
                    reply = Packet.FromStrings(lines);
                }
            }
            catch (Exception e)
            {
                throw new IOException(name + " at " + _Address + " failed: " + e.Message, e);
            }
            if (!reply.Status)
            {
                throw new IOException(name + " at " + _Address + " failed: the device answered with an error");
            }
            return reply;
        }
    }
}

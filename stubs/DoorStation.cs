// Stand-in for the outdoor door station, not a part of the program: it answers the program's
// requests on 127.0.0.1 with the files of a folder, so that the program can be tried without a device.
// Usage: DoorStation.exe FOLDER VERSION [PORT]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace norlevio.stubs
{
    public static class DoorStation
    {
        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 2 ? int.Parse(args[2]) : TcpDataAccess.Port);
            listener.Start();
            Console.WriteLine("Door station stand-in on " + listener.LocalEndpoint + ", files in " + args[0]);
            while (true)
            {
                Serve(listener.AcceptTcpClient(), args[0], args[1]);
            }
        }

        /// <summary>
        /// Answers the connection's one request, "key: value" lines up to an empty line, in the
        /// same form.
        /// </summary>
        public static void Serve(TcpClient client, string folder, string version)
        {
            using (client)
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                Dictionary<string, string> request = new Dictionary<string, string>();
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    int split = line.IndexOf(": ");
                    if (split > 0)
                    {
                        request[line.Substring(0, split)] = line.Substring(split + 2);
                    }
                }
                string command = request.ContainsKey("command") ? request["command"] : "";
                string fileName = request.ContainsKey("filename") ? request["filename"] : "";
                string path = Path.Combine(folder, fileName);
                string reply = "status: ok\n";
                if (command == "getversion")
                {
                    reply += "version: " + version + "\n";
                }
                else if (command == "getfile" && File.Exists(path))
                {
                    reply += "data: " + Convert.ToBase64String(File.ReadAllBytes(path)) + "\n";
                }
                else if (command == "setfile" && fileName != "")
                {
                    File.WriteAllBytes(path, Convert.FromBase64String(request["data"]));
                }
                else if (command == "restart")
                {
                    Console.WriteLine("Restarting");
                }
                else
                {
                    reply = "status: error\n";
                }
                Console.WriteLine((command + " " + fileName).Trim() + ": " + reply.Split('\n')[0]);
                byte[] bytes = Encoding.UTF8.GetBytes(reply + "\n");
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
        }
    }
}

// A small stand-in for Microsoft SQL Server for the ralvenia site (own code): it speaks TDS to
// System.Data.SqlClient and does the work on SQLite.
//   dotnet SqlServer.dll <port> <database-file> <script-folder> [<script-folder>...]
// listens on 127.0.0.1:<port>; a database file that does not exist yet is made by running every
// *.sql file of the script folders (folders in the order given, files by name; batches split on GO).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SqlServer <port> <database-file> <script-folder> [<script-folder>...]");
                return 2;
            }
            string path = Path.GetFullPath(args[1]);
            bool fresh = !File.Exists(path);
            var engine = new Engine(path);
            if (fresh)
            {
                foreach (var folder in args.Skip(2))
                    foreach (var file in Directory.GetFiles(folder, "*.sql").OrderBy(Path.GetFileName, StringComparer.Ordinal))
                        if (!RunScript(engine, file))
                        {
                            engine.Dispose();
                            File.Delete(path);
                            return 1;
                        }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SqlServer stand-in listening on 127.0.0.1:{port}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new TdsConnection(client, engine).Run) { IsBackground = true }.Start();
            }
        }

        static bool RunScript(Engine engine, string file)
        {
            var session = new Session();
            int n = 0;
            foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                n++;
                var error = engine.Batch(batch, session).FirstOrDefault(r => r.Error != null)?.Error;
                if (error == null) continue;
                Console.Error.WriteLine($"{file}, batch {n}: error {error.Number}: {error.Message}\n{batch.Trim()}");
                return false;
            }
            return true;
        }
    }
}

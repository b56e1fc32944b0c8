// Stand-in for SQL Server (a host program that is not here and is not rebuilt): the program. It listens on this
// machine only, on the port of its config, for the SQL login of its config, and keeps the one database of its
// config in a SQLite file beside it. On a new database file it first runs the T-SQL scripts named on its command
// line (the schema that a program of the tree ships), as a client's batches are run.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    internal sealed class Settings
    {
        public int Port;
        public string Login, Password, Catalog, DatabaseFile;
    }

    internal static class Log
    {
        private static readonly object Lock = new object();

        public static void Write(string line)
        {
            lock (Lock)
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
        }
    }

    public static class Program
    {
        public static void Main(string[] scripts)
        {
            var settings = new Settings
            {
                Port = int.Parse(ConfigurationManager.AppSettings["port"]),
                Login = ConfigurationManager.AppSettings["login"],
                Password = ConfigurationManager.AppSettings["password"],
                Catalog = ConfigurationManager.AppSettings["database"],
                DatabaseFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["database"] + ".sqlite")
            };
            if (!File.Exists(settings.DatabaseFile))
            {
                using (var database = new Database(settings.DatabaseFile))
                {
                    foreach (string script in scripts)
                    {
                        foreach (Result result in database.Execute(File.ReadAllText(script), new Dictionary<string, object>()))
                        {
                        }
                        Log.Write("ran " + script);
                    }
                }
            }
            var listener = new TcpListener(IPAddress.Loopback, settings.Port);
            listener.Start();
            Log.Write("SQL Server stand-in listening on localhost:" + settings.Port + ", database " + settings.Catalog + " in " + settings.DatabaseFile);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new Session(client, settings).Run) { IsBackground = true }.Start();
            }
        }
    }
}

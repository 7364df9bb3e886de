// Stand-in for SQL Server, which can't be had on these machines: a small TDS listener on 127.0.0.1
// that answers the messages Mono's SqlClient sends for the program's calls (login with user and
// password, batches, sp_executesql, bulk load) and does the work in SQLite (Mono.Data.Sqlite).
// Usage: mono SqlServerStandIn.exe PORT USER PASSWORD [DATABASE-FILE]
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn PORT USER PASSWORD [DATABASE-FILE]");
                Environment.Exit(2);
            }
            string file = args.Length > 3 ? args[3] : "standin.sqlite";
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Session session = new Session(client, args[1], args[2], file);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}

// Stand-in for Microsoft SQL Server, which can't be had on these machines: a TDS listener on 127.0.0.1 that answers
// System.Data.SqlClient and hands each call on to the PostgreSQL server on this machine, which does the real work.
// Settings (SqlServer.exe.config, appSettings): Port (default 1433) and PostgreSql (the Npgsql connection string,
// that is the database and user it works in).
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(ConfigurationManager.AppSettings["Port"] ?? "1433");
            string postgreSql = ConfigurationManager.AppSettings["PostgreSql"];

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}", port);

            int spid = 50;
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                TdsSession session = new TdsSession(client, postgreSql, (ushort)Interlocked.Increment(ref spid));
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}

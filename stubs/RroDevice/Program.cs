// Stand-in for the cash register (RRO), a device that is not available here. It listens on
// 127.0.0.1 and answers as the register does: the client sends one line "dd.MM.yyyy dd.MM.yyyy"
// (first and last date, inclusive); it answers, in UTF-8, the text of each Z-report of its
// journal whose date falls in that range, each followed by one empty line, and closes the
// connection. The journal is a text file of reports in that same form.
// Usage: RroDevice <port> <journal file>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RroDevice
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine($"Register listening on 127.0.0.1:{args[0]}, journal {args[1]}");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts listening (port 0 takes a free one) and serves each connection in turn.
        /// </summary>
        public static TcpListener Start(int port, string journal)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    try
                    {
                        using (var client = listener.AcceptTcpClient())
                            Serve(client.GetStream(), journal);
                    }
                    catch (SocketException)
                    {
                        return;
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(NetworkStream stream, string journal)
        {
            var reader = new StreamReader(stream, Encoding.UTF8);
            var dates = reader.ReadLine().Split(' ');
            var from = ParseDate(dates[0], "dd.MM.yyyy");
            var to = ParseDate(dates[1], "dd.MM.yyyy");
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            foreach (var report in Reports(journal))
            {
                // The report's date is the third word of its fourth line from the end.
                var date = ParseDate(report[report.Count - 4].Split(' ', StringSplitOptions.RemoveEmptyEntries)[2], "dd-MM-yyyy");
                if (date >= from && date <= to)
                    writer.Write(string.Join("\n", report) + "\n\n");
            }
            writer.Flush();
        }

        private static DateTime ParseDate(string text, string format)
        {
            return DateTime.ParseExact(text, format, CultureInfo.InvariantCulture);
        }

        private static List<List<string>> Reports(string journal)
        {
            var reports = new List<List<string>>();
            var report = new List<string>();
            foreach (var line in File.ReadAllLines(journal, Encoding.UTF8))
            {
                if (line.Trim().Length > 0)
                {
                    report.Add(line);
                }
                else if (report.Count > 0)
                {
                    reports.Add(report);
                    report = new List<string>();
                }
            }
            if (report.Count > 0)
                reports.Add(report);
            return reports;
        }
    }
}

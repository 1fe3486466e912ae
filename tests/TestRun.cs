namespace CalveRix.Erp.Processor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.Sockets;
    using System.Threading;
    using System.Xml.Linq;
    using log4net;
    using log4net.Appender;
    using log4net.Config;
    using log4net.Core;
    using Xunit;

    /// <summary>
    /// One run of the processor in a new folder, which is the current directory, so that the
    /// relative paths of the test's App.config point into it. The servers a test starts listen
    /// on the loopback ports of that config and are stopped with the run.
    /// </summary>
    internal sealed class TestRun : IDisposable
    {
        private readonly List<Process> servers = new List<Process>();

        private readonly MemoryAppender memory = new MemoryAppender();

        private readonly string previousDirectory = Environment.CurrentDirectory;

        private readonly string folder =
            Path.Combine(Path.GetTempPath(), "processor-test-" + Guid.NewGuid().ToString("N"));

        public TestRun()
        {
            Directory.CreateDirectory(this.folder);
            Environment.CurrentDirectory = this.folder;
            LogManager.ResetConfiguration();
            BasicConfigurator.Configure(this.memory);
            this.Processor = new Processor(LogManager.GetLogger("Processor"));
        }

        /// <summary>
        /// Gets the processor, with the logger "Processor" as its own log.
        /// </summary>
        public Processor Processor { get; }

        /// <summary>
        /// Starts the shop stand-in, which keeps its tables in the folder shop.
        /// </summary>
        public void StartShop()
        {
            this.Start(18080, Stub("shop.py"), "18080", "shop");
        }

        /// <summary>
        /// Starts the SQL Server stand-in with the given SQL as the ERP's data.
        /// </summary>
        public void StartSqlServer(string sql)
        {
            File.WriteAllText("erp.sql", sql);
            this.Start(14331, Stub("sqlserver.py"), "14331", "erp", "erp", "erp.sql");
        }

        /// <summary>
        /// Starts Debian's pyftpdlib on the folder ftp, with the FtpFolder images in it.
        /// </summary>
        public void StartFtpServer()
        {
            Directory.CreateDirectory("ftp/images");
            this.Start(12121, "-m", "pyftpdlib", "-i", "127.0.0.1", "-p", "12121", "-w", "-d", "ftp", "-u", "erp", "-P", "erp");
        }

        /// <summary>
        /// The rows that the shop stand-in holds in a table of webshop 1, each as the given
        /// members joined by '|', with "null" for a member that was sent as nil.
        /// </summary>
        public string[] ShopRows(string table, params string[] members)
        {
            return XDocument.Load(Path.Combine("shop", "webshop-1", table + ".xml")).Root.Elements()
                .Select(row => string.Join("|", members.Select(m => (string)row.Attribute(m) ?? "null")))
                .ToArray();
        }

        /// <summary>
        /// The messages, or exceptions, logged as errors through the given logger.
        /// </summary>
        public object[] Errors(string logger)
        {
            return this.memory.GetEvents()
                .Where(e => e.LoggerName == logger && e.Level == Level.Error)
                .Select(e => e.MessageObject)
                .ToArray();
        }

        public void Dispose()
        {
            foreach (Process server in this.servers)
            {
                server.Kill();
                server.WaitForExit();
            }

            SqlConnection.ClearAllPools();
            Environment.CurrentDirectory = this.previousDirectory;
            Directory.Delete(this.folder, true);
        }

        private static string Stub(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", name);
        }

        private void Start(int port, params string[] arguments)
        {
            this.servers.Add(Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Join(" ", arguments))
            {
                UseShellExecute = false,
                WorkingDirectory = this.folder,
            }));

            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return;
                }
                catch (SocketException) when (attempt < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}

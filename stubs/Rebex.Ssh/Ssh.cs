// Stand-in for Rebex.Net.Ssh and Rebex.ILogWriter (Rebex SSH, a paid library): an SSH client session handing on to SSH.NET.
// Connect reaches the server and reads its identification line; Login authenticates (password or private key);
// RunCommand runs one command line and returns what it printed (standard output, then standard error, as Rebex does).
using System.Net.Sockets;
using Renci.SshNet;

namespace Rebex
{
    /// <summary>Receives the session's log lines.</summary>
    public interface ILogWriter
    {
        void Write(string message);
    }
}

namespace Rebex.Net
{
    public class SshState
    {
        public bool Connected { get; init; }
    }

    public class SshSession
    {
        /// <summary>The server's identification line, e.g. "SSH-2.0-OpenSSH_9.2p1 Debian-2+deb12u7".</summary>
        public string ServerIdentification { get; internal set; }
    }

    public class SshParameters
    {
        public bool Compression { get; set; }
    }

    public class SshSettings
    {
        public SshParameters SshParameters { get; } = new();
    }

    public class Ssh : IDisposable
    {
        private int _port;
        private SshClient _client;

        /// <summary>The time each operation may take, in milliseconds.</summary>
        public int Timeout { get; set; } = 60000;

        public Rebex.ILogWriter LogWriter { get; set; }

        public SshSession Session { get; private set; }

        public SshSettings Settings { get; } = new();

        public string ServerName { get; private set; }

        public string UserName { get; private set; }

        public SshState GetConnectionState() => new() { Connected = Session != null };

        public void Connect(string serverName, int serverPort)
        {
            using var tcp = new TcpClient();
            if (!tcp.ConnectAsync(serverName, serverPort).Wait(Timeout))
                throw new Renci.SshNet.Common.SshException($"Timeout connecting to {serverName}:{serverPort}.");
            tcp.ReceiveTimeout = Timeout;
            using var reader = new StreamReader(tcp.GetStream());
            string line;
            while ((line = reader.ReadLine()) is not null && !line.StartsWith("SSH-", StringComparison.Ordinal))
            {
            }
            if (line is null)
                throw new Renci.SshNet.Common.SshException($"{serverName}:{serverPort} is no SSH server.");
            (ServerName, _port) = (serverName, serverPort);
            Session = new SshSession { ServerIdentification = line };
            LogWriter?.Write($"Connected to {serverName}:{serverPort}: {line}");
        }

        public void Login(string userName, string password) =>
            Login(userName, new PasswordAuthenticationMethod(userName, password ?? string.Empty));

        public void Login(string userName, SshPrivateKey privateKey) =>
            Login(userName, new PrivateKeyAuthenticationMethod(userName, privateKey.KeyFile));

        private void Login(string userName, AuthenticationMethod method)
        {
            if (Session is null)
                throw new InvalidOperationException("Not connected to the server.");
            var client = new SshClient(new ConnectionInfo(ServerName, _port, userName, method) { Timeout = TimeSpan.FromMilliseconds(Timeout) });
            try
            {
                client.Connect();
            }
            catch (Exception ex)
            {
                client.Dispose();
                LogWriter?.Write($"Login as '{userName}' failed: {ex.Message}");
                throw;
            }
            _client?.Dispose();
            _client = client;
            UserName = userName;
            LogWriter?.Write($"Logged in as '{userName}'.");
        }

        public string RunCommand(string command)
        {
            if (_client is not { IsConnected: true })
                throw new InvalidOperationException("Not logged in.");
            using var sshCommand = _client.CreateCommand(command);
            sshCommand.CommandTimeout = TimeSpan.FromMilliseconds(Timeout);
            sshCommand.Execute();
            return sshCommand.Result + sshCommand.Error;
        }

        public void Disconnect()
        {
            _client?.Disconnect();
            Session = null;
        }

        public void Dispose()
        {
            _client?.Dispose();
            _client = null;
            Session = null;
        }
    }
}

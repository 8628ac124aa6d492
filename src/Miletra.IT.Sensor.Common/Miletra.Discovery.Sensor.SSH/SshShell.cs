// Missing product code (Miletra.Discovery.Sensor.SSH), written from its callers in 224: an SSH session to a
// Unix host on SSH.NET. ConnectAsync reaches the server and reads its identification; LoginAsync authenticates
// (password or private key); SshDataSource runs the scanner's command lines over it.
using System.Net;
using System.Net.Sockets;
using Miletra.Discovery.Common.DataSources;
using Renci.SshNet;

namespace Miletra.Discovery.Sensor.SSH
{
    public sealed class SshShell : IAsyncDisposable
    {
        private readonly int _port;
        private string _host;
        private string _serverIdentification;
        private string _endpoint;
        private SshClient _client;

        public SshShell(int port = 22) => _port = port;

        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(15);

        public string Host => _host;

        public string Username { get; private set; }

        public string Password { get; private set; }

        /// <summary>Opens a connection to the server and reads its identification line; no login yet.</summary>
        public async Task ConnectAsync(string host)
        {
            _host = host;
            using var tcp = new TcpClient();
            using var cts = new CancellationTokenSource(Timeout);
            await tcp.ConnectAsync(host, _port, cts.Token);
            _endpoint = tcp.Client.LocalEndPoint is IPEndPoint local ? local.Address.ToString() : null;
            using var reader = new StreamReader(tcp.GetStream());
            string line;
            while ((line = await reader.ReadLineAsync(cts.Token)) is not null && !line.StartsWith("SSH-", StringComparison.Ordinal))
            {
            }
            _serverIdentification = line;
        }

        public Task LoginAsync(string username, string password) =>
            LoginAsync(username, password, new PasswordAuthenticationMethod(username, password ?? string.Empty));

        public Task LoginAsync(string username, Rebex.Net.SshPrivateKey privateKey) =>
            LoginAsync(username, null, new PrivateKeyAuthenticationMethod(username, privateKey.KeyFile));

        private async Task LoginAsync(string username, string password, AuthenticationMethod method)
        {
            if (_host is null)
                throw new InvalidOperationException("Not connected.");
            var client = new SshClient(new ConnectionInfo(_host, _port, username, method) { Timeout = Timeout });
            try
            {
                await client.ConnectAsync(CancellationToken.None);
            }
            catch
            {
                client.Dispose();
                throw;
            }
            _client?.Dispose();
            _client = client;
            _serverIdentification = client.ConnectionInfo.ServerVersion ?? _serverIdentification;
            Username = username;
            Password = password;
        }

        public bool IsAuthenticated() => _client is { IsConnected: true };

        /// <summary>The local address this machine reaches the server from.</summary>
        public string GetEndpoint() => _endpoint;

        /// <summary>The server's identification line, e.g. "SSH-2.0-OpenSSH_9.2p1 Debian-2+deb12u7".</summary>
        public string GetServerIdentification() => _serverIdentification;

        public async Task<CommandResult> RunCommandAsync(string command, CancellationToken cancellationToken = default)
        {
            if (!IsAuthenticated())
                return new CommandResult { Output = string.Empty, StatusCode = null };
            using var sshCommand = _client.CreateCommand(command);
            sshCommand.CommandTimeout = TimeSpan.FromMinutes(5);
            await sshCommand.ExecuteAsync(cancellationToken);
            return new CommandResult { Output = sshCommand.Result, StatusCode = sshCommand.ExitStatus };
        }

        public Task DisconnectAsync()
        {
            if (_client is { IsConnected: true })
                _client.Disconnect();
            return Task.CompletedTask;
        }

        public ValueTask DisposeAsync()
        {
            _client?.Dispose();
            _client = null;
            return ValueTask.CompletedTask;
        }
    }
}

namespace Miletra.Discovery.Sensor.SSH.DataSources
{
    /// <summary>Runs the scanner's command lines over an authenticated <see cref="SshShell"/>.</summary>
    public class SshDataSource(SshShell shell) : IDataSource
    {
        public string IpAddress => shell.Host;

        public Task<CommandResult> RunCommand(string command, bool sudo, CancellationToken cancellationToken = default) =>
            shell.RunCommandAsync(sudo && shell.Username != "root" ? "sudo -n " + command : command, cancellationToken);
    }
}

/*
 * Controls a VPN client through short-lived cmd.exe processes and one long-lived command-line tool
 * process. Connect and Configure call helpers that stop other VPN services and start a Windows
 * service, then send account commands to the tool. DeactivateConnector reverses those service
 * steps. The tool process in vpnCmd is shared by Connect, Disconnect and Configure, and Disconnect
 * does nothing until it exists. IsConnected polls status through its own cmd process.
 */
using System.Diagnostics;
using System.Text;
using Serilog;
using HeroesVLobby.Helpers;

namespace HeroesVLobby.Сmd
{
    public class VpnConnector : IVpnConnector
    {
        private Process vpnCmd;
        private readonly Encoding encoding;

        public VpnConnector()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // Code page 866 is not built into .NET Core, so the code-pages provider is registered
            // first; the encoding is used for standard input of every process started here.
            encoding = Encoding.GetEncoding(866);
        }

        public async Task Connect(string vpnConnectionName, bool force = false)
        {
            // A tool process is created only when none exists or force is set; otherwise the
            // command goes to the running one.
            if (vpnCmd == null || force)
            {
                ExecuteCmdCommand(cmd => cmd.StopOtherVpnServices());

                ExecuteCmdCommand(cmd => cmd.StartWindowsService(false));

                await Task.Delay(TimeSpan.FromSeconds(2));

                await InitializeVpnCmd();
            }

            var command = $"AccountConnect {vpnConnectionName}";

            Log.Information($"CMD input: {command}");

            await vpnCmd.StandardInput.WriteLineAsync(command);
        }

        public void DeactivateConnector()
        {
            // Clearing the shared field makes a later Connect build a new process and makes
            // Disconnect a no-op.
            vpnCmd?.Dispose();
            vpnCmd = null;

            ExecuteCmdCommand(cmd => cmd.StopWindowsService());

            ExecuteCmdCommand(cmd => cmd.StartOtherVpnServices());
        }

        public void StopWindowsService() => ExecuteCmdCommand(cmd => cmd.StopWindowsService());

        public async Task Disconnect(string vpnConnectionName)
        {
            if (vpnCmd == null)
            {
                return;
            }

            var command = $"AccountDisconnect {vpnConnectionName}";

            Log.Information($"CMD input: {command}");

            await vpnCmd.StandardInput.WriteLineAsync(command);
        }

        public async Task<bool> Configure(string vpnConnectionName)
        {
            ExecuteCmdCommand(cmd => cmd.StopOtherVpnServices());

            ExecuteCmdCommand(cmd => cmd.StartWindowsService(true));

            await Task.Delay(TimeSpan.FromSeconds(2));

            FilesHelper.Execute("vpncmgr_x64.exe", PathHelper.VpnDirectory);

            await InitializeVpnCmd();

            // vpnCmd is already set at this point, so Connect only sends AccountConnect to the
            // process just created.
            await Connect(vpnConnectionName);

            var token = new CancellationTokenSource();

            // StartNew with an async lambda returns Task<Task<bool>>; awaiting it yields the inner
            // polling task, which checks IsConnected every two seconds until it succeeds or the
            // token is cancelled.
            var checkConnectionTask = await Task.Factory.StartNew(async () =>
            {
                while (true)
                {
                    if (token.IsCancellationRequested)
                    {
                        return false;
                    }
                    if (await IsConnected())
                    {
                        return true;
                    }
                    await Task.Delay(TimeSpan.FromSeconds(2), token.Token);
                }
            }, token.Token);

            // Twenty-second cap: the wait ends when either the connection succeeds or this delay
            // finishes.
            var count = Task.Delay(TimeSpan.FromSeconds(20) , token.Token);

            await Task.WhenAny(checkConnectionTask, count);

            ExecuteCmdCommand(cmd => cmd.KillVpnUi());

            // Cancelling stops the poll loop; if the loop was in its delay, the polling task ends
            // cancelled instead of with a result.
            token.Cancel();

            // If polling has not finished with a result (or was cancelled in its delay), one final
            // IsConnected check decides the result.
            var completedTask = checkConnectionTask.IsCompletedSuccessfully ? checkConnectionTask.Result : await IsConnected();
        
            ExecuteCmdCommand(cmd => cmd.StopWindowsService());

            // On return the tool process is disposed and cleared, so a later Connect starts it
            // again.
            vpnCmd.Dispose();
            vpnCmd = null;
            return completedTask;
        }

        public async Task<bool> IsConnected()
        {
            // Uses its own cmd process without event logging, because its output is read line by
            // line below.
            var cmd = ConfigureCmd(false);

            try
            {
                await cmd.StandardInput.WriteLineAsync("vpncmd_x64.exe /CLIENT localhost /CMD AccountList | findstr \"Connection Status\"");

                // Reads at most 100 lines, each with a 10-second timeout; a timeout or the end of
                // output counts as not connected.
                for (int i = 0; i < 100; i++)
                {
                    string commandLog;

                    try
                    {
                        commandLog = await cmd.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(10));
                    }
                    catch (TimeoutException)
                    {
                        return false;
                    }

                    if (commandLog is null)
                    {
                        return false;
                    }

                    commandLog = commandLog.ToLower();

                    // Lower-casing makes the match case-insensitive; the line must contain both
                    // words.
                    if (commandLog.Contains("status") && commandLog.Contains("connected"))
                    {
                        return true;
                    }
                }

                return false;
            }
            finally
            {
                cmd?.Dispose();
            }
        }

        private void ExecuteCmdCommand(Action<Process> action)
        {
            var cmdProcess = ConfigureCmd();

            action(cmdProcess);

            // Disposal waits ten seconds on a background task so the command can run; the caller
            // does not wait for it.
            _ = Task.Factory.StartNew(async () =>
            {
                await Task.Delay(TimeSpan.FromSeconds(10));

                cmdProcess.Dispose();
            });
        }

        private async Task InitializeVpnCmd()
        {
            vpnCmd?.Dispose();
            vpnCmd = new Process();
            vpnCmd.StartInfo.FileName = PathHelper.VpnCmdExe;
            vpnCmd.StartInfo.StandardInputEncoding = encoding;
            vpnCmd.StartInfo.RedirectStandardInput = true;
            vpnCmd.StartInfo.RedirectStandardOutput = true;
            vpnCmd.StartInfo.RedirectStandardError = true;
            vpnCmd.StartInfo.CreateNoWindow = true;
            vpnCmd.StartInfo.UseShellExecute = false;

            // Output and errors are read through events into the log, so this process's output is
            // never read with ReadLineAsync.
            vpnCmd.OutputDataReceived += (a, b) => Log.Information($"CMD OutputData: {b.Data}");
            vpnCmd.ErrorDataReceived += (a, b) => Log.Error($"CMD ErrorDataReceived: {b.Data}");

            vpnCmd.Start();
            vpnCmd.BeginOutputReadLine();
            vpnCmd.BeginErrorReadLine();

            // Callers await this method before sending commands, so these two lines always reach
            // the tool before any account command.
            var command = "2";

            Log.Information($"CMD input: {command}");

            await vpnCmd.StandardInput.WriteLineAsync(command);

            command = "";

            Log.Information($"CMD input: {command}");

            await vpnCmd.StandardInput.WriteLineAsync(command);
        }

        private Process ConfigureCmd(bool addLogging = true)
        {
            var startInfo = new ProcessStartInfo
            {
                WorkingDirectory = PathHelper.VpnDirectory,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "cmd.exe",
                CreateNoWindow = true,
                StandardInputEncoding = encoding
            };

            var cmd = new Process { StartInfo = startInfo };
            cmd.StartInfo.RedirectStandardInput = true;
            cmd.StartInfo.RedirectStandardOutput = true;
            cmd.StartInfo.RedirectStandardError = true;
            
            // With logging, the events consume the output streams; without it, callers such as
            // IsConnected read StandardOutput directly.
            if (addLogging)
            {
                cmd.OutputDataReceived += (a, b) => Log.Information($"CMD OutputData: {b.Data}");
                cmd.ErrorDataReceived += (a, b) => Log.Information($"CMD ErrorDataReceived: {b.Data}");
            }

            cmd.Start();

            if (addLogging)
            {
                cmd.BeginErrorReadLine();
                cmd.BeginOutputReadLine();
            }

            return cmd;
        }
    }
}

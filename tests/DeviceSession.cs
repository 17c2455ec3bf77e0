using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Tests
{
    /// <summary>
    /// Runs the device program as the README starts it, on a data folder of the test's own, and
    /// types commands into it as a user would.
    /// </summary>
    public sealed class DeviceSession : IDisposable
    {
        readonly Process process;
        public string DataDir { get; }
        public string StartScreen { get; }

        public static string NewDataDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "device-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public DeviceSession(string dataDir = null)
        {
            DataDir = dataDir ?? NewDataDir();
            var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Device.dll")}\" --data \"{DataDir}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
            };
            process = Process.Start(info);
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            StartScreen = ReadScreen();
        }

        string ReadScreen()
        {
            var sb = new StringBuilder();
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null && line != "=====")
                sb.AppendLine(line);
            return sb.ToString();
        }

        /// <summary>Types one command and returns the screen the device prints after it.</summary>
        public string Run(string command)
        {
            process.StandardInput.WriteLine(command);
            process.StandardInput.Flush();
            return ReadScreen();
        }

        public void Dispose()
        {
            try
            {
                process.StandardInput.WriteLine("quit");
                if (!process.WaitForExit(10000)) process.Kill(true);
            }
            catch (Exception) { }
        }
    }
}

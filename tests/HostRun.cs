/*
 * Starts the host program as a separate dotnet process, feeds it the given command lines on
 * standard input, and returns everything it printed. Every run of one HostRun instance points the
 * host at the same data folder, so a test can run the game, edit the save it wrote, and run again.
 * Dispose deletes that folder once the test is done.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Runs the program from its start as a user would: typed lines to the host, its output back. Each run has its
    /// own data folder (saves and PlayerPrefs), kept across runs of the same test.
    /// </summary>
    public sealed class HostRun : IDisposable
    {
        /// <summary>
        /// A fresh GUID under the temp folder gives each instance its own data folder, so tests do
        /// not share saves.
        /// </summary>
        private readonly string dataPath = Path.Combine(Path.GetTempPath(), "spacecraft-tests", Guid.NewGuid().ToString("N"));

        public string DataPath
        {
            get { return dataPath; }
        }

        public string Run(params string[] _lines)
        {
            string hostDll = Path.Combine(AppContext.BaseDirectory, "Host.dll");
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + hostDll + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            // The host is told where its data folder is through this environment variable.
            start.Environment["SPACECRAFT_DATA_PATH"] = dataPath;
            using (Process process = Process.Start(start))
            {
                // Both streams are read asynchronously before any input is written, so a full
                // output pipe cannot stall the host while the test is still writing lines.
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                foreach (string line in _lines)
                {
                    process.StandardInput.WriteLine(line);
                }
                // Closing standard input tells the host there are no more lines.
                process.StandardInput.Close();
                // After five minutes the host and its child processes are killed and the run
                // fails.
                if (!process.WaitForExit(300000))
                {
                    process.Kill(true);
                    throw new TimeoutException("The host did not end");
                }
                // Standard error is appended after standard output, so tests that check for
                // "Exception" also see what went to the error stream.
                return output.Result + error.Result;
            }
        }

        public string[] SaveFiles()
        {
            // Gives save names without the .json extension, or an empty array if no save has been
            // written yet.
            return Directory.Exists(dataPath) ? Directory.GetFiles(dataPath, "*.json").Select(Path.GetFileNameWithoutExtension).ToArray() : new string[0];
        }

        public void Dispose()
        {
            if (Directory.Exists(dataPath))
            {
                Directory.Delete(dataPath, true);
            }
        }
    }
}

/*
 * Runs the chat hub stub as a separate dotnet process on a loopback port, waits until it reports
 * listening, then points PELTARO_CHATHUB at its /chatHub URL. Dispose clears that variable and
 * kills the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace PeltaRo.Tests
{
    /// <summary>
    /// The chat hub stand-in, started on a free loopback port, and PELTARO_CHATHUB pointed at it.
    /// </summary>
    public sealed class ServidorChat : IDisposable
    {
        readonly Process process;

        public ServidorChat()
        {
            // Binding to port 0 lets the system pick an unused port, which is read back and
            // released for the hub.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The parent of the base directory names the build configuration, e.g.
            // bin/Debug/net10.0 gives Debug.
            string configuracion = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name;
            string dll = Path.Combine(Servidor.Raiz, "stubs", "ChatHub", "bin", configuracion, "net10.0", "ChatHub.dll");
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{port}") { RedirectStandardOutput = true, UseShellExecute = false });
            // Blocks until the hub prints "Now listening", or its output ends.
            for (string line = process.StandardOutput.ReadLine(); line != null && !line.Contains("Now listening"); line = process.StandardOutput.ReadLine()) { }
            Environment.SetEnvironmentVariable("PELTARO_CHATHUB", $"http://127.0.0.1:{port}/chatHub");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PELTARO_CHATHUB", null);
            process.Kill();
            process.Dispose();
        }
    }
}

/*
 * Tests UpdateInstaller's text choice, download and install against an HttpListener on a free
 * loopback port. Paths ending in Setup.exe get a 200,000-byte payload; any other path gets 404.
 * Downloads go to a unique temp directory that Dispose deletes.
 */
using System.Net;
using System.Net.Sockets;
using FennoLio.Updates;

namespace BrivaVik.Tests.FennoLioUi;

public class MessagesAndUpdateDialogTests : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "FennoLioUi-" + Guid.NewGuid());

    public void Dispose()
    {
        if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
    }

    /// <summary>UpdateDialog: texts, download into TempDirPath, then install through the override.</summary>
    [Fact]
    public async Task UpdateDialogDownloadsTheInstallerAndHandsItToTheInstallStep()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/files/";
        probe.Stop();
        using var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // Bytes run 0 to 255 and repeat, so the byte-by-byte comparison catches a truncated or
        // reordered download.
        var payload = Enumerable.Range(0, 200_000).Select(i => (byte)i).ToArray();
        _ = Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); } catch { return; }
                var found = context.Request.Url!.AbsolutePath.EndsWith("Setup.exe");
                context.Response.StatusCode = found ? 200 : 404;
                if (found)
                {
                    context.Response.ContentLength64 = payload.Length;
                    context.Response.OutputStream.Write(payload);
                }
                context.Response.Close();
            }
        });

        Assert.Equal("Neu", UpdateInstaller.GetText(new() { ["German"] = "Neu" }, "New"));
        // A blank localized entry falls back to the default text, and two nulls give an empty
        // string.
        Assert.Equal("New", UpdateInstaller.GetText(new() { ["German"] = " " }, "New"));
        Assert.Equal("", UpdateInstaller.GetText(null, null));

        // The file is saved under the name taken from the URL.
        var path = await UpdateInstaller.DownloadAsync(url + "Setup.exe", _dir);
        Assert.Equal(Path.Combine(_dir, "Setup.exe"), path);
        Assert.Equal(payload, File.ReadAllBytes(path));

        string? installed = null;
        // Install passes the downloaded path to the delegate that does the install.
        UpdateInstaller.Install(path, p => installed = p);
        Assert.Equal(path, installed);

        await Assert.ThrowsAsync<HttpRequestException>(() => UpdateInstaller.DownloadAsync(url + "Missing.exe", _dir));
        // A URL that ends in a directory, with no file name, throws ArgumentException.
        Assert.Throws<ArgumentException>(() => UpdateInstaller.GetInstallerPath(url, _dir));
    }
}

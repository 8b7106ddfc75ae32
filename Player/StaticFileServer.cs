// The stand-in of the game's servers: a small static file server on 127.0.0.1 that serves a folder
// (stubs/server, copied next to the program as server/), and the setting that points the game's
// addresses at a server.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public sealed class StaticFileServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string folder;

    /// <summary>The server's address, http://127.0.0.1:port with no slash at the end.</summary>
    public readonly string Address;

    /// <summary>Serves the folder (default: server/ next to the program) on a free port until disposed.</summary>
    public StaticFileServer(string folder = null)
    {
        this.folder = folder ?? Path.Combine(AppContext.BaseDirectory, "server");
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Address = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Address + "/");
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            string file = Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
            if (File.Exists(file))
            {
                byte[] bytes = File.ReadAllBytes(file);
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }

    /// <summary>Points the game at a server: the asset bundles at /, the Christmas event's at
    /// /ChristmasEvent/, the redeem codes' save files at /GameState/.</summary>
    public static void PointGameAt(string address)
    {
        address = address.TrimEnd('/');
        APPCONSTANTS.SERVER_URL = address + "/";
        APPCONSTANTS.CHRISTMAS_SERVER_URL = address + "/ChristmasEvent/";
        RedeemCodeManager.path = address + "/GameState/";
    }

    public void Dispose() { listener.Close(); }
}

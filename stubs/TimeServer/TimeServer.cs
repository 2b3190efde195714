// Stand-in for the network time service of GetTime: answers every GET, also one in proxy form
// ("GET http://host/path HTTP/1.1"), with "0=" and the current time in milliseconds since
// 1970-01-01 UTC. Usage: TimeServer [port] (default 8642), listening on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class TimeServer
{
    public static void Main(string[] args)
    {
        var listener = Start(args.Length > 0 ? int.Parse(args[0]) : 8642);
        Console.WriteLine("TimeServer on " + listener.LocalEndpoint);
        Task.Delay(-1).Wait();
    }

    /// <summary>Listens on 127.0.0.1 (port 0 picks a free one) and serves until the process ends.</summary>
    public static TcpListener Start(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true) _ = Serve(await listener.AcceptTcpClientAsync());
        });
        return listener;
    }

    static async Task Serve(TcpClient client)
    {
        using (client)
        using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
        {
            Stream stream = client.GetStream();
            try
            {
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    if (!line.StartsWith("GET ")) continue;
                    while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                    string body = "0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\n\r\n" + body);
                    await stream.WriteAsync(reply);
                }
            }
            catch (IOException) { }
        }
    }
}

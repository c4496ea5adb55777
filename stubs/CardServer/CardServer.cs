// Stand-in for the card database server: an HttpListener on 127.0.0.1 that answers
// cards/ID with that card's record as JSON, from cards.csv beside it, and images/NAME with that
// file of the images folder. Anything else gets 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;

namespace CardDatabase
{
    public class CardServer
    {
        private static readonly string folder = Path.Combine(AppContext.BaseDirectory, "CardServer");
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> records = new Dictionary<string, string>();
        public readonly string url;

        public CardServer(int port)
        {
            string[] lines = File.ReadAllLines(Path.Combine(folder, "cards.csv"));
            string[] header = lines[0].Split(',');
            foreach (string line in lines.Skip(1))
            {
                string[] values = line.Split(',');
                Dictionary<string, object> record = new Dictionary<string, object>();
                for (int i = 0; i < header.Length; i++)
                    record[header[i]] = header[i] == "ID" ? int.Parse(values[i]) : header[i] == "isRare" ? bool.Parse(values[i]) : values[i];
                records[values[0]] = JsonSerializer.Serialize(record);
            }
            url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(Serve);
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Stop()
        {
            listener.Close();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                byte[] body = null;
                if (parts.Length == 2 && parts[0] == "cards" && records.TryGetValue(parts[1], out string record))
                {
                    body = System.Text.Encoding.UTF8.GetBytes(record);
                    context.Response.ContentType = "application/json";
                }
                else if (parts.Length == 2 && parts[0] == "images" && File.Exists(Path.Combine(folder, "images", parts[1])))
                {
                    body = File.ReadAllBytes(Path.Combine(folder, "images", parts[1]));
                    context.Response.ContentType = "image/png";
                }
                if (body == null)
                    context.Response.StatusCode = 404;
                else
                    context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}

// Stand-in for the web page that StockDemo reads its symbol list from (a list of S&P 500 companies on a
// server this machine can't reach). A small local HTTP server: it serves, at any path, a list page built
// from the symbols it is given, one table row per symbol, in the markup StockDemo's parser reads (each row
// on one line, the company cell first, then the symbol's nasdaq link).
// Start: mono StockListServer.exe <port> <symbol> [<symbol> ...]   (listens on http://127.0.0.1:<port>/)
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace StockListServer
{
    public sealed class ListServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string page;

        public ListServer(int port, params string[] symbols)
        {
            page = BuildPage(symbols);
            Address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Address);
        }

        public string Address { get; }

        public static string BuildPage(string[] symbols)
        {
            var html = new StringBuilder();
            html.Append("<html>\n<head><title>List of S&amp;P 500 companies</title></head>\n<body>\n");
            html.Append("<table class=\"wikitable sortable\">\n<tr><th>Company</th><th>Symbol</th></tr>\n");
            foreach (string symbol in symbols)
            {
                string name = WebUtility.HtmlEncode(symbol.ToUpperInvariant());
                string link = Uri.EscapeDataString(symbol.ToLowerInvariant());
                html.Append("<tr><td><a href=\"/wiki/").Append(link).Append("\">").Append(name).Append("</a></td>")
                    .Append("<td><a rel=\"nofollow\" class=\"external text\" href=\"http://www.nasdaq.com/symbol/")
                    .Append(link).Append("\">").Append(name).Append("</a></td></tr>\n");
            }
            html.Append("</table>\n</body>\n</html>\n");
            return html.ToString();
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            byte[] body = Encoding.UTF8.GetBytes(page);
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            if (listener.IsListening)
                listener.Stop();
            listener.Close();
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: StockListServer.exe <port> <symbol> [<symbol> ...]");
                return 2;
            }
            string[] symbols = new string[args.Length - 1];
            Array.Copy(args, 1, symbols, 0, symbols.Length);
            using (var server = new ListServer(port, symbols))
            {
                server.Start();
                Console.WriteLine("Serving " + symbols.Length + " symbols at " + server.Address);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}

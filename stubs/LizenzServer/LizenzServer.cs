/*
 * Stand-in for the vendor's licence server that the licence wizard (001 PageDatenSenden, LizenzURL)
 * posts a licence request to. A tiny local HTTP server that always refuses: every request is
 * answered with 403 Forbidden. Run: mono LizenzServer.exe [prefix], default http://127.0.0.1:18456/
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LizenzServer
{
    public static class Server
    {
        public const string Prefix = "http://127.0.0.1:18456/";

        /// <summary>Starts listening on the prefix and refuses each request; Stop the listener to end.</summary>
        public static HttpListener Starten(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            listener.BeginGetContext(Ablehnen, listener);
            return listener;
        }

        private static void Ablehnen(IAsyncResult ar)
        {
            HttpListener listener = (HttpListener)ar.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
                listener.BeginGetContext(Ablehnen, listener);
            }
            catch (Exception)
            {
                return; // stopped
            }
            using (StreamReader reader = new StreamReader(context.Request.InputStream))
                reader.ReadToEnd();
            byte[] text = Encoding.UTF8.GetBytes("Lizenzanforderung abgelehnt");
            context.Response.StatusCode = 403;
            context.Response.StatusDescription = "Lizenzanforderung abgelehnt";
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(text, 0, text.Length);
            context.Response.Close();
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : Prefix;
            Starten(prefix);
            Console.WriteLine("Lizenzserver (lehnt jede Anforderung ab) auf " + prefix + "; Ende mit Strg+C");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}

// Stand-in for the NAV server's SystemService web service, which can't be had here. It answers
// only the Companies call, with the company names given on its command line:
//     mono SystemServiceStub.exe HOST PORT [COMPANY...]
using System;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace SystemServiceStub
{
    public static class Program
    {
        private const string Urn = "urn:microsoft-dynamics-schemas/nav/system/";

        static void Main(string[] args)
        {
            Start(args[0], int.Parse(args[1]), args.Skip(2).ToArray());
            Console.WriteLine("SystemService stand-in on http://" + args[0] + ":" + args[1] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        //listens on host:port, answering each request on a background thread until stopped
        public static HttpListener Start(string host, int port, string[] companies)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + host + ":" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        Answer(listener.GetContext(), companies);
                    }
                    catch (Exception)
                    {
                        //GetContext throws once the listener is stopped; a failed answer ends only its request
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context, string[] companies)
        {
            string body = "";
            if (context.Request.Headers["SOAPAction"] == "\"" + Urn + ":Companies\"")
            {
                body = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                       "<Companies_Result xmlns=\"" + Urn + "\">" +
                       string.Concat(companies.Select(c => "<return_value>" + SecurityElement.Escape(c) + "</return_value>")) +
                       "</Companies_Result></s:Body></s:Envelope>";
                context.Response.ContentType = "text/xml; charset=utf-8";
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}

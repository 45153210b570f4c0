// Stand-in for the remote rebuild order web service "Rebuild.asmx" (namespace http://ixrano.com/Vera/)
// that 035 RebuildWebServiceProxy calls. It listens on loopback only and answers the SOAP 1.1
// operations the proxy uses (HelloWorld, DownLoadSops, SetOrderStatus, CommitRebuild) from its own
// state: the orders are the files of one directory, each named by its reference number and holding
// the order's SOPS; status and commit are kept per order. An unknown order is answered with a fault.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace RebuildService
{
    public class RebuildService : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Vera = "http://ixrano.com/Vera/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _orderDirectory;
        private readonly Dictionary<string, string> _status = new Dictionary<string, string>();
        private readonly HashSet<string> _committed = new HashSet<string>();

        public RebuildService(string prefix, string orderDirectory)
        {
            if (!new Uri(prefix).IsLoopback)
                throw new ArgumentException("The rebuild service stand-in listens on loopback only", "prefix");
            _orderDirectory = orderDirectory;
            _listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public string GetStatus(string referenceNo)
        {
            lock (_status)
            {
                string status;
                return _status.TryGetValue(referenceNo, out status) ? status : null;
            }
        }

        public bool IsCommitted(string referenceNo)
        {
            lock (_status) return _committed.Contains(referenceNo);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            XElement response;
            int statusCode = 200;
            try
            {
                XElement request;
                using (var reader = new StreamReader(context.Request.InputStream))
                    request = XElement.Parse(reader.ReadToEnd()).Element(Soap + "Body").Elements().First();
                response = Perform(request.Name.LocalName, request);
            }
            catch (Exception e)
            {
                statusCode = 500;
                response = new XElement(Soap + "Fault",
                                        new XElement("faultcode", "soap:Client"),
                                        new XElement("faultstring", e.Message));
            }
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", response));
            byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = statusCode;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private XElement Perform(string operation, XElement request)
        {
            string referenceNo = (string)request.Element(Vera + "referensNoIn");
            switch (operation)
            {
                case "HelloWorld":
                    return Result(operation, "Hello World");
                case "DownLoadSops":
                    return Result(operation, Convert.ToBase64String(File.ReadAllBytes(OrderFile(referenceNo))));
                case "SetOrderStatus":
                    OrderFile(referenceNo);
                    lock (_status) _status[referenceNo] = (string)request.Element(Vera + "statusIn");
                    return new XElement(Vera + (operation + "Response"));
                case "CommitRebuild":
                    OrderFile(referenceNo);
                    lock (_status)
                    {
                        if (!_committed.Add(referenceNo))
                            throw new InvalidOperationException("Rebuild order " + referenceNo + " is already committed");
                    }
                    return new XElement(Vera + (operation + "Response"));
                default:
                    throw new NotSupportedException("Unknown operation " + operation);
            }
        }

        private string OrderFile(string referenceNo)
        {
            string file = string.IsNullOrEmpty(referenceNo) || referenceNo.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                              ? null : Path.Combine(_orderDirectory, referenceNo);
            if (file == null || !File.Exists(file))
                throw new ArgumentException("Unknown rebuild order " + referenceNo);
            return file;
        }

        private static XElement Result(string operation, string value)
        {
            return new XElement(Vera + (operation + "Response"), new XElement(Vera + (operation + "Result"), value));
        }

        public static void Main()
        {
            using (var service = new RebuildService(ConfigurationManager.AppSettings["Prefix"], ConfigurationManager.AppSettings["OrderDirectory"]))
            {
                service.Start();
                Console.WriteLine("Rebuild service stand-in listening; press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}

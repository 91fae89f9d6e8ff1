// Part of the stand-in for the Encore Instance SAP Web Service: an HttpListener that checks each
// request's signature and keeps keys, companies and modems in memory, so a restart forgets them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Encore.Service.DataContainers;
using Encore.Utilities;
using Encore.WcfRestUtilities;

namespace EncoreInstanceSAPWebService
{
    /// <summary>
    /// Serves the V1 contracts under "url/V1/" and the V2 contracts under "url/V2/".
    /// </summary>
    public class StandInService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly String basePath;
        private readonly IDictionary<String, String> passwords;
        private readonly Dictionary<Int64, KeyValuePair<String, String>> keys = new Dictionary<Int64, KeyValuePair<String, String>>();
        private readonly Dictionary<Int64, String> companies = new Dictionary<Int64, String>();
        private readonly List<Modem> modems = new List<Modem>();

        /// <param name="url">The address to listen on, ending in '/'.</param>
        /// <param name="passwords">The password of each user name.</param>
        public StandInService(String url, IDictionary<String, String> passwords)
        {
            listener.Prefixes.Add(url);
            basePath = new Uri(url).AbsolutePath;
            this.passwords = passwords;
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                {
                    return;
                }
                using (HttpListenerResponse response = context.Response)
                {
                    // Each connection is closed after its answer, so none outlives a stopped service.
                    response.KeepAlive = false;
                    Byte[] body = Handle(context.Request, response);
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
        }

        private Byte[] Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            Byte[] body;
            using (MemoryStream stream = new MemoryStream())
            {
                request.InputStream.CopyTo(stream);
                body = stream.ToArray();
            }
            String path = request.Url.AbsolutePath.Substring(basePath.Length);
            String version = path.StartsWith("V1/") || path.StartsWith("V2/") ? path.Substring(0, 2) : null;
            String operation = request.HttpMethod + " " + (version != null ? path.Substring(3) : path);
            String user = CheckSignature(request, body.LongLength, operation == "POST Authentication");
            try
            {
                Object answer = (version == null) ? HttpStatusCode.NotFound :
                    (user == null) ? HttpStatusCode.Unauthorized :
                    Serve(version, operation, body, user) ?? HttpStatusCode.NotFound;
                if (answer is HttpStatusCode)
                {
                    response.StatusCode = (Int32)answer;
                    return new Byte[0];
                }
                if (answer is String)
                {
                    return Encoding.UTF8.GetBytes((String)answer);
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    new DataContractSerializer(answer.GetType()).WriteObject(stream, answer);
                    return stream.ToArray();
                }
            }
            catch (SerializationException)
            {
                response.StatusCode = (Int32)HttpStatusCode.BadRequest;
                return new Byte[0];
            }
        }

        /// <summary>
        /// Returns the user whose key signed the request, "" for a key request signed without a key,
        /// or null when the Authentication ("keyId:hash") or TimeStamp header is missing or wrong.
        /// </summary>
        private String CheckSignature(HttpListenerRequest request, Int64 contentLength, Boolean keyRequest)
        {
            String[] authentication = (request.Headers["Authentication"] ?? "").Split(':', 2);
            Int64 keyId, ticks;
            if (authentication.Length != 2 ||
                !Int64.TryParse(authentication[0], out keyId) ||
                !Int64.TryParse(request.Headers["TimeStamp"], out ticks))
            {
                return null;
            }
            String stringToBeHashed = AuthenticationHelper.StringToBeHashed(request.Url, contentLength, ticks);
            KeyValuePair<String, String> key;
            if (keyId == 0)
            {
                return (keyRequest && authentication[1] == HashManager.GenerateHash(stringToBeHashed)) ? "" : null;
            }
            return (keys.TryGetValue(keyId, out key) && authentication[1] == HashManager.GenerateHash(stringToBeHashed, key.Value)) ?
                key.Key :
                null;
        }

        /// <summary>
        /// Answers a data contract of the version, a text, an error status, or null for an unknown operation.
        /// </summary>
        private Object Serve(String version, String operation, Byte[] body, String user)
        {
            String suffix = (version == "V1") ? "" : version;
            Func<String, dynamic> create = name => Activator.CreateInstance(
                typeof(AuthenticationData).Assembly.GetType("Encore.Service.DataContainers." + name + suffix));
            Func<String, dynamic> read = name => new DataContractSerializer(create(name).GetType()).ReadObject(new MemoryStream(body));
            dynamic data, answer;
            switch (operation)
            {
                case "GET ":
                    return "Encore Instance SAP Web Service " + version + ", signed by " + user;
                case "POST Authentication":
                    data = read("AuthenticationData");
                    String password;
                    if (!passwords.TryGetValue((String)data.UserName, out password) ||
                        HashManager.GenerateHash(password) != (String)data.PasswordHash)
                    {
                        return HttpStatusCode.Unauthorized;
                    }
                    answer = create("WcfRequestAuthenticationResponse");
                    answer.GeneratedKeyId = keys.Count + 1;
                    answer.GeneratedKeyValue = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
                    keys[answer.GeneratedKeyId] = new KeyValuePair<String, String>((String)data.UserName, answer.GeneratedKeyValue);
                    return answer;
                case "POST Company":
                    data = read("CreateCompanyData");
                    answer = create("CreateCompanyResponse");
                    answer.CompanyId = companies.Count + 1;
                    companies[answer.CompanyId] = (String)data.CompanyName;
                    return answer;
                case "POST Modem/Wired/Ship":
                case "POST Modem/Wireless/Ship":
                    Boolean wired = operation.Contains("Wired");
                    data = read(wired ? "ShipWiredModemData" : "ShipWirelessModemData");
                    if (!companies.ContainsKey((Int64)data.CompanyId))
                    {
                        return HttpStatusCode.NotFound;
                    }
                    modems.Add(new Modem { Id = modems.Count + 1, SerialNumber = data.SerialNumber, Wired = wired, CompanyId = data.CompanyId });
                    answer = create("ShipModemResponse");
                    answer.ModemId = modems.Count;
                    return answer;
                case "POST Modem/Decommission":
                    data = read("DecommissionModemData");
                    Modem modem = modems.Find(m => m.SerialNumber == (String)data.SerialNumber && !m.Decommissioned);
                    if (modem == null)
                    {
                        return HttpStatusCode.NotFound;
                    }
                    modem.Decommissioned = true;
                    answer = create("DecommissionModemResponse");
                    answer.ModemId = modem.Id;
                    return answer;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A shipped modem.
        /// </summary>
        private class Modem
        {
            public Int64 Id { get; set; }
            public String SerialNumber { get; set; }
            public Boolean Wired { get; set; }
            public Int64 CompanyId { get; set; }
            public Boolean Decommissioned { get; set; }
        }
    }
}

// Stand-in for the toy vendor's firmware update host (https://www.toy-vendor.example), which the game
// reaches through the https_proxy setting: a small server on 127.0.0.1 that answers CONNECT requests for
// that host over TLS, with a self-signed certificate for it that it writes to a file (SSL_CERT_FILE trusts it).
// It serves the update information that ScreenUpdate reads, a document whose root is
// <build id url version date/> for the newest firmware file of a folder, and the files.
// A firmware file carries its version on its first line, "VERSION x.y.z".
// Usage: FirmwareServer FOLDER PORT
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace FirmwareServer
{
	public class Server
	{
		public const string HOST = "www.toy-vendor.example";
		public const string INFO_PATH = "/content/ebiz/shop/resources/firmware_update_info.xml";
		public const string FIRMWARE_PATH = "/content/ebiz/shop/resources/firmware/";
		public const string FIRMWARE_ID = "smart_kitchen_2016";

		/// <summary>One certificate a process, so that a client that loaded its trust once keeps trusting the next server.</summary>
		private static readonly X509Certificate2 _certificate = _createCertificate();

		private readonly string _folder;
		private readonly TcpListener _listener;

		public Server(string folder, int port)
		{
			_folder = folder;
			_listener = new TcpListener(IPAddress.Loopback, port);
		}

		public int port
		{
			get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
		}

		/// <summary>The PEM file of the server's certificate, written when it starts.</summary>
		public string certificateFile
		{
			get { return Path.Combine(Path.GetTempPath(), HOST + "-" + port + ".pem"); }
		}

		public static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !Directory.Exists(args[0]) || !int.TryParse(args[1], out port))
			{
				Console.Error.WriteLine("usage: FirmwareServer FOLDER PORT (FOLDER holds firmware files whose first line is \"VERSION x.y.z\")");
				return 2;
			}
			Server server = new Server(args[0], port);
			server.Start();
			Console.WriteLine("firmware server for https://" + HOST + " on 127.0.0.1:" + server.port + ", serving " + Path.GetFullPath(args[0]));
			Console.WriteLine("point the game at it with https_proxy=http://127.0.0.1:" + server.port + " SSL_CERT_FILE=" + server.certificateFile);
			new ManualResetEvent(false).WaitOne();
			return 0;
		}

		public void Start()
		{
			_listener.Start();
			File.WriteAllText(certificateFile, _certificate.ExportCertificatePem());
			Task.Run(_accept);
		}

		public void Stop()
		{
			_listener.Stop();
		}

		/// <summary>The firmware files of the folder by name, with the version on their first line.</summary>
		public Dictionary<string, string> Firmware()
		{
			Dictionary<string, string> found = new Dictionary<string, string>();
			foreach (string path in Directory.GetFiles(_folder))
			{
				string first;
				using (StreamReader reader = new StreamReader(path, Encoding.ASCII))
					first = reader.ReadLine();
				Version version;
				if (first != null && first.StartsWith("VERSION ") && Version.TryParse(first.Substring(8).Trim(), out version))
					found[Path.GetFileName(path)] = first.Substring(8).Trim();
			}
			return found;
		}

		private async Task _accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = await _listener.AcceptTcpClientAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => _answer(client));
			}
		}

		private void _answer(TcpClient client)
		{
			using (client)
			{
				try
				{
					Stream stream = client.GetStream();
					string host;
					string[] request = _readRequest(stream, out host);
					bool secure = request[0] == "CONNECT";
					if (secure)
					{
						byte[] established = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
						stream.Write(established, 0, established.Length);
						SslStream tls = new SslStream(stream);
						tls.AuthenticateAsServer(_certificate);
						stream = tls;
						request = _readRequest(stream, out host);
					}
					Uri uri;
					if (request.Length < 2 || !Uri.TryCreate(request[1].StartsWith("/") ? "http://" + host + request[1] : request[1], UriKind.Absolute, out uri))
						_respond(stream, request, "400 Bad Request", "text/plain", Encoding.ASCII.GetBytes("bad request\n"));
					else if (uri.Host != HOST || !secure)
						_respond(stream, request, "502 Bad Gateway", "text/plain", Encoding.ASCII.GetBytes("this stand-in answers for https://" + HOST + " only\n"));
					else
						_serve(stream, request, uri.AbsolutePath);
				}
				catch (IOException)
				{
				}
				catch (AuthenticationException)
				{
				}
			}
		}

		/// <summary>The request line's words, with the Host header.</summary>
		private static string[] _readRequest(Stream stream, out string host)
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
			host = null;
			string header;
			while (!string.IsNullOrEmpty(header = reader.ReadLine()))
				if (header.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
					host = header.Substring(5).Trim();
			return request;
		}

		private void _serve(Stream stream, string[] request, string path)
		{
			Dictionary<string, string> firmware = Firmware();
			string newest = null;
			foreach (KeyValuePair<string, string> file in firmware)
				if (newest == null || Version.Parse(file.Value) > Version.Parse(firmware[newest]))
					newest = file.Key;

			if (path == INFO_PATH && newest != null)
			{
				XElement build = new XElement("build",
					new XAttribute("id", FIRMWARE_ID),
					new XAttribute("url", "https://" + HOST + FIRMWARE_PATH + Uri.EscapeDataString(newest)),
					new XAttribute("version", firmware[newest]),
					new XAttribute("date", File.GetLastWriteTimeUtc(Path.Combine(_folder, newest)).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
				_respond(stream, request, "200 OK", "text/xml", Encoding.UTF8.GetBytes(new XDocument(build).ToString()));
			}
			else if (path.StartsWith(FIRMWARE_PATH) && firmware.ContainsKey(Uri.UnescapeDataString(path.Substring(FIRMWARE_PATH.Length))))
				_respond(stream, request, "200 OK", "application/octet-stream", File.ReadAllBytes(Path.Combine(_folder, Uri.UnescapeDataString(path.Substring(FIRMWARE_PATH.Length)))));
			else
				_respond(stream, request, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("not found\n"));
		}

		/// <summary>A self-signed certificate for the vendor's host.</summary>
		private static X509Certificate2 _createCertificate()
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateRequest request = new CertificateRequest("CN=" + HOST, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
				SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
				names.AddDnsName(HOST);
				request.CertificateExtensions.Add(names.Build());
				return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
			}
		}

		private static void _respond(Stream stream, string[] request, string status, string type, byte[] body)
		{
			Console.WriteLine("[firmware server] " + string.Join(" ", request, 0, Math.Min(2, request.Length)) + " -> " + status + " (" + body.Length + " bytes)");
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			if (request[0] != "HEAD")
				stream.Write(body, 0, body.Length);
		}
	}
}

// Stand-in for the web site's session endpoints: sessions/save, sessions/load (or save.php, load.php) and
// savescreenshot.php, plus the stored pictures. Plain HTTP/1.1 on 127.0.0.1; the game reaches it through the
// http_proxy setting, so requests come in absolute form (POST http://host.example/path) and are routed by path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class SessionServer
{
	readonly string dataDir;
	readonly object nameLock = new object();
	TcpListener listener;
	public int Port;

	public SessionServer(string dataDir, int port = 0)
	{
		this.dataDir = dataDir;
		Port = port;
	}

	public void Start()
	{
		Directory.CreateDirectory(Path.Combine(dataDir, "sessions"));
		Directory.CreateDirectory(Path.Combine(dataDir, "screenshots"));
		listener = new TcpListener(IPAddress.Loopback, Port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(Accept) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Stop();
	}

	void Accept()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			ThreadPool.QueueUserWorkItem(_ => Serve(client));
		}
	}

	void Serve(TcpClient client)
	{
		try
		{
			client.ReceiveTimeout = 10000;
			var net = client.GetStream();
			var input = new BufferedStream(net);
			var head = new List<string>();
			for (var line = ReadLine(input); line != ""; line = ReadLine(input))
				head.Add(line);
			var parts = head[0].Split(' ');
			var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (var h in head.GetRange(1, head.Count - 1))
			{
				var colon = h.IndexOf(':');
				if (colon > 0) headers[h.Substring(0, colon).Trim()] = h.Substring(colon + 1).Trim();
			}
			string host;
			headers.TryGetValue("Host", out host);
			var target = parts[1];
			if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
			{
				var uri = new Uri(target);
				host = uri.Authority;
				target = uri.PathAndQuery;
			}
			var q = target.IndexOf('?');
			var path = q < 0 ? target : target.Substring(0, q);
			var fields = ParseUrlEncoded(q < 0 ? "" : target.Substring(q + 1));
			string value;
			if (headers.TryGetValue("Expect", out value) && value.ToLowerInvariant() == "100-continue")
				Write(net, "HTTP/1.1 100 Continue\r\n\r\n");
			var body = new byte[headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0];
			for (int n = 0, r; n < body.Length; n += r)
				if ((r = input.Read(body, n, body.Length - n)) == 0) throw new IOException("short body");
			headers.TryGetValue("Content-Type", out value);
			value = value ?? "";
			if (value.StartsWith("multipart/form-data")) ParseMultipart(body, value, fields);
			else if (body.Length > 0) foreach (var f in ParseUrlEncoded(Encoding.UTF8.GetString(body))) fields[f.Key] = f.Value;
			Respond(net, path, host ?? "127.0.0.1:" + Port, fields);
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("request failed: " + e.Message);
		}
		finally
		{
			client.Close();
		}
	}

	void Respond(Stream net, string path, string host, Dictionary<string, byte[]> fields)
	{
		int id = 0;
		var idGiven = fields.ContainsKey("id") && int.TryParse(Text(fields["id"]), out id);
		var sessionFile = Path.Combine(dataDir, "sessions", id + ".xml");
		if (path.EndsWith("/savescreenshot.php") && fields.ContainsKey("image"))
		{
			string name;
			lock (nameLock)
			{
				var n = Directory.GetFiles(Path.Combine(dataDir, "screenshots"), "*.png").Length + 1;
				while (File.Exists(Path.Combine(dataDir, "screenshots", "shot" + n + ".png"))) n++;
				name = "shot" + n;
				File.WriteAllBytes(Path.Combine(dataDir, "screenshots", name + ".png"), fields["image"]);
			}
			var box = "";
			foreach (var k in new[] { "x1", "y1", "x2", "y2" })
				box += k + "=" + (fields.ContainsKey(k) ? Text(fields[k]) : "") + "\n";
			File.WriteAllText(Path.Combine(dataDir, "screenshots", name + ".txt"), box);
			Send(net, 200, "text/plain", Encoding.UTF8.GetBytes("http://" + host + "/screenshots/" + name + ".png"));
		}
		else if ((path.EndsWith("/sessions/save") || path.EndsWith("/save.php")) && idGiven && fields.ContainsKey("xml"))
		{
			File.WriteAllBytes(sessionFile, fields["xml"]);
			Send(net, 200, "text/plain", Encoding.UTF8.GetBytes("Session " + id + " saved"));
		}
		else if ((path.EndsWith("/sessions/load") || path.EndsWith("/load.php")) && idGiven && File.Exists(sessionFile))
			Send(net, 200, "text/xml; charset=utf-8", File.ReadAllBytes(sessionFile));
		else if (path.Contains("/screenshots/") && File.Exists(Path.Combine(dataDir, "screenshots", Path.GetFileName(path))))
			Send(net, 200, "image/png", File.ReadAllBytes(Path.Combine(dataDir, "screenshots", Path.GetFileName(path))));
		else
			Send(net, 404, "text/plain", new byte[0]);
	}

	static string Text(byte[] b)
	{
		return Encoding.UTF8.GetString(b);
	}

	static string ReadLine(Stream s)
	{
		var sb = new StringBuilder();
		for (int c = s.ReadByte(); c != '\n'; c = s.ReadByte())
		{
			if (c < 0) throw new IOException("connection closed");
			if (c != '\r') sb.Append((char)c);
		}
		return sb.ToString();
	}

	static Dictionary<string, byte[]> ParseUrlEncoded(string s)
	{
		var d = new Dictionary<string, byte[]>();
		foreach (var pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			var eq = pair.IndexOf('=');
			var key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			d[key] = Encoding.UTF8.GetBytes(eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1)));
		}
		return d;
	}

	// multipart/form-data: each part's name from Content-Disposition, its bytes kept as sent (Latin1 maps bytes 1:1)
	static void ParseMultipart(byte[] body, string contentType, Dictionary<string, byte[]> fields)
	{
		var boundary = contentType.Substring(contentType.IndexOf("boundary=") + 9).Split(';')[0].Trim('"');
		var text = Encoding.Latin1.GetString(body);
		foreach (var part in text.Split("--" + boundary))
		{
			var split = part.IndexOf("\r\n\r\n");
			if (split < 0) continue;
			var partHead = part.Substring(0, split);
			var n = partHead.IndexOf("name=", StringComparison.OrdinalIgnoreCase);
			if (n < 0) continue;
			var name = partHead.Substring(n + 5).Split(';', '\r')[0].Trim('"');
			var data = part.Substring(split + 4);
			if (data.EndsWith("\r\n")) data = data.Substring(0, data.Length - 2);
			fields[name] = Encoding.Latin1.GetBytes(data);
		}
	}

	static void Send(Stream net, int code, string type, byte[] body)
	{
		Write(net, "HTTP/1.1 " + code + (code == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		net.Write(body, 0, body.Length);
		net.Flush();
	}

	static void Write(Stream net, string s)
	{
		var b = Encoding.ASCII.GetBytes(s);
		net.Write(b, 0, b.Length);
		net.Flush();
	}
}

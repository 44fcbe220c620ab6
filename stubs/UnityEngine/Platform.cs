// Stand-in for the Unity engine's platform side: screen, application (web page calls, level loads), log, WWW, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static float dpi { get; set; }
		public static bool fullScreen { get; set; }
		public static Resolution currentResolution { get; set; }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
		internal static void Reset()
		{
			width = 1280; height = 720; dpi = 96f; fullScreen = false;
			currentResolution = new Resolution { width = 1280, height = 720, refreshRate = 60 };
		}
		static Screen() { Reset(); }
	}

	public enum RuntimePlatform { WindowsWebPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static string srcValue { get; set; }
		public static string webSecurityHostUrl { get; set; }
		public static RuntimePlatform platform { get; set; }
		// The web page's script function (handed to the host).
		public static void ExternalCall(string functionName, params object[] args) { if (EngineHost.ExternalCall != null) EngineHost.ExternalCall(functionName, args); }
		// Like Unity, the level is loaded when the current frame ends.
		public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }
		internal static void Reset() { srcValue = ""; webSecurityHostUrl = "http://www.mydomain.com/mygame.unity3d"; platform = RuntimePlatform.WindowsWebPlayer; }
		static Application() { Reset(); }
	}

	public static class Debug
	{
		static StreamWriter log;
		static string logPath;
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		// Appends to the player log that the host names.
		internal static void Write(string line)
		{
			if (string.IsNullOrEmpty(EngineHost.PlayerLogPath)) return;
			if (logPath != EngineHost.PlayerLogPath)
			{
				if (log != null) log.Dispose();
				logPath = EngineHost.PlayerLogPath;
				log = new StreamWriter(new FileStream(logPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete)) { AutoFlush = true };
			}
			log.WriteLine(line);
		}
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { files.Add(Tuple.Create(fieldName, contents, fileName, mimeType)); }
		// URL-encoded fields, or multipart when binary data was added (as Unity sends them).
		internal HttpContent Content()
		{
			if (files.Count == 0) return new FormUrlEncodedContent(fields);
			var multi = new MultipartFormDataContent();
			foreach (var f in fields) multi.Add(new StringContent(f.Value ?? ""), f.Key);
			foreach (var f in files)
			{
				var part = new ByteArrayContent(f.Item2);
				part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4 ?? "application/octet-stream");
				multi.Add(part, f.Item1, f.Item3 ?? "file.dat");
			}
			return multi;
		}
	}

	// Real HTTP through the http_proxy setting as it is at each request (one client per proxy value). The request runs in
	// the background; isDone and the results wait for it to end, so a run does not depend on how fast the frames go.
	public class WWW
	{
		static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
		static HttpClient Client()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY") ?? "";
			lock (clients)
			{
				HttpClient c;
				if (!clients.TryGetValue(proxy, out c))
					clients[proxy] = c = new HttpClient(new HttpClientHandler { UseProxy = proxy != "", Proxy = proxy != "" ? new System.Net.WebProxy(proxy) : null }) { Timeout = TimeSpan.FromSeconds(30) };
				return c;
			}
		}
		readonly Task request;
		byte[] body = new byte[0];
		public readonly string url;

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			HttpContent content = form.Content();
			HttpClient client = Client();
			request = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = await client.PostAsync(url, content);
					body = await r.Content.ReadAsByteArrayAsync();
				}
				catch (Exception) { }
			});
		}
		/// <summary>
		/// Blocks until the request ends and is always true; Unity's isDone is false while the
		/// download runs.
		/// </summary>
		public bool isDone { get { request.Wait(); return true; } }
		public byte[] bytes { get { request.Wait(); return body; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public static class AndroidJNI
	{
		/// <summary>
		/// Always 0 here; Unity attaches the thread to the Java VM.
		/// </summary>
		public static int AttachCurrentThread() { return 0; }
	}

	// The phone's Java side: calls are handed to the host as "Class.method(args)".
	public class AndroidJavaObject
	{
		readonly string path;
		/// <summary>
		/// Arguments are ignored; Unity passes them to the Java constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { path = className; }
		public void Call(string methodName, params object[] args) { Send(methodName, args); }
		/// <summary>
		/// Any T but AndroidJavaObject fails the cast; Unity reads the Java static field.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(path + "." + fieldName); }
		void Send(string methodName, object[] args) { if (EngineHost.AndroidCall != null) EngineHost.AndroidCall(path + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

// Stand-in for the web site: runs SessionServer.  Usage: SessionServer --port PORT --data DIR  (port 0 picks a free one)
using System;
using System.Threading;

public static class Program
{
	public static int Main(string[] args)
	{
		var port = 0;
		string data = null;
		for (var i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else if (args[i] == "--data") data = args[i + 1];
		}
		if (data == null)
		{
			Console.Error.WriteLine("usage: SessionServer --port PORT --data DIR");
			return 2;
		}
		var server = new SessionServer(data, port);
		server.Start();
		Console.WriteLine("listening 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}

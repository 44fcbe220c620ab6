/*
 * Runs editor and phone Boards against a local SessionServer that keeps its files in a temporary
 * folder. The tests check that saved sessions load back unchanged, that inverted printing uploads
 * a screenshot and its box, and that the iOS load puts its credentials in the POST body. A session
 * is saved by one Board and read into a new Board given the same id, whose dump is taken after a
 * short wait. xUnit builds a new instance for each test, so each test gets its own folder and
 * server, which Dispose tears down.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

// Saving and loading sessions, screenshots and the phone's load: the site's hosts are reached through http_proxy, pointed at a session server on a free port
public class SaveLoadTests : IDisposable
{
	/// <summary>
	/// A fresh GUID name under the temp path keeps runs from sharing saved files.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "board-site-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Read before the constructor overrides it so Dispose can put it back. It is null when unset,
	/// and setting null removes the variable again.
	/// </summary>
	readonly string proxy = Environment.GetEnvironmentVariable("http_proxy");
	readonly SessionServer server;

	public SaveLoadTests()
	{
		// The server is started before http_proxy is set so that its port is known.
		server = new SessionServer(dir);
		server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
	}

	public void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("http_proxy", proxy);
		Directory.Delete(dir, true);
	}

	static readonly string[] Save = { "click File", "click Save Session", "wait 0.2" };
	/// <summary>
	/// Places player 1 at 0 0, player 2 at 15 0, and ball 3 at 0 0, which player 1 ends up holding.
	/// </summary>
	static readonly string[] TwoPlayersAndBall = { "click Add players and officials to the pitch", "click Add Player Style 1", "click Team 1",
		"pitch 0 0", "pitch 15 0", "key Return", "click Add and manage balls", "click Add Ball", "pitch 0 0", "key Return" };

	// The lines of `show` but the debug text, in order, without the idle animation each player picks at random
	static string[] Sorted(string show)
	{
		// Drops debug lines and the random anim field, then sorts with ordinal order. This way two
		// dumps of the same board compare equal whatever their line order or idle picks.
		return show.Split('\n').Where(l => !l.StartsWith("debug")).Select(l => Regex.Replace(l, " anim=\"\\w*\"", "")).OrderBy(l => l, StringComparer.Ordinal).ToArray();
	}

	static string Xml(object o)
	{
		StringWriter s = new StringWriter();
		// Serializing by runtime type lets two kickInfo objects be compared by content instead of
		// by reference.
		new XmlSerializer(o.GetType()).Serialize(s, o);
		return s.ToString();
	}

	[Fact]
	public void SavedSessionLoadsBackTheSameBoard()
	{
		// Builds a board with players, a bench, a connector, an arrow, a blue circle, a styled
		// textbox, a red home kit, the top-down camera, the two-pitch layout and one recorded
		// forward, then saves it as session 7.
		string saved = new Board("editor", "7").Do(TwoPlayersAndBall.Concat(new[] {
			"click Add players and officials to the pitch", "click Add Player Style 2", "click Team 2", "pitch 0 10", "key Return",
			"click Add equipment to the pitch", "click Add Bench", "pitch -20 -10", "key Return",
			"click Select and control items and players on the pitch", "rpitch 15 0", "click Connector", "pitch 0 10",
			"click Add draw shapes and lines to the pitch", "click Arrow", "pitch -10 20", "dblpitch -20 20",
			"click Add draw shapes and lines to the pitch", "click Circle", "click Select fill colour", "click Blue", "pitch 20 20", "pitch 25 20",
			"click Create textboxes to add commentary to your session", "click Enter text...", "type Press high",
			"click Select fill colour", "click Red", "click Press high", "click Select font colour", "click Yellow",
			"click Change home kit colour", "click styleKitColourRedBtn", "click Static camera 2", "click Pitch Type", "click Two Pitches",
			"click Start recording actions", "pitch 15 0", "pitch 15 -8", "click Forward", "click 3", "wait 2", "click Stop recording actions" }).Concat(Save).ToArray());
		Assert.Contains("debug \"Session 7 saved\"", saved);
		foreach (string part in new[] { "pitch TwoPitches", "camera TopDown", "home=Red", "ball holder=1", "Bench(Clone)", "connector=4", "team=away",
			"PlayerActionForward", "drawing arrow", "drawing Circle colour=Blue", "textbox \"Press high\"" })
			Assert.Contains(part, saved);
		// A new Board on id 7 loads the saved session, and after 1.5 s its sorted dump must match
		// line for line.
		Assert.Equal(Sorted(saved), Sorted(new Board("editor", "7").Do("wait 1.5")));
	}

	[Fact]
	public void PrintInvertedUploadsThePictureAndAsksThePageToPrintIt()
	{
		Board board = new Board("editor", "7");
		// While printing inverted, effects are off and lines are black. The two pitch clicks give
		// the area written to the box file.
		string during = board.Do("click File", "click Print Inverted", "pitch -20 -20", "pitch 20 20");
		Assert.Contains("eyecandy=off linecolour=(0.00,0.00,0.00,1.00)", during);
		// A second later the effects, white lines and GUI are back.
		string after = board.Do("wait 1");
		Assert.Contains("eyecandy=on linecolour=(1.00,1.00,1.00,1.00)", after);
		Assert.Contains("gui=True", after);
		string url = "http://www.production.example/screenshots/shot1.png";
		Assert.Contains("page: PrintScreenshot(7, " + url + ")", board.Output.ToString());
		// The stored file starts with the PNG signature, byte 0x89 followed by the letters PNG.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Path.Combine(dir, "screenshots", "shot1.png")).Take(4));
		// Each line drops a three-character prefix before its number. The first two values must
		// lie below the last two, and those must fit within the screen size.
		float[] box = File.ReadAllLines(Path.Combine(dir, "screenshots", "shot1.txt")).Select(l => float.Parse(l.Substring(3))).ToArray();
		Assert.True(box[0] < box[2] && box[1] < box[3] && box[2] <= Screen.width && box[3] <= Screen.height);
	}

	[Fact]
	public void LoadedPassIsRebuiltWithItsClassKickInfoAndReceiver()
	{
		new Board("editor", "8").Do(TwoPlayersAndBall.Concat(new[] { "click Start recording actions", "pitch 0 0", "pitch 15 0",
			"click Pass", "click styleActionGoButton", "wait 5" }).Concat(Save).ToArray());
		// Captures the live pass's kickInfo as XML before the reload replaces the action store.
		PlayerBallAction pass = (PlayerBallAction)ObjectManager.pitchManager.actionStore[0];
		string kick = Xml(pass.kickInfo);
		Board board = new Board("editor", "8");
		board.Do("wait 1.5");
		// The loaded action must come back as a PlayerActionPass with equal kickInfo, and its
		// receiver must be the clone of object 2.
		PlayerActionPass loaded = Assert.IsType<PlayerActionPass>(ObjectManager.pitchManager.actionStore.Single());
		Assert.Equal(kick, Xml(loaded.kickInfo));
		Assert.Same(ObjectManager.pitchManager.initilisationObjects.Single(o => o.id == 2).clone, loaded.receiver.gameObject);
		// Playing the loaded pass ends with player 2 holding the ball.
		Assert.Contains("ball holder=2", board.Do("click Play", "wait 3"));
	}

	[Fact]
	public void HeldBallIsReparentedToItsPlayer()
	{
		new Board("editor", "9").Do(new[] { "click Add and manage balls", "click Add Ball", "pitch 5 5", "key Return",
			"click Add players and officials to the pitch", "click Add Player Style 1", "click Team 1", "pitch 5 6", "key Return",
			"click Select and control items and players on the pitch", "pitch 5 6", "click Add and manage balls", "click Attach Ball" }.Concat(Save).ToArray());
		// The ball was placed first and keeps id 1. After loading it hangs under the player's
		// transform with ballAttached set.
		new Board("editor", "9").Do("wait 1.5");
		Player player = UnityEngine.Object.FindObjectOfType<Player>();
		Ball ball = UnityEngine.Object.FindObjectOfType<Ball>();
		Assert.Same(player.transform, ball.transform.parent);
		Assert.True(player.ballAttached);
		Assert.Equal(1, ball.GetComponent<PitchObject>().id);
	}

	[Fact]
	public void UnknownSessionStartsAnEmptyBoardThatSavesUnderItsId()
	{
		// Id 99 was never saved, so the board loads empty, yet saving still writes under 99.
		Board board = new Board("editor", "99");
		string show = board.Do("wait 1.5");
		Assert.DoesNotContain("object ", show);
		Assert.Contains("debug \"Session 99 saved\"", board.Do(Save));
	}

	[Fact]
	public void PhoneAppLoadsTheSessionItPasses()
	{
		new Board("editor", "5").Do(TwoPlayersAndBall.Concat(Save).ToArray());
		// The phone gets the session id, cookie and hash as one pipe-separated message sent to
		// SaveLoad.
		string show = new Board("phone").Do("send SaveLoad ReceiveSessionParamsIos \"5|cookie|hash\"", "wait 1.5");
		Assert.Contains("ball holder=1", show);
		Assert.Contains("object 2 Player1(Clone) position=(15.00,0.00,0.00)", show);
	}

	[Fact]
	public void IosLoadSendsTheCookieInTheRequestBodyNotTheUrl()
	{
		// Port 0 lets the system pick a free port. Setting the listener as the proxy makes the
		// phone's request arrive here unparsed.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://" + listener.LocalEndpoint);
		var request = System.Threading.Tasks.Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				NetworkStream net = client.GetStream();
				string text = "";
				byte[] buffer = new byte[65536];
				int n;
				while (!text.Contains("\r\n\r\n") && (n = net.Read(buffer, 0, buffer.Length)) > 0) text += Encoding.ASCII.GetString(buffer, 0, n);
				Match length = Regex.Match(text, "Content-Length: (\\d+)");
				// Keeps reading while the body after the blank line is shorter than
				// Content-Length. For example, with Content-Length 40 and 10 body bytes so far, it
				// reads again.
				while (length.Success && text.Length - text.IndexOf("\r\n\r\n") - 4 < int.Parse(length.Groups[1].Value) && (n = net.Read(buffer, 0, buffer.Length)) > 0)
					text += Encoding.ASCII.GetString(buffer, 0, n);
				// Answers 404 with an empty body so the client gets a complete reply.
				net.Write(Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n\r\n"));
				return text;
			}
		});
		new Board("phone").Do("send SaveLoad ReceiveSessionParamsIos \"5|cookie|hash\"", "wait 0.5");
		// Waits up to 5 s for the captured request before stopping the listener.
		Assert.True(request.Wait(5000));
		listener.Stop();
		// The URL carries only the id, and the cookie and hash travel in the POST body.
		Assert.StartsWith("POST http://www.production.example/sessions/load?id=5 HTTP", request.Result);
		Assert.Contains("cookie_value=cookie&cookie_hash=hash", request.Result);
	}
}

// Stand-in for the game's server (the one loadingScript.serverURL points at): a small HTTP server
// on 127.0.0.1 keeping the players in memory. It answers the client's requests from what it has
// stored: register, profile (with challenge results and leaderboard), score (recording a challenge
// for both players), level/xp, nearby players and friends, the map page, and a recommendation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServerStandIn
{
	public class Player
	{
		public int id, score, level, xp, played, won, letWatchAd = 1, recommendationsSeen;
		public string name, fbuid = "-1", gamecenter = "-1";
		public double latt, lonn;
		public readonly List<Dictionary<string, string>> results = new List<Dictionary<string, string>> ();
	}

	public class GameServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener ();
		readonly Thread thread;
		readonly object gate = new object ();
		readonly Dictionary<int, Player> players = new Dictionary<int, Player> ();
		/// <summary>Games to recommend: (link, name). Each player is shown them in turn.</summary>
		public readonly List<string[]> recommendations = new List<string[]> ();
		public readonly int port;
		public string url { get { return "http://127.0.0.1:" + port; } }

		/// <summary>Port 0 takes a free one.</summary>
		public GameServer (int port)
		{
			if (port == 0) {
				TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
				probe.Start ();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop ();
			}
			this.port = port;
			listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
			listener.Start ();
			thread = new Thread (Serve) { IsBackground = true };
			thread.Start ();
		}

		public void Dispose ()
		{
			try { listener.Stop (); listener.Close (); } catch (ObjectDisposedException) { }
		}

		void Serve ()
		{
			while (listener.IsListening) {
				HttpListenerContext ctx;
				try { ctx = listener.GetContext (); } catch (Exception) { return; }
				string body;
				int status = 200;
				string type = "text/plain";
				try {
					lock (gate) body = Answer (ctx.Request.Url.AbsolutePath, ctx.Request.QueryString, ref type);
					if (body == null) { status = 404; body = "not found"; }
				} catch (Exception e) {
					status = 400;
					body = e.Message;
				}
				byte[] bytes = Encoding.UTF8.GetBytes (body);
				ctx.Response.StatusCode = status;
				ctx.Response.ContentType = type;
				ctx.Response.ContentLength64 = bytes.Length;
				try { ctx.Response.OutputStream.Write (bytes, 0, bytes.Length); ctx.Response.Close (); } catch (Exception) { }
			}
		}

		static int I (System.Collections.Specialized.NameValueCollection q, string key)
		{
			int v;
			return int.TryParse (q [key], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}
		static double D (System.Collections.Specialized.NameValueCollection q, string key)
		{
			double v;
			return double.TryParse (q [key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
		}
		static string S (double v) { return v.ToString ("0.######", CultureInfo.InvariantCulture); }

		/// <summary>Kilometres between two points on the earth (haversine).</summary>
		public static double Distance (double lat1, double lon1, double lat2, double lon2)
		{
			double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLon = (lon2 - lon1) * r;
			double a = Math.Sin (dLat / 2) * Math.Sin (dLat / 2) + Math.Cos (lat1 * r) * Math.Cos (lat2 * r) * Math.Sin (dLon / 2) * Math.Sin (dLon / 2);
			return 6371 * 2 * Math.Atan2 (Math.Sqrt (a), Math.Sqrt (1 - a));
		}

		// the players others see from (ult, ulo), nearest first; friends are the players linked to Facebook
		List<Dictionary<string, string>> Others (int uid, double ult, double ulo, bool friends)
		{
			return players.Values.Where (p => p.id != uid && (!friends || p.fbuid != "-1"))
				.Select (p => new { p, d = Distance (ult, ulo, p.latt, p.lonn) })
				.OrderBy (x => x.d).ThenBy (x => x.p.id)
				.Select (x => new Dictionary<string, string> {
					{ "id", x.p.id.ToString () }, { "social_name", x.p.name }, { "latt", S (x.p.latt) }, { "lonn", S (x.p.lonn) },
					{ "distance", x.d.ToString ("0.00", CultureInfo.InvariantCulture) }, { "score", x.p.score.ToString () },
					{ "level", x.p.level.ToString () }, { "xp", x.p.xp.ToString () }, { "fbuid", x.p.fbuid }, { "gamecenter", x.p.gamecenter }
				}).ToList ();
		}

		string Answer (string path, System.Collections.Specialized.NameValueCollection q, ref string type)
		{
			Player me;
			players.TryGetValue (I (q, "uid"), out me);
			switch (path) {
			case "/register": {
					Player p = new Player ();
					p.id = players.Count == 0 ? 1 : players.Keys.Max () + 1;
					p.name = string.IsNullOrEmpty (q ["name"]) ? "Racer" + p.id : q ["name"];
					p.latt = D (q, "ult");
					p.lonn = D (q, "ulo");
					players [p.id] = p;
					return p.id.ToString ();
				}
			case "/profile": {
					if (me == null) return "-1";
					List<Player> ranked = players.Values.OrderByDescending (p => p.score).ThenBy (p => p.id).ToList ();
					var board = ranked.Take (10).Select ((p, i) => new Dictionary<string, string> {
						{ "rank", (i + 1).ToString () }, { "name", p.name }, { "score", p.score.ToString () } }).ToList ();
					return JsonSerializer.Serialize (new Dictionary<string, object> {
						{ "name", me.name }, { "level", me.level.ToString () }, { "xp", me.xp.ToString () },
						{ "top_score", me.score.ToString () }, { "played", me.played.ToString () }, { "won", me.won.ToString () },
						{ "letWatchAd", me.letWatchAd.ToString () }, { "rank", (ranked.IndexOf (me) + 1).ToString () },
						{ "notifications", me.results }, { "leaderboard", board }
					});
				}
			case "/score": {
					if (me == null) return "-1";
					int score = I (q, "score"), loot = I (q, "loot");
					me.score = Math.Max (me.score, score);
					Player op;
					if (players.TryGetValue (I (q, "op_id"), out op) && op != me) {
						// a tie counts as the challenger's win, as the client's xp rule does
						bool challengerWon = score >= I (q, "op_score");
						// the loot at stake (a revenge carries it negative) goes from the loser to the winner
						int stake = Math.Abs (loot);
						me.played++;
						op.played++;
						if (challengerWon) me.won++; else op.won++;
						me.xp = Math.Max (0, me.xp + (challengerWon ? stake : -stake));
						op.xp = Math.Max (0, op.xp + (challengerWon ? -stake : stake));
						// the challenged player's log: positive xp is a win for them
						op.results.Insert (0, new Dictionary<string, string> {
							{ "opponent_id", me.id.ToString () }, { "opponent_name", me.name },
							{ "opponent_score", score.ToString () }, { "xp", (challengerWon ? -stake : stake).ToString () } });
					}
					return me.score.ToString ();
				}
			case "/updateProfile": {
					if (me == null) return "-1";
					me.level = I (q, "level");
					me.xp = I (q, "xp");
					if (!string.IsNullOrEmpty (q ["name"])) me.name = q ["name"];
					if (!string.IsNullOrEmpty (q ["fbuid"])) me.fbuid = q ["fbuid"];
					return "1";
				}
			case "/findNearby":
			case "/findFriends": {
					if (me != null && q ["ult"] != null) { me.latt = D (q, "ult"); me.lonn = D (q, "ulo"); }
					var list = Others (I (q, "uid"), D (q, "ult"), D (q, "ulo"), path == "/findFriends");
					// the friends call takes -1 as "none"; the nearby call reads -1 as a failure
					return list.Count == 0 && path == "/findFriends" ? "-1" : JsonSerializer.Serialize (list);
				}
			case "/NearbyMap": {
					type = "text/html";
					var list = Others (I (q, "uid"), D (q, "ult"), D (q, "ulo"), q ["pub"] == "1");
					StringBuilder page = new StringBuilder ();
					page.Append ("<html><body style=\"margin:0\"><div id=\"map\" style=\"width:" + I (q, "wth") + "px;height:" + I (q, "hgt") + "px\">");
					page.Append ("<p>You: " + D (q, "ult").ToString (CultureInfo.InvariantCulture) + ", " + D (q, "ulo").ToString (CultureInfo.InvariantCulture) + "</p><ol>");
					foreach (var p in list) page.Append ("<li>" + WebUtility.HtmlEncode (p ["social_name"]) + " (" + p ["distance"] + " km)</li>");
					page.Append ("</ol></div><script>var players=" + JsonSerializer.Serialize (list) + ";var selected=-1;");
					page.Append ("function moveTo(i){ if(i<0||i>=players.length) return; selected=i; var items=document.getElementsByTagName('li'); for(var k=0;k<items.length;k++) items[k].style.fontWeight=(k==i?'bold':'normal'); }</script></body></html>");
					return page.ToString ();
				}
			case "/recommendation": {
					if (me == null || recommendations.Count == 0) return "-1";
					int index = me.recommendationsSeen++ % recommendations.Count;
					return JsonSerializer.Serialize (new Dictionary<string, string> {
						{ "url", recommendations [index] [0] }, { "name", recommendations [index] [1] },
						{ "image", url + "/recommendationImage?id=" + index } });
				}
			case "/recommendationImage":
				type = "image/png";
				return I (q, "id") < recommendations.Count ? "blank image " + recommendations [I (q, "id")] [1] : null;
			}
			return null;
		}

		public static int Main (string[] args)
		{
			int port = 8642;
			GameServer server = null;
			for (int i = 0; i < args.Length; i++) {
				if (args [i] == "--port") port = int.Parse (args [++i]);
			}
			server = new GameServer (port);
			for (int i = 0; i < args.Length; i++) {
				if (args [i] == "--recommend") server.recommendations.Add (args [++i].Split (new[] { '|' }, 2));
			}
			Console.WriteLine ("game server stand-in on " + server.url + " (Ctrl-C to stop)");
			Thread.Sleep (Timeout.Infinite);
			return 0;
		}
	}
}

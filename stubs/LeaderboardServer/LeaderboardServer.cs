// Stand-in for the game's online leaderboard server: on 127.0.0.1 at the port given on the command line, keeps in
// memory the registered drivers and each driver's best score per track; answers in plain text, a row a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

public static class LeaderboardServer
{
	public static void Main (string[] args)
	{
		Dictionary<string, string> drivers = new Dictionary<string, string>();
		// per track and driver: score, car, platform
		Dictionary<string, Dictionary<string, string[]>> scores = new Dictionary<string, Dictionary<string, string[]>>();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
		listener.Start();
		Console.WriteLine("Leaderboard server stand-in on http://127.0.0.1:" + args[0] + "/");
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			string id = form["id"], trackNum = form["track"] ?? "", answer = "";
			if (!scores.ContainsKey(trackNum))
				scores[trackNum] = new Dictionary<string, string[]>();
			Dictionary<string, string[]> track = scores[trackNum];
			// best first, a row: name, score, car, platform
			List<string> ranking = track.OrderByDescending(s => int.Parse(s.Value[0])).Select(s => s.Key).ToList();
			List<string> rows = ranking.Select(driver => drivers[driver] + "\t" + string.Join("\t", track[driver])).ToList();
			switch (context.Request.Url.AbsolutePath)
			{
				case "/register":
					drivers[id] = form["name"];
					break;
				case "/addscore":
					if (!drivers.ContainsKey(id))
						context.Response.StatusCode = 403;
					else if (!track.ContainsKey(id) || int.Parse(track[id][0]) < int.Parse(form["score"]))
						track[id] = new[] { form["score"], form["car"], form["platform"] };
					break;
				case "/top":
					answer = string.Concat(rows.Take(15).Select(row => row + "\n"));
					break;
				case "/place":
					int place = ranking.IndexOf(id);
					answer = place < 0 ? "" : place + 1 + "\t" + rows[place];
					break;
				default:
					context.Response.StatusCode = 404;
					break;
			}
			context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
			context.Response.Close();
		}
	}
}

// Stand-in for the game's online ranking server, not the real one: the five endpoints that the game
// calls, in memory, each answer computed from what was posted. Run it on a loopback URL and point the
// game's http_proxy at it; the game's URLs stay as they are.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

RankingServer.Build(args).Run();

public static class RankingServer
{
    private record Entry(string Uid, string Name, int Score);

    public static WebApplication Build(string[] args)
    {
        WebApplication app = WebApplication.CreateBuilder(args).Build();
        var allTime = new ConcurrentDictionary<string, Entry>();
        var months = new ConcurrentDictionary<string, ConcurrentDictionary<string, Entry>>();
        ConcurrentDictionary<string, Entry> Month() => months.GetOrAdd(DateTime.UtcNow.ToString("yyyy-MM"), _ => new ConcurrentDictionary<string, Entry>());

        app.MapPost("/tower/db_set_highscore.php", async (HttpRequest request) => Keep(allTime, await request.ReadFormAsync()));
        app.MapPost("/tower/db_set_month_score.php", async (HttpRequest request) => Keep(Month(), await request.ReadFormAsync()));
        app.MapGet("/tower/db_get_top_100.php", () => string.Concat(Ranked(allTime).Take(100).Select(e => $"{e.Uid}|{e.Name}|{e.Score}#")));
        app.MapGet("/tower/db_get_top_month_100.php", () => string.Concat(Ranked(Month()).Take(100).Select(e => $"{e.Uid}|{e.Name}|{e.Score}#")));
        app.MapGet("/tower/db_get_month_score.php", (string uid) =>
        {
            List<Entry> ranked = Ranked(Month()).ToList();
            int place = ranked.FindIndex(e => e.Uid == uid);
            return string.Concat(ranked.Select((e, i) => (e, i)).Where(p => place >= 0 && Math.Abs(p.i - place) <= 5)
                .Select(p => $"{p.i + 1}|{p.e.Uid}|{p.e.Name}|{p.e.Score}#"));
        });
        return app;
    }

    /// <summary>
    /// Keeps each player's highest score and latest name.
    /// </summary>
    private static string Keep(ConcurrentDictionary<string, Entry> table, IFormCollection form)
    {
        string uid = form["uid"], name = form["name"];
        int score = int.Parse(form["score"]);
        table.AddOrUpdate(uid, new Entry(uid, name, score), (_, old) => new Entry(uid, name, Math.Max(old.Score, score)));
        return "ok";
    }

    private static IEnumerable<Entry> Ranked(ConcurrentDictionary<string, Entry> table)
    {
        return table.Values.OrderByDescending(e => e.Score).ThenBy(e => e.Uid);
    }
}

// Stand-in for the game's web server (game-server.example), which can't be had.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter((category, level) => level >= LogLevel.Warning
	|| (category == "Microsoft.Hosting.Lifetime" && level >= LogLevel.Information));
var app = builder.Build();
var logs = new List<string>();

app.MapPost("/prison/twitter/str_a.php", async (HttpRequest req) => {
	var form = await req.ReadFormAsync();
	int.TryParse(form["point"], out int point);
	Console.WriteLine($"twitter point={point}");
	string text = point >= 10 ? "I escaped from all 10 rooms!"
		: point > 0 ? $"I escaped from room {point} of 10!"
		: "I have just started escaping!";
	return Results.Text(text, "text/plain");
});

app.MapGet("/prison/hint.php", (HttpRequest req) => {
	var q = req.Query;
	string stage = q["stage"], answer = q["answer"], ad = q["adenable"];
	Console.WriteLine($"hint stage={stage} answer={answer} adenable={ad} os={q["os"]}");
	string html = $"<html><head><title>Hint for stage {stage}</title></head><body>\n"
		+ $"<p>Look closely at room {stage}.</p>\n"
		+ $"<p>Answer: {(answer == "on" ? "shown" : "hidden")}</p>\n"
		+ (ad == "adon" ? "<p>Ads: on</p>\n" : "")
		+ "</body></html>\n";
	return Results.Text(html, "text/html");
});

app.MapPost("/prison/log.php", async (HttpRequest req) => {
	var form = await req.ReadFormAsync();
	string line = string.Join("&", form.Select(f => $"{f.Key}={f.Value}"));
	lock (logs) {
		logs.Add(line);
	}
	Console.WriteLine($"log {line}");
	return Results.Text("ok", "text/plain");
});

app.Run();

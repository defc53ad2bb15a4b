/*
 * Stand-in for the online JSON database that the app reaches over REST: one JSON tree in memory,
 * starting from leads-db.json. GET /a/b/.json (or /a/b.json) answers the JSON at that path, or
 * null; PUT stores its body there, making the nodes above, and answers it back.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class LeadsDatabase
{
    public static JsonObject Tree;

    public static void Main(string[] args)
    {
        var urls = Array.IndexOf(args, "--urls") is int i and >= 0 ? args[i + 1] : "http://127.0.0.1:5080";
        var app = Start(urls);
        Console.WriteLine("Leads database on " + string.Join(", ", app.Urls));
        app.WaitForShutdown();
    }

    public static WebApplication Start(string urls)
    {
        // Each start reloads leads-db.json, and writes are kept only in memory, so they are lost
        // when the process stops, unlike the online database, which keeps them.
        Tree = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "leads-db.json"))).AsObject();
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        var app = builder.Build();
        app.Urls.Add(urls);
        app.Run(Answer);
        app.StartAsync().Wait();
        return app;
    }

    static async Task Answer(HttpContext context)
    {
        var path = context.Request.Path.Value.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();
        if (path.Count > 0 && path[^1].EndsWith(".json"))
        {
            path[^1] = path[^1][..^5];
            if (path[^1] == "") path.RemoveAt(path.Count - 1);
        }
        JsonNode answer;
        if (context.Request.Method == "PUT")
        {
            var body = JsonNode.Parse(await new StreamReader(context.Request.Body).ReadToEndAsync());
            lock (Tree)
            {
                var node = Tree;
                foreach (var key in path.Take(path.Count - 1))
                {
                    if (node[key] is not JsonObject next) node[key] = next = new JsonObject();
                    node = next;
                }
                node[path[^1]] = body;
                answer = body;
            }
        }
        else
            lock (Tree)
            {
                answer = Tree;
                foreach (var key in path) answer = (answer as JsonObject)?[key];
            }
        context.Response.ContentType = "application/json";
        await context.Response.WriteAsync(answer?.ToJsonString() ?? "null");
    }
}

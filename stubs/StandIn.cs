// Stand-in for the two hosts that EVVEVAN.Sosy calls and that cannot be had here: the ScribbleLive REST API
// and the social syndication service. It answers from the JSON data file named first on its command line,
// and keeps guests and posted comments in memory. Start: dotnet run --project stubs -- stubs/data.json --urls http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EVVEVAN.Sosy.Model;
using EVVEVAN.Sosy.Model.ScribbleRepository;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace EVVEVAN.Sosy.Stubs
{
    public class StandInData
    {
        public string Token { get; set; }
        public List<ScribbleModel> Events { get; set; }
        public List<SyndicatedPosting> Postings { get; set; }
    }

    public static class StandIn
    {
        public static void Main(string[] args) => Create(args).Run();

        public static WebApplication Create(string[] args)
        {
            var data = JsonConvert.DeserializeObject<StandInData>(File.ReadAllText(args[0]));
            var guests = new Dictionary<string, ScribbleUser>();
            var app = WebApplication.Create(args.Skip(1).ToArray());
            IResult Json(object value, int status = 200) => Results.Text(JsonConvert.SerializeObject(value), "application/json", null, status);

            app.Use(async (context, next) =>
            {
                if (!context.Request.Path.StartsWithSegments("/tjenester") && context.Request.Query["token"] != data.Token)
                    context.Response.StatusCode = 401;
                else
                    await next();
            });

            app.MapGet("/user/", (string user) => Json(new ScribbleUser { Name = user, Auth = Guid.NewGuid().ToString("N") }));
            app.MapGet("/user/create/", (string name) =>
            {
                var guest = new ScribbleUser { Id = guests.Count + 1, Name = name, Auth = Guid.NewGuid().ToString("N") };
                guests[guest.Auth] = guest;
                return Json(guest);
            });
            app.MapGet("/event/{id}/page/last/", (int id) =>
                data.Events.SingleOrDefault(e => e.Id == id) is { } scribbleEvent ? Json(scribbleEvent) : Results.NotFound());
            app.MapGet("/event/{id}/", (int id, HttpRequest request) =>
            {
                var scribbleEvent = data.Events.SingleOrDefault(e => e.Id == id);
                if (scribbleEvent == null) return Results.NotFound();
                if (!request.Query.ContainsKey("Content"))
                {
                    var model = JsonConvert.DeserializeObject<ScribbleEventModel>(JsonConvert.SerializeObject(scribbleEvent));
                    model.NumPosts = scribbleEvent.Posts.Count(p => p.IsComment == 0);
                    model.NumComments = scribbleEvent.Posts.Count(p => p.IsComment != 0);
                    return Json(model);
                }
                if (!guests.TryGetValue(request.Query["Auth"].ToString(), out var guest))
                    return Json(new ScribbleCommentv2 { Message = "Auth is not a guest's key", Code = 403 }, 403);
                if (scribbleEvent.IsLive == 0 || scribbleEvent.IsCommenting == 0)
                    return Json(new ScribbleCommentv2 { Message = "The event takes no comments", Code = 400 }, 400);
                scribbleEvent.Posts.Add(new Post
                {
                    Id = data.Events.SelectMany(e => e.Posts.Concat(e.Edits ?? new List<Post>())).Max(p => p.Id) + 1,
                    EventId = id, Content = request.Query["Content"], Type = "TEXT", IsComment = 1, IsApproved = 1,
                    Creator = new Model.ScribbleRepository.Creator { Id = guest.Id, Name = guest.Name }, Created = DateTime.UtcNow, LastModified = DateTime.UtcNow
                });
                return Json(new ScribbleCommentv2 { Message = "Comment posted", Code = 200 });
            });

            IEnumerable<SyndicatedPosting> Select(IEnumerable<SyndicatedPosting> postings, string parsers, int skip, int take)
            {
                var names = (parsers ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
                return postings.Where(p => names.Length == 0 || names.Contains(p.ParserName))
                    .OrderByDescending(p => p.DatePostedUtc).Skip(skip).Take(take)
                    .Select((p, i) => { p.RowNumber = skip + i + 1; return p; }).ToList();
            }
            app.MapGet("/tjenester/socialsyndication.web/node/json", (string node, int pageSize, string parsers) =>
                Json(Select(data.Postings.Where(p => node.Split(',').Contains(p.NodeIdentifier)), parsers, 0, pageSize)));
            app.MapGet("/tjenester/socialsyndication.web/subject/json", (int subjectId, int pageSize, int pageIndex, string parsers) =>
                Json(Select(data.Postings.Where(p => p.SubjectID == subjectId), parsers, pageIndex * pageSize, pageSize)));
            return app;
        }
    }
}

// Stand-in for the app's backend: the links feed (FeedTasks.FetchLinks; shown per language by FeedTasks.GetClinks).
//   GET /w-app-backend/api/links   (AppConfig.Get_User_Urls(email).Links)
//   header Authorization: Basic base64("<email>:<mailbox password>") (HeaderHelper.AddHeader)
//   -> 200 CHLinks {"Headers":[HLinks {Id,Category,Type,Title}],"Links":[Links {Id,Category,Type,Title,ImageUrl,Url}]}
//      from links.json (next to the program; WONDERMAIL_LINKS overrides): groups {Category ("Category_English" or
//      "Category_Hindi", FeedTaskLocal), Type, Title, Links:[{Title,ImageUrl,Url}]}; a group is one header, Ids are
//      "<Category>/<Type>" and "<Category>/<Type>/<n>". Groups without links and links without an http(s) Url are
//      left out (GetClinks drops a header that has no links). The signed-in user's language comes first.
//      401 bad credentials.
using System.Text.Json;

namespace Wondermail.Backend;

public static class Links
{
    public sealed record Link(string Title, string? ImageUrl, string Url);
    public sealed record Group(string Category, string Type, string Title, List<Link>? Links);
    sealed record Feed(List<Group> Groups);

    public static string FilePath => Environment.GetEnvironmentVariable("WONDERMAIL_LINKS") is { Length: > 0 } p ? p : Path.Combine(AppContext.BaseDirectory, "links.json");

    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("/links", (HttpRequest request, Store store) =>
        {
            var user = store.Read(d => Users.Authenticate(request, d));
            if (user == null) return Reply.Fail(401, "Basic credentials are not a registered user's address and mailbox password");
            var own = "Category_" + (user.Language ?? "English");
            var groups = (JsonSerializer.Deserialize<Feed>(File.ReadAllText(FilePath), new JsonSerializerOptions { PropertyNameCaseInsensitive = true })?.Groups ?? [])
                .Select(g => g with { Links = (g.Links ?? []).Where(l => Uri.TryCreate(l.Url, UriKind.Absolute, out var u) && u.Scheme.StartsWith("http")).ToList() })
                .Where(g => g.Links!.Count > 0)
                .OrderBy(g => g.Category == own ? 0 : 1).ToList();
            return Results.Json(new
            {
                Headers = groups.Select(g => new { Id = $"{g.Category}/{g.Type}", g.Category, g.Type, g.Title }).ToList(),
                Links = groups.SelectMany(g => g.Links!.Select((l, i) => new { Id = $"{g.Category}/{g.Type}/{i + 1}", g.Category, g.Type, l.Title, l.ImageUrl, l.Url })).ToList()
            });
        });
    }
}

// Stand-in for the app's backend: the business directory (BusinessTasks.FetchAllBusiness) and the businesses' logos.
//   GET /w-app-backend/api/businesses   (AppConfig.Get_User_Urls(email).Businesses)
//   header Authorization: Basic base64("<email>:<mailbox password>") (HeaderHelper.AddHeader)
//   -> 200 BusinessComplete {"Businesses":[BusinessMail],"Businesses_Details":[Business_Generic]}, built from the
//      directory file businesses.json (next to the program; WONDERMAIL_BUSINESSES overrides), one BusinessMail
//      {Uid,OrgId,Title,Logo,BType,BSType,STitle,Cover} per entry and one Business_Generic {Uid,OrgId,GType,GSType,
//      TValue,STValue,Title,STitle} per detail: Special -> KW_SPECIAL (GSType = SpecialFilterJSON with OrgID; always
//      the entry's first row, as MailSqlite.insertorupdateSpecialJson reads the first row of an OrgId), SmsSenders ->
//      KW_SMS (sender-id substring, e.g. HDFCBK of VM-HDFCBK), MailKeywords -> KW_MAIL (substring of the From),
//      Compare -> KW_COMPARE (comma list, at most one per OrgId), Phones -> CONTACT, Emails -> EMAIL, Links -> LINK
//      (GSType a GSType name), Ctas -> CTA (STValue icon URL), Button -> BUTTON, Address -> ADDRESS.
//      Entries whose BType is FINANCE/UTILITIES/OTHERS/TRAVEL/ECOMMERCE and that carry Special are the SMS card
//      groups (BConstants.GetSpecialCardGroup). 401 bad credentials; 500 when the file breaks the app's rules.
//   GET /w-app-backend/logos/{orgid}.png -> a 48x48 PNG in the business's Cover colour (the Logo URLs point here).
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Wondermail.Backend;

public static class Businesses
{
    public sealed record Link(string Kind, string Title, string Url);
    public sealed record Cta(string Title, string Url, string? Icon);
    public sealed record Button(string Title, string Value);
    public sealed record Entry(string OrgId, string Title, string BType, string BSType, string Cover, string? About,
        List<string>? SmsSenders, List<string>? MailKeywords, List<string>? Phones, List<string>? Emails, List<Link>? Links,
        List<Cta>? Ctas, Button? Button, string? Compare, string? Address, JsonObject? Special);
    sealed record Directory(List<Entry> Businesses);

    static readonly string[] BTypes = ["FINANCE", "TRAVEL", "UTILITIES", "HEALTH", "ECOMMERCE", "OTHERS"];
    static readonly string[] BSTypes = ["BANK", "WALLET", "FLIGHT", "BUS", "TRAIN", "TAXI", "HOTEL", "FOOD", "SHOP", "PROMO", "RECHARGE",
        "ELECTRICITY", "GAS", "OFFER", "HOSPITAL", "PATHLAB", "FITNESS", "PETROLPUMP", "OTHERS", "PHARMACY", "WATER", "DTH", "MOVIE", "COFFEE"];
    static readonly string[] Covers = ["Event", "Finance", "Order", "Offer", "Dues", "Other", "Train", "Flight", "Bank", "Credit", "Personal"];
    static readonly string[] GSTypes = ["INSTAGRAM", "YOUTUBE", "TWITTER", "FACEBOOK", "WEBSITE"];
    const string RegexSeparator = "(#$****$)";

    public static string FilePath => Environment.GetEnvironmentVariable("WONDERMAIL_BUSINESSES") is { Length: > 0 } p ? p : Path.Combine(AppContext.BaseDirectory, "businesses.json");

    static List<Entry> Load() =>
        JsonSerializer.Deserialize<Directory>(File.ReadAllText(FilePath), new JsonSerializerOptions { PropertyNameCaseInsensitive = true })?.Businesses ?? [];

    /// <summary>What in the entry the app could not take (names it would not parse, patterns that do not compile).</summary>
    static IEnumerable<string> Problems(Entry b)
    {
        if (!BTypes.Contains(b.BType)) yield return b.OrgId + ": BType " + b.BType;
        // A card rule's owner may name its card cover instead (the app reads BSType as the cover of its SMS cards).
        if (!BSTypes.Contains(b.BSType) && !Covers.Contains(b.BSType)) yield return b.OrgId + ": BSType " + b.BSType;
        if (!Covers.Contains(b.Cover) && !Regex.IsMatch(b.Cover, "^#[0-9A-Fa-f]{6}$")) yield return b.OrgId + ": Cover " + b.Cover;
        foreach (var l in b.Links ?? []) if (!GSTypes.Contains(l.Kind)) yield return b.OrgId + ": link kind " + l.Kind;
        if (b.Special == null) yield break;
        if (b.Special["SecondaryFilters"] is not JsonArray { Count: > 0 }) yield return b.OrgId + ": Special without SecondaryFilters never makes a card";
        foreach (var d in b.Special["DisplayContent"] as JsonArray ?? [])
            foreach (var pattern in (d?["Value"]?.GetValue<string>() ?? "").Split(RegexSeparator))
            {
                string? error = null;
                try { _ = new Regex(pattern, RegexOptions.IgnoreCase); } catch (ArgumentException e) { error = e.Message; }
                if (error != null) yield return b.OrgId + ": pattern " + pattern + ": " + error;
            }
    }

    public static void Map(RouteGroupBuilder api, IEndpointRouteBuilder root)
    {
        api.MapGet("/businesses", (HttpRequest request, Store store) =>
        {
            if (store.Read(d => Users.Authenticate(request, d)) == null)
                return Reply.Fail(401, "Basic credentials are not a registered user's address and mailbox password");
            var entries = Load();
            var problems = entries.SelectMany(Problems).Concat(entries.GroupBy(b => b.OrgId).Where(g => g.Count() > 1).Select(g => "OrgId twice: " + g.Key)).ToList();
            if (problems.Count > 0) return Reply.Fail(500, string.Join("; ", problems));

            var logoBase = $"https://{request.Host}/w-app-backend/logos/";
            var businesses = entries.Select(b => new
            {
                Uid = "B-" + b.OrgId, b.OrgId, b.Title, Logo = logoBase + Uri.EscapeDataString(b.OrgId) + ".png",
                b.BType, b.BSType, STitle = b.About ?? "", b.Cover
            });
            var details = entries.SelectMany(b =>
            {
                var rows = new List<(string GType, string? GSType, string TValue, string? STValue, string Title, string? STitle)>();
                if (b.Special != null)
                {
                    var rule = JsonNode.Parse(b.Special.ToJsonString())!.AsObject();
                    rule["OrgID"] = b.OrgId;
                    rows.Add(("KW_SPECIAL", rule.ToJsonString(), rule["Categories"]?.GetValue<string>() ?? b.BSType, null, b.Title, null));
                }
                rows.AddRange((b.SmsSenders ?? []).Select(s => ("KW_SMS", (string?)null, s, (string?)null, b.Title, (string?)null)));
                rows.AddRange((b.MailKeywords ?? []).Select(s => ("KW_MAIL", (string?)null, s, (string?)null, b.Title, (string?)null)));
                if (!string.IsNullOrEmpty(b.Compare)) rows.Add(("KW_COMPARE", null, b.Compare, null, b.Title, null));
                rows.AddRange((b.Phones ?? []).Select(s => ("CONTACT", (string?)null, s, (string?)null, "Call " + b.Title, (string?)null)));
                rows.AddRange((b.Emails ?? []).Select(s => ("EMAIL", (string?)null, s, (string?)null, "Mail " + b.Title, (string?)null)));
                rows.AddRange((b.Links ?? []).Select(l => ("LINK", (string?)l.Kind, l.Url, (string?)null, l.Title, (string?)null)));
                rows.AddRange((b.Ctas ?? []).Select(c => ("CTA", (string?)null, c.Url, c.Icon, c.Title, (string?)null)));
                if (b.Button != null) rows.Add(("BUTTON", null, b.Button.Value, null, b.Button.Title, null));
                if (!string.IsNullOrEmpty(b.Address)) rows.Add(("ADDRESS", null, b.Address, null, b.Title, null));
                return rows.Select((r, i) => new
                {
                    Uid = $"{b.OrgId}-{r.GType}-{i}", b.OrgId, r.GType, r.GSType, r.TValue, r.STValue, r.Title, r.STitle
                });
            });
            return Results.Json(new { Businesses = businesses.ToList(), Businesses_Details = details.ToList() });
        });

        root.MapGet("/w-app-backend/logos/{orgid}.png", (string orgid) =>
        {
            var b = Load().FirstOrDefault(x => x.OrgId == orgid);
            if (b == null) return Results.NotFound();
            // A "#rrggbb" cover is the colour; a cover name gets one from the OrgId.
            var rgb = b.Cover.StartsWith('#') ? Convert.FromHexString(b.Cover[1..]) : System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(orgid))[..3];
            return Results.File(Png(48, rgb), "image/png");
        });
    }

    /// <summary>A size x size PNG of one colour.</summary>
    static byte[] Png(int size, byte[] rgb)
    {
        var raw = new byte[size * (1 + 3 * size)];
        for (int y = 0; y < size; y++)
            for (int x = 0; x < size; x++) rgb.CopyTo(raw, y * (1 + 3 * size) + 1 + 3 * x);
        var z = new MemoryStream();
        using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw);
        var png = new MemoryStream();
        png.Write([0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A]);
        void Chunk(string type, byte[] data)
        {
            byte[] body = [.. System.Text.Encoding.ASCII.GetBytes(type), .. data];
            png.Write(BigEndian((uint)data.Length));
            png.Write(body);
            png.Write(BigEndian(Crc32(body)));
        }
        Chunk("IHDR", [.. BigEndian((uint)size), .. BigEndian((uint)size), 8, 2, 0, 0, 0]);
        Chunk("IDAT", z.ToArray());
        Chunk("IEND", []);
        return png.ToArray();
    }

    static byte[] BigEndian(uint v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];

    static uint Crc32(byte[] data)
    {
        uint c = 0xFFFFFFFF;
        foreach (var b in data)
        {
            c ^= b;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
        }
        return ~c;
    }
}

// Stand-in for the app's push backend (RegisterClient: https://push.example/push-backend/api/register/...).
//   Every call: header Authorization: Basic base64("<USERNAME>:<PASSWORD>"), the credentials RegisterClient.GetAuthHeader
//   sends as they stand (401 otherwise).
//   POST /push-backend/api/register/Create/{userid}   body: the push handle as a JSON string, e.g. "fcm-token-123"
//   -> 200 a JSON string: the user's registration id (a new one for a user who has none). Other
//      registrations with the same handle are dropped.
//   POST /push-backend/api/register/Update/{regid}    body {"Platform":"gcm","Handle":"...","Tags":["..."]}
//   -> 200 "OK" (JSON string) once stored; "Gone" when regid is not registered (the app then creates a new one);
//      400 for a body without Platform (gcm, fcm, apns, wns, mpns, adm, baidu) or Handle.
//   Registrations (id, user, handle, platform, tags) are kept in the data file under Push.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Wondermail.Backend;

public static class Push
{
    public sealed record DeviceInfo(string? Platform, string? Handle, List<string>? Tags);
    static readonly string[] Platforms = ["gcm", "fcm", "apns", "wns", "mpns", "adm", "baidu"];
    static readonly byte[] Credentials = Encoding.UTF8.GetBytes("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("<USERNAME>:<PASSWORD>")));

    static bool Allowed(HttpRequest r) => CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(r.Headers.Authorization.ToString()), Credentials);

    public static void Map(IEndpointRouteBuilder root)
    {
        var push = root.MapGroup("/push-backend/api/register");
        push.MapPost("/Create/{userid}", async (string userid, HttpRequest request, Store store) =>
        {
            if (!Allowed(request)) return Reply.Fail(401, "not the push client's credentials");
            string? handle;
            try { handle = await JsonSerializer.DeserializeAsync<string>(request.Body); }
            catch (JsonException e) { return Reply.Fail(400, "body must be the handle as a JSON string: " + e.Message); }
            if (string.IsNullOrWhiteSpace(handle)) return Reply.Fail(400, "empty handle");
            var id = store.Change(d =>
            {
                // One registration per user: a user who has one gets its id back, and the Update
                // that follows puts the new handle on it.
                var mine = d.Push.Values.FirstOrDefault(p => p.User == userid);
                foreach (var old in d.Push.Values.Where(p => p.Handle == handle && p != mine).ToList()) d.Push.Remove(old.RegistrationId);
                if (mine != null) return mine.RegistrationId;
                var reg = new PushRegistration
                {
                    RegistrationId = Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant(),
                    User = userid, Handle = handle, CreatedUtc = DateTime.UtcNow, UpdatedUtc = DateTime.UtcNow
                };
                d.Push[reg.RegistrationId] = reg;
                return reg.RegistrationId;
            });
            return Results.Json(id);
        });
        push.MapPost("/Update/{regid}", async (string regid, HttpRequest request, Store store) =>
        {
            if (!Allowed(request)) return Reply.Fail(401, "not the push client's credentials");
            DeviceInfo? info;
            try { info = await JsonSerializer.DeserializeAsync<DeviceInfo>(request.Body, new JsonSerializerOptions { PropertyNameCaseInsensitive = true }); }
            catch (JsonException e) { return Reply.Fail(400, "body is not {Platform,Handle,Tags}: " + e.Message); }
            if (info?.Platform is not { } platform || !Platforms.Contains(platform.ToLowerInvariant()) || string.IsNullOrWhiteSpace(info.Handle))
                return Reply.Fail(400, "Platform must be one of " + string.Join(", ", Platforms) + " and Handle given");
            return Results.Json(store.Change(d =>
            {
                if (!d.Push.TryGetValue(regid, out var reg)) return "Gone";
                foreach (var other in d.Push.Values.Where(p => p.Handle == info.Handle && p != reg).ToList()) d.Push.Remove(other.RegistrationId);
                (reg.Platform, reg.Handle, reg.Tags, reg.UpdatedUtc) = (platform.ToLowerInvariant(), info.Handle, info.Tags ?? [], DateTime.UtcNow);
                return "OK";
            }));
        });
    }
}

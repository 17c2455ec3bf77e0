// Stand-in for the app's backend: one-time codes for sign-in (OTPHelper.Send_OtpFunction).
//   GET /w-app-backend/api/otp/{number}
//   -> 200, a JSON string whose text is {"OTP":"<6 digits>","IsOld":<bool>}, e.g. "{\"OTP\":\"042917\",\"IsOld\":false}"
//      (the app does JsonConvert.DeserializeObject<string> and then OUser.Parse). IsOld: the number has a
//      registered user. The code replaces any earlier one for the number and is valid for 30 minutes.
//   -> 400 {"Error":...} when number is not 4-15 digits.
using System.Security.Cryptography;
using System.Text.Json;

namespace Wondermail.Backend;

public static class Otp
{
    public static readonly TimeSpan Lifetime = TimeSpan.FromMinutes(30);

    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("/otp/{number}", (string number, Store store) =>
        {
            if (!Reply.IsNumber(number))
                return Reply.Fail(400, "number must be 4-15 digits");
            var code = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
            var isOld = store.Change(d =>
            {
                d.Otps[number] = new OtpEntry { Code = code, IssuedUtc = DateTime.UtcNow };
                return d.Users.ContainsKey(number);
            });
            // The console stands in for the SMS gateway that would text the code to the phone.
            Console.WriteLine($"SMS to {number}: your code is {code}");
            return Results.Json(JsonSerializer.Serialize(new { OTP = code, IsOld = isOld }));
        });
    }

    /// <summary>Whether code is the number's last code and still valid.</summary>
    public static bool Matches(Data data, string number, string? code) =>
        data.Otps.TryGetValue(number, out var e) && e.Code == code && DateTime.UtcNow - e.IssuedUtc <= Lifetime;
}

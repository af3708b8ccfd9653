// Stand-in for the two servers that cannot be had here: the hospital's "115" web service and the
// insurance gateway, on one address. Its data are the JSON files beside this file.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using XMLBHYT.Resources;

var app = WebApplication.Create(args);
JsonNode Load(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(app.Environment.ContentRootPath, name)));
// access_token -> id_token of every token that this server has issued.
var tokens = new ConcurrentDictionary<string, string>();

app.MapGet("/xml/version", () => Results.Json(Load("version.json")));

app.MapGet("/dep", () => Results.Json(Load("departments.json")));

app.MapGet("/user", (string nhanviencode) =>
{
    var user = Load("users.json").AsArray().FirstOrDefault(x => (string)x["nhanviencode"] == nhanviencode);
    return user == null ? Results.NotFound() : Results.Json(user);
});

// The records of department khoa (0: all) whose XML1 NGAY_RA lies from datefrom to dateto
// (yyyyMMddHHmm); sec must be the CRC of khoa + datefrom + dateto.
app.MapGet("/xmlfull", (string khoa, string datefrom, string dateto, string sec) =>
{
    if (sec != Crypt.Crc16Ccitt(khoa + datefrom + dateto)) return Results.StatusCode(403);
    long from = long.Parse(datefrom), to = long.Parse(dateto);
    var records = new JsonArray();
    foreach (var record in Load("records.json").AsArray())
    {
        long ngayra = long.Parse((string)record["xml1"][0]["NGAY_RA"]);
        if ((khoa != "0" && record["departmentid"].ToString() != khoa) || ngayra < from || ngayra > to) continue;
        var xmlfull = new JsonObject { ["ma_lk"] = (string)record["ma_lk"] };
        foreach (var table in new[] { "xml1", "xml2", "xml3", "xml7", "xml9" })
            xmlfull[table] = record[table]?.DeepClone() ?? new JsonArray();
        records.Add(xmlfull);
    }
    return Results.Json(records);
});

app.MapPost("/api/token/take", (JsonObject account) =>
{
    if (string.IsNullOrEmpty((string)account["username"]) || string.IsNullOrEmpty((string)account["password"]))
        return Results.Json(new { maKetQua = "401", ghiChu = "Sai tài khoản" });
    string access_token = Guid.NewGuid().ToString("N"), id_token = Guid.NewGuid().ToString("N");
    tokens[access_token] = id_token;
    return Results.Json(new { maKetQua = "200", APIKey = new { access_token, id_token } });
});

app.MapPost("/api/egw/KQNhanLichSuKCB2024", (string token, string id_token, JsonObject thongtinthe) =>
{
    if (!tokens.TryGetValue(token ?? "", out var issued) || issued != id_token)
        return Results.Json(new { maKetQua = "401", ghiChu = "Token không hợp lệ" });
    var card = Load("cards.json").AsArray().FirstOrDefault(x => (string)x["maThe"] == (string)thongtinthe["maThe"]);
    if (card == null)
        return Results.Json(new { maKetQua = "010", ghiChu = "Mã thẻ không đúng" });
    // A card whose data give no result code is a valid one.
    var result = card.DeepClone().AsObject();
    result["maKetQua"] ??= "000";
    result["ghiChu"] ??= "Thẻ hợp lệ";
    return Results.Json(result);
});

app.Run();

// STAND-IN: a small replacement of the maker's central and regional ("geo") e-mail signature web
// services, which can't be had here. It serves only the routes that the clients of 002 and 005
// call, from its own data (data.json), and keeps what clients write in memory while it runs.
// Sign-in is a stand-in too: the bearer token is taken as the caller's e-mail address.
// Start: dotnet run --project stubs/EmailSignaturesServiceStub -- --urls http://127.0.0.1:5080
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
// Property names as the client models have them.
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();

var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")))!.AsObject();
var tenant = data["Tenant"]!.AsObject();
var users = data["Users"]!.AsArray().Select(u => u!.AsObject()).ToList();
var groups = data["Groups"]!.AsArray().Select(g => g!.AsObject()).ToList();
var signatures = data["Signatures"]!.AsArray().Select(s => s!.AsObject()).ToList();
var ignoreCase = StringComparer.OrdinalIgnoreCase;

var userAttributes = new Dictionary<string, JsonNode>();
var rules = new Dictionary<string, RulesSlot> { ["Rules"] = new(), ["RulesClientSide"] = new() };
var blocks = new Dictionary<string, byte[]>();
string? strOpenLease = null;
// Per caller: template (or the placeholders folder) -> file name -> bytes.
var templates = new Dictionary<string, Dictionary<string, Dictionary<string, byte[]>>>(ignoreCase);
var locker = new object();

IResult Error(int iStatus, string strMessage, string? strExceptionMessage = null) =>
    Results.Json(new { Message = strMessage, ExceptionMessage = strExceptionMessage }, statusCode: iStatus);
string Text(JsonNode? node, string strName) => node?[strName]?.GetValue<string>() ?? "";
bool Matches(JsonObject item, string? strKey, string strAddressField) =>
    string.IsNullOrEmpty(strKey) || Text(item, "DisplayName").Contains(strKey, StringComparison.OrdinalIgnoreCase)
    || Text(item, strAddressField).Contains(strKey, StringComparison.OrdinalIgnoreCase);
JsonObject? FindUser(string? strAddress) => users.FirstOrDefault(u => ignoreCase.Equals(Text(u, "Mail"), strAddress) || ignoreCase.Equals(Text(u, "UserPrincipalName"), strAddress));
JsonObject Caller(HttpContext ctx) => (JsonObject)ctx.Items["user"]!;
bool IsMember(JsonObject group, string strUserId) => group["Members"]!.AsArray().Any(m => m!.GetValue<string>() == strUserId);
JsonObject Pick(JsonObject source, params string[] names) => new(names.Select(n => KeyValuePair.Create(n, source[n]?.DeepClone())));
string BaseUrl(HttpRequest req) => $"{req.Scheme}://{req.Host}{req.PathBase}/";
string Md5(byte[] bytes) => Convert.ToBase64String(MD5.HashData(bytes));
JsonObject PropertiesOf(RulesSlot slot) => new() { ["LastModificationTime"] = slot.Time, ["LastModificationUser"] = slot.User, ["RulesHash"] = slot.Hash };

// Sign-in stand-in: every route needs a bearer token naming a user of the data. Failures answer
// JSON with Message and ExceptionMessage.
app.Use(async (ctx, next) =>
{
    string strAuth = ctx.Request.Headers.Authorization.ToString();
    var user = strAuth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? FindUser(strAuth.Substring(7).Trim()) : null;
    if (user == null)
    {
        await Error(401, "Authorization has been denied for this request.").ExecuteAsync(ctx);
        return;
    }
    ctx.Items["user"] = user;
    try
    {
        await next();
    }
    catch (Exception e) when (!ctx.Response.HasStarted)
    {
        await Error(500, "The request failed.", e.Message).ExecuteAsync(ctx);
    }
});

// Central web API.
app.MapGet("api/ClientSignaturesRouter", (HttpRequest req) =>
{
    var result = Pick(tenant, "ClientSignaturesDisabled", "VstoAddinBlocked");
    result["LocalWebApiUrl"] = BaseUrl(req);
    result["ErrorMessage"] = null;
    return Results.Json(result);
});
app.MapGet("api/Account", (HttpRequest req) =>
{
    var result = Pick(tenant, "TenantID", "DisplayName", "ContactPerson", "RegistrationTime", "CertSubjectSmtpServer",
        "CertSubjectSmtpSender", "SmtpSmarthostAdress", "Geolocation", "SignatureStampingMode", "AdminPanelAccessToken");
    result["LocalWebApiUrl"] = BaseUrl(req);
    return Results.Json(result);
});

// Regional web API: directory and product.
app.MapGet("api/ProductInfo", () => Results.Json(data["ProductInfo"]));
app.MapGet("api/AzureUsers", (string? searchKey) => Results.Json(users.Where(u => Matches(u, searchKey, "Mail"))
    .Select(u => new { ObjectID = Text(u, "ObjectID"), DisplayName = Text(u, "DisplayName"), PrimaryEmailAddress = Text(u, "Mail") })));
app.MapGet("api/AzureUsers/{address}", (string address) =>
{
    var user = FindUser(address);
    if (user == null)
        return Error(404, $"User '{address}' was not found.");
    var result = user.DeepClone().AsObject();
    lock (locker)
        result["Attributes"] = userAttributes.GetValueOrDefault(Text(user, "ObjectID"))?.DeepClone();
    return Results.Json(result);
});
app.MapGet("api/AzureGroups", (string? searchKey) => Results.Json(groups.Where(g => Matches(g, searchKey, "EmailAddress"))
    .Select(g => Pick(g, "ObjectID", "DisplayName", "EmailAddress", "IsSecurityEnabled", "IsMailEnabled"))));
app.MapPost("api/UserAttributes", (JsonArray body) =>
{
    var unknown = body.Select(a => Text(a, "ObjectId")).FirstOrDefault(id => !users.Any(u => Text(u, "ObjectID") == id));
    if (unknown != null)
        return Error(404, $"User '{unknown}' was not found.");
    lock (locker)
        foreach (var attributes in body)
            userAttributes[Text(attributes, "ObjectId")] = attributes!.DeepClone();
    return Results.Ok();
});

// Regional web API: signatures of the caller, the ones for everyone and those of his groups.
app.MapGet("api/ClientSignatures", (HttpContext ctx, string? hash) =>
{
    string strUserId = Text(Caller(ctx), "ObjectID");
    var mine = signatures.Where(s => s["AppliesTo"] == null || groups.Any(g => Text(g, "ObjectID") == Text(s, "AppliesTo") && IsMember(g, strUserId))).ToList();
    var content = new StringBuilder();
    foreach (var s in mine)
        content.Append(Text(s, "ID")).Append('\n').Append(Text(s, "DisplayName")).Append('\n').Append(Text(s, "Html")).Append('\n').Append(Text(s, "PureText")).Append('\n');
    string strHash = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(content.ToString())));
    IEnumerable<JsonObject> list = strHash == hash ? [] : mine.Select(s => Pick(s, "ID", "DisplayName", "Html", "PureText"));
    return Results.Json(new { SignaturesHash = strHash, BackOffTime = data["BackOffTime"]!.GetValue<int>(), Signatures = list });
});

// Regional web API: rules, two payloads uploaded as blocks under one lease.
IResult? Conflict()
{
    RulesSlot server = rules["Rules"], client = rules["RulesClientSide"];
    var newer = server.Time.HasValue && client.Time.HasValue && server.Time > client.Time ? server : client;
    return Results.Json(new { LastModificationTime = newer.Time, LastModificationUser = newer.User, ServerRulesHash = server.Hash, ClientRulesHash = client.Hash }, statusCode: 409);
}
foreach (var slotName in rules.Keys.ToList())
{
    app.MapGet($"api/{slotName}", () =>
    {
        lock (locker)
            return Results.Json(new { rules[slotName].Payload, Properties = PropertiesOf(rules[slotName]) });
    });
    app.MapPut($"api/{slotName}/Block", (string? leaseId, JsonObject block) =>
    {
        lock (locker)
        {
            if (leaseId == null || leaseId != strOpenLease)
                return Conflict();
            blocks[$"{slotName}/{Text(block, "BlockID")}"] = Convert.FromBase64String(Text(block, "Payload"));
            return Results.Ok();
        }
    });
    app.MapPut($"api/{slotName}/BlockList", (HttpContext ctx, string? leaseId, string? hash, List<string> blockList) =>
    {
        lock (locker)
        {
            if (leaseId == null || leaseId != strOpenLease)
                return Conflict();
            var parts = blockList.Select(id => blocks.GetValueOrDefault($"{slotName}/{id}")).ToList();
            if (parts.Any(p => p == null))
                return Error(400, "The block list names a block that was not uploaded.");
            byte[] payload = parts.SelectMany(p => p!).ToArray();
            string strComputed = Md5(payload);
            if (strComputed != hash)
                return Error(400, "The payload does not match its hash.", $"Expected '{hash}', computed '{strComputed}'.");
            var slot = rules[slotName];
            (slot.Payload, slot.Time, slot.User, slot.Hash) = (Encoding.UTF8.GetString(payload), DateTimeOffset.UtcNow, Text(Caller(ctx), "Mail"), hash);
            return Results.Json(PropertiesOf(slot));
        }
    });
}
app.MapPost("api/Rules/InitUpload", (string? serverRulesHash, string? clientRulesHash) =>
{
    lock (locker)
    {
        if (strOpenLease != null || (serverRulesHash ?? "") != (rules["Rules"].Hash ?? "") || (clientRulesHash ?? "") != (rules["RulesClientSide"].Hash ?? ""))
            return Conflict();
        strOpenLease = Guid.NewGuid().ToString();
        return Results.Json(new { LeaseId = strOpenLease });
    }
});
app.MapPost("api/Rules/FinishUpload", (string? leaseId) =>
{
    lock (locker)
    {
        if (leaseId == null || leaseId != strOpenLease)
            return Conflict();
        strOpenLease = null;
        foreach (var key in blocks.Keys.ToList())
            blocks.Remove(key);
        return Results.Ok();
    }
});

// Regional web API: the caller's files, templates (folders of files) and conditional placeholders.
Dictionary<string, Dictionary<string, byte[]>> Folders(HttpContext ctx, string strArea)
{
    string strKey = Text(Caller(ctx), "ObjectID") + "/" + strArea;
    if (!templates.TryGetValue(strKey, out var folders))
        templates[strKey] = folders = new(ignoreCase);
    return folders;
}
async Task<IResult> Store(HttpContext ctx, Dictionary<string, byte[]> folder, string strFile)
{
    var form = await ctx.Request.ReadFormAsync();
    var file = form.Files["file"];
    if (file == null)
        return Error(400, "The request holds no 'file' field.");
    using var memory = new MemoryStream();
    await file.CopyToAsync(memory);
    lock (locker)
        folder[strFile] = memory.ToArray();
    return Results.Ok();
}
IResult Read(Dictionary<string, byte[]>? folder, string strFile) =>
    folder != null && folder.TryGetValue(strFile, out var bytes) ? Results.Bytes(bytes, "application/octet-stream") : Error(404, $"File '{strFile}' was not found.");

const string strTemplates = "api/TemplatesLibrary2/User/Templates";
app.MapGet(strTemplates, (HttpContext ctx) => { lock (locker) return Results.Json(Folders(ctx, "templates").Keys.ToList()); });
app.MapGet(strTemplates + "/{template}", (HttpContext ctx, string template) =>
{
    lock (locker)
        return Folders(ctx, "templates").TryGetValue(template, out var files) ? Results.Json(files.Keys.ToList()) : Error(404, $"Template '{template}' was not found.");
});
app.MapGet(strTemplates + "/{template}/{file}", (HttpContext ctx, string template, string file) =>
{
    lock (locker)
        return Read(Folders(ctx, "templates").GetValueOrDefault(template), file);
});
app.MapPost(strTemplates + "/{template}/{file}", (HttpContext ctx, string template, string file) =>
{
    Dictionary<string, byte[]>? folder;
    lock (locker)
    {
        var folders = Folders(ctx, "templates");
        if (!folders.TryGetValue(template, out folder))
            folders[template] = folder = new(ignoreCase);
    }
    return Store(ctx, folder, file);
});
app.MapDelete(strTemplates + "/{template}", (HttpContext ctx, string template) =>
{
    lock (locker)
        return Folders(ctx, "templates").Remove(template) ? Results.Ok() : Error(404, $"Template '{template}' was not found.");
});

const string strPlaceholders = "api/ConditionalPlaceholders/User/Placeholders";
Dictionary<string, byte[]> Placeholders(HttpContext ctx)
{
    var folders = Folders(ctx, "placeholders");
    if (!folders.TryGetValue("", out var folder))
        folders[""] = folder = new(ignoreCase);
    return folder;
}
app.MapGet(strPlaceholders, (HttpContext ctx) => { lock (locker) return Results.Json(Placeholders(ctx).Keys.ToList()); });
app.MapGet(strPlaceholders + "/{name}", (HttpContext ctx, string name) => { lock (locker) return Read(Placeholders(ctx), name); });
app.MapPost(strPlaceholders + "/{name}", (HttpContext ctx, string name) => { lock (locker) return Store(ctx, Placeholders(ctx), name); });
app.MapDelete(strPlaceholders + "/{name}", (HttpContext ctx, string name) =>
{
    lock (locker)
        return Placeholders(ctx).Remove(name) ? Results.Ok() : Error(404, $"Placeholder '{name}' was not found.");
});

// Regional web API: a user filter, posted with .NET type names ($type), evaluated for a sender.
app.MapPost("api/FiltersEvaluator/User/Evaluate", (JsonObject request) =>
{
    var filter = request["Filter"];
    string strType = Text(filter, "$type").Split(',')[0].Split('.').Last();
    var sender = request["Sender"];
    string strSenderId = Text(sender, "Id");
    if (strSenderId == "")
        strSenderId = Text(FindUser(Text(sender, "SmtpAddress")), "ObjectID");
    switch (strType)
    {
        case "FilterAllUsers":
            return Results.Json(true);
        case "FilterUserIsAdUserEx":
            return Results.Json(strSenderId != "" && Text(filter!["User"], "Value") == strSenderId);
        case "FilterUserIsMemberOfGroupEx":
            var group = groups.FirstOrDefault(g => Text(g, "ObjectID") == Text(filter!["Group"], "Value"));
            return Results.Json(group != null && IsMember(group, strSenderId));
        default:
            return Error(400, $"Filter type '{strType}' can't be evaluated.");
    }
});

app.Run();

/// <summary>
/// One stored rules payload with its properties.
/// </summary>
class RulesSlot
{
    public string? Payload;
    public DateTimeOffset? Time;
    public string? User;
    public string? Hash;
}

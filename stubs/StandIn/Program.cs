// STAND-IN SERVERS, not the real ones: a small replacement for the integration server (which commands
// payment terminals), the Afterpay payment gateway and the update server, so that the adapter can be
// run and tested on this machine. It answers HTTPS on 127.0.0.1 only; the host names that the
// registry settings name are mapped to 127.0.0.1 by stubs/with-standins. What it sends back is
// worked out from each request (amounts, references, dates, ids); nothing is canned.
//
// Environment: STANDIN_PORT (443), STANDIN_PFX and STANDIN_PFX_PASSWORD (the certificate),
// STANDIN_FILES (the folder the update server serves), STANDIN_UPLOADS (where uploaded logs go).
//
// Rules:
// - A merchant's terminals share one key, the first 16 hex digits of SHA-1 of the MID; pairing hands
//   it out and every other call must carry it, or gets 403. Pairing with TID 409 gets 409, with TID
//   504 gets 504.
// - A transaction moves one step for each poll (each poll is held for a quarter of a second):
//   PRESENT CARD, PROCESSING, then its questions, then COMPLETE with a receipt. By the cents of its
//   amount (purchase, refund or tab limit):
//     51 declined; 52 the receipt asks for a signature and "SIGNATURE OK?" (YES approves, NO
//     declines); 53 "ENTER CODE" with no options (free text); 54 two questions, "PRINT CUSTOMER
//     COPY?" then "CONFIRM AMOUNT?"; 55 the start is refused with HTTP 500; 56 it waits until
//     cancelled; anything else is approved.
// - Manual settlement by TID: 202, 400 and 500 answer with that HTTP status; 333 is ALREADY_SETTLED;
//   any other TID settles.
// - Tip completions and tab closes or voids succeed for the references that this server handed out
//   (a tab only up to its limit); any other reference is declined.
// - Afterpay: the device check enables every terminal but TID 403; a purchase whose code starts with
//   "403" gets 403 "Not certified"; an amount ending in 51 cents is declined (HTTP 400); a refund
//   needs an order that this server approved.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Web;

var port = int.Parse(Environment.GetEnvironmentVariable("STANDIN_PORT") ?? "443");
var certificate = X509CertificateLoader.LoadPkcs12FromFile(Environment.GetEnvironmentVariable("STANDIN_PFX"),
    Environment.GetEnvironmentVariable("STANDIN_PFX_PASSWORD"));
var files = Environment.GetEnvironmentVariable("STANDIN_FILES") ?? "files";
var uploads = Environment.GetEnvironmentVariable("STANDIN_UPLOADS") ?? "uploads";

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(options =>
    options.Listen(IPAddress.Loopback, port, listen => listen.UseHttps(certificate)));
var app = builder.Build();
var server = new StandIn(files, uploads);
app.Run(server.Handle);
app.Run();

class Txn
{
    public string Id, Mid, Tid, Type, Kind;
    public Dictionary<string, string> Form;
    public long Amount, Cashout;
    public int Step;
    public List<string> Messages = new();
    public List<string> Answers = new();
    public bool Cancelled, Complete;
    public string Result, Reference;
    public DateTime Started = DateTime.Now;
}

class StandIn
{
    private readonly string _files, _uploads;
    private readonly ConcurrentDictionary<string, Txn> _transactions = new();
    private readonly ConcurrentDictionary<string, long> _tabs = new();
    private readonly ConcurrentDictionary<string, bool> _tips = new();
    private readonly ConcurrentDictionary<string, long> _orders = new();

    public StandIn(string files, string uploads)
    {
        _files = files;
        _uploads = uploads;
    }

    public static string Key(string mid) =>
        Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(mid)))[..16];

    public async Task Handle(HttpContext context)
    {
        var request = context.Request;
        request.EnableBuffering();
        var body = await new StreamReader(request.Body, leaveOpen: true).ReadToEndAsync();
        request.Body.Position = 0;
        var path = request.Path.Value ?? "";
        var segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        var query = HttpUtility.ParseQueryString(request.QueryString.Value ?? "");
        var form = request.ContentType != null && request.ContentType.StartsWith("application/x-www-form-urlencoded")
            ? HttpUtility.ParseQueryString(body) : new System.Collections.Specialized.NameValueCollection();
        (int status, string type, string text) reply;
        var host = request.Host.Host;
        if (host.StartsWith("afterpay"))
            reply = Afterpay(request.Method, segments, request.Headers, body);
        else if (host.StartsWith("integrationdownloads"))
        {
            await SendFile(context, path);
            return;
        }
        else if (segments.Length > 0 && segments[0] == "logs")
            reply = await Upload(request);
        else if (segments.Length >= 3 && segments[0] == "terminals")
            reply = await Integration(request.Method, segments, query, form, body);
        else
            reply = (404, "text/plain", "not found");
        context.Response.StatusCode = reply.status;
        context.Response.ContentType = reply.type;
        await context.Response.WriteAsync(reply.text);
    }

    private static (int, string, string) Xml(string xml) => (200, "text/xml", xml);
    private static (int, string, string) Status(int status) => (status, "text/plain", ((HttpStatusCode)status).ToString());
    private static string E(string text) => System.Security.SecurityElement.Escape(text ?? "");
    private static string Dollars(long cents) => (cents / 100m).ToString("$0.00");

    private async Task<(int, string, string)> Integration(string method, string[] s, System.Collections.Specialized.NameValueCollection query,
        System.Collections.Specialized.NameValueCollection form, string body)
    {
        string mid = s[1], tid = s[2];
        var rest = s.Skip(3).ToArray();
        if (rest.Length == 1 && rest[0] == "key" && method == "GET")
        {
            if (tid == "409" || tid == "504") return Status(int.Parse(tid));
            return Xml($"<pairing><result>{Key(mid)}</result></pairing>");
        }
        var key = query["key"] ?? form["key"];
        if (key != Key(mid)) return Status(403);
        if (rest.Length == 0)
            return Xml($"<terminal><name>STAND-IN TERMINAL {E(tid)}</name><merchant-id>{E(mid)}</merchant-id></terminal>");
        switch (rest[0])
        {
            case "manualSettlement":
                if (tid == "202" || tid == "400" || tid == "500") return Status(int.Parse(tid));
                var settled = tid == "333";
                return Xml($"<settlement><currentTerminalBusinessDay>{DateTime.Now:yyyyMMdd}</currentTerminalBusinessDay>" +
                           $"<result>{(settled ? "ALREADY_SETTLED" : "SUCCESS")}</result>" +
                           $"<message>{(settled ? "Terminal " + E(tid) + " was already settled today" : "Terminal " + E(tid) + " settled " + Completed(mid, tid, DateTime.Today).Count() + " transaction(s)")}</message></settlement>");
            case "completions":
                var tipKnown = rest.Length == 2 && _tips.ContainsKey(rest[1]) && long.TryParse(form["tipAmount"], out var tip) && tip > 0;
                return Xml($"<tip-completion><result>{(tipKnown ? "APPROVED" : "DECLINED")}</result></tip-completion>");
            case "tabs":
                var tabRef = rest.Length == 2 ? rest[1] : "";
                if (method == "DELETE")
                    return Xml($"<void-tab><result>{(_tabs.TryRemove(tabRef, out _) ? "APPROVED" : "DECLINED")}</result></void-tab>");
                var closed = _tabs.TryGetValue(tabRef, out var limit) && long.TryParse(form["tabAmount"], out var amount) && amount <= limit && _tabs.TryRemove(tabRef, out _);
                return Xml($"<close-tab><result>{(closed ? "APPROVED" : "DECLINED")}</result></close-tab>");
            case "reconciliationReports":
                return Report(mid, tid, rest.Length == 2 ? rest[1] : "", query["reportType"]);
            case "healthpoint" when rest.Length >= 4 && rest[1] == "reports":
                return HealthpointReport(mid, tid, rest[2], rest[3]);
        }
        var kind = rest[0] == "healthpoint" ? "healthpoint/claims" : rest[0];
        var id = rest[^1] == "input" ? rest[^2] : rest[^1];
        if (method == "POST" && rest[^1] != "input") return Start(mid, tid, kind, id, form);
        if (!_transactions.TryGetValue(id, out var txn)) return Status(410);
        lock (txn)
        {
            if (method == "DELETE")
            {
                if (txn.Complete) return Status(409);
                txn.Cancelled = true;
                return Xml("<cancel/>");
            }
            if (method == "POST")
            {
                if (Question(txn) == null) return Status(410);
                txn.Answers.Add(form["input"] ?? "");
                txn.Messages.Add($"ANSWER {(form["input"] ?? "").ToUpperInvariant()} RECEIVED");
                return Xml("<input/>");
            }
        }
        await Task.Delay(250);
        lock (txn) return Xml(Poll(txn));
    }

    private (int, string, string) Start(string mid, string tid, string kind, string id, System.Collections.Specialized.NameValueCollection form)
    {
        var values = form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]);
        long.TryParse(form["purchaseAmount"] ?? form["refundAmount"] ?? form["tabLimit"] ?? form["totalClaimAmount"], out var amount);
        long.TryParse(form["cashoutAmount"], out var cashout);
        if (amount % 100 == 55) return Status(500);
        var txn = new Txn
        {
            Id = id, Mid = mid, Tid = tid, Kind = kind, Form = values, Amount = amount, Cashout = cashout,
            Type = form["type"] ?? (form["refTag"] != null ? "healthpointCancel" : "healthpointClaim"),
            Reference = "R" + Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(id)))[..9]
        };
        txn.Messages.Add("PRESENT CARD");
        if (!_transactions.TryAdd(id, txn)) return Status(409);
        return Xml(Poll(txn, advance: false));
    }

    private static string[] Question(Txn txn)
    {
        var cents = txn.Amount % 100;
        if (txn.Step < 2 || txn.Cancelled) return null;
        if (cents == 52 && txn.Answers.Count == 0) return new[] { "SIGNATURE OK?", "YES", "NO" };
        if (cents == 53 && txn.Answers.Count == 0) return new[] { "ENTER CODE" };
        if (cents == 54 && txn.Answers.Count == 0) return new[] { "PRINT CUSTOMER COPY?", "YES", "NO" };
        if (cents == 54 && txn.Answers.Count == 1) return new[] { "CONFIRM AMOUNT?", "YES", "NO" };
        return null;
    }

    private string Poll(Txn txn, bool advance = true)
    {
        if (advance && !txn.Complete) txn.Step++;
        if (txn.Step == 1 && !txn.Cancelled) txn.Messages.Add("PROCESSING");
        var question = Question(txn);
        if (!txn.Complete && question == null && (txn.Cancelled || (txn.Step >= 2 && txn.Amount % 100 != 56)))
            Finish(txn);
        var xml = new StringBuilder($"<transaction id=\"{E(txn.Id)}\" status=\"{(txn.Complete ? "COMPLETE" : "PROCESSING")}\"><messages>");
        foreach (var message in txn.Messages) xml.Append($"<message text=\"{E(message)}\"/>");
        xml.Append("</messages>");
        if (question != null)
        {
            xml.Append($"<question text=\"{E(question[0])}\">");
            foreach (var option in question.Skip(1)) xml.Append($"<option value=\"{option}\"/>");
            xml.Append("</question>");
        }
        var signature = txn.Amount % 100 == 52 && txn.Step >= 2;
        if (signature || txn.Complete)
            xml.Append($"<receipts><receipt signature-required=\"{(signature && !txn.Complete).ToString().ToLower()}\">{E(Receipt(txn))}</receipt></receipts>");
        if (txn.Complete) xml.Append(Details(txn));
        return xml.Append("</transaction>").ToString();
    }

    private void Finish(Txn txn)
    {
        var cents = txn.Amount % 100;
        txn.Complete = true;
        txn.Result = txn.Cancelled ? "CANCELLED"
            : cents == 51 || (cents == 52 && txn.Answers.FirstOrDefault() != "YES") ? "DECLINED"
            : txn.Type == "bulkbill" && txn.Form.GetValueOrDefault("rightsAssigned") != "true" ? "DECLINED"
            : "APPROVED";
        txn.Messages.Add(txn.Result);
        if (txn.Result != "APPROVED") return;
        if (txn.Type == "openTab") _tabs[TabReference(txn)] = txn.Amount;
        if (txn.Type.StartsWith("purchase")) _tips[TipReference(txn)] = true;
    }

    private static string TabReference(Txn txn) => "TAB" + txn.Reference[1..];
    private static string TipReference(Txn txn) => "TIP" + txn.Reference[1..];

    private static string Receipt(Txn txn)
    {
        var text = new StringBuilder($"STAND-IN TERMINAL {txn.Tid}\nMERCHANT {txn.Mid}\n{txn.Started:dd/MM/yyyy HH:mm:ss}\n{txn.Type.ToUpperInvariant()}\n");
        text.Append(txn.Type == "openTab" ? $"TAB LIMIT {Dollars(txn.Amount)}\n" : $"AMOUNT {Dollars(txn.Amount)}\n");
        if (txn.Cashout > 0) text.Append($"CASH OUT {Dollars(txn.Cashout)}\nTOTAL {Dollars(txn.Amount + txn.Cashout)}\n");
        text.Append($"REF {txn.Reference}\n{txn.Result ?? "SIGNATURE REQUIRED"}");
        return text.ToString();
    }

    private static string Details(Txn txn)
    {
        var xml = new StringBuilder($"<result>{txn.Result}</result><transaction-reference>{txn.Reference}</transaction-reference>");
        if (txn.Result == "APPROVED")
            xml.Append($"<card><type>VISA</type></card><authorisation-code>{txn.Reference[^6..]}</authorisation-code>");
        var extra = new StringBuilder();
        if (txn.Form.GetValueOrDefault("enableSurcharge") == "true")
            extra.Append($"<surcharge-amount>{txn.Amount / 100}</surcharge-amount>");
        if (txn.Type.StartsWith("purchase") && txn.Result == "APPROVED")
        {
            xml.Append($"<tip-amount>0</tip-amount><tip-completion-reference>{TipReference(txn)}</tip-completion-reference>");
            if (txn.Form.GetValueOrDefault("requestCardToken") == "true" || txn.Form.ContainsKey("cardToken"))
                xml.Append($"<card-token>{E(txn.Form.GetValueOrDefault("cardToken") ?? "TOK" + txn.Reference[1..])}</card-token>" +
                           $"<card-token-expiry-date>{DateTime.Today.AddYears(2):MMyy}</card-token-expiry-date><card-token-status-code>00</card-token-status-code>");
        }
        if (txn.Type == "openTab" && txn.Result == "APPROVED")
            xml.Append($"<completion-reference>{TabReference(txn)}</completion-reference>");
        if (txn.Kind == "easyclaim")
            xml.Append($"<easyclaim status-code=\"{(txn.Result == "APPROVED" ? "0000" : "9202")}\"/><easyclaim-transaction-id>EC{txn.Reference[1..]}</easyclaim-transaction-id>");
        if (txn.Kind == "healthpoint/claims")
        {
            var benefit = txn.Amount * 8 / 10;
            var cancel = txn.Type == "healthpointCancel";
            xml.Append($"<healthpoint-ref-tag>{E(cancel ? txn.Form.GetValueOrDefault("refTag") : "HP" + txn.Reference[1..])}</healthpoint-ref-tag>" +
                       $"<healthpoint-total-benefit-amount>{(cancel ? 0 : benefit)}</healthpoint-total-benefit-amount>" +
                       $"<healthpoint-gap-amount>{(cancel ? 0 : txn.Amount - benefit)}</healthpoint-gap-amount>" +
                       $"<healthpoint-provider-id>{E(txn.Form.GetValueOrDefault("providerId"))}</healthpoint-provider-id>" +
                       $"<healthpoint-service-type>{E(txn.Form.GetValueOrDefault("serviceType"))}</healthpoint-service-type>" +
                       $"<healthpoint-member-number>{txn.Reference[^8..]}</healthpoint-member-number>" +
                       $"<healthpoint-transaction-date-time>{txn.Started:yyyy-MM-ddTHH:mm:ss}</healthpoint-transaction-date-time>" +
                       $"<healthpoint-settlement-date-time>{txn.Started.Date.AddDays(1):yyyy-MM-ddTHH:mm:ss}</healthpoint-settlement-date-time>" +
                       $"<healthpoint-claim-items>{ClaimItems(txn.Form.GetValueOrDefault("xmlClaimItems"))}</healthpoint-claim-items>" +
                       $"<healthpoint-phf-response-code>{(txn.Result == "APPROVED" ? "00" : "05")}</healthpoint-phf-response-code>" +
                       $"<healthpoint-phf-response-code-description>{txn.Result}</healthpoint-phf-response-code-description>" +
                       "<healthpoint-healthfund-name>STAND-IN HEALTH FUND</healthpoint-healthfund-name>" +
                       $"<healthpoint-healthfund-identifying-digits>{txn.Reference[1..5]}</healthpoint-healthfund-identifying-digits>");
        }
        if (extra.Length > 0) xml.Append($"<extra-data>{extra}</extra-data>");
        return xml.ToString();
    }

    /// <summary>
    /// The claimed items go back as they came, without their document's own root and declaration.
    /// </summary>
    private static string ClaimItems(string payload)
    {
        try { return string.Concat(System.Xml.Linq.XDocument.Parse(payload ?? "").Root.Nodes()); }
        catch (System.Xml.XmlException) { return E(payload); }
    }

    private IEnumerable<Txn> Completed(string mid, string tid, DateTime day) =>
        _transactions.Values.Where(t => t.Complete && t.Mid == mid && t.Tid == tid && t.Started.Date == day).OrderBy(t => t.Started);

    private (int, string, string) Report(string mid, string tid, string file, string reportType)
    {
        var dot = file.IndexOf('.');
        if (dot < 0 || !DateTime.TryParseExact(file[..dot], "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out var day)
            || (reportType != "summary" && reportType != "detail"))
            return Status(400);
        var transactions = Completed(mid, tid, day).Where(t => t.Kind == "transactions").ToList();
        var approved = transactions.Where(t => t.Result == "APPROVED").ToList();
        long Total(string type) => approved.Where(t => t.Type.StartsWith(type)).Sum(t => t.Amount + t.Cashout);
        if (file[(dot + 1)..] == "xml")
        {
            var xml = new StringBuilder($"<reconciliation-report type=\"{reportType}\" date=\"{day:yyyyMMdd}\" merchant-id=\"{E(mid)}\" terminal-id=\"{E(tid)}\">" +
                                        $"<transaction-count>{transactions.Count}</transaction-count><purchase-total>{Total("purchase")}</purchase-total><refund-total>{Total("refund")}</refund-total>");
            if (reportType == "detail")
                foreach (var t in transactions)
                    xml.Append($"<transaction id=\"{E(t.Id)}\" type=\"{t.Type}\" amount=\"{t.Amount}\" result=\"{t.Result}\" reference=\"{t.Reference}\"/>");
            return Xml(xml.Append("</reconciliation-report>").ToString());
        }
        var text = new StringBuilder($"{reportType.ToUpperInvariant()} RECONCILIATION {day:dd/MM/yyyy}\nMERCHANT {mid} TERMINAL {tid}\n" +
                                     $"TRANSACTIONS {transactions.Count}\nPURCHASES {Dollars(Total("purchase"))}\nREFUNDS {Dollars(Total("refund"))}\n");
        if (reportType == "detail")
            foreach (var t in transactions)
                text.Append($"{t.Started:HH:mm:ss} {t.Type.ToUpperInvariant()} {Dollars(t.Amount)} {t.Result} {t.Reference}\n");
        return (200, "text/plain", text.ToString());
    }

    private (int, string, string) HealthpointReport(string mid, string tid, string report, string date)
    {
        if ((report != "claims" && report != "payments") ||
            !DateTime.TryParseExact(date, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out var day))
            return Status(400);
        var claims = Completed(mid, tid, day).Where(t => t.Kind == "healthpoint/claims").ToList();
        var text = new StringBuilder($"HEALTHPOINT {report.ToUpperInvariant()} REPORT {day:dd/MM/yyyy}\nMERCHANT {mid} TERMINAL {tid}\n");
        foreach (var t in claims)
            text.Append(report == "claims"
                ? $"{t.Type} PROVIDER {t.Form.GetValueOrDefault("providerId")} CLAIMED {Dollars(t.Amount)} {t.Result}\n"
                : $"{t.Type} PAID {Dollars(t.Result == "APPROVED" && t.Type == "healthpointClaim" ? t.Amount * 8 / 10 : 0)}\n");
        return (200, "text/plain", text.Append($"CLAIMS {claims.Count}\n").ToString());
    }

    private async Task<(int, string, string)> Upload(HttpRequest request)
    {
        if (!request.HasFormContentType) return Status(400);
        var form = await request.ReadFormAsync();
        var file = form.Files.FirstOrDefault();
        if (file == null) return Status(400);
        Directory.CreateDirectory(_uploads);
        await using (var stream = System.IO.File.Create(Path.Combine(_uploads, Path.GetFileName(file.FileName))))
            await file.CopyToAsync(stream);
        return (200, "text/plain", "uploaded " + file.Length + " bytes");
    }

    private async Task SendFile(HttpContext context, string path)
    {
        var full = Path.GetFullPath(Path.Combine(_files, Uri.UnescapeDataString(path).TrimStart('/').Replace('\\', '/')));
        var found = full.StartsWith(Path.GetFullPath(_files)) && System.IO.File.Exists(full);
        context.Response.StatusCode = found ? 200 : 404;
        if (found) await context.Response.SendFileAsync(full);
    }

    private (int, string, string) Afterpay(string method, string[] s, IHeaderDictionary headers, string body)
    {
        (int, string, string) Fail(int status, string message) =>
            (status, "application/json", JsonSerializer.Serialize(new { errorOccurred = true, errorMessage = message }));
        string Json(object value) => JsonSerializer.Serialize(value);
        var key = headers["Mivolin-Integration-Key"].ToString();
        if (method == "POST" && s.Length == 5 && s[0] == "mids" && s[2] == "tids" && s[4] == "devices")
        {
            if (key != Key(s[1])) return Fail(403, "Invalid integration key");
            return (200, "application/json", Json(new { enabled = s[3] != "403", retryTime = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds() }));
        }
        string mid = headers["Mivolin-Mid"], tid = headers["Mivolin-Tid"];
        if (method != "POST" || s.Length != 1) return Fail(404, "Not found");
        if (key != Key(mid)) return Fail(403, "Invalid integration key");
        var json = JsonDocument.Parse(body).RootElement;
        var amount = json.GetProperty("amountInCents").GetInt64();
        var requestId = json.GetProperty("requestId").GetString();
        var reference = json.GetProperty("merchantReference").GetString();
        if (s[0] == "purchase")
        {
            var code = json.GetProperty("preApprovalCode").GetString() ?? "";
            if (code.StartsWith("403")) return Fail(403, "Not certified");
            if (code.Length != 16) return Fail(400, "Invalid pre-approval code");
            if (amount % 100 == 51) return Fail(400, "Payment declined");
            var orderId = "AP" + Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(code + requestId)))[..12];
            _orders[orderId] = amount;
            return (200, "application/json", Json(new
            {
                receipt = $"AFTERPAY PURCHASE\nMERCHANT {mid} TERMINAL {tid}\nAMOUNT {Dollars(amount)}\nORDER {orderId}\nREF {reference}\nAPPROVED",
                referenceNumber = orderId,
                extraData = $"<afterpay-order-id>{orderId}</afterpay-order-id>"
            }));
        }
        if (s[0] == "refund")
        {
            var orderId = json.GetProperty("orderId").GetString() ?? "";
            if (!_orders.TryGetValue(orderId, out var paid)) return Fail(400, "Unknown order " + orderId);
            if (amount > paid) return Fail(400, "Refund is more than the order");
            _orders[orderId] = paid - amount;
            return (200, "application/json", Json(new
            {
                receipt = $"AFTERPAY REFUND\nMERCHANT {mid} TERMINAL {tid}\nAMOUNT {Dollars(amount)}\nORDER {orderId}\nREF {reference}\nAPPROVED",
                referenceNumber = "RF" + Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(orderId + requestId)))[..12],
                extraData = $"<afterpay-order-id>{orderId}</afterpay-order-id>"
            }));
        }
        return Fail(404, "Not found");
    }
}

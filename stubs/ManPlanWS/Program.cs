// Stand-in for the ManPlan web service ManPlanWS12 (the service behind the Communicator's web
// reference "localhost"). It answers SOAP 1.1 document/literal requests at /ManPlanWS12.asmx in
// the namespace http://tempuri.org/ for the 19 operations the Communicator calls.
// - State (web users, requirements and their bookings, types of requirement, messages sent and
//   the employees' answers, published spells) lives in <state>/state.json; it is read on every
//   request, so it may be edited between calls.
// - Every SMS or mail the service is asked to send is appended to <state>/outbox.txt, one line
//   each: time <TAB> SMS|Mail <TAB> receiver <TAB> text.
// - Sign-in accepts only the login and password of the settings; RegNewCustomer (licence server)
//   always refuses with an empty key; returnLatestVersion answers the version of the settings.
// - GET /answer?mobileNo=NUMBER&answer=TEXT records an employee's SMS reply: it answers the
//   latest unanswered message sent to that number.
// Settings (command line "--key value" or appsettings.json): urls, state, login, password, version.
// Start: dotnet run --project stubs/ManPlanWS -- --urls http://127.0.0.1:8089 --state /tmp/manplanws
using System.Data;
using System.Text.Json;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

var app = WebApplication.CreateBuilder(args).Build();
var cfg = app.Configuration;
string dir = cfg["state"] ?? "ManPlanWSData";
string login = cfg["login"] ?? "manplan", password = cfg["password"] ?? "manplan", version = cfg["version"] ?? "1.0.0";
Directory.CreateDirectory(dir);
string statePath = Path.Combine(dir, "state.json"), outboxPath = Path.Combine(dir, "outbox.txt");
XNamespace tns = "http://tempuri.org/", soap = "http://schemas.xmlsoap.org/soap/envelope/";
var gate = new object();
var json = new JsonSerializerOptions { WriteIndented = true };

app.MapPost("/ManPlanWS12.asmx", async (HttpContext ctx) =>
{
    XElement call = (await XDocument.LoadAsync(ctx.Request.Body, LoadOptions.None, default)).Root.Element(soap + "Body").Elements().First();
    string op = call.Name.LocalName;
    var outs = new List<XElement>();
    object ret;
    try
    {
        lock (gate) ret = Run(op, call, outs);
    }
    catch (Exception e)
    {
        ctx.Response.StatusCode = 500;
        await Reply(ctx, new XElement(soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message)));
        return;
    }
    var response = new XElement(tns + (op + "Response"));
    if (ret != null) response.Add(Value(op + "Result", ret));
    response.Add(outs);
    await Reply(ctx, response);
});

app.MapGet("/answer", (string mobileNo, string answer) =>
{
    lock (gate)
    {
        State s = Load();
        Message m = s.Messages.LastOrDefault(x => x.MobileNo == mobileNo && !x.RecivedAnswer);
        if (m == null) return Results.NotFound();
        m.RecivedAnswer = true; m.RecivedDate = DateTime.Now; m.Answer = answer; m.AnswerFromMobileNo = mobileNo;
        Save(s);
        return Results.Text("ok");
    }
});

app.Run();

object Run(string op, XElement call, List<XElement> outs)
{
    string Arg(string name) => call.Element(tns + name)?.Value ?? "";
    int Int(string name) => int.Parse(Arg(name));
    DateTime Date(string name) => XmlConvert.ToDateTime(Arg(name), XmlDateTimeSerializationMode.Local);
    var result = new Result { res = 1, msg = "" };
    outs.Add(Value("result", result));

    // Operations open to everyone.
    switch (op)
    {
        case "CheckConnection": outs.Clear(); return true;
        case "returnLatestVersion": outs.Clear(); return version;
        case "RegNewCustomer": outs.Clear(); return ""; // the licence server gives no key
    }

    bool signedIn = Arg("login") == login && Arg("pwd") == password;
    if (op == "Ping")
    {
        if (!signedIn) { result.res = 0; result.msg = "Felaktigt användarnamn eller lösenord"; }
        Refresh(outs, result);
        return null;
    }
    object Fail(string msg, object r) { result.res = 0; result.msg = msg; Refresh(outs, result); return r; }
    if (!signedIn) return Fail("Felaktigt användarnamn eller lösenord", Empty(op));

    State s = Load();
    string cust = op == "TypeOfReq" ? Arg("customerId") : Arg("customerNo");
    WebUser User(int id) => s.Users.FirstOrDefault(u => u.UserId == id && u.Customer == cust);
    Requirement Req(int id) => s.Requirements.FirstOrDefault(r => r.ReqId == id && r.Customer == cust);
    object answer;

    switch (op)
    {
        case "SendSMS":
            Send(s, cust, 5, Arg("telNo"), null, Arg("message"), 0, s.Users.FirstOrDefault(u => u.Customer == cust && u.MobilNo == Arg("telNo"))?.UserId ?? 0);
            answer = true; break;
        case "SendRequestToWork":
        case "SendConfirmation":
        case "addUserToReq":
        {
            WebUser u = User(Int("userId")); Requirement r = Req(Int("reqId"));
            if (r == null) return Fail("Okänt behov " + Int("reqId"), false);
            if (u == null) return Fail("Okänd användare " + Int("userId"), false);
            string when = $"{r.EventName} {r.FromTime:yyyy-MM-dd HH:mm}-{r.ToTime:HH:mm}";
            if (op == "addUserToReq") { if (!r.Booked.Contains(u.UserId)) r.Booked.Add(u.UserId); }
            else if (op == "SendConfirmation") Send(s, cust, 4, u.MobilNo, u, "Bekräftelse: du är bokad på " + when, r.ReqId, u.UserId);
            else if (Arg("sendBy") == "Mail") Send(s, cust, 3, u.Email, u, "Förfrågan om arbete: " + when + ". Svara Ja eller Nej.", r.ReqId, u.UserId, true);
            else Send(s, cust, 3, u.MobilNo, u, "Förfrågan om arbete: " + when + ". Svara Ja eller Nej.", r.ReqId, u.UserId);
            answer = true; break;
        }
        case "sendLoginToUser":
        {
            WebUser u = User(Int("userId"));
            if (u == null) return Fail("Okänd användare " + Int("userId"), false);
            Send(s, cust, 1, u.MobilNo, u, $"Inloggning ManPlan: användarnamn {u.Login} lösenord {u.Password}", 0, u.UserId);
            answer = true; break;
        }
        case "GetMessages":
        {
            DateTime from = Date("fromDate"), to = Date("toDate");
            answer = Table(s.Messages.Where(m => m.CompanyId.ToString() == cust && m.SentDate >= from && m.SentDate <= to));
            break;
        }
        case "getAnswersForReqId":
        {
            int id = Int("reqId");
            if (Req(id) == null) return Fail("Okänt behov " + id, new DataSet());
            // The employees who answered yes to the request for work.
            var yes = new[] { "ja", "j", "yes", "y", "1" };
            answer = Table(s.Messages.Where(m => m.ReqId == id && m.CompanyId.ToString() == cust && m.MessageType == 3 && m.RecivedAnswer && yes.Contains((m.Answer ?? "").Trim().ToLower())));
            break;
        }
        case "editRequirement":
        {
            string upd = Arg("updType");
            Requirement r = upd == "Insert" ? new Requirement { ReqId = ++s.LastId, Customer = cust } : Req(Int("reqId"));
            if (r == null) return Fail("Okänt behov " + Int("reqId"), 0);
            if (upd == "Delete") s.Requirements.Remove(r);
            else
            {
                if (upd == "Insert") s.Requirements.Add(r);
                r.EventDate = Date("eventDate"); r.TypeOfReqId = Int("typeOfReqId"); r.FromTime = Date("fromTime"); r.ToTime = Date("toTime");
                r.Status = Int("status"); r.NoOfBooked = Int("noOfBooked"); r.Description = Arg("description"); r.NoOfReq = Int("noOfReq"); r.EventName = Arg("eventName");
            }
            answer = r.ReqId; break;
        }
        case "TypeOfReq":
        {
            string upd = Arg("updType");
            TypeOfReq t = upd == "Insert" ? new TypeOfReq { Id = ++s.LastId, Customer = cust } : s.TypesOfReq.FirstOrDefault(x => x.Id == Int("typeOfReqId") && x.Customer == cust);
            if (t == null) return Fail("Okänd typ av behov " + Int("typeOfReqId"), 0);
            if (upd == "Insert") s.TypesOfReq.Add(t);
            if (upd == "Delete") s.TypesOfReq.Remove(t); else t.Description = Arg("description");
            answer = t.Id; break;
        }
        case "GetManPlanUsers":
            answer = Table(s.Users.Where(u => u.Customer == cust).Select(u => new { u.UserId, u.FirstName, u.LastName, u.TelNo, u.MobilNo, u.Email, IsSynchronized = u.Synced }));
            break;
        case "ImportUser":
        {
            var u = new WebUser { UserId = ++s.LastId, Customer = cust, FirstName = Arg("firstName"), LastName = Arg("lastName"), TelNo = Arg("telNo"), MobilNo = Arg("mobilNo"),
                PostalAddress = Arg("postalAddress"), PostalCode = Arg("postalCode"), Street = Arg("street"), Email = Arg("email"), PersonalId = Arg("personalId"),
                Password = Random.Shared.Next(100000, 1000000).ToString() };
            u.Login = u.Email != "" ? u.Email : "u" + u.UserId;
            s.Users.Add(u);
            outs.Insert(0, Value("userId", u.UserId));
            answer = true; break;
        }
        case "GetManPlanUser":
        {
            WebUser u = User(Int("userId"));
            if (u == null) return Fail("Okänd användare " + Int("userId"), false);
            int.TryParse(cust, out int companyId);
            outs.Insert(0, Value("user", new ClPlanUser { UserId = u.UserId, CompanyId = companyId, FirstName = u.FirstName, LastName = u.LastName, TelNo = u.TelNo, MobilNo = u.MobilNo,
                Street = u.Street, PostalCode = u.PostalCode, PostalAddress = u.PostalAddress, PersonalId = u.PersonalId, PersonalDesc = u.PersonalDesc, Email = u.Email,
                HourSallary = u.HourSallary, ShareEmployee = u.ShareEmployee }));
            answer = true; break;
        }
        case "RegUserSync":
        {
            WebUser u = User(Int("userId"));
            if (u == null) return Fail("Okänd användare " + Int("userId"), false);
            u.Synced = Int("sync") == 1;
            answer = true; break;
        }
        case "publishSpells":
        {
            s.Spells.RemoveAll(p => p.Customer == cust && p.SpellId == Int("spellId"));
            s.Spells.Add(new Spell { Customer = cust, SpellId = Int("spellId"), TmpId = Int("tmpId"), ResourceName = Arg("resourceName"), FromTime = Date("fromTime"), ToTime = Date("toTime"),
                Breaks = new[] { "break1FromTime", "break1ToTime", "break2FromTime", "break2ToTime", "break3FromTime", "break3ToTime", "break4FromTime", "break4ToTime" }.Select(Arg).ToArray(),
                Comment = Arg("comment"), CustomerName = Arg("customer") });
            answer = true; break;
        }
        case "deleteSpellForPeriod":
        {
            // Published spells carry no user, so every spell of the customer starting in the period goes.
            DateTime from = Date("fromTime"), to = Date("toTime");
            result.msg = s.Spells.RemoveAll(p => p.Customer == cust && p.FromTime >= from && p.FromTime <= to) + " pass borttagna";
            Refresh(outs, result);
            answer = true; break;
        }
        default:
            throw new InvalidOperationException("Okänd operation " + op);
    }
    Save(s);
    return answer;
}

static object Empty(string op) => op switch
{
    "GetMessages" or "getAnswersForReqId" or "GetManPlanUsers" => new DataSet(),
    "editRequirement" or "TypeOfReq" => 0,
    _ => false
};

void Refresh(List<XElement> outs, Result result) => outs[outs.Count - 1] = Value("result", result);

// Writes the message to the outbox and keeps it as a message of the customer.
void Send(State s, string cust, int type, string to, WebUser u, string text, int reqId, int userId, bool mail = false)
{
    int.TryParse(cust, out int companyId);
    s.Messages.Add(new Message { MessageId = ++s.LastId, SentDate = DateTime.Now, ReqId = reqId, UserId = userId, CompanyId = companyId, MobileNo = mail ? "" : to,
        Email = mail ? to : u?.Email ?? "", EmailSubject = mail ? "ManPlan" : "", MessageText = text, MessageType = type, SentBy = mail ? 1 : 2,
        MessageSuccess = true, MessageSent = 2 });
    File.AppendAllText(outboxPath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}\t{(mail ? "Mail" : "SMS")}\t{to}\t{text.Replace('\n', ' ').Replace('\r', ' ')}\n");
}

State Load() => File.Exists(statePath) ? JsonSerializer.Deserialize<State>(File.ReadAllText(statePath)) : new State();
void Save(State s) => File.WriteAllText(statePath, JsonSerializer.Serialize(s, json));

// A DataSet with one table whose columns are the public properties of the rows.
static DataSet Table<T>(IEnumerable<T> rows)
{
    var ds = new DataSet();
    var t = ds.Tables.Add("Table");
    var props = typeof(T).GetProperties();
    foreach (var p in props) t.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
    foreach (var r in rows) t.Rows.Add(props.Select(p => p.GetValue(r) ?? DBNull.Value).ToArray());
    ds.AcceptChanges();
    return ds;
}

// One element of the response in the service namespace, serialized as the proxy reads it.
XElement Value(string name, object v)
{
    var doc = new XDocument();
    using (var w = doc.CreateWriter())
        new XmlSerializer(v.GetType(), new XmlRootAttribute(name) { Namespace = tns.NamespaceName }).Serialize(w, v);
    return doc.Root;
}

async Task Reply(HttpContext ctx, XElement content)
{
    ctx.Response.ContentType = "text/xml; charset=utf-8";
    var env = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", content));
    await ctx.Response.WriteAsync("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + env.ToString(SaveOptions.DisableFormatting));
}

public class Result { public int res; public string msg; }
public class ClPlanUser
{
    public int UserId, CompanyId; public string FirstName, LastName, TelNo, MobilNo, Street, PostalCode, PostalAddress, PersonalId, PersonalDesc, Email;
    public double HourSallary; public bool ShareEmployee;
}
public class WebUser
{
    public int UserId { get; set; } public string Customer { get; set; } public string FirstName { get; set; } public string LastName { get; set; }
    public string TelNo { get; set; } public string MobilNo { get; set; } public string Street { get; set; } public string PostalCode { get; set; }
    public string PostalAddress { get; set; } public string PersonalId { get; set; } public string PersonalDesc { get; set; } = ""; public string Email { get; set; }
    public double HourSallary { get; set; } public bool ShareEmployee { get; set; } public bool Synced { get; set; }
    public string Login { get; set; } public string Password { get; set; }
}
public class TypeOfReq { public int Id { get; set; } public string Customer { get; set; } public string Description { get; set; } }
public class Requirement
{
    public int ReqId { get; set; } public string Customer { get; set; } public DateTime EventDate { get; set; } public int TypeOfReqId { get; set; }
    public DateTime FromTime { get; set; } public DateTime ToTime { get; set; } public int Status { get; set; } public int NoOfBooked { get; set; }
    public string Description { get; set; } public int NoOfReq { get; set; } public string EventName { get; set; } public List<int> Booked { get; set; } = new();
}
public class Message
{
    public int MessageId { get; set; } public DateTime SentDate { get; set; } public int ReqId { get; set; } public int ActivityId { get; set; }
    public int UserId { get; set; } public int CompanyId { get; set; } public string MobileNo { get; set; } public string AnswerFromMobileNo { get; set; } = "";
    public string Email { get; set; } public string EmailSubject { get; set; } public string MessageText { get; set; } public bool RecivedAnswer { get; set; }
    public DateTime? RecivedDate { get; set; } public string Answer { get; set; } = ""; public int MessageType { get; set; } public int SentBy { get; set; }
    public bool MessageSuccess { get; set; } public string ErrorMsg { get; set; } = ""; public int MessageSent { get; set; } public string SmsReceipt { get; set; } = "";
}
public class Spell
{
    public string Customer { get; set; } public int SpellId { get; set; } public int TmpId { get; set; } public string ResourceName { get; set; }
    public DateTime FromTime { get; set; } public DateTime ToTime { get; set; } public string[] Breaks { get; set; } public string Comment { get; set; } public string CustomerName { get; set; }
}
public class State
{
    public int LastId { get; set; }
    public List<WebUser> Users { get; set; } = new(); public List<TypeOfReq> TypesOfReq { get; set; } = new();
    public List<Requirement> Requirements { get; set; } = new(); public List<Message> Messages { get; set; } = new(); public List<Spell> Spells { get; set; } = new();
}

// Stands in for the agency's web service: its HTTP side, bound to 127.0.0.1 — api.aspx?AgencyID=N&Request=NAME,
// update.aspx, N.zip, linkedin.aspx, allowed.aspx, drop.aspx, dropfile.aspx, bookings/json.aspx, bookings/delete.aspx
// and /admin, where a person or a test changes the agency's data while it runs. Every reply comes from State.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace AgencyServer
{
	static class Program
	{
		// dotnet run --project stubs/AgencyServer -- [--port 5080] [--seed path/to/seed.json]
		static void Main(string[] args)
		{
			int port = 5080;
			string seed = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				if (args[i] == "--seed") seed = args[i + 1];
			}
			using (var server = Server.Start(port, seed, true))
			{
				Console.WriteLine("Agency server at " + server.BaseUrl + "  (state: " + server.BaseUrl + "/admin?Action=state)  Ctrl+C stops it.");
				server.WaitForShutdown();
			}
		}
	}

	public sealed class Server : IDisposable
	{
		WebApplication app;
		bool log;
		public State State { get; private set; }
		public int Port { get; private set; }
		public string BaseUrl { get; private set; }

		// port 0 takes a free port; seedPath defaults to the seed.json beside this assembly.
		public static Server Start(int port = 0, string seedPath = null, bool log = false)
		{
			string dir = Path.GetDirectoryName(typeof(Server).Assembly.Location);
			var s = new Server { log = log, State = new State(seedPath ?? Path.Combine(dir, "seed.json"), Path.Combine(dir, "pol.sql")) };
			var b = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = dir });
			b.Logging.ClearProviders();
			b.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
			s.app = b.Build();
			s.app.Run(s.Handle);
			s.app.StartAsync().GetAwaiter().GetResult();
			s.Port = new Uri(s.app.Urls.First()).Port;
			s.BaseUrl = "http://127.0.0.1:" + s.Port;
			return s;
		}

		public void WaitForShutdown() => app.WaitForShutdown();
		public void Stop() => app?.StopAsync().GetAwaiter().GetResult();
		public void Dispose() { Stop(); (app as IDisposable)?.Dispose(); app = null; }

		record Reply(int Status, string Type, byte[] Body);

		class Req
		{
			public IQueryCollection Query;
			public IFormCollection Form;
			public string Body;
			public string this[string name] => Query.TryGetValue(name, out var v) && v.Count > 0 ? v[0]
				: Form != null && Form.TryGetValue(name, out v) && v.Count > 0 ? v[0] : null;
			public int Int(string name) => int.TryParse(this[name], out int n) ? n : 0;
			public IFormFile File => Form == null ? null : Form.Files.GetFile("file") ?? Form.Files.FirstOrDefault();
			public byte[] Bytes()
			{
				var m = new MemoryStream();
				File.CopyTo(m);
				return m.ToArray();
			}
		}

		async Task Handle(HttpContext ctx)
		{
			var r = new Req { Query = ctx.Request.Query };
			if (ctx.Request.HasFormContentType)
				r.Form = await ctx.Request.ReadFormAsync();
			else
				r.Body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
			Reply reply;
			try
			{
				lock (State)
					reply = Route(ctx.Request.Path.Value.ToLowerInvariant(), r);
			}
			catch (Exception e)
			{
				reply = Text(e.Message, 500);
			}
			if (log)
				Console.WriteLine(ctx.Request.Method + " " + ctx.Request.Path + ctx.Request.QueryString + " -> " + reply.Status + " " + Preview(reply));
			ctx.Response.StatusCode = reply.Status;
			ctx.Response.ContentType = reply.Type;
			await ctx.Response.Body.WriteAsync(reply.Body);
		}

		static string Preview(Reply r)
		{
			if (!r.Type.StartsWith("text") && !r.Type.StartsWith("application/json")) return r.Body.Length + " bytes";
			string s = Encoding.UTF8.GetString(r.Body);
			return s.Length > 160 ? s.Substring(0, 160) + "..." : s;
		}

		static Reply Json(object o) => new Reply(200, "application/json; charset=utf-8", JsonSerializer.SerializeToUtf8Bytes(o, State.Json));
		static Reply Text(string s, int status = 200) => new Reply(status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(s ?? ""));
		static Reply Ok(int id = 0) => Json(new { errorCode = 0, errorMessage = "", ID = id });
		static Reply Err(int code, string message) => Json(new { errorCode = code, errorMessage = message });
		static JsonNode Parse(string json)
		{
			try { return string.IsNullOrEmpty(json) ? null : JsonNode.Parse(json); }
			catch (JsonException) { return null; }
		}

		Reply Route(string path, Req r)
		{
			if (path.EndsWith(".zip") && int.TryParse(path.Trim('/').Replace(".zip", ""), out int agency))
				return new Reply(200, "application/zip", State.Zip(agency));
			switch (path)
			{
				case "/api.aspx": return Api(r);
				case "/update.aspx":
					bool dated = DateTime.TryParse(r["Date"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var since);
					return Text(State.Feed(dated ? since : DateTime.MinValue));
				case "/linkedin.aspx": return LinkedIn(r);
				case "/allowed.aspx": return Text(State.FindUser(r["GUID"])?.Approved == true ? "YES" : "NO");
				case "/drop.aspx": return Drop(r, false);
				case "/dropfile.aspx": return Drop(r, true);
				case "/bookings/json.aspx": return Bookings(r);
				case "/bookings/delete.aspx":
					int id = r.Int("ID");
					return Text(State.FindUser(r["GUID"])?.Opportunities.RemoveAll(o => o.ID == id) > 0 ? "OK" : "");
				case "/admin": return Admin(r);
			}
			return Text("Not found", 404);
		}

		Reply Api(Req r)
		{
			var S = State;
			string req = (r["Request"] ?? "").ToLowerInvariant();
			switch (req)
			{
				case "register": return Register(r);
				case "doctypes": return Json(new { errorCode = 0, data = S.DocTypes });
				case "push":
					if (!string.IsNullOrEmpty(r["Old"])) S.PushTokens.Remove(r["Old"]);
					if (!string.IsNullOrEmpty(r["Token"])) S.PushTokens.Add(r["Token"]);
					return Ok();
				case "unregister":
					S.PushTokens.Remove(r["Token"] ?? "");
					return Ok();
				case "forgotpassword":
					// the agency e-mails the password: kept as a note
					var f = S.FindUser(r["EmailAddress"]);
					return f == null ? Err(1, "There is no account for " + r["EmailAddress"] + ".") : Ok(AddNote(f, "forgotpassword", r, "EmailAddress"));
			}
			var u = S.FindUser(r["GUID"]);
			if (u == null)
				return Err(1, "Please sign in again: this account is not known.");
			int id = r.Int("ID");
			switch (req)
			{
				case "device":
					string dev = Parse(r["Device"])?["DeviceMD5"]?.ToString() ?? r["DeviceMD5"];
					if (!string.IsNullOrEmpty(dev) && !u.Devices.Contains(dev)) u.Devices.Add(dev);
					return Json(new { errorCode = 0, errorMessage = "", data = new { u.Phone } });
				case "jobstatus":
					return Json(new { errorCode = 0, data = u.Applications.Select(a => new { a.JOBID, a.APPLICATIONID, statuses = a.Statuses.Select(x => new { status = x }) }) });
				case "listcvs":
					return Json(new { errorCode = 0, data = u.CVs.Select(c => new { c.ID, c.name }) });
				case "addcv":
					return r.File == null ? Err(1, "No file was sent.") : Ok(AddUpload(u.CVs, r["FileName"] ?? r.File.FileName, 0, r));
				case "deletecv":
					return u.CVs.RemoveAll(c => c.ID == id) > 0 ? Ok(id) : Err(1, "This CV is not on file.");
				case "applyjob":
					return Apply(r, u);
				case "cancelapply":
					var app = u.Applications.FirstOrDefault(a => a.APPLICATIONID == id);
					if (app == null) return Err(1, "This application is not on file.");
					if (app.Statuses.Contains(8)) return Err(1, "This application has already been cancelled.");
					app.Statuses.Add(8);
					return Ok(id);
				case "calljob":
					return FindJob(r) == null ? Err(1, "This job is no longer available.") : Ok(AddNote(u, "CallJob", r, "Ref", "Filters"));
				case "interested":
					return S.Get<Story>(id) == null ? Err(1, "This story is no longer available.") : Ok(AddNote(u, "interested", r, "ID", "CATID"));
				case "messages":
					var from = DateTime.TryParse(r["Date"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.Date : DateTime.MinValue;
					var ms = u.Messages.Where(m => m.Date >= from).ToList();
					return Json(new { errorCode = 0, data = ms.Where(m => m.ThreadID == null).OrderByDescending(m => m.ID).Concat(ms.Where(m => m.ThreadID != null))
						.Select(m => new { m.ID, PushedMessage = new { m.ThreadID, Message = m.Text } }) });
				case "messagecall":
					string[] parts = (r["Details"] ?? "").Split("<br/>");
					if (r["M"] != "1")
						return Ok(AddNote(u, "callback", r, "Details"));
					int thread = int.TryParse(parts[0], out int t) ? t : 0;
					if (!u.Messages.Any(m => m.ID == thread && m.ThreadID == null)) return Err(1, "This message is no longer on file.");
					var reply = new Message { ID = S.NewId(), ThreadID = thread, Text = parts[parts.Length - 1], FromCandidate = true, Date = DateTime.Now };
					u.Messages.Add(reply);
					return Ok(reply.ID);
				case "deletemessage":
					return u.Messages.RemoveAll(m => m.ID == id || m.ThreadID == id) > 0 ? Ok(id) : Err(1, "This message is no longer on file.");
				case "docgroup":
					var g = S.DocGroups.FirstOrDefault(x => x.ID == u.DocGroup);
					return Json(new { errorCode = 0, data = g == null ? null : new { DocumentGroupTypes = g.Types.Select(n => S.DocTypes.FirstOrDefault(x => x.Number == n))
						.Where(x => x != null).Select(x => new { DocType = x }) } });
				case "documents":
					return Json(new { errorCode = 0, data = u.Documents.Select(x => new { x.ID, x.type, x.size, x.name, x.filename }) });
				case "getdocument":
					var doc = u.Documents.FirstOrDefault(x => x.ID == r.Int("documentid"));
					return doc == null ? Text("Not found", 404) : new Reply(200, "application/octet-stream", doc.Bytes());
				case "deletedoc":
					return u.Documents.RemoveAll(x => x.ID == id) > 0 ? Ok(id) : Err(1, "This document is not on file.");
				case "sendimage":
					if (r.File == null) return Err(1, "No file was sent.");
					if (id == 0) return Ok(AddUpload(u.Documents, r.File.FileName, r.Int("type"), r));
					var signed = u.Documents.FirstOrDefault(x => x.ID == id);
					if (signed == null) return Err(1, "This document is not on file.");
					signed.Signature = r.Bytes();
					signed.size = 1;
					return Ok(id);
				case "available":
					return Ok(AddNote(u, "available", r, "Data", "Filters"));
				case "expense":
					return Parse(r["Data"]) == null ? Err(1, "No claim was sent.") : Ok(AddNote(u, "expense", r, "Data"));
				case "expenseimage":
				case "expenseimage2":
					return r.File == null ? Err(1, "No file was sent.") : Ok(AddNote(u, "expenseimage", r, "FileName"));
				case "extradata":
					if (!string.IsNullOrEmpty(r["ExtraData"])) u.ExtraData = r["ExtraData"];
					return Json(new { errorCode = 0, data = u.ExtraData });
				case "refcol":
				case "regvac":
					return Ok(AddNote(u, req == "refcol" ? "RefCol" : "RegVac", r, "Details"));
				case "refer":
					return FindJob(r) == null ? Err(1, "This job is no longer available.") : Ok(AddNote(u, "refer", r, "Details", "Ref"));
				case "listreferrals":
					return Json(new { errorCode = 0, data = u.Notes.Where(n => n.Kind == "refer" || n.Kind == "RefCol" || n.Kind == "RegVac").Select(Referral) });
			}
			return Text("Unknown request " + r["Request"], 400);
		}

		// register: Register={JSON}. Social=true (LinkedIn): 0 and the account, or 3 = no account yet, send the full details.
		// Otherwise: a known e-mail signs in with its password (else 2); an unknown one with names registers (else 3); 1 = something missing.
		Reply Register(Req r)
		{
			var j = Parse(r["Register"]) as JsonObject;
			if (j == null) return Err(1, "The registration could not be read.");
			string F(string k) => j[k] is JsonValue v ? v.ToString() : null;
			string email = F("EmailAddress")?.Trim(), password = F("Password") ?? "";
			if (string.IsNullOrEmpty(email)) return Err(1, "Please enter your e-mail address.");
			var u = State.FindUser(email);
			bool named = !string.IsNullOrEmpty(F("First_Name")) || !string.IsNullOrEmpty(F("Last_Name"));
			if (F("Social") == "true" || u == null && !named)
			{
				if (u == null) return Err(3, "There is no account for " + email + " yet: please register.");
				u.LinkedIn = password;
				return UserReply(u);
			}
			if (u != null && u.Password != password) return Err(2, "The password is incorrect.");
			if (u == null && password == "") return Err(1, "Please choose a password.");
			u = u ?? State.AddUser(new User { Email = email, Password = password });
			string Set(string old, string k) => string.IsNullOrEmpty(F(k)) ? old : F(k);
			u.First_Name = Set(u.First_Name, "First_Name"); u.Last_Name = Set(u.Last_Name, "Last_Name"); u.Nickname = Set(u.Nickname, "Nickname");
			u.Phone = Set(u.Phone, "Phone"); u.Citizenship = Set(u.Citizenship, "Citizenship"); u.PushToken = Set(u.PushToken, "PushToken");
			u.HouseNo = Set(u.HouseNo, "extraHouseNo"); u.Street = Set(u.Street, "extraStreetAddress"); u.City = Set(u.City, "extraCity");
			u.PostCode = Set(u.PostCode, "extraPostCode"); u.StateProvince = Set(u.StateProvince, "extraStateProvince");
			return UserReply(u);
		}

		static Reply UserReply(User u) => Json(new { errorCode = 0, errorMessage = "", data = new { u.GUID, u.First_Name, u.Last_Name, EmailAddress = u.Email,
			u.Nickname, u.Phone, u.Password, u.Citizenship, ExtraDetails = new[] { new { extraHouseNo = u.HouseNo, extraStreetAddress = u.Street,
			extraCity = u.City, extraPostCode = u.PostCode, extraStateProvince = u.StateProvince } } } });

		Job FindJob(Req r) => State.Get<Job>(r.Int("ID")) ?? State.All<Job>().FirstOrDefault(j => j.Reference == r["Ref"]);

		// applyjob: the job by ID, else by Ref; CVID 0 = no CV. A cancelled application may be made again.
		Reply Apply(Req r, User u)
		{
			var job = FindJob(r);
			if (job == null) return Err(1, "This job is no longer available.");
			int cv = r.Int("CVID");
			if (cv != 0 && !u.CVs.Any(c => c.ID == cv)) return Err(1, "This CV is not on file.");
			var old = u.Applications.FirstOrDefault(a => a.JOBID == job.ID);
			if (old != null && !old.Statuses.Contains(8)) return Err(1, "You have already applied for this job.");
			u.Applications.Remove(old);
			var app = new Application { APPLICATIONID = State.NewId(), JOBID = job.ID, Ref = job.Reference, CVID = cv, Filters = r["Filters"], Date = DateTime.Now };
			app.Statuses.Add(1);
			u.Applications.Add(app);
			return Ok(app.APPLICATIONID);
		}

		int AddUpload(List<Upload> list, string name, int type, Req r)
		{
			int id = State.NewId();
			list.Add(new Upload { ID = id, name = name, type = type, filename = id + "-" + name, Content = r.Bytes() });
			return id;
		}

		// a referral as listreferrals sends it: refer's Details are name, e-mail, ref, title; RefCol's and RegVac's first, last, e-mail, phone, title, ...
		static object Referral(Note n)
		{
			string[] p = (n.Fields["Details"] ?? "").Split("<br/>");
			string P(int i) => i < p.Length ? p[i] : "";
			bool friend = n.Kind == "refer";
			return new { n.ID, Type = n.Kind, Name = friend ? P(0) : (P(0) + " " + P(1)).Trim(), Email = P(friend ? 1 : 2), Ref = friend ? n.Fields["Ref"] : "", Title = P(friend ? 3 : 4), n.Date };
		}

		int AddNote(User u, string kind, Req r, params string[] fields)
		{
			var n = new Note { ID = State.NewId(), Kind = kind, Date = DateTime.Now, FileName = r.File?.FileName, Content = r.File == null ? null : r.Bytes() };
			foreach (var f in fields) n.Fields[f] = r[f];
			u.Notes.Add(n);
			return n.ID;
		}

		// linkedin.aspx: links the LinkedIn account; unless Send=0 the profile becomes the CV "LinkedIn Profile".
		Reply LinkedIn(Req r)
		{
			var u = State.FindUser(r["UserID"]);
			if (u == null) return Text("");
			u.LinkedIn = r["SToken"];
			if (r["Send"] != "0")
			{
				u.CVs.RemoveAll(c => c.name == "LinkedIn Profile");
				u.CVs.Add(new Upload { ID = State.NewId(), name = "LinkedIn Profile", filename = "linkedin.txt", Text = "LinkedIn profile of " + u.First_Name + " " + u.Last_Name });
			}
			return Text("OK");
		}

		// drop.aspx / dropfile.aspx?type=N: a Dropbox link (data) and its name become a CV / a document.
		Reply Drop(Req r, bool document)
		{
			var u = State.FindUser(r["GUID"]);
			if (u == null) return Err(1, "Please sign in again: this account is not known.");
			if (string.IsNullOrEmpty(r["data"])) return Err(1, "No Dropbox link was sent.");
			int id = State.NewId();
			(document ? u.Documents : u.CVs).Add(new Upload { ID = id, name = r["name"], type = document ? r.Int("type") : 0, filename = id + "-" + r["name"], Link = r["data"],
				Content = Uri.TryCreate(r["data"], UriKind.Absolute, out var l) && l.IsFile && File.Exists(l.LocalPath) ? File.ReadAllBytes(l.LocalPath) : null }); // the linked file, fetched
			return Ok(id);
		}

		// bookings/json.aspx: {command, candidate_guid, ..., Events}. "all" reads the diary; "add..." adds the Events sent,
		// "delete..."/"remove..." removes them, any other command replaces the candidate's own entries with those sent
		// (the agency's bookings stay). The reply is always the whole diary.
		Reply Bookings(Req r)
		{
			var j = Parse(r.Body ?? r["json"]) as JsonObject;
			var u = State.FindUser(j?["candidate_guid"]?.ToString());
			if (u == null) return Text("");
			string cmd = (j["command"]?.ToString() ?? "all").ToLowerInvariant();
			if (cmd == "opps") return Json(u.Opportunities);
			var sent = (j["Events"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(e => (JsonObject)e.DeepClone()).ToList();
			if (cmd.Contains("delete") || cmd.Contains("remove"))
				u.Events.RemoveAll(e => sent.Any(s => Same(s, e)));
			else if (cmd.Contains("add") || cmd.Contains("insert"))
				u.Events.AddRange(sent);
			else if (cmd != "all")
				u.Events = u.Events.Where(e => !string.IsNullOrEmpty(e["Subject"]?.ToString()) && !sent.Any(s => Same(s, e))).Concat(sent).ToList();
			return Json(new { command = "all", candidate_guid = u.GUID, username = "", password = "", agency_guid = State.Agency.Guid, Events = u.Events.OrderBy(Start) });
		}

		static DateTime Start(JsonObject e) => DateTime.TryParse(e["StartDateTime"]?.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : default;
		static bool Same(JsonObject a, JsonObject b) => Start(a) == Start(b) && a["DayState"]?.ToString() == b["DayState"]?.ToString()
			&& (a["Subject"]?.ToString() ?? "") == (b["Subject"]?.ToString() ?? "");

		// /admin?Action=...: add|change|delete + job|cat (Type=job|news|contact)|story|contact|industry|attribute|item, fields by name
		// (ID to change or delete; Cats and Items as comma lists); message, booking, status, approve (GUID or Email); state.
		Reply Admin(Req r)
		{
			var S = State;
			string a = (r["Action"] ?? "state").ToLowerInvariant(), who = r["GUID"] ?? r["Email"];
			switch (a)
			{
				case "state": return Json(S.Dump());
				case "message": return Json(S.SendMessage(who, r["Text"], r.Int("Thread") == 0 ? null : r.Int("Thread")));
				case "booking":
					var start = DateTime.TryParse(r["Start"], out var st) ? st : DateTime.Today.AddDays(r.Int("Day")).AddHours(9);
					return Json(S.AddBooking(who, start, DateTime.TryParse(r["End"], out var en) ? en : start.AddHours(8), r["Subject"], r["DayState"] ?? "Booked", r["Location"], r["Description"]));
				case "status": return Json(S.SetStatus(who, r.Int("JobID"), r.Int("Status")));
				case "approve":
					var u = S.FindUser(who) ?? throw new ArgumentException("No such user " + who);
					u.Approved = r["Value"] != "0";
					return Json(u);
			}
			string verb = new[] { "add", "change", "delete" }.FirstOrDefault(a.StartsWith);
			Type type = verb == null ? null : a.Substring(verb.Length) switch
			{
				"job" => typeof(Job), "story" or "news" => typeof(Story), "contact" => typeof(Contact), "industry" => typeof(Industry),
				"attribute" => typeof(Attribute), "item" => typeof(AttributeItem), "jobcat" => typeof(JobCat), "newscat" => typeof(NewsCat), "contactcat" => typeof(ContactCat),
				"cat" or "category" => (r["Type"] ?? "job").ToLowerInvariant() switch { "news" => typeof(NewsCat), "contact" => typeof(ContactCat), _ => typeof(JobCat) },
				_ => null
			};
			if (type == null) return Text("Unknown action " + r["Action"], 400);
			string kind = State.Kind(type);
			if (verb == "delete") return Json(new { deleted = S.Delete(kind, r.Int("ID")) });
			var item = verb == "add" ? (Item)Activator.CreateInstance(type) : S.Find(kind, r.Int("ID")) ?? throw new ArgumentException("No " + a.Substring(verb.Length) + " " + r["ID"]);
			foreach (var f in type.GetFields())
			{
				string v = r[f.Name];
				if (v == null || f.Name == "ID" || f.Name == "Changed") continue;
				f.SetValue(item, f.FieldType == typeof(List<int>) ? v.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()
					: f.FieldType == typeof(bool) ? v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase)
					: Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
			}
			return Json(S.Put(item));
		}
	}
}

// Stands in for the agency's web service: its data (the seed, then every change) in memory,
// the update feed the app reads (helper.updatedata) and the first-run database (helper.download).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Microsoft.Data.Sqlite;

namespace AgencyServer
{
	// A row the app keeps in pol.db3 and gets through the update feed; Kind is its record type there.
	public abstract class Item
	{
		public int ID;
		public string Title;
		public DateTime Date;
		[JsonIgnore] public DateTime Changed;
		internal abstract string Kind { get; }
		internal abstract object[] Record();
		internal abstract void Save(Db db);
	}

	public class Industry : Item
	{
		internal override string Kind => "I";
		internal override object[] Record() => new object[] { ID, Title };
		internal override void Save(Db db) => db.Insert("Industry", "IndustryID", ID, "Title", Title);
	}

	public class JobCat : Item
	{
		public int IndustryID;
		internal override string Kind => "JC";
		internal override object[] Record() => new object[] { ID, "", Title, "", Date, IndustryID };
		internal override void Save(Db db)
		{
			int n = db.State.All<CatJob>().Count(l => l.CatID == ID);
			db.Insert("JobCat", "CatID", ID, "AgencyID", db.Agency, "Title", Title, "Date", Date, "Jobs", n, "NewOnes", n, "IndustryID", IndustryID);
		}
	}

	public class Attribute : Item
	{
		internal override string Kind => "A";
		internal override object[] Record() => new object[] { ID, "", Title };
		internal override void Save(Db db) => db.Insert("Attribute", "AttributeID", ID, "AgencyID", db.Agency, "Title", Title);
	}

	public class AttributeItem : Item
	{
		public int AttributeID;
		internal override string Kind => "AI";
		internal override object[] Record() => new object[] { ID, AttributeID, Title };
		internal override void Save(Db db) => db.Insert("AttributeItem", "AttributeItemID", ID, "AttributeID", AttributeID, "Title", Title);
	}

	public class NewsCat : Item
	{
		internal override string Kind => "NC";
		internal override object[] Record() => new object[] { ID, "", Title, Date };
		internal override void Save(Db db) => db.Insert("NewCat", "CatID", ID, "AgencyID", db.Agency, "Title", Title, "Date", Date);
	}

	public class Story : Item
	{
		public int CatID;
		public string Body;
		public bool Interested;
		internal override string Kind => "NS";
		internal override object[] Record() => new object[] { ID, CatID, Title, Body, Date, "", Interested };
		internal override void Save(Db db) => db.Insert("NewStory", "StoryID", ID, "CatID", CatID, "Title", Title, "Body", Body, "Date", Date, "Interested", Interested);
	}

	public class ContactCat : Item
	{
		internal override string Kind => "CC";
		internal override object[] Record() => new object[] { ID, "", Title, Date };
		internal override void Save(Db db) => db.Insert("ContactCat", "CatID", ID, "AgencyID", db.Agency, "Title", Title, "Date", Date);
	}

	public class Contact : Item
	{
		public int CatID;
		public string Body;
		public bool CallMe;
		internal override string Kind => "C";
		internal override object[] Record() => new object[] { ID, CatID, Title, Body, "", Date, CallMe };
		internal override void Save(Db db) => db.Insert("Contact", "ContactID", ID, "CatID", CatID, "Title", Title, "Body", Body, "Date", Date, "CallMe", CallMe);
	}

	// JobType is a bit (1 permanent, 2 contract, 4 temporary) matched against Agency.JobtypeSetting;
	// SalaryType 1 hour, 2 day, 3 week, 4 month, 5 year. Cats and Items link it to job categories and attribute items.
	public class Job : Item
	{
		public string Headline, Body, Location, Reference, CurrCode = "GBP", Country = "GB";
		public decimal MinSalary, MaxSalary, LocalMin, LocalMax, Longitude, Latitude;
		public int SalaryType = 5, JobType = 1;
		public DateTime Expires;
		public List<int> Cats = new List<int>(), Items = new List<int>();
		internal override string Kind => "J";
		internal override object[] Record() => new object[] { ID, Date, Title, Body, MinSalary, MaxSalary, SalaryType, JobType, Reference,
			CurrCode, Country, "", Location, Headline, "", "", Longitude, Latitude, LocalMin, LocalMax, Expires };
		internal override void Save(Db db) => db.Insert("Job", "JobID", ID, "Title", Title, "Headline", Headline, "Body", Body, "Date", Date,
			"JobType", JobType, "Location", Location, "MinSalary", MinSalary, "MaxSalary", MaxSalary, "SalaryType", SalaryType,
			"Country", Country, "CurrCode", CurrCode, "Reference", Reference, "Longitude", Longitude, "Latitude", Latitude,
			"LocalMin", LocalMin, "LocalMax", LocalMax, "Expires", Expires);
	}

	public class CatJob : Item
	{
		public int CatID, JobID;
		internal override string Kind => "CJ";
		internal override object[] Record() => new object[] { ID, CatID, JobID };
		internal override void Save(Db db) => db.Insert("CatJobs", "ID", ID, "CatID", CatID, "JobID", JobID);
	}

	public class AttribJob : Item
	{
		public int ItemID, JobID;
		internal override string Kind => "AJ";
		internal override object[] Record() => new object[] { ID, ItemID, JobID };
		internal override void Save(Db db) => db.Insert("AttribJob", "ID", ID, "AttributeItemID", ItemID, "JobID", JobID);
	}

	public class AgencyInfo
	{
		public string Name, Twitter, CategoryName, Guid, TintColor = "#1E88E5", MenuColor = "#FFFFFF";
		public int JobtypeSetting = 7, DocGroup, Version = 1;
		public bool ApproveNewUsers = true;
	}

	public class Office { public int ID; public string Address1, Address2, Telephone; public decimal Longitude, Latitude; }
	public class DocType { public int Number; public string Title; }
	public class DocGroup { public int ID; public string Name; public List<int> Types = new List<int>(); }
	// A booking in the seed: Day is days from today, Start and End are HH:mm.
	public class Booking { public int Day; public string Start = "09:00", End = "17:00", Subject, DayState = "Booked", Location, Description; }
	// A CV (type 0) or a document; size is the signing state: 2 = waiting for the candidate's signature, 1 = signed.
	public class Upload
	{
		public int ID, type, size;
		public string name, filename, Link, Text;
		[JsonIgnore] public byte[] Content, Signature;
		public byte[] Bytes() => Content ?? Encoding.UTF8.GetBytes(Text ?? Link ?? "");
	}
	public class Application { public int APPLICATIONID, JOBID, CVID; public string Ref, Filters; public DateTime Date; public List<int> Statuses = new List<int>(); }
	public class Message { public int ID; public int? ThreadID; public string Text; public bool FromCandidate; public DateTime Date; }
	public class Opportunity { public int ID; public string SubJect, Location; }
	// What the candidate sent that the agency only keeps: expense, expenseimage, available, RefCol, RegVac, refer (all three listed by listreferrals), callback, CallJob, interested.
	public class Note
	{
		public int ID;
		public string Kind, FileName;
		public DateTime Date;
		public Dictionary<string, string> Fields = new Dictionary<string, string>();
		[JsonIgnore] public byte[] Content;
	}

	public class User
	{
		public string GUID, Email, Password, First_Name, Last_Name, Nickname, Phone, Citizenship, PushToken, ExtraData, LinkedIn;
		public string HouseNo, Street, City, PostCode, StateProvince;
		public bool Approved;
		public int DocGroup;
		public List<string> Devices = new List<string>();
		public List<Upload> CVs = new List<Upload>(), Documents = new List<Upload>();
		public List<Application> Applications = new List<Application>();
		public List<Message> Messages = new List<Message>();
		public List<JsonObject> Events = new List<JsonObject>();
		public List<Opportunity> Opportunities = new List<Opportunity>();
		public List<Note> Notes = new List<Note>();
		public List<Booking> Bookings;
	}

	// What each new user gets from the agency.
	public class NewUser
	{
		public List<string> Messages = new List<string>();
		public List<Booking> Bookings = new List<Booking>();
		public List<Upload> Documents = new List<Upload>();
		public List<Opportunity> Opportunities = new List<Opportunity>();
	}

	public class Seed
	{
		public AgencyInfo Agency = new AgencyInfo();
		public List<Office> Offices = new List<Office>();
		public List<Industry> Industries = new List<Industry>();
		public List<JobCat> JobCats = new List<JobCat>();
		public List<Attribute> Attributes = new List<Attribute>();
		public List<AttributeItem> AttributeItems = new List<AttributeItem>();
		public List<Job> Jobs = new List<Job>();
		public List<NewsCat> NewsCats = new List<NewsCat>();
		public List<Story> Stories = new List<Story>();
		public List<ContactCat> ContactCats = new List<ContactCat>();
		public List<Contact> Contacts = new List<Contact>();
		public List<DocType> DocTypes = new List<DocType>();
		public List<DocGroup> DocGroups = new List<DocGroup>();
		public List<User> Candidates = new List<User>();
		public NewUser NewUser = new NewUser();
	}

	public class State
	{
		public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true,
			ReadCommentHandling = JsonCommentHandling.Skip, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static readonly string[] Order = { "I", "JC", "A", "AI", "NC", "NS", "CC", "C", "J", "CJ", "AJ" };

		public AgencyInfo Agency;
		public List<Office> Offices;
		public List<DocType> DocTypes;
		public List<DocGroup> DocGroups;
		public NewUser NewUser;
		public List<User> Users = new List<User>();
		public HashSet<string> PushTokens = new HashSet<string>();
		public int Version;

		readonly Dictionary<string, SortedDictionary<int, Item>> rows = Order.ToDictionary(k => k, k => new SortedDictionary<int, Item>());
		readonly Dictionary<string, int> lastId = Order.ToDictionary(k => k, k => 0);
		readonly List<(string Kind, int ID, DateTime When)> deleted = new List<(string, int, DateTime)>();
		readonly string schema;
		DateTime last;
		int nextId;

		public State(string seedPath, string schemaPath)
		{
			schema = File.ReadAllText(schemaPath);
			var s = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), Json);
			Agency = s.Agency; Offices = s.Offices; DocTypes = s.DocTypes; DocGroups = s.DocGroups; NewUser = s.NewUser;
			Version = Agency.Version;
			foreach (Item i in s.Industries.Concat<Item>(s.JobCats).Concat(s.Attributes).Concat(s.AttributeItems).Concat(s.NewsCats)
				.Concat(s.Stories).Concat(s.ContactCats).Concat(s.Contacts).Concat(s.Jobs))
				Put(i);
			foreach (var c in s.Candidates)
				AddUser(c);
		}

		// A unique, rising time for every change, so "changed after the Date the app sends" is exact.
		DateTime Tick()
		{
			var now = DateTime.UtcNow;
			now = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
			return last = now > last ? now : last.AddMilliseconds(1);
		}

		public int NewId() { lock (this) return ++nextId; }
		public T Get<T>(int id) where T : Item { lock (this) return rows[Kind(typeof(T))].TryGetValue(id, out var i) ? (T)i : null; }
		public Item Find(string kind, int id) { lock (this) return rows[kind].TryGetValue(id, out var i) ? i : null; }
		public List<T> All<T>() where T : Item { lock (this) return rows[Kind(typeof(T))].Values.Cast<T>().ToList(); }
		public T Put<T>(T item) where T : Item { Put((Item)item); return item; }
		public T Change<T>(int id, Action<T> edit) where T : Item
		{
			lock (this)
			{
				var i = Get<T>(id);
				if (i != null) { edit(i); Put(i); }
				return i;
			}
		}
		public bool Delete<T>(int id) where T : Item => Delete(Kind(typeof(T)), id);
		internal static string Kind(Type t) => ((Item)Activator.CreateInstance(t)).Kind;

		// Adds (ID 0 gets the next id) or replaces an item and marks it changed; a job's Cats and Items become its links.
		public Item Put(Item item)
		{
			lock (this)
			{
				if (item.ID == 0) item.ID = lastId[item.Kind] + 1;
				lastId[item.Kind] = Math.Max(lastId[item.Kind], item.ID);
				if (item.Date == default) item.Date = DateTime.Now;
				if (item is Job j)
				{
					if (j.Expires == default) j.Expires = DateTime.Today.AddDays(90);
					if (string.IsNullOrEmpty(j.Reference)) j.Reference = "REF" + j.ID;
					if (j.Cats.Count == 0 && rows["JC"].Count > 0) j.Cats.Add(rows["JC"].Keys.First());
					foreach (var a in rows["A"].Keys)
					{
						var items = All<AttributeItem>().Where(x => x.AttributeID == a).Select(x => x.ID).ToList();
						if (items.Count > 0 && !j.Items.Intersect(items).Any()) j.Items.Add(items[0]);
					}
					foreach (var l in All<CatJob>().Where(l => l.JobID == j.ID && !j.Cats.Contains(l.CatID))) Delete("CJ", l.ID);
					foreach (var c in j.Cats.Except(All<CatJob>().Where(l => l.JobID == j.ID).Select(l => l.CatID)).ToList())
						Put(new CatJob { CatID = c, JobID = j.ID });
					foreach (var l in All<AttribJob>().Where(l => l.JobID == j.ID && !j.Items.Contains(l.ItemID))) Delete("AJ", l.ID);
					foreach (var c in j.Items.Except(All<AttribJob>().Where(l => l.JobID == j.ID).Select(l => l.ItemID)).ToList())
						Put(new AttribJob { ItemID = c, JobID = j.ID });
				}
				rows[item.Kind][item.ID] = item;
				item.Changed = Tick();
				Version++;
				return item;
			}
		}

		// Removes an item and what hangs on it; the app hears of each removal as a d-record. The feed has no record for a removed industry.
		public bool Delete(string kind, int id)
		{
			lock (this)
			{
				if (kind == "I") throw new InvalidOperationException("The update feed cannot remove an industry.");
				if (!rows[kind].Remove(id, out var item)) return false;
				deleted.Add((kind, id, Tick()));
				Version++;
				var jobs = All<Job>();
				if (kind == "J")
					foreach (var l in All<CatJob>().Where(l => l.JobID == id).Cast<Item>().Concat(All<AttribJob>().Where(l => l.JobID == id))) Delete(l.Kind, l.ID);
				if (kind == "JC")
				{
					foreach (var l in All<CatJob>().Where(l => l.CatID == id)) Delete("CJ", l.ID);
					jobs.ForEach(j => j.Cats.Remove(id));
				}
				if (kind == "A")
					foreach (var i in All<AttributeItem>().Where(i => i.AttributeID == id)) Delete("AI", i.ID);
				if (kind == "AI")
				{
					foreach (var l in All<AttribJob>().Where(l => l.ItemID == id)) Delete("AJ", l.ID);
					jobs.ForEach(j => j.Items.Remove(id));
				}
				if (kind == "NC")
					foreach (var s in All<Story>().Where(s => s.CatID == id)) Delete("NS", s.ID);
				if (kind == "CC")
					foreach (var c in All<Contact>().Where(c => c.CatID == id)) Delete("C", c.ID);
				return true;
			}
		}

		// The update feed: what changed after `since`, '^' between records, '~' between fields, the U record last.
		public string Feed(DateTime since)
		{
			lock (this)
			{
				var lines = Order.SelectMany(k => rows[k].Values).Where(i => i.Changed > since).Select(i => Line(i.Kind, i.Record()))
					.Concat(deleted.Where(d => d.When > since).Select(d => "d" + d.Kind + "~" + d.ID)).ToList();
				lines.Add(Line("U", Tick().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture), "", Version));
				return string.Join("^", lines);
			}
		}

		static string Line(string kind, params object[] fields) => kind + "~" + string.Join("~", fields.Select(f => f switch
		{
			null => "",
			DateTime d => d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
			bool b => b ? "1" : "0",
			string s => s.Replace("~", "&#126;").Replace("^", "&#94;"),
			IFormattable n => n.ToString(null, CultureInfo.InvariantCulture),
			_ => f.ToString()
		}));

		// The first-run download: a zip holding pol.db3, built from the schema and the data as it is now.
		public byte[] Zip(int agency)
		{
			lock (this)
			{
				string tmp = Path.GetTempFileName();
				try
				{
					using (var c = new SqliteConnection("Data Source=" + tmp + ";Pooling=False"))
					{
						c.Open();
						var db = new Db { State = this, Agency = agency, Connection = c, Transaction = c.BeginTransaction() };
						db.Run(schema);
						db.Insert("Agency", "AgencyID", agency, "Name", Agency.Name, "TotalAt", rows["A"].Count, "JobtypeSetting", Agency.JobtypeSetting,
							"TintColor", Colour(Agency.TintColor), "Twitter", Agency.Twitter, "MenuColor", Colour(Agency.MenuColor), "CategoryName", Agency.CategoryName);
						db.Insert("Updates", "ID", 1, "Updated", Tick().ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), "Version", Version);
						foreach (var o in Offices)
							db.Insert("Office", "OfficeID", o.ID, "AgencyID", agency, "Address1", o.Address1, "Address2", o.Address2,
								"Longitude", o.Longitude, "Latitude", o.Latitude, "Telephone", o.Telephone);
						foreach (var k in Order)
							foreach (var i in rows[k].Values)
								i.Save(db);
						db.Transaction.Commit();
					}
					var zip = new MemoryStream();
					using (var a = new ZipArchive(zip, ZipArchiveMode.Create, true))
					using (var e = a.CreateEntry("pol.db3").Open())
					using (var f = File.OpenRead(tmp))
						f.CopyTo(e);
					return zip.ToArray();
				}
				finally
				{
					File.Delete(tmp);
				}
			}
		}

		static int Colour(string hex) => unchecked((int)(0xFF000000 | Convert.ToUInt32(hex.TrimStart('#'), 16)));

		public User FindUser(string guidOrEmail)
		{
			lock (this)
				return string.IsNullOrEmpty(guidOrEmail) ? null : Users.FirstOrDefault(u => string.Equals(u.GUID, guidOrEmail, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(u.Email, guidOrEmail, StringComparison.OrdinalIgnoreCase));
		}

		// A new candidate, with what the agency gives each new user (bookings: the seed candidate's own, if it has them).
		public User AddUser(User u)
		{
			lock (this)
			{
				if (string.IsNullOrEmpty(u.GUID)) u.GUID = Guid.NewGuid().ToString();
				u.Approved = u.Approved || Agency.ApproveNewUsers;
				if (u.DocGroup == 0) u.DocGroup = Agency.DocGroup;
				Users.Add(u);
				foreach (var b in u.Bookings ?? NewUser.Bookings)
					AddBooking(u.GUID, Time(b.Day, b.Start), Time(b.Day, b.End), b.Subject, b.DayState, b.Location, b.Description);
				u.Bookings = null;
				foreach (var m in NewUser.Messages) SendMessage(u.GUID, m);
				foreach (var d in NewUser.Documents)
				{
					int id = NewId();
					u.Documents.Add(new Upload { ID = id, type = d.type, size = d.size, name = d.name, Text = d.Text, Link = d.Link, filename = id + "-" + d.filename });
				}
				foreach (var o in NewUser.Opportunities) u.Opportunities.Add(new Opportunity { ID = NewId(), SubJect = o.SubJect, Location = o.Location });
				return u;
			}
		}

		static DateTime Time(int day, string hhmm) => DateTime.Today.AddDays(day).Add(TimeSpan.Parse(hhmm ?? "09:00", CultureInfo.InvariantCulture));

		// A message from the agency to one candidate (guid or e-mail), or to all when guid is null; threadId makes it a reply in that thread.
		public Message SendMessage(string guid, string text, int? threadId = null)
		{
			lock (this)
			{
				Message m = null;
				foreach (var u in guid == null ? Users.ToList() : new List<User> { FindUser(guid) ?? throw new ArgumentException("No such user " + guid) })
					u.Messages.Add(m = new Message { ID = NewId(), ThreadID = threadId, Text = text, Date = DateTime.Now });
				return m;
			}
		}

		// A booking in the candidate's diary, as the bookings service's Event JSON.
		public JsonObject AddBooking(string guid, DateTime start, DateTime end, string subject, string dayState = "Booked", string location = "", string description = "")
		{
			lock (this)
			{
				var e = new JsonObject { ["Subject"] = subject ?? "", ["DayState"] = dayState ?? "", ["StartDateTime"] = start.ToString("s"),
					["EndDateTime"] = end.ToString("s"), ["Description"] = description ?? "", ["Location"] = location ?? "" };
				var u = FindUser(guid) ?? throw new ArgumentException("No such user " + guid);
				u.Events.Add(e);
				return e;
			}
		}

		// The agency moves an application on (8 = cancelled).
		public Application SetStatus(string guid, int jobId, int status)
		{
			lock (this)
			{
				var a = FindUser(guid)?.Applications.FirstOrDefault(x => x.JOBID == jobId);
				a?.Statuses.Add(status);
				return a;
			}
		}

		public object Dump()
		{
			lock (this)
				return new { Agency, Version, Users, PushTokens, Items = Order.ToDictionary(k => k, k => rows[k].Values.Cast<object>().ToList()) };
		}
	}

	public class Db
	{
		internal State State;
		internal int Agency;
		internal SqliteConnection Connection;
		internal SqliteTransaction Transaction;

		internal void Run(string sql, params object[] values)
		{
			using (var cmd = Connection.CreateCommand())
			{
				cmd.CommandText = sql;
				cmd.Transaction = Transaction;
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i] switch
					{
						null => DBNull.Value,
						DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
						bool b => b ? 1 : 0,
						_ => values[i]
					});
				cmd.ExecuteNonQuery();
			}
		}

		// Insert("Table", "Column", value, "Column", value, ...)
		internal void Insert(string table, params object[] pairs)
		{
			var cols = Enumerable.Range(0, pairs.Length / 2).Select(i => (string)pairs[2 * i]).ToList();
			Run("INSERT INTO " + table + " (" + string.Join(",", cols) + ") VALUES (" + string.Join(",", cols.Select((c, i) => "@p" + i)) + ")",
				Enumerable.Range(0, pairs.Length / 2).Select(i => pairs[2 * i + 1]).ToArray());
		}
	}
}

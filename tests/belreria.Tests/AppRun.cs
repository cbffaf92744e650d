using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Device;
using AgencyServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belreria.Tests
{
	// One run of the app: the agency's server on a free port, a fresh data folder, the phone with the app's
	// address strings pointed at the server, and the app's static fields as a new process has them.
	public sealed class AppRun : IDisposable
	{
		public readonly Server Server;
		public Phone Phone;
		public readonly StringWriter Output = new StringWriter();
		/// <summary>
		/// Captured on the first reset in the process. Every later run starts from that snapshot.
		/// </summary>
		static List<(FieldInfo, object)> fresh;

		public AppRun(bool server = true, bool start = true)
		{
			// Reset before the phone exists, so the app starts with the statics a new process has.
			ResetStatics();
			if (server)
				Server = Server.Start();
			string data = Path.Combine(Path.GetTempPath(), "belreria-test-" + Guid.NewGuid().ToString("N"));
			Phone = new Phone(data, typeof(Vacancies).Assembly, TextWriter.Synchronized(Output));
			// Without a server, every address points at local port 9.
			string url = server ? Server.BaseUrl : "http://127.0.0.1:9";
			Phone.Overrides["serviceUrl"] = url + "/api.aspx?AgencyID=";
			Phone.Overrides["updateUrl"] = url + "/update.aspx?AgencyID=";
			Phone.Overrides["downloadAssetsUrl"] = url + "/";
			Phone.Overrides["dropUrl"] = url + "/drop.aspx";
			Phone.Overrides["dropFileUrl"] = url + "/dropfile.aspx";
			Phone.Overrides["bookingsUrl"] = url + "/bookings/";
			Phone.Overrides["appUrl"] = url + "/app.aspx?refNumber=";
			if (start)
				Phone.Start();
		}

		public string Db
		{
			get { return Path.Combine(Phone.DataFolder, "Documents", "pol.db3"); }
		}

		// starts the app (after setup, e.g. of the server's data or resource overrides) and waits for the home screen (or another first screen) with the server's data
		public static AppRun Home(Action<AppRun> setup = null, string first = "MainActivity")
		{
			// Not started yet, so the setup can change server data or overrides before the app
			// reads them.
			var run = new AppRun(start: false);
			try
			{
				if (setup != null)
					setup(run);
				run.Phone.Start();
				run.Until(first);
				run.Until(() => File.Exists(run.Db) && run.Phone.WaitIdle() && !run.Phone.Screen().Contains("-- dialog"));
				return run;
			}
			catch
			{
				run.Dispose();
				throw;
			}
		}

		// the app's process ends and the phone starts it again on the same data folder
		public void Restart()
		{
			var old = Phone;
			old.Dispose();
			// The new phone starts with no overrides, so the old ones are copied across.
			ResetStatics();
			Phone = new Phone(old.DataFolder, typeof(Vacancies).Assembly, TextWriter.Synchronized(Output));
			foreach (var o in old.Overrides)
				Phone.Overrides[o.Key] = o.Value;
			Phone.Start();
		}

		public string Run(params string[] commands)
		{
			// Returns only the last command's output, or "" when no commands are given.
			string s = "";
			foreach (string c in commands)
				s = Phone.Run(c);
			return s;
		}

		public void Until(string text)
		{
			Assert.True(Phone.Wait(text, 30), "not seen: " + text + "\n" + Phone.Screen() + "\n" + Tail());
		}

		// the end of what the phone printed, for a failed wait
		string Tail()
		{
			string s = Output.ToString();
			// The last 3000 characters, or all of the output when it is shorter.
			return s.Substring(Math.Max(0, s.Length - 3000));
		}

		public void Until(Func<bool> done)
		{
			var end = DateTime.Now.AddSeconds(30);
			// done is checked before the deadline, so a condition already true never fails. It is
			// polled every 100 ms for up to 30 s.
			while (!done())
			{
				Assert.True(DateTime.Now < end, "timed out\n" + Phone.Screen() + "\n" + Tail());
				System.Threading.Thread.Sleep(100);
			}
		}

		// the app's static fields (Vacancies) as the first run found them: collections copied, the rest as they were
		static void ResetStatics()
		{
			// Const and readonly fields are left as they are.
			var fields = typeof(Vacancies).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToList();
			if (fresh == null)
				fresh = fields.Select(f => (f, Copy(f.GetValue(null)))).ToList();
			foreach (var (f, v) in fresh)
				f.SetValue(null, Copy(v));
		}

		static object Copy(object o)
		{
			if (o is Array a)
			{
				var c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++)
					c.SetValue(Copy(c.GetValue(i)), i);
				return c;
			}
			// A generic list becomes a new list holding the same items, so the app adding to it
			// leaves the snapshot unchanged. Dictionaries and all other objects are shared between
			// runs.
			if (o is IList l && o.GetType().IsGenericType)
				return Activator.CreateInstance(o.GetType(), l);
			return o;
		}

		public void Dispose()
		{
			Phone.Dispose();
			if (Server != null)
				Server.Dispose();
			// When files are still in use, the IOException is ignored and the folder stays.
			try { Directory.Delete(Phone.DataFolder, true); } catch (IOException) { }
		}
	}
}

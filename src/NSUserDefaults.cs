/*
 * Wraps Android shared preferences behind one shared instance, fetching the private preferences
 * named MyPreferences on every call. Getters return null, false or 0 for a missing key. Each
 * setter and RemoveObject commits at once, so the value is written when the call returns; setters
 * take the value before the key.
 */
using Android.App;
using Android.Content;

namespace belreria
{
	// the app's settings by key, kept in the shared preferences "MyPreferences"
	public class NSUserDefaults
	{
		static NSUserDefaults standard = new NSUserDefaults();
		public static NSUserDefaults StandardUserDefaults
		{
			get { return standard; }
		}

		ISharedPreferences Prefs
		{
			get { return Application.Context.GetSharedPreferences("MyPreferences", FileCreationMode.Private); }
		}

		public string StringForKey(string key)
		{
			return Prefs.GetString(key, null);
		}

		public bool BoolForKey(string key)
		{
			return Prefs.GetBoolean(key, false);
		}

		public int IntForKey(string key)
		{
			return Prefs.GetInt(key, 0);
		}

		public void SetString(string value, string key)
		{
			Prefs.Edit().PutString(key, value).Commit();
		}

		public void SetBool(bool value, string key)
		{
			Prefs.Edit().PutBoolean(key, value).Commit();
		}

		public void SetInt(int value, string key)
		{
			Prefs.Edit().PutInt(key, value).Commit();
		}

		public void RemoveObject(string key)
		{
			Prefs.Edit().Remove(key).Commit();
		}
	}
}

/*
 * One layout serves both states: Fill reads datamap.User 1 and shows either the sign-in,
 * forgot-password and register controls or the sign-out, update and CV controls. Sign-in and
 * registration both post a JSON body to the register request through Send on a worker thread, and
 * a zero errorCode leads to LoginProcess, which saves the user and fetches device, job status,
 * extra data and CVs in turn. Before a new registration NextForm may open an agency-specific form,
 * and OnActivityResult re-enters Register on return. Messages go through one reused alert.
 */
using System;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Vici.CoolStorage;

namespace belreria
{
	// e-mail sign-in and registration, the candidate's profile, signing out; the signed-in candidate is datamap.User 1
	[Activity(Label = "Profile", WindowSoftInputMode = SoftInput.AdjustResize)]
	public class Profile : ActivityA
	{
		const int MESSAGE_DIALOG = 1;
		string dialogMessage;
		EditText email, password, firstName, lastName, phoneNo, nickname;
		TextView citizenship;
		/// <summary>
		/// Rows and buttons whose visibility Fill switches between the two states.
		/// </summary>
		View forgot, signIn, signOut, register, update, citizenshipRow, extraRow, cvRow;

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			Vacancies.DoMenu(this, item.ItemId, -1);
			Finish();
			return true;
		}

		protected override void OnCreate(Bundle bundle)
		{
			// The title bar is removed before SetContentView on devices older than Honeycomb.
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
				RequestWindowFeature(WindowFeatures.NoTitle);
			SetContentView(Resource.Layout.profilelayout1);
			Caption = GetString(Resource.String.screenTitleYourProfile);
			base.OnCreate(bundle);
			ViewGroup view = (ViewGroup)Window.PeekDecorView();
			if (Vacancies.bImages)
				view.SetBackgroundDrawable(Vacancies.background);
			else
				view.SetBackgroundColor(Vacancies.WindowColor);

			email = FindViewById<EditText>(Resource.Id.email);
			password = FindViewById<EditText>(Resource.Id.password);
			firstName = FindViewById<EditText>(Resource.Id.firstName);
			lastName = FindViewById<EditText>(Resource.Id.lastName);
			phoneNo = FindViewById<EditText>(Resource.Id.phoneNo);
			nickname = FindViewById<EditText>(Resource.Id.nickname);
			citizenship = FindViewById<TextView>(Resource.Id.citizenship);
			forgot = FindViewById(Resource.Id.forgotPasswordText);
			signIn = FindViewById(Resource.Id.signInButton);
			signOut = FindViewById(Resource.Id.signOutButton);
			register = FindViewById(Resource.Id.registerWithAgencyButton);
			update = FindViewById(Resource.Id.updatebutton);
			citizenshipRow = FindViewById(Resource.Id.citizenshipRow);
			extraRow = FindViewById(Resource.Id.extraRow);
			cvRow = FindViewById(Resource.Id.cvRow);
			FindViewById<TextView>(Resource.Id.extra).Text = GetString(Resource.String.ExtraDetails);
			FindViewById<TextView>(Resource.Id.cvLabel).Text = GetString(Resource.String.YourCVs);
			foreach (int id in new int[] { Resource.Id.signInButton, Resource.Id.signOutButton, Resource.Id.registerWithAgencyButton, Resource.Id.updatebutton })
			{
				FindViewById<Button>(id).SetBackgroundColor(Vacancies.ButtonColor);
				FindViewById<Button>(id).SetTextColor(Vacancies.MenuColor);
			}

			signIn.Click += delegate { SignIn(); };
			register.Click += delegate { Register(); };
			// Update runs the same Register path; when signed in, NextForm is skipped and the
			// changes go as a register request.
			update.Click += delegate { Register(); };
			signOut.Click += delegate { SignOut(); };
			forgot.Click += delegate { Forgot(); };
			citizenshipRow.Click += delegate { StartActivity(typeof(citizen)); };
			extraRow.Click += delegate { StartActivity(Vacancies.bExtra2 ? typeof(Extra2) : typeof(ExtraDetails)); };
			cvRow.Click += delegate
			{
				Intent i = new Intent(this, typeof(CVList));
				// The Select extra is the string false, not a boolean.
				i.PutExtra("Select", "false");
				StartActivity(i);
			};
			Fill();
		}

		protected override void OnResume()
		{
			base.OnResume();
			// Refreshed on each resume so a country picked on the citizen screen shows on return.
			ShowCitizenship();
		}

		// the country picked in the citizenship list, else the candidate's
		void ShowCitizenship()
		{
			// A name picked earlier is used only while its code is also set; otherwise the code
			// from CitValue is turned into a name.
			string strName = Vacancies.strCitizen;
			if (string.IsNullOrEmpty(strName) || string.IsNullOrEmpty(Vacancies.strCitvalue))
				strName = CountryName(CitValue());
			citizenship.Text = GetString(Resource.String.Citizenship) + ": " + strName;
		}

		// the form as the candidate is signed in or not
		void Fill()
		{
			datamap.User u = CSObject<datamap.User, int>.ReadSafe(1);
			// The fields fill only when Vacancies.signedin is also true; a stored e-mail is shown
			// either way.
			bool b = Vacancies.signedin && u != null;
			email.Text = u == null ? "" : u.Email ?? "";
			password.Text = b ? u.Password : "";
			firstName.Text = b ? u.FirstName : "";
			lastName.Text = b ? u.LastName : "";
			phoneNo.Text = b ? u.PhoneNo : "";
			// The stored nickname carries a ! and the job title after it (see Register), so only
			// the part before the first ! is shown.
			nickname.Text = b && u.Nickname != null ? u.Nickname.Split('!')[0] : "";
			// E-mail and password can be edited only when signed out.
			email.Enabled = password.Enabled = !b;
			signIn.Visibility = forgot.Visibility = register.Visibility = Show(!b);
			signOut.Visibility = update.Visibility = cvRow.Visibility = Show(b);
			nickname.Visibility = Show(Vacancies.bNick);
			citizenshipRow.Visibility = Show(Vacancies.bCitz);
			extraRow.Visibility = Show(Vacancies.bExtra || Vacancies.bExtra2);
			ShowCitizenship();
		}

		static ViewStates Show(bool b)
		{
			return b ? ViewStates.Visible : ViewStates.Gone;
		}

		// the country code: just picked (citizen), else the candidate's, else the last pick kept
		string CitValue()
		{
			if (!string.IsNullOrEmpty(Vacancies.strCitvalue))
				return Vacancies.strCitvalue;
			if (!string.IsNullOrEmpty(vx.strCit))
				return vx.strCit;
			// Never null: a missing preference gives an empty string, which Register treats as no
			// citizenship.
			return NSUserDefaults.StandardUserDefaults.StringForKey("selCountryValue") ?? "";
		}

		string CountryName(string strCode)
		{
			try
			{
				// Takes the first asset line whose text before the first colon, trimmed, equals
				// the code; for a line "AB: Name" and code AB the result is " Name", leading space
				// kept. An empty code, a missing asset or no match returns the code itself.
				using (StreamReader sr = new StreamReader(Assets.Open("ISO-3166-alpha2.en.json")))
					while (!sr.EndOfStream && strCode != "")
					{
						string strLine = sr.ReadLine();
						int nPos = strLine.IndexOf(":");
						if (nPos > 0 && strLine.Substring(0, nPos).Trim() == strCode)
							return strLine.Substring(nPos + 1);
					}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			return strCode;
		}

		bool Missing(EditText e, int nMsg)
		{
			// Only a visible field can be missing; whitespace alone counts as empty.
			if (e.Visibility != ViewStates.Visible || !string.IsNullOrWhiteSpace(e.Text))
				return false;
			showCustomDialog(GetString(nMsg));
			return true;
		}

		void SignIn()
		{
			if (string.IsNullOrWhiteSpace(email.Text) || string.IsNullOrEmpty(password.Text))
			{
				showCustomDialog(GetString(Resource.String.msgErrorSignInRequireEmailAndPassword));
				return;
			}
			// Sign-in uses the same register request, with only the token, device id, e-mail and
			// password in the body.
			Send(JsonConvert.SerializeObject(new { PushToken = Vacancies.Token ?? "", DeviceMD5 = Vacancies.DeviceId ?? "", EmailAddress = email.Text.Trim(), Password = password.Text }),
				password.Text, Resource.String.msgSigningInDialog, false);
		}

		// registers a new candidate, or saves the signed-in candidate's changes: the full register of authdrop; nDone: the form just filled in
		void Register(int nDone = 0)
		{
			if (Missing(email, Resource.String.msgErrorRequiredEmail) || Missing(password, Resource.String.msgErrorRequiredPassword))
				return;
			if (!helper.IsValidEmail(email.Text.Trim()))
			{
				showCustomDialog(GetString(Resource.String.msgErrorRequiredEmail));
				return;
			}
			// With neither name given one message covers both; with one missing, the per-field
			// checks below say which.
			if (string.IsNullOrWhiteSpace(firstName.Text) && string.IsNullOrWhiteSpace(lastName.Text))
			{
				showCustomDialog(GetString(Resource.String.msgErrorRequiredName));
				return;
			}
			if (Missing(firstName, Resource.String.msgErrorRequiredFirstName) || Missing(lastName, Resource.String.msgErrorRequiredLastName) || Missing(phoneNo, Resource.String.msgErrorRequiredPhone))
				return;
			string strCit = CitValue();
			// Required only when bCitz, which also shows the citizenship row.
			if (Vacancies.bCitz && strCit == "")
			{
				showCustomDialog(GetString(Resource.String.msgErrorRequiredCitizenship));
				return;
			}
			int nCode = 0;
			// Only a new registration goes through NextForm; request 44 always comes back through
			// OnActivityResult and re-enters here with nDone 44.
			Intent form = Vacancies.signedin ? null : NextForm(nDone, out nCode);
			if (form != null)
			{
				if (nCode == 44)
					Toast.MakeText(this, "Please update your extra details", ToastLength.Long).Show();
				StartActivityForResult(form, nCode);
				return;
			}
			bool bExtra = Vacancies.bExtra || Vacancies.bExtra2;
			// Extra keys are read only when the agency uses extra details; otherwise each is sent
			// as an empty string.
			Func<string, string> key = k => bExtra ? NSUserDefaults.StandardUserDefaults.StringForKey(k) ?? "" : "";
			// extraPostCode carries the postcode, or the branch number without extra details;
			// agency 3061 sends the screen value, and 3091, 3084 and 3094 always send the branch,
			// overriding what was set before.
			string strPC = bExtra ? key("PostCode") : Vacancies.nBranch.ToString();
			if (Vacancies.nAgency == 3061)
				strPC = Vacancies.screen.ToString();
			if (Vacancies.nAgency == 3091 || Vacancies.nAgency == 3084 || Vacancies.nAgency == 3094)
				strPC = Vacancies.nBranch.ToString();
			// Fixed values fill server fields this form doesn't ask for; Nickname joins the
			// nickname and CJobTitle with a !, so Sam and Nurse give Sam!Nurse.
			string strBody = JsonConvert.SerializeObject(new
			{
				PushToken = Vacancies.Token ?? "", extraStateProvince = "!", extraDateOfBirth = "/Date(1325376000000)/", extraSex = "M",
				extraPostCode = strPC, extraCity = key("Town"), extraStreetAddress = key("Address2"), extraHouseNo = key("Address1"),
				EmailAddress = email.Text.Trim(), First_Name = firstName.Text.Trim(), Availability = 1, HasWorkPermit = true, RequireSponsorship = false,
				DeviceMD5 = Vacancies.DeviceId ?? "", Nickname = nickname.Text.Trim() + "!" + key("CJobTitle"), Phone = phoneNo.Text.Trim(),
				Last_Name = lastName.Text.Trim(), Citizenship = strCit, Password = password.Text
			});
			// bNew is true only when not signed in, which gates the extra-data upload in Send.
			Send(strBody, password.Text, Resource.String.msgRegisteringDialog, !Vacancies.signedin);
		}

		// the agency's forms before a new registration, as authdrop asks for them (33 branch, 44 the extra details)
		Intent NextForm(int nDone, out int nCode)
		{
			// nCode starts at 44, so every form but branch reports back as request 44.
			nCode = 44;
			int a = Vacancies.nAgency;
			// These three agencies need a branch first; request 33 continues in OnActivityResult
			// only with an Ok result.
			if ((a == 3091 || a == 3084 || a == 3094) && Vacancies.nBranch == 0)
			{
				nCode = 33;
				return new Intent(this, typeof(branch));
			}
			if (a == 3108 && ExtraMissing())
				return new Intent(this, typeof(ExtraGeneral));
			// ExtraDetailsITS sets strExtra when it finishes, before this screen has its result; nothing ticked leaves it empty
			if (a == 3084 && string.IsNullOrEmpty(Vacancies.strExtra) && nDone != 44)
				return new Intent(this, typeof(ExtraDetailsITS));
			if (a == 3196 && ExtraMissing())
				return new Intent(this, typeof(ExtraGeneral247));
			// null means no form is due and Register goes on to send.
			return null;
		}

		// the ExtraGeneral form is not saved, or has an empty field
		static bool ExtraMissing()
		{
			string strExtra = NSUserDefaults.StandardUserDefaults.StringForKey("ExtraGeneral");
			if (string.IsNullOrEmpty(strExtra))
				return true;
			try
			{
				// Any property with a blank value counts as missing; a stored value that isn't
				// valid JSON is logged and treated as complete.
				foreach (var p in Newtonsoft.Json.Linq.JObject.Parse(strExtra).Properties())
					if (string.IsNullOrWhiteSpace(p.Value.ToString()))
						return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			return false;
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// go on once a branch is picked, or back from an extra-details form
			if ((requestCode == 33 && resultCode == Result.Ok) || requestCode == 44)
				Register(requestCode);
		}

		static string Api(string strRequest)
		{
			// Appends the agency number and &Request= plus the request text to strAPI; callers
			// treat an empty result as no reply.
			return Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=" + strRequest, null, false);
		}

		// register&Register=<JSON>: errorCode 0 signs the candidate in, else its errorMessage is shown
		void Send(string strBody, string strPassword, int nMsg, bool bNew)
		{
			// Kept on Vacancies so the UI-thread callback can dismiss it.
			Vacancies.progress = ProgressDialog.Show(this, "", GetString(nMsg), true);
			ThreadPool.QueueUserWorkItem(o =>
			{
				// strError becomes null only after a successful login, so an exception or empty
				// reply ends with this message.
				string strError = "The agency could not be reached. Please try again.";
				try
				{
					// The JSON body is escaped into the query string.
					string strHTML = Api("register&Register=" + Uri.EscapeDataString(strBody));
					if (!string.IsNullOrEmpty(strHTML))
					{
						// ExtraDetails in the reply is renamed ExtraDetail before parsing, so the
						// array lands in the field LoginProcess reads.
						var retap = JsonConvert.DeserializeObject<datamap.dataresult>(strHTML.Replace("ExtraDetails", "ExtraDetail"));
						if (retap.errorCode == 0 && retap.data != null)
						{
							// After a new registration at agency 3108 or 3196, the saved
							// ExtraGeneral form is uploaded under the new GUID, with each "*"
							// value sent as an empty string.
							if (bNew && (Vacancies.nAgency == 3108 || Vacancies.nAgency == 3196))
								Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=extradata&GUID=" + retap.data.GUID, "ExtraData",
									NSUserDefaults.StandardUserDefaults.StringForKey("ExtraGeneral").Replace("\"*\"", "\"\""), true);
							LoginProcess(retap, strPassword);
							strError = null;
						}
						else
							strError = (string)Newtonsoft.Json.Linq.JObject.Parse(strHTML)["errorMessage"] ?? "Sorry, that did not work (" + retap.errorCode.ToString() + ").";
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message);
				}
				RunOnUiThread(() =>
				{
					if (Vacancies.progress != null)
						Vacancies.progress.Dismiss();
					// An error shows its message; on success the screen closes when bFromAvail or
					// bFromcallme is set, clearing both, and otherwise Fill redraws it signed in.
					if (strError != null)
						showCustomDialog(strError);
					else if (Vacancies.bFromAvail || Vacancies.bFromcallme)
					{
						Vacancies.bFromAvail = false;
						Vacancies.bFromcallme = false;
						Finish();
					}
					else
						Fill();
				});
			});
		}

		// authdrop's DoLoginProcess: the user row, device, jobstatus, extradata, listcvs
		void LoginProcess(datamap.dataresult people, string strPassword)
		{
			var p = people.data;
			// Updates user row 1 when present, else creates a new row.
			datamap.User u = CSObject<datamap.User, int>.ReadSafe(1) ?? CSObject<datamap.User>.New();
			u.FirstName = p.First_Name;
			u.LastName = p.Last_Name;
			u.Email = p.EmailAddress;
			u.GUID = p.GUID;
			u.Nickname = p.Nickname;
			// A reply without a phone keeps the number already stored.
			if (!string.IsNullOrEmpty(p.Phone))
				u.PhoneNo = p.Phone;
			u.Password = p.Password;
			u.Citizenship = p.Citizenship;
			vx.strCit = p.Citizenship;
			// The pending pick is cleared so CitValue now returns the candidate's own citizenship
			// from vx.strCit.
			Vacancies.strCitizen = Vacancies.strCitvalue = "";
			if (p.ExtraDetail != null && p.ExtraDetail.Length > 0)
			{
				var x = p.ExtraDetail[0];
				u.Line1 = x.extraHouseNo;
				u.Line2 = x.extraStreetAddress;
				u.City = x.extraCity;
				u.PostCode = x.extraPostCode;
				u.Eligible = x.extraStateProvince;
				// For agencies 3084, 3091, 3061 and 3094 the postcode slot holds the branch
				// number, as Register sends it; a non-numeric value leaves nBranch unchanged.
				int n, a = Vacancies.nAgency;
				// the branch
				if ((a == 3084 || a == 3091 || a == 3061 || a == 3094) && int.TryParse(u.PostCode, out n))
					Vacancies.nBranch = n;
			}
			u.SignedIn = true;
			// Saved before the network calls below, so a failure in them still leaves the
			// candidate signed in.
			u.Save();
			Vacancies.signedin = true;
			Vacancies.strGUID = p.GUID;
			Vacancies.strPhoneNo = u.PhoneNo;
			Vacancies.strPassword = strPassword;

			// A phone number in the device reply replaces the stored one.
			string strWeb = Api("device&GUID=" + p.GUID + "&Device=" + Uri.EscapeDataString("{\"DeviceMD5\":\"" + Vacancies.DeviceId + "\"}"));
			var dev = string.IsNullOrEmpty(strWeb) ? null : JsonConvert.DeserializeObject<datamap.deviceresult>(strWeb);
			if (dev != null && dev.errorCode == 0 && dev.data != null && !string.IsNullOrEmpty(dev.data.Phone))
			{
				Vacancies.strPhoneNo = u.PhoneNo = dev.data.Phone;
				u.Save();
			}

			strWeb = Api("jobstatus&GUID=" + p.GUID);
			var json = string.IsNullOrEmpty(strWeb) ? null : JsonConvert.DeserializeObject<datamap.statusresult>(strWeb);
			if (json != null && json.errorCode == 0)
			{
				// Each reported job id is replaced by the matching jobid from the local job table,
				// and entries left at 0 are removed before the status is saved to App.json.
				if (json.data != null)
				{
					// only the jobs this phone has
					foreach (datamap.retap rt in json.data)
						rt.JOBID = CSDatabase.GetScalar<int>(string.Format("select jobid from job where JobID={0}", rt.JOBID));
					json.data.RemoveAll(rt => rt.JOBID == 0);
				}
				File.WriteAllText(Path.Combine(Vacancies.strPath, "App.json"), JsonConvert.SerializeObject(json));
				Vacancies.status = json;
			}

			if (Vacancies.nAgency == 3108 || Vacancies.nAgency == 3196)
			{
				// The extradata request goes with an empty body here; any data string in the reply
				// is stored as ExtraGeneral.
				strWeb = Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=extradata&GUID=" + p.GUID, "ExtraData", "", true);
				var ex = string.IsNullOrEmpty(strWeb) ? null : JsonConvert.DeserializeObject<datamap.extraresult>(strWeb);
				if (ex != null && !string.IsNullOrEmpty(ex.data))
					NSUserDefaults.StandardUserDefaults.SetString(ex.data, "ExtraGeneral");
			}

			strWeb = Api("listcvs&GUID=" + p.GUID);
			var cv = string.IsNullOrEmpty(strWeb) ? null : JsonConvert.DeserializeObject<datamap.cvresult>(strWeb);
			if (cv != null && cv.errorCode == 0)
			{
				// The raw reply is written, not a reserialised copy.
				File.WriteAllText(Path.Combine(Vacancies.strPath, "CV.json"), strWeb);
				Vacancies.myCV = cv;
			}
			Vacancies.bLinkedReg = false;
		}

		// forgets the candidate on this phone; the e-mail address stays for the next sign-in
		void SignOut()
		{
			datamap.User u = CSObject<datamap.User, int>.ReadSafe(1);
			if (u != null)
			{
				u.SignedIn = false;
				// The row is blanked, not deleted, so Email survives for the next sign-in.
				u.GUID = u.Password = u.FirstName = u.LastName = u.PhoneNo = u.Nickname = u.Citizenship = "";
				u.Line1 = u.Line2 = u.City = u.PostCode = u.Eligible = "";
				u.Save();
			}
			Vacancies.signedin = false;
			Vacancies.ballowed = false;
			Vacancies.strGUID = Vacancies.strPassword = Vacancies.strPhoneNo = Vacancies.strCitizen = Vacancies.strCitvalue = Vacancies.strExtra = "";
			vx.strCit = "";
			Vacancies.status = null;
			Vacancies.myCV = null;
			// The cached status and CV files go too; File.Delete does nothing when a file is
			// absent.
			File.Delete(Path.Combine(Vacancies.strPath, "App.json"));
			File.Delete(Path.Combine(Vacancies.strPath, "CV.json"));
			// Removes the saved extra details, the country picks and Allowed.
			foreach (string k in new string[] { "ExtraGeneral", "CJobTitle", "Address1", "Address2", "Town", "PostCode", "selCountry", "selCountryValue", "Allowed" })
				NSUserDefaults.StandardUserDefaults.RemoveObject(k);
			Fill();
		}

		// forgotpassword&EmailAddress=: the agency e-mails the password (statusresult1)
		void Forgot()
		{
			string strEmail = email.Text.Trim();
			if (strEmail == "")
			{
				showCustomDialog(GetString(Resource.String.msgErrorRequiredEmail));
				return;
			}
			Vacancies.progress = ProgressDialog.Show(this, "", GetString(Resource.String.msgRetrievingPasswordDialog), true);
			ThreadPool.QueueUserWorkItem(o =>
			{
				string strMsg = "The agency could not be reached. Please try again.";
				try
				{
					// Any failure, including a null reply, keeps the unreachable message;
					// errorCode 0 gives the success text with the e-mail filled in, anything else
					// the server's message.
					var r = JsonConvert.DeserializeObject<datamap.statusresult1>(Api("forgotpassword&EmailAddress=" + Uri.EscapeDataString(strEmail)));
					strMsg = r.errorCode == 0 ? string.Format(GetString(Resource.String.msgForgotPasswordOkFMT), strEmail) : r.errorMessage;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message);
				}
				RunOnUiThread(() =>
				{
					if (Vacancies.progress != null)
						Vacancies.progress.Hide();
					showCustomDialog(strMsg);
				});
			});
		}

		protected override Dialog OnCreateDialog(int id)
		{
			if (id != MESSAGE_DIALOG)
				return base.OnCreateDialog(id);
			AlertDialog.Builder builder = new AlertDialog.Builder(this);
			builder.SetMessage("                                 ");
			builder.SetPositiveButton(Resource.String.ok, (a, b) => { });
			return builder.Create();
		}

		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
		{
			if (id == MESSAGE_DIALOG)
				((AlertDialog)dialog).SetMessage(dialogMessage);
			base.OnPrepareDialog(id, dialog, args);
		}

		void showCustomDialog(string text)
		{
			dialogMessage = text;
			ShowDialog(MESSAGE_DIALOG);
		}
	}
}

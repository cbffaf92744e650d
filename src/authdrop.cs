/*
 * Hosts the LinkedIn authorization page and turns a LinkedIn access token into a signed-in account
 * on the agency API. OnCreate installs WebViewClientEx on the web view. With no token, it loads
 * Vacancies.dropurl, and the client later calls back into Reload or Login. With a token, it either
 * runs Login or refreshes the CV list. Login (on a pool thread) and OnActivityResult both read the
 * member profile, register it through the agency API and pass the resulting dataresult to
 * DoLoginProcess, which saves the local user record, fetches device, job status, extra data and CV
 * data, and closes the activity. Most state is shared through static Vacancies members.
 */
using System;
using Android.App;
using Android.Content;
using Android.Webkit;
using Android.Widget;

namespace belreria
{
    [Activity(Label = "Authorize LinkedIn", WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class authdrop : ActivityA
    {
        /// <summary>
        /// Assigned in OnCreate; Reload dereferences it, so Reload is only usable after OnCreate
        /// has run.
        /// </summary>
        WebView webItem;
        /// <summary>
        /// The client instance installed on webItem; its redirect handling calls Reload and Login
        /// on this activity.
        /// </summary>
        WebViewClientEx wb;

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            // Menu items are supplied by Vacancies.Menus; returning true lets the menu be shown.
            Vacancies.Menus(menu);
            return true;
        }

        /// <summary>
        /// Resumes registration after a child screen returns. The result is ignored only for
        /// request 33 (the branch screen) when it is not Ok; for example, request 33 with
        /// Result.Canceled does nothing, while request 44 continues with any result. The profile
        /// read and web calls that Login runs on a pool thread run here on the calling thread.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode != 33 || resultCode == Result.Ok)
            {
                string clientid = "YOUR_LINKEDIN_CLIENT_ID";
                string seckey = "YOUR_LINKEDIN_CLIENT_SECRET";
                if (Vacancies.nAgency == 3023)
                {
                    clientid = "YOUR_LINKEDIN_CLIENT_ID_ALT";
                    seckey = "YOUR_LINKEDIN_CLIENT_SECRET_ALT";
                }
                // The dialog is stored in Vacancies.progress so that the early exits below can
                // hide it.
                Vacancies.progress = ProgressDialog.Show(this, "Connecting to LinkedIn              ", "Please Wait...", true);
                Vacancies.client = new LinkedINSharp.LinkedINRestClient(clientid, seckey, Vacancies.accessToken2);

                var people = Vacancies.client.RetrieveCurrentMemberProfile(LinkedINSharp.Model.People.ProfileField.All);
                string strEmail = people.EmailAddress;
                string strState = people.Location == null ? "" : people.Location.Country.Code;
                string strFirstName = people.FirstName;
                string strLastName = people.LastName;
                string strLinkToken = Vacancies.accessToken2.Token;
				string strPhone = "Not Supplied";
				// Only the first phone number is used; with none, "Not Supplied" is sent.
				if (people.PhoneNumbers.Count > 0)
				{ 
				  strPhone = people.PhoneNumbers[0].PhoneNumber;
				}
				string strExtraState = "";
				string strExtraDist="";	
				 string  strExtraPC="";
				string strExtraSt = "";
				string strExtraHouse = "";
				string strJob = "";
				string strAbout = "";
				string strExtraCity = "";
				string strExtraCountry = "";
				if (people.Location != null)
				{
				  strExtraCity = people.Location.Name;
				  strExtraCountry = people.Location.Country.Code;
				}
				// The title of the first listed position becomes the job title; with no positions
				// it stays empty.
				if (people.Positions.Count >0)
				{
				  strJob = people.Positions[0].Title;
				}
			 
				 // By default the branch number goes out in the post code field. With bExtra2,
				 // house gets the first position's company and post code gets the second's. For
				 // example, positions A and B give "A" and "B"; one position A gives "A" and "Not
				 // provided"; none gives "Not provided" twice.
				 strExtraPC= Vacancies.nBranch.ToString();
				if (Vacancies.bExtra2)
				{   

				   strExtraHouse = "Not provided";
			       strExtraPC = "Not provided";
				   if (people.Positions.Count > 0)
				   { 
				     strExtraHouse = people.Positions[0].Company.Name;
				     if (people.Positions.Count > 1)
				     {
				        strExtraPC = people.Positions[1].Company.Name;
				     }
				   }
				   strExtraSt = "Not provided";
					// Agencies 3108 and 3196 do not get these values copied into user defaults;
					// their details come from the ExtraGeneral entry checked below.
					if (Vacancies.nAgency != 3108 &&  Vacancies.nAgency != 3196)
					{ 
						NSUserDefaults.StandardUserDefaults.SetString(strJob, "CJobTitle");
						NSUserDefaults.StandardUserDefaults.SetString(strExtraHouse, "Address1");
						NSUserDefaults.StandardUserDefaults.SetString(strExtraSt, "Address2");
						NSUserDefaults.StandardUserDefaults.SetString(strExtraCity, "Town");
						NSUserDefaults.StandardUserDefaults.SetString(strExtraPC, "PostCode");
					}


				}
				// Agency 3108 needs a stored ExtraGeneral JSON with every value filled. Otherwise,
				// an alert offers the ExtraGeneral screen under request 44, and its return
				// re-enters this method.
				if (Vacancies.nAgency == 3108)
				{
					string strExtra = NSUserDefaults.StandardUserDefaults.StringForKey("ExtraGeneral");
					if (string.IsNullOrEmpty(strExtra))
					{
						var alert = new AlertDialog.Builder(this);

						alert.SetMessage("Please update your extra details");
						alert.SetPositiveButton(Resource.String.Okay, (sender, e) =>
						{
							Intent intent = new Intent(this, typeof(belreria.ExtraGeneral));
							StartActivityForResult(intent, 44);
						});
						alert.Show();
						return;
					}
					else
					{
						if (!string.IsNullOrEmpty(strExtra))
						{
							var resultobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JContainer>(strExtra);
							foreach (Newtonsoft.Json.Linq.JToken Obj in resultobj)
							{
								// Each entry's text is split on ':', and the name is cleaned for
								// the message. For example, "txt_Home_Town": "" splits into a name
								// that becomes " Home Town" and a value that trims to empty, which
								// triggers the prompt. A value containing ':' is tested only up to
								// that colon.
								var strOne = Obj.ToString().Split(':');
								strOne[0] = strOne[0].Replace("\"", "").Replace("_", " ").Replace("txt", ""); 
								strOne[1] = strOne[1].Replace("\"", "").Trim();
								if (string.IsNullOrEmpty(strOne[1]))
								{
									var alert = new AlertDialog.Builder(this);

									alert.SetMessage("Please update your details for" + strOne[0]);
									alert.SetPositiveButton(Resource.String.Okay, (sender, e) =>
									{
										Intent intent = new Intent(this, typeof(belreria.ExtraGeneral));
										StartActivityForResult(intent, 44);
									});
									alert.Show();
									return;
								}
							}
						}
					}

				}
				// Agency 3196 runs the same check but shows a toast and opens ExtraGeneral247
				// directly instead of asking through an alert.
				if (Vacancies.nAgency == 3196)
				{
					string strExtra = NSUserDefaults.StandardUserDefaults.StringForKey("ExtraGeneral");
					if (string.IsNullOrEmpty(strExtra))
					{

						Toast objToast = Toast.MakeText(this, "Please update your extra details", ToastLength.Long);
						objToast.SetGravity(Android.Views.GravityFlags.Center, 0, 0);
						objToast.Show();

						Intent intent = new Intent(this, typeof(belreria.ExtraGeneral247 ));
						StartActivityForResult(intent, 44);
						return;
					}
					else
					{
						if (!string.IsNullOrEmpty(strExtra))
						{
							var resultobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JContainer>(strExtra);
							foreach (Newtonsoft.Json.Linq.JToken Obj in resultobj)
							{
								var strOne = Obj.ToString().Split(':');
								// "selWhat" must be stripped before "sel": "selWhatJob" becomes
								// "Job", whereas the reverse order would leave "WhatJob".
								strOne[0] = strOne[0].Replace("\"", "").Replace("_", " ").Replace("txt", "").Replace("selWhat","").Replace("sel","");
								strOne[1] = strOne[1].Replace("\"", "").Trim();
								if (string.IsNullOrEmpty(strOne[1]))
								{
									Toast objToast = Toast.MakeText(this, "Please update your details for " + strOne[0], ToastLength.Long);
									objToast.SetGravity(Android.Views.GravityFlags.Center, 0, 0);
									objToast.Show();
									Intent intent = new Intent(this, typeof(belreria.ExtraGeneral247 ));
									StartActivityForResult(intent, 44);
									return;
								}
							}
						}
					}

				}
				// The JSON body is built by concatenation. Most profile fields pass through
				// JavaScriptStringEncode, the token is URL-encoded, and strExtraSt, strAbout, the
				// state parts, Token and DeviceId go in as they are. extraStateProvince and
				// Nickname each join two parts with "!", so here they read "!" and "!" plus the
				// job title.
				string strBody = "{\"PushToken\":\"" + Vacancies.Token + "\",\"extraStateProvince\":\"" + strExtraState + "!" + strExtraDist + "\",\"extraDateOfBirth\":\"\\/Date(1325376000000)\\/\",\"extraSex\":\"M\",\"extraPostCode\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strExtraPC) + "\",\"extraCity\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strExtraCity) + "\",\"extraStreetAddress\":\"" + strExtraSt + "\",\"extraHouseNo\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strExtraHouse) + "\",\"EmailAddress\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strEmail) + "\",\"First_Name\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strFirstName) + "\",\"Availability\":1,\"HasWorkPermit\":true,\"RequireSponsorship\":false,\"DeviceMD5\":\"" + Vacancies.DeviceId + "\",\"Nickname\":\"" + strAbout + "!" + System.Web.HttpUtility.JavaScriptStringEncode(strJob) + "\",\"Phone\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strPhone) + "\",\"Last_Name\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strLastName) + "\",\"Citizenship\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strExtraCountry) + "\",\"Password\":\"" + System.Web.HttpUtility.UrlEncode(strLinkToken) + "\"}";

				// The whole body is escaped with EscapeDataString so it can travel in the query
				// string.
				string strHTML = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=register&Register=" + System.Uri.EscapeDataString(strBody), null, false);
				if (string.IsNullOrEmpty(strHTML))
				{
				   if (Vacancies.progress != null)
			   			Vacancies.progress.Hide();
					return;
				}
				 // Every "ExtraDetails" in the response text, keys and values alike, becomes
				 // "ExtraDetail", the member DoLoginProcess reads.
				 strHTML = strHTML.Replace("ExtraDetails", "ExtraDetail");
				var retap = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.dataresult>(strHTML);
				if (retap.errorCode != 0)
				{
					if (Vacancies.progress != null)
						Vacancies.progress.Hide();
					return;
				}
			
				// The GUID from registration is needed by every later request keyed on strGUID.
				Vacancies.strGUID = retap.data.GUID;

				
							
				// A null or empty response here only hides the dialog; the flow still goes on to
				// DoLoginProcess.
				strHTML = Vacancies.GetWeb(Vacancies.strProdUrl + "linkedin.aspx?AgencyID=" + Vacancies.nAgency.ToString() + "&UserID=" + Vacancies.strGUID + "&Secret=" + Vacancies.accessToken2.Secret + "&SToken=" + Vacancies.accessToken2.Token + "&Send=1", null, false);

				if (string.IsNullOrEmpty(strHTML))
			   {
			   if (Vacancies.progress != null)
			   Vacancies.progress.Hide();
			   }
				if ( Vacancies.nAgency == 3108 ||  Vacancies.nAgency == 3196)
				{
					string strExtraData = NSUserDefaults.StandardUserDefaults.StringForKey("ExtraGeneral");
					// Values stored as "*" are sent as empty strings; for example {"a":"*"} is
					// uploaded as {"a":""}. The upload's response is not read.
					strExtraData = strExtraData.Replace("\"*\"", "\"\"");
					strHTML = Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=extradata&GUID=" + Vacancies.strGUID, "ExtraData",
					strExtraData, true);
				}

				DoLoginProcess(retap, strLinkToken);
				
			}
		}
		/// <summary>
		/// Saves the registration result as the single local user and marks it signed in. It then
		/// registers the device, caches job status, refreshes the extra data for two agencies and
		/// the CV list, and closes the activity. An empty device, job status or CV response returns
		/// early, leaving the activity open.
		/// </summary>
		public void DoLoginProcess(datamap.dataresult people, string strPassword)
		{
			datamap.User csUser = null;
		   
			// The user record is always read by key 1; when it is absent, a new record is created.
			csUser = Vici.CoolStorage.CSObject<datamap.User, int>.ReadSafe(1);

			if (csUser == null)
			{

				csUser = Vici.CoolStorage.CSObject<datamap.User>.New();

			}
			csUser.FirstName = people.data.First_Name;
			csUser.LastName = people.data.Last_Name;
			csUser.Email = people.data.EmailAddress;
			csUser.GUID = people.data.GUID;
			csUser.Nickname = people.data.Nickname;
			// An empty server phone keeps whatever number the record already held.
			if (!string.IsNullOrEmpty(people.data.Phone))
			{
				csUser.PhoneNo = people.data.Phone;
			}
			csUser.Password = people.data.Password;
			csUser.Citizenship = people.data.Citizenship;
			vx.strCit = people.data.Citizenship;
			Vacancies.strCitizen = "";
			// This value is temporary; it is replaced by the caller's strPassword once the user
			// has been saved.
			Vacancies.strPassword = people.data.Password;
			Vacancies.strGUID = csUser.GUID;
			// Only the first ExtraDetail entry is copied.
			if (people.data.ExtraDetail != null  &&  people.data.ExtraDetail.Length > 0 )
			{											
						csUser.Line1 = people.data.ExtraDetail[0].extraHouseNo;
						csUser.Line2 = people.data.ExtraDetail[0].extraStreetAddress;
						csUser.City = people.data.ExtraDetail[0].extraCity;
						csUser.PostCode = people.data.ExtraDetail[0].extraPostCode;
						// For agencies 3084, 3091, 3061 and 3094, the post code holds the branch
						// number. Text such as "12" sets nBranch to 12, while non-numeric or
						// overflowing text throws, is swallowed, and leaves nBranch unchanged.
						if (Vacancies.nAgency == 3084 || Vacancies.nAgency == 3091 || Vacancies.nAgency == 3061 || Vacancies.nAgency == 3094)
						{
							// this is branch!
							if (!string.IsNullOrEmpty(csUser.PostCode))
							{
								try
								{
									Vacancies.nBranch = Convert.ToInt32(csUser.PostCode);
								}
								catch
								{
								}
							}
						}
						csUser.Eligible = people.data.ExtraDetail[0].extraStateProvince;									
			}
			
			csUser.SignedIn = true;

			csUser.Save();
			Vacancies.signedin = true;
			Vacancies.strPhoneNo = csUser.PhoneNo;

			// save password at end!
			Vacancies.strPassword = strPassword;
			string newbody = "{\"DeviceMD5\":\"" + Vacancies.DeviceId + "\"}";
			string strWeb = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=device&GUID=" + people.data.GUID + "&Device=" + newbody, null, false);

			if (string.IsNullOrEmpty(strWeb))
			{
				return;
			}

			var extraphone = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.deviceresult>(strWeb);
			// With errorCode 0, the server's phone replaces the one just saved, and the record is
			// saved a second time.
			if (extraphone.errorCode == 0)
			{
				Vacancies.strPhoneNo = extraphone.data.Phone;
				csUser.PhoneNo = extraphone.data.Phone;
				csUser.Save();

			}

			strWeb = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=jobstatus&GUID=" + Vacancies.strGUID, null, false);
			if (string.IsNullOrEmpty(strWeb))
			{
				return;
			}
			if (!string.IsNullOrEmpty(strWeb))
			{
				datamap.statusresult json = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.statusresult>(strWeb);
				if (json != null && json.errorCode == 0)
				{
					if (json.data != null && json.data.Count > 0)
					{
						foreach (datamap.retap rt in json.data)
						{
							// Each returned job id is replaced by the id found in the local job
							// table, and entries that end up as 0 are removed next.
							int nId = Vici.CoolStorage.CSDatabase.GetScalar<int>(string.Format("select jobid from job where JobID={0}", rt.JOBID.ToString()));
							rt.JOBID = nId;
						}
						// Walking backwards keeps unvisited indices valid while removing; for
						// example, ids [5,0,7] become [5,7].
						for (int i = json.data.Count - 1; i >= 0; i--)
						{
							if (json.data[i].JOBID == 0)
							{
								json.data.RemoveAt(i);
							}
						}
					}
					// App.json and Vacancies.status are updated only when errorCode is 0.
					System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "App.json"));
					sw.Write(Newtonsoft.Json.JsonConvert.SerializeObject(json));
					sw.Close();
					Vacancies.status = json;

				}

				// For agencies 3108 and 3196, an empty upload returns the server's extra data,
				// which is stored under ExtraGeneral for the checks in OnActivityResult.
				if (Vacancies.nAgency == 3108 ||  Vacancies.nAgency == 3196)
				{
					strWeb = Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=extradata&GUID=" + Vacancies.strGUID, "ExtraData",
						"", true);
					
					var resultex = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.extraresult>(strWeb);
					if (!string.IsNullOrEmpty(resultex.data))
					{
						NSUserDefaults.StandardUserDefaults.SetString(resultex.data, "ExtraGeneral");
					}
				}


				strWeb = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + people.data.GUID, null, false);
				if (string.IsNullOrEmpty(strWeb))
				{
					return;
				}
				else
				{
					var oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.cvresult>(strWeb);

					// check errorCode

					if (oResult.errorCode == 0)
					{
						// This caches the CV list as WebViewClientEx does, but without setting
						// FileAdded.
						System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "CV.json"));
						sw.Write(strWeb);
						sw.Close();
						Vacancies.myCV = oResult;
					}

				}
			}
			// When the screen was opened from availability or call-me, both flags are cleared and
			// the screen just closes; otherwise the Profile screen is opened with NewTask and
			// SingleTop.
			Vacancies.bLinkedReg = false;
			if (Vacancies.bFromAvail || Vacancies.bFromcallme)
			{
				Vacancies.bFromAvail = false;
				Vacancies.bFromcallme = false;
				this.Finish();
			}
			else
			{
				this.Finish();
				Intent intent = new Intent(this, typeof(belreria.Profile));
				intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
				this.StartActivity(intent);
			}
		}
		/// <summary>
		/// Shows the dialog, with Welsh text when nIRet is 1, and then works on a pool thread. It
		/// first tries a short social register request. errorCode 0 goes straight to
		/// DoLoginProcess. errorCode 3 leads to a full registration. Any other code is parsed again
		/// below, fails again, and returns.
		/// </summary>
		public void Login()
		{
			// ProgressDialog.Show runs on the caller's thread; OnCreate and WebViewClientEx both
			// call Login from the UI thread.
			Vacancies.progress = ProgressDialog.Show(this, Vacancies.nIRet ==1? "Cysylltu â LinkedIn              " : "Connecting to LinkedIn              ", Vacancies.nIRet ==1? "Os gwelwch yn dda Aros ..." : "Please Wait...", true);
			System.Threading.ThreadPool.QueueUserWorkItem(_ =>
			{
			string clientid = "YOUR_LINKEDIN_CLIENT_ID";
			string seckey = "YOUR_LINKEDIN_CLIENT_SECRET";
			if (Vacancies.nAgency == 3023)
			{
				clientid = "YOUR_LINKEDIN_CLIENT_ID_ALT";
				seckey = "YOUR_LINKEDIN_CLIENT_SECRET_ALT";
			}
			Vacancies.client = new LinkedINSharp.LinkedINRestClient(clientid, seckey, Vacancies.accessToken2);

			var people = Vacancies.client.RetrieveCurrentMemberProfile(LinkedINSharp.Model.People.ProfileField.All);
			string strEmail = people.EmailAddress;
			string strState = people.Location == null ? "" : people.Location.Country.Code;
			string strFirstName = people.FirstName;
			string strLastName = people.LastName;
			string strLinkToken = Vacancies.accessToken2.Token;
			string strPhone = "Not Supplied";
			if (people.PhoneNumbers.Count > 0)
			{
				strPhone = people.PhoneNumbers[0].PhoneNumber;
			}
			string strExtraState = "";
			string strExtraDist = "";
			string strExtraPC = "";
			string strExtraSt = "";
			string strExtraHouse = "";
			string strJob = "";
			string strAbout = "";
			string strExtraCity = "";
			string strExtraCountry = "";
			if (people.Location != null)
			{
				strExtraCity = people.Location.Name;
				strExtraCountry = people.Location.Country.Code;
			}
			if (people.Positions.Count > 0)
			{
				strJob = people.Positions[0].Title;
			}
			strExtraPC = Vacancies.nBranch.ToString();
			if (Vacancies.bExtra2)
			{

				strExtraHouse = "Not provided";
				strExtraPC = "Not provided";
				if (people.Positions.Count > 0)
				{
					strExtraHouse = people.Positions[0].Company.Name;
					if (people.Positions.Count > 1)
					{
						strExtraPC = people.Positions[1].Company.Name;
					}
				}
				strExtraSt = "Not provided";
				if (Vacancies.nAgency != 3108 && Vacancies.nAgency != 3196)
				{
					NSUserDefaults.StandardUserDefaults.SetString(strJob, "CJobTitle");
					NSUserDefaults.StandardUserDefaults.SetString(strExtraHouse, "Address1");
					NSUserDefaults.StandardUserDefaults.SetString(strExtraSt, "Address2");
					NSUserDefaults.StandardUserDefaults.SetString(strExtraCity, "Town");
					NSUserDefaults.StandardUserDefaults.SetString(strExtraPC, "PostCode");
				}
				else
				{
					// For agencies 3108 and 3196, the job title is cleared, so Nickname goes out
					// as just "!".
					strJob = "";
				}

			}

			// This short body already has its quotes written as %22, and the email is appended
			// without encoding.
			string strHTML = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=register&Register={%22Social%22:%22true%22,%22Password%22:%22" + System.Web.HttpUtility.UrlEncode(strLinkToken) + "%22,%22EmailAddress%22:%22" + strEmail + "%22}", null, false);
			if (string.IsNullOrEmpty(strHTML))
			{
				if (Vacancies.progress != null)
					Vacancies.progress.Dismiss();
				return;
			}
			strHTML = strHTML.Replace("ExtraDetails", "ExtraDetail");
			var retap = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.dataresult>(strHTML);
			if (retap.errorCode == 0)
			{
				if (Vacancies.bLinkedReg)
				{
					Vacancies.strGUID = retap.data.GUID;
					// During LinkedIn registration, the token is sent with Send=0; an empty
					// response only dismisses the dialog.
					strHTML = Vacancies.GetWeb(Vacancies.strProdUrl + "linkedin.aspx?AgencyID=" + Vacancies.nAgency.ToString() + "&UserID=" + Vacancies.strGUID + "&Secret=" + Vacancies.accessToken2.Secret + "&SToken=" + Vacancies.accessToken2.Token + "&Send=0", null, false);

					if (string.IsNullOrEmpty(strHTML))
					{
						if (Vacancies.progress != null)
							Vacancies.progress.Dismiss();
					}

				}
				DoLoginProcess(retap, strLinkToken);
			}
			else
			{
				// Only errorCode 3 builds and sends the full registration; other codes fall
				// through with the first response unchanged.
				if (retap.errorCode == 3)
				{
					// The branch defaults to strExtraPC. Agency 3061 uses Vacancies.screen
					// instead. Agencies 3091, 3084 and 3094 need a non-zero nBranch; with 0, the
					// branch screen opens under request 33, and an Ok result resumes in
					// OnActivityResult.
					string newbranch = strExtraPC;
					if (Vacancies.nAgency == 3061)
					{
						newbranch = Vacancies.screen.ToString();
					}
					if (Vacancies.nAgency == 3091 || Vacancies.nAgency == 3084 || Vacancies.nAgency == 3094)
					{
						if(Vacancies.nBranch == 0)
						{ 
							Intent intent = new Intent(this, typeof(belreria.branch));
							StartActivityForResult(intent, 33);
							if (Vacancies.progress != null)
								Vacancies.progress.Dismiss();
							return;
						}							
						newbranch = Vacancies.nBranch.ToString();
					}
					// Agency 3108 always stops here with an alert on the UI thread; registration
					// completes in OnActivityResult after the details screen returns.
					if (Vacancies.nAgency == 3108 )
					{
						if (Vacancies.progress != null)
							Vacancies.progress.Dismiss();
						RunOnUiThread(() =>
						{
						var alert = new AlertDialog.Builder(this);
						alert.SetMessage("Please update your details");
						alert.SetPositiveButton(Resource.String.Okay, (sender, e) =>
						{
							Intent intent = new Intent(this, typeof(belreria.ExtraGeneral));
							StartActivityForResult(intent, 44);
						});
						alert.Show();
						});
						return;
					}
					// Agencies 3084 and 3196 stop while Vacancies.strExtra is empty, each opening
					// its own details screen under request 44.
					if (Vacancies.nAgency == 3084 && string.IsNullOrEmpty(Vacancies.strExtra))
					{
						Intent intent = new Intent(this, typeof(belreria.ExtraDetailsITS));
						StartActivityForResult(intent, 44);
						if (Vacancies.progress != null)
							Vacancies.progress.Dismiss();
						return;


					}
					if (Vacancies.nAgency == 3196 && string.IsNullOrEmpty(Vacancies.strExtra))
					{
						Intent intent = new Intent(this, typeof(belreria.ExtraGeneral247 ));
						StartActivityForResult(intent, 44);
						if (Vacancies.progress != null)
							Vacancies.progress.Dismiss();
						return;


					}
					// Same body as in OnActivityResult, except the post code field carries
					// newbranch.
					string strBody = "{\"PushToken\":\"" + Vacancies.Token + "\",\"extraStateProvince\":\"" + strExtraState + "!" + strExtraDist + "\",\"extraDateOfBirth\":\"\\/Date(1325376000000)\\/\",\"extraSex\":\"M\",\"extraPostCode\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(newbranch) + "\",\"extraCity\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strExtraCity) + "\",\"extraStreetAddress\":\"" + strExtraSt + "\",\"extraHouseNo\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strExtraHouse) + "\",\"EmailAddress\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strEmail) + "\",\"First_Name\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strFirstName) + "\",\"Availability\":1,\"HasWorkPermit\":true,\"RequireSponsorship\":false,\"DeviceMD5\":\"" + Vacancies.DeviceId + "\",\"Nickname\":\"" + strAbout + "!" + System.Web.HttpUtility.JavaScriptStringEncode(strJob) + "\",\"Phone\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strPhone) + "\",\"Last_Name\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strLastName) + "\",\"Citizenship\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(strExtraCountry) + "\",\"Password\":\"" + System.Web.HttpUtility.UrlEncode(strLinkToken) + "\"}";

					strHTML = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=register&Register=" + System.Uri.EscapeDataString(strBody), null, false);
					if (string.IsNullOrEmpty(strHTML))
					{
						if (Vacancies.progress != null)
							Vacancies.progress.Dismiss();
						return;
					}
				}
				strHTML = strHTML.Replace("ExtraDetails", "ExtraDetail");
				retap = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.dataresult>(strHTML);
				if (retap.errorCode != 0)
				{
					if (Vacancies.progress != null)
						Vacancies.progress.Dismiss();
					return;
				}

				Vacancies.strGUID = retap.data.GUID;



				// As in OnActivityResult, an empty response only dismisses the dialog before
				// DoLoginProcess runs.
				strHTML = Vacancies.GetWeb(Vacancies.strProdUrl + "linkedin.aspx?AgencyID=" + Vacancies.nAgency.ToString() + "&UserID=" + Vacancies.strGUID + "&Secret=" + Vacancies.accessToken2.Secret + "&SToken=" + Vacancies.accessToken2.Token + "&Send=1", null, false);

				if (string.IsNullOrEmpty(strHTML))
				{
					if (Vacancies.progress != null)
						Vacancies.progress.Dismiss();
				}
				
				DoLoginProcess(retap, strLinkToken);
			}
			// Dismissal here covers every path that reaches the end of the work item.
			if (Vacancies.progress != null)
			   	   Vacancies.progress.Dismiss();
			});
		}

		public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            int itemId = item.ItemId;
            // Every menu item goes to DoMenu with -1, and the activity then closes.
            Vacancies.DoMenu(this, itemId, -1);
            this.Finish();
            return true;            
        }
        /// <summary>
        /// Called by WebViewClientEx on an "ok." redirect. Vacancies.linkedin() runs before dropurl
        /// is read, then the page loads again with the same background rule as OnCreate: SDK 15
        /// gets the window colour, all others transparent.
        /// </summary>
        public void Reload()
        {
            Vacancies.linkedin();                  
            if ((int)Android.OS.Build.VERSION.SdkInt == 15)
            {
                webItem.SetBackgroundColor(Vacancies.WindowColor);
            }
            else
            {
                webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }

            webItem.LoadUrl(Vacancies.dropurl);
        }
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            //No title before Android 3
            if ((int)Android.OS.Build.VERSION.SdkInt < 11)
            {
                // Android requires window features to be requested before SetContentView.
                RequestWindowFeature(Android.Views.WindowFeatures.NoTitle);
            }

            SetContentView(Resource.Layout.webview);          
			if (Vacancies.bLinkedReg)
			{
				// Caption text is Welsh when nIRet is 1, and it differs between LinkedIn login and
				// plain authorization.
				Caption = Vacancies.nIRet ==1 ? "Mewngofnodi gyda LinkedIn" :"Login with LinkedIn";
			}
			else
			{
				
				Caption = Vacancies.nIRet == 1 ? "Awdurdodi LinkedIn" : "Authorize LinkedIn";
			}
            base.OnCreate(bundle);
            Android.Views.ViewGroup topElement = (Android.Views.ViewGroup)Window.DecorView;
            
            wb = new WebViewClientEx();
            webItem = FindViewById<WebView>(Resource.Id.webView1);

            webItem.SetWebViewClient(wb);
            if (Vacancies.bImages)
            {
                topElement.SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                topElement.SetBackgroundColor(Vacancies.WindowColor);
            }
            if ((int)Android.OS.Build.VERSION.SdkInt == 15)
            {
                webItem.SetBackgroundColor(Vacancies.WindowColor);
            }
            else
            {
                webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }

            webItem.Settings.JavaScriptEnabled = true;
            // linkedin() runs before dropurl is read, as in Reload.
            Vacancies.linkedin();
            string url = Vacancies.dropurl;
            // With a token already held, the web view is never loaded. Registration goes to Login;
            // otherwise the CV list is refreshed on this thread, and an empty response returns
            // leaving the screen open and blank.
            if (Vacancies.accessToken2 != null)
            {
				// log in for LinkedIn registration
				if (Vacancies.bLinkedReg)
				{
					Login();
					return;
				}
				// uploaded CV !

                string strPut = Vacancies.GetWeb(Vacancies.strProdUrl + "linkedin.aspx?AgencyID=" + Vacancies.nAgency.ToString() + "&UserID=" + Vacancies.strGUID + "&Secret=" + Vacancies.accessToken2.Secret + "&SToken=" + Vacancies.accessToken2.Token, null, false);
                strPut = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + Vacancies.strGUID, null, false);
                if (string.IsNullOrEmpty(strPut))
                {
                    return;
                }
                else
                {
                    var oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.cvresult>(strPut);

                    // check errorCode

                    if (oResult.errorCode == 0)
                    {
                        System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "CV.json"));
                        sw.Write(strPut);
                        sw.Close();
                        Vacancies.myCV = oResult;
                        // FileAdded is set to 2 and the screen closes only when the CV list
                        // returns errorCode 0.
                        Vacancies.FileAdded = 2;
                        Finish();
                    }

                }
                
                
            }
            else
            {
                // With no token, the dialog stays up until WebViewClientEx hides it when the
                // authorization page finishes loading.
                Vacancies.progress = ProgressDialog.Show(this, "Connecting to LinkedIn              ", "Please Wait...", true);
                webItem.LoadUrl(url);
            }
        }
    }
}

/*
 * Shows a registration form as a MonoDroid.Dialog list and keeps its answers between visits as one
 * JSON object stored under the "ExtraGeneral" key of NSUserDefaults.StandardUserDefaults. On
 * creation the stored JSON is read into a name/value dictionary, and each element is built with
 * its saved value and given a Tag2 naming the JSON property it is saved under. On pause and on
 * stop the first section is walked again and each tagged element becomes one property. A trailing
 * '*' on a Tag2 marks a field as optional or switched off. The picker and switch handlers move
 * that mark and the Enabled state together, so a switched-off field is saved as "*", which loading
 * turns back into an empty string.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using MonoDroid.Dialog;
using Android.Graphics;
using Android.Views;
using datamap;
using Vici.CoolStorage;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web;

namespace belreria
{
	[Activity (
		Label = "",WindowSoftInputMode=SoftInput.AdjustResize
		 )]			
	public class ExtraGeneral247 : DialogActivity
	{
		/// <summary>
		/// The form's single root; it is handed to Root at the end of InitializeRoot.
		/// </summary>
		private RootElement root;
		/// <summary>
		/// The one section holding every element; OnPause and OnStop read it back as
		/// Root.Sections[0].
		/// </summary>
		private Section main;
		/// <summary>
		/// Set once stored JSON has been parsed into dct. Every dct lookup below is guarded by it,
		/// so with no stored data each field falls back to an empty string, false or the current
		/// date.
		/// </summary>
		private bool bContent=false;
		/// <summary>
		/// Maps each property name from the stored JSON to its value string, keyed by the same Tag2
		/// names with any '*' removed.
		/// </summary>
		private Dictionary<string,string> dct = new Dictionary<string, string>();
		protected override void OnCreate (Bundle bundle)
		{ 
			InitializeRoot ();
			base.OnCreate (bundle);			
		}
		/// <summary>
		/// Builds the JSON by string concatenation. Each element with a non-empty Tag2 adds
		/// "tag":value, and JsonConvert.ToString escapes and quotes the value. Elements of none of
		/// the four handled types leave tg empty and are skipped, so headings and buttons never
		/// reach the JSON.
		/// </summary>
		protected override void OnPause(){
			base.OnPause ();
			string fullJsn = "{";
			foreach (Element el in Root.Sections [0]) {
				string tg = "";
				string val = "";
				if (el is EntryElement) {
					val = ((EntryElement)el).Value;
					tg = ((EntryElement)el).Tag2;
					// A starred entry is optional or switched off. The star is dropped from the
					// property name, and an empty value is written as "*" so InitializeRoot can
					// turn it back into an empty string.
					if (tg.IndexOf('*')!=-1) {
						tg = tg.Replace ("*", "");
						if (string.IsNullOrEmpty (val)) {
							val = "*";
						}
					}
				}
				if (el is PickerElement) {
					val = ((PickerElement)el).Value;
					tg = ((PickerElement)el).Tag2;
				}
				if (el is DateElement) {
					// Written as dd/MM/yyyy in the invariant culture, the same format
					// InitializeRoot passes to ParseExact.
					val = ((DateElement)el).DateValue.ToString("dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);
					tg = ((DateElement)el).Tag2;
					// A starred date is switched off, so the date it shows is discarded and "*" is
					// written. On reload that becomes empty, and the date falls back to the
					// current date.
					if (tg.IndexOf('*')!=-1) {
						tg = tg.Replace ("*", "");
						val = "*";
					}
				}
				if (el is BooleanElement) {						
					tg = ((BooleanElement)el).Tag2;					
					// Switches are stored as the strings "yes" and "no", which InitializeRoot
					// compares against.
					val = "no";
					if (((BooleanElement)el).Value) {
						val =  "yes";
					}
				}
				if (!string.IsNullOrEmpty (tg)) {
					// Each pair ends with a comma. For example, a picker tagged selWork holding
					// Full Time adds "selWork":"Full Time", to the string.
					fullJsn = fullJsn + "\"" + tg + "\":" + JsonConvert.ToString(val) + ",";
				}
			}
			// Replaces the comma after the last pair with the closing brace, so {"selWork":"Full
			// Time", becomes {"selWork":"Full Time"}.
			fullJsn = fullJsn.Substring (0, fullJsn.Length - 1) + "}";
			// Overwrites the whole stored record under the key InitializeRoot reads.
			NSUserDefaults.StandardUserDefaults.SetString (fullJsn, "ExtraGeneral");
		}
		/// <summary>
		/// Builds and stores exactly the same JSON as OnPause from the current element states. Any
		/// change to the format must be made in both methods so they keep writing the same thing.
		/// </summary>
		protected override void OnStop(){
			base.OnStop ();
			string fullJsn = "{";
			foreach (Element el in Root.Sections [0]) {
				string tg = "";
				string val = "";
				if (el is EntryElement) {
					val = ((EntryElement)el).Value;
					tg = ((EntryElement)el).Tag2;
					if (tg.IndexOf('*')!=-1) {
						tg = tg.Replace ("*", "");
						if (string.IsNullOrEmpty (val)) {
							val = "*";
						}
					}
				}
				if (el is PickerElement) {
					val = ((PickerElement)el).Value;
					tg = ((PickerElement)el).Tag2;
				}
				if (el is DateElement) {
					val = ((DateElement)el).DateValue.ToString("dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);
					tg = ((DateElement)el).Tag2;
					if (tg.IndexOf('*')!=-1) {
						tg = tg.Replace ("*", "");
						val = "*";
					}
				}
				if (el is BooleanElement) {						
					tg = ((BooleanElement)el).Tag2;					
					val = "no";
					if (((BooleanElement)el).Value) {
						val =  "yes";
					}
				}
				if (!string.IsNullOrEmpty (tg)) {
					fullJsn = fullJsn + "\"" + tg + "\":" + JsonConvert.ToString(val) + ",";
				}
			}
			fullJsn = fullJsn.Substring (0, fullJsn.Length - 1) + "}";
			NSUserDefaults.StandardUserDefaults.SetString (fullJsn, "ExtraGeneral");
		}
		/// <summary>
		/// Loads any stored answers, then builds every element in display order. It wires handlers
		/// that keep each dependent field's Enabled state and Tag2 star in step with the picker or
		/// switch it depends on. When bContent is true, every key read from dct must be present in
		/// the stored JSON; only the second-reference keys are given defaults.
		/// </summary>
		private void InitializeRoot ()
		{
			root = new RootElement  ("Full Registration Details");
			main = new Section ();
			root.Add (main);

			string content = NSUserDefaults.StandardUserDefaults.StringForKey("ExtraGeneral");
			if (!string.IsNullOrEmpty (content) ) {
			    // Stored content containing &quot; is HTML-decoded first, so those entities become
			    // real JSON quotes before parsing.
			    if (content.IndexOf("&quot;")!=-1){
			    	content = HttpUtility.HtmlDecode(content);
			    }
				// Turns every saved "*" placeholder into an empty string, so starred fields load
				// blank and the empty-date checks below pick the current date.
				content = content.Replace("\"*\"","\"\"");
				var jObj = JsonConvert.DeserializeObject<JContainer>(content);
				bContent = true;
				foreach(JToken fl in jObj)
				{
					// For a string token, Value.ToString() gives the bare text, so dct holds the
					// same strings that were written.
					string[] values = { ((JProperty)fl).Name, ((JProperty)fl).Value.ToString() };
					this.dct.Add(values[0],values[1]);
				}
				string str = dct[("selReferences")];	
			}


			  // The sector choices are the Title of every Industry record, in the order
			  // Industry.All returns them.
			  string[] items = Industry.All().Select (x => x.Title).ToArray();			
			  main.Add (new StringElement ("Work") {color=Color.Orange, FontSize=24});
			  var pic = new PickerElement ("Sector", bContent?dct["selWhatSector"]:"", items.ToArray (), true){Tag2="selWhatSector"};
			  main.Add (pic);
			  items = new string[] {"Full Time","Part Time"};			
			  var pic2 = new PickerElement ("Work", bContent?dct["selWork"]:"",items.ToArray (), true){Tag2="selWork"};
			  main.Add (pic2);
			  var dt = DateTime.Now;
			  // A missing or blanked date falls back to the current date instead of being parsed.
			  if (bContent && !string.IsNullOrEmpty(dct["txtAvailabilityDate"])) {
			  	dt = DateTime.ParseExact (dct["txtAvailabilityDate"] ,"dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);			  	
			  }		  	
			  var dt1 = new DateElement ("Date Available",dt ){Tag2="txtAvailabilityDate"};
			  main.Add (dt1);
      		  main.Add (new StringElement ("Personal Details") {color=Color.Orange, FontSize=24});      		 
			  items = new string[] {"Mr","Ms","Mrs","Miss"};			
			  var pic5 = new PickerElement ("Title", bContent?dct["selTitle"]:"",items.ToArray (), true){Tag2="selTitle"};
			  main.Add (pic5);	
			  // Date of birth has no star and no empty check, so when bContent is true
			  // txtDateOfBirth must hold a dd/MM/yyyy date.
			  var db = new DateElement ("Date of Birth", bContent? DateTime.ParseExact(dct["txtDateOfBirth"],"dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture) : DateTime.Now){Tag2="txtDateOfBirth"} ;
			  main.Add (db);				
			  main.Add (new EntryElement ("Nat. Insurance No", "enter", bContent ? dct["txtNationalInsuranceNumber"]:"", false, true){Tag2="txtNationalInsuranceNumber"});
			  main.Add (new EntryElement ("Forename(s)", "enter", bContent ? dct["txtFirstName"]:"", false, true){Tag2="txtFirstName"});
			  // A permanent star marks this entry as optional. OnPause drops the star from the
			  // name and writes "*" only when the entry is empty.
			  main.Add (new EntryElement ("Middlename(s)", "optional", bContent ? dct["txtMiddleName"]:"", false, true){Tag2="txtMiddleName*"});
			  main.Add (new EntryElement ("Surname", "enter", bContent ? dct["txtLastName"]:"", false, true){Tag2="txtLastName"});
			  main.Add (new EntryElement ("House Number", "enter", bContent ? dct["txtHouseNumber"]:"", false, true){Tag2="txtHouseNumber"});
			  main.Add (new EntryElement ("Address", "enter", bContent ? dct["txtFirstLineOfAddress"]:"", false, true){Tag2="txtFirstLineOfAddress"});
			  main.Add (new EntryElement ("Address", "optional", bContent ? dct["txtSecondLineOfAddress"]:"", false, true){Tag2="txtSecondLineOfAddress*"});
			  main.Add (new EntryElement ("City", "enter", bContent ? dct["txtCity"]:"", false, true){Tag2="txtCity"});
			  main.Add (new EntryElement ("County", "enter", bContent ? dct["txtCounty"]:"", false, true){Tag2="txtCounty"});
			  main.Add (new EntryElement ("Post Code", "enter", bContent ? dct["txtPostCode"]:"", false, true){Tag2="txtPostCode"});
			  main.Add (new EntryElement ("Phone", "optional", bContent ? dct["txtPhoneNo"]:"", false, true){Tag2="txtPhoneNo*"});
			  main.Add (new EntryElement ("Mobile", "enter", bContent ? dct["txtMobile"]:"", false, true){Tag2="txtMobile"});
			  main.Add (new EntryElement ("Skype Details", "optional", bContent ? dct["txtSkypeDetails"]:"", false, true){Tag2="txtSkypeDetails*"});
			  main.Add (new EntryElement ("Email", "enter", bContent ? dct["txtEmail"]:"", false, true){Tag2="txtEmail"});
			  main.Add (new StringElement ("About You") {color=Color.Orange, FontSize=24});
			  pic5 = new PickerElement ("Gender", bContent ? dct["selGender"]:"",new string[]{"Male","Female","Transsexual"}, true){Tag2="selGender"};
			  main.Add (pic5);
			  var pic6 = new PickerElement ("Ethnicity", bContent ? dct["selEthnicity"]:"",new string[]{"White British","Black Caribbean","Black African","Indian","Pakistani","Bangladeshi","Chinese","Other"}, true){Tag2="selEthnicity"};
			  // The free-text ethnicity entry starts enabled only when the stored ethnicity is
			  // Other. In that case it also loses its star, so its text is saved under its plain
			  // name.
			  var eth = new EntryElement ("State Ethnicity", "enter", bContent ? dct["txtPleaseStateEthnicity"]:"", false, bContent ? dct["selEthnicity"] == "Other":false){Tag2="txtPleaseStateEthnicity*"} ; 
			  if (eth.Enabled){eth.Tag2 = eth.Tag2.Replace ("*", "");}
			  // Choosing Other enables the entry and removes its star. Any other choice clears the
			  // entry, disables it and restores the star.
			  pic6.ValueSelected += () => {
				  if (pic6.Value=="Other")
				  {
					eth.Enabled =true;
					eth.Tag2 =  eth.Tag2.Replace ("*", "");
				  }
				  else
				  {
					// Stripping before appending keeps exactly one star however often this runs.
					// txtPleaseStateEthnicity* stays txtPleaseStateEthnicity*, and
					// txtPleaseStateEthnicity becomes txtPleaseStateEthnicity*.
					eth.Tag2 =  eth.Tag2.Replace ("*", "")+"*";
					eth.Enabled =false;
					eth.Value= "";
				  }
				  // Every handler in this form ends with this same Saveposition, ReloadData,
				  // Restoreposition sequence after changing element state.
				  Saveposition ();
				  ReloadData ();
				  Restoreposition ();
			  };			  
			  main.Add (pic6);
			  main.Add (eth);
			  pic5 = new PickerElement ("Marital Status", bContent ?dct["selMaritalStatus"]:"",new string[]{"Single","Married","Divorced","Separated","Widow"}, true){Tag2="selMaritalStatus"};
			  main.Add (pic5);
			  pic5 = new PickerElement ("Sexual Orientation",bContent ?dct["selSexualOrientation"]:"",new string[]{"None","Gay","Lesbian","Heterosexual","Bisexual","Prefer not to say"}, true){Tag2="selSexualOrientation"};
			  main.Add (pic5);
			  main.Add (new StringElement ("Status"){color=Color.Orange, FontSize=24});
			  // Both nationality entries depend on one picker and start enabled only when the
			  // stored nationality is Other.
			  var nat = new EntryElement ("Please Specify", "enter", bContent ?dct["txtSpecifyNationality"]:"", false,bContent ?dct["selYourNationality"]=="Other":false){Tag2="txtSpecifyNationality*"};
			  var nat2 = new EntryElement ("Permit/Visa No.", "enter", bContent ?dct["txtPleaseEnterYourWorkPermit"]:"", false,bContent ?dct["selYourNationality"]=="Other":false){Tag2="txtPleaseEnterYourWorkPermit*"};
			  if (nat2.Enabled){nat2.Tag2 = nat2.Tag2.Replace ("*", "");}
			  if (nat.Enabled){nat.Tag2 = nat.Tag2.Replace ("*", "");}
			  pic5 = new PickerElement("Your Nationality",bContent ?dct["selYourNationality"]:"",new string[] {"British","EU","Other"}, true){Tag2="selYourNationality"};			  
			  // The handler reads pic5 through the captured variable, so pic5 must keep pointing
			  // at the nationality picker. It is not reassigned after this point, and reassigning
			  // it would make the handler read another picker.
			  pic5.ValueSelected += () => {
				  if (pic5.Value=="Other")
				  {
					nat.Enabled =true;
					nat.Tag2 =  nat.Tag2.Replace ("*", "");
					nat2.Enabled =true;
					nat2.Tag2 = nat2.Tag2.Replace ("*", "");
				  }
				  else
				  {
					// Clearing the values as well as starring the tags means OnPause writes "*"
					// for both entries.
					nat.Tag2 =  nat.Tag2.Replace ("*", "") + "*";
					nat.Enabled =false;
					nat.Value = "";
					nat2.Tag2 = nat2.Tag2.Replace ("*", "") + "*"; ;
					nat2.Enabled =false;
					nat2.Value = "";
				  }
				  Saveposition ();
				  ReloadData ();
				  Restoreposition ();
			  };			  
			  main.Add (pic5); 
			  main.Add (nat);
			  main.Add (nat2);
			  main.Add (new StringElement ("Your Health") {color=Color.Orange, FontSize=24});
			  // Each switch and its detail entry start from the same stored "yes". This keeps them
			  // in step, because the handler flips the entry's state rather than reading the
			  // switch.
			  var regis = new BooleanElement ("Are You Registered Disabled?", bContent?dct["chbAreYouRegisteredDisabled"]=="yes":false){Tag2="chbAreYouRegisteredDisabled"};
			  regis.TextOn = "Yes";
			  regis.TextOff = "No";
			  var ee = new EntryElement ("Disability Number", "enter", bContent ?dct["txtPleaseEnterYourDisabilityNumber"]:"", false,bContent ?dct["chbAreYouRegisteredDisabled"]=="yes":false)	{Tag2="txtPleaseEnterYourDisabilityNumber*"};
			  if (ee.Enabled){ee.Tag2=ee.Tag2.Replace ("*", "");}
      		  // Toggles the entry relative to its current state: checking the switch enables it
      		  // and unchecking disables it. The value is cleared either way, and the star follows
      		  // the new state.
      		  regis.ValueChanged += (object sender, System.EventArgs e) => {
					ee.Enabled = !ee.Enabled; 
					if (ee.Enabled)
					{ee.Value="";
					 ee.Tag2 =  ee.Tag2.Replace ("*", "");}
					else
					{ee.Value="";
					 ee.Tag2 =  ee.Tag2.Replace ("*", "") +"*";}
					Saveposition();	ReloadData();	Restoreposition();
				};
			  main.Add (regis);
			  main.Add (ee);
			  // regis is reused for the next switch. The handlers capture ee and ee2, not regis,
			  // so the reuse does not affect them.
			  regis = new BooleanElement ("Any Health Problems?", bContent?dct["chbDoYouHaveAnyHealthProblems"]=="yes":false){Tag2="chbDoYouHaveAnyHealthProblems"};
			  regis.TextOn = "Yes";
			  regis.TextOff = "No";
			  var ee2 = new EntryElement ("State Health Problems", "enter", bContent ?dct["txtPleaseStateYourHealthProblems"]:"", false,bContent ?dct["chbDoYouHaveAnyHealthProblems"]=="yes":false){Tag2="txtPleaseStateYourHealthProblems*"};
			  if (ee2.Enabled){ee2.Tag2=ee2.Tag2.Replace ("*", "");}
			  regis.ValueChanged += (object sender, System.EventArgs e) => {
					ee2.Enabled = !ee2.Enabled;
					if (ee2.Enabled)
					{ee2.Value="";
					 ee2.Tag2 =  ee2.Tag2.Replace ("*", "");}
					else
					{ee2.Value="";
					 ee2.Tag2 =  ee2.Tag2.Replace ("*", "")+"*";}
					Saveposition();	ReloadData();	Restoreposition();
			  	};
			  main.Add (regis);
			  main.Add (ee2);
			  main.Add (new StringElement ("DBS & Driving Licence") {color=Color.Orange, FontSize=24});
      		  // The DBS switch drives two fields, a number entry and an issue date, which are
      		  // enabled and starred together.
      		  var dbs = new BooleanElement ("Do You Have A Curent DBS?",bContent?dct["chbDoYouHaveACurentDBS"]=="yes":false){Tag2="chbDoYouHaveACurentDBS"};
			  dbs.TextOn = "Yes";
			  dbs.TextOff = "No";
			  var dbsd = DateTime.Now;
			  if (bContent && !string.IsNullOrEmpty(dct["txtDBSIssueDate"])) {
			  	dbsd = DateTime.ParseExact (dct["txtDBSIssueDate"] ,"dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);
			  	}
			  var eeD = new EntryElement ("DBS Number", "enter", bContent ?dct["txtPleaseSupplyDBSNumber"]:"", false,bContent ?dct["chbDoYouHaveACurentDBS"]=="yes":false){Tag2="txtPleaseSupplyDBSNumber*"};
			  var dbsDate = new DateElement ("DBS Date", dbsd){Tag2="txtDBSIssueDate*"};
			  // The date's Enabled state is set here, whereas the entries take theirs as the last
			  // constructor argument.
			  dbsDate.Enabled = bContent ?dct["chbDoYouHaveACurentDBS"]=="yes":false;
			  if (dbsDate.Enabled){ 
			  	dbsDate.Tag2 = dbsDate.Tag2.Replace ("*", "");
			  	eeD.Tag2 = eeD.Tag2.Replace ("*", "");}
			  dbs.ValueChanged += (object sender, System.EventArgs e) => {
					// The date copies the entry's new state, so the two stay matched on every
					// toggle.
					eeD.Enabled = !eeD.Enabled;dbsDate.Enabled = eeD.Enabled; 
					if (eeD.Enabled)
					{eeD.Value="";
					 eeD.Tag2 =  eeD.Tag2.Replace ("*", "");
					 dbsDate.Tag2 = dbsDate.Tag2.Replace ("*", "");}
					else
					{eeD.Value="";
					 eeD.Tag2 =  eeD.Tag2.Replace ("*", "")+"*";
					dbsDate.Tag2 =  dbsDate.Tag2.Replace ("*", "")+"*";}
					Saveposition();	ReloadData();	Restoreposition();
					
			  };
			  main.Add (dbs);
			  main.Add (eeD);
			  main.Add (dbsDate);
			  regis = new BooleanElement ("Full UK Driving Licence?",bContent?dct["chbDoYouHaveAFullUkDrivingLicence"]=="yes":false){Tag2="chbDoYouHaveAFullUkDrivingLicence"};
			  regis.TextOn = "Yes";
			  regis.TextOff = "No";
			  main.Add (regis);
			  main.Add (new StringElement ("References") {color=Color.Orange, FontSize=24});
			  // The references switch drives ten entries and four dates across two reference
			  // blocks, plus the two block captions and the upper Confirm button.
			  var refd = new BooleanElement ("Supply Reference Now?", bContent?dct["selReferences"]=="yes":false){Tag2="selReferences"};
			  refd.TextOn = "Yes";
			  refd.TextOff = "No";
			  var r1 =  new EntryElement ("Company", "enter", bContent ?dct["txtCompany1"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtCompany1*"};
			  var r2 =  new EntryElement ("Name", "enter", bContent ?dct["txtName1"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtName1*"};
			  var r3 =  new EntryElement ("Position", "enter", bContent ?dct["txtPosition1"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtPosition1*"};
			  var r4 =  new EntryElement ("Email of Referee", "enter", bContent ?dct["txtEmailAddressOfReferee1"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtEmailAddressOfReferee1*"};
			  var r5 =  new EntryElement ("Phone Number", "enter", bContent ?dct["txtPhoneNumber1"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtPhoneNumber1*"};			  
			 var dtr1 = DateTime.Now;
			  if (bContent && !string.IsNullOrEmpty(dct["txtDateWorkedFrom1"])) {
			  	dtr1 = DateTime.ParseExact (dct["txtDateWorkedFrom1"] ,"dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);			  	
			  	}			 
			 var dtr2 = DateTime.Now;
			  if (bContent && !string.IsNullOrEmpty(dct["txtDateWorkedTo1"])) {
			  	dtr2 = DateTime.ParseExact (dct["txtDateWorkedTo1"] ,"dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);
			  	}
			   // Reference dates start starred, so unless references are on they are saved as "*"
			   // whatever date is showing.
			   var dtr11 = new DateElement ("Date From",dtr1 ){Tag2="txtDateWorkedFrom1*"};
			  var dtr22 = new DateElement ("Date To",dtr2 ){Tag2="txtDateWorkedTo1*"};			
			  dtr11.Enabled = bContent?dct["selReferences"] == "yes":false;
			  dtr22.Enabled = bContent?dct["selReferences"] == "yes":false;
			  // If the stored data has no txtCompany2, all seven second-reference keys are added
			  // as empty strings. That lets the lookups below succeed and the dates fall back to
			  // the current date.
			  try {
		        var s = dct["txtCompany2"];}catch{this.dct.Add("txtCompany2", "");this.dct.Add("txtName2", "");this.dct.Add("txtPosition2", "");this.dct.Add("txtEmailAddressOfReferee2", "");this.dct.Add("txtPhoneNumber2", "");this.dct.Add("txtDateWorkedFrom2", "");this.dct.Add("txtDateWorkedTo2", "");
		    	}			
			  var r12 =  new EntryElement ("Company", "enter", bContent ?dct["txtCompany2"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtCompany2*"};
			  var r22 =  new EntryElement ("Name", "enter", bContent ?dct["txtName2"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtName2*"};
			  var r32 =  new EntryElement ("Position", "enter", bContent ?dct["txtPosition2"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtPosition2*"};
			  var r42 =  new EntryElement ("Email of Referee", "enter", bContent ?dct["txtEmailAddressOfReferee2"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtEmailAddressOfReferee2*"};
			  var r52 =  new EntryElement ("Phone Number", "enter", bContent ?dct["txtPhoneNumber2"]:"", false,bContent ?dct["selReferences"]=="yes":false){Tag2="txtPhoneNumber2*"};
			  // Caption holders for the two reference blocks; they stay blank until references are
			  // switched on.
			  var cr =  new StringElement ("") {color=Color.Orange, FontSize=18};
			  var cr2 =  new StringElement ("") {color=Color.Orange, FontSize=18};
			  var dtr3 = DateTime.Now;
			  if (bContent && !string.IsNullOrEmpty(dct["txtDateWorkedFrom2"])) {
			  	dtr3 = DateTime.ParseExact (dct["txtDateWorkedFrom2"] ,"dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);
			  	}			  
			  var dtr4 = DateTime.Now;
			  if (bContent && !string.IsNullOrEmpty(dct["txtDateWorkedTo2"])) {
			  	dtr4 = DateTime.ParseExact (dct["txtDateWorkedTo2"] ,"dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);
			  	}
			   var dtr32 = new DateElement ("Date From",dtr3 ){Tag2="txtDateWorkedFrom2*"};
			  var dtr42 = new DateElement ("Date To",dtr4 ){Tag2="txtDateWorkedTo2*"};
			  // A Confirm button placed directly after the references switch. Finish ends the
			  // activity, which runs OnPause and OnStop and so saves the form.
			  var gb = new ButtonElement ("Confirm",()=>{Finish ();});
			  dtr32.Enabled = bContent?dct["selReferences"] == "yes":false;
			  dtr42.Enabled = bContent?dct["selReferences"] == "yes":false;
			  // When references were stored as yes, both blocks load with captions and without
			  // stars, so their values are saved under plain names.
			  if (dtr11.Enabled)
		      {
		      	cr.Caption = "First Reference";
		        cr2.Caption = "Second Reference";
		      	r1.Tag2=r1.Tag2.Replace ("*", "");
      			r2.Tag2=r2.Tag2.Replace ("*", "");
      			r3.Tag2=r3.Tag2.Replace ("*", "");
      			r4.Tag2=r4.Tag2.Replace ("*", "");
      			r5.Tag2=r5.Tag2.Replace ("*", "");
      			dtr22.Tag2=dtr22.Tag2.Replace ("*", "");
      			dtr11.Tag2=dtr11.Tag2.Replace ("*", "");
       			r12.Tag2=r12.Tag2.Replace ("*", "");
      			r22.Tag2=r22.Tag2.Replace ("*", "");
      			r32.Tag2=r32.Tag2.Replace ("*", "");
      			r42.Tag2=r42.Tag2.Replace ("*", "");
      			r52.Tag2=r52.Tag2.Replace ("*", "");
      			dtr42.Tag2=dtr42.Tag2.Replace ("*", "");
      			dtr32.Tag2=dtr32.Tag2.Replace ("*", "");
		      }
			  // This check runs before r1 is flipped, so !r1.Enabled means references are being
			  // switched on, and the upper Confirm is removed. When they are switched off, it is
			  // put back just after refd if it is absent. The lower Confirm, b, stays in both
			  // cases.
			  refd.ValueChanged += (object sender, System.EventArgs e) => {	
			  	if (!r1.Enabled)
			  	{ main.Remove(gb); }			  
			  	else if (!main.Elements.Contains(gb))
			  	{ main.Elements.Insert(main.Elements.IndexOf(refd) + 1, gb); }
					// r1 is flipped and every other reference field copies it, so r1 alone records
					// whether references are on.
					r1.Enabled = !r1.Enabled; 
					r2.Enabled = r1.Enabled; 
					r3.Enabled = r1.Enabled;
					r4.Enabled = r1.Enabled;
					r5.Enabled = r1.Enabled;
					dtr11.Enabled = r1.Enabled;
					dtr22.Enabled = r1.Enabled;
					r12.Enabled = r1.Enabled; 
					r22.Enabled = r1.Enabled; 
					r32.Enabled = r1.Enabled;
					r42.Enabled = r1.Enabled;
					r52.Enabled = r1.Enabled;
					dtr32.Enabled = r1.Enabled;
					dtr42.Enabled = r1.Enabled;
					if (r1.Enabled)
					{
						cr.Caption = "First Reference";
			      		cr2.Caption = "Second Reference";
						r1.Tag2=r1.Tag2.Replace ("*", "");
      					r2.Tag2=r2.Tag2.Replace ("*", "");
      					r3.Tag2=r3.Tag2.Replace ("*", "");
      					r4.Tag2=r4.Tag2.Replace ("*", "");
      					r5.Tag2=r5.Tag2.Replace ("*", "");
      					dtr22.Tag2=dtr22.Tag2.Replace ("*", "");
      					dtr11.Tag2=dtr11.Tag2.Replace ("*", "");
       					r12.Tag2=r12.Tag2.Replace ("*", "");
      					r22.Tag2=r22.Tag2.Replace ("*", "");
      					r32.Tag2=r32.Tag2.Replace ("*", "");
      					r42.Tag2=r42.Tag2.Replace ("*", "");
      					r52.Tag2=r52.Tag2.Replace ("*", "");
      					dtr42.Tag2=dtr42.Tag2.Replace ("*", "");
      					dtr32.Tag2=dtr32.Tag2.Replace ("*", "");
					}
					else
					{
						// Switching off blanks the captions and clears the ten text entries. The
						// dates keep their values, but their stars make OnPause write "*" for
						// them.
						cr.Caption = "";
			      		cr2.Caption = "";
					    r1.Value="";
					    r2.Value="";
					    r3.Value="";
					    r4.Value="";
					    r5.Value="";
					    r12.Value="";
					    r22.Value="";
					    r32.Value="";
					    r42.Value="";
					    r52.Value="";
						r1.Tag2=r1.Tag2.Replace ("*", "")+"*";
      					r2.Tag2=r2.Tag2.Replace ("*", "")+"*";
      					r3.Tag2=r3.Tag2.Replace ("*", "")+"*";
      					r4.Tag2=r4.Tag2.Replace ("*", "")+"*";
      					r5.Tag2=r5.Tag2.Replace ("*", "")+"*";
      					dtr22.Tag2=dtr22.Tag2.Replace ("*", "")+"*";
      					dtr11.Tag2=dtr11.Tag2.Replace ("*", "")+"*";
       					r12.Tag2=r12.Tag2.Replace ("*", "")+"*";
      					r22.Tag2=r22.Tag2.Replace ("*", "")+"*";
      					r32.Tag2=r32.Tag2.Replace ("*", "")+"*";
      					r42.Tag2=r42.Tag2.Replace ("*", "")+"*";
      					r52.Tag2=r52.Tag2.Replace ("*", "")+"*";
      					dtr42.Tag2=dtr42.Tag2.Replace ("*", "")+"*";
      					dtr32.Tag2=dtr32.Tag2.Replace ("*", "")+"*";
					}
					Saveposition();	ReloadData();	Restoreposition();
			  };			
			  main.Add (refd);			  
			  // b is the Confirm button at the very end of the form, after the second reference
			  // block.
			  var b = new ButtonElement ("Confirm",()=>{Finish ();});			  
			  main.Add (gb);
			  main.Add (cr);
			  main.Add (r1);			  
			  main.Add (r2);			 
			  main.Add (r3);			 
			  main.Add (r4);			 
			  main.Add (r5);
			  main.Add (dtr11); 
			  main.Add (dtr22);
			  main.Add (cr2);
			  main.Add (r12);			  
			  main.Add (r22);			 
			  main.Add (r32);			 
			  main.Add (r42);			 
			  main.Add (r52);	
			  main.Add (dtr32); 
			  main.Add (dtr42);			  
			  main.Add (b);
			  // Root is assigned only after every element and handler is in place.
			  Root = root;
		}
	}
}

/*
 * Edits a set of extra personal details as a dialog form and keeps them as one JSON string under
 * the preference key "ExtraGeneral". InitializeRoot reads that string, or builds a default one for
 * agencies 3088 and 3188, and turns each JSON property into a text entry or a picker. OnPause and
 * OnStop walk the same section and write every element's caption and value back as JSON. The two
 * directions are linked only by a naming convention: the property "txtFirst_Name" becomes the
 * caption "First Name", and the caption turns back into the same property name on save. Picker
 * choices come from CoolStorage tables, and the Sector picker's list follows the Industry picker.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Vici.CoolStorage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MonoDroid.Dialog;
using Dropins.Chooser.Android;
using Android.Graphics;
using belreria;

namespace belreria
{
	[Activity (Label = "Extra Details", WindowSoftInputMode = SoftInput.StateAlwaysVisible)]			
	public class ExtraGeneral : DialogActivity
	{
		/// <summary>
		/// The single section holding every field; OnPause and OnStop read it back through
		/// Root.Sections[0].
		/// </summary>
		Section main;

		protected override void OnCreate (Bundle bundle)
		{
			// Root is built before base.OnCreate runs, so the form's elements exist when the base
			// dialog activity starts.
			InitializeRoot();
			base.OnCreate (bundle);
		}
		
		/// <summary>
		/// Builds the JSON by hand. Each value goes through JsonConvert.ToString, so quotes and
		/// escapes are written correctly. Any element that is not an EntryElement is read as a
		/// PickerElement.
		/// </summary>
		protected override void OnPause() {
			string str = "{", strValue = "";

			foreach (var element in Root.Sections[0])
			{
				// The caption "Job Title" becomes the key "txtJob_Title", which InitializeRoot
				// turns back into "Job Title".
				string strCap = "txt" + element.Caption.Replace(" ","_");

				if (element is EntryElement)
					strValue = ((EntryElement)element).Value;
				else
					strValue = ((PickerElement)element).Value;

				str += "\"" + strCap + "\":" + JsonConvert.ToString(strValue) + ",";
			}

			// Drops the comma left after the last property before closing the object.
			str = str.Substring(0, str.Length - 1) + "}";

			NSUserDefaults.StandardUserDefaults.SetString(str, "ExtraGeneral");
			
			base.OnPause();

		}
		/// <summary>
		/// Writes the same JSON as OnPause, so the latest values are stored at either lifecycle
		/// step.
		/// </summary>
		protected override void OnStop() {
			string str = "{", strValue = "";

			foreach (var element in Root.Sections[0])
			{
				string strCap = "txt" + element.Caption.Replace(" ","_");

				if (element is EntryElement)
					strValue = ((EntryElement)element).Value;
				else
					strValue = ((PickerElement)element).Value;
				
				str += "\"" + strCap + "\":" + JsonConvert.ToString(strValue) + ",";
			}

			str = str.Substring(0, str.Length - 1) + "}";

			NSUserDefaults.StandardUserDefaults.SetString(str, "ExtraGeneral");
			
			base.OnStop();

		}
		void InitializeRoot()
		{
			
			Root = new RootElement ("General");
			main = new Section ();
			Root.Add (main);

			string str = NSUserDefaults.StandardUserDefaults.StringForKey("ExtraGeneral");

			// For agency 3088 the name, contact and post code fields are forced to "***", whether
			// stored JSON exists or not. The default case below then leaves those fields out of
			// the form.
			if (Vacancies.nAgency == 3088)
			{
				if (string.IsNullOrEmpty (str))
					str = JsonConvert.SerializeObject(new datamap.NDData {txtPostCode = "***", txtFirstName = "***",txtLastName = "***",txtPhoneNo = "***",txtEmail = "***",
						txtBuilding = "",txtCity = "",txtCounty = "", txtDistrict = "", txtStreet = ""});
				else
				{
					datamap.NDData nd = JsonConvert.DeserializeObject<datamap.NDData> (str);
					nd.txtPostCode = "***";
					nd.txtFirstName = "***";
					nd.txtLastName = "***";
					nd.txtPhoneNo = "***";
					nd.txtEmail = "***";
					str = JsonConvert.SerializeObject(nd);
				}
			}

			// Agency 3188 does the same with its own data shape, which also marks selJobTitle.
			if (Vacancies.nAgency == 3188)
			{
				if (string.IsNullOrEmpty (str))
					str = JsonConvert.SerializeObject(new datamap.SpecData {txtPostCode = "***",selJobTitle = "***", txtFirstName = "***",txtLastName = "***",txtPhoneNo = "***",txtEmail = "***",
						txtBuilding = "",txtCity = "",txtCounty = "", txtDistrict = "", txtGOCNumber = "", txtStreet = ""});
				else
				{
					datamap.SpecData nd = JsonConvert.DeserializeObject<datamap.SpecData> (str);
					nd.txtPostCode = "***";
					nd.selJobTitle = "***";
					nd.txtFirstName = "***";
					nd.txtLastName = "***";
					nd.txtPhoneNo = "***";
					nd.txtEmail = "***";
					str = JsonConvert.SerializeObject(nd);
				}
			}

			if (!string.IsNullOrEmpty (str))
			{
				JContainer j = JsonConvert.DeserializeObject<JContainer> (str);

				PickerElement pic = null;
				PickerElement pic2 = null;

				foreach (var item in j)
				{
					string[] s = { ((JProperty)item).Name, ((JProperty)item).Value.ToString() };

					// Reverses the save naming: "txtJob_Title" loses its quotes, its underscores
					// and the text "txt", giving "Job Title". A name such as "selJobTitle" keeps
					// its prefix and falls through to the default case.
					s[0] = s[0].Replace("\"","").Replace("_"," ").Replace("txt","");

					switch (s[0])
					{
						case "Location":

							{
								string[] str2 = CSObject<datamap.AttributeItem>.All().Where(x => x.Attribute.Title == "Location").Select<datamap.AttributeItem, string>(x => x.Title).ToArray<string>();
								PickerElement pic4 = new PickerElement ("Location", s [1].Replace ("\"", "").Trim (), str2);
								main.Add (pic4);
							}
							break;

						// For agency 3188 no Job Title picker is added at all.
						case "Job Title":

							if (Vacancies.nAgency == 3188)
								break;
					
							{
								string[] str2 = CSObject<datamap.AttributeItem>.All().Where(x => x.Attribute.Title == "Role").Select<datamap.AttributeItem, string>(x => x.Title).ToArray<string>();
								PickerElement pic4 = new PickerElement ("Job Title", s [1].Replace ("\"", "").Trim (), str2);
								main.Add (pic4);
							}
							break;

						case "Industry":

							{
								string[] str2 = CSObject<datamap.Industry>.All().Select(x => x.Title).ToArray<string>();
								pic = new PickerElement ("Industry", s [1].Replace ("\"", "").Trim (), str2);
								main.Add (pic);
							}
							break;

						// pic is set only by the Industry case, so the Sector picker is tied to
						// the Industry picker built from an earlier property in the same JSON.
						case "Sector":

							{
								string[] lst2 = CSObject<datamap.JobCat>.All().OrderBy(x => x.Title).Select(x => x.Title).ToArray<string>();
								pic2 = new PickerElement ("Sector", s [1].Replace ("\"", "").Trim (), lst2);

								// Choosing an industry reloads the Sector choices with that
								// industry's job categories, sorted by title. It also clears the
								// current sector, since that sector may not be in the new list.
								pic.ValueSelected += () => {

									datamap.Industry ind = CSObject<datamap.Industry>.All().Where("Title = @Title", "@Title", pic.Value).FirstOrDefault();

									lst2 = ind.JobCats.OrderBy(x => x.Title).Select(x => x.Title).ToArray<string>();
									pic2.Items = lst2;
									pic2.Value = "";
								};

							}
							main.Add (pic2);
							break;

						// Every other property becomes a text entry. For agencies 3088 and 3188 a
						// value of "***" is skipped, so those fields never reach the form.
						default:
							if (Vacancies.nAgency == 3088)
							{
								if (s[1].Replace("\"","").Trim() != "***")
									main.Add(new EntryElement(s[0],s[1].Replace("\"","").Trim()));
							}
							else if (Vacancies.nAgency == 3188)
							{
								if (s[1].Replace("\"","").Trim() != "***")
									main.Add(new EntryElement(s[0],s[1].Replace("\"","").Trim()));
							}
							else
								main.Add(new EntryElement(s[0],s[1].Replace("\"","").Trim()));
							break;
					}
				}
			}
			else
			{
				// With nothing stored, the form starts with only empty Location, Job Title,
				// Industry and Sector pickers, wired the same way as above.
				string[] str2 = CSObject<datamap.AttributeItem>.All().Where(x => x.Attribute.Title == "Location").Select<datamap.AttributeItem, string>(x => x.Title).ToArray<string>();
				PickerElement pic4 = new PickerElement("Location","",str2);
				main.Add (pic4);

				string[] str3 = CSObject<datamap.AttributeItem>.All().Where(x => x.Attribute.Title == "Role").Select<datamap.AttributeItem, string>(x => x.Title).ToArray<string>();
				PickerElement pic5 = new PickerElement("Job Title","",str3);
				main.Add (pic5);

				string[] lst = CSObject<datamap.Industry>.All().Select(x => x.Title).ToArray<string>();

				PickerElement pic = new PickerElement("Industry","",lst);
				main.Add (pic);

				string[] lst2 = CSObject<datamap.JobCat>.All().OrderBy(x => x.Title).Select(x => x.Title).ToArray<string>();
				PickerElement pic2 = new PickerElement("Sector","",lst2);

				pic.ValueSelected += () => {

					datamap.Industry ind = CSObject<datamap.Industry>.All().Where("Title = @Title", "@Title", pic.Value).FirstOrDefault();

					lst2 = ind.JobCats.OrderBy(x => x.Title).Select(x => x.Title).ToArray<string>();
					pic2.Items = lst2;
					pic2.Value = "";
				};

				main.Add (pic2);
			}
		}
	}
}

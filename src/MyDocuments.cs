/*
 * Shows the user's documents grouped by document type and lets them add documents through Dropbox
 * or a camera/picker screen. InitializeRoot fetches the agency's document groups and falls back to
 * agency-wide document types when the group data is null. Each type becomes a section headed by a
 * myTick that opens the add dialog, filled with the fetched documents of that type. A Dropbox
 * choice returns in OnActivityResult, where its link is posted through Vacancies.uploadWeb2 and
 * the form is rebuilt. bReloaded keeps OnCreate and the following OnResume from fetching twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MonoDroid.Dialog;

using datamap;

using Newtonsoft.Json;

using Vici.CoolStorage;
using Android.Content;
using Android.Content.PM;

using Android.App;
using Android.OS;

using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.InputMethodServices;
using Android.Graphics;

using Java.IO;

using System.IO;

using Dropins.Chooser.Android;
using Path = System.IO.Path;

namespace belreria
{
	[Activity (Label = "", WindowSoftInputMode = SoftInput.StateVisible|SoftInput.AdjustPan  )]			

	public class MyDocuments : DialogActivity
	{				
		DBChooser chooser = null;

		/// <summary>
		/// This request code is passed to the chooser's Launch and checked again in
		/// OnActivityResult.
		/// </summary>
		const int dropboxRequest = 99;

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			if (requestCode != dropboxRequest) {
				base.OnActivityResult (requestCode, resultCode, data);
			}

			// A cancelled or failed choice leaves the list unchanged.
			if (resultCode != Result.Ok) {
				return;
			}

			// Only the chosen file's direct link and name are posted, with the session GUID, to a
			// URL carrying the agency and document type. An empty reply shows the connection
			// toast.
			var result = new DBChooser.Result (data);
			var name = result.Name;
			var Url= result.Link.ToString ();

			if (String.IsNullOrEmpty(Vacancies.uploadWeb2 (Vacancies.strDropFile+"?Agency=" + Vacancies.nAgency.ToString ()+"&type=" +Vacancies.documenttype.ToString (),
				new string[] {"data","name","GUID"}, 
				new string [] { Url,name, Vacancies.strGUID},true))) {
				Toast t = Toast.MakeText (this,"Unable to connect.   Please try again when you have a stable internet connection.",ToastLength.Long);
				t.SetGravity (GravityFlags.Center, 0, 0);
				t.Show ();
			}

			// The form is rebuilt whether or not the upload succeeded.
			InitializeRoot ();
			ReloadData ();
		}


		/// <summary>
		/// Set at the end of InitializeRoot and cleared in OnPause, so a resume after a pause
		/// fetches again.
		/// </summary>
		bool bReloaded=false;

		protected override void OnPause ()
		{
			base.OnPause ();
			bReloaded = false;
		}
		protected override void OnResume ()
		{
			base.OnResume ();
			if (!bReloaded) {
				InitializeRoot ();   
				ReloadData ();
			}
		}
		/// <summary>
		/// Stays null when no Agency record is found; the folder path then falls back to the
		/// external storage root.
		/// </summary>
		Java.IO.File _dir;

		void CreateDirectoryForPictures ()
		{
			// Targets a folder named after the agency under public Documents, or under the
			// external storage root if that throws; Mkdirs also creates missing parents.
			Agency ag = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
			if (ag != null) {
				try
				{
				_dir = new Java.IO.File(
					Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments), ag.Name);
				}
				catch
				{
					_dir = new Java.IO.File(
						Android.OS.Environment.ExternalStorageDirectory, ag.Name);
				}
				if (!_dir.Exists ()) {
					_dir.Mkdirs ();
				}
			}

		}
		public void InitializeRoot()
		{
			CreateDirectoryForPictures ();
			// Every type tick shares this action, which builds a fresh dialog each time; titles
			// switch to the other wording when Vacancies.nIRet is 1.
			Action method =()=> {
				Android.App.AlertDialog.Builder builder = null;
				builder = new Android.App.AlertDialog.Builder(this);
				builder.SetTitle(Vacancies.nIRet==1?"dogfennau":"Documents");
				builder.SetMessage(Vacancies.nIRet==1?"anfon Gyda":"Send With");

				builder.SetPositiveButton("DropBox", (object sender, DialogClickEventArgs e) => { 
					// The chooser's result comes back through OnActivityResult under
					// dropboxRequest.
					chooser.ForResultType (DBChooser.ResultType.DirectLink).Launch (this, dropboxRequest);
				});

				builder.SetNeutralButton("Camera/Picker", delegate {	 
					// "Take" is stored as 0 before the takepic activity starts.
					NSUserDefaults.StandardUserDefaults.SetInt (0, "Take");
					Intent intent1 = new Intent(this, typeof(takepic));
					this.StartActivity(intent1);
				});

				builder.SetNegativeButton(Vacancies.Find("Cancel",0), delegate {
				});

				builder.Show();

			};

			RootElement root = new RootElement( Vacancies.nIRet==1?"fy Dogfennau":"My Documents") {};


			string strData = "";
			// Each listed document's local path is this folder combined with its filename.
			string folder = (_dir ?? Android.OS.Environment.ExternalStorageDirectory).AbsolutePath;
			bool bAgencyTypes = false;

			strData=Vacancies.GetWeb(Vacancies.strAPI+Vacancies.nAgency.ToString ()+"&Request=docgroup&GUID="+Vacancies.strGUID,null,false);
			DocGroupResult dgr = null;
			if (!String.IsNullOrEmpty (strData)) {
				dgr = JsonConvert.DeserializeObject<DocGroupResult> (strData);
			}
			// An empty group reply leaves dgr null and strData empty, so no sections are built.
			// Null data switches to agency types, and bAgencyTypes picks which JSON shape is
			// parsed.
			if ((dgr != null) && (dgr.data == null)) {
				strData=Vacancies.GetWeb(Vacancies.strAPI+Vacancies.nAgency.ToString ()+"&Request=doctypes",null,false);
				bAgencyTypes = true;
			}

			if ((!String.IsNullOrEmpty (strData))) {
				List<Section> typeList = new List<Section> ();
				if (bAgencyTypes) {
					doctyperesult dtr = JsonConvert.DeserializeObject<doctyperesult> (strData);
					foreach (doctype dt in dtr.data) {
						Section t = new Section ("") {};
						t.Add (new myTick (dt.Title , method, dt.Number,this));
						typeList.Add (t);
					}
				}
				else {
					foreach (DocumentGroupType dt in dgr.data.DocumentGroupTypes) {
						Section t = new Section ("") {};
						t.Add (new myTick (dt.DocType.Title , method, dt.DocType.Number,this));
						typeList.Add (t);
					}
				}
				strData=Vacancies.GetWeb(Vacancies.strAPI+Vacancies.nAgency.ToString ()+"&Request=documents&GUID="+Vacancies.strGUID,null,false);
				documentresult dr = JsonConvert.DeserializeObject<documentresult> (strData);	//	 get all the docs 

				// Each section's first element is its myTick, whose value is compared with
				// document.type.
				if (dr != null && dr.data != null) {
					foreach (Section t in typeList) {
						myTick tx = (myTick)(t.Elements [0]);
						document[] q = dr.data.Where (f => f.type == tx.value).ToArray ();
						for (int j = 0; j < q.Length; j++) {
							t.Add (new MyDocumentElement (q [j].size, q [j].name, q [j].ID, Path.Combine (folder, q [j].filename), this));
						}
						// For agency 3168, only sections holding at least one document besides the
						// tick are added; other agencies show every type.
						if (Vacancies.nAgency != 3168) {
							root.Add (t);
						} else if (t.Elements.Count > 1) {
							root.Add (t);
						}
					}
				}

			}

			// The new form replaces any earlier one in a single assignment.
			Root = root;
			bReloaded = true;
		}


		protected override void OnCreate (Bundle bundle)
		{
			// The chooser is created before the form is built, so it exists before any dialog
			// button can launch it.
			chooser = new DBChooser (Vacancies.dropboxAppKey);
			this.InitializeRoot ();   
			base.OnCreate (bundle);	

		}

	}
}

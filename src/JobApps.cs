/*
 * Lists the signed-in user's job applications, read from an App.json file in Vacancies.strPath
 * rather than from the database. setup deserializes the file into Vacancies.status and turns each
 * application's JOBID into a QueryResult for JobListAdapter2. OnResume keeps the list behind a
 * login prompt when the user is not signed in, and retries setup while no results are loaded.
 * Tapping a row writes the job and application state into shared Vacancies fields before opening
 * AgencyJobItem.
 */
using System;
using System.Linq;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using datamap;

namespace belreria
{
	[Activity (Label = "Job Applications")]			
	public class jobapps : ActivityA
	{
		protected Dialog currentDialog;
		string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		JobListAdapter2 listAdapter = null;
		QueryResult[] results;

		/// <summary>
		/// Android builds this dialog once per id; the message shown each time is applied
		/// afterwards by OnPrepareDialog from dialogMessage.
		/// </summary>
		protected override Dialog OnCreateDialog(int id)
		{
			if (id == MESSAGE_DIALOG)
			{
				var builder = new AlertDialog.Builder(this);
				builder.SetMessage("                                 ");
				builder.SetNegativeButton(Resource.String.cancel, delegate {
				});
				// OK opens the Social screen only if the user is still not signed in; Cancel just
				// closes the dialog.
				builder.SetPositiveButton(Resource.String.ok, delegate {
					if (!Vacancies.signedin)
					{
						Intent intent = new Intent(this, typeof(Social));
						intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
						this.StartActivity(intent);
					}
				});
				return builder.Create();
			}
			return base.OnCreateDialog(id);
		}
		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args) {
			if (id == MESSAGE_DIALOG) {
				((AlertDialog)dialog).SetMessage(dialogMessage);
				// Kept so that dismissDialog can close this dialog before a new message is shown.
				currentDialog = dialog;
			} else {
				base.OnPrepareDialog(id,dialog,args);
			}
		}
		protected void showCustomDialog(string text) {
			dismissDialog();
			dialogMessage = text;
			ShowDialog(MESSAGE_DIALOG);
		}
		protected void dismissDialog() {
			if (null != currentDialog && currentDialog.IsShowing) {
				currentDialog.Dismiss();
			}
		}
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			int item_id = item.ItemId;
			Vacancies.DoMenu (this, item_id, 4);
			Finish ();
			return true;
		}
		/// <summary>
		/// When App.json is missing or empty, results is left as it was, which is null on the first
		/// call.
		/// </summary>
		protected void setup ()
		{
			var jsonpath = Path.Combine(Vacancies.strPath, "App.json");
			string Json = "";
			if (File.Exists (jsonpath))
			{
				var stream = new StreamReader(jsonpath);
				Json = stream.ReadToEnd ();
				stream.Close ();
			}
			if (!string.IsNullOrEmpty (Json))
			{
				datamap.statusresult status = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.statusresult>(Json);
				Vacancies.status = status;
				// One slot per application, filled in file order; with no data the array is empty
				// rather than null.
				results = new QueryResult[status.data != null ? status.data.Count : 0];
				var n = 0;
				if (status.data != null && status.data.Count > 0)
				{
					foreach (var z in status.data)
					{
						results[n] = new QueryResult();
						results[n++].JobID = z.JOBID;
					}
				}
			}
		}					
		protected override void OnResume ()
		{
			base.OnResume ();

			if (!Vacancies.signedin)
			{
				showCustomDialog (Vacancies.nIRet == 1 ? "Mewngofnodwch i weld eich ceisiadau" : "Please login to see your applications");
				return;
			}

			// results stays null only while setup has found no usable file, so each resume retries
			// until App.json exists.
			if (results == null)
			{
				setup ();
				listAdapter.items = results;
				listAdapter.NotifyDataSetChanged ();
			}
		}
		protected override void OnCreate (Bundle bundle)
		{
			if (((int)Android.OS.Build.VERSION.SdkInt) < 11)
				this.RequestWindowFeature (WindowFeatures.NoTitle);

			SetContentView (Resource.Layout.jobapps);
			Caption = Vacancies.Find ("Job Applications");
			base.OnCreate (bundle);

			setup();

			listAdapter = new JobListAdapter2 (this, results);

			ListView listView = FindViewById<ListView> (Resource.Id.listView1);
			if (Vacancies.bTableViews)
			{
				listView.DividerHeight = 0;
			}
			if (Vacancies.bImages)
			{
				((View)listView.Parent).SetBackgroundDrawable (Vacancies.background);
			}
			else
			{
				((View)listView.Parent).SetBackgroundColor (Vacancies.WindowColor);
			}
			listView.Adapter = listAdapter;
			listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs> (listView_ItemClick);
			listAdapter.items = results;
			listAdapter.NotifyDataSetChanged ();
		}
		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			Job job = listAdapter.GetItemAtPosition (e.Position);
			Vacancies.JobID = job.JobID;
			Vacancies.strJobRef = job.Reference;

			// Both flags are reset first, so a job with no matching application leaves them both
			// false.
			Vacancies.cancancel = false;
			Vacancies.cancelled = false;
			if (Vacancies.status != null)
			{
				var app = Vacancies.status.data.Where (p => p.JOBID == job.JobID).FirstOrDefault ();
				if (app != null)
				{
					Vacancies.cancancel = true;
					Vacancies.AppID = app.APPLICATIONID.ToString ();
					// An application with any status entry equal to 8 is marked as cancelled and
					// as no longer cancellable.
					var state = app.statuses.Where (k => k.status == 8).FirstOrDefault ();
					if (state != null)
					{
						Vacancies.cancancel = false;
						Vacancies.cancelled = true;
					}
				}
			}
			StartActivity (typeof(AgencyJobItem));
		}
	}
}

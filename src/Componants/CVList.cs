/*
 * Shows the signed-in user's CVs in one of two modes, chosen by the Select extra. Manage mode has
 * three action rows for adding CVs and offers to delete any CV that is tapped. Select mode applies
 * for the current job with the CV that is tapped. Each tap stores the row's ID and position in
 * fields, and one shared confirm dialog runs the delete or apply request when OK is pressed. The
 * CV list is held in Vacancies.myCV and cached to CV.json after each successful listcvs call,
 * while CVs added elsewhere arrive through Vacancies.FileAdded in OnResume or through
 * OnActivityResult for Dropbox.
 */
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.IO;
using System.Collections.Generic;
using System;
using Dropins.Chooser.Android;
using Newtonsoft.Json;
using Vici.CoolStorage;


namespace belreria
{
	[Activity(Label = "Your CVs")]			
	public class CVList : ActivityA		
	{

		/// <summary>
		/// Set by OnPrepareDialog to the confirm dialog so dismissDialog can close it before
		/// another dialog is shown.
		/// </summary>
		protected Dialog currentDialog;
		protected const int MESSAGE_DIALOG = 2;
		/// <summary>
		/// Text for the next dialog; showCustomDialog sets it before ShowDialog, and
		/// OnPrepareDialog copies it into the confirm dialog.
		/// </summary>
		private string dialogMessage;
        private List<CVItem> CVItems;
        private CVListAdapter listAdapter;

        DBChooser chooser;

        /// <summary>
        /// True for manage mode and false for select mode; OnCreate sets it from the Select extra.
        /// </summary>
        bool bMode = true;
        /// <summary>
        /// Request code passed to the Dropbox chooser and checked again in OnActivityResult.
        /// </summary>
        private const int dropboxRequest = 0;


        #region "Dialog boxes"
        protected override Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                // Plain notice with only an OK button; it reads dialogMessage at the moment the
                // dialog is built.
                case 1:
                    var builder = new AlertDialog.Builder(this);
                    builder.SetMessage(dialogMessage);
                    builder.SetPositiveButton(Resource.String.OK, (sender, args) =>
                    {
                    });
                    return builder.Create();
                case MESSAGE_DIALOG:
                    var builder1 = new AlertDialog.Builder(this);
                    // This message is replaced by dialogMessage in OnPrepareDialog each time the
                    // dialog is shown.
                    builder1.SetMessage("                                 ");
                    builder1.SetPositiveButton(Resource.String.OK, (sender, args) =>
                    {
                        System.Console.WriteLine("OK");
                        string d;

                        // Select mode applies for Vacancies.strJobRef with the CV whose ID the
                        // item click stored, and posts the filters from Vacancies.SendFilters with
                        // the request.
                        if(!bMode)
                        {
                            d = Vacancies.uploadWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=applyjob&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId + "&Ref=" + System.Web.HttpUtility.UrlEncode(Vacancies.strJobRef) + "&CVID=" + ID.ToString(), "Filters",Vacancies.SendFilters(), false);
                            // Kept as the message if the reply is empty; replaced by the server's
                            // errorMessage when errorCode is nonzero.
                            string strReturn = "Communication Error, Please try again.";
                            Vacancies.Success = false;
                            if(!string.IsNullOrEmpty(d))
                            {
                                datamap.statusresult1 g = JsonConvert.DeserializeObject<datamap.statusresult1>(d);
                                strReturn = "Your job application has been received.";
                                if(g.errorCode != 0)
                                    strReturn = g.errorMessage;
                                else
                                {
                                    // After a successful application the job status list is
                                    // fetched again so the stored status includes the new
                                    // application.
                                    string strJob = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=jobstatus&GUID=" + Vacancies.strGUID, null, false);
                                    if(!string.IsNullOrEmpty(strJob))
                                    {
                                        datamap.statusresult x1 = JsonConvert.DeserializeObject<datamap.statusresult>(strJob);
                                        if(x1.errorCode == 0)
                                        {
                                            Vacancies.Success = true;
                                            if(x1.data != null && x1.data.Count > 0)
                                            {
                                                // Each returned JOBID is looked up in the local job
                                                // table and replaced by the lookup result, so a job
                                                // with no local row ends up with JOBID 0.
                                                foreach (datamap.retap retap in x1.data)
                                                {
                                                    int nJOBID;
                                                    string strWeb1 = "select jobid from job where jobID='{0}'";
                                                    nJOBID = retap.JOBID;
                                                    int nResult = CSDatabase.GetScalar<int>(string.Format(strWeb1, nJOBID.ToString()));
                                                    retap.JOBID = nResult;
                                                }
                                                // Walks backwards so RemoveAt does not shift entries
                                                // not yet checked; for JOBIDs 5, 0, 7 the loop
                                                // removes index 1 and keeps 5 and 7.
                                                for (int i1 = x1.data.Count - 1; i1 >= 0; i1--)
                                                {
                                                    if (x1.data[i1].JOBID == 0)
                                                        x1.data.RemoveAt(i1);
                                                }
                                            }                                            
                                            System.IO.StreamWriter file2 = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "App.json"));
                                            file2.Write(JsonConvert.SerializeObject( x1));
                                            file2.Close();
                                            Vacancies.status = x1;
                                        }
                                    }
                                } 
                                // Only set when the apply request returned text; with an empty
                                // reply strMessage keeps its previous value.
                                Vacancies.strMessage = strReturn;
                            }                            
                            // The activity closes after an apply attempt whether or not it
                            // succeeded.
                            Vacancies.bApplied = true;
                            Finish();
                            return;
                        }
                        // Manage mode deletes the CV with the stored ID; an empty reply stops here
                        // and leaves the list unchanged.
                        string strWeb2 = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=deletecv&GUID=" + Vacancies.strGUID + "&ID=" + ID.ToString(), null, false);
                        if(string.IsNullOrEmpty(strWeb2))
                            return;

                        // The list is fetched again so Vacancies.myCV and CV.json match the server
                        // after the delete.
                        strWeb2 = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + Vacancies.strGUID, null, false);
                        if (!string.IsNullOrEmpty(strWeb2))
                        {
                            datamap.cvresult x = JsonConvert.DeserializeObject<datamap.cvresult>(strWeb2);
                            if (x.errorCode == 0)
                            {
                                Vacancies.myCV = x;
                                System.IO.StreamWriter file2 = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "CV.json"));
                                file2.Write(strWeb2);
                                file2.Close();
                            }
                        }
                        // nPos is the adapter row, which in manage mode counts the three action
                        // rows, so it indexes the adapter items and not myCV.data.
                        if (nPos != -1)
                        {
                            listAdapter.items.RemoveAt(nPos);
                            listAdapter.NotifyDataSetChanged();
                        }

                    });
                    builder1.SetNegativeButton(Resource.String.Close, (sender, args) =>
                    {
                        System.Console.WriteLine("Close");
                    });
                    return builder1.Create();
                default:
                    return base.OnCreateDialog(id);
            }


        }

        protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
        {
            if (id == MESSAGE_DIALOG)
            {
                ((AlertDialog)dialog).SetMessage(dialogMessage);
                currentDialog = dialog;
            }
            else
            {
                base.OnPrepareDialog(id, dialog, args);
            }
        }

        /// <summary>
        /// Overload that shows any dialog id, used here for the id 1 notice.
        /// </summary>
        protected void showCustomDialog(string text, int i)
        {
            dismissDialog();
            dialogMessage = text;
            ShowDialog(i);
        }
        protected void showCustomDialog(string text)
        {
            dismissDialog();
            dialogMessage = text;
            ShowDialog(MESSAGE_DIALOG);
        }

        /// <summary>
        /// Closes the confirm dialog if it is still open, so a new prompt does not open over an old
        /// one.
        /// </summary>
        protected void dismissDialog()
        {
            if (currentDialog != null && currentDialog.IsShowing)
            {
                currentDialog.Dismiss();
            }
        }
        #endregion

        /// <summary>
        /// ID of the CV chosen by the last tap and its row in the list; both stay -1 until a CV row
        /// is tapped.
        /// </summary>
        int ID = -1;
        int nPos = -1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int nID;
            nID = item.ItemId;
            // Any menu choice is handed to Vacancies.DoMenu, and then this screen closes.
            Vacancies.DoMenu(this, nID, -1);
            Finish();
            return true;
        }
		protected override void OnResume ()
		{
			base.OnResume ();
            // FileAdded is 1 after an upload from FileList; the value 2 is acted on only for an
            // entry named LinkedIn Profile. In both cases the newest CV is taken to be the last
            // entry of myCV.data.
            if (Vacancies.FileAdded != 0 && Vacancies.myCV != null)
            {
                datamap.CV n = Vacancies.myCV.data[Vacancies.myCV.data.Count - 1];
                if (Vacancies.FileAdded == 2 && n.name == "LinkedIn Profile")
                {
                    // The LinkedIn entry is matched by title, so returning with it already listed
                    // adds no duplicate.
                    CVItem m = listAdapter.items.Find(x => x.title == n.name);
                    if(m == null)
                        listAdapter.items.Add(new CVItem(n.name, n.ID));
                }
                else
                    if(Vacancies.FileAdded == 1)
                    listAdapter.items.Add(new CVItem(n.name, n.ID));
                listAdapter.NotifyDataSetChanged();
            }
            // Reset so the same CV is not appended again on the next resume.
            Vacancies.FileAdded = 0;


        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode != dropboxRequest)
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
            if (resultCode != Result.Ok)
            {
                return;
            }
            // The chooser returns a direct link and a file name, which are posted with the user's
            // GUID to Vacancies.strDrop; the CV list is then fetched and cached again.
            var result = new DBChooser.Result(data);
            var name = result.Name;
            var link = result.Link.ToString();
            Vacancies.uploadWeb2(Vacancies.strDrop, new string[] { "data", "name", "GUID" }, new string[] { link, name, Vacancies.strGUID }, true);
            string responseString = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + Vacancies.strGUID, null, false);
            if(!string.IsNullOrEmpty(responseString))
            {
                datamap.cvresult y = JsonConvert.DeserializeObject<datamap.cvresult>(responseString);
                if (y.errorCode == 0)
                {
                    Vacancies.myCV = y;
                    System.IO.StreamWriter file2 = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "CV.json"));
                    file2.Write(responseString);
                    file2.Close();
                }
            }
            if (Vacancies.myCV != null && Vacancies.myCV.data.Count > 0)
            {
                datamap.CV n = Vacancies.myCV.data[Vacancies.myCV.data.Count - 1];
                // Matches by ID, so a CV that is already listed is not added twice.
                if (listAdapter.items.Find(x => x.ID == n.ID) == null)
                    listAdapter.items.Add(new CVItem(n.name, n.ID));
                listAdapter.NotifyDataSetChanged();

            }

        }
		protected override void OnCreate (Bundle bundle)
		{
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
            }
            SetContentView (Resource.Layout.cvlist);
            chooser = new DBChooser(Vacancies.dropboxAppKey);
			Caption = "Your CVs";	
			// GetStringExtra returns null when the extra is absent. Any value other than the exact
			// string "false" therefore selects select mode, and so does a missing extra.
			if(Intent.GetStringExtra ("Select") != "false")
				bMode = false;
			if (!bMode)
				Caption = "Please select a CV";
			base.OnCreate (bundle);
            ViewGroup view = (ViewGroup)Window.PeekDecorView();
            if (Vacancies.bImages)
                view.SetBackgroundDrawable(Vacancies.background);
            else
                view.SetBackgroundColor(Vacancies.WindowColor);
            CVItems = new List<CVItem>();
			// Manage mode puts three action rows with ID -1 at positions 0 to 2, and
			// listView_ItemClick depends on this order.
			if(bMode)
			{
				CVItems.Add(new CVItem("Upload CV", -1));
				CVItems.Add(new CVItem("Add Dropbox CV", -1));
				CVItems.Add(new CVItem("Authorise LinkedIn", -1));

			}
			// A signed-out user gets no list; the activity finishes at once.
			if(Vacancies.signedin == false)
			{
				Finish ();
				return;
			}
			// The server is only asked when no list is held in memory; otherwise the existing myCV
			// is shown.
			if (Vacancies.myCV == null)
			{
				string responseString = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + Vacancies.strGUID, null, false);
				if(!string.IsNullOrEmpty(responseString))
				{
					datamap.cvresult y = JsonConvert.DeserializeObject<datamap.cvresult>(responseString);
					if (y.errorCode == 0)
					{
						Vacancies.myCV = y;
						System.IO.StreamWriter file2 = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "CV.json"));
						file2.Write(responseString);
						file2.Close();
					}
				}
			}
			if(Vacancies.myCV != null)
			{
				foreach (datamap.CV m in Vacancies.myCV.data)
				{
					CVItems.Add(new CVItem(m.name, m.ID));
				}	
			}                
			listAdapter = new CVListAdapter(this, CVItems, bMode);
			// Get our UI controls from the loaded layout:
			ListView listView = FindViewById<ListView> (Resource.Id.itemListView);
			if(Vacancies.bTableViews)
				listView.DividerHeight = 0;
			listView.Adapter = listAdapter;
			listView.ItemClick += listView_ItemClick;

		}

        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
			int nPos2;
			nPos2 = e.Position;
			// In manage mode positions 0, 1 and 2 are the Upload, Dropbox and LinkedIn rows. Any
			// higher position is a CV, so position 3 is the first CV and leads to a delete prompt.
			if (bMode)
			{
				if (nPos2 == 0)
				{
					Intent notes = new Intent(this, typeof(FileList));
					notes.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
					StartActivity(notes);
					return;
				}
				else if (nPos2 == 1)
				{
					// Below Android 3.1 the Dropbox chooser is not launched, and a notice is shown
					// in dialog 1 instead.
					if (Build.VERSION.SdkInt < BuildVersionCodes.HoneycombMr1)
					{
						showCustomDialog("Sorry. Not supported on Android verions below 3.1", 1);
						return;
					}
					chooser.ForResultType(DBChooser.ResultType.DirectLink).Launch(this, dropboxRequest);
					return;
				}
				else if (nPos2 == 2)
				{
					Intent notes = new Intent(this, typeof(authdrop));
					notes.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
					StartActivity(notes);
					return;
				}

				CVItem cvitem = listAdapter.GetItemAtPosition(nPos2);
				nPos = nPos2;
				ID = cvitem.ID;
				showCustomDialog("Delete CV " + cvitem.title + "?");
			}
			else
			{
				// Select mode has no action rows, so position 0 is already the first CV.
				CVItem cvitem = listAdapter.GetItemAtPosition(nPos2);
				nPos = nPos2;
				ID = cvitem.ID;;
				showCustomDialog("Apply with " + cvitem.title + "?");
			}
 
        }



    }
}

/*
 * Lets the user browse external storage and pick a document to upload as a CV. fill lists one
 * folder: subfolders first, then files with a DOCX, PDF, TXT, DOC or RTF extension, with a parent
 * entry on top except at the storage root. Tapping a folder or the parent entry calls fill again,
 * while tapping a file stores it in pickfile and asks for confirmation. On OK the file is posted
 * to the addcv request and the CV list is fetched and cached to CV.json. Vacancies.FileAdded is
 * then set to 1 before finishing, so CVList appends the new entry on resume.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.IO;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System;
using Newtonsoft.Json;
using System.Net;
using Vici.CoolStorage;
using File = Java.IO.File;

namespace belreria
{
	[Activity(Label = "FileList")]
	public class FileList : ListActivity
    {
        /// <summary>
        /// Starting folder, set in OnCreate and passed to fill.
        /// </summary>
        File currentDir;
        FileArrayAdapter adapter;
        string strLast = "";

        protected Dialog currentDialog;
        protected const int MESSAGE_DIALOG = 2;

        private string dialogMessage;

        /// <summary>
        /// File chosen by the last tap, read by the OK handler of the confirm dialog.
        /// </summary>
        File pickfile;


        #region "Dialog boxes"
        protected override Dialog OnCreateDialog(int id)
        {
            if (id == MESSAGE_DIALOG)
            {
                var builder = new AlertDialog.Builder (this);
                // Replaced by dialogMessage in OnPrepareDialog each time the dialog is shown.
                builder.SetMessage("                                 ");
                builder.SetPositiveButton(Resource.String.OK, (sender, args) => {
                    System.Console.WriteLine("OK");
                    WebClient client = new WebClient();
                    // Only the file name goes in the query string, escaped; UploadFile sends the
                    // file itself as the request body.
                    string strWeb = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=addcv&GUID=" + Vacancies.strGUID + "&FileName=" + System.Uri.EscapeDataString(pickfile.Name) + "&EC=1";
                    byte[] res;
                    try
                    {
                        res = client.UploadFile(strWeb, pickfile.AbsolutePath);
                    }
                    catch (WebException)
                    {
                        // A failed upload closes the dialog with no message and leaves the CV list
                        // as it was.
                        return;
                    }
                    finally
                    {
                        client.Dispose();
                    }
                    // Any nonempty reply counts as an accepted upload; its content is not checked
                    // before the list is fetched fresh.
                    string responseString = System.Text.Encoding.UTF8.GetString(res);
                    if (string.IsNullOrEmpty(responseString))
                        return;
                    responseString = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + Vacancies.strGUID, null, false);
                    if (string.IsNullOrEmpty(responseString))
                        return;

                    datamap.cvresult y = JsonConvert.DeserializeObject<datamap.cvresult>(responseString);
                    if (y.errorCode == 0)
                    {
                        System.IO.StreamWriter file2 = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "CV.json"));
                        file2.Write(responseString);
                        file2.Close();
                        // FileAdded and myCV are set, and the screen closes, only when errorCode
                        // is 0; otherwise the browser stays open.
                        Vacancies.FileAdded = 1;
                        Vacancies.myCV = y;
                        Finish();
                    }
                });
                builder.SetNegativeButton(Resource.String.Close, (sender, args) => {
                    System.Console.WriteLine("Close");
                });
                return builder.Create();
            }
            return base.OnCreateDialog(id);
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

        protected void showCustomDialog(string text)
        {
            dismissDialog();
            dialogMessage = text;
            ShowDialog(MESSAGE_DIALOG);
        }

        protected void dismissDialog()
        {
            if (currentDialog != null && currentDialog.IsShowing)
            {
                currentDialog.Dismiss();
            }
        }
        #endregion

        protected override void OnCreate(Bundle bundle)
        {
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
			{
				RequestWindowFeature(WindowFeatures.NoTitle);
			}
            base.OnCreate(bundle);
            SetContentView (Resource.Layout.filelist);
            ((View)Window.FindViewById<View>(Resource.Id.title1).Parent).SetBackgroundColor(Vacancies.TintColor);
            if(Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb && ActionBar != null)
                ActionBar.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor("#000000")));

            var view = (ViewGroup)Window.PeekDecorView();
            // The Help button appears only when the local store holds a contact titled _CVHelp_A;
            // the click looks it up again and opens it in ContactItem.
            if (CSObject<datamap.Contact>.All().Where("Title ='_CVHelp_A'").FirstOrDefault() != null)
            {
                FindViewById<View>(Resource.Id.title2).SetBackgroundColor(Vacancies.TintColor);
                var m = (Button)view.FindViewById(Resource.Id.menu);
                m.SetText("Help", TextView.BufferType.Normal);
                m.SetTextSize(Android.Util.ComplexUnitType.Pt, 6);
                helper.ButtonColor(m);
                m.Visibility = ViewStates.Visible;
                m.Click += (sender, e) =>
                {
                    datamap.Contact i = CSObject<datamap.Contact>.All().Where("Title ='_CVHelp_A'").FirstOrDefault();
                    if (i != null)
                    {
                        Vacancies.ContactID = i.ContactID;
                        StartActivity(typeof(ContactItem));
                    }
                };
            }
            if (Vacancies.bImages)
                view.SetBackgroundDrawable(Vacancies.background);
            else
            {
                view.SetBackgroundColor(Vacancies.WindowColor);
                ListView.SetBackgroundColor(Vacancies.WindowColor);
            }

            ListView.CacheColorHint = Android.Graphics.Color.Transparent;

            // Browsing starts at the external storage root.
            currentDir = new File(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath);
			fill(currentDir);
		}

		private void fill(File f)
		{
            // ListFiles gives null for a folder that cannot be read, so an empty array is used and
            // only the parent entry is listed.
            File[] dirs = f.ListFiles() ?? new File[0];

			// set the title
			Title = f.Name;
            // Below Honeycomb the window has no title bar, so the folder name is written into the
            // title1 view.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                var title1 = FindViewById<TextView>(Resource.Id.title1);
                title1.Text = Title;

                title1.SetTextColor(Vacancies.MenuColor);
            }


            List<Option> dir = new List<Option> ();
			List<Option> fls = new List<Option> ();
			// Any exception while building the list leaves the previous adapter and its entries in
			// place.
			try 
			{
                foreach (File ff in dirs)
				{                    
					if (ff.IsDirectory)
						dir.Add(new Option(ff.Name, "Folder", ff.AbsolutePath));
					else
                    {
                        // The list and the searched text both end in a dot, so only whole
                        // extensions match. For example .DOC becomes .DOC., which is found, while
                        // .DO becomes .DO., which is not. The extension is uppercased first, so
                        // .pdf matches as well.
                        string types = ".DOCX.PDF.TXT.DOC.RTF";
                        string ext = System.IO.Path.GetExtension(ff.AbsolutePath).ToUpper();
                        if(ext != "" && (types + ".").IndexOf(ext + ".") != -1)
    						fls.Add(new Option(ff.Name, "File Size: " + ff.Length(), ff.AbsolutePath));
					}
				}
                dir.AddRange(fls);
                // The parent entry carries the current folder's own path, and clicking it opens
                // that folder's parent. At the storage root no parent entry is added and the title
                // reads sdcard.
                if (!string.Equals (f.AbsolutePath, Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, StringComparison.OrdinalIgnoreCase))
                    dir.Insert(0, new Option("..", "Parent Directory", f.AbsolutePath));
                else
                    Title = "sdcard";
                adapter = new FileArrayAdapter(this, Resource.Layout.fileliststyle, dir);
                ListAdapter = adapter;
			} catch(Exception)
			{
			}
	}

		protected override void OnListItemClick(ListView l, View v, int position, long id)
		{
            Option o = adapter[position];
            if(o.Data == "Folder")
            {           
                fill(new File(o.Path));
            }
            else if (o.Data == "Parent Directory")
            {
                // Going up stops when the current folder is Environment.RootDirectory.
                if (o.Path == Android.OS.Environment.RootDirectory.AbsolutePath)
                    return;
                File pdir = new File(o.Path);
                fill(pdir.ParentFile);
            }
            else
            {
                File newfile = new File(o.Path);
                // A file named sdcard is not offered for upload.
                if (newfile.Name == "sdcard" || o.Data == "sdcard")
                    return;
                pickfile = newfile;
                showCustomDialog("Use File " + newfile.Name + " as CV?");

            }
			base.OnListItemClick(l, v, position, id);

		}
	}
}

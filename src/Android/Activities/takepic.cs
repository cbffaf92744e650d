/*
 * Lets the user photograph, record video or pick an existing image, and uploads the chosen file to
 * the server. OnCreate reads the integer "Take" setting and, only when it is 0, prepares a folder
 * and shows dialog 1. Each dialog button launches the camera, video recorder or picker and sets
 * "Take" to 1. OnActivityResult sends picked files through ProcessPick, which asks for
 * confirmation, and then ProcessPick2, which uploads. Captured files go through a media scan, a
 * confirmation and TakePick. Uploads run on a thread pool thread, with dialogs shown back on the
 * UI thread. Both upload paths set "Take" back to 0 once the server has replied.
 * GetRealPathFromURI turns content URIs into file paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;

using Vici.CoolStorage;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Android.Net;
using datamap;

namespace belreria
{
	[Activity (Label = "takepic")]			
	public class takepic : ActivityA 
	{
		/// <summary>
		/// _dir is set by CreateDirectoryForPictures. _file is the capture target, and its path is
		/// also saved under "TakeFile" so OnActivityResult can rebuild it when _file is null.
		/// </summary>
		Java.IO.File      _dir;
		Java.IO.File      _file;
		string strFileName;

		/// <summary>
		/// These are request codes passed to StartActivityForResult and matched in
		/// OnActivityResult.
		/// </summary>
		public const int PickImageId = 1000;
		public const int TakeImageId = 2000;
		public const int ReceiptImageId = 3000;

		protected override Dialog OnCreateDialog (int id)
		{
			// Only dialog id 1 is built here. Any other id falls through to the base
			// implementation.
			if (id == 1)
			{
				AlertDialog.Builder builder1 = new AlertDialog.Builder(this);

				// For agency 3082 the message leaves out video, and no video button is added
				// below.
				if (Vacancies.nAgency == 3082) {
					builder1.SetMessage ("Do you want to take or pick a picture?");
				} else {
					builder1.SetMessage ("Do you want to video, take or pick a picture?");
				}

				builder1.SetPositiveButton(Resource.String.Take, delegate (object sender, DialogClickEventArgs e) {
					try
					{
						var intent = new Intent(MediaStore.ActionImageCapture);
						intent.AddFlags(ActivityFlags.ClearTop);
						intent.AddFlags(ActivityFlags.ClearWhenTaskReset);

						// A random GUID gives a unique name in _dir. The path is saved before
						// launching the camera, which writes its full-size output to the
						// ExtraOutput URI.
						strFileName = String.Format("{0}.png", Guid.NewGuid());
						_file = new Java.IO.File(_dir, strFileName);
						NSUserDefaults.StandardUserDefaults.SetString(_file.Path, "TakeFile");
						intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
						StartActivityForResult(intent, TakeImageId);
						// "Take" becomes 1 once the intent is launched, so OnCreate will not show
						// the dialog again. If launching throws, it is reset to 0.
						NSUserDefaults.StandardUserDefaults.SetInt(1, "Take");
					}
					catch (Exception e1){
						NSUserDefaults.StandardUserDefaults.SetInt(0, "Take"); ;
					}
				});

				if (Vacancies.nAgency != 3082) {
					builder1.SetNeutralButton(Resource.String.Video, delegate(object sender, DialogClickEventArgs e) {
						try
						{
							var intent = new Intent(MediaStore.ActionVideoCapture);
							intent.AddFlags(ActivityFlags.ClearTop);
							intent.AddFlags(ActivityFlags.ClearWhenTaskReset);

							strFileName = String.Format("{0}.mp4", Guid.NewGuid());
							_file = new Java.IO.File(_dir, strFileName);
							NSUserDefaults.StandardUserDefaults.SetString(_file.Path, "TakeFile");
							intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
							// ExtraVideoQuality 1 requests high quality. The video uses the same
							// TakeImageId, so it returns through the capture branch, and TakePick
							// names it "Video" by its .mp4 extension.
							intent.PutExtra(MediaStore.ExtraVideoQuality, 1);
							StartActivityForResult(intent, TakeImageId);
							NSUserDefaults.StandardUserDefaults.SetInt(1, "Take"); ;
						}
						catch (Exception e1){
							NSUserDefaults.StandardUserDefaults.SetInt(0, "Take"); ;
						}
					});
				}

				builder1.SetNegativeButton(Resource.String.Pick, delegate
					{
						try
						{

							strFileName = String.Format("{0}.png", Guid.NewGuid());
							// The picker is a chooser limited to image MIME types. The upload
							// later uses the path of the picked file itself.
							var imageIntent = new Intent(Intent.ActionGetContent, MediaStore.Images.Media.ExternalContentUri);
							imageIntent.SetType("image/*");
							StartActivityForResult(Intent.CreateChooser(imageIntent, "Pick Picture"), PickImageId);
							NSUserDefaults.StandardUserDefaults.SetInt(1, "Take"); ;
						}
						catch (Exception e1){
							NSUserDefaults.StandardUserDefaults.SetInt(0, "Take"); ;
						}
					});
				return builder1.Create();
			}
			return base.OnCreateDialog(id);
		}
		bool IsThereAnAppToTakePictures ()
		{
			var intent = new Intent (MediaStore.ActionImageCapture);
			IList<ResolveInfo> availableActivities =
				PackageManager.QueryIntentActivities (intent, PackageInfoFlags.MatchDefaultOnly);
			// Returns true when at least one activity can handle image capture with the default
			// category.
			return availableActivities != null && availableActivities.Count > 0;
		}
		private void CreateDirectoryForPictures ()
		{
			// The folder is named after the agency, under the public Documents directory. If that
			// call throws, it is placed under the external storage root instead. When no Agency
			// row matches, _dir is left unset.
			Agency agency = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
			if (agency != null)
			{
				try {
					_dir = new Java.IO.File(
						Android.OS.Environment.GetExternalStoragePublicDirectory (
							Android.OS.Environment.DirectoryDocuments), agency.Name);
				} catch {
				
					_dir = new Java.IO.File(
						Android.OS.Environment.ExternalStorageDirectory , agency.Name);
				}
				// Mkdirs also creates any missing parent folders.
				if (!_dir.Exists()) {
					_dir.Mkdirs();
				}
			}
		}
			
		void TakeAPicture (object sender, EventArgs eventArgs)
		{
			ShowDialog(1);
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// take stays -1 if reading the setting throws. Only 0 leads to folder creation and the
			// dialog, so -1 and 1 do neither.
			int take = -1;
			try{
				take = NSUserDefaults.StandardUserDefaults.IntForKey ("Take");
			}
			catch(Exception e1)
			{
				// ERROR MESSAGE
				AlertDialog.Builder builder = new AlertDialog.Builder (this);
				builder.SetMessage ("Key");
				builder.SetPositiveButton (Resource.String.Ok, (s, e) => {});
				builder.Show ();
			}
			try{
				if(take == 0)
					CreateDirectoryForPictures ();
			}catch(Exception e1){
				// ERROR MESSAGE
				AlertDialog.Builder builder = new AlertDialog.Builder (this);
				builder.SetMessage ("Directory");
				builder.SetPositiveButton (Resource.String.Ok, (s, e) => {});
				builder.Show ();
			}
			try{
				// The choice dialog opens only when a camera app is installed. Otherwise the
				// activity shows nothing further.
				if(take == 0 && IsThereAnAppToTakePictures() )
				{
					ShowDialog(1);
				}
			}catch(Exception e2){
				// ERROR MESSAGE
				AlertDialog.Builder builder = new AlertDialog.Builder (this);
				builder.SetMessage (e2.Message);
				builder.SetPositiveButton (Resource.String.Ok, (s, e) => {});
				builder.Show ();
			}		
		}

		private void ProcessPick(Intent data)
		{
			if(data != null) {
				string strPath = "";
				Android.Net.Uri uri = null;
				if (data.Data != null)
				{
					uri = data.Data;
					// The resolved file path is preferred, and the raw URI path is used when
					// resolution gives nothing.
					strPath = this.GetRealPathFromURI(uri);
				}

				if (string.IsNullOrEmpty(strPath))
				{
					strPath = uri.Path;
				}

				Boolean bExist = System.IO.File.Exists(strPath);

				AlertDialog.Builder builder = new AlertDialog.Builder(this);
				if (bExist) {
					builder.SetMessage ("Send Image?");
					builder.SetPositiveButton(Resource.String.Yes, (s, e) => { ProcessPick2(data); });
					builder.SetNegativeButton(Resource.String.No, (s, e) => { Finish (); });
					// The confirmation is shown through RunOnUiThread. Answering yes resolves the
					// path again in ProcessPick2, and answering no closes the activity.
					this.RunOnUiThread (() => {
							builder.Show ();
					});

				}
				else
				{
					builder.SetMessage ("File Not Found.");
					builder.SetPositiveButton(Resource.String.Ok, (s, e) => { Finish (); });
					this.RunOnUiThread (() => {
							builder.Show ();
					});
				}	
			}
		}

		private void ProcessPick2(Intent data)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(this);
			if (data != null) {

				string strPathx = "";
				Android.Net.Uri uri = null;
				if (data.Data != null)
				{
					uri = data.Data;
					strPathx = this.GetRealPathFromURI(uri);
				}

				if (string.IsNullOrEmpty(strPathx))
				{
					strPathx = uri.Path;
				}

				if (System.IO.File.Exists(strPathx))
				{

					
					// The spinner stays up while the upload runs off the UI thread. Every branch
					// hides it on the UI thread before showing its result dialog.
					var progress = ProgressDialog.Show(this, "Sending               ", "Please Wait...", true);
					System.Threading.ThreadPool.QueueUserWorkItem(delegate
					{
	
						System.Net.WebClient webClient = new System.Net.WebClient();
						// The agency id is appended directly after Vacancies.strAPI, followed by
						// the GUID and documenttype as query parameters.
						string strAPI = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=SendImage&GUID=" +
							Vacancies.strGUID + "&type=" + Vacancies.documenttype.ToString ();

						byte[] arrResult = null;
						try{
							// WebClient.UploadFile sends the file as a multipart POST and returns
							// the response body as bytes.
							arrResult = webClient.UploadFile(strAPI, strPathx);
						}
						catch(Exception e1){
							this.RunOnUiThread (() => {
								progress.Hide();	
								builder.SetMessage(e1.Message);
								builder.SetPositiveButton(Resource.String.Ok, (h, e) => { Finish (); });
								builder.Show();
							});
							// Returning here keeps the result handling below from running after an
							// upload error.
							return;
						}

						string result = "";
						if (arrResult != null) {
							result = System.Text.Encoding.UTF8.GetString(arrResult);
						}

						// An empty reply counts as failure. Any non-empty reply counts as success,
						// and its content is not checked.
						if (string.IsNullOrEmpty(result))
						{
							this.RunOnUiThread(() =>
							{
								progress.Hide();	
								builder.SetMessage("Image Failed To Sent.");
								builder.SetPositiveButton(Resource.String.Ok, (j, e) => { Finish (); });
								builder.Show();
								NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
							});
						}
						else
						{
							this.RunOnUiThread(() =>
								{
									progress.Hide();	
									builder.SetMessage("Your Image has been sent.");
									builder.SetPositiveButton(Resource.String.Ok, (k, e) => {
										// On success "Take" is reset only when the user taps OK,
										// just before the activity finishes.
										NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
										Finish ();
									});
									builder.Show();
								});
						}
					});

				}
				else
				{
					builder.SetMessage ("File Not Found.");
					builder.SetPositiveButton(Resource.String.Ok, (s, e) => { Finish (); });
					builder.Show();
				}	
			}
		}

		private void TakePick(Intent data, string strPathx)
		{
			string strWhat = "Image";
			// The label becomes "Video" when the path contains ".mp4". For example, "….mp4"
			// produces "Video has been sent."
			if (strPathx.IndexOf (".mp4") != -1) {
				strWhat = "Video";
			}
			AlertDialog.Builder builder = new AlertDialog.Builder(this);
			var progress = ProgressDialog.Show(this, "Sending               ", "Please Wait...", true);
			System.Threading.ThreadPool.QueueUserWorkItem(delegate
				{

					System.Net.WebClient webClient = new System.Net.WebClient();
					string strAPI = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=SendImage&GUID=" +
						Vacancies.strGUID + "&type=" + Vacancies.documenttype.ToString ();

					byte[] arrResult = null;
					try{
						arrResult = webClient.UploadFile(strAPI, strPathx);
					}
					catch(Exception e1){
						this.RunOnUiThread (() => {
							progress.Hide();	
							builder.SetMessage(e1.Message);
							builder.SetPositiveButton(Resource.String.Ok, (g, e) => { Finish (); });
							builder.Show();
						});
						return;
					}

					string result = System.Text.Encoding.UTF8.GetString(arrResult);

					if (string.IsNullOrEmpty(result))
					{
						this.RunOnUiThread(() =>
							{
								progress.Hide();	
								builder.SetMessage(strWhat + " Failed To Sent.");
								builder.SetPositiveButton(Resource.String.Ok, (i, e) => { Finish (); });
								builder.Show();
								NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
							});
					}
					else
					{
						this.RunOnUiThread(() =>
							{
								progress.Hide();	
								builder.SetMessage(strWhat + " has been sent.");
								builder.SetPositiveButton(Resource.String.Ok, (j, e) => { Finish (); });
								NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
								builder.Show();
							});
					}
				});
				
		}

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// Any result other than Ok, including a cancel, closes the activity without uploading.
			if (resultCode != Result.Ok) {
				Finish ();
				return;
			}
			switch (requestCode){
			case PickImageId:
				ProcessPick (data);
				break;
			case TakeImageId:

				AlertDialog.Builder builder = new AlertDialog.Builder(this);

				// The scan broadcast registers the new file with the media store.
				Intent scanningIntent = new Intent (Intent.ActionMediaScannerScanFile);
			
				// _file is rebuilt from the path saved in "TakeFile" when this instance does not
				// hold it.
				if (_file == null)
					_file = new Java.IO.File(NSUserDefaults.StandardUserDefaults.StringForKey("TakeFile"));
				Android.Net.Uri mediaScanUri = Android.Net.Uri.FromFile(_file);
				scanningIntent.SetData(mediaScanUri);
				SendBroadcast(scanningIntent);

				// This is a file URI, so resolution usually falls back to its own path.
				string strPathx = GetRealPathFromURI(mediaScanUri) ;
				if (string.IsNullOrEmpty (strPathx)) {
					strPathx = mediaScanUri.Path;
				}

				if (System.IO.File.Exists(strPathx)) 
				{
				
					builder.SetMessage ("Send");
					builder.SetPositiveButton(Resource.String.Yes, (s, e) => { TakePick (data, strPathx); });
					builder.SetNegativeButton(Resource.String.No, (s, e) => { Finish (); });
					builder.Show();

				}
				else
				{
					builder.SetMessage ("File Not Found.");
					builder.SetPositiveButton(Resource.String.Ok, (s, e) => { Finish (); });
					builder.Show();
				}	
				break;
			}
		}
		protected override void OnResume ()
		{
			base.OnResume ();
		}
		public string GetRealPathFromURI(Android.Net.Uri uri ) 
		{
			// Before KitKat the URI is queried directly for its data column. From KitKat on, only
			// document URIs are resolved, by authority. External storage documents are left to the
			// uri.Path fallback at the end.
			bool isKitKat = Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat;

			string res = "";
			if (!isKitKat) 
			{
				res = GetPathToImage(uri);
			} 
			else 
			{
				if (Android.Provider.DocumentsContract.IsDocumentUri(this, uri)) 
				{
					if (!IsExternalStorageDocument(uri))
					{
						if (IsDownloadsDocument(uri)) 
						{					
							string id = Android.Provider.DocumentsContract.GetDocumentId(uri);
							long nId;
							// Non-numeric download ids are skipped and left to the fallback.
							if (long.TryParse(id, out nId))
							{
								Android.Net.Uri contentUri = Android.Content.ContentUris.WithAppendedId(
									Android.Net.Uri.Parse("content://downloads/public_downloads"), nId);

								res = GetDataColumn(this, contentUri, null, null);
							}
						} 
						else if (IsMediaDocument(uri)) 
						{
							string docId = Android.Provider.DocumentsContract.GetDocumentId(uri);
							// The document id has the form "type:id". For example, "image:42"
							// queries the external images store with _id=42.
							string[] split = docId.Split(':');
							string type = split[0];
							Android.Net.Uri contentUri = null;
							if ("image".Equals(type)) 
							{
								contentUri = Android.Provider.MediaStore.Images.Media.ExternalContentUri;
							} 
							else if ("video".Equals(type))
							{
								contentUri = Android.Provider.MediaStore.Video.Media.ExternalContentUri;
							} 
							else if ("audio".Equals(type))
							{
								contentUri = Android.Provider.MediaStore.Audio.Media.ExternalContentUri;
							}
							string selection = "_id=?";
							string[] selectionArgs = new string[]
							{
								split[1]
							};

							res = GetDataColumn(this, contentUri, selection, selectionArgs);

							// When the first lookup finds nothing, the same id is tried once more
							// in the internal video store.
							if (string.IsNullOrEmpty (res))
							{
								contentUri = Android.Provider.MediaStore.Video.Media.InternalContentUri;
								res = GetDataColumn(this, contentUri, selection, selectionArgs);
							}
						}
					}
				}
			}

			// Whatever could not be resolved falls back to the URI's own path.
			if (string.IsNullOrEmpty (res)) {
				res = uri.Path;
			}
			return res;

		}

		/// <summary>
		/// Queries the "_data" column and returns it from the first row, or null when there is no
		/// row. The finally block closes the cursor on every path, including the early return.
		/// </summary>
		private  string GetDataColumn(Android.Content.Context context, Android.Net.Uri uri, string selection, string[] selectionArgs)
		{
			Android.Database.ICursor cursor = null;
			string column = "_data";
			string[] projection = new string[]
			{
				column
			};
			try 
			{
				cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs, null);
				if (cursor != null && cursor.MoveToFirst()) 
				{
					int index = cursor.GetColumnIndexOrThrow(column);
					return cursor.GetString(index);
				}
			} 
			finally 
			{
				if (cursor != null) 
				{
					cursor.Close();
				}
			}
			return null;		
		}

		private bool IsExternalStorageDocument(Android.Net.Uri uri)
		{
			return "com.android.externalstorage.documents".Equals(uri.Authority);
		}

		private bool IsDownloadsDocument(Android.Net.Uri uri)
		{
			return "com.android.providers.downloads.documents".Equals(uri.Authority);
		}

		private bool IsMediaDocument(Android.Net.Uri uri)
		{
			return "com.android.providers.media.documents".Equals(uri.Authority);
		}

		private bool IsGooglePhotosUri(Android.Net.Uri uri)
		{
			return "com.google.android.apps.photos.content".Equals(uri.Authority);
		}
		/// <summary>
		/// Returns the data column of the first row, or null when the cursor is empty or the query
		/// throws. The cursor is closed in every case.
		/// </summary>
		public String GetPathToImage(Android.Net.Uri contentUri)
		{
			Android.Database.ICursor cursor = null;
			try {
				string[] proj = { Android.Provider.MediaStore.MediaColumns.Data };

				cursor = ContentResolver.Query(contentUri, proj, null, null, null);
				if (cursor != null && cursor.Count > 0)
 				{
					cursor.MoveToFirst();		
					int columnIndex = cursor.GetColumnIndex(Android.Provider.MediaStore.Files.FileColumns.Data);
					return cursor.GetString(columnIndex);
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
			finally
			{
				if (cursor != null)
					cursor.Close();
			}
		}
	}
}

/*
 * Screens for viewing and editing the shared expense claim held in Vacancies.ExpenseClaim.
 * expenselist shows the claim as an expandable list grouped by category, and a button switches
 * between the whole claim and a single day. Clicks pass the chosen category and row to ExpenseView
 * through static Vacancies fields. When ExpenseView returns, OnActivityResult patches the matching
 * display string in place. BitmapHelpers scales images, and showreceipt shows a receipt and
 * reports through its result whether removal was chosen. claimdetails and vehicledetails are
 * dialog forms that copy their values into the claim and call DefaultExpenses.Save only once
 * validation passes.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using MonoDroid.Dialog;
using datamap;
using Vici.CoolStorage;
using System.Collections.Generic;

using System.IO;

namespace belreria
{
	[Activity (Label = "Expenses")]			
	public class expenselist : ActivityA
	{

		/// <summary>
		/// Maps each category description to its display strings, formatted as "ddd dd MMM" then a
		/// comma and the description. The adapter works on this same instance, so it is changed in
		/// place and then NotifyDataSetChanged is called. Category descriptions must be unique,
		/// because Dictionary.Add throws on a duplicate key.
		/// </summary>
		Dictionary<string, List<string>> dictGroup = new Dictionary<string, List<string>>();
		List<string> lstKeys = new List<string>();
		View clicked;
		public ExpenseClaim catlist = Vacancies.ExpenseClaim;
		/// <summary>
		/// Child position of the last clicked row. OnActivityResult uses it to find the string to
		/// replace or remove in that group's list. In day view it indexes the filtered list, which
		/// is the list shown.
		/// </summary>
		int nPos = 0;
		ViewGroup view;
		ExpenseListAdapter ex;

	

		public override bool OnCreateOptionsMenu(IMenu menu)
		{

			Vacancies.Menus(menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;
			// Whatever the menu item does, this activity finishes afterwards.
			Vacancies.DoMenu(this, id, 3);
			Finish();
			return true;
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			if (resultCode == Result.Ok) {
				// After an edit, a non-negative ExpenseRow rewrites the string at nPos from the
				// stored expense, and a negative one removes that string.
				if (data.GetBooleanExtra ("bEdit", false)) {
					if (Vacancies.ExpenseRow >= 0) {
						Expense ei = Vacancies.ExpenseClaim.m_Categories [Vacancies.ExpenseCatID].m_Expenses [Vacancies.ExpenseRow];
						dictGroup[Vacancies.ExpenseClaim.m_Categories[Vacancies.ExpenseCatID].strDescription][ nPos ] = ei.date.ToString ("ddd dd MMM") + "," + ei.strDescription;
					} else {
						dictGroup[Vacancies.ExpenseClaim.m_Categories[Vacancies.ExpenseCatID].strDescription].RemoveAt (nPos);
					}

				} else {
						// A non-edit return comes from a group click and appends the expense at
						// whatever Vacancies.ExpenseRow holds on return.
						Expense ei = Vacancies.ExpenseClaim.m_Categories [Vacancies.ExpenseCatID].m_Expenses [Vacancies.ExpenseRow];
						dictGroup[Vacancies.ExpenseClaim.m_Categories[Vacancies.ExpenseCatID].strDescription].Add (ei.date.ToString ("ddd dd MMM") + "," + ei.strDescription);
					}
				ex.NotifyDataSetChanged ();

			}

		}


		protected override void OnResume() {
			base.OnResume ();
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Window features must be requested before SetContentView, so this check comes first.
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb) {
				RequestWindowFeature (WindowFeatures.NoTitle);
			}
			SetContentView (Resource.Layout.expenselist);

			Caption = "Standard";
			base.OnCreate (bundle);


			view = (ViewGroup)Window.PeekDecorView ();
			datamap.Agency agn = datamap.Agency.ReadSafe(Vacancies.nAgency);
			FindViewById<View>(Resource.Id.tinter).SetBackgroundColor(Vacancies.TintColor);

			Button btn = (Button)view.FindViewById(Resource.Id.newitem);
			// Format button
			btn.SetTextSize (ComplexUnitType.Pt, 6f);
			helper.ButtonColor (btn);
			btn.Visibility = ViewStates.Visible;
			// The button text doubles as the mode flag: "View Day" means the whole claim is
			// showing. ChildClick reads the same text to decide whether to remap the row. Every
			// category is added even when it has no entries, so group positions stay equal to
			// m_Categories indices.
			btn.Click += delegate {
				// Toggle day / claim view mode
				if (btn.Text == "View Day") {
					btn.SetText ("View Claim", TextView.BufferType.Normal);
					dictGroup.Clear();
					foreach (datamap.ExpenseCategory x in catlist.m_Categories) {
						List<string> y = new List<string>();
						foreach (datamap.Expense z in x.m_Expenses) {
							// Only the date parts are compared, so the time of day on either value
							// is ignored.
							if (z.date.Date == Vacancies.ExpenseDate.Date) {
								y.Add(z.date.ToString ("ddd dd MMM") + "," + z.strDescription);
							}
						}
						dictGroup.Add(x.strDescription,y);
					}

				} else {

					btn.SetText ("View Day", TextView.BufferType.Normal);
					dictGroup.Clear();
					foreach (datamap.ExpenseCategory x in catlist.m_Categories) {
						List<string> y = new List<string>();
						foreach (datamap.Expense z in x.m_Expenses) {
							y.Add(z.date.ToString ("ddd dd MMM") + "," + z.strDescription);
						}
						dictGroup.Add(x.strDescription,y);
					}
				}
				ex.NotifyDataSetChanged ();

			};

			ExpandableListView list = FindViewById<ExpandableListView> (Resource.Id.expListView1);


			foreach (datamap.ExpenseCategory x in catlist.m_Categories) {
				List<string> y = new List<string>();
				foreach (datamap.Expense z in x.m_Expenses) {
					y.Add(z.date.ToString ("ddd dd MMM") + "," + z.strDescription);
				}
				dictGroup.Add(x.strDescription,y);
			}

		
			ex = new ExpenseListAdapter (this, dictGroup);
			list.SetAdapter (ex);

			list.DividerHeight = 0;
			list.ChoiceMode = ChoiceMode.Single;
			// Groups start expanded. Positions run 0 to Count-1 in the order the categories were
			// added.
			for (int i = 0; i < dictGroup.Count; i++) {
				list.ExpandGroup (i);
			}
			list.GroupClick += delegate (object sender, ExpandableListView.GroupClickEventArgs e) {
				clicked = e.ClickedView;
				// The group position indexes m_Categories directly, which works because dictGroup
				// was filled in the same order.
				string b = catlist.m_Categories [e.GroupPosition].strDescription;
				// The group titled "Claim Details" opens the claim form without waiting for a
				// result. Any other group starts a new expense in that category.
				if (b == "Claim Details") {
					Intent intent = new Intent (this,typeof(claimdetails));
					StartActivity(intent);
				} else {
					Vacancies.ExpenseCatID = e.GroupPosition;
					Intent intent = new Intent (this, typeof(ExpenseView));
					intent.PutExtra ("bEdit", false);
					StartActivityForResult (intent, 0);
				}
				e.Handled = true;
			};
			list.ChildClick += delegate (object sender, ExpandableListView.ChildClickEventArgs e) {

				Vacancies.ExpenseCatID = e.GroupPosition;
				Vacancies.ExpenseRow = e.ChildPosition;
				nPos = e.ChildPosition;
				if (btn.Text == "View Claim") {
					// the day view lists only that day's expenses: the row's place in the whole category
					List<datamap.Expense> lst = catlist.m_Categories [e.GroupPosition].m_Expenses;
					// Suppose a category holds expenses on days A, B, A and day A is selected.
					// Child 1 picks the second item of FindAll, which is the third expense, and
					// IndexOf turns it into row 2.
					Vacancies.ExpenseRow = lst.IndexOf (lst.FindAll (z => z.date.Date == Vacancies.ExpenseDate.Date) [e.ChildPosition]);
				}
				Intent intent = new Intent (this, typeof(ExpenseView));
				intent.PutExtra ("bEdit", true);
				StartActivityForResult (intent, 0);
				e.Handled = true;
			};


		}
	}

	public static class BitmapHelpers
	{
		/// <summary>
		/// Decodes the asset at full size using the shared Vacancies.options, then scales it to the
		/// screen width while keeping the aspect ratio. For example, a 1080-pixel-wide screen and a
		/// 540x400 image give ratio 2 and a 1080x800 result. The method returns null if the asset
		/// cannot be opened or decoded.
		/// </summary>
		public static Bitmap LoadAndResizeBitmap(Activity act, string strFile) {
			Android.Util.DisplayMetrics dm = act.Resources.DisplayMetrics;

			if (Vacancies.options == null) {
				Vacancies.options = new Android.Graphics.BitmapFactory.Options ();
			}
			Vacancies.options.InSampleSize = 1;
			Bitmap imageBitmap = null;
			Stream fileStream = null;
			try {
				fileStream = act.Assets.Open(strFile);
				imageBitmap = BitmapFactory.DecodeStream (fileStream, null, Vacancies.options);
				fileStream.Close ();
			}
			catch {
				if (fileStream != null)
					fileStream.Close ();
				return null;
			}

			double ratio = (double)dm.WidthPixels / (double)imageBitmap.Width;
			Bitmap resizedBitmap = null;
			try {
				resizedBitmap = Bitmap.CreateScaledBitmap (imageBitmap, (int)(imageBitmap.Width * ratio), (int)(imageBitmap.Height * ratio), true);
			}
			catch(Exception) {
				// If scaling fails, this runs a collection and tries once more. A second failure
				// yields null.
				System.GC.Collect ();
				try {
					resizedBitmap = Bitmap.CreateScaledBitmap (imageBitmap, (int)(imageBitmap.Width * ratio), (int)(imageBitmap.Height * ratio), true);
				}
				catch (Exception) {
					resizedBitmap = null;
				}

			}
			// CreateScaledBitmap can return the source bitmap itself when the size is unchanged,
			// so the source is recycled only when it is a different object.
			if (resizedBitmap != imageBitmap)
				imageBitmap.Recycle ();
			return resizedBitmap;
		}

		/// <summary>
		/// Extension method on a file path. A bounds-only pass reads the size without allocating
		/// pixels, and a second pass decodes with a subsampling factor.
		/// </summary>
		public static Android.Graphics.Bitmap LoadAndResizeBitmap(this string fileName, int width, int height)
		{
			// First we get the the dimensions of the file on disk
			BitmapFactory.Options options = new BitmapFactory.Options
			{ InJustDecodeBounds = true };
			BitmapFactory.DecodeFile(fileName, options);

			// Next we calculate the ratio that we need to resize the image by
			// in order to fit the requested dimensions.
			int outHeight = options.OutHeight;
			int outWidth = options.OutWidth;
			int inSampleSize = 1;

			if (outHeight > height || outWidth > width)
			{
				// For a 4000x3000 file and an 800x600 target, the width is larger, so 3000/600
				// gives 5. Integer division can give 0, for example 1000x500 against 800x600.
				// BitmapFactory treats any value below 1 as 1.
				inSampleSize = outWidth > outHeight
					? outHeight / height
					: outWidth / width;
			}

			// Now we will load the image and have BitmapFactory resize it for us.
			options.InSampleSize = inSampleSize;
			options.InJustDecodeBounds = false;
			Bitmap resizedBitmap = BitmapFactory.DecodeFile(fileName, options);

			return resizedBitmap;
		}

	}

	[Activity (Label = "Receipt")]			
	public class showreceipt : ActivityA
	{
		private string strFilename;
		private string strPath;
		private ImageView _imageView;
		/// <summary>
		/// Set only by the remove button. It keeps OnStop from replacing the Ok result with
		/// Canceled.
		/// </summary>
		bool bDelete = false;

		protected override void OnStop ()
		{
			base.OnStop ();
			// Whenever this screen stops without removal, for example when it goes to the
			// background, it reports Canceled and closes.
			if (!bDelete) {
				Intent i = new Intent ();
				SetResult (Result.Canceled, i);	// Send a false value to parent
				Finish ();
			}
		}

		protected override void OnCreate(Bundle bundle)
		{
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb) {
				RequestWindowFeature (WindowFeatures.NoTitle);
			}

			SetContentView(Resource.Layout.showreceipt);


			// Filename is used only as the caption. Path is parsed as a URI to load the image.
			strFilename = Intent.GetStringExtra ("Filename");
			strPath = Intent.GetStringExtra ("Path");
			FindViewById<View> (Resource.Id.tinter).SetBackgroundColor(Vacancies.TintColor);

			Caption = strFilename;
			base.OnCreate (bundle);

			Button btn = FindViewById<Button>(Resource.Id.bRemove);

			// Format button
			btn.SetTextSize (ComplexUnitType.Pt, 6f);
			helper.ButtonColor (btn);
			btn.Visibility = ViewStates.Visible;

			btn.Click += delegate {
				// Finish leads to OnStop, so the flag must be set before it runs, or OnStop would
				// overwrite Ok with Canceled.
				bDelete = true;
				Intent i = new Intent ();
				SetResult (Result.Ok, i);
				Finish ();
			};


			_imageView = FindViewById<ImageView> (Resource.Id.image);

			_imageView.SetImageURI (Android.Net.Uri.Parse (strPath));
		}

		public showreceipt() {
		}
	}

	[Activity (Label = "", WindowSoftInputMode=SoftInput.AdjustPan)]			
	public class claimdetails : MonoDroid.Dialog.DialogActivity
	{
		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			ExpenseClaim m_Claim = Vacancies.ExpenseClaim;
			EntryElement jTitle = new EntryElement ("Job Title",m_Claim.ClaimDetails.strTitle, Resource.Layout.MyEntryElement);
			EntryElement jWork = new EntryElement ("Worksite",m_Claim.ClaimDetails.strAddress, Resource.Layout.MyEntryElement);
			DateElement jDate = new DateElement ("Worksite Start Date", m_Claim.ClaimDetails.date);
			// The confirmation box always starts unchecked, whatever bConfirmed was stored before.
			CheckboxElement jCheck = new CheckboxElement ("Tick to confirm these details", false);
			Root = new RootElement ("Claim Details") { 
				new Section ("") { jTitle, jWork, jDate, jCheck } 
			};
			base.OnCreate (bundle);
			FindViewById<View> (Resource.Id.tinter).SetBackgroundColor (Vacancies.TintColor);
			Button btn = FindViewById<Button>(Resource.Id.contactSave);

			// Style buttom
			btn.SetTextSize (ComplexUnitType.Pt, 6f);
			helper.ButtonColor(btn);
			btn.Visibility=ViewStates.Visible;
			btn.Click += delegate {
				// The values are written into the shared claim before the check, so edits stay in
				// memory even when confirmation fails. Only a confirmed claim stamps lasttime,
				// saves and closes.
				m_Claim.ClaimDetails.bConfirmed = jCheck.Value;
				m_Claim.ClaimDetails.strTitle = jTitle.Value;
				m_Claim.ClaimDetails.strAddress = jWork.Value;
				m_Claim.ClaimDetails.date = jDate.DateValue;
				if (m_Claim.ClaimDetails.IsConfirmed()) {
					Vacancies.lasttime = DateTime.Now;
					DefaultExpenses.Save ();
					Finish ();
				}
			};
		}
	}

	[Activity (Label = "", WindowSoftInputMode=SoftInput.AdjustPan)]			
	public class vehicledetails : MonoDroid.Dialog.DialogActivity
	{
		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			ExpenseClaim m_Claim = Vacancies.ExpenseClaim;
			// Creates a vehicle when there is none, so the fields below can be read.
			if (Vacancies.ExpenseClaim.Vehicle == null) {
				Vacancies.ExpenseClaim.Vehicle = new Vehicle();
			}
			EntryElement Make = new EntryElement ("Make",Vacancies.ExpenseClaim.Vehicle.strMake,Resource.Layout.MyEntryElement);
			EntryElement Model = new EntryElement ("Model",Vacancies.ExpenseClaim.Vehicle.strModel,Resource.Layout.MyEntryElement);
			EntryElement Engine = new EntryElement ("Engine CC",Vacancies.ExpenseClaim.Vehicle.EngineCC.ToString()) { Numeric=true };
			EntryElement Reg = new EntryElement ("Registration No",Vacancies.ExpenseClaim.Vehicle.strReg,Resource.Layout.MyEntryElement);
			EntryElement Milo = new EntryElement ("Milometer", Vacancies.ExpenseClaim.Vehicle.Milometer.ToString()) { Numeric= true };
			Root = new RootElement ("Vehicle Details") { 
				new Section ("") { Make, Model, Engine, Reg, Milo } 
			};
			base.OnCreate (bundle);
			FindViewById<View> (Resource.Id.tinter).SetBackgroundColor (Vacancies.TintColor);
			Button btn = FindViewById<Button>(Resource.Id.contactSave);

			// Style buttom
			btn.SetTextSize (ComplexUnitType.Pt, 6f);
			helper.ButtonColor(btn);
			btn.Visibility=ViewStates.Visible;
			btn.Click += delegate {
				Vacancies.ExpenseClaim.Vehicle.strMake = Make.Value;
				Vacancies.ExpenseClaim.Vehicle.strModel = Model.Value;
				Vacancies.ExpenseClaim.Vehicle.strReg = Reg.Value;
				// When parsing fails, TryParse sets the out value to 0. For example, "1.6" stores
				// EngineCC as 0.
				int.TryParse(Engine.Value, out Vacancies.ExpenseClaim.Vehicle.EngineCC);
				int.TryParse(Milo.Value, out Vacancies.ExpenseClaim.Vehicle.Milometer);
				// The form closes and saves only when the vehicle validates. Otherwise the parsed
				// values stay in memory and the form remains open.
				if (Vacancies.ExpenseClaim.Vehicle.IsValid()) {
					DefaultExpenses.Save ();
					Finish ();
				}
			};
		}
	}

}

/*
 * Provides two dialog-style Android activities built on DialogActivity: ExpenseView creates or
 * edits one expense in the current claim, and ShiftView shows a shift form. ExpenseView reads its
 * category index, row and date from the static Vacancies state and builds its element tree in
 * MakeRoot. CalcVat recomputes the net and VAT amounts when Enter is pressed in the price,
 * quantity or VAT fields. Receipt images come back through OnActivityResult from the camera, a
 * content picker or the receipt viewer, and each result rebuilds the tree and all receipt buttons.
 * Saving writes the expense into the category list, sorts that list by date, persists it through
 * DefaultExpenses.Save and returns bEdit to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MonoDroid.Dialog;
using RadioGroup = MonoDroid.Dialog.RadioGroup;

namespace belreria
{

    /// <summary>
    /// Form for a single expense. The entry elements are static, so their values outlive one
    /// activity instance, and OnCreate reloads or clears them each time.
    /// </summary>
    [Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ExpenseView : DialogActivity
    {

        public static EntryElement shiftDescription = new EntryElement("Description", "", Resource.Layout.dialog);

        /// <summary>
        /// Qty accepts only whole numbers. CalcVat also truncates any decimal text and raises
        /// values below 1 to 1.
        /// </summary>
        public static EntryElement Qty = new EntryElement("Qty", "1") { Numeric = true };

        public static EntryElement Price = new EntryElement("Price", "") { Numeric = true, NumericDecimal = true };

        /// <summary>
        /// claimAmount is display only: CalcVat writes Qty × Price into it and blanks it when that
        /// product is zero.
        /// </summary>
        public static StringElement claimAmount = new StringElement("Claim Amount", "");
        /// <summary>
        /// vatAmount is both typed by the user and overwritten by CalcVat, and CalcVat always
        /// re-reads its text as the final VAT value.
        /// </summary>
        public static EntryElement vatAmount = new EntryElement("Vat Amount", "") { Numeric = true, NumericDecimal = true };

        /// <summary>
        /// eDate is created in OnCreate before MakeRoot places it in the form. secRec is replaced
        /// by a new, empty section on every MakeRoot call.
        /// </summary>
        public static StringElement eDate = null;
        public static Section secRec = null;

        /// <summary>
        /// Set once when the type initializes. OnCreate then reassigns it, from the stored expense
        /// when editing or from Vacancies.ExpenseDate when adding.
        /// </summary>
        public static DateTime dtlocal = Vacancies.ExpenseDate;

        /// <summary>
        /// The instance held in the category list while editing, or null when adding. Delete
        /// removes this instance, while save writes expense into its slot.
        /// </summary>
        private datamap.Expense localexpense;

        /// <summary>
        /// The working object that CalcVat fills from the form and SaveExpense stores. When
        /// editing, OnCreate builds it from localexpense through the Expense constructor.
        /// </summary>
        public datamap.Expense expense = new datamap.Expense();

        /// <summary>
        /// The claim whose categories hold the expense lists: nSection picks the category and nRow
        /// picks the row within it.
        /// </summary>
        private datamap.ExpenseClaim catlist = Vacancies.ExpenseClaim;

        /// <summary>
        /// Set by MakeRoot when the category title is "Mileage", and copied into a new expense in
        /// OnCreate.
        /// </summary>
        private bool bMileage;

        /// <summary>
        /// Request codes that OnActivityResult switches on: picker result, camera result, and
        /// receipt viewer result.
        /// </summary>
        public const int PickImageId = 1000;

        public const int TakeImageId = 2000;

        public const int ReceiptImageId = 3000;

        /// <summary>
        /// Builds _dir, a folder named after the current agency under the public Documents
        /// directory. If that lookup throws, it falls back to the external storage root, and it
        /// creates the folder when missing. The Take handler in MakeRoot writes new images here, so
        /// OnCreate calls this first.
        /// </summary>
        private void CreateDirectoryForPictures()
        {
            var agency = Vici.CoolStorage.CSObject<datamap.Agency, int>.ReadSafe(Vacancies.nAgency);
            try
            {
                _dir = new Java.IO.File (
                    Android.OS.Environment.GetExternalStoragePublicDirectory (
                        Android.OS.Environment.DirectoryDocuments), agency.Name
                );
            }
            catch 
            {
                _dir = new Java.IO.File (
                    Android.OS.Environment.ExternalStorageDirectory, agency.Name
                );                
            }
            if (!_dir.Exists ()) {
                _dir.Mkdirs ();
            }
        }

        /// <summary>
        /// Asks the package manager for activities that answer the image-capture intent as default
        /// handlers, and reports whether at least one exists.
        /// </summary>
        private bool IsThereAnAppToTakePictures()
        {
            Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
            System.Collections.Generic.IList<Android.Content.PM.ResolveInfo> availableActivities =
                PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
            return availableActivities != null && availableActivities.Count > 0;
        }

        /// <summary>
        /// Looks up the "_data" column for a content Uri and returns its value. It returns null
        /// when the query gives no cursor, no rows or no such column, and callers then fall back to
        /// the Uri's own path.
        /// </summary>
        public string getRealPathFromURI (Android.Net.Uri contentUri)
        {
            string[] proj = { "_data" };
            var cursor = ContentResolver.Query (
                contentUri, proj, null, null, null);

            string strPath = null;
            if (cursor != null && cursor.Count > 0) {
                cursor.MoveToFirst();
                int column_index = cursor.GetColumnIndex("_data");
                if (column_index != -1)
                    strPath = cursor.GetString(column_index);
            }
            // The cursor is closed whether or not a row was read.
            if (cursor != null)
                cursor.Close();

            return strPath;
        }

        /// <summary>
        /// Handles results from the picker, the camera and the receipt viewer. Any result other
        /// than Ok returns early, so cancelling leaves the receipts unchanged.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode != Result.Ok) {
                return;
            } 

            switch (requestCode) {
                case ExpenseView.PickImageId:
                    {
                        if (data == null){
                            return;
                        }
                        Android.Net.Uri pendingUri = data.Data;
                        if (expense.Receipts == null) 
                        {
                            expense.Receipts = new List<datamap.Receipt>();
                        }
                        // The path from the media store is preferred. For Uris without a "_data"
                        // column it is null, and the Uri path is used instead.
                        string strpath = getRealPathFromURI(pendingUri);
                        if (string.IsNullOrEmpty(strpath)) {
                            strpath = pendingUri.Path;
                        }
                        bool bExists = System.IO.File.Exists(strpath);
                        AlertDialog.Builder msg = new AlertDialog.Builder(this);
                        msg.SetMessage(strpath + " = " +bExists.ToString());
                        msg.SetPositiveButton(Resource.String.Ok, (a,b)=>
                        {

                        });
                        msg.Show();
                        // The receipt is named by the GUID-based strFileName chosen when Pick was
                        // tapped, while strPath points at the picked image itself.
                        expense.Receipts.Add(new datamap.Receipt(){ FileName = strFileName, strPath = strpath});
                        // MakeRoot rebuilds the form with an empty secRec. The current price text
                        // is passed in so it survives the rebuild, and every receipt button must
                        // be added again below.
                        MakeRoot(Price.Value);
                        // Each iteration copies the name, path and receipt into locals declared
                        // inside the loop body. That way each click handler keeps its own receipt
                        // rather than the shared index i.
                        for ( int i=0; i < expense.Receipts.Count; i++)
                        {
                            string strFile = expense.Receipts [i].FileName;
                            string strPath = expense.Receipts [i].strPath;
                            var b1 = new ButtonElement (strFile);
                            secRec.Add (b1);
                            var current = expense.Receipts[i];
                            b1.Click += delegate 
                            {
                                // Vacancies.selected tells the ReceiptImageId branch which receipt
                                // to remove when the viewer returns Ok.
                                Vacancies.selected = current;
                                Intent next = new Intent(this, typeof(showreceipt));
                                next.PutExtra("Filename", strFile);
                                next.PutExtra("Path",  strPath);
                                StartActivityForResult(next, ReceiptImageId);
                            };
                        }
                        ReloadData ();
                    }
                break;
                case ExpenseView.TakeImageId:
                {
                    // Broadcasts a media scanner request for the captured file before its path is
                    // looked up through the content resolver.
                    Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                    // _file is only set by the Take handler of this instance. When it is null, the
                    // path saved under "TakeFile" rebuilds it, and its name becomes the receipt
                    // name.
                    if (_file == null) {
                        _file = new Java.IO.File(NSUserDefaults.StandardUserDefaults.StringForKey("TakeFile"));
                        strFileName = _file.Name;
                    }
                    Android.Net.Uri p = Android.Net.Uri.FromFile (_file);
                    mediaScanIntent.SetData (p);
                    SendBroadcast (mediaScanIntent);
                    string strpath = getRealPathFromURI(p);
                    if (string.IsNullOrEmpty(strpath)) {
                        strpath = p.Path;
                    }
                    bool bExists = System.IO.File.Exists(strpath);
                    AlertDialog.Builder msg = new AlertDialog.Builder(this);
                    msg.SetMessage(strpath + " = " +bExists.ToString());
                    msg.SetPositiveButton(Resource.String.Ok, (a,b)=>
                    {

                    });
                    msg.Show();
                    if (expense.Receipts == null) 
                    {
                        expense.Receipts = new List<datamap.Receipt>();
                    }
                    expense.Receipts.Add(new datamap.Receipt(){FileName = strFileName, strPath = strpath});
                    MakeRoot(Price.Value);
                    for ( int i=0; i < expense.Receipts.Count; i++)
                    {
                        string strFile = expense.Receipts [i].FileName;
                        string strPath = expense.Receipts [i].strPath;
                        var b1 = new ButtonElement (strFile);
                        secRec.Add (b1);

                        var current = expense.Receipts[i];
                        b1.Click += delegate 
                        {
                            Vacancies.selected = current;
                            Intent next = new Intent(this, typeof(showreceipt));
                            next.PutExtra("Filename", strFile);
                            next.PutExtra("Path",  strPath);
                            StartActivityForResult(next, ReceiptImageId);
                        };
                    }
                    ReloadData ();
                }
                break;
                case ExpenseView.ReceiptImageId:
                    // Removes the receipt whose button was last tapped; the image file is left on
                    // disk. The form is then rebuilt as in the other branches.
                    expense.Receipts.Remove(Vacancies.selected);
                    MakeRoot(Price.Value);
                    for ( int i=0; i < expense.Receipts.Count; i++)
                    {
                        string strFile = expense.Receipts [i].FileName;
                        string strPath = expense.Receipts [i].strPath;
                        var b1 = new ButtonElement (strFile);
                        secRec.Add (b1);
                        var current = expense.Receipts[i];
                        b1.Click += delegate 
                        {
                            Vacancies.selected = current;
                            Intent next = new Intent(this, typeof(showreceipt));
                            next.PutExtra("Filename", strFile);
                            next.PutExtra("Path",  strPath);
                            StartActivityForResult(next, ReceiptImageId);
                        };
                    }
                    ReloadData ();

                                        
                break;
            }




        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// act opens the vehicle details screen. It serves as both the Vehicle button action and
        /// what SaveExpense calls when the vehicle is not valid.
        /// </summary>
        private System.Action act;

        /// <summary>
        /// nSection and nRow are copied from Vacancies.ExpenseCatID and Vacancies.ExpenseRow in
        /// OnCreate and index catlist when loading, saving and deleting.
        /// </summary>
        private int nSection;
        private int nRow;
        private bool bDeleting;
        private bool bSaving;
        /// <summary>
        /// bEdit comes from the "bEdit" intent extra and decides between replacing the row at nRow
        /// and adding a new expense.
        /// </summary>
        private bool bEdit;
        private Java.IO.File _dir;
        private Java.IO.File _file;
        /// <summary>
        /// strFileName is set when Take or Pick is tapped and read when the matching result
        /// arrives.
        /// </summary>
        private string strFileName;

        /// <summary>
        /// Copies description, date, quantity, price and VAT from the form into expense, and writes
        /// the normalised values back to the fields. With vat true, VAT is computed unless bSelfVat
        /// marks it as typed by hand.
        /// </summary>
        private void CalcVat(bool vat)
        {
            expense.strDescription = shiftDescription.Value;
            expense.date = dtlocal;
            try {
                // Parsed as a decimal and cast to int, so "2.7" becomes 2. Zero, negative or
                // unparsable input becomes 1.
                expense.Qty = (int) Convert.ToDecimal (Qty.Value);
                if (expense.Qty < 1) {
                    expense.Qty = 1;
                }
            } catch (System.Exception) {
                expense.Qty = 1;
                Qty.Value = "1";
            }

            try {
                // Rounded to two places, so "3.456" is stored and shown as 3.46. Unparsable text
                // gives 0 and a blank field.
                expense.Price = Math.Round (Convert.ToDecimal (Price.Value), 2);
                if (expense.Price < 0)
                {
                    expense.Price = 0;
                    Price.Value = "";
                }
                Price.Value = expense.Price.ToString();
            } catch (System.Exception) {
                expense.Price = 0;
                Price.Value = "";
            }

            // Net amount is quantity times price, rounded to two places: 3 × 12.50 gives 37.50.
            expense.NetAmount = Math.Round(expense.Qty * expense.Price, 2);
            claimAmount.Value = (expense.NetAmount != 0) ? expense.NetAmount.ToString () : "";

            // VAT is taken as one sixth of the net amount, so 120.00 gives 20.00. It is skipped
            // when bSelfVat is set, so a typed value is kept.
            if (vat && !expense.bSelfVat) {
                expense.VatAmount = (expense.NetAmount != 0) ? Math.Round(expense.NetAmount / 120 * 20, 2) : 0;
                vatAmount.Value = (expense.VatAmount != 0) ? expense.VatAmount.ToString () : "";
            } 
            // The VAT field is always re-read here, so it holds either the computed value or the
            // user's text. Negative or unparsable text becomes 0 with an empty field.
            try {
                expense.VatAmount = Convert.ToDecimal (vatAmount.Value);
                if (expense.VatAmount < 0) {
                    vatAmount.Value = "";
                    expense.VatAmount = 0;
                    
                }
            } catch (System.Exception) {
                vatAmount.Value = "";
                expense.VatAmount = 0;
                
            }
            // Caps VAT at a fifth of the net amount by falling back to the one-sixth value: net 60
            // with 15 typed becomes 10.00.
            if (expense.VatAmount > expense.NetAmount * 0.20M) {
                expense.VatAmount = Math.Round(expense.NetAmount / 120 * 20, 2);
                vatAmount.Value = (expense.VatAmount != 0) ? expense.VatAmount.ToString () : "";
            }

        }

        /// <summary>
        /// A mileage expense needs a valid vehicle first. Otherwise the vehicle screen opens and
        /// nothing is saved.
        /// </summary>
        private void SaveExpense()
        {
            if (expense.bMileage) 
            {
                if (!catlist.Vehicle.IsValid()) 
                {
                    act.Invoke();
                    return;
                }
            }
            // When editing, the working expense replaces the stored row without a Valid check. The
            // list is then re-sorted by date, so the row may move.
            if (bEdit) {
                CalcVat(false);
                expense.date = dtlocal;
                catlist.m_Categories[nSection].m_Expenses[nRow] = expense;
                catlist.m_Categories[nSection].m_Expenses.Sort((p1,p2)=> DateTime.Compare(p1.date, p2.date));
            } else {
                CalcVat(false);
                expense.date = dtlocal;
                // A new expense is added only if it is not already in the list and passes Valid.
                // Otherwise the method returns and the activity stays open with no message.
                if (!catlist.m_Categories [nSection].m_Expenses.Contains (expense)) {
                    if (expense.Valid ()) {
                        catlist.m_Categories [nSection].AddExpense (expense, catlist);
                        catlist.m_Categories[nSection].m_Expenses.Sort((p1,p2)=> DateTime.Compare(p1.date, p2.date));
                        // ExpenseRow is set to Count - 1 after the sort, so with five expenses it
                        // becomes 4.
                        Vacancies.ExpenseRow = catlist.m_Categories [nSection].Count - 1;
                    } else {
                        return;
                    }
                }
            }

            // Every receipt attached to the expense is marked as saved before the data is
            // persisted.
            if (expense.Receipts != null && expense.Receipts.Count > 0) {
                for (int i = 0; i < expense.Receipts.Count; i++) {
                    expense.Receipts [i].bSaved = true;
                }
            }

            datamap.DefaultExpenses.Save ();

            // The caller receives Ok with the bEdit flag, so it can tell an edit from an addition.
            Android.Content.Intent i2 = new Android.Content.Intent ();
            i2.PutExtra ("bEdit", bEdit);
            SetResult (Result.Ok, i2);
            Finish ();
        }

        /// <summary>
        /// Rebuilds the whole element tree. strPrice seeds the new Price entry, so callers keep
        /// typed text across a rebuild.
        /// </summary>
        private void MakeRoot(string strPrice = "")
        {
            var calc = new ButtonElement ("Calculate Vat");
            // New Receipt offers Take (camera) or Pick (chooser). Each choice starts an activity
            // whose result arrives in OnActivityResult.
            var rec = new ButtonElement ("New Receipt");
            rec.Click += delegate {
                AlertDialog.Builder msg = new AlertDialog.Builder(this);
                msg.SetMessage("Do you want to take or pick a picture?");
                msg.SetPositiveButton(Resource.String.Take, (a, b) =>
                    {
                        try
                        {
                            Intent intent = new Intent(MediaStore.ActionImageCapture);
                            // A fresh GUID .png name inside _dir. Its path is stored under
                            // "TakeFile" and passed as the capture output, so the camera writes
                            // the image there. An exception while starting the camera is caught,
                            // and the form stays as it was.
                            strFileName = string.Format("{0}.png", Guid.NewGuid());
                            _file = new Java.IO.File(_dir, strFileName);
                            NSUserDefaults.StandardUserDefaults.SetString(_file.Path, "TakeFile");
                            intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
                            StartActivityForResult(intent, TakeImageId); 
                        }
                        catch (Exception)
                        {

                        }
                    });
                msg.SetNegativeButton(Resource.String.Pick,(a,b)=>
                    {
                    // Pick also prepares a GUID name, used only as the receipt's display name; the
                    // chosen image keeps its own path.
                    strFileName = string.Format("{0}.jpg", Guid.NewGuid());
                    // The activity's own Intent property is replaced by a GET_CONTENT request for
                    // any image type.
                    Intent = new Intent();
                    Intent.SetType("image/*");
                    Intent.SetAction(Intent.ActionGetContent);
                    StartActivityForResult(Intent.CreateChooser (Intent, "Pick Picture"), PickImageId);    
                });
                msg.Show();
            };

            // secRec starts empty, and callers add the receipt buttons after MakeRoot returns.
            secRec = new Section ("Receipts");;
            // Calculate Vat clears bSelfVat, so CalcVat(true) overwrites a hand-typed VAT.
            calc.Click += delegate {
                expense.bSelfVat = false;
                CalcVat(true); 
            };

            act =
                    new System.Action(() =>
                {
                    Intent next = new Intent(this, typeof(vehicledetails));
                    this.StartActivity(next);

                });

            bMileage = false;
            // Title comes from the description of the category at Vacancies.ExpenseCatID, and the
            // literal "Mileage" switches the form layout.
            Title = Vacancies.ExpenseClaim.m_Categories [Vacancies.ExpenseCatID].strDescription;

            if (Title == "Mileage")
            {
                // Mileage replaces Price with a whole-number Miles entry and carries over the
                // previous Price KeyPress handler. The Qty, claim, VAT and Calculate rows are left
                // out.
                Price = new EntryElement("Miles", strPrice) { Numeric = true, KeyPress = Price.KeyPress };
                bMileage = true;
                var vehicle = new ButtonElement ("Vehicle", act);

                Root = new RootElement (Title){
                    new Section(""){
                        shiftDescription,
                        eDate,
                        Price,
                        vehicle,     
                        rec
                    },
                 secRec
                };
            }
            else
            {
                // Other categories get a decimal Price entry. It also keeps the old KeyPress
                // handler, so the handler set in OnCreate survives later rebuilds.
                Price = new EntryElement("Price", strPrice) { Numeric = true , NumericDecimal = true, KeyPress = Price.KeyPress };
                Root = new RootElement (Title){
                    new Section(""){
                        shiftDescription,
                        eDate,
                        Price,
                        Qty,
                        claimAmount, 
                        vatAmount,
                        calc,     
                        rec
                    },
                 secRec
                };
            }

        }

        /// <summary>
        /// Order matters here. _dir must exist before the camera is used, and eDate, nSection and
        /// nRow must be set before MakeRoot builds the form.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            CreateDirectoryForPictures();

            // A temporary value, replaced below with Vacancies.ExpenseDate in dd/MM/yyyy form.
            eDate = new StringElement("Date", DateTime.Today.ToString());

            nSection = Vacancies.ExpenseCatID;
            nRow = Vacancies.ExpenseRow;
            MakeRoot();
            base.OnCreate(bundle);

            // The header and button lookups come after base.OnCreate.
            View head = FindViewById<View>(Resource.Id.inBtns);
            head.SetBackgroundColor(Vacancies.TintColor);

            Button btnSave = FindViewById<Button>(Resource.Id.buttonOk);
            btnSave.SetTextSize(Android.Util.ComplexUnitType.Sp, 6);
            btnSave.ButtonColor();
            btnSave.Visibility = ViewStates.Visible;
            btnSave.Click += delegate {
                bSaving = true;
                SaveExpense (); 
            };

            Button Cancel = FindViewById<Button>(Resource.Id.buttonCancel);
            Cancel.SetTextSize(Android.Util.ComplexUnitType.Sp, 6);
            Cancel.ButtonColor();
            Cancel.Visibility = ViewStates.Visible;
            Cancel.Click += delegate
            {
                Intent i2 = new Intent();
                SetResult(Result.Canceled, i2);
                Finish();
            };
            eDate.Value = Vacancies.ExpenseDate.ToString ("dd/MM/yyyy");
            // bEdit is read from the launching intent, and the default of false means a new
            // expense is being added.
            bEdit = Intent.GetBooleanExtra ("bEdit", false);
            if (bEdit) {
                Button btnDel = FindViewById<Button> (Resource.Id.buttonDel);
                btnDel.SetTextSize(Android.Util.ComplexUnitType.Sp, 6);
                btnDel.ButtonColor();
                btnDel.Visibility = ViewStates.Visible;
                // Delete asks for confirmation, then removes the receipt image files and the
                // stored expense.
                btnDel.Click += delegate { 
                    AlertDialog.Builder alert = new AlertDialog.Builder (this);
                    alert.SetMessage ("Delete this expense?");
                    alert.SetPositiveButton (Resource.String.Yes, (d, e) => {
                        bDeleting = true;
                        if (bEdit) {
                            // Deletes the files of the receipts stored with localexpense, then
                            // removes that expense from its category and saves.
                            if (localexpense.Receipts != null && localexpense.Receipts.Count > 0)
                            {
                                foreach (datamap.Receipt t in localexpense.Receipts)
                                {
                                    if (System.IO.File.Exists(t.strPath))
                                        System.IO.File.Delete(t.strPath);
                                }
                            }
                            catlist.m_Categories [nSection].RemoveExpense (localexpense, catlist);

                            datamap.DefaultExpenses.Save ();
                        }

                        // Also deletes the files of the working expense's receipts, which include
                        // any added while this form was open.
                        if (expense.Receipts != null && expense.Receipts.Count > 0) {
                            foreach (datamap.Receipt t in expense.Receipts)
                            {
                                if (System.IO.File.Exists(t.strPath))
                                    System.IO.File.Delete(t.strPath);
                            }
						 }
						Intent i2 = new Intent();
						// Encodes the deleted row as a negative value, so even row 0 reads as
						// deleted: row 0 becomes -1 and row 3 becomes -4.
						Vacancies.ExpenseRow = -(Vacancies.ExpenseRow+1);
						i2.PutExtra ("bEdit", bEdit);
						SetResult(Result.Ok, i2);
						Finish();
					});
					alert.SetNegativeButton (Resource.String.No, (i, j) => {});
					alert.Show ();
				};
				// Editing loads the stored row and fills the static fields from a new Expense
				// built from it.
				localexpense = catlist.m_Categories[nSection].m_Expenses [nRow];
				expense = new datamap.Expense(localexpense);
				Qty.Value = expense.Qty.ToString();
				Price.Value = expense.Price.ToString ();
				vatAmount.Value = expense.VatAmount.ToString();
				claimAmount.Value = expense.NetAmount.ToString();
				shiftDescription.Value = expense.strDescription;
				dtlocal = expense.date;

			} else {
				// Adding clears the static fields, which would otherwise still hold values from an
				// earlier instance. It also marks the new expense as mileage if MakeRoot chose
				// that layout.
				localexpense = null;
				expense = new datamap.Expense ();
				Qty.Value = "1";
				Price.Value = "";
				vatAmount.Value = "";
				claimAmount.Value = "";
				shiftDescription.Value = "";
				expense.bMileage = bMileage;
				dtlocal = Vacancies.ExpenseDate;
			}
			// From here Receipts is never null. The buttons are then built as in OnActivityResult,
			// with the same per-iteration locals.
			if ( expense.Receipts == null )
				expense.Receipts = new List<datamap.Receipt>(); 
			for ( int i=0; i < expense.Receipts.Count; i++)
			{
				string strFile = expense.Receipts [i].FileName;
				string strPath = expense.Receipts [i].strPath;

                var b1 = new ButtonElement (strFile);
				secRec.Add (b1);
                var current = expense.Receipts[i];
				b1.Click += delegate 
                { 
					Vacancies.selected = current;

					Intent next = new Intent(this, typeof(showreceipt));

					next.PutExtra("Filename", strFile);
					next.PutExtra("Path",  strPath);
					StartActivityForResult(next, ReceiptImageId);
				};
				
			}
			// Enter in Price or Qty recalculates the amounts. VAT is recomputed only when the VAT
			// field already has text, so an empty VAT field stays empty.
			Price.KeyPress = e =>
			{
                e.Handled = false;
				if (e.Event.Action == KeyEventActions.Down) {
					if (e.KeyCode == Keycode.Enter) {
						CalcVat(!string.IsNullOrEmpty(vatAmount.Value));
                    }
                }
                return e.Handled;
            };

            Qty.KeyPress = e =>
            {
                e.Handled = false;
				if (e.Event.Action == KeyEventActions.Down) {
					if (e.KeyCode == Keycode.Enter) {
						CalcVat(!string.IsNullOrEmpty(vatAmount.Value));
                    }
                }
                return e.Handled;
            };

            // Enter in the VAT field caps the typed value at a fifth of the net amount and marks
            // it as user-set. It then recalculates and consumes the key.
            vatAmount.KeyPress = e =>
            {
                e.Handled = false;
                if (e.Event.Action == KeyEventActions.Down)
                {
                    if (e.KeyCode == Keycode.Enter)
                    {
                        try {
                            expense.VatAmount = Convert.ToDecimal(vatAmount.Value);
                            if (expense.VatAmount > expense.NetAmount * 0.20M) {
							expense.VatAmount = Math.Round(expense.NetAmount / 120 * 20, 2);
								vatAmount.Value = (expense.VatAmount != 0) ? expense.VatAmount.ToString () : "";
                            }
                        } catch (Exception) {
                            expense.VatAmount = 0;
                            vatAmount.Value = "";
                        }
                        // bSelfVat makes later CalcVat(true) calls from Price or Qty keep this
                        // value until Calculate Vat clears it.
                        expense.bSelfVat = true;
                        CalcVat(false);
                        e.Handled = true;
                    }
                }
                return e.Handled;
            };
        }
    }


    /// <summary>
    /// Form for a shift, with description, title, start and end times, and an alert choice.
    /// </summary>
    [Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ShiftView : DialogActivity
    {

        public static EntryElement shiftDescription = new EntryElement("Description", "", Resource.Layout.dialog);
        public static EntryElement shiftTitle = new EntryElement("Title", "");

        /// <summary>
        /// dtStart and dtEnd are not assigned before the time elements are built, so both elements
        /// start at the default DateTime.
        /// </summary>
        private static DateTime dtStart;
        public static TimeElement startTime = new TimeElement("Start Time", dtStart);

        private static DateTime dtEnd;
        public static TimeElement endTime = new TimeElement("End Time", dtEnd);

        /// <summary>
        /// Radio group "xdesert", whose selected index is the integer stored under the key "alert".
        /// The nine options in MakeRoot count from "None" as 0.
        /// </summary>
        private static RadioGroup alert = new RadioGroup ("xdesert", NSUserDefaults.StandardUserDefaults.IntForKey ("alert"));

        /// <summary>
        /// Uses base.Title as the root caption. Each RadioElement names the group "xdesert", which
        /// joins it to the alert group.
        /// </summary>
        private void MakeRoot()
        {
            Root = new RootElement (base.Title){
                new Section(""){
                    shiftDescription,
                    shiftTitle,

                    startTime,
                    endTime,

                    new RootElement ("Alert", alert) { 
                        new Section () { 
                            new RadioElement ("None", "xdesert"), 
                            new RadioElement ("5 minutes before", "xdesert") ,
                            new RadioElement ("15 minutes before", "xdesert"),
                            new RadioElement ("30 minutes before", "xdesert"),
                            new RadioElement ("1 hour before", "xdesert"),
                            new RadioElement ("2 hours before", "xdesert"),
                            new RadioElement ("1 day before", "xdesert"),
                            new RadioElement ("2 days before", "xdesert"),
                            new RadioElement ("On start time", "xdesert")
                        }
                    }
                }
            };
        }

        /// <summary>
        /// MakeRoot runs before base.OnCreate, as in ExpenseView. The header is then tinted and the
        /// Ok button made visible.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            MakeRoot ();

            Caption = "Edit Shift";
            base.OnCreate(bundle);

            View head = FindViewById<View>(Resource.Id.inBtns );
            head.SetBackgroundColor(Vacancies.TintColor);

            Button btnAvailable = FindViewById<Button>(Resource.Id.buttonOk);
            btnAvailable.SetTextSize (Android.Util.ComplexUnitType.Sp, 6);
            btnAvailable.ButtonColor();
            btnAvailable.Visibility = ViewStates.Visible;
            btnAvailable.Click += delegate {
            
            };
        }
    }
}

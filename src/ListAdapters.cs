/*
 * Adapters that turn in-memory lists and CoolStorage collections into Android list rows for files,
 * CVs, bookings, expenses, receipts, filters, ticked options and news stories. Each adapter keeps
 * its list and the hosting activity. In GetView it reuses the recycled row when the list passes
 * one and otherwise inflates its layout, then fills text and images from the item at that
 * position. Colours, tint and striping come from static settings on Vacancies, read on each
 * GetView call. The phone-or-tablet flag, where used, is taken once in the constructor. GetItem
 * hands back only the position, so the item itself is reached through the indexer or
 * GetItemAtPosition.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Graphics;
using Android.Provider;
using Android.Webkit;
using Android.Support.V4.App;
using Java.Text;
using Java.IO;
using Android.Util;
using Android.Support.V4.Widget;
using connex;


using Vici.CoolStorage;

using datamap;

namespace belreria
{
	/// <summary>
	/// One row of the file browser: FileArrayAdapter shows Name and Data and picks the icon from
	/// them, while Path is not read in this file.
	/// </summary>
	public class Option
	{
		public string Name;
		public string Data;
		public string Path;
		public Option (string Name, string Data, string Path)
		{
			this.Name = Name;
			this.Data = Data;
			this.Path = Path;
		}
	}
	/// <summary>
	/// File browser adapter that holds the caller's list by reference, so changes to that list
	/// appear the next time the list view redraws its rows.
	/// </summary>
	public class FileArrayAdapter : BaseAdapter<Option>
	{
		Context c;
		int id;
		List<Option> items;
		/// <summary>
		/// textViewResourceId is the layout inflated for each row; it must contain TextView01,
		/// TextView02 and imageView.
		/// </summary>
		public FileArrayAdapter (Context context, int textViewResourceId,
			List<Option> objects)
		{
			c = context;
			id = textViewResourceId;
			items = objects;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View v = convertView;
			// With no recycled row, the layout is inflated without a parent, so its root layout
			// params are not resolved against the list.
			if (v == null) {
				LayoutInflater vi =
					(LayoutInflater)c.GetSystemService (Context.LayoutInflaterService);
				v = vi.Inflate (id, null);
			}

			// An out-of-range position throws from the list indexer. A null entry skips all
			// filling, so the row keeps whatever a recycled view last showed.
			Option o = items [position];
			if (o != null) {
				TextView t1 = (TextView)v.FindViewById (Resource.Id.TextView01);
				TextView t2 = (TextView)v.FindViewById (Resource.Id.TextView02);
				t1.SetTextColor (Vacancies.TextColor);
				t2.SetTextColor (Vacancies.TextColor);
				if (t1 != null)
					t1.Text = (o.Name).ToString ();
				if (t2 != null)
					t2.Text = (o.Data).ToString ();
				ImageView i1 = (ImageView)v.FindViewById (Resource.Id.imageView);
				// The folder icon is used for entries whose Data is "Folder" and for the ".."
				// entry. For example, Name ".." gets the folder icon whatever its Data, while Name
				// "cv.pdf" with any other Data gets the launcher icon.
				if (t2.Text != "Folder" && t1.Text != "..") {
					//Set ImageView to reference android icon
					i1.SetImageResource (Resource.Drawable.ic_launcher);
				} else {
					//Set ImageView to reference folder icon
					i1.SetImageResource (Resource.Drawable.folder);
				}
			}
			return v;
		}

		/// <summary>
		/// The indexer reads straight from the list. Because GetItemId returns the position, ids
		/// change whenever items move.
		/// </summary>
		public override Option this [int position] {
			get { return items [position]; }
		}
		public override int Count {
			get { return items.Count; }
		}

		public override long GetItemId (int position)
		{
			return position;
		}
	}

    /// <summary>
    /// Row data for the CV list: the title text and an ID, where -1 marks the entry drawn with the
    /// default CV image instead of a delete icon.
    /// </summary>
    public class CVItem
	{
		public string title;
		public int ID;
		public CVItem(string t,int i)
		{
			title = t;
			ID = i;
		}
	}

	/// <summary>
	/// CV rows on the viewcv layout, whose icon depends on the item ID and the bDel flag.
	/// </summary>
	public class CVListAdapter : BaseAdapter {
		Activity context;
		public List<CVItem> items;

		bool bPhone;
		bool bDel = true;
		/// <summary>
		/// bDelete decides whether rows with an ID other than -1 show the delete icon or no icon.
		/// The phone flag is copied from Vacancies.bPhone here, so later changes to it are not
		/// seen.
		/// </summary>
		public CVListAdapter(Activity context, List<CVItem> it, bool bDelete = true) {
			this.context = context;
			items = it;

			bPhone = Vacancies.bPhone;
			bDel = bDelete;
		}

		public override int Count {
			get { return items.Count; }
		}

		/// <summary>
		/// Returns the position, implicitly converted to a Java object, rather than the CVItem;
		/// callers needing the item use GetItemAtPosition.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			CVItem item = items[position];

			// The recycled row is reused, or viewcv is inflated with the parent for layout params
			// but not attached, because the list view adds the row itself. The "as" cast gives
			// null if the root is not a RelativeLayout.
			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewcv, parent, false)) as RelativeLayout;

			// Striping: even positions get WindowColorA and odd ones WindowColor. For example,
			// rows 0 and 2 share one colour and row 1 gets the other.
			if (Vacancies.bTableViews) 
			{
				if (position % 2 == 0)
					view.SetBackgroundColor (Vacancies.WindowColorA);
				else
					view.SetBackgroundColor (Vacancies.WindowColor);
			}


			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;

			ImageView img = view.FindViewById(Resource.Id.imagecv) as ImageView;

			string title = "";
			title = item.title;
			// Every branch sets an image, so a recycled row never keeps the previous item's icon;
			// resource 0 clears the image.
			if (item.ID == -1)
				img.SetImageResource (Resource.Drawable.defaultcv);
			else
			{
				if (bDel)
					img.SetImageResource (Resource.Drawable.delete);
				else
					img.SetImageResource (0);
			}
			
			// A non-zero screen value tints the icon by multiplying its pixels with TintColor;
			// with screen 0 no filter is set here.
			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}

			txttitle.SetText (title, TextView.BufferType.Normal);
			txttitle.SetTextColor (Vacancies.TextColor);
			// Non-phone devices get 22 sp text; on phones the size from the layout stays.
			if (!bPhone) {
				txttitle.TextSize = 22;
			}

			return view;
		}

		/// <summary>
		/// Typed access to the row's item, used instead of GetItem, which returns only the
		/// position.
		/// </summary>
		public CVItem GetItemAtPosition(int position)
		{
			return items[position];
		}
	}

	/// <summary>
	/// Detailed booking rows built from Event objects: subject, start and end date and time, day
	/// state, description and location, each in its own TextView of viewbookingdetails.
	/// </summary>
	public class BookingViewListAdapter : BaseAdapter {
		Activity context;
		public List<Event> items;
		bool bPhone;
		public BookingViewListAdapter(Activity context, List<Event> it) {
			this.context = context;
			items = it;
			// IsPhone is evaluated once, with the activity passed in.
			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			Event item = items[position];

			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewbookingdetails, parent, false)) as RelativeLayout;

			if (Vacancies.bTableViews) 
			{
				if (position % 2 == 0)
					view.SetBackgroundColor (Vacancies.WindowColorA);
				else
					view.SetBackgroundColor (Vacancies.WindowColor);
			}

			TextView txttitle = view.FindViewById (Resource.Id.txtTitle) as TextView;

			string title = "";
			title = item.Subject;
			string data = "";
			// DayState must not be null, since IndexOf is called on it directly.
			if (item.DayState.IndexOf ("AM -") == -1 && item.DayState.IndexOf ("PM -") == -1) {
				data = item.StartDateTime.ToString ("hh:mm") + " - " + item.EndDateTime.ToString ("hh:mm");
			}

			txttitle.SetText (title, TextView.BufferType.Normal);
			txttitle.SetTextColor (Vacancies.TextColor);

			TextView txtDf = view.FindViewById (Resource.Id.txt1) as TextView;
			TextView txtFrD = view.FindViewById (Resource.Id.txt3) as TextView;
			TextView txtFrT = view.FindViewById (Resource.Id.txt5) as TextView;
			TextView txtStatus = view.FindViewById (Resource.Id.txt7) as TextView;
			TextView txtDesc = view.FindViewById (Resource.Id.txt9) as TextView;
			TextView txtDt = view.FindViewById (Resource.Id.txt2) as TextView;
			TextView txtDntD = view.FindViewById (Resource.Id.txt4) as TextView;
			TextView txtDntT = view.FindViewById (Resource.Id.txt6) as TextView;
			TextView txtLocation = view.FindViewById (Resource.Id.txt8) as TextView;
			TextView txtDtLb = view.FindViewById (Resource.Id.txt10) as TextView;
			TextView txtDesLb = view.FindViewById (Resource.Id.txt11) as TextView;
			TextView txtDatcreatedl = view.FindViewById (Resource.Id.txt12) as TextView;
			// Dates use the current culture's short date pattern and times the 24-hour "HH:mm"
			// pattern, so a start at 14:05 shows as "14:05".
			txtFrD.SetText (item.StartDateTime.ToShortDateString(), TextView.BufferType.Normal);
			txtDntD.SetText (item.EndDateTime.ToShortDateString(), TextView.BufferType.Normal);			
			txtFrT.SetText (item.StartDateTime.ToString("HH:mm"), TextView.BufferType.Normal);
			txtDntT.SetText (item.EndDateTime.ToString("HH:mm"), TextView.BufferType.Normal);
			txtStatus.SetText (item.DayState, TextView.BufferType.Normal);
			txtDesc.SetText (item.Description, TextView.BufferType.Normal);
			txtLocation.SetText (item.Location, TextView.BufferType.Normal);

			
			// Value fields and label fields alike take Vacancies.TextColor, read on each call so a
			// theme change shows on the next redraw.
			txtDf.SetTextColor (Vacancies.TextColor);
			txtDntD.SetTextColor (Vacancies.TextColor);
			txtDntT.SetTextColor (Vacancies.TextColor);
			txtDesLb.SetTextColor (Vacancies.TextColor);
			txtLocation.SetTextColor (Vacancies.TextColor);
			txtDtLb.SetTextColor (Vacancies.TextColor);
			
			txtDt.SetTextColor (Vacancies.TextColor);
			txtFrD.SetTextColor (Vacancies.TextColor);
			txtFrT.SetTextColor (Vacancies.TextColor);
			txtDatcreatedl.SetTextColor (Vacancies.TextColor);
			txtDntT.SetTextColor (Vacancies.TextColor);
			txtStatus.SetTextColor (Vacancies.TextColor);
			txtDesc.SetTextColor (Vacancies.TextColor);



			// On tablets every field in the row, labels included, is raised to 22 sp.
			if (!bPhone) {
				txtDf.TextSize = 22;
				txtDntD.TextSize = 22;
				txtDntT.TextSize = 22;
				txtDt.TextSize = 22;
				txtFrD.TextSize = 22;
				txtFrT.TextSize = 22;
				txtDatcreatedl.TextSize = 22;
				txtDntT.TextSize = 22;
				txtDesLb.TextSize = 22;
				txtStatus.TextSize = 22;
				txtDesc.TextSize = 22;
				txtDtLb.TextSize = 22;
				txtLocation.TextSize = 22;
				txttitle.TextSize = 22;
			}
			return view;
		}

		public Event GetItemAtPosition(int position)
		{
			return items[position];
		}
	}	

	/// <summary>
	/// Compact calendar rows for bookings: the subject, or "Available", plus a short time-slot
	/// text.
	/// </summary>
	public class CalBookingListAdapter : BaseAdapter {
		Activity context;
		public List<Event> items;
		bool bPhone;
		public CalBookingListAdapter(Activity context, List<Event> it) {
			this.context = context;
			items = it;
			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			Event item = items[position];

			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewbookingcal, parent, false)) as RelativeLayout;

			if (Vacancies.bTableViews) 
			{
				if (position % 2 == 0)
					view.SetBackgroundColor (Vacancies.WindowColorA);
				else
					view.SetBackgroundColor (Vacancies.WindowColor);
			}

			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;
			TextView txtDt = view.FindViewById (Resource.Id.oText1) as TextView;
			ImageView img = view.FindViewById(Resource.Id.imagecv) as ImageView;


			string title = "";
			title = item.Subject;

			string data = "";
			// Slot text: a DayState containing "AM -" shows "AM", one containing "PM -" shows
			// "PM", and anything else shows the 24-hour start and end, so 09:00 to 17:30 gives
			// "09:00 - 17:30".
			if (item.DayState.IndexOf ("AM -") != -1) {
				data = "AM";
			} else if (item.DayState.IndexOf ("PM -") != -1) {
				data = "PM";
			} else {
				data = item.StartDateTime.ToString ("HH:mm") + " - " + item.EndDateTime.ToString ("HH:mm");
			}


			// This check runs after the slot text is set, so "NOT -" takes priority: a DayState
			// holding both "NOT -" and "AM -" shows "Unavailable".
			if (item.DayState.IndexOf ("NOT -") != -1) {
				data = "Unavailable";
			}


			// A null or empty subject marks a free slot, so the title becomes "Available" and the
			// image is cleared; a booked slot shows defaultcv.
			if (string.IsNullOrEmpty (title)) {
				title = "Available";
				img.SetImageResource (0);
			} else {
				img.SetImageResource (Resource.Drawable.defaultcv);
			}

			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}

			txtDt.SetText (data, TextView.BufferType.Normal);
			txtDt.SetTextColor (Vacancies.TextColor);

			txttitle.SetText (title, TextView.BufferType.Normal);
			txttitle.SetTextColor (Vacancies.TextColor);


			if (!bPhone) {
				txttitle.TextSize = 22;
				txtDt.TextSize = 22;
			}
			return view;
		}

		public Event GetItemAtPosition(int position)
		{
			return items[position];
		}
	}


	/// <summary>
	/// Expense rows reuse the viewcv layout and show only the wrapped expense's description with a
	/// fixed icon.
	/// </summary>
	public class CalExpenseListAdapter : BaseAdapter {
		Activity context;
		public List<ExpenseEx> items;
		bool bPhone;
		public CalExpenseListAdapter(Activity context, List<ExpenseEx> it) {
			this.context = context;
			items = it;
			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			ExpenseEx item = items[position];

			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewcv, parent, false)) as RelativeLayout;

			if (Vacancies.bTableViews) 
			{
				if (position % 2 == 0)
					view.SetBackgroundColor (Vacancies.WindowColorA);
				else
					view.SetBackgroundColor (Vacancies.WindowColor);
			}

			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;

			ImageView img = view.FindViewById(Resource.Id.imagecv) as ImageView;

			string title = "";
			// item._expense must be non-null, or reading its description throws.
			title = item._expense.strDescription;

			img.SetImageResource (Resource.Drawable.defaultcv);

			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}

			txttitle.SetText (title, TextView.BufferType.Normal);
			txttitle.SetTextColor (Vacancies.TextColor);
			if (!bPhone) {
				txttitle.TextSize = 22;
			}

			return view;
		}

		public ExpenseEx GetItemAtPosition(int position)
		{
			return items[position];
		}
	}

	/// <summary>
	/// Receipt rows on the viewcv layout, titled with the receipt's file name and drawn with a
	/// fixed icon.
	/// </summary>
	public class ReceiptListAdapter : BaseAdapter {
		Activity context;
		public List<Receipt> items;
		bool bPhone;
		public ReceiptListAdapter(Activity context, List<Receipt> it) {
			this.context = context;
			items = it;
			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			Receipt item = items[position];

			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewcv, parent, false)) as RelativeLayout;

			if (Vacancies.bTableViews) 
			{
				if (position % 2 == 0)
					view.SetBackgroundColor (Vacancies.WindowColorA);
				else
					view.SetBackgroundColor (Vacancies.WindowColor);
			}

			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;

			ImageView img = view.FindViewById(Resource.Id.imagecv) as ImageView;


			string title = "";
			title = item.FileName;

			img.SetImageResource (Resource.Drawable.defaultcv);

			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}

			txttitle.SetText (title, TextView.BufferType.Normal);
			txttitle.SetTextColor (Vacancies.TextColor);
			if (!bPhone) {
				txttitle.TextSize = 22;
			}

			return view;
		}

		public Receipt GetItemAtPosition(int position)
		{
			return items[position];
		}
	}

	/// <summary>
	/// One selectable citizenship entry: a display title, a value and the ticked flag bOn.
	/// </summary>
	public class citizenship
	{
		public string title;
		public string value;
		public bool bOn;
		public citizenship(string t,string v,bool b)
		{
			title = t;
			value = v;
			bOn = b;
		}
	}
	/// <summary>
	/// Checklist rows on viewattribute, without alternate-row striping.
	/// </summary>
	public class CitizenListAdapter : BaseAdapter {
		Activity context;
		bool bPhone;
		public List<citizenship> items;
		public CitizenListAdapter(Activity context, List<citizenship> it) {
			this.context = context;
			items = it;

			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			citizenship item = items[position];

			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewattribute, parent, false)) as RelativeLayout;

			ImageView img = view.FindViewById(Resource.Id.imageatt) as ImageView;
			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;

			string title = "";
			title = item.title;

			// The tick icon mirrors bOn, so flipping bOn and redrawing the list changes the icon.
			if (item.bOn)
				img.SetImageResource (Resource.Drawable.ticked);
			else
				img.SetImageResource (Resource.Drawable.unticked);


			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}

			txttitle.SetText (title, TextView.BufferType.Normal);
			txttitle.SetTextColor (Vacancies.TextColor);
			if (!bPhone) {
				txttitle.TextSize = 22;
			}
			return view;
		}

		public citizenship GetItemAtPosition(int position)
		{
			return items[position];
		}
	}

	/// <summary>
	/// Checklist of attribute items held in a CoolStorage list, with each title in bold.
	/// </summary>
	public class AttributeListAdapter : BaseAdapter {
		Activity context;
		public CSList<AttributeItem> items;

		bool bPhone;
		public AttributeListAdapter(Activity context, CSList<AttributeItem> it) {
			this.context = context;
			items = it;

			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			AttributeItem item = items[position];

			// Because "as" binds tighter than "??", only the freshly inflated view is cast; a
			// recycled convertView is used as is, typed as View.
			View view = convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewattribute, parent, false) as RelativeLayout;

			
			ImageView img = view.FindViewById(Resource.Id.imageatt) as ImageView;
			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;

			string title = "";
			title = item.Title;
			
			if (item.Visible)
				img.SetImageResource (Resource.Drawable.ticked);
			else
				img.SetImageResource (Resource.Drawable.unticked);
			
			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}
			// The size is set before the text here. The order does not change the result, since
			// both are set on every call.
			if (!bPhone) {
				txttitle.TextSize = 22;
			}
			txttitle.SetText (title, TextView.BufferType.Normal);
			txttitle.SetTextColor (Vacancies.TextColor);
			txttitle.SetTypeface( null, TypefaceStyle.Bold);
			return view;
		}

		public AttributeItem GetItemAtPosition(int position)
		{
			return items[position];
		}
	}

	/// <summary>
	/// Industry checklist rows whose title shows how many of the industry's job categories are
	/// switched on.
	/// </summary>
	public class IndustryListAdapter : BaseAdapter {
		Activity context;
		public CSList<Industry> items;
		int nimage;

		bool bPhone;
		public IndustryListAdapter(Activity context, CSList<Industry> it,int nimage) {
			this.context = context;
			items = it;
			this.nimage = nimage;

			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			Industry item = items[position];

			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewindustry, parent, false)) as RelativeLayout;

			ImageView img = view.FindViewById(Resource.Id.imageatt) as ImageView;
			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;
			ImageView imgAdd = view.FindViewById(Resource.Id.imageadd) as ImageView;

			if (item.Visible)
				img.SetImageResource (Resource.Drawable.ticked);
			else
				img.SetImageResource (Resource.Drawable.unticked);
			
			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}

			if (item != null) {
				// Counts visible categories with a CoolStorage filter and all categories with
				// CountFast, so 3 of 8 visible under "Retail" reads "Retail (3 of 8)". Both counts
				// run again each time the row is drawn.
				int visible = item.JobCats.Where ("Visible = 1").CountFast;
				txttitle.SetText (item.Title + " (" + visible.ToString () + " of " + item.JobCats.CountFast.ToString () + ")", TextView.BufferType.Normal);
				txttitle.SetTextColor (Vacancies.TextColor);
				// Size steps: 12 sp by default, 14 sp when the display is wider than 700 pixels,
				// and 22 sp on non-phones, which overrides both. For example, a phone 720 pixels
				// wide gets 14 and a tablet gets 22.
				txttitle.TextSize = 12;
				if (parent.Resources.DisplayMetrics.WidthPixels > 700) {
					txttitle.TextSize = 14;
				}
				if (!bPhone) {
					txttitle.TextSize = 22;
				}
				txttitle.SetTypeface (null, TypefaceStyle.Bold);
			} else {
				txttitle.SetText ("Press here to toggle ON/OFF", TextView.BufferType.Normal);
			}

			// The second image always shows the default CV icon and is never tinted.
			imgAdd.SetImageResource (Resource.Drawable.defaultcv);

			return view;
		}

		public Industry GetItemAtPosition(int position)
		{
			return items[position];
		}
	}

	/// <summary>
	/// Job category checklist rows on the viewattribute layout, with bold titles.
	/// </summary>
	public class CategoryListAdapter : BaseAdapter {
		Activity context;
		public CSList<JobCat> items;
		int nimage;

		bool bPhone;
		public CategoryListAdapter(Activity context, CSList<JobCat> it,int nimage) {
			this.context = context;
			items = it;
			this.nimage = nimage;

			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			JobCat item = items[position];

			// As in AttributeListAdapter, the cast applies only to the inflated view.
			View view = convertView ?? context.LayoutInflater.Inflate(
				Resource.Layout.viewattribute, parent, false) as RelativeLayout;

			ImageView img = view.FindViewById(Resource.Id.imageatt) as ImageView;
			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;

			if (item.Visible)
				img.SetImageResource (Resource.Drawable.ticked);
			else
				img.SetImageResource (Resource.Drawable.unticked);
			
			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}
			if (item != null) {
				txttitle.SetText (item.Title, TextView.BufferType.Normal);

				txttitle.SetTextColor (Vacancies.TextColor);
				txttitle.SetTypeface (null, TypefaceStyle.Bold);
				if (!bPhone) {
					txttitle.TextSize = 22;

				}
			} else {
				txttitle.SetText ("Press here to toggle ON/OFF", TextView.BufferType.Normal);
			}
			return view;
		}

		public JobCat GetItemAtPosition(int position)
		{
			return items[position];
		}
	}

	/// <summary>
	/// Filter entry. The type chooses how item is read: 0 as an Industry, 1 as an Attribute, 2 as
	/// nothing. A non-empty title overrides the item's own title.
	/// </summary>
	public class filter
	{
		public string title;
		public int type;
		public object item;
		public filter(string t,int ty,object i)
		{
			title = t;
			type = ty;
			item = i;
		}
	}
	public class FilterListAdapter : BaseAdapter {
		Activity context;
		public List<filter> items;
		bool bPhone;
		public FilterListAdapter(Activity context, List<filter> it) {
			this.context = context;
			items = it;
			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			filter item = items[position];

			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewfilter, parent, false)) as RelativeLayout;

			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;

			ImageView img = view.FindViewById(Resource.Id.imagecv) as ImageView;

			string title = "";
			// An object of the wrong type for its code throws InvalidCastException at the cast.
			// Type 2 and unknown codes leave the title empty. For example, type 0 with an empty
			// title and an Industry titled "Retail" shows "Retail".
			switch (item.type) {
			case 1:
				datamap.Attribute att = ( datamap.Attribute ) item.item;
				if (string.IsNullOrEmpty (item.title)) {
					title = att.Title;
				} else {
					title = item.title;
				}
				break;
			case 0:
				Industry ind = ( Industry ) item.item;
				if (string.IsNullOrEmpty (item.title)) {
					title = ind.Title;
				} else {
					title = item.title;
				}
				break;
			case 2:
				break;
			}

			txttitle.SetText (title, TextView.BufferType.Normal);
			txttitle.SetTextColor (Vacancies.TextColor);
			if (!bPhone) {
				txttitle.TextSize = 22;
			}

			img.SetImageResource (Resource.Drawable.defaultcv);

			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}

			return view;
		}

		public filter GetItemAtPosition(int position)
		{
			return items[position];
		}
	}


	/// <summary>
	/// Pairs an overtime text with a date.
	/// </summary>
	public class Time
	{
		public string OverTime;
		public DateTime date;
		public Time(string o,DateTime d)
		{
			OverTime = o;
			date = d;
		}
	}

	/// <summary>
	/// Job-type checklist entry: a title, an integer value and the ticked flag bOn.
	/// </summary>
	public class jobtype
	{
		public string title;
		public int value;
		public bool bOn;
		public jobtype(string t,int v,bool b)
		{
			title = t;
			value = v;
			bOn = b;
		}
	}
	public class JobTypeListAdapter : BaseAdapter {
		Activity context;
		bool bPhone;
		public List<jobtype> items;

		/// <summary>
		/// Agency record read once at construction for the current Vacancies.nAgency.
		/// </summary>
		Agency ag;
		public JobTypeListAdapter(Activity context, List<jobtype> it) {
			this.context = context;
			items = it;
			bPhone = Vacancies.IsPhone (context);
			ag = Agency.ReadSafe(Vacancies.nAgency);
		}

		public override int Count {
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			jobtype item = items[position];

			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewattribute, parent, false)) as RelativeLayout;

			ImageView img = view.FindViewById(Resource.Id.imageatt) as ImageView;
			TextView txttitle = view.FindViewById (Resource.Id.oText) as TextView;
			string title = "";
			title =	item.title;
			
			if (item.bOn)
				img.SetImageResource (Resource.Drawable.ticked);
			else
				img.SetImageResource (Resource.Drawable.unticked);
			
			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}
			
			txttitle.SetText (title, TextView.BufferType.Normal);
			txttitle.SetTextColor (Vacancies.TextColor);
			if (!bPhone) {
				txttitle.TextSize = 22;
			}
			return view;
		}

		public jobtype GetItemAtPosition(int position)
		{
			return items[position];
		}
	}

	/// <summary>
	/// News story rows for one category, each with a read-state icon, title, date and a fixed
	/// second icon.
	/// </summary>
	public class NewsItemListAdapter : BaseAdapter {
		Activity context;
		public CSList<NewStory> items;
		bool bPhone;
		public NewsItemListAdapter(Activity context, NewCat it) {
			this.context = context;
			// The category's stories are fetched and ordered once here with the "Date-" ordering
			// string; the adapter then works only on that resulting list.
			items = it.NewStories.OrderedBy("Date-");
			bPhone = Vacancies.IsPhone (context);
		}

		public override int Count {
			// The count comes from CountFast on the ordered list.
			get { return items.CountFast; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			NewStory item = items[position];

			RelativeLayout view = (convertView ?? context.LayoutInflater.Inflate (
				Resource.Layout.viewnews, parent, false)) as RelativeLayout;

			if (Vacancies.bTableViews) 
			{
				if (position % 2 == 0)
					view.SetBackgroundColor (Vacancies.WindowColorA);
				else
					view.SetBackgroundColor (Vacancies.WindowColor);
			}

			ImageView img = view.FindViewById(Resource.Id.image) as ImageView;
			TextView txttitle = view.FindViewById (Resource.Id.news_title) as TextView;
			TextView txtDate = view.FindViewById (Resource.Id.news_date) as TextView;
			ImageView img1 = view.FindViewById(Resource.Id.imagecv) as ImageView;

			// Viewed stories get the unnread drawable and unviewed ones the unread drawable; both
			// branches set it, so recycled rows stay correct.
			if (item.Viewed)
				img.SetImageResource (Resource.Drawable.unnread);
			else
				img.SetImageResource (Resource.Drawable.unread);

			string title = item.Title;
			
			// With a non-zero screen, the icon is tinted and the title loses its prefixes.
			// strIndustry is indexed from screen - 1, so screen 1 uses entry 0: if that entry is
			// "Care", "Care-Night shifts" becomes "Night shifts". "General-" is removed too, and
			// Replace drops every occurrence, not only a leading one.
			if (Vacancies.screen != 0) {
				img.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);

				string strInd = Vacancies.strIndustry[Vacancies.screen - 1];
				if (title.Contains (strInd + "-")) {
					title = title.Replace (strInd + "-", "");
				}
				if (title.Contains ("General-")) {
					title = title.Replace ("General-", "");
				}
			}
			txttitle.SetText (title, TextView.BufferType.Normal);
			// For agency 3001 the date view is set to Gone, which also frees its space. Other
			// agencies show weekday, day, full month name and four-digit year in the current
			// culture.
			if (Vacancies.nAgency != 3001) {
				txtDate.SetText (item.Date.ToString ("dddd, dd MMMM yyyy"), TextView.BufferType.Normal);
			} else {
				txtDate.Visibility = ViewStates.Gone;
			}
			txttitle.SetTextColor (Vacancies.TitleColor);
			txtDate.SetTextColor (Vacancies.TextColor);
			txttitle.SetTypeface( null, TypefaceStyle.Bold);
			// Tablets get a 22 sp title and an 18 sp date.
			if (!bPhone) {
				txttitle.TextSize = 22;
				txtDate.TextSize = 18;
			}

			// The second image is fixed to defaultcv and tinted under the same screen rule as the
			// read-state icon.
			img1.SetImageResource (Resource.Drawable.defaultcv);

			if (Vacancies.screen != 0) {
				img1.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}
		
			return view;
		}

		public NewStory GetItemAtPosition(int position)
		{
			return items[position];
		}
	}


}

using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;

namespace belreria
{
	// listreferrals: the candidate's referrals (RefCol, RegVac, refer), newest first
	public class referralresult
	{
		public int errorCode;
		public string errorMessage;
		public List<referral> data;
	}

	public class referral
	{
		public int ID;
		public string Type;		// RefCol, RegVac or refer
		public string Name;
		public string Email;
		public string Ref;		// the job's reference (refer)
		public string Title;	// the job's title (refer), the colleague's current job (RefCol), the vacancy (RegVac)
		public DateTime Date;
		public string Status;
	}

	// the candidate's referrals, from ContactItem's #listref link
	[Activity (Label = "My Referrals")]
	public class ListReferrals : ActivityA
	{
		protected Dialog currentDialog;
		string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		ReferralListAdapter listAdapter;
		TextView empty;

		protected override Dialog OnCreateDialog (int id)
		{
			if (id == MESSAGE_DIALOG)
			{
				var builder = new AlertDialog.Builder (this);
				// A message must be set at creation for the later SetMessage in OnPrepareDialog to
				// show; the spaces are replaced every time.
				builder.SetMessage ("                                 ");
				builder.SetPositiveButton (Resource.String.ok, delegate {
					// OK leads to Social only when the candidate is not signed in.
					if (!Vacancies.signedin)
					{
						Intent intent = new Intent (this, typeof(Social));
						intent.SetFlags (ActivityFlags.NewTask | ActivityFlags.SingleTop);
						StartActivity (intent);
					}
				});
				return builder.Create ();
			}
			return base.OnCreateDialog (id);
		}
		protected override void OnPrepareDialog (int id, Dialog dialog, Bundle args)
		{
			if (id == MESSAGE_DIALOG) {
				((AlertDialog)dialog).SetMessage (dialogMessage);
				currentDialog = dialog;
			} else {
				base.OnPrepareDialog (id, dialog, args);
			}
		}
		protected void showCustomDialog (string text)
		{
			// A dialog still showing is dismissed before the new text is shown.
			if (null != currentDialog && currentDialog.IsShowing) {
				currentDialog.Dismiss ();
			}
			dialogMessage = text;
			// The dialog is created once and reused; OnPrepareDialog sets the current text each
			// time it is shown.
			ShowDialog (MESSAGE_DIALOG);
		}
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			Vacancies.DoMenu (this, item.ItemId, -1);
			// This screen closes whichever item is picked, even one DoMenu opens nothing for.
			Finish ();
			return true;
		}

		protected override void OnCreate (Bundle bundle)
		{
			// Window features must be requested before SetContentView, or Android throws.
			if (((int)Android.OS.Build.VERSION.SdkInt) < 11)
				this.RequestWindowFeature (WindowFeatures.NoTitle);

			SetContentView (Resource.Layout.listreferrals);
			Caption = Vacancies.nIRet == 1 ? "Fy Atgyfeiriadau" : "My Referrals";
			base.OnCreate (bundle);

			ListView listView = FindViewById<ListView> (Resource.Id.listView1);
			if (Vacancies.bTableViews)
				listView.DividerHeight = 0;
			if (Vacancies.bImages)
				((View)listView.Parent).SetBackgroundDrawable (Vacancies.background);
			else
				((View)listView.Parent).SetBackgroundColor (Vacancies.WindowColor);
			empty = FindViewById<TextView> (Resource.Id.empty);
			empty.SetTextColor (Vacancies.TextColor);
			empty.Visibility = ViewStates.Gone;

			listAdapter = new ReferralListAdapter (this, new List<referral> ());
			listView.Adapter = listAdapter;
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			// The check runs on every resume, so signing in and coming back loads the list.
			if (!Vacancies.signedin)
			{
				showCustomDialog (Vacancies.nIRet == 1 ? "Mewngofnodwch i weld eich atgyfeiriadau" : "Please login to see your referrals");
				return;
			}

			// This call blocks until a reply arrives or 30 s pass.
			string strRet = Vacancies.GetWeb (Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=listreferrals&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId);
			if (string.IsNullOrEmpty (strRet))
			{
				showCustomDialog ("There has been a problem. No connection?");
				return;
			}
			referralresult res = null;
			// JSON that cannot be read is treated like no result.
			try {
				res = JsonConvert.DeserializeObject<referralresult> (strRet);
			} catch (Exception) {
			}
			if (res == null || res.errorCode != 0)
			{
				showCustomDialog (res == null || string.IsNullOrEmpty (res.errorMessage) ? "There has been a problem." : res.errorMessage);
				return;
			}
			List<referral> items = res.data ?? new List<referral> ();
			// The list is sorted in place by date, newest first.
			items.Sort (delegate (referral x, referral y) { return y.Date.CompareTo (x.Date); });
			listAdapter.items = items;
			listAdapter.NotifyDataSetChanged ();

			empty.Text = Vacancies.nIRet == 1 ? "Nid ydych wedi cyfeirio neb eto." : "You have not referred anyone yet.";
			// The empty note shows only when there are no referrals.
			empty.Visibility = items.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
		}
	}

	public class ReferralListAdapter : BaseAdapter
	{
		private Activity context;
		public List<referral> items;

		public ReferralListAdapter (Activity context, List<referral> it) : base ()
		{
			this.context = context;
			items = it;
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem (int position)
		{
			return position;
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			referral r = items [position];

			LinearLayout view = new LinearLayout (context);
			view.Orientation = Orientation.Vertical;
			view.SetPadding (10, 5, 5, 5);
			if (Vacancies.bTableViews)
				view.SetBackgroundColor (position % 2 == 0 ? Vacancies.WindowColorA : Vacancies.WindowColor);

			TextView name = new TextView (context);
			name.Text = r.Name;
			name.SetTypeface (null, TypefaceStyle.Bold);
			name.SetTextSize (ComplexUnitType.Dip, 18);
			name.SetTextColor (Vacancies.TextColor);
			view.AddView (name);

			TextView email = new TextView (context);
			email.Text = r.Email;
			email.SetTextColor (Vacancies.TextColor);
			view.AddView (email);

			string strWhat;
			// Any type other than refer or RegVac is shown as a colleague.
			if (r.Type == "refer")
				strWhat = "For: " + r.Title + " (" + r.Ref + ")";
			else if (r.Type == "RegVac")
				strWhat = "Vacancy: " + r.Title;
			else
				strWhat = "Colleague" + (string.IsNullOrEmpty (r.Title) ? "" : ": " + r.Title);
			TextView what = new TextView (context);
			what.Text = strWhat + " - " + r.Date.ToShortDateString () + (string.IsNullOrEmpty (r.Status) ? "" : " - " + r.Status);
			what.SetTypeface (null, TypefaceStyle.Italic);
			what.SetTextColor (Vacancies.HeadlineColor);
			view.AddView (what);

			return view;
		}
	}
}

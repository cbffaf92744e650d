/*
 * Shows one opportunity as a horizontal row with a next button, a caption and a delete button. The
 * constructor builds the caption from the opportunity's SubJect and Location. The next button and
 * the text both store the Oppts in Vacancies.opp and open OppCalendar. The delete button asks for
 * confirmation, calls the bookings delete page on a pool thread and, on a non-empty reply, removes
 * the row from its Section and reloads the list. GetView rebuilds every child view on each call.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.IO;
using belreria;
using Org.Json;

namespace MonoDroid.Dialog
{
	public class OpportunityElement : Element
	{
        public Action delete;
        int ID;
        string strStore;
        datamap.Oppts op;
       
        private TextView _textView;
        private ImageButton _imageView;
        private ImageButton _imageView2;
        public EventHandler act;
        private EventHandler act2;
        private EventHandler act3;
        private DialogActivity who;

        public OpportunityElement(datamap.Oppts kl, DialogActivity pwho): base("")
        {
            who = pwho;
            // SubJect must contain "<br/>" and, before it, at least one '*'; otherwise Substring
            // or arr[1] throws. Example: SubJect "Shop*Role<br/>x" and Location "1 High St\rTown"
            // give si "Shop*Role", strStore "Shop" and Caption "Shop\r\nRole\r\nTown".
            string si = kl.SubJect.Substring(0,kl.SubJect.IndexOf("<br/>"));
            // Carriage returns are turned into commas so the last comma- or line-separated part of
            // the location ends up at the end of sd.
            string[] sd = kl.Location.Replace("\r",",").Split(',');
            string[] arr = si.Split('*');
            strStore = arr[1];
            Caption = si.Replace("*", "\r\n") + "\r\n" + sd[sd.Length - 1].Trim();
            op = kl;
            ID = kl.ID;
            act3 = (sender, args) =>
            {
                // The Intent carries no extras; OppCalendar is reached with the opportunity stored
                // only in the static Vacancies.opp.
                Vacancies.opp = op;
                Intent intent = new Intent(this.GetContext(), typeof(OppCalendar));
                this.GetContext().StartActivity(intent);
            };
            act = (sender, args) =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(who);
                builder.SetTitle("Delete Opportunity");
                builder.SetMessage("Do you want to delete?");

                builder.SetPositiveButton("Ok", (a, b) =>
                {
                    System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                    {
                        // This runs on a pool thread. A null or empty result leaves the row in
                        // place and skips the reload.
                        string strR = Vacancies.GetWeb(Vacancies.strBookings + "delete.aspx?GUID=" + Vacancies.strGUID + "&ID=" + ID.ToString());
                        if (!String.IsNullOrEmpty(strR))
                        {
                            who.RunOnUiThread(() =>
                            {
                                // Parent and the list are touched only inside RunOnUiThread,
                                // because Android views belong to the UI thread.
                                Section s = Parent as Section;
                                if (s != null)
                                {
                                    s.Remove(this);
                                }
                                who.ReloadData();
                            });
                        }
                    });

                });

                builder.SetNegativeButton("Cancel", (a, b) =>
                {

                });
                builder.Show();

            };
        }

        public override View GetView(Context context, View convertView, ViewGroup parent)
        {
            RelativeLayout rowView = convertView as RelativeLayout;
            // Old children are cleared and new views are made on every call, so handlers are
            // attached only to fresh views and never pile up.
            if (rowView != null)
            {
                rowView.RemoveAllViews();
            }
            else
            {
                rowView = new RelativeLayout(context);
            }
            bool bFresh = true;
            if (true)
            {
                _imageView = new ImageButton(context);
                _textView = new TextView(context);
                _imageView2 = new ImageButton(context);

                _imageView.Click += act3;
                _imageView2.Click += act;
                _textView.Click += act3;

                _imageView.SetBackgroundResource(Resource.Drawable.next);
                _imageView2.SetBackgroundResource(Resource.Drawable.delete3);

                _textView.Text = Caption;
                _textView.SetTextSize(ComplexUnitType.Dip, 18);
                _textView.SetTextColor(Android.Graphics.Color.Black);
                _textView.SetTypeface(null, TypefaceStyle.Italic);
                // Creating a LinearLayout.LayoutParams instance
                if (bFresh)
                {
                    LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(
             LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

                    // dpToPx converts density-independent units to pixels, so the margins and the
                    // 275-unit text width scale with screen density.
                    layoutParams.LeftMargin = belreria.helper.dpToPx(5);
                    layoutParams.Gravity = GravityFlags.CenterVertical;
                    _imageView.LayoutParameters = layoutParams;
                    layoutParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

                    layoutParams.LeftMargin = belreria.helper.dpToPx(10);
                    layoutParams.Gravity = GravityFlags.CenterVertical;
                    layoutParams.Width = belreria.helper.dpToPx(275);
                    _textView.LayoutParameters = layoutParams;
                    layoutParams = new LinearLayout.LayoutParams(
              LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

                    layoutParams.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
                    _imageView2.LayoutParameters = layoutParams;
                    LinearLayout ll = new LinearLayout(context);
                    ll.Orientation = Orientation.Horizontal;
                    ll.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

                    ll.AddView(_imageView);
                    ll.AddView(_textView);
                    ll.AddView(_imageView2);
                    // The three views sit in a horizontal LinearLayout because their
                    // LinearLayout.LayoutParams margins and gravity only take effect inside a
                    // LinearLayout.
                    rowView.AddView(ll, 0);
                }
            }
            return rowView;
        }

        
    }
}

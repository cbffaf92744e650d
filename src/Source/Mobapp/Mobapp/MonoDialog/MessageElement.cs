/*
 * Renders one message title in a list and drives the reply and delete dialogs for it. The
 * constructor builds three closures over the message ID and the owning DialogActivity. act fires
 * when the row's text is clicked and offers Reply or Delete, but only for top-level messages.
 * Reply collects text in an EditText and passes it to the activity's SendAndReport. Delete calls
 * the web API and, on a non-empty answer, removes this message and the reply rows right after it
 * from the parent Section, then reloads the list. bReply marks a reply row, which is drawn in
 * italics and ignores clicks.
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
	public class MessageElement : Element
	{
        int ID;
        public bool bReply;
        TextView _textView;
        DialogActivity who;
        Action Reply;
        Action Delete;
        public EventHandler act;
        /// <summary>
        /// Shows strMessage in a dialog whose only button, Yes, just dismisses it.
        /// </summary>
        private void showCustomDialog(string strMessage)
        {
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(who);

                builder.SetMessage(strMessage);
                 builder.SetPositiveButton (Resource.String.Yes, (a, b) =>
                    {
                    });
                builder.Show();
        }
          string strTitle = "";
        /// <summary>
        /// pReply defaults to false, so an element is a top-level message unless the caller says
        /// otherwise.
        /// </summary>
        public MessageElement(string str,int pID,DialogActivity pwho,bool pReply=false):base("")
        {
            ID = pID;
            bReply = pReply;
            strTitle = str;
            who = pwho;
            Delete = () =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(who);
                builder.SetTitle("Delete Message");
                builder.SetMessage("Delete this message?");
                builder.SetPositiveButton("Delete", (a, b) =>
                 {

                     // This runs inside the dialog's click handler on the UI thread. A null or
                     // empty reply from the server counts as failure and leaves the list
                     // unchanged.
                     string strRet1 = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=deletemessage&GUID=" + Vacancies.strGUID + "&ID=" + ID.ToString());
                     if (!String.IsNullOrEmpty(strRet1))
                     {


                         Section s = Parent as Section;
                         if (s != null)
                         {
                             // Replies sit directly after their parent message. The forward scan
                             // stops at the first non-reply, so afterwards i is one past the last
                             // reply. Example: parent at 3, replies at 4 and 5, next top-level
                             // message at 6, so the loop ends at 6 and i becomes 5. Every element
                             // in the section is cast to MessageElement.
                             int n = s.Elements.IndexOf(this);
                             int i = n + 1;
                             while (i < s.Elements.Count)
                             {
                                 MessageElement m = (MessageElement)s.Elements[i];
                                 if (!m.bReply)
                                 {
                                     break;
                                 }
                                 i++;
                             }
                             i = i - 1;
                             // Replies are removed from the back (5, then 4), so the earlier
                             // indexes stay valid. With no replies, i equals n and only the parent
                             // itself is removed.
                             while (n != i)
                             {
                                 s.Remove(s.Elements[i]);
                                 i = i - 1;
                             }
                             s.Remove(this);
                         }
                         who.ReloadData();
                     }
                 });
                builder.SetNegativeButton("Cancel", (a, b) =>
                 {

                 });
                builder.Show();

            };

            Reply = () =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(who);
                builder.SetTitle("Message Reply");


                builder.SetMessage("Please type your reply below.");

                // Set up the input
                EditText input = new EditText(who);



                builder.SetView(input);

                builder.SetPositiveButton("Reply", (a, b) =>
                {
                    string strMessage = input.Text;
                    ((MessageActivity)who).SendAndReport(pID.ToString() + "<br/>" + strTitle, strMessage);
                });
                builder.SetNegativeButton("Cancel", (a, b) =>
                {

                });
                

                builder.Show();

            };
            act = (a, b) =>
            {
                // Reply rows get no menu; only top-level messages can be answered or deleted.
                if (bReply)
                {
                    return;
                }
                AlertDialog.Builder builder = new AlertDialog.Builder(who);
                builder.SetTitle("Message");
                builder.SetMessage("What would you like to do.");
                builder.SetPositiveButton("Reply", (c, d) =>
                {
                    Reply.Invoke();
                });
                builder.SetNegativeButton("Delete", (c, d) =>
                    {
                        Delete.Invoke();
                        
                    });

                
                builder.Show();


            };
        }

        public override View GetView(Context context, View convertView, ViewGroup parent)
        {
            RelativeLayout rowView = convertView as RelativeLayout;

            if (rowView == null)
            {
                rowView = new RelativeLayout(context);
            }
            else
            {
                rowView.RemoveAllViews();
            }

            bool bFresh = true;
            if (true)
            {
                rowView = new RelativeLayout(context);
                _textView = new TextView(context);
                // Each call creates a new TextView, so act is attached exactly once to each view.
                _textView.Click += act;
                _textView.Text = strTitle;
                // Italic marks a reply and bold marks a top-level message.
                if (bReply)
                {
                    _textView.SetTypeface(null, TypefaceStyle.Italic);
                }
                else
                {
                    _textView.SetTypeface(null, TypefaceStyle.Bold);
                }
                _textView.SetTextSize(ComplexUnitType.Dip, 18);
               
                _textView.SetTextColor(Android.Graphics.Color.Black);
                if (bFresh)
                {
                    RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(
                RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);

                    // Defining left right and top bottom margins
                    layoutParams.SetMargins(10, 2, 5, 2);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                    rowView.AddView(_textView,layoutParams);
                  
                }
            }
            return rowView;
        }
    }
}

/*
 * Shows a list row that opens its URL in an in-app web view when clicked. HtmlElement keeps a
 * parsed Android URI. Each time GetView builds its row, it sets Click to start HtmlActivity with
 * the URL string and the caption as the "URL" and "Title" extras. HtmlActivity reads those same
 * two keys, uses the title for its window and loads the page in a WebView with JavaScript enabled.
 */
using System;

using Android.App;
using Android.Net;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Webkit;

using CheckBox = Android.Widget.CheckBox;
using Fragment = Android.Support.V4.App.Fragment;
using Android.Graphics.Drawables;

using Android.Graphics;

namespace MonoDroid.Dialog
{
    public class HtmlElement : StringElement
    {
        public HtmlElement(string caption, string url) : base(caption)
        {
            Url = Android.Net.Uri.Parse(url);
        }

        public HtmlElement(string caption, Android.Net.Uri uri) : base(caption)
        {
            Url = uri;
        }

        public Android.Net.Uri Url
        {
            get;
            set;
        }

        void OpenUrl(Context context)
        {
            Intent browserIntent = new Intent(context, typeof(HtmlActivity));
            browserIntent.PutExtra("URL", Url.ToString());
            browserIntent.PutExtra("Title", Caption);
            // NewTask is required because the context passed into GetView need not be an Activity,
            // and Android only starts an activity from a non-Activity context with this flag.
            browserIntent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(browserIntent);
        }

        public override View GetView(Context context, View convertView, ViewGroup parent)
        {
            View rowView = base.GetView(context, convertView, parent);
            // Click is assigned here, not in the constructor, because the handler needs the
            // Context that only GetView receives; each call replaces the previous handler.
            Click = () =>
            {

                OpenUrl(context);
            };

            return rowView;
        }

    }

    [Activity]
    public class HtmlActivity : Activity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            var intent = Intent;
            String url = intent.GetStringExtra("URL");
            Title = intent.GetStringExtra("Title");
            var webview = new WebView(this);
            webview.Settings.JavaScriptEnabled = true;
            SetContentView(webview);
            webview.LoadUrl(url);
      }
    }
}

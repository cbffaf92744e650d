/*
 * Builds a news row as a vertical stack: a bold title, an italic date, then a transparent WebView
 * that renders Html, but only when Html is non-empty. Taps on the row, on the title, or on any
 * link inside the WebView all run the same Click action.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using belreria;

namespace MonoDroid.Dialog
{
	// a story in the news feed (NewsViews): its title, its date and its picture (or body) as html; a tap opens it
	public class NewsElement : Element
	{
		public int StoryID;
		public string Date;
		public string Html;

		TextView _titleView;
		TextView _dateView;
		WebView _webView;

		public NewsElement(string title, string date, string html, int storyId, Action act) : base(title)
		{
			Date = date;
			Html = html;
			StoryID = storyId;
			Click = act;
		}

		/// <summary>
		/// Turns any link tap inside the story's html into the row's action: it stops the load and
		/// returns true, so the WebView never navigates away.
		/// </summary>
		class TapClient : WebViewClient
		{
			public Action act;
			public override bool ShouldOverrideUrlLoading(WebView view, string url)
			{
				view.StopLoading();
				if (act != null)
					act.Invoke();
				return true;
			}
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			LinearLayout rowView = new LinearLayout(context);
			rowView.Orientation = Orientation.Vertical;

			_titleView = new TextView(context);
			_titleView.Text = Caption;
			_titleView.SetTypeface(null, TypefaceStyle.Bold);
			_titleView.SetTextSize(ComplexUnitType.Dip, 18);
			_titleView.SetTextColor(Vacancies.TextColor);
			_titleView.Click += (a, b) => { if (Click != null) Click.Invoke(); };

			_dateView = new TextView(context);
			_dateView.Text = Date;
			_dateView.SetTypeface(null, TypefaceStyle.Italic);
			_dateView.SetTextSize(ComplexUnitType.Dip, 14);
			_dateView.SetTextColor(Vacancies.HeadlineColor);

			// One LayoutParams object is shared by every child, so all of them get the same full
			// width and margins.
			LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(
				LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
			layoutParams.SetMargins(10, 2, 5, 2);
			rowView.AddView(_titleView, layoutParams);
			rowView.AddView(_dateView, layoutParams);

			if (!string.IsNullOrEmpty(Html))
			{
				_webView = new WebView(context);
				// Click is copied into the client at this point, so a Click assigned after GetView
				// won't reach WebView taps until the row is rebuilt.
				_webView.SetWebViewClient(new TapClient() { act = Click });
				_webView.SetBackgroundColor(Color.Transparent);
				// With the assets folder as the base, relative paths in the html, such as image
				// sources, resolve to files in the app's assets.
				_webView.LoadDataWithBaseURL("file:///android_asset", Html, "text/html", "utf-8", "");
				rowView.AddView(_webView, layoutParams);
			}
			rowView.Click += (a, b) => { if (Click != null) Click.Invoke(); };
			return rowView;
		}
	}
}

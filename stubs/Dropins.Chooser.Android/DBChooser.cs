// Stands in for the Dropbox Chooser for Xamarin.Android (Dropins.Chooser.Android.DBChooser; the Java
// library's package com.dropbox.chooser.android). There is no Dropbox here: Launch asks the phone for
// a file (a GET_CONTENT intent, answered by the phone's `pick PATH`), and the result's Link is the
// file's URI (file://...), its Name the file's name.
using System;
using Android.App;
using Android.Content;

namespace Dropins.Chooser.Android
{
	public class DBChooser
	{
		public enum ResultType
		{
			PreviewLink,
			DirectLink,
			FileContent
		}

		readonly string appKey;
		ResultType resultType = ResultType.PreviewLink;

		public DBChooser(string appKey)
		{
			this.appKey = appKey;
		}

		public DBChooser ForResultType(ResultType type)
		{
			resultType = type;
			return this;
		}

		public void Launch(Activity activity, int requestCode)
		{
			Intent intent = new Intent(Intent.ActionGetContent);
			intent.SetType("*/*");
			intent.PutExtra(Com.Dropbox.Chooser.Android.Extras.AppKey, appKey);
			intent.PutExtra(Com.Dropbox.Chooser.Android.Extras.Action, resultType == ResultType.PreviewLink ? Com.Dropbox.Chooser.Android.Extras.Preview : Com.Dropbox.Chooser.Android.Extras.Direct);
			activity.StartActivityForResult(intent, requestCode);
		}

		public class Result
		{
			public Result(Intent data)
			{
				Link = data == null ? null : data.Data;
				Name = Link == null ? null : Link.LastPathSegment;
			}

			public global::Android.Net.Uri Link { get; private set; }
			public string Name { get; private set; }
		}
	}
}

namespace Com.Dropbox.Chooser.Android
{
	// the extras the chooser's intent carries (the real ones ask the Dropbox app)
	public static class Extras
	{
		public const string AppKey = "EXTRA_APP_KEY";
		public const string Action = "EXTRA_ACTION";
		public const string Preview = "com.dropbox.android.intent.action.GET_PREVIEW";
		public const string Direct = "com.dropbox.android.intent.action.GET_DIRECT";
	}
}

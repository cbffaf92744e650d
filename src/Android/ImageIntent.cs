/*
 * Two small viewer activities that show the media at the URI they are started with. VideoImage
 * plays it in a VideoView as soon as the activity is created, and ImageIntent displays it in an
 * ImageView.
 */
using System;
using Android.App;
using Android.OS;
using Android.Net;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Provider;

namespace belreria
{
	[Activity (Label = "")]			
	public class VideoImage : ActivityA
	{
		protected override void OnCreate (Bundle bundle)
		{
			// On API levels below 11 the title bar is removed. This has to happen before
			// SetContentView, because Android does not accept window features once content is set.
			if ((int)Android.OS.Build.VERSION.SdkInt < 11)
				this.RequestWindowFeature(WindowFeatures.NoTitle);

			SetContentView (Resource.Layout.VideoImage);
			base.OnCreate (bundle);

			Android.Net.Uri intentUri = Intent.Data;

			VideoView videoView = FindViewById<VideoView>(Resource.Id.videoView1);

			videoView.SetVideoURI(intentUri);
			videoView.Start();
		}
	}

	[Activity (Label = "")]			
	public class ImageIntent : ActivityA
	{
		protected override void OnCreate (Bundle bundle)
		{
			if ((int)Android.OS.Build.VERSION.SdkInt < 11)
				this.RequestWindowFeature(WindowFeatures.NoTitle);

			SetContentView (Resource.Layout.ImageIntent);
			base.OnCreate (bundle);

			Android.Net.Uri intentUri = Intent.Data;

			ImageView imageView = FindViewById<ImageView>(Resource.Id.imageView1);
			imageView.SetImageURI(intentUri);

		}
	}
}

/*
 * Shows a bitmap produced by helper.GetBar in an image view tinted with TintColor. Any menu choice
 * goes to Vacancies.DoMenu and then closes the screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace belreria
{
	[Activity (Label = "QRCODE")]			
	public class qrcode : ActivityA 
	{
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			int item_id = item.ItemId;
			Vacancies.DoMenu (this, item_id, -1);
			Finish ();
			return true;
		}
		protected override void OnCreate (Bundle bundle)
		{
			// Below API level 11 the title bar is dropped; this must happen before SetContentView.
			if (((int)Android.OS.Build.VERSION.SdkInt) < 11)
				this.RequestWindowFeature (WindowFeatures.NoTitle);

			Caption = "QRCODE";

			SetContentView (Resource.Layout.qrcodes);
			base.OnCreate (bundle);
			var image = FindViewById<ImageView> (Resource.Id.image);
			image.SetImageBitmap (helper.GetBar ());
			image.SetBackgroundColor (Vacancies.TintColor);
		}
	}
}

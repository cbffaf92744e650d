/*
 * Adds nothing to its base activity's creation and sets no layout of its own.
 */
using Android.App;
using Android.OS;

namespace belreria
{
	[Activity (Label = "DefaultActivity")]
	public class DefaultActivity :  ActivityA
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
		}
	}
}

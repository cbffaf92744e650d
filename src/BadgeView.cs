/*
 * Shows a badge as a TextView with white text on the given colour. It starts gone, and when the
 * target has a ViewGroup parent it is inserted straight after the target in that parent.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace belreria
{
	// a count shown beside a home-screen tile, hidden until show()
	public class BadgeView : TextView
	{
		public static Color DEFAULT_BADGE_COLOR = Color.Red;

		public BadgeView(Context context, View target, Color badgeColor) : base(context)
		{
			SetBackgroundColor(badgeColor);
			SetTextColor(Color.White);
			Visibility = ViewStates.Gone;
			// A null target, or one without a ViewGroup parent, leaves the badge unattached.
			ViewGroup parent = target == null ? null : target.Parent as ViewGroup;
			if (parent != null)
				parent.AddView(this, parent.IndexOfChild(target) + 1);
		}

		public void show()
		{
			Visibility = ViewStates.Visible;
		}

		public void hide()
		{
			Visibility = ViewStates.Gone;
		}
	}
}

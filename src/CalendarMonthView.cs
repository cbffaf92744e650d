/*
 * Lists one month in a GridView whose adapter reads the view's month field directly, so changing
 * month and calling Redraw rebuilds every cell. Tapping an end cell moves month by one and reports
 * it through OnMonthChanged. Tapping a day passes it to OnDateSelect unless IsDateAvailable
 * rejects it. A null predicate callback adds nothing to a day's text.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace belreria
{
	// a month of days to tap: row 0 goes to the month before, rows 1..n are the days, the last row goes to the month after
	public class CalendarMonthView : GridView
	{
		public Action<DateTime> OnDateSelect;
		public Action<DateTime> OnMonthChanged;
		public Func<DateTime, bool> IsDateAvailable;
		public Func<DateTime, bool> IsDateMarked;
		public Func<DateTime, bool> IsDateExpense;
		DateTime month = DateTime.Today;
		DaysAdapter days;

		public CalendarMonthView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			days = new DaysAdapter(this);
			Adapter = days;
			ItemClick += (sender, e) =>
			{
				int nDays = DateTime.DaysInMonth(month.Year, month.Month);
				// Past the last day there is only the final row, since Count is the number of days
				// plus two; a 30-day month gives positions 0 to 31, and 31 means the month after.
				if (e.Position == 0 || e.Position > nDays)
				{
					month = month.AddMonths(e.Position == 0 ? -1 : 1);
					if (OnMonthChanged != null)
						OnMonthChanged(month);
					Redraw();
					return;
				}
				DateTime date = new DateTime(month.Year, month.Month, e.Position);
				if (IsDateAvailable != null && !IsDateAvailable(date))
					return;
				if (OnDateSelect != null)
					OnDateSelect(date);
				Redraw();
			};
		}

		public void SetDate(DateTime date, bool bAnimate)
		{
			// Snaps to the first of the month, so later AddMonths steps keep day 1.
			month = new DateTime(date.Year, date.Month, 1);
			Redraw();
		}

		public void Redraw()
		{
			days.NotifyDataSetChanged();
		}

		class DaysAdapter : BaseAdapter
		{
			CalendarMonthView cal;
			public DaysAdapter(CalendarMonthView cal)
			{
				this.cal = cal;
			}

			public override int Count
			{
				get { return DateTime.DaysInMonth(cal.month.Year, cal.month.Month) + 2; }
			}

			public override Java.Lang.Object GetItem(int position)
			{
				return position;
			}

			public override long GetItemId(int position)
			{
				return position;
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				// Reuses a recycled TextView when one is offered; its text and colour are set
				// again below in every case.
				TextView tv = convertView as TextView ?? new TextView(parent.Context);
				if (position == 0)
					tv.Text = "< " + cal.month.AddMonths(-1).ToString("MMMM yyyy");
				else if (position == Count - 1)
					tv.Text = cal.month.AddMonths(1).ToString("MMMM yyyy") + " >";
				else
				{
					DateTime date = new DateTime(cal.month.Year, cal.month.Month, position);
					// Markers follow the date in this order: " -" for a day that can't be picked,
					// " *" for a marked day, " £" for an expense day.
					string s = date.ToString("ddd dd MMM yyyy");
					if (cal.IsDateAvailable != null && !cal.IsDateAvailable(date))
						s += " -";
					if (cal.IsDateMarked != null && cal.IsDateMarked(date))
						s += " *";
					if (cal.IsDateExpense != null && cal.IsDateExpense(date))
						s += " £";
					tv.Text = s;
				}
				tv.SetTextColor(Vacancies.TextColor);
				return tv;
			}
		}
	}
}

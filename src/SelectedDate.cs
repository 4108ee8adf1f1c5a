/*
 * Holds one process-wide selected date, starting at the current time, and raises DateChanged with
 * the new value on each change.
 */
using System;
using System.Windows.Forms;

namespace Calendar
{
	public class SelectedDate
	{
		private static DateTime selectedDate = DateTime.Now;

		// Declare the delegate.
		public delegate void DateChangedHandler(DateTime newDate);

		// Declare the event.
		public static event DateChangedHandler DateChanged;
		
		public SelectedDate()
		{
		}

		public static void setDate(DateTime newDate)
		{
			if(newDate >= DateTime.MinValue && newDate <= DateTime.MaxValue)
			{
				selectedDate = newDate;
				DateChanged(selectedDate);
			}
		}

		public static DateTime getDate()
		{
			return selectedDate;
		}

		public static void forceUpdate()
		{
			DateChanged(selectedDate);
		}

		public static void setToNow()
		{
			selectedDate = DateTime.Now;
			DateChanged(selectedDate);
		}

		public static void monthAdd()
		{
			try
			{
				// AddMonths clamps the day to the target month's length, so the 31st moves to the
				// 30th in a 30-day month. At the ends of the DateTime range it throws before
				// assigning, so the date stays and no event fires.
				selectedDate = selectedDate.AddMonths(1);
				DateChanged(selectedDate);
			}
			catch(Exception)
			{
			}
		}

		public static void monthSubtract()
		{
			try
			{
				selectedDate = selectedDate.AddMonths(-1);
				DateChanged(selectedDate);
			}
			catch(Exception)
			{
			}
		}
	}
}

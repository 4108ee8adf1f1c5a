/*
 * Lays out a month as a fixed grid of 42 day boxes, six rows of seven, under a row of weekday
 * labels. The constructor builds the labels and boxes once. sizeToFit positions them from the
 * current size, and loadDaysOfMonth fills the boxes for a month, blanks the rest and records where
 * the first and last days fall. Those indexes drive Tab and Shift+Tab, which move the selection
 * between non-blank boxes. Notes are read from and written to the shared SavedDates.dates table,
 * keyed by the day as yyyy-MM-dd.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

namespace Calendar
{
	public partial class MonthView : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// All 42 boxes in row-major order, so index = row * 7 + column.
		/// </summary>
		private ArrayList days;
		private Label[] dayNameLabels;
		private Size dayBoxSize;

		/// <summary>
		/// Grid indexes of the month's first and last days, set by loadDaysOfMonth; both stay 0
		/// until it runs.
		/// </summary>
		private int firstDayIndex;
		private int lastDayIndex;
		private MonthDayEntry selectedDayBox;
		private int cellGap = 1;
		/// <summary>
		/// Height in pixels of the weekday label row; the grid starts below it.
		/// </summary>
		private int topOffset = 20;

		private String[] dayNames = { "Sunday",    "Monday",    "Tuesday",   "Wednesday", 
										"Thursday",  "Friday",    "Saturday" };
		private String[] dayNamesAbbr = { "Sun", "Mon", "Tue", "Wed", 
											   "Thu", "Fri", "Sat"};
		private String[] dayNamesLetter = { "S", "M", "T", "W", "T", "F", "S" };

		/// <summary>
		/// The same names starting on Monday, used when settings.mondayFirst is set.
		/// </summary>
		private String[] dayNamesMon = { "Monday",    "Tuesday",  "Wednesday", 
										"Thursday",   "Friday",   "Saturday", "Sunday" };
		private String[] dayNamesAbbrMon = { "Mon", "Tue", "Wed", 
											   "Thu", "Fri", "Sat", "Sun"};
		private String[] dayNamesLetterMon = { "M", "T", "W", "T", "F", "S", "S" };

		public MonthView()
		{
			InitializeComponent();
			this.init();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			// 
			// MonthView
			// 
			this.Name = "MonthView";
			this.Size = new System.Drawing.Size(200, 200);

		}
		#endregion

		private void init()
		{
			loadCalendarControls();
		}

		public void tabPressed()
		{
			// If nothing is selected yet, IndexOf gives -1, so the first step lands on index 0.
			// Stepping past the last box wraps to 0, and landing on a blank box jumps to the first
			// day, so trailing blanks after the last day send the selection back to firstDayIndex.
			int index = days.IndexOf(selectedDayBox);
			index++;
			if(index > days.Count - 1)
			{
				index = 0;
			}
			selectedDayBox = (MonthDayEntry)days[index];
			if(selectedDayBox.isBlank)
				selectedDayBox = (MonthDayEntry)days[firstDayIndex];
			this.showEntryForm(selectedDayBox, true);
		}

		public void shiftTabPressed()
		{
			// Stepping back before index 0 goes to lastDayIndex, and landing on a leading blank
			// before the month's first day also goes to lastDayIndex, so the selection cycles
			// within the month.
			int index = days.IndexOf(selectedDayBox);
			index--;
			if(index < 0)
			{
				index = lastDayIndex;
			}
			selectedDayBox = (MonthDayEntry)days[index];
			if(selectedDayBox.isBlank)
				selectedDayBox = (MonthDayEntry)days[lastDayIndex];
			this.showEntryForm(selectedDayBox, true);
		}

		private void loadCalendarControls()
		{
			// Clearing first lets this run again without duplicating controls; the new labels and
			// boxes have no position until sizeToFit runs.
			this.Controls.Clear();
			this.loadDayNameLabels();
			this.loadDayEntryBoxes();
		}

		private void loadDayNameLabels()
		{
			dayNameLabels = new Label[7];
			for(int i=0; i<7; i++)
			{
				Label l = new Label();
				l.TextAlign = ContentAlignment.TopCenter;
				l.Font = new Font(FontFamily.GenericSansSerif, 12, GraphicsUnit.Pixel);
				dayNameLabels[i] = l;
			}
			this.Controls.AddRange(dayNameLabels);
		}

		private void loadDayEntryBoxes()
		{
			days = new ArrayList();
			for(int i=0; i<6; i++)
			{
				for(int j=0; j<7; j++)
				{
					MonthDayEntry e = new MonthDayEntry();
					e.MouseDown += new MouseEventHandler(this.day_MouseDown);
					e.TabStop = false;
					days.Add(e);
				}
			}
			this.Controls.AddRange((MonthDayEntry[])days.ToArray(typeof(MonthDayEntry)));
		}

		public void sizeToFit()
		{
			// The cells share the width, and the height below the label row, equally, rounded
			// down. For example, 700 by 440 gives 100 by 70 cells, and box 8 (row 1, column 1)
			// goes to x = 101, y = 20 + 71 = 91 with the 1-pixel gap.
			double wdb = this.Width/7.0;
			double hdb = (this.Height-topOffset)/6.0;
			dayBoxSize.Width = (int)Math.Floor(wdb);
			dayBoxSize.Height = (int)Math.Floor(hdb);

			this.sizeToFitDayNameLabels();
			int i=0;
			for(int ycell=0; ycell<6; ycell++)
			{
				for(int xcell=0; xcell<7; xcell++)
				{
					MonthDayEntry entry = (MonthDayEntry)days[i];
					entry.SetBounds(xcell * (dayBoxSize.Width+cellGap), 
						(topOffset) + (ycell * (dayBoxSize.Height+cellGap)), 
						dayBoxSize.Width, dayBoxSize.Height);
					i++;
				}
			}
		}

		public void sizeToFitDayNameLabels()
		{
			for(int i=0; i<7; i++)
			{
				Label l = dayNameLabels[i];
				l.SetBounds(i * (dayBoxSize.Width+cellGap), 0, dayBoxSize.Width, topOffset);
				l.ForeColor = SettingsManager.settings.colorTextCalendar;
				// The label text shortens with the control width: single letters under 250 pixels,
				// three-letter names under 500, and full names otherwise.
				if(SettingsManager.settings.mondayFirst)
				{
					if(this.Width < 250)
					{
						l.Text = dayNamesLetterMon[i];
					}
					else if(this.Width < 500)
					{
						l.Text = dayNamesAbbrMon[i];
					}
					else
					{
						l.Text = dayNamesMon[i];
					}
				}
				else
				{
					if(this.Width < 250)
					{
						l.Text = dayNamesLetter[i];
					}
					else if(this.Width < 500)
					{
						l.Text = dayNamesAbbr[i];
					}
					else
					{
						l.Text = dayNames[i];
					}
				}
			}
		}

		public void loadDaysOfMonth(DateTime month)
		{
			DateTime date = new DateTime(month.Year, month.Month, 1);
			// DayOfWeek counts Sunday as 0. With Monday first it is shifted so that Monday is 0: a
			// month starting on Wednesday (3) starts at box 2, and one starting on Sunday starts
			// at box 6.
			int dayOfWeek = (int)date.DayOfWeek;
			if(SettingsManager.settings.mondayFirst)
			{
				if(dayOfWeek == 0) // sunday is 0
				{
					dayOfWeek = 6; // convert to mon = 0
				}
				else
				{
					dayOfWeek--; // subtract 1 for rest
				}
			}
			
			int daysInMonth = DateTime.DaysInMonth(date.Year, date.Month);

			// gate opens at the box of the 1st and closes once the date rolls into the next month;
			// boxes outside it are blanked. Fonts are applied to each of the 42 boxes on every
			// call.
			bool gate = false;
			for(int i=0; i<days.Count; i++)
			{
				MonthDayEntry entry = (MonthDayEntry)days[i];
				if(i == dayOfWeek)
				{
					gate = true;
				}

				entry.setTextFont(SettingsManager.settings.fontText, SettingsManager.settings.colorTextNote);
				entry.setDateFont(SettingsManager.settings.fontCalendar, SettingsManager.settings.colorTextCalendar);

				if(gate)
				{
					if(date.Day == 1)
					{
						this.firstDayIndex = i;
					}
					if(date.Day == daysInMonth)
					{
						this.lastDayIndex = i;
					}
					entry.setDay(date);

					String dateKey = date.ToString("yyyy-MM-dd");
					// Hashtable indexing returns null for a day without a note, so setText gets
					// null there. This relies on SavedDates.openFile having set the table.
					String text = (String)SavedDates.dates[dateKey];
					entry.setText(text);

					date = date.AddDays(1.0);
					if(date.Month != month.Month)
					{
						gate = false;
					}
				}
				else
				{
					entry.makeBlank();
				}
			}
		}

		/// <summary>
		/// A non-empty note is stored and the file saved. An empty note removes the entry, and the
		/// file is written only if there was an entry to remove.
		/// </summary>
		private void dayEntryUpdated(String data, String dateString)
		{
			if(data.Length > 0)
			{
				SavedDates.dates[dateString] = data;
				SavedDates.saveFile();
			}
			else
			{
				if(SavedDates.dates.ContainsKey(dateString))
				{
					SavedDates.dates.Remove(dateString);
					SavedDates.saveFile();
				}
			}
		}

		private void day_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MonthDayEntry d = (MonthDayEntry)sender;
			// Blank boxes ignore clicks. Otherwise the box becomes the selection, and
			// showEntryForm is called with false for the right button and true for any other.
			if(!d.isBlank)
			{
				this.selectedDayBox = d;
				if(e.Button == MouseButtons.Right)
				{
					showEntryForm(d, false);
				}
				else
				{
					this.showEntryForm(d, true);
				}
			}
		}
	}
}

/*
 * Runs the whole application through App, one test per user task. Each test starts the main window
 * in a fresh settings folder and acts through menu clicks, reflection-raised mouse and key events,
 * or SelectedDate directly. It then checks the grid, the navigator label, the saved notes and the
 * settings. A restart closes the window, which saves, and makes a new one in the same folder.
 * SettingsManager and SelectedDate are shared statics, so the tests run one at a time.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calendar;
using Xunit;

namespace Calendar.Tests
{
	/// <summary>One test a job, through the main window as Main makes it.</summary>
	public class JobTests
	{
		[Fact]
		public void Start_opens_on_the_saved_date_with_the_saved_bounds()
		{
			using(App app = new App())
			{
				app.start();
				Assert.Equal(DateTime.Now.ToString("MMMM yyyy"), app.monthLabel);
				// The grid holds six weeks of seven cells, blank ones included, under seven
				// weekday headers.
				Assert.Equal(42, app.cells.Length);
				Assert.Equal(7, app.headers.Length);
				app.close();

				// These settings are saved after close has written its own, so the second start
				// reads them: March 2025, with the 15th highlighted and the 16th not.
				SettingsManager.settings.selectedDate = new DateTime(2025, 3, 15);
				SettingsManager.settings.bounds = new Rectangle(40, 50, 600, 400);
				SettingsManager.save();
				app.start();
				Assert.Equal("March 2025", app.monthLabel);
				Assert.Equal(new Rectangle(40, 50, 600, 400), app.form.Bounds);
				Assert.Equal(SettingsManager.settings.colorDayHighlightBox.ToArgb(), app.cell(15).BackColor.ToArgb());
				Assert.Equal(SettingsManager.settings.colorDayBox.ToArgb(), app.cell(16).BackColor.ToArgb());
			}
		}

		[Fact]
		public void Navigator_moves_a_month_and_its_label_jumps_to_today()
		{
			using(App app = new App())
			{
				app.start();
				// Starting from January 31, 2027, Next twice and then Prev ends on February 28,
				// the last day of February. February 1 is a Monday, so the Sunday cell before it
				// is blank.
				SelectedDate.setDate(new DateTime(2027, 1, 31));
				Button next = app.navigatorPart<Button>("buttonNext");
				next.PerformClick();
				next.PerformClick();
				app.navigatorPart<Button>("buttonPrev").PerformClick();
				Assert.Equal(new DateTime(2027, 2, 28), SelectedDate.getDate());
				Assert.Equal("February 2027", app.monthLabel);
				Assert.Equal(new DateTime(2027, 2, 1), app.cells[1].getDate());
				Assert.True(app.cells[0].isBlank);

				// A click on the month label goes back to today's month.
				App.raise(app.navigatorPart<Label>("labelDate"), "OnClick", EventArgs.Empty);
				Assert.Equal(DateTime.Now.ToString("MMMM yyyy"), app.monthLabel);
			}
		}

		[Fact]
		public void Notes_are_typed_into_days_moved_with_tab_and_kept_after_a_restart()
		{
			using(App app = new App())
			{
				app.start();
				SelectedDate.setDate(new DateTime(2026, 12, 14));
				// A left press selects the day and opens its editor. Pressing another day stores
				// the first note in its cell.
				app.clickDay(app.cell(3), MouseButtons.Left);
				app.editor.Text = "Dentist 9:00";
				app.clickDay(app.cell(10), MouseButtons.Left);
				Assert.Equal("Dentist 9:00", App.note(app.cell(3)));
				app.editor.Text = "Rent";
				// Tab stores "Rent" on the 10th and moves to the 11th. Shift+Tab stores "x" there
				// and reopens the 10th with "Rent". Clearing the 10th before close leaves only the
				// 3rd and the 11th in the notes file.
				App.raise(app.editor, "OnKeyDown", new KeyEventArgs(Keys.Tab));
				Assert.Equal(new DateTime(2026, 12, 11), SelectedDate.getDate());
				app.editor.Text = "x";
				App.raise(app.editor, "OnKeyDown", new KeyEventArgs(Keys.Tab | Keys.Shift));
				Assert.Equal("Rent", app.editor.Text);
				app.editor.Text = "";
				app.close();

				SavedDates.openFile();
				Assert.Equal(new string[] { "2026-12-03", "2026-12-11" }, SavedDates.dates.Keys.Cast<string>().OrderBy(k => k).ToArray());
				app.start();
				Assert.Equal("Dentist 9:00", App.note(app.cell(3)));
				// The selection saved on close was the 10th, where the last editor was open.
				Assert.Equal(new DateTime(2026, 12, 10), SelectedDate.getDate());

				// The right button edits without moving the selection; blank cells ignore clicks.
				app.clickDay(app.cell(20), MouseButtons.Right);
				app.editor.Text = "Party";
				app.view.closeEntryForm();
				// closeEntryForm writes the note under its yyyy-MM-dd key at once.
				Assert.Equal("Party", SavedDates.dates["2026-12-20"]);
				Assert.Equal(new DateTime(2026, 12, 10), SelectedDate.getDate());
				app.clickDay(app.cells[0], MouseButtons.Left);
				// The editor closed above stays closed, since a blank cell opens none.
				Assert.Null(app.editor);
			}
		}

		[Fact]
		public void Colors_window_applies_a_preset_at_once_and_only_hides_when_closed()
		{
			using(App app = new App())
			{
				app.start();
				app.form.Menu.MenuItems[0].PerformClick();
				ColorPickForm colors = Application.OpenForms.OfType<ColorPickForm>().Single(f => f.Visible);
				// One press on a preset applies it to the window and to the unselected day cells.
				// The selected day keeps the highlight color, so another day is checked.
				app.click(colors.preSetColorBox2, MouseButtons.Left);
				Assert.Equal(Color.FromArgb(166, 181, 196).ToArgb(), app.form.BackColor.ToArgb());
				MonthDayEntry other = app.cells.First(c => !c.isBlank && c.getDate().Date != SelectedDate.getDate().Date);
				Assert.Equal(Color.FromArgb(200, 221, 242).ToArgb(), other.BackColor.ToArgb());

				// Close only hides the color window, so the menu shows the same one again with the
				// preset's day color still in its box.
				colors.Close();
				Assert.False(colors.Visible);
				app.form.Menu.MenuItems[0].PerformClick();
				Assert.True(colors.Visible);
				Assert.Equal(Color.FromArgb(200, 221, 242).ToArgb(), colors.colorBoxDayBoxes.getColor().ToArgb());
			}
		}

		[Fact]
		public void Note_font_is_chosen_in_the_dialog_and_cancel_keeps_it()
		{
			using(App app = new App())
			{
				app.start();
				// Cancel leaves fontText null, and OK stores the dialog's font.
				app.menuModal(1, delegate(Form dialog) { dialog.CancelButton.PerformClick(); });
				Assert.Null(SettingsManager.settings.fontText);
				app.menuModal(1, delegate(Form dialog) { dialog.AcceptButton.PerformClick(); });
				Assert.NotNull(SettingsManager.settings.fontText);

				SettingsManager.settings.fontText = new Font(FontFamily.GenericSansSerif, 20);
				SettingsManager.settings.fontCalendar = new Font(FontFamily.GenericSansSerif, 18);
				// A forced update carries both fonts to the cells' note and date labels.
				SelectedDate.forceUpdate();
				Assert.Equal(20, app.cell(3).Controls["labelText"].Font.Size);
				Assert.Equal(18, app.cell(3).Controls["labelDate"].Font.Size);
			}
		}

		[Fact]
		public void Monday_first_shifts_headers_and_grid_together()
		{
			using(App app = new App())
			{
				app.start();
				SelectedDate.setDate(new DateTime(2026, 12, 14));
				// December 2026 starts on a Tuesday, so day 1 sits in the second cell with Monday
				// first and in the third with Sunday first.
				app.form.Menu.MenuItems[3].PerformClick();
				Assert.True(app.form.Menu.MenuItems[3].Checked);
				Assert.Equal("Monday", app.headers[0]);
				Assert.Equal(1, app.cells[1].getDate().Day);
				app.form.Menu.MenuItems[3].PerformClick();
				Assert.Equal("Sunday", app.headers[0]);
				Assert.Equal(1, app.cells[2].getDate().Day);
			}
		}

		[Fact]
		public void Settings_are_saved_on_close_and_come_back()
		{
			using(App app = new App())
			{
				app.start();
				SettingsManager.settings.mondayFirst = true;
				SettingsManager.settings.colorDayBox = Color.FromArgb(1, 2, 3);
				SettingsManager.settings.fontText = new Font(FontFamily.GenericSansSerif, 20);
				SelectedDate.setDate(new DateTime(2026, 5, 6));
				app.form.Bounds = new Rectangle(30, 40, 500, 400);
				app.close();

				// Closing saved what was set in memory, and load reads it back and reports
				// success. The window was in normal state, so maximized is false and the bounds
				// set above are kept.
				Assert.True(SettingsManager.load());
				Assert.True(SettingsManager.settings.mondayFirst);
				Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), SettingsManager.settings.colorDayBox.ToArgb());
				Assert.Equal(20, SettingsManager.settings.fontText.Size);
				Assert.Equal(new DateTime(2026, 5, 6), SettingsManager.settings.selectedDate);
				Assert.Equal(new Rectangle(30, 40, 500, 400), SettingsManager.settings.bounds);
				Assert.False(SettingsManager.settings.maximized);
			}
		}

		[Fact]
		public void About_box_opens_from_the_menu_with_its_labels_and_link()
		{
			using(App app = new App())
			{
				app.start();
				string[] texts = null;
				app.menuModal(4, delegate(Form dialog)
				{
					// The texts are read inside the callback, while the box is still open.
					texts = dialog.Controls.Cast<Control>().Select(c => c.Text).ToArray();
					Assert.Single(dialog.Controls.OfType<PictureBox>());
					dialog.Close();
				});
				Assert.Contains("Calendar", texts);
				Assert.Contains("www.vendor.example", texts);
			}
		}

		[Fact]
		public void Cells_and_weekday_labels_fit_the_window()
		{
			using(App app = new App())
			{
				app.start();
				// The weekday headers shorten with the width: 240 pixels give "S", 400 give "Sun"
				// and 700 give "Sunday". Cells take a seventh of the view's width and a sixth of
				// its height less 20 pixels, by integer division.
				app.form.ClientSize = new Size(240, 300);
				Application.DoEvents();
				Assert.Equal("S", app.headers[0]);
				Assert.Equal(app.view.Width / 7, app.cells[0].Width);
				app.form.ClientSize = new Size(400, 300);
				Application.DoEvents();
				Assert.Equal("Sun", app.headers[0]);
				app.form.ClientSize = new Size(700, 500);
				Application.DoEvents();
				Assert.Equal("Sunday", app.headers[0]);
				Assert.Equal((app.view.Height - 20) / 6, app.cells[41].Height);
			}
		}
	}
}

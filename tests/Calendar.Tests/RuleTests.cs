using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Calendar;
using Xunit;

namespace Calendar.Tests
{
	/// <summary>The rules that the jobs rest on: files, Tab wrapping, colours.</summary>
	public class RuleTests
	{
		/// <summary>
		/// Writes any object graph in the same binary format, to make files the program did not
		/// write.
		/// </summary>
		private static void write(string path, object graph)
		{
			using(Stream s = File.Create(path))
			{
				new BinaryFormatter().Serialize(s, graph);
			}
		}

		[Fact]
		public void Missing_damaged_or_foreign_files_leave_defaults_and_no_notes()
		{
			using(App app = new App())
			{
				SettingsManager.setupLocation();
				// Each case makes load return false: no file, bytes that are not a serialized
				// graph, and a graph of the wrong type. The defaults stay in place.
				Assert.False(SettingsManager.load());
				File.WriteAllText(Path.Combine(app.dir, "settings.bin"), "not settings");
				Assert.False(SettingsManager.load());
				write(Path.Combine(app.dir, "settings.bin"), new Hashtable());
				Assert.False(SettingsManager.load());
				Assert.Equal(new SettingsManager.Settings().colorDayBox, SettingsManager.settings.colorDayBox);

				Hashtable foreign = new Hashtable();
				// A table whose values are not strings is refused as a whole, so no notes are
				// loaded.
				foreign["2026-12-03"] = new ArrayList();
				write(Path.Combine(app.dir, "dates.bin"), foreign);
				// Kept to check that the refused file is moved aside unchanged.
				byte[] refused = File.ReadAllBytes(Path.Combine(app.dir, "dates.bin"));
				app.start();
				Assert.Empty(SavedDates.dates);
				Assert.Equal(DateTime.Now.ToString("MMMM yyyy"), app.monthLabel);
				// A note saved after the refusal leaves the refused file's notes aside.
				app.clickDay(app.cell(3), MouseButtons.Left);
				app.editor.Text = "new";
				app.view.closeEntryForm();
				Assert.Equal(refused, File.ReadAllBytes(Path.Combine(app.dir, "dates.bin.bad")));
			}
		}

		[Fact]
		public void Settings_are_not_saved_where_the_folder_cannot_be_made()
		{
			using(App app = new App())
			{
				string file = Path.Combine(app.home, "file");
				File.WriteAllText(file, "");
				// The config folder points at a plain file, so the settings folder cannot be made
				// and saving turns itself off.
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", file);
				app.start();
				Assert.True(SettingsManager.disabled);
				app.close();
				Assert.False(File.Exists(Path.Combine(Path.Combine(file, SettingsManager.appFolder), "settings.bin")));
			}
		}

		[Fact]
		public void Tab_wraps_within_the_month_from_the_main_window_and_the_editor()
		{
			using(App app = new App())
			{
				app.start();
				SelectedDate.setDate(new DateTime(2026, 12, 14));
				// ProcessDialogKey is protected, so it is called through reflection. It returns
				// true because Tab is handled.
				Assert.True((bool)typeof(Form).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app.form, new object[] { Keys.Tab }));
				Assert.Equal(new DateTime(2026, 12, 1), SelectedDate.getDate());
				// Shift+Tab on the 1st wraps to the 31st, and Tab on the 31st wraps back to the
				// 1st.
				App.raise(app.editor, "OnKeyDown", new KeyEventArgs(Keys.Tab | Keys.Shift));
				Assert.Equal(new DateTime(2026, 12, 31), SelectedDate.getDate());
				App.raise(app.editor, "OnKeyDown", new KeyEventArgs(Keys.Tab));
				Assert.Equal(new DateTime(2026, 12, 1), SelectedDate.getDate());
			}
		}

		[Fact]
		public void A_note_stays_with_its_day_when_the_month_moves_before_the_editor_closes()
		{
			using(App app = new App())
			{
				app.start();
				SelectedDate.setDate(new DateTime(2026, 12, 14));
				// The cell object is kept while the month moves under it, so it then shows another
				// date.
				MonthDayEntry cell = app.cell(16);
				app.clickDay(cell, MouseButtons.Left);
				app.editor.Text = "abc";
				app.navigatorPart<Button>("buttonNext").PerformClick();
				app.view.closeEntryForm();
				// The note is stored under the day it was typed for, not the cell's new date.
				Assert.Equal("abc", SavedDates.dates["2026-12-16"]);
				Assert.False(SavedDates.dates.ContainsKey(cell.getDate().ToString("yyyy-MM-dd")));
				Assert.Equal("", App.note(cell));
			}
		}

		[Fact]
		public void ColorUtil_converts_on_the_240_scale_and_clamps_brightness()
		{
			// Hue, saturation and brightness are on a 0–240 scale, so red has hue 0 and blue hue
			// 160.
			Assert.Equal(new int[] { 0, 240, 120 }, ColorUtil.RGBtoHSB(Color.FromArgb(255, 0, 0)));
			Assert.Equal(new int[] { 160, 240, 120 }, ColorUtil.RGBtoHSB(Color.FromArgb(0, 0, 255)));
			Assert.Equal(Color.FromArgb(127, 127, 127).ToArgb(), ColorUtil.HSBtoRGB(0, 0, 120).ToArgb());
			Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), ColorUtil.HSBtoRGB(160, 240, 120).ToArgb());
			Color light = ColorUtil.HSBtoRGB(0, 0, 200);
			// Brightness is clamped, so going past the ends gives pure white or pure black.
			Assert.Equal(Color.White.ToArgb(), ColorUtil.ChangeBrightness(light, 60).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), ColorUtil.ChangeBrightness(Color.FromArgb(60, 60, 60), -100).ToArgb());
		}
	}
}

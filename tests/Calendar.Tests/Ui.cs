using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calendar;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calendar.Tests
{
	/// <summary>
	/// A fresh application-data folder (Mono reads XDG_CONFIG_HOME) and the main window made in
	/// it, as Main makes it, with the parts that a user clicks on.
	/// </summary>
	public sealed class App : IDisposable
	{
		public readonly string home;
		public CalendarForm form;

		public App()
		{
			home = Path.Combine(Path.GetTempPath(), "calendar-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(home);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			SettingsManager.disabled = false;
		}

		public string dir { get { return Path.Combine(home, SettingsManager.appFolder); } }

		public CalendarForm start()
		{
			form = new CalendarForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		public void close()
		{
			form.Close();
			form.Dispose();
			form = null;
		}

		public MonthView view { get { return form.Controls.OfType<MonthView>().Single(); } }
		public MonthNavigatorControl navigator { get { return form.Controls.OfType<MonthNavigatorControl>().Single(); } }
		public MonthDayEntry[] cells { get { return view.Controls.OfType<MonthDayEntry>().ToArray(); } }
		public string[] headers { get { return view.Controls.OfType<Label>().Select(l => l.Text).ToArray(); } }
		public string monthLabel { get { return navigatorPart<Label>("labelDate").Text; } }

		public T navigatorPart<T>(string name) where T : Control
		{
			return (T)navigator.Controls[0].Controls[name];
		}

		public MonthDayEntry cell(int day)
		{
			return cells.First(c => !c.isBlank && c.getDate().Day == day);
		}

		public static string note(MonthDayEntry cell)
		{
			return cell.Controls["labelText"].Text;
		}

		/// <summary>The open note editor's text box, or null.</summary>
		public TextBox editor
		{
			get
			{
				Form f = form.OwnedForms.FirstOrDefault(o => o.Visible);
				return f == null ? null : (TextBox)f.Controls[0];
			}
		}

		public void click(Control c, MouseButtons button)
		{
			raise(c, "OnMouseDown", new MouseEventArgs(button, 1, 2, 2, 0));
		}

		/// <summary>A press on a cell lands on its note label, which fills most of it.</summary>
		public void clickDay(MonthDayEntry cell, MouseButtons button)
		{
			click(cell.Controls["labelText"], button);
		}

		/// <summary>
		/// Clicks a menu item whose command shows a modal dialog; act runs on the dialog once
		/// it is open and must close it.
		/// </summary>
		public void menuModal(int item, Action<Form> act)
		{
			form.BeginInvoke(new MethodInvoker(delegate
			{
				act(Application.OpenForms.Cast<Form>().Last(f => f.Visible && f.Modal));
			}));
			form.Menu.MenuItems[item].PerformClick();
		}

		public static void raise(Control c, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
			Application.DoEvents();
		}

		public void Dispose()
		{
			if(form != null)
			{
				close();
			}
			Directory.Delete(home, true);
		}
	}
}

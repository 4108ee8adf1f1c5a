using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calendar
{
	/// <summary>
	/// The note editor of MonthView: a borderless form laid over the edited cell. Whatever ends an
	/// edit hands the text to dayEntryUpdated.
	/// </summary>
	public partial class MonthView
	{
		private System.Windows.Forms.Form entryForm;
		private System.Windows.Forms.TextBox entryTextBox;
		private MonthDayEntry editedDayBox;
		private DateTime editedDate;

		/// <summary>
		/// Each edit gets a new editor, so that a Deactivate that a window manager sends late to the
		/// last one cannot end the next.
		/// </summary>
		private void loadEntryForm()
		{
			this.entryForm = new System.Windows.Forms.Form();
			this.entryTextBox = new System.Windows.Forms.TextBox();
			// 
			// entryTextBox
			// 
			this.entryTextBox.AcceptsTab = true;
			this.entryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.entryTextBox.Multiline = true;
			this.entryTextBox.Name = "entryTextBox";
			this.entryTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.entryTextBox_KeyDown);
			// 
			// entryForm
			// 
			this.entryForm.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.entryTextBox});
			this.entryForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.entryForm.Name = "entryForm";
			this.entryForm.Owner = this.FindForm();
			this.entryForm.ShowInTaskbar = false;
			this.entryForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.entryForm.Deactivate += new System.EventHandler(this.entryForm_Deactivate);
		}

		private void showEntryForm(MonthDayEntry entry, bool select)
		{
			closeEntryForm();
			// Selecting the day reloads the month, so the stored note is already in its cell.
			if(select)
			{
				SelectedDate.setDate(entry.getDate());
			}
			loadEntryForm();
			editedDayBox = entry;
			editedDate = entry.getDate();
			entryTextBox.Text = (String)SavedDates.dates[editedDate.ToString("yyyy-MM-dd")];
			entryTextBox.BackColor = entry.BackColor;
			entryTextBox.ForeColor = SettingsManager.settings.colorTextNote;
			if(SettingsManager.settings.fontText != null)
			{
				entryTextBox.Font = SettingsManager.settings.fontText;
			}
			entryForm.Bounds = new Rectangle(entry.PointToScreen(Point.Empty), entry.Size);
			entryForm.Show();
			entryForm.Activate();
			entryTextBox.Focus();
			entryTextBox.SelectionStart = entryTextBox.Text.Length;
		}

		/// <summary>
		/// Stores the open note and closes the editor; the main window calls it when it closes.
		/// </summary>
		public void closeEntryForm()
		{
			// The cell is let go first, so that a Deactivate raised meanwhile stores nothing twice.
			MonthDayEntry entry = editedDayBox;
			editedDayBox = null;
			if(entry != null)
			{
				String text = entryTextBox.Text;
				entryForm.Close();
				// The month may have moved on before the editor lost focus: the note stays with its
				// own day, and the cell shows it only while it still holds that day.
				dayEntryUpdated(text, editedDate.ToString("yyyy-MM-dd"));
				if(!entry.isBlank && entry.getDate() == editedDate)
				{
					entry.setText(text);
				}
			}
		}

		private void entryForm_Deactivate(object sender, System.EventArgs e)
		{
			if(sender == entryForm)
			{
				closeEntryForm();
			}
		}

		private void entryTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Tab)
			{
				e.SuppressKeyPress = true;
				if(e.Shift)
				{
					shiftTabPressed();
				}
				else
				{
					tabPressed();
				}
			}
		}
	}
}

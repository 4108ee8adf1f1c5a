/*
 * Builds the main window, restores the saved settings and notes before it is first shown, and
 * writes the settings back when it closes. The constructor finds the settings folder and loads the
 * settings. It points SavedDates at that same folder and opens the notes. Last, it sets the saved
 * date, which reaches the navigator and month view through selectedDate_DateChanged. Menu commands
 * change SettingsManager.settings and then call SelectedDate.forceUpdate, and Tab keys are handed
 * to the month view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calendar
{
	/// <summary>
	/// The main window: the month navigator across the top and the month view below it. Settings
	/// and notes are loaded when it is made and saved when it closes.
	/// </summary>
	public class CalendarForm : System.Windows.Forms.Form
	{
		private Calendar.MonthNavigatorControl monthNavigatorControl;
		private Calendar.MonthView monthView;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItemColors;
		private System.Windows.Forms.MenuItem menuItemNoteFont;
		private System.Windows.Forms.MenuItem menuItemDateFont;
		private System.Windows.Forms.MenuItem menuItemMondayFirst;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.FontDialog fontDialog;
		private ColorPickForm colorPickForm;
		/// <summary>
		/// Bounds of the window in its normal state. These are saved instead of Bounds, which
		/// covers the whole screen while the window is maximized.
		/// </summary>
		private Rectangle normalBounds;
		private System.ComponentModel.Container components = null;

		public CalendarForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			SettingsManager.setupLocation();
			SettingsManager.load();
			// The notes folder is copied only after setupLocation and load have run, and it must
			// be set before openFile reads from it.
			SavedDates.dirPath = SettingsManager.dirPath;
			SavedDates.openFile();

			// An empty rectangle means no bounds were saved, as on a first run, so the designer's
			// start position is kept.
			if(!SettingsManager.settings.bounds.IsEmpty)
			{
				this.StartPosition = FormStartPosition.Manual;
				this.Bounds = SettingsManager.settings.bounds;
			}
			// This is taken before maximizing, so a window that opens maximized and is never
			// restored still saves its normal size.
			normalBounds = this.Bounds;
			if(SettingsManager.settings.maximized)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			menuItemMondayFirst.Checked = SettingsManager.settings.mondayFirst;
			applyColors();

			// The handler is attached before the saved date is set, so the first fill of the
			// navigator and month view goes through it.
			SelectedDate.DateChanged += new SelectedDate.DateChangedHandler(this.selectedDate_DateChanged);
			SelectedDate.setDate(SettingsManager.settings.selectedDate);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The event belongs to SelectedDate and outlives this form. Without this, a
				// disposed form would still be called when a later window changes the date.
				SelectedDate.DateChanged -= new SelectedDate.DateChangedHandler(this.selectedDate_DateChanged);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.monthNavigatorControl = new Calendar.MonthNavigatorControl();
			this.monthView = new Calendar.MonthView();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemColors = new System.Windows.Forms.MenuItem();
			this.menuItemNoteFont = new System.Windows.Forms.MenuItem();
			this.menuItemDateFont = new System.Windows.Forms.MenuItem();
			this.menuItemMondayFirst = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.SuspendLayout();
			// 
			// monthNavigatorControl
			// 
			this.monthNavigatorControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.monthNavigatorControl.Name = "monthNavigatorControl";
			this.monthNavigatorControl.Size = new System.Drawing.Size(784, 24);
			this.monthNavigatorControl.TabIndex = 0;
			// 
			// monthView
			// 
			this.monthView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.monthView.Location = new System.Drawing.Point(0, 24);
			this.monthView.Name = "monthView";
			this.monthView.Size = new System.Drawing.Size(784, 456);
			this.monthView.TabIndex = 1;
			this.monthView.Resize += new System.EventHandler(this.monthView_Resize);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItemColors,
																					 this.menuItemNoteFont,
																					 this.menuItemDateFont,
																					 this.menuItemMondayFirst,
																					 this.menuItemAbout});
			// 
			// menuItemColors
			// 
			this.menuItemColors.Index = 0;
			this.menuItemColors.Text = "&Colors...";
			this.menuItemColors.Click += new System.EventHandler(this.menuItemColors_Click);
			// 
			// menuItemNoteFont
			// 
			this.menuItemNoteFont.Index = 1;
			this.menuItemNoteFont.Text = "&Note Font...";
			this.menuItemNoteFont.Click += new System.EventHandler(this.menuItemNoteFont_Click);
			// 
			// menuItemDateFont
			// 
			this.menuItemDateFont.Index = 2;
			this.menuItemDateFont.Text = "&Date Font...";
			this.menuItemDateFont.Click += new System.EventHandler(this.menuItemDateFont_Click);
			// 
			// menuItemMondayFirst
			// 
			this.menuItemMondayFirst.Index = 3;
			this.menuItemMondayFirst.Text = "Week Starts on &Monday";
			this.menuItemMondayFirst.Click += new System.EventHandler(this.menuItemMondayFirst_Click);
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 4;
			this.menuItemAbout.Text = "&About...";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// CalendarForm
			// 
			this.ClientSize = new System.Drawing.Size(784, 480);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.monthView,
																		  this.monthNavigatorControl});
			this.Menu = this.mainMenu;
			this.Name = "CalendarForm";
			this.Text = "Calendar";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CalendarForm_Closing);
			this.Move += new System.EventHandler(this.CalendarForm_Move);
			this.Resize += new System.EventHandler(this.CalendarForm_Move);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new CalendarForm());
		}

		/// <summary>
		/// Only the window background and the navigator's text color are set here. Cells take their
		/// colors from the settings when they are filled.
		/// </summary>
		private void applyColors()
		{
			this.BackColor = SettingsManager.settings.colorMainBackground;
			monthNavigatorControl.setColorFont(SettingsManager.settings.colorTextCalendar);
			monthView.sizeToFit();
		}

		private void selectedDate_DateChanged(DateTime newDate)
		{
			monthNavigatorControl.setDate(newDate);
			monthView.loadDaysOfMonth(newDate);
		}

		private void monthView_Resize(object sender, System.EventArgs e)
		{
			monthView.sizeToFit();
		}

		private void CalendarForm_Move(object sender, System.EventArgs e)
		{
			// The normal bounds are kept, so a maximized window comes back to them.
			if(this.WindowState == FormWindowState.Normal)
			{
				normalBounds = this.Bounds;
			}
		}

		/// <summary>
		/// Tab and Shift+Tab never move focus between controls: they go to the month view and are
		/// reported handled, and any other key gets the default handling.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if(keyData == Keys.Tab)
			{
				monthView.tabPressed();
				return true;
			}
			if(keyData == (Keys.Shift | Keys.Tab))
			{
				monthView.shiftTabPressed();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		private void CalendarForm_Closing(object sender, CancelEventArgs e)
		{
			// An open note is stored first. Nothing is written when SettingsManager.disabled is
			// set.
			monthView.closeEntryForm();
			SettingsManager.settings.selectedDate = SelectedDate.getDate();
			SettingsManager.settings.bounds = normalBounds;
			SettingsManager.settings.maximized = (this.WindowState == FormWindowState.Maximized);
			if(!SettingsManager.disabled)
			{
				SettingsManager.save();
			}
		}

		private void menuItemColors_Click(object sender, System.EventArgs e)
		{
			// The color window is made once and placed at the main window's right edge. Later
			// clicks show that same window again.
			if(colorPickForm == null)
			{
				colorPickForm = new ColorPickForm();
				colorPickForm.Location = new Point(this.Right, this.Top);
				colorPickForm.ColorChanged += new ColorPickForm.ColorChangedHandler(this.colorPickForm_ColorChanged);
			}
			colorPickForm.Show();
			colorPickForm.Activate();
		}

		private void colorPickForm_ColorChanged()
		{
			applyColors();
			SelectedDate.forceUpdate();
		}

		private void menuItemNoteFont_Click(object sender, System.EventArgs e)
		{
			Font font = chooseFont(SettingsManager.settings.fontText);
			if(font != null)
			{
				SettingsManager.settings.fontText = font;
				SelectedDate.forceUpdate();
			}
		}

		private void menuItemDateFont_Click(object sender, System.EventArgs e)
		{
			Font font = chooseFont(SettingsManager.settings.fontCalendar);
			if(font != null)
			{
				SettingsManager.settings.fontCalendar = font;
				SelectedDate.forceUpdate();
			}
		}

		/// <summary>
		/// Shows the font dialog from the given font, or the inherited one where none is set, and
		/// returns the choice, or null when the dialog is cancelled.
		/// </summary>
		private Font chooseFont(Font font)
		{
			// fontText stays null until a font is first chosen, so the dialog then starts from the
			// month view's font.
			fontDialog.Font = (font != null) ? font : monthView.Font;
			if(fontDialog.ShowDialog(this) == DialogResult.OK)
			{
				return fontDialog.Font;
			}
			return null;
		}

		private void menuItemMondayFirst_Click(object sender, System.EventArgs e)
		{
			SettingsManager.settings.mondayFirst = !SettingsManager.settings.mondayFirst;
			menuItemMondayFirst.Checked = SettingsManager.settings.mondayFirst;
			// The day-name labels are laid out again before the forced update.
			monthView.sizeToFitDayNameLabels();
			SelectedDate.forceUpdate();
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			AboutBox aboutBox = new AboutBox();
			aboutBox.ShowDialog(this);
			// ShowDialog does not dispose a form when it closes, so the box is disposed here.
			aboutBox.Dispose();
		}
	}
}

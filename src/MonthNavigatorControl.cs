/*
 * Shows the selected month as a label between a previous and a next button, and turns clicks into
 * changes of the shared SelectedDate state. The buttons step that date one month back or forward,
 * and clicking the label resets it to now. The handlers never change the label text; it changes
 * only when setDate is called.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calendar
{
	public class MonthNavigatorControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panelMonthSelect;
		private System.Windows.Forms.Button buttonPrev;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Label labelDate;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Format for the label: the full month name and a four-digit year, in the current culture.
		/// </summary>
		private String monthFormatString = "MMMM yyyy";

		public MonthNavigatorControl()
		{
			InitializeComponent();
			
			
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelMonthSelect = new System.Windows.Forms.Panel();
			this.buttonPrev = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.labelDate = new System.Windows.Forms.Label();
			this.panelMonthSelect.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMonthSelect
			// 
			this.panelMonthSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelMonthSelect.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.buttonPrev,
																							this.buttonNext,
																							this.labelDate});
			this.panelMonthSelect.Name = "panelMonthSelect";
			this.panelMonthSelect.Size = new System.Drawing.Size(408, 24);
			this.panelMonthSelect.TabIndex = 21;
			// 
			// buttonPrev
			// 
			this.buttonPrev.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.buttonPrev.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrev.Location = new System.Drawing.Point(113, 0);
			this.buttonPrev.Name = "buttonPrev";
			this.buttonPrev.Size = new System.Drawing.Size(16, 24);
			this.buttonPrev.TabIndex = 0;
			this.buttonPrev.TabStop = false;
			this.buttonPrev.Text = "<";
			this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonNext.Location = new System.Drawing.Point(277, 0);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(18, 24);
			this.buttonNext.TabIndex = 2;
			this.buttonNext.TabStop = false;
			this.buttonNext.Text = ">";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// labelDate
			// 
			this.labelDate.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.labelDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDate.Location = new System.Drawing.Point(129, 0);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(148, 24);
			this.labelDate.TabIndex = 1;
			this.labelDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelDate.Click += new System.EventHandler(this.labelDate_Click);
			this.labelDate.MouseEnter += new System.EventHandler(this.labelDate_MouseEnter);
			this.labelDate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelDate_MouseUp);
			this.labelDate.MouseLeave += new System.EventHandler(this.labelDate_MouseLeave);
			this.labelDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelDate_MouseDown);
			// 
			// MonthNavigatorControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panelMonthSelect});
			this.Name = "MonthNavigatorControl";
			this.Size = new System.Drawing.Size(408, 24);
			this.Load += new System.EventHandler(this.MonthNavigatorControl_Load);
			this.panelMonthSelect.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void setDate(DateTime newDate)
		{
			labelDate.Text = newDate.ToString(this.monthFormatString);
		}

		public void setColorFont(Color color)
		{
			labelDate.ForeColor = color;
			buttonNext.ForeColor = color;
			buttonPrev.ForeColor = color;
		}

		/// <summary>
		/// Hovering greys the label. MouseLeave restores the calendar text color from
		/// SettingsManager.settings, not the color given to setColorFont, so settings must be
		/// loaded before the mouse reaches the label.
		/// </summary>
		private void labelDate_MouseEnter(object sender, System.EventArgs e)
		{
			((Label)sender).ForeColor = Color.FromArgb(110, 110, 110);
		}

		private void labelDate_MouseLeave(object sender, System.EventArgs e)
		{
			((Label)sender).ForeColor = SettingsManager.settings.colorTextCalendar;
		}

		private void labelDate_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Label l = (Label)sender;
			// A press grows the label by 2 pixels each way and MouseUp shrinks it by the same
			// amount, so each press and release pair leaves the size unchanged.
			l.Size = new Size(l.Width + 2, l.Height + 2);
		}

		private void labelDate_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Label l = (Label)sender;
			l.Size = new Size(l.Width - 2, l.Height - 2);
		}

		private void labelDate_Click(object sender, System.EventArgs e)
		{
			labelDate.Focus();
			SelectedDate.setToNow();
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			SelectedDate.monthAdd();
		}

		private void buttonPrev_Click(object sender, System.EventArgs e)
		{
			SelectedDate.monthSubtract();
		}

		private void MonthNavigatorControl_Load(object sender, System.EventArgs e)
		{
			// Replaces the 12-point font set in InitializeComponent with a 16-pixel one once the
			// control loads.
			labelDate.Font = new Font("Arial", 16, FontStyle.Regular, GraphicsUnit.Pixel);
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calendar
{
	/// <summary>
	/// One cell of the month grid: the day number on top and the day's note below it. A blank
	/// cell stands before the first or after the last day of the month and shows neither.
	/// </summary>
	public class MonthDayEntry : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.Label labelText;
		private System.ComponentModel.Container components = null;
		private DateTime date;
		public bool isBlank = true;

		public MonthDayEntry()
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
			this.labelDate = new System.Windows.Forms.Label();
			this.labelText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelDate
			// 
			this.labelDate.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(58, 14);
			this.labelDate.TabIndex = 0;
			this.labelDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
			// 
			// labelText
			// 
			this.labelText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(58, 16);
			this.labelText.TabIndex = 1;
			this.labelText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
			// 
			// MonthDayEntry
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelText,
																		  this.labelDate});
			this.Name = "MonthDayEntry";
			this.Size = new System.Drawing.Size(58, 30);
			this.ResumeLayout(false);

		}
		#endregion

		public DateTime getDate()
		{
			return date;
		}

		public void setDay(DateTime date)
		{
			this.date = date;
			this.isBlank = false;
			labelDate.Text = date.Day.ToString();
			if(date.Date == SelectedDate.getDate().Date)
			{
				this.BackColor = SettingsManager.settings.colorDayHighlightBox;
			}
			else
			{
				this.BackColor = SettingsManager.settings.colorDayBox;
			}
		}

		public void setText(String text)
		{
			labelText.Text = text;
		}

		public void makeBlank()
		{
			this.isBlank = true;
			labelDate.Text = "";
			labelText.Text = "";
			this.BackColor = SettingsManager.settings.colorDayEmptyBox;
		}

		public void setTextFont(Font font, Color color)
		{
			// A null font leaves the one inherited from the month view.
			if(font != null)
			{
				labelText.Font = font;
			}
			labelText.ForeColor = color;
		}

		public void setDateFont(Font font, Color color)
		{
			if(font != null)
			{
				labelDate.Font = font;
				labelDate.Height = labelDate.PreferredHeight;
			}
			labelDate.ForeColor = color;
		}

		private void control_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Presses on the labels are raised again as this control's own, as PaletteSquare does.
			this.OnMouseDown(e);
		}
	}
}

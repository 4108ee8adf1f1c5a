/*
 * Shows a color swatch framed by a one-pixel border that moves outward on hover. Three stacked
 * picture boxes make it: a full-size outer one, one inset by 1 pixel, and the color box inset by
 * 2, with the first one added sitting on top. Mouse presses on any part are raised as the
 * control's own events.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Calendar
{
	public class PaletteSquare : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBoxBorder;
		private System.Windows.Forms.PictureBox pictureBoxColor;
		private System.Windows.Forms.PictureBox pictureBoxBorder2;
		private Color borderColor;
		private System.ComponentModel.Container components = null;

		public PaletteSquare()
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
			this.pictureBoxBorder = new System.Windows.Forms.PictureBox();
			this.pictureBoxColor = new System.Windows.Forms.PictureBox();
			this.pictureBoxBorder2 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBoxBorder
			// 
			this.pictureBoxBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxBorder.Name = "pictureBoxBorder";
			this.pictureBoxBorder.Size = new System.Drawing.Size(100, 100);
			this.pictureBoxBorder.TabIndex = 0;
			this.pictureBoxBorder.TabStop = false;
			this.pictureBoxBorder.MouseEnter += new System.EventHandler(this.control_MouseEnter);
			this.pictureBoxBorder.MouseUp += new System.Windows.Forms.MouseEventHandler(this.control_MouseUp);
			this.pictureBoxBorder.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			this.pictureBoxBorder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
			// 
			// pictureBoxColor
			// 
			this.pictureBoxColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxColor.Location = new System.Drawing.Point(2, 2);
			this.pictureBoxColor.Name = "pictureBoxColor";
			this.pictureBoxColor.Size = new System.Drawing.Size(96, 96);
			this.pictureBoxColor.TabIndex = 1;
			this.pictureBoxColor.TabStop = false;
			this.pictureBoxColor.MouseEnter += new System.EventHandler(this.control_MouseEnter);
			this.pictureBoxColor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.control_MouseUp);
			this.pictureBoxColor.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			this.pictureBoxColor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
			// 
			// pictureBoxBorder2
			// 
			this.pictureBoxBorder2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxBorder2.Location = new System.Drawing.Point(1, 1);
			this.pictureBoxBorder2.Name = "pictureBoxBorder2";
			this.pictureBoxBorder2.Size = new System.Drawing.Size(98, 98);
			this.pictureBoxBorder2.TabIndex = 2;
			this.pictureBoxBorder2.TabStop = false;
			this.pictureBoxBorder2.MouseEnter += new System.EventHandler(this.control_MouseEnter);
			this.pictureBoxBorder2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.control_MouseUp);
			this.pictureBoxBorder2.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			this.pictureBoxBorder2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
			// 
			// PaletteSquare
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pictureBoxColor,
																		  this.pictureBoxBorder2,
																		  this.pictureBoxBorder});
			this.Name = "PaletteSquare";
			this.Size = new System.Drawing.Size(100, 100);
			this.MouseEnter += new System.EventHandler(this.control_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stores the color only, so it shows at the next mouse enter or leave; setColors also
		/// paints it at once.
		/// </summary>
		public void setBorderColor(Color color)
		{
			this.borderColor = color;
		}

		public void setColor(Color color)
		{
			this.pictureBoxColor.BackColor = color;
		}

		public void setColors(Color color, Color borderColor)
		{
			this.pictureBoxColor.BackColor = color;
			this.borderColor = borderColor;
			this.pictureBoxBorder2.BackColor = borderColor;
		}

		public Color getColor()
		{
			return pictureBoxColor.BackColor;
		}

		private void control_MouseEnter(object sender, System.EventArgs e)
		{
			// Color.Empty lets a box take its parent's background, so on hover the border moves
			// from the inner ring to the outer one, and back on leave.
			this.pictureBoxBorder.BackColor = borderColor;
			this.pictureBoxBorder2.BackColor = Color.Empty;
		}

		private void control_MouseLeave(object sender, System.EventArgs e)
		{
			this.pictureBoxBorder.BackColor = Color.Empty;
			this.pictureBoxBorder2.BackColor = borderColor;
		}

		private void control_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.OnMouseUp(e);
		}

		private void control_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}
	}
}

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace Calendar
{
	/// <summary>
	/// Summary description for AboutBox.
	/// </summary>
	public partial class AboutBox : System.Windows.Forms.Form
	{
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label3;
 
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the designer layout; no other setup happens here, so link behaviour depends only
		/// on the LinkClicked handler.
		/// </summary>
		public AboutBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only managed components are released when disposing; the base form always gets the
			// call.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        
		#region Windows Form Designer generated code

        /// <summary>
        /// Opens the vendor site with the shell's default handler for the URL, not inside this
        /// window.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor.example");
        }
		#endregion
	}
}

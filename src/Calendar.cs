/*
 * Shows and edits the calendar's six display colors, and converts colors between RGB and a hue,
 * saturation and luminance scale that runs from 0 to 240. On Load, ColorPickForm copies the
 * current colors from SettingsManager.settings into six PaletteSquare swatches. A click on a
 * swatch opens a ColorDialog, and a click on a preset applies a whole six-color scheme. Either way
 * the new colors are written back to the settings and ColorChanged is raised. Closing the window
 * only hides it, so the same instance can be shown again. ColorUtil's static methods do the
 * color-space arithmetic in integers, with rounding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Calendar
{
    public class ColorPickForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ColorDialog colorDialog;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// Each of these six swatches stands for one color field in SettingsManager.settings;
		/// colorBox_MouseDown ties a swatch to its field by the control's Name string.
		/// </summary>
		public PaletteSquare colorBoxMainBack;
		public PaletteSquare colorBoxDayBoxes;
		public PaletteSquare colorBoxEmptyBoxes;
		public PaletteSquare colorBoxNoteText;
		public PaletteSquare colorBoxCalendarText;
		public PaletteSquare colorBoxHighlight;

		/// <summary>
		/// The preset squares only show a sample color; their MouseDown handlers apply a full
		/// scheme.
		/// </summary>
		public PaletteSquare preSetColorBox1;
		public PaletteSquare preSetColorBox2;
		public PaletteSquare preSetColorBox3;
		public PaletteSquare preSetColorBox4;

        public delegate void ColorChangedHandler();
        /// <summary>
        /// Raised after this form writes any color into SettingsManager.settings, by a dialog pick
        /// or a preset.
        /// </summary>
        public event ColorChangedHandler ColorChanged;
		
		private System.ComponentModel.Container components = null;
		
        
		public ColorPickForm()
		{
			InitializeComponent();
		}
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
        
		#region Windows Form Designer generated code
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.

        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColorPickForm));
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.colorBoxMainBack = new Calendar.PaletteSquare();
            this.colorBoxDayBoxes = new Calendar.PaletteSquare();
            this.colorBoxEmptyBoxes = new Calendar.PaletteSquare();
            this.colorBoxNoteText = new Calendar.PaletteSquare();
            this.colorBoxCalendarText = new Calendar.PaletteSquare();
            this.colorBoxHighlight = new Calendar.PaletteSquare();
            this.preSetColorBox1 = new Calendar.PaletteSquare();
            this.preSetColorBox2 = new Calendar.PaletteSquare();
            this.preSetColorBox3 = new Calendar.PaletteSquare();
            this.preSetColorBox4 = new Calendar.PaletteSquare();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Main Background";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label5.Location = new System.Drawing.Point(116, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 16);
            this.label5.TabIndex = 5;
            this.label5.Text = "Day Boxes";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label6.Location = new System.Drawing.Point(8, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(112, 16);
            this.label6.TabIndex = 6;
            this.label6.Text = "Empty Boxes";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label7.Location = new System.Drawing.Point(116, 57);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(112, 16);
            this.label7.TabIndex = 7;
            this.label7.Text = "Highlighted Days";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(116, 110);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 16);
            this.label2.TabIndex = 13;
            this.label2.Text = "Note Text";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label3.Location = new System.Drawing.Point(8, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 16);
            this.label3.TabIndex = 12;
            this.label3.Text = "Calendar Text";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.preSetColorBox1,
                                                                                    this.preSetColorBox2,
                                                                                    this.preSetColorBox3,
                                                                                    this.preSetColorBox4});
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(6, 165);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(208, 43);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Preset Colors";
            // 
            // colorBoxMainBack
            // 
            this.colorBoxMainBack.Location = new System.Drawing.Point(8, 20);
            this.colorBoxMainBack.Name = "colorBoxMainBack";
            this.colorBoxMainBack.Size = new System.Drawing.Size(96, 32);
            this.colorBoxMainBack.TabIndex = 17;
            this.colorBoxMainBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorBox_MouseDown);
            // 
            // colorBoxDayBoxes
            // 
            this.colorBoxDayBoxes.Location = new System.Drawing.Point(116, 20);
            this.colorBoxDayBoxes.Name = "colorBoxDayBoxes";
            this.colorBoxDayBoxes.Size = new System.Drawing.Size(96, 32);
            this.colorBoxDayBoxes.TabIndex = 18;
            this.colorBoxDayBoxes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorBox_MouseDown);
            // 
            // colorBoxEmptyBoxes
            // 
            this.colorBoxEmptyBoxes.Location = new System.Drawing.Point(8, 73);
            this.colorBoxEmptyBoxes.Name = "colorBoxEmptyBoxes";
            this.colorBoxEmptyBoxes.Size = new System.Drawing.Size(96, 32);
            this.colorBoxEmptyBoxes.TabIndex = 19;
            this.colorBoxEmptyBoxes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorBox_MouseDown);
            // 
            // colorBoxNoteText
            // 
            this.colorBoxNoteText.Location = new System.Drawing.Point(116, 126);
            this.colorBoxNoteText.Name = "colorBoxNoteText";
            this.colorBoxNoteText.Size = new System.Drawing.Size(96, 32);
            this.colorBoxNoteText.TabIndex = 20;
            this.colorBoxNoteText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorBox_MouseDown);
            // 
            // colorBoxCalendarText
            // 
            this.colorBoxCalendarText.Location = new System.Drawing.Point(8, 126);
            this.colorBoxCalendarText.Name = "colorBoxCalendarText";
            this.colorBoxCalendarText.Size = new System.Drawing.Size(96, 32);
            this.colorBoxCalendarText.TabIndex = 21;
            this.colorBoxCalendarText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorBox_MouseDown);
            // 
            // colorBoxHighlight
            // 
            this.colorBoxHighlight.Location = new System.Drawing.Point(116, 73);
            this.colorBoxHighlight.Name = "colorBoxHighlight";
            this.colorBoxHighlight.Size = new System.Drawing.Size(96, 32);
            this.colorBoxHighlight.TabIndex = 22;
            this.colorBoxHighlight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorBox_MouseDown);
            // 
            // preSetColorBox1
            // 
            this.preSetColorBox1.Location = new System.Drawing.Point(11, 17);
            this.preSetColorBox1.Name = "preSetColorBox1";
            this.preSetColorBox1.Size = new System.Drawing.Size(42, 16);
            this.preSetColorBox1.TabIndex = 23;
            this.preSetColorBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.preSetColorBox1_MouseDown);
            // 
            // preSetColorBox2
            // 
            this.preSetColorBox2.Location = new System.Drawing.Point(59, 17);
            this.preSetColorBox2.Name = "preSetColorBox2";
            this.preSetColorBox2.Size = new System.Drawing.Size(42, 16);
            this.preSetColorBox2.TabIndex = 24;
            this.preSetColorBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.preSetColorBox2_MouseDown);
            // 
            // preSetColorBox3
            // 
            this.preSetColorBox3.Location = new System.Drawing.Point(107, 17);
            this.preSetColorBox3.Name = "preSetColorBox3";
            this.preSetColorBox3.Size = new System.Drawing.Size(42, 16);
            this.preSetColorBox3.TabIndex = 25;
            this.preSetColorBox3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.preSetColorBox3_MouseDown);
            // 
            // preSetColorBox4
            // 
            this.preSetColorBox4.Location = new System.Drawing.Point(155, 17);
            this.preSetColorBox4.Name = "preSetColorBox4";
            this.preSetColorBox4.Size = new System.Drawing.Size(42, 16);
            this.preSetColorBox4.TabIndex = 26;
            this.preSetColorBox4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.preSetColorBox4_MouseDown);
            // 
            // ColorPickForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(220, 215);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.colorBoxMainBack,
                                                                          this.groupBox1,
                                                                          this.label2,
                                                                          this.label3,
                                                                          this.label7,
                                                                          this.label6,
                                                                          this.label5,
                                                                          this.label1,
                                                                          this.colorBoxDayBoxes,
                                                                          this.colorBoxEmptyBoxes,
                                                                          this.colorBoxHighlight,
                                                                          this.colorBoxCalendarText,
                                                                          this.colorBoxNoteText});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorPickForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Color";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ColorPickForm_Closing);
            this.Load += new System.EventHandler(this.ColorPickForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Each preset square is given the main-background color of the scheme its handler applies;
        /// for example, preset 1 shows (235,235,218), the same value preSetColorBox1_MouseDown
        /// gives colorBoxMainBack. Every square gets the same second color c.
        /// </summary>
        private void ColorPickForm_Load(object sender, System.EventArgs e)
        {
            Color c = Color.FromArgb(100, 100, 100);
            colorBoxMainBack.setColors(SettingsManager.settings.colorMainBackground, c);
            colorBoxDayBoxes.setColors(SettingsManager.settings.colorDayBox, c);
            colorBoxEmptyBoxes.setColors(SettingsManager.settings.colorDayEmptyBox, c);
            colorBoxHighlight.setColors(SettingsManager.settings.colorDayHighlightBox, c);
            colorBoxCalendarText.setColors(SettingsManager.settings.colorTextCalendar, c);
            colorBoxNoteText.setColors(SettingsManager.settings.colorTextNote, c);

            preSetColorBox1.setColors(Color.FromArgb(235, 235, 218), c);
            preSetColorBox2.setColors(Color.FromArgb(166, 181, 196), c);
            preSetColorBox3.setColors(Color.FromArgb(240, 184, 183), c);
            preSetColorBox4.setColors(Color.FromArgb(173, 182, 154), c);
        }

        /// <summary>
        /// Reads all six swatches back into the settings, so callers must update the swatches
        /// first; the preset handlers do this and then call it once.
        /// </summary>
        private void setColors()
        {
            SettingsManager.settings.colorMainBackground = colorBoxMainBack.getColor();
            SettingsManager.settings.colorDayBox = colorBoxDayBoxes.getColor();
            SettingsManager.settings.colorDayEmptyBox = colorBoxEmptyBoxes.getColor();
            SettingsManager.settings.colorDayHighlightBox = colorBoxHighlight.getColor();
            SettingsManager.settings.colorTextCalendar = colorBoxCalendarText.getColor();
            SettingsManager.settings.colorTextNote = colorBoxNoteText.getColor();

            ColorChanged();
        }
        
        private void colorBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Fills the dialog's custom-color row with the six current swatch colors, converted to
            // the integer form that CustomColors takes.
            colorDialog.CustomColors = new int[] {
                ColorToColorRef(colorBoxMainBack.getColor()),
                ColorToColorRef(colorBoxDayBoxes.getColor()),
                ColorToColorRef(colorBoxEmptyBoxes.getColor()),
                ColorToColorRef(colorBoxHighlight.getColor()),
                ColorToColorRef(colorBoxCalendarText.getColor()),
                ColorToColorRef(colorBoxNoteText.getColor()) };
            colorDialog.FullOpen = true;

            // The dialog opens on the clicked swatch's color. The handler casts sender to
            // PaletteSquare, so it may only be wired to PaletteSquare controls.
            colorDialog.Color = ((PaletteSquare)sender).getColor();
            System.Windows.Forms.DialogResult result = colorDialog.ShowDialog(this);

            // A cancelled dialog leaves the swatch, the settings and listeners untouched.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Color c = colorDialog.Color;
                PaletteSquare ps = (PaletteSquare)sender;
                ps.setColor(c);

                // The match is on the designer Name. A swatch whose Name fits no case still
                // changes color, and ColorChanged still fires, but no setting is written.
                switch (ps.Name)
                {
                    case "colorBoxMainBack":
                        SettingsManager.settings.colorMainBackground = c;
                        break;
                    case "colorBoxDayBoxes":
                        SettingsManager.settings.colorDayBox = c;
                        break;
                    case "colorBoxEmptyBoxes":
                        SettingsManager.settings.colorDayEmptyBox = c;
                        break;
                    case "colorBoxHighlight":
                        SettingsManager.settings.colorDayHighlightBox = c;
                        break;
                    case "colorBoxCalendarText":
                        SettingsManager.settings.colorTextCalendar = c;
                        break;
                    case "colorBoxNoteText":
                        SettingsManager.settings.colorTextNote = c;
                        break;
                }
                ColorChanged();
            }
        }

        /// <summary>
        /// Packs the color as 0x00BBGGRR with red in the low byte; for example R=0x12, G=0x34,
        /// B=0x56 gives 0x563412.
        /// </summary>
        private int ColorToColorRef(Color clr)
        {
            return (clr.R | (clr.G << 8) | (clr.B << 0x10));
        }
        
        private void pictureBoxColor_MouseEnter(object sender, EventArgs e)
		{
		}
        
        private void pictureBoxColor_MouseLeave(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Cancelling the close and hiding keeps the form and its swatches alive, so it can be
        /// shown again without rebuilding.
        /// </summary>
        private void ColorPickForm_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// Sets all six swatches to fixed scheme colors, then setColors stores them and notifies
        /// listeners.
        /// </summary>
        private void preSetColorBox1_MouseDown(object sender, MouseEventArgs e)
        {
            colorBoxMainBack.setColor(Color.FromArgb(235, 235, 218));
            colorBoxDayBoxes.setColor(Color.FromArgb(250, 250, 240));
            colorBoxEmptyBoxes.setColor(Color.FromArgb(220, 220, 190));
            colorBoxHighlight.setColor(Color.FromArgb(255, 255, 192));
            colorBoxCalendarText.setColor(Color.FromArgb(0, 0, 0));
            colorBoxNoteText.setColor(Color.FromArgb(0, 0, 0));
            setColors();
        }

        private void preSetColorBox2_MouseDown(object sender, MouseEventArgs e)
        {
            colorBoxMainBack.setColor(Color.FromArgb(166, 181, 196));
            colorBoxDayBoxes.setColor(Color.FromArgb(200, 221, 242));
            colorBoxEmptyBoxes.setColor(Color.FromArgb(132, 149, 164));
            colorBoxHighlight.setColor(Color.FromArgb(236, 235, 198));
            colorBoxCalendarText.setColor(Color.FromArgb(88, 87, 65));
            colorBoxNoteText.setColor(Color.FromArgb(88, 87, 65));
            setColors();
        }

        private void preSetColorBox3_MouseDown(object sender, MouseEventArgs e)
        {
            colorBoxMainBack.setColor(Color.FromArgb(240, 184, 183));
            colorBoxDayBoxes.setColor(Color.FromArgb(247, 221, 213));
            colorBoxEmptyBoxes.setColor(Color.FromArgb(167, 147, 139));
            colorBoxHighlight.setColor(Color.FromArgb(255, 153, 153));
            colorBoxCalendarText.setColor(Color.FromArgb(132, 32, 30));
            colorBoxNoteText.setColor(Color.FromArgb(87, 45, 45));
            setColors();
        }

        private void preSetColorBox4_MouseDown(object sender, MouseEventArgs e)
        {
            colorBoxMainBack.setColor(Color.FromArgb(173, 182, 154));
            colorBoxDayBoxes.setColor(Color.FromArgb(220, 226, 186));
            colorBoxEmptyBoxes.setColor(Color.FromArgb(121, 146, 109));
            colorBoxHighlight.setColor(Color.FromArgb(242, 230, 200));
            colorBoxCalendarText.setColor(Color.FromArgb(33, 66, 28));
            colorBoxNoteText.setColor(Color.FromArgb(101, 35, 16));
            setColors();
        }
	}

    /// <summary>
    /// Static helpers that work on a 0–240 scale for hue, saturation and brightness (luminance).
    /// </summary>
    public class ColorUtil
    {
        public enum HSB
        {
            hue = 10,
            saturation = 15,
            brightness = 20
        };

        public ColorUtil()
        {
        }

        /// <summary>
        /// Shifts luminance by brightnessChange and clamps it to 0..240, keeping hue and
        /// saturation. If the original luminance is 40 or less, the result is always that luminance
        /// plus 40, whatever the change; for example, luminance 30 with change -20 gives 70.
        /// Luminance 230 with change +20 clamps to 240.
        /// </summary>
        public static Color ChangeBrightness(Color baseColor, int brightnessChange)
        {
            int[] hsb = RGBtoHSB(baseColor);

            int brightness = hsb[2];

            if (brightnessChange >= 0)
            {
                if (brightness + brightnessChange <= 240)
                {
                    hsb[2] = brightness + brightnessChange;
                }
                else
                {
                    hsb[2] = 240;
                }
            }
            else
            {
                if (brightness + brightnessChange >= 0)
                {
                    hsb[2] = brightness + brightnessChange;
                }
                else
                {
                    hsb[2] = 0;
                }
            }

            if (brightness <= 40) hsb[2] = brightness + 40;

            return HSBtoRGB(hsb[0], hsb[1], hsb[2]);
        }

        /// <summary>
        /// Inputs are on the 0–240 scale. Adding MAXHSB/2 before dividing by MAXHSB rounds to the
        /// nearest integer instead of truncating.
        /// </summary>
        public static Color HSBtoRGB(int hue, int sat, int bright)
        {
            int r, g, b;
            int MAXRGB = 255;
            int MAXHSB = 240;
            int temp1, temp2;

            if (sat == 0)
            { // Grey
                // Zero saturation gives a grey of equal channels; for example, bright 120 gives
                // 120*255/240 = 127 for each channel.
                b = g = r = (bright * MAXRGB) / MAXHSB;
            }
            else
            {
                // temp2 is the upper channel level and temp1 = 2*bright - temp2 the lower one,
                // both still on the 0–240 scale; the formula for temp2 differs below and above
                // half brightness.
                if (bright <= MAXHSB / 2)
                    temp2 = (bright * (MAXHSB + sat) + (MAXHSB / 2)) / MAXHSB;
                else
                    temp2 = bright + sat - (bright * sat + MAXHSB / 2) / MAXHSB;
                temp1 = 2 * bright - temp2;

                // Red and blue read the hue one third of the circle (80) ahead of and behind
                // green; HueToRGB wraps the shifted hue back into range.
                r = (HueToRGB(temp1, temp2, hue + MAXHSB / 3) * MAXRGB + MAXHSB / 2) / MAXHSB;
                g = (HueToRGB(temp1, temp2, hue) * MAXRGB + MAXHSB / 2) / MAXHSB;
                b = (HueToRGB(temp1, temp2, hue - MAXHSB / 3) * MAXRGB + MAXHSB / 2) / MAXHSB;
            }
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Wraps hue once into 0..240, then returns a piecewise value: a rise from n1 toward n2
        /// below 40, n2 up to 120, a fall back toward n1 up to 160, and n1 after that. Adding
        /// MAXHSB/12 (20) rounds the division by 40.
        /// </summary>
        static private int HueToRGB(int n1, int n2, int hue)
        {
            int MAXHSB = 240; // Reflect 240 value for the HSB variables

            if (hue < 0)
                hue = hue + MAXHSB;
            if (hue > MAXHSB)
                hue = hue - MAXHSB;

            if (hue < (MAXHSB / 6))
                return (n1 + (((n2 - n1) * hue + MAXHSB / 12) / (MAXHSB / 6)));
            if (hue < (MAXHSB / 2))
                return (n2);
            if (hue < ((MAXHSB * 2) / 3))
                return (n1 + (((n2 - n1) * ((MAXHSB * 2) / 3 - hue) + MAXHSB / 12) / (MAXHSB / 6)));
            return (n1);
        }

        /// <summary>
        /// Returns {hue, saturation, luminance}, each on 0..240. Pure red (255,0,0) gives {0, 240,
        /// 120}.
        /// </summary>
        public static int[] RGBtoHSB(Color color)
        {
            int[] hsb = new int[3];
            int MAXHSB = 240; // MAX HSB
            int MAXRGB = 255; // MAX RGB 

            int r = color.R;
            int g = color.G;
            int b = color.B;

            int Max, Min;
            int Delta, Sum;

            int iHue;
            int iSaturation;
            int iLuminance;

            Max = Math.Max(Math.Max(r, g), b);
            Min = Math.Min(Math.Min(r, g), b);

            Sum = Max + Min;
            // This is the midpoint of max and min scaled to 240, with rounding: white gives
            // (510*240+255)/510 = 240 and black gives 0.
            iLuminance = (Sum * MAXHSB + MAXRGB) / (2 * MAXRGB);

            // Equal channels have no hue. This branch also keeps Delta, and the saturation
            // denominators, from being zero below.
            if (Max == Min)
            { // Greyscale!!
                iSaturation = 0;
                iHue = 0;
            }
            else
            {
                // The denominator is Max+Min in the dark half and 2*255-Max-Min in the light half,
                // which keeps saturation within 0..240.
                if (iLuminance <= MAXHSB / 2)
                    iSaturation = ((Max - Min) * MAXHSB + (Max + Min) / 2) / (Max + Min);
                else
                    iSaturation = ((Max - Min) * MAXHSB + (2 * MAXRGB - Max - Min) / 2) / (2 * MAXRGB - Max - Min);

                Delta = Max - Min;
                // Each channel's distance from Max is scaled to one sixth of the circle (40), with
                // rounding; the largest channel gets 0.
                int RedDelta = ((Max - r) * (MAXHSB / 6) + Delta / 2) / Delta;
                int GreenDelta = ((Max - g) * (MAXHSB / 6) + Delta / 2) / Delta;
                int BlueDelta = ((Max - b) * (MAXHSB / 6) + Delta / 2) / Delta;

                // The dominant channel picks the base sector, 0 for red, 80 for green and 160 for
                // blue; the difference of the other two deltas moves the hue within it. Pure green
                // gives 80 + 40 - 40 = 80.
                if (r == Max)
                    iHue = BlueDelta - GreenDelta;
                else
                    if (g == Max)
                    iHue = (MAXHSB / 3) + RedDelta - BlueDelta;
                else
                    iHue = (2 * MAXHSB / 3) + GreenDelta - RedDelta;

                // Wraps the result into 0..240; magenta (255,0,255) gives 0 - 40 = -40, which
                // becomes 200.
                if (iHue < 0) iHue += MAXHSB;
                if (iHue > MAXHSB) iHue -= MAXHSB;
            }

            hsb[0] = iHue;
            hsb[1] = iSaturation;
            hsb[2] = iLuminance;

            return hsb;
        }
    }
}

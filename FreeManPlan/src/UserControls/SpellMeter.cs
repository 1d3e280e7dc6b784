/*
 * A WinForms user control that shows a bar image with a vertical black marker placed by
 * SpellLevel, and a text label beneath it. Setting SpellLevel clamps the value and repaints the
 * control. Its paint handler copies DisplayValue into the label and repaints the picture box,
 * which draws the marker over its image. Hovering shows a localized tooltip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan.UserControls
{
	public class SpellMeter : System.Windows.Forms.UserControl
	{
		private int spellLevel;
		private string displayValue;
		private clCulture lang = new clCulture();
		private string infotext = "";

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox picSpellMeter;
    private System.Windows.Forms.Label lblProc;
    private System.Windows.Forms.ToolTip toolTip1;

		public SpellMeter()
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.picSpellMeter = new System.Windows.Forms.PictureBox();
			this.lblProc = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.picSpellMeter)).BeginInit();
			this.SuspendLayout();
			// 
			// picSpellMeter
			// 
			this.picSpellMeter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picSpellMeter.Image = ImgRes.SpellMeter;
			this.picSpellMeter.Location = new System.Drawing.Point(0, 0);
			this.picSpellMeter.Name = "picSpellMeter";
			this.picSpellMeter.Size = new System.Drawing.Size(200, 16);
			this.picSpellMeter.TabIndex = 0;
			this.picSpellMeter.TabStop = false;
			this.picSpellMeter.Paint += new System.Windows.Forms.PaintEventHandler(this.picSpellMeter_Paint);
			this.picSpellMeter.MouseHover += new System.EventHandler(this.picSpellMeter_MouseHover);
			// 
			// lblProc
			// 
			this.lblProc.AutoSize = true;
			this.lblProc.Location = new System.Drawing.Point(85, 22);
			this.lblProc.Name = "lblProc";
			this.lblProc.Size = new System.Drawing.Size(38, 13);
			this.lblProc.TabIndex = 1;
			this.lblProc.Text = "+-0 tim";
			// 
			// SpellMeter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblProc);
			this.Controls.Add(this.picSpellMeter);
			this.Name = "SpellMeter";
			this.Size = new System.Drawing.Size(200, 35);
			this.Load += new System.EventHandler(this.SpellMeter_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.SpellMeter_Paint);
			this.MouseHover += new System.EventHandler(this.picSpellMeter_MouseHover);
			((System.ComponentModel.ISupportInitialize)(this.picSpellMeter)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		[Browsable(true)]
		public int SpellLevel
		{
			get
			{
				return spellLevel; 
			}
			set
			{
				if(spellLevel != value)
				{
          // Values of 100 or more become 97 (marker at x = 194), and negatives become 0, so the
          // marker stays within the 200-pixel image.
          if( value >= 100 )
          {
            value = 97;
          }
          if( value < 0 )
          {
            value = 0;
          }

					spellLevel = value;
					this.Invalidate(); 
				}
			}
		}

		[Browsable(true)]
		public string DisplayValue
		{
			get
			{
				return displayValue; 
			}
			set
			{
				// This does not invalidate, so the label picks up the new text only on the next
				// paint.
				if(displayValue != value)
				{
					displayValue = value;
				}
			}
		}

    private void SpellMeter_Load(object sender, System.EventArgs e)
    {
    
    }

    private void SpellMeter_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      System.Drawing.Pen p = new System.Drawing.Pen( System.Drawing.Brushes.Black, 3 );
      e.Graphics.DrawLine( p, spellLevel*2, 0, spellLevel*2, 16 );
      lblProc.Text = displayValue;

      // This repaints the picture box so its own handler draws the marker over the image.
      picSpellMeter.Invalidate();
    }

    private void picSpellMeter_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      System.Drawing.Pen p = new System.Drawing.Pen( System.Drawing.Brushes.Black, 3 );
      // Each level unit is two pixels; level 50 draws a 3-pixel-wide line at x = 100, from y = 0
      // to y = 16.
      e.Graphics.DrawLine( p, spellLevel*2, 0, spellLevel*2, 16 );
      lblProc.Text = displayValue;
    }

    private void UpdateComponent()
    {
    }

    private void picSpellMeter_MouseHover(object sender, System.EventArgs e)
    {
      toolTip1.Active = true;
      // The text is fetched again on every hover, using the current application language setting.
      infotext = lang.getLngString(1245 ,StartMDI.settings.Language );
      toolTip1.Show(infotext, this );
    }
	}
}

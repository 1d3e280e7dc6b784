using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan
{
    partial class DailyCalendar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing){
            if (disposing && (components != null)){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(){this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DailyCalendar));
        this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.förhandsgranskaUtskriftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.skrivUtVeckochemaToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
        this.sparaSomChemamallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.användChemamallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.printDialog1 = new System.Windows.Forms.PrintDialog();
        this.printDocument1 = new System.Drawing.Printing.PrintDocument();
        this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
        this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.CalenderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.publiceraPåManplanseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.ändraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.egenskaperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.kommentarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
        this.contextMenuStrip2.SuspendLayout();
        this.contextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // contextMenuStrip2
        // 
        this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.förhandsgranskaUtskriftToolStripMenuItem,
            this.skrivUtVeckochemaToolStripMenuItem1,
            this.sparaSomChemamallToolStripMenuItem,
            this.användChemamallToolStripMenuItem});
        this.contextMenuStrip2.Name = "contextMenuStrip2";
        this.contextMenuStrip2.Size = new System.Drawing.Size(218, 114);
        // 
        // förhandsgranskaUtskriftToolStripMenuItem
        // 
        this.förhandsgranskaUtskriftToolStripMenuItem.Name = "förhandsgranskaUtskriftToolStripMenuItem";
        this.förhandsgranskaUtskriftToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
        this.förhandsgranskaUtskriftToolStripMenuItem.Text = "Förhandsgranska utskrift...";
        this.förhandsgranskaUtskriftToolStripMenuItem.Click += new System.EventHandler(this.förhandsgranskaUtskriftToolStripMenuItem_Click);
        // 
        // skrivUtVeckochemaToolStripMenuItem1
        // 
        this.skrivUtVeckochemaToolStripMenuItem1.Image = icons.PrintHS;
        this.skrivUtVeckochemaToolStripMenuItem1.Name = "skrivUtVeckochemaToolStripMenuItem1";
        this.skrivUtVeckochemaToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
        this.skrivUtVeckochemaToolStripMenuItem1.Text = "Skriv ut veckochema...";
        this.skrivUtVeckochemaToolStripMenuItem1.Click += new System.EventHandler(this.skrivUtVeckochemaToolStripMenuItem1_Click);
        // 
        // sparaSomChemamallToolStripMenuItem
        // 
        this.sparaSomChemamallToolStripMenuItem.Image = icons.save;
        this.sparaSomChemamallToolStripMenuItem.Name = "sparaSomChemamallToolStripMenuItem";
        this.sparaSomChemamallToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
        this.sparaSomChemamallToolStripMenuItem.Text = "Spara som chemamall...";
        this.sparaSomChemamallToolStripMenuItem.Click += new System.EventHandler(this.sparaSomChemamallToolStripMenuItem_Click);
        // 
        // användChemamallToolStripMenuItem
        // 
        this.användChemamallToolStripMenuItem.Name = "användChemamallToolStripMenuItem";
        this.användChemamallToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
        this.användChemamallToolStripMenuItem.Text = "Använd chemamall...";
        this.användChemamallToolStripMenuItem.Click += new System.EventHandler(this.användChemamallToolStripMenuItem_Click);
        // 
        // printDialog1
        // 
        this.printDialog1.Document = this.printDocument1;
        this.printDialog1.UseEXDialog = true;
        // 
        // printDocument1
        // 
        this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
        // 
        // printPreviewDialog1
        // 
        this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
        this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
        this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
        this.printPreviewDialog1.Document = this.printDocument1;
        this.printPreviewDialog1.Enabled = true;
        this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
        this.printPreviewDialog1.Name = "printPreviewDialog1";
        this.printPreviewDialog1.Visible = false;
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CalenderToolStripMenuItem,
            this.publiceraPåManplanseToolStripMenuItem,
            this.ändraToolStripMenuItem,
            this.egenskaperToolStripMenuItem,
            this.kommentarToolStripMenuItem});
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        this.contextMenuStrip1.Size = new System.Drawing.Size(214, 114);
        // 
        // CalenderToolStripMenuItem
        // 
        this.CalenderToolStripMenuItem.Name = "CalenderToolStripMenuItem";
        this.CalenderToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
        this.CalenderToolStripMenuItem.Text = "Radera";
        this.CalenderToolStripMenuItem.Click += new System.EventHandler(this.CalenderToolStripMenuItem_Click);
        // 
        // publiceraPåManplanseToolStripMenuItem
        // 
        this.publiceraPåManplanseToolStripMenuItem.Enabled = false;
        this.publiceraPåManplanseToolStripMenuItem.Name = "publiceraPåManplanseToolStripMenuItem";
        this.publiceraPåManplanseToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
        this.publiceraPåManplanseToolStripMenuItem.Text = "Publicera på manplan.example...";
        // 
        // ändraToolStripMenuItem
        // 
        this.ändraToolStripMenuItem.Name = "ändraToolStripMenuItem";
        this.ändraToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
        this.ändraToolStripMenuItem.Text = "Ändra";
        this.ändraToolStripMenuItem.Click += new System.EventHandler(this.ändraToolStripMenuItem_Click);
        // 
        // egenskaperToolStripMenuItem
        // 
        this.egenskaperToolStripMenuItem.Name = "egenskaperToolStripMenuItem";
        this.egenskaperToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
        this.egenskaperToolStripMenuItem.Text = "Egenskaper";
        this.egenskaperToolStripMenuItem.Click += new System.EventHandler(this.egenskaperToolStripMenuItem_Click);
        // 
        // kommentarToolStripMenuItem
        // 
        this.kommentarToolStripMenuItem.Name = "kommentarToolStripMenuItem";
        this.kommentarToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
        this.kommentarToolStripMenuItem.Text = "Kommentar...";
        this.kommentarToolStripMenuItem.Click += new System.EventHandler(this.kommentarToolStripMenuItem_Click);
        // 
        // toolTip2
        // 
        this.toolTip2.AutomaticDelay = 0;
        this.toolTip2.AutoPopDelay = 7000;
        this.toolTip2.InitialDelay = 0;
        this.toolTip2.ReshowDelay = 0;
        this.toolTip2.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
        this.toolTip2.ToolTipTitle = "Information";
        this.toolTip2.UseAnimation = false;
        this.toolTip2.UseFading = false;
        // 
        // DailyCalendar
        // 
        this.AllowDrop = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.DoubleBuffered = true;
        this.Name = "DailyCalendar";
        this.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.Size = new System.Drawing.Size(772, 514);
        this.Load += new System.EventHandler(this.DailyCalendar_Load);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.WeeklyCalendar_Paint);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DailyCalendar_MouseMove);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DailyCalendar_MouseDown);
        this.Resize += new System.EventHandler(this.DailyCalendar_Resize);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DailyCalendar_MouseUp);
        this.contextMenuStrip2.ResumeLayout(false);
        this.contextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);

        }

        #endregion
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem förhandsgranskaUtskriftToolStripMenuItem;
        private ToolStripMenuItem skrivUtVeckochemaToolStripMenuItem1;
        private ToolStripMenuItem sparaSomChemamallToolStripMenuItem;
        private ToolStripMenuItem användChemamallToolStripMenuItem;
        private PrintDialog printDialog1;
        private PageSetupDialog pageSetupDialog1;
        private PrintPreviewDialog printPreviewDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem CalenderToolStripMenuItem;
        private ToolStripMenuItem publiceraPåManplanseToolStripMenuItem;
        private ToolStripMenuItem ändraToolStripMenuItem;
        private ToolStripMenuItem egenskaperToolStripMenuItem;
        private ToolStripMenuItem kommentarToolStripMenuItem;
        private ToolTip toolTip2;
    }
}

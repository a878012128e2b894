using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalleTor.Core
{
    internal partial class CalendarPanel : ClientPanel
    {
        private System.ComponentModel.IContainer components;
        private ToolTip toolTip;
        private Button btnExit;
        private Label lblshowLunar;
        private MonthCalendar monthCalendar;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnExit = new System.Windows.Forms.Button();
            this.lblshowLunar = new System.Windows.Forms.Label();
            this.monthCalendar = new System.Windows.Forms.MonthCalendar();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExit.Location = new System.Drawing.Point(236, 187);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 21);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "E&xit";
            this.btnExit.Click += new System.EventHandler(this.BtnExitOnClick);
            // 
            // lblshowLunar
            // 
            this.lblshowLunar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.lblshowLunar.BackColor = System.Drawing.Color.Transparent;
            this.lblshowLunar.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.lblshowLunar.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.lblshowLunar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblshowLunar.Location = new System.Drawing.Point(3, 164);
            this.lblshowLunar.Name = "lblshowLunar";
            this.lblshowLunar.Size = new System.Drawing.Size(221, 12);
            this.lblshowLunar.TabIndex = 3;
            this.lblshowLunar.Text = "<Lunar>";
            // 
            // monthCalendar
            // 
            this.monthCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.monthCalendar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.monthCalendar.Location = new System.Drawing.Point(4, 0);
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.monthCalendar.ShowTodayCircle = false;
            this.monthCalendar.ShowWeekNumbers = true;
            this.monthCalendar.TabIndex = 4;
            this.monthCalendar.TitleBackColor = System.Drawing.Color.Blue;
            this.monthCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.MonthCalendarOnDateSelected);
            // 
            // CalendarPanel
            // 
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblshowLunar);
            this.Controls.Add(this.monthCalendar);
            this.Name = "CalendarPanel";
            this.Size = new System.Drawing.Size(314, 212);
            this.ResumeLayout(false);
        }
    }
}

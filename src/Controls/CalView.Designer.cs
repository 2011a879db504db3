namespace RetroCalendar.Controls
{
    partial class CalView
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblClock;
        private System.Windows.Forms.HScrollBar scrollDate;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panelView;
        private System.Windows.Forms.TextBox txtDayPad;
        private System.Windows.Forms.DateTimePicker dateTimePicker;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblClock = new System.Windows.Forms.Label();
            this.scrollDate = new System.Windows.Forms.HScrollBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panelView = new System.Windows.Forms.Panel();
            this.txtDayPad = new System.Windows.Forms.TextBox();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // lblClock
            // 
            this.lblClock.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClock.Location = new System.Drawing.Point(3, 0);
            this.lblClock.Name = "lblClock";
            this.lblClock.Size = new System.Drawing.Size(100, 23);
            this.lblClock.TabIndex = 1;
            this.lblClock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scrollDate
            // 
            this.scrollDate.Location = new System.Drawing.Point(124, 0);
            this.scrollDate.Name = "scrollDate";
            this.scrollDate.Size = new System.Drawing.Size(33, 23);
            this.scrollDate.TabIndex = 4;
            this.scrollDate.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollDate_Scroll);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panelView
            // 
            this.panelView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelView.Location = new System.Drawing.Point(0, 26);
            this.panelView.Name = "panelView";
            this.panelView.Size = new System.Drawing.Size(447, 334);
            this.panelView.TabIndex = 5;
            // 
            // txtDayPad
            // 
            this.txtDayPad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDayPad.Location = new System.Drawing.Point(0, 366);
            this.txtDayPad.Multiline = true;
            this.txtDayPad.Name = "txtDayPad";
            this.txtDayPad.Size = new System.Drawing.Size(447, 63);
            this.txtDayPad.TabIndex = 6;
            this.txtDayPad.TabStop = false;
            this.txtDayPad.TextChanged += new System.EventHandler(this.txtDayPad_TextChanged);
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePicker.Location = new System.Drawing.Point(160, 0);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(287, 26);
            this.dateTimePicker.TabIndex = 7;
            this.dateTimePicker.TabStop = false;
            this.dateTimePicker.Value = new System.DateTime(2015, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // CalView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.txtDayPad);
            this.Controls.Add(this.panelView);
            this.Controls.Add(this.scrollDate);
            this.Controls.Add(this.lblClock);
            this.Name = "CalView";
            this.Size = new System.Drawing.Size(450, 432);
            this.Load += new System.EventHandler(this.CalView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

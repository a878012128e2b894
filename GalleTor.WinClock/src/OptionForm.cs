/*
 * Displays and edits the clock settings held in the main window's ClockOption. Its controls are
 * filled from that object. The handler for each change writes the new value back and asks the main
 * window to redraw or reload the skin. The constructor must assign mainForm and clockOpt before
 * SetupUIStatus, because assigning control values there raises the same handlers. On OK, the
 * dialog applies the bounds setting and adds or removes the per-user Run registry value so that it
 * matches the auto-start box.
 */
using System;
using System.IO;																		 
using System.Drawing;
using GalleTor.Core;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
namespace GalleTor.WinClock
{
	/// <summary>
	/// Slider, list and date/AM-PM changes are written straight into the shared ClockOption as they
	/// happen, for the live preview. Only CheckBounds and auto-start wait for OK.
	/// </summary>
	public class OptionForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.TrackBar trackBarOpacity;
		public System.Windows.Forms.GroupBox groupBox2;
		public System.Windows.Forms.GroupBox groupBox4;
		public System.Windows.Forms.CheckBox chkBoxShowDate;
		public System.Windows.Forms.CheckBox chkBoxShowAmPm;
		private System.Windows.Forms.TrackBar trackBarMouseEnterOpacity;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.ListBox lstBackGrandImage;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		private CheckBox chkBoxAutoStart;
		public System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TrackBar trackBarSize;
		private System.Windows.Forms.Label lblSize;
		/// <summary>
		/// Per-user Run key. The value holds the full path of the entry assembly.
		/// </summary>
		private	static readonly string StartupRegKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
		private static readonly string StartupValueName = "WinClock";
		private System.Windows.Forms.Label lblOpacityMouseOver;
		private System.Windows.Forms.Label lblOpacity;
		public CheckBox chkBoxCheckBounds;
		
		
		#region Clean up
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		
		#region Windows Forms Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblOpacity = new System.Windows.Forms.Label();
			this.trackBarOpacity = new System.Windows.Forms.TrackBar();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lblOpacityMouseOver = new System.Windows.Forms.Label();
			this.trackBarMouseEnterOpacity = new System.Windows.Forms.TrackBar();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.chkBoxCheckBounds = new System.Windows.Forms.CheckBox();
			this.chkBoxAutoStart = new System.Windows.Forms.CheckBox();
			this.chkBoxShowDate = new System.Windows.Forms.CheckBox();
			this.chkBoxShowAmPm = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.lstBackGrandImage = new System.Windows.Forms.ListBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lblSize = new System.Windows.Forms.Label();
			this.trackBarSize = new System.Windows.Forms.TrackBar();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarMouseEnterOpacity)).BeginInit();
			this.groupBox4.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSize)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.lblOpacity);
			this.groupBox1.Controls.Add(this.trackBarOpacity);
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// lblOpacity
			// 
			this.lblOpacity.AccessibleDescription = null;
			this.lblOpacity.AccessibleName = null;
			resources.ApplyResources(this.lblOpacity, "lblOpacity");
			this.lblOpacity.Font = null;
			this.lblOpacity.Name = "lblOpacity";
			// 
			// trackBarOpacity
			// 
			this.trackBarOpacity.AccessibleDescription = null;
			this.trackBarOpacity.AccessibleName = null;
			resources.ApplyResources(this.trackBarOpacity, "trackBarOpacity");
			this.trackBarOpacity.BackColor = System.Drawing.SystemColors.Control;
			this.trackBarOpacity.BackgroundImage = null;
			this.trackBarOpacity.Font = null;
			this.trackBarOpacity.Maximum = 255;
			this.trackBarOpacity.Name = "trackBarOpacity";
			this.trackBarOpacity.TickFrequency = 10;
			this.trackBarOpacity.Value = 255;
			this.trackBarOpacity.ValueChanged += new System.EventHandler(this.TrackBarOpacityOnValueChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.AccessibleDescription = null;
			this.groupBox2.AccessibleName = null;
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox2.BackgroundImage = null;
			this.groupBox2.Controls.Add(this.lblOpacityMouseOver);
			this.groupBox2.Controls.Add(this.trackBarMouseEnterOpacity);
			this.groupBox2.Font = null;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// lblOpacityMouseOver
			// 
			this.lblOpacityMouseOver.AccessibleDescription = null;
			this.lblOpacityMouseOver.AccessibleName = null;
			resources.ApplyResources(this.lblOpacityMouseOver, "lblOpacityMouseOver");
			this.lblOpacityMouseOver.Font = null;
			this.lblOpacityMouseOver.Name = "lblOpacityMouseOver";
			// 
			// trackBarMouseEnterOpacity
			// 
			this.trackBarMouseEnterOpacity.AccessibleDescription = null;
			this.trackBarMouseEnterOpacity.AccessibleName = null;
			resources.ApplyResources(this.trackBarMouseEnterOpacity, "trackBarMouseEnterOpacity");
			this.trackBarMouseEnterOpacity.BackColor = System.Drawing.SystemColors.Control;
			this.trackBarMouseEnterOpacity.BackgroundImage = null;
			this.trackBarMouseEnterOpacity.Font = null;
			this.trackBarMouseEnterOpacity.Maximum = 255;
			this.trackBarMouseEnterOpacity.Name = "trackBarMouseEnterOpacity";
			this.trackBarMouseEnterOpacity.TickFrequency = 10;
			this.trackBarMouseEnterOpacity.Value = 255;
			this.trackBarMouseEnterOpacity.ValueChanged += new System.EventHandler(this.TrackBarOpacityOnValueChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.AccessibleDescription = null;
			this.groupBox4.AccessibleName = null;
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox4.BackgroundImage = null;
			this.groupBox4.Controls.Add(this.chkBoxCheckBounds);
			this.groupBox4.Controls.Add(this.chkBoxAutoStart);
			this.groupBox4.Controls.Add(this.chkBoxShowDate);
			this.groupBox4.Controls.Add(this.chkBoxShowAmPm);
			this.groupBox4.Font = null;
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// chkBoxCheckBounds
			// 
			this.chkBoxCheckBounds.AccessibleDescription = null;
			this.chkBoxCheckBounds.AccessibleName = null;
			resources.ApplyResources(this.chkBoxCheckBounds, "chkBoxCheckBounds");
			this.chkBoxCheckBounds.BackColor = System.Drawing.SystemColors.Control;
			this.chkBoxCheckBounds.BackgroundImage = null;
			this.chkBoxCheckBounds.Font = null;
			this.chkBoxCheckBounds.Name = "chkBoxCheckBounds";
			this.chkBoxCheckBounds.UseVisualStyleBackColor = false;
			// 
			// chkBoxAutoStart
			// 
			this.chkBoxAutoStart.AccessibleDescription = null;
			this.chkBoxAutoStart.AccessibleName = null;
			resources.ApplyResources(this.chkBoxAutoStart, "chkBoxAutoStart");
			this.chkBoxAutoStart.BackColor = System.Drawing.SystemColors.Control;
			this.chkBoxAutoStart.BackgroundImage = null;
			this.chkBoxAutoStart.Font = null;
			this.chkBoxAutoStart.Name = "chkBoxAutoStart";
			this.chkBoxAutoStart.UseVisualStyleBackColor = false;
			// 
			// chkBoxShowDate
			// 
			this.chkBoxShowDate.AccessibleDescription = null;
			this.chkBoxShowDate.AccessibleName = null;
			resources.ApplyResources(this.chkBoxShowDate, "chkBoxShowDate");
			this.chkBoxShowDate.BackColor = System.Drawing.SystemColors.Control;
			this.chkBoxShowDate.BackgroundImage = null;
			this.chkBoxShowDate.Font = null;
			this.chkBoxShowDate.Name = "chkBoxShowDate";
			this.chkBoxShowDate.UseVisualStyleBackColor = false;
			this.chkBoxShowDate.CheckedChanged += new System.EventHandler(this.CheckBoxShowDateOnCheckedChanged);
			// 
			// chkBoxShowAmPm
			// 
			this.chkBoxShowAmPm.AccessibleDescription = null;
			this.chkBoxShowAmPm.AccessibleName = null;
			resources.ApplyResources(this.chkBoxShowAmPm, "chkBoxShowAmPm");
			this.chkBoxShowAmPm.BackColor = System.Drawing.SystemColors.Control;
			this.chkBoxShowAmPm.BackgroundImage = null;
			this.chkBoxShowAmPm.Font = null;
			this.chkBoxShowAmPm.Name = "chkBoxShowAmPm";
			this.chkBoxShowAmPm.UseVisualStyleBackColor = false;
			this.chkBoxShowAmPm.CheckedChanged += new System.EventHandler(this.CheckBoxShowDateOnCheckedChanged);
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.BackgroundImage = null;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new System.EventHandler(this.BtnOKOnClick);
			// 
			// groupBox6
			// 
			this.groupBox6.AccessibleDescription = null;
			this.groupBox6.AccessibleName = null;
			resources.ApplyResources(this.groupBox6, "groupBox6");
			this.groupBox6.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox6.BackgroundImage = null;
			this.groupBox6.Controls.Add(this.lstBackGrandImage);
			this.groupBox6.Font = null;
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			// 
			// lstBackGrandImage
			// 
			this.lstBackGrandImage.AccessibleDescription = null;
			this.lstBackGrandImage.AccessibleName = null;
			resources.ApplyResources(this.lstBackGrandImage, "lstBackGrandImage");
			this.lstBackGrandImage.BackColor = System.Drawing.Color.White;
			this.lstBackGrandImage.BackgroundImage = null;
			this.lstBackGrandImage.Font = null;
			this.lstBackGrandImage.Name = "lstBackGrandImage";
			this.lstBackGrandImage.SelectedIndexChanged += new System.EventHandler(this.LstBackGrandImageOnSelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = null;
			this.btnCancel.AccessibleName = null;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.BackgroundImage = null;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			// 
			// groupBox3
			// 
			this.groupBox3.AccessibleDescription = null;
			this.groupBox3.AccessibleName = null;
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox3.BackgroundImage = null;
			this.groupBox3.Controls.Add(this.lblSize);
			this.groupBox3.Controls.Add(this.trackBarSize);
			this.groupBox3.Font = null;
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// lblSize
			// 
			this.lblSize.AccessibleDescription = null;
			this.lblSize.AccessibleName = null;
			resources.ApplyResources(this.lblSize, "lblSize");
			this.lblSize.Font = null;
			this.lblSize.Name = "lblSize";
			// 
			// trackBarSize
			// 
			this.trackBarSize.AccessibleDescription = null;
			this.trackBarSize.AccessibleName = null;
			resources.ApplyResources(this.trackBarSize, "trackBarSize");
			this.trackBarSize.BackColor = System.Drawing.SystemColors.Control;
			this.trackBarSize.BackgroundImage = null;
			this.trackBarSize.Font = null;
			this.trackBarSize.Maximum = 300;
			this.trackBarSize.Minimum = 50;
			this.trackBarSize.Name = "trackBarSize";
			this.trackBarSize.TickFrequency = 10;
			this.trackBarSize.Value = 100;
			this.trackBarSize.ValueChanged += new System.EventHandler(this.TrackBarSizeOnValueChanged);
			// 
			// OptionForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = null;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarMouseEnterOpacity)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSize)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		
		private MainForm mainForm;
		/// <summary>时钟状态信息</summary>
		/// <remarks>由主窗口进行绘制</remarks>
		private ClockOption clockOpt;
		
		/// <summary>
		/// Only takes the option object's reference from mainForm. Every edit made here changes the
		/// instance the main window draws from.
		/// </summary>
		public OptionForm(MainForm mainForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			//
			// Let the form support the dialog box keys
			//
			CancelButton = btnCancel;
			// Enter runs BtnOKOnClick, and the button's DialogResult of OK then closes the dialog.
			// Escape uses btnCancel's DialogResult of Cancel and runs no handler.
			AcceptButton = btnOK;
			
			// Both fields are set before SetupUIStatus. Its control assignments call handlers that
			// dereference them.
			this.mainForm = mainForm;
			this.clockOpt = mainForm.ClockOption;
			
			//
			// Load resources
			SetupUIStatus();
		}
		
		private void SetupUIStatus()
		{
			// load skin
			LoadImage( Path.Combine(MainForm.AppPath,"Images"));
			
			// These assignments raise CheckedChanged only when the value differs from the designer
			// default. The handler then writes the same value back.
			chkBoxShowDate.Checked = clockOpt.ShowDate;
			chkBoxShowAmPm.Checked = clockOpt.ShowAmPm;
			
			// TrackBar.Value throws outside Minimum..Maximum. Opacity is 0-255, and size needs a
			// SizeFactor of 0.5-3.0 (1.5 gives 150).
			trackBarOpacity.Value = clockOpt.Opacity;
			// TrackBar raises ValueChanged only when the value changes. A stored 255 leaves the
			// label text from resources. If both opacities differ from 255, PreviewOpacity ends up
			// as MouseEnterOpacity, because that slider is assigned second.
			trackBarMouseEnterOpacity.Value = clockOpt.MouseEnterOpacity;
			// The cast truncates. A factor of 1.499 gives 149 rather than 150.
			trackBarSize.Value = (int)(clockOpt.SizeFactor * 100);
			
			// A match fires SelectedIndexChanged, which writes the same name back and reloads the
			// skin. With no match nothing is selected.
			SetSelectedItemByText(clockOpt.Filename);
			
			//Auto start
			chkBoxAutoStart.Checked = IsProgramAutoStartNow();
			
			chkBoxCheckBounds.Checked = clockOpt.CheckBounds;
		}
		
		/// <summary>Gets the setting: does the program start with Windows</summary>
		/// <remarks>该方法并不彻底,如果存放程序的路径名不一样,将返回false</remarks>
		/// <returns></returns>
		private bool IsProgramAutoStartNow()
		{
			//读取注册表
			RegistryKey reg = Registry.CurrentUser.OpenSubKey(StartupRegKeyPath,false);
			object value = reg.GetValue( StartupValueName );
			reg.Close();
			if(value != null)
			{
				string executablePath = value.ToString();
				//路径名一样就说明是开始启动的
				if(executablePath.Equals( System.Reflection.Assembly.GetEntryAssembly().Location,
				                           StringComparison.CurrentCultureIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
		
		#region image/cover skin
		//加载图片
		private void LoadImage(string path)
		{
			if(!Directory.Exists(path))
			{
				return;
			}
			//无刷新
			lstBackGrandImage.BeginUpdate();
			try{
				string[] files = Directory.GetFiles( path );
				string  extension,filename;
				foreach(string file in files)
				{
					extension = Path.GetExtension(file);
					// Only .png files are listed, matched case-insensitively, and only by file
					// name. The folder path is re-added when the name is used.
					if(!String.IsNullOrEmpty(extension) && extension.Equals(".png",StringComparison.CurrentCultureIgnoreCase) )
					{
						filename = Path.GetFileName(file);
						lstBackGrandImage.Items.Add(filename);
					}
				}
			}finally{
				lstBackGrandImage.EndUpdate();
			}
		}
		#endregion
		
		#region UI action handler
		private void TrackBarOpacityOnValueChanged(object sender, EventArgs e)
		{
			if(ReferenceEquals(sender,trackBarOpacity))
			{
				// The slider range of 0-255 fits a byte, so the cast keeps the value.
				clockOpt.Opacity  = (byte)trackBarOpacity.Value;
				// The preview shows whichever slider moved last.
				clockOpt.PreviewOpacity = clockOpt.Opacity;
				lblOpacity.Text = clockOpt.Opacity.ToString();
			}else
			if(ReferenceEquals(sender,trackBarMouseEnterOpacity))
			{
				clockOpt.MouseEnterOpacity = (byte)trackBarMouseEnterOpacity.Value;
				clockOpt.PreviewOpacity = clockOpt.MouseEnterOpacity;
				lblOpacityMouseOver.Text = clockOpt.MouseEnterOpacity.ToString();
			}
			// Runs for either slider, so each move redraws the clock once.
			mainForm.RefreshWindow();
		}
		
		void TrackBarSizeOnValueChanged(object sender, EventArgs e)
		{
			// 150 on the slider gives a factor of 1.5.
			clockOpt.SizeFactor = trackBarSize.Value/100.0;
			// The label shows the raw slider value. A value of 150 shows as "150%".
			lblSize.Text = String.Format("{0}%",trackBarSize.Value);
			mainForm.RefreshWindow();
		}

		private void LstBackGrandImageOnSelectedIndexChanged(object sender, EventArgs e)
		{
			// Stores only the listed file name. The skin is reloaded right away for the preview.
			clockOpt.Filename = lstBackGrandImage.SelectedItem.ToString();
			mainForm.RefreshSkin();
		}
		
		/// <summary>修改注册表,以决定开机时是否自动启动</summary>
		/// <remarks>Should the program start with Windows</remarks>
		void BtnOKOnClick(object sender, EventArgs e)
		{
			clockOpt.CheckBounds = chkBoxCheckBounds.Checked;
			
			// The registry is written only when the wanted state differs from the current one. The
			// false argument to DeleteValue keeps a missing value from throwing.
			bool isAutoStart = IsProgramAutoStartNow();
			if(chkBoxAutoStart.Checked)
			{
					if(!isAutoStart){
						// CreateSubKey opens the Run key, or creates it if it is absent. It stores
						// the same entry assembly path that IsProgramAutoStartNow compares
						// against, so the next check returns true.
						RegistryKey reg = Registry.CurrentUser.CreateSubKey(StartupRegKeyPath,RegistryKeyPermissionCheck.ReadWriteSubTree);
						reg.SetValue(StartupValueName,
						             System.Reflection.Assembly.GetEntryAssembly().Location,
						             RegistryValueKind.String);
						reg.Close();
					}
			}else{
				if(isAutoStart){
					// The key is opened writable, which DeleteValue requires.
					RegistryKey reg = Registry.CurrentUser.OpenSubKey(StartupRegKeyPath,true);
					reg.DeleteValue(StartupValueName,false);
					reg.Close();
				}
		}
		}
		
		private void CheckBoxShowDateOnCheckedChanged(object sender, EventArgs e)
		{
			//此时sender肯定是checkBox,鸭子法
			CheckBox checkBox = (CheckBox) sender;
			// The date and AM/PM boxes share this handler. The sender tells which option to set.
			// The change goes to clockOpt without a redraw call.
			if(ReferenceEquals(checkBox , chkBoxShowDate)){
				clockOpt.ShowDate = checkBox.Checked;
			}else
			if(ReferenceEquals(checkBox , chkBoxShowAmPm)){
				clockOpt.ShowAmPm = checkBox.Checked;
			}
		}
		#endregion
		
		void SetSelectedItemByText(string text)
		{
			// The search is linear and case-insensitive, and the first match wins. Setting
			// SelectedItem raises SelectedIndexChanged.
			foreach(object item in lstBackGrandImage.Items)
			{
				if(String.Equals(item.ToString(), text , StringComparison.CurrentCultureIgnoreCase))
				{
					lstBackGrandImage.SelectedItem = item;
					return;
				}
			}
		}
	}
}

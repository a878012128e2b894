/*
 * A dialog that edits one reminder in remindOperate.RemindDataList: index -1 appends a new entry,
 * and any other index replaces the entry at that place. The constructor builds the controls,
 * points the file dialogs at the application folder, and then InitForm fills the controls from the
 * stored entry. OK runs CheckRemindEvent, turns the mode and pickers into one time string with
 * GetDateInfo, and writes the entry back. InitForm splits that same string on spaces, so both
 * methods must agree on the segment order for each mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using GalleTor.Core;

namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of RemindOptionForm.
	/// </summary>
	public class RemindOptionForm : Form
	{
		Button btnOK;
		Button btnCancel;
		TabControl tcRemind;
		TabPage tpRemind;
		TabPage tpEvent;
		CheckedListBox chkListWeek;
		DateTimePicker dtpDate;
		ComboBox cbMode;
        Label labelTime;
        Label lblMode;
		TextBox tbTitle;
		Label labelTitle;
		CheckBox chkBoxCloseComputer;
		CheckBox chkBoxPlaySound;
		Label lblText;
		TextBox tbText;
		private System.ComponentModel.Container components;
		CheckBox chkBoxShowMsg;
		Button btnSelectPrgPath;
		Button btnSelectSoundPath;
		OpenFileDialog openFileDialogPrgPath;
		OpenFileDialog openFileDialogSoundPath;
		TextBox tbSoundPath;
		TextBox tbProgramPath;
		DateTimePicker dtpTime;
		CheckBox chkBoxExecutePgm;
		/// <summary>
		/// -1 means a new reminder; a value of 0 or more is the place of the edited entry, read by
		/// InitForm and BtnOKOnClick.
		/// </summary>
		int indexOfData;
		/// <summary>
		/// Supplies the entry that is loaded and receives the saved entry; the dialog changes its
		/// list directly instead of returning a value.
		/// </summary>
		RemindOperate remindOperate;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 窗口初始化，添加所有的控件，并初始化各个控件的属性
		/// </summary>
		private void InitializeComponent() {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemindOptionForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tcRemind = new System.Windows.Forms.TabControl();
            this.tpRemind = new System.Windows.Forms.TabPage();
            this.chkListWeek = new System.Windows.Forms.CheckedListBox();
            this.dtpTime = new System.Windows.Forms.DateTimePicker();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.labelTime = new System.Windows.Forms.Label();
            this.lblMode = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.tpEvent = new System.Windows.Forms.TabPage();
            this.tbSoundPath = new System.Windows.Forms.TextBox();
            this.btnSelectPrgPath = new System.Windows.Forms.Button();
            this.btnSelectSoundPath = new System.Windows.Forms.Button();
            this.chkBoxExecutePgm = new System.Windows.Forms.CheckBox();
            this.chkBoxCloseComputer = new System.Windows.Forms.CheckBox();
            this.chkBoxPlaySound = new System.Windows.Forms.CheckBox();
            this.chkBoxShowMsg = new System.Windows.Forms.CheckBox();
            this.lblText = new System.Windows.Forms.Label();
            this.tbText = new System.Windows.Forms.TextBox();
            this.tbProgramPath = new System.Windows.Forms.TextBox();
            this.openFileDialogPrgPath = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogSoundPath = new System.Windows.Forms.OpenFileDialog();
            this.tcRemind.SuspendLayout();
            this.tpRemind.SuspendLayout();
            this.tpEvent.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.BtnOKOnClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelOnClick);
            // 
            // tcRemind
            // 
            this.tcRemind.Controls.Add(this.tpRemind);
            this.tcRemind.Controls.Add(this.tpEvent);
            resources.ApplyResources(this.tcRemind, "tcRemind");
            this.tcRemind.Name = "tcRemind";
            this.tcRemind.SelectedIndex = 0;
            // 
            // tpRemind
            // 
            this.tpRemind.Controls.Add(this.chkListWeek);
            this.tpRemind.Controls.Add(this.dtpTime);
            this.tpRemind.Controls.Add(this.dtpDate);
            this.tpRemind.Controls.Add(this.tbTitle);
            this.tpRemind.Controls.Add(this.cbMode);
            this.tpRemind.Controls.Add(this.labelTime);
            this.tpRemind.Controls.Add(this.lblMode);
            this.tpRemind.Controls.Add(this.labelTitle);
            resources.ApplyResources(this.tpRemind, "tpRemind");
            this.tpRemind.Name = "tpRemind";
            // 
            // chkListWeek
            // 
            this.chkListWeek.CheckOnClick = true;
            this.chkListWeek.Items.AddRange(new object[] {
            resources.GetString("chkListWeek.Items"),
            resources.GetString("chkListWeek.Items1"),
            resources.GetString("chkListWeek.Items2"),
            resources.GetString("chkListWeek.Items3"),
            resources.GetString("chkListWeek.Items4"),
            resources.GetString("chkListWeek.Items5"),
            resources.GetString("chkListWeek.Items6")});
            resources.ApplyResources(this.chkListWeek, "chkListWeek");
            this.chkListWeek.Name = "chkListWeek";
            this.chkListWeek.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ChkListWeekOnItemCheck);
            // 
            // dtpTime
            // 
            resources.ApplyResources(this.dtpTime, "dtpTime");
            this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            // 
            // dtpDate
            // 
            resources.ApplyResources(this.dtpDate, "dtpDate");
            this.dtpDate.Name = "dtpDate";
            // 
            // tbTitle
            // 
            resources.ApplyResources(this.tbTitle, "tbTitle");
            this.tbTitle.Name = "tbTitle";
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.Items.AddRange(new object[] {
            resources.GetString("cbMode.Items"),
            resources.GetString("cbMode.Items1"),
            resources.GetString("cbMode.Items2"),
            resources.GetString("cbMode.Items3"),
            resources.GetString("cbMode.Items4")});
            resources.ApplyResources(this.cbMode, "cbMode");
            this.cbMode.Name = "cbMode";
            this.cbMode.SelectedIndexChanged += new System.EventHandler(this.CbModeOnSelectedIndexChanged);
            // 
            // labelTime
            // 
            resources.ApplyResources(this.labelTime, "labelTime");
            this.labelTime.Name = "labelTime";
            // 
            // lblMode
            // 
            resources.ApplyResources(this.lblMode, "lblMode");
            this.lblMode.Name = "lblMode";
            // 
            // labelTitle
            // 
            this.labelTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // tpEvent
            // 
            this.tpEvent.Controls.Add(this.tbSoundPath);
            this.tpEvent.Controls.Add(this.btnSelectPrgPath);
            this.tpEvent.Controls.Add(this.btnSelectSoundPath);
            this.tpEvent.Controls.Add(this.chkBoxExecutePgm);
            this.tpEvent.Controls.Add(this.chkBoxCloseComputer);
            this.tpEvent.Controls.Add(this.chkBoxPlaySound);
            this.tpEvent.Controls.Add(this.chkBoxShowMsg);
            this.tpEvent.Controls.Add(this.lblText);
            this.tpEvent.Controls.Add(this.tbText);
            this.tpEvent.Controls.Add(this.tbProgramPath);
            resources.ApplyResources(this.tpEvent, "tpEvent");
            this.tpEvent.Name = "tpEvent";
            // 
            // tbSoundPath
            // 
            this.tbSoundPath.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbSoundPath, "tbSoundPath");
            this.tbSoundPath.Name = "tbSoundPath";
            this.tbSoundPath.ReadOnly = true;
            // 
            // btnSelectPrgPath
            // 
            resources.ApplyResources(this.btnSelectPrgPath, "btnSelectPrgPath");
            this.btnSelectPrgPath.Name = "btnSelectPrgPath";
            this.btnSelectPrgPath.Click += new System.EventHandler(this.BtnSelectPrgPathOnClick);
            // 
            // btnSelectSoundPath
            // 
            resources.ApplyResources(this.btnSelectSoundPath, "btnSelectSoundPath");
            this.btnSelectSoundPath.Name = "btnSelectSoundPath";
            this.btnSelectSoundPath.Click += new System.EventHandler(this.BtnSelectSoundPathOnClick);
            // 
            // chkBoxExecutePgm
            // 
            resources.ApplyResources(this.chkBoxExecutePgm, "chkBoxExecutePgm");
            this.chkBoxExecutePgm.Name = "chkBoxExecutePgm";
            this.chkBoxExecutePgm.CheckedChanged += new System.EventHandler(this.ChkBoxExecutePgmOnCheckedChanged);
            // 
            // chkBoxCloseComputer
            // 
            resources.ApplyResources(this.chkBoxCloseComputer, "chkBoxCloseComputer");
            this.chkBoxCloseComputer.Name = "chkBoxCloseComputer";
            this.chkBoxCloseComputer.CheckedChanged += new System.EventHandler(this.ChkBoxCloseComputerOnCheckedChanged);
            // 
            // chkBoxPlaySound
            // 
            resources.ApplyResources(this.chkBoxPlaySound, "chkBoxPlaySound");
            this.chkBoxPlaySound.Name = "chkBoxPlaySound";
            this.chkBoxPlaySound.CheckedChanged += new System.EventHandler(this.ChkBoxPlaySoundOnCheckedChanged);
            // 
            // chkBoxShowMsg
            // 
            this.chkBoxShowMsg.Checked = true;
            this.chkBoxShowMsg.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkBoxShowMsg, "chkBoxShowMsg");
            this.chkBoxShowMsg.Name = "chkBoxShowMsg";
            this.chkBoxShowMsg.CheckedChanged += new System.EventHandler(this.ChkBoxShowMsgOnCheckedChanged);
            // 
            // lblText
            // 
            resources.ApplyResources(this.lblText, "lblText");
            this.lblText.Name = "lblText";
            // 
            // tbText
            // 
            resources.ApplyResources(this.tbText, "tbText");
            this.tbText.Name = "tbText";
            // 
            // tbProgramPath
            // 
            this.tbProgramPath.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbProgramPath, "tbProgramPath");
            this.tbProgramPath.Name = "tbProgramPath";
            this.tbProgramPath.ReadOnly = true;
            // 
            // openFileDialogPrgPath
            // 
            resources.ApplyResources(this.openFileDialogPrgPath, "openFileDialogPrgPath");
            this.openFileDialogPrgPath.InitialDirectory = @"C:\";
            // 
            // openFileDialogSoundPath
            // 
            resources.ApplyResources(this.openFileDialogSoundPath, "openFileDialogSoundPath");
            this.openFileDialogSoundPath.InitialDirectory = @"C:\";
            // 
            // RemindOptionForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tcRemind);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemindOptionForm";
            this.ShowInTaskbar = false;
            this.tcRemind.ResumeLayout(false);
            this.tpRemind.ResumeLayout(false);
            this.tpRemind.PerformLayout();
            this.tpEvent.ResumeLayout(false);
            this.tpEvent.PerformLayout();
            this.ResumeLayout(false);
        }
		
		/// <summary>
		/// 初始化窗口的构造函数，该函数会调用函数InitializeComponent来初始化窗口中的所有控件
		/// </summary>
		/// <param name="rmdOperate">提供该窗口的数据源</param>
		/// <param name="index">传入的值为-1时创建一个新的提醒事项，值大于等于0时为编辑已有的提醒事项</param>
		public RemindOptionForm(RemindOperate rmdOperate, int index)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// This runs after InitializeComponent, so these folders replace the C:\ start folders
			// set there.
			string dir = Path.Combine(MainForm.AppPath, "Sounds");
			openFileDialogPrgPath.InitialDirectory = MainForm.AppPath;
			if(Directory.Exists(dir)) {
				openFileDialogSoundPath.InitialDirectory = dir;
			} else {
				openFileDialogSoundPath.InitialDirectory = MainForm.AppPath;
			}
			
			remindOperate = rmdOperate;
			indexOfData = index;
			
			// InitForm reads indexOfData and remindOperate, so it has to run after both are
			// assigned.
			InitForm();
		}
		
		protected override void OnLoad(EventArgs e)
		{
			// InitForm fires the CheckedChanged handlers only for boxes whose value changes, so
			// the enabled state is applied here once for every box; for example, the sound box of
			// a new reminder stays unchecked and its handler never runs.
			tbText.Enabled = chkBoxShowMsg.Checked;
			tbSoundPath.Enabled = chkBoxPlaySound.Checked;
			btnSelectSoundPath.Enabled = chkBoxPlaySound.Checked;
			tbProgramPath.Enabled = chkBoxExecutePgm.Checked;
			btnSelectPrgPath.Enabled = chkBoxExecutePgm.Checked;
			
			base.OnLoad(e);
		}

		void BtnCancelOnClick(object sender, EventArgs e)
		{
			// 
			// When user pressed Cancel, we just quit.
			// 
			Close();
		}
		
		/// <summary>
		/// 改变提醒模式时,能够对时间控件日期显示与否进行更改
		/// </summary>
		void CbModeOnSelectedIndexChanged(object sender, EventArgs e)
		{
			// Mode 4 replaces the date picker with the weekday list; mode 1 keeps the date visible
			// but disabled, because GetDateInfo stores only the time for it.
			dtpDate.Visible = (cbMode.SelectedIndex != 4);
			chkListWeek.Visible = (cbMode.SelectedIndex == 4) ;
			dtpDate.Enabled = (cbMode.SelectedIndex != 1);
		}

		void BtnOKOnClick(object sender, EventArgs e)
		{
			// When the check fails, nothing is saved and the dialog stays open.
			if(CheckRemindEvent()) {
				RemindData data = new RemindData();
				data.remindTitle = tbTitle.Text;
				// The mode is stored as the displayed item text, and InitForm finds it again by its
				// place in either language's list, so the stored mode follows the localized
				// resource strings.
				data.remindMode = cbMode.SelectedItem.ToString();
				data.remindTime = GetDateInfo();
				data.showMessage = chkBoxShowMsg.Checked;
				data.executeprogram = chkBoxExecutePgm.Checked;
				data.playSound = chkBoxPlaySound.Checked;
				data.closeComputer = chkBoxCloseComputer.Checked;
				data.remindText = tbText.Text;
				data.programPath = tbProgramPath.Text;
				data.musicPath = tbSoundPath.Text;
				
				// An edit replaces the whole entry instead of changing its fields.
				if(indexOfData == -1) {
					remindOperate.RemindDataList.Add(data);
				} else {
					remindOperate.RemindDataList[indexOfData] = data;
				}
				
				// Setting DialogResult closes a modal dialog and reports OK to its caller.
				this.DialogResult = DialogResult.OK;
			}
		}
		
		void ChkBoxShowMsgOnCheckedChanged(object sender, EventArgs e)
		{
			tbText.Enabled = chkBoxShowMsg.Checked;
		}
		
		void ChkBoxPlaySoundOnCheckedChanged(object sender, EventArgs e)
		{
			tbSoundPath.Enabled = chkBoxPlaySound.Checked;
			btnSelectSoundPath.Enabled = chkBoxPlaySound.Checked;
		}
		
		void ChkBoxExecutePgmOnCheckedChanged(object sender, EventArgs e)
		{
			tbProgramPath.Enabled = chkBoxExecutePgm.Checked;
			btnSelectPrgPath.Enabled = chkBoxExecutePgm.Checked;
		}
		
		void ChkBoxCloseComputerOnCheckedChanged(object sender, EventArgs e)
		{
			// Shutting down excludes the other three actions. Unchecking this box enables them
			// again but leaves them unchecked.
			if(chkBoxCloseComputer.Checked) {
				chkBoxShowMsg.Checked = false;
				chkBoxExecutePgm.Checked = false;
				chkBoxPlaySound.Checked = false;
			}
			
			// Setting Checked above also runs their own handlers, but every dependent control is
			// derived here again so that the unchecked case is covered too.
			tbText.Enabled = chkBoxShowMsg.Checked;
			chkBoxShowMsg.Enabled = !chkBoxCloseComputer.Checked;
			chkBoxExecutePgm.Enabled = !chkBoxCloseComputer.Checked;
			chkBoxPlaySound.Enabled = !chkBoxCloseComputer.Checked;
			tbSoundPath.Enabled = chkBoxPlaySound.Checked;
			tbProgramPath.Enabled = chkBoxExecutePgm.Checked;
			btnSelectSoundPath.Enabled = chkBoxPlaySound.Checked;
			btnSelectPrgPath.Enabled = chkBoxExecutePgm.Checked;
		}
		
		void BtnSelectSoundPathOnClick(object sender, EventArgs e)
		{
			// A cancelled dialog keeps the old path; the path box is read-only, so this button is
			// the only way to set it.
			if(openFileDialogSoundPath.ShowDialog() == DialogResult.OK) {
				tbSoundPath.Text = openFileDialogSoundPath.FileName;
			}
		}
		
		void BtnSelectPrgPathOnClick(object sender, EventArgs e)
		{
			if(openFileDialogPrgPath.ShowDialog() == DialogResult.OK) {
				tbProgramPath.Text = openFileDialogPrgPath.FileName;
			}
		}
		
		/// <summary>
		/// Keeps the weekday list single-choice. ItemCheck fires before the new state applies, so
		/// the item being checked is not yet in CheckedIndices. The indices are copied because
		/// unchecking changes that collection during the loop. Each uncheck raises ItemCheck again
		/// with NewValue Unchecked, which skips the branch. Clearing the only checked item is
		/// allowed, and CheckRemindEvent reports the empty list.
		/// </summary>
		void ChkListWeekOnItemCheck(object sender, ItemCheckEventArgs e)
		{
			if(chkListWeek.CheckedIndices.Count > 0 && e.NewValue == CheckState.Checked) {
				foreach (int indexChecked in new System.Collections.ArrayList(chkListWeek.CheckedIndices))
				{
					if(e.Index != indexChecked) {
						chkListWeek.SetItemCheckState(indexChecked, CheckState.Unchecked);
					}
				}
			}
		}
		
		/// <summary>
		/// Builds the stored time string from the mode: mode 0 gives the full date then the time, 1
		/// the time alone, 2 the day then the time, 3 the month and day then the time, and 4 the
		/// time then the weekday text. With no mode selected the result is null.
		/// </summary>
		string GetDateInfo() {
			DateTime dateInfo = dtpDate.Value;
			string time = dtpTime.Value.ToString(RemindOperate.TimeFmt);
			string info = null;
			switch (cbMode.SelectedIndex)
			{
				case 0:
					info = dateInfo.ToString(RemindOperate.YearMonthDayFmt) + " " + time;
					break;
					
				//Every Day
				case 1:
					info = time;
					break;
					
				//Every Month
				case 2:
					info =  dateInfo.ToString(RemindOperate.DayFmt) + " " + time;
					break;
					
				case 3:
					info =  dateInfo.ToString(RemindOperate.MonthDayFmt) + " " + time;
					break;
					
				case 4:
					// CheckRemindEvent has already made sure that one weekday is checked, and the
					// list allows only one.
					info = string.Format("{0} {1}", time, chkListWeek.CheckedItems[0]);
					break;
					
				default:
					break;
			}
			
			return info;
		}
		
		
		void InitForm() {
			if(indexOfData == -1) {
				// A new reminder starts in mode 0 with the first weekday checked, so switching to
				// mode 4 already has a day chosen.
				cbMode.SelectedIndex = 0;
				chkListWeek.SetItemCheckState(0, CheckState.Checked);
			} else { // index >= 0
				RemindData rmd = remindOperate.RemindDataList[indexOfData];
				tbTitle.Text = rmd.remindTitle;
				// The mode is looked up by text under both languages, so entries saved in either
				// language load.
				cbMode.SelectedIndex = IndexInAnyLanguage("cbMode.Items", cbMode.Items.Count, rmd.remindMode);
				chkBoxShowMsg.Checked = rmd.showMessage;
				chkBoxExecutePgm.Checked = rmd.executeprogram;
				chkBoxPlaySound.Checked = rmd.playSound;
				// The shutdown box is set last. When it is true, its handler clears the three
				// boxes above; set earlier, those later assignments could check boxes it has
				// disabled.
				chkBoxCloseComputer.Checked = rmd.closeComputer;
				tbText.Text = rmd.remindText;
				tbProgramPath.Text = rmd.programPath;
				tbSoundPath.Text = rmd.musicPath;
				
				// Weekday entries are stored as the time followed by the weekday, so the day is
				// segment 1 here.
				if(cbMode.SelectedIndex == 4) {
					string[] strDataSeg = rmd.remindTime.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
					if(strDataSeg.Length == 2) {
						string strDay = strDataSeg[1];
						int index = IndexInAnyLanguage("chkListWeek.Items", chkListWeek.Items.Count, strDay);
						chkListWeek.SetItemCheckState(index, CheckState.Checked);
						
						string strTime = strDataSeg[0];
						dtpTime.Value = DateTime.Parse(strTime);
					}
				} else if(cbMode.SelectedIndex == 2) {
					// Monthly entries are stored as the day followed by the time, the reverse of
					// weekday entries.
					string[] strDataSeg = rmd.remindTime.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
					if(strDataSeg.Length == 2) {
						string strDay = strDataSeg[0];
						// The monthly form stores only the day. It is shown in the picker's month,
						// or in the next month that has that day.
						DateTime month = dtpDate.Value;
						// Example: with the picker in February (28 or 29 days) and a stored day of
						// 31, the loop moves on to March, which has 31 days.
						while(DateTime.DaysInMonth(month.Year, month.Month) < int.Parse(strDay)) {
							month = month.AddMonths(1);
						}
						dtpDate.Value = new DateTime(month.Year, month.Month, int.Parse(strDay));
						
						string strTime = strDataSeg[1];
						dtpTime.Value = DateTime.Parse(strTime);
					}
				} else {
					// In modes 0, 1 and 3 the time is the last segment. A second segment is the
					// date in either the full or the month-day format; mode 1 has no date, so the
					// picker keeps its value.
					string[] strDataSeg = rmd.remindTime.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
					if(strDataSeg.Length > 0) {
						string strTime = strDataSeg[strDataSeg.Length - 1];
						dtpTime.Value = DateTime.Parse(strTime);
						if(strDataSeg.Length == 2) {
							string strDate = strDataSeg[0];
							dtpDate.Value = DateTime.ParseExact(strDate, new string[]{RemindOperate.YearMonthDayFmt, RemindOperate.MonthDayFmt},
							                                    CultureInfo.InvariantCulture, DateTimeStyles.None);
						}
					}
				}
			}
		}//end InitForm()
		
		/// <summary>
		/// The place of a mode or day name, saved under either language of the language menu, in
		/// the list that the resource key fills; -1 when it is in neither.
		/// </summary>
		int IndexInAnyLanguage(string key, int count, string text) {
			// Item keys follow the designer pattern: the first item uses the bare key and later
			// ones append their place, so for key "cbMode.Items" and i = 2 the lookup is
			// "cbMode.Items2". en-US is tried before zh-CHS, and the first match wins.
			ComponentResourceManager resources = new ComponentResourceManager(typeof(RemindOptionForm));
			foreach (string language in new string[]{"en-US", "zh-CHS"}) {
				for (int i = 0; i < count; i++) {
					if(text == resources.GetString(i == 0 ? key : key + i, new CultureInfo(language))) {
						return i;
					}
				}
			}
			return -1;
		}
		
		bool CheckRemindEvent() {
			// A reminder needs at least one action, or it would do nothing when it fires.
			if(!chkBoxShowMsg.Checked && !chkBoxExecutePgm.Checked && !chkBoxPlaySound.Checked && !chkBoxCloseComputer.Checked) {
				MessageBox.Show(ResourceService.GetString("GalleTor.WinClock.RemindOptionForm.AtLeastChoseOne"), ResourceService.GetString("Global.MessageBoxTitle"),
				             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			
			// Only weekday mode reads the weekday list, whichever tab is showing.
			if(cbMode.SelectedIndex == 4 && chkListWeek.CheckedIndices.Count == 0) {
				// Without this check, GetDateInfo would read CheckedItems[0] from an empty list.
				MessageBox.Show(ResourceService.GetString("GalleTor.WinClock.RemindOptionForm.WhichDay"), ResourceService.GetString("Global.MessageBoxTitle"),
				             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			
			return true;
		}
	}//end RemindOptionForm
}

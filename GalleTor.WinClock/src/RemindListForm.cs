/*
 * Lists the reminders held by a RemindOperate in a three-column list view and lets the user add,
 * edit, delete or test them. Add and edit open RemindOptionForm as a modal dialog that writes into
 * RemindDataList, and the view is rebuilt only when that dialog returns OK. Rows stay in
 * RemindDataList order, so a selected row index also serves as the list index. Deletes change
 * RemindDataList right away, so OK and Cancel both just close the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using GalleTor.Core;

namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of RemindListForm.
	/// </summary>
	public class RemindListForm : Form
	{
		RemindOperate remindOperate;
		Button btnAdd;
		Button btnEdit;
		Button btnDel;
		Button btnTest;
		Button btnOK;
		Button btnCancel;
		ListView listViewRemind;
		ColumnHeader ColumnHeaderTitle;
		ColumnHeader columnHeaderTime;
		ColumnHeader columnHeaderMode;
		
		System.ComponentModel.IContainer components;
		
		public RemindListForm(RemindOperate rmd)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// remindOperate must be set before UpdateListView, which enumerates its
			// RemindDataList.
			remindOperate = rmd;
			UpdateListView();
		}
		
		/// <summary>
		/// This is true when the list holds at least one reminder; it reflects the list view rows.
		/// </summary>
		public bool HaveRemind {
			get {
				return listViewRemind.Items.Count > 0;
			}
		}
		
		void BtnCancelOnClick(object sender, EventArgs e)
		{
			this.Close();
		}
		
		void BtnAddOnClick(object sender, EventArgs e)
		{
			// An index of -1 makes the dialog append a new reminder instead of editing one.
			RemindOptionForm remindOptionForm = new RemindOptionForm(remindOperate, -1);
			
			if(remindOptionForm.ShowDialog() == DialogResult.OK) {
				UpdateListView();
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			remindOptionForm.Dispose();
		}
		
		void BtnEditOnClick(object sender, EventArgs e)
		{
			int selectedCounts = listViewRemind.SelectedIndices.Count;
			if(selectedCounts > 0) {
				// MultiSelect is false, so at most one index can be selected.
				int selectedIndex = listViewRemind.SelectedIndices[0];
				
				RemindOptionForm remindOptionForm = new RemindOptionForm(remindOperate, selectedIndex);
				if(remindOptionForm.ShowDialog() == DialogResult.OK) {
					// The list is rebuilt from RemindDataList after an edit, because the dialog
					// replaces the entry itself.
					UpdateListView();
				}
				remindOptionForm.Dispose();
			}
		}
		
		void BtnDelOnClick(object sender, EventArgs e)
		{
			int selectedCounts = listViewRemind.SelectedIndices.Count;
			if(selectedCounts > 0) {
				int selectedIndex = listViewRemind.SelectedIndices[0];
				// The row and the data entry are removed at the same index, because the list view
				// rows mirror RemindDataList one for one. After a removal the first remaining row
				// is selected.
				listViewRemind.Items.RemoveAt(selectedIndex);
				remindOperate.RemindDataList.RemoveAt(selectedIndex);
				
				if(listViewRemind.Items.Count > 0) {
					listViewRemind.Items[0].Selected = true;
				}
			}
		}
		
		void BtnTestOnClick(object sender, EventArgs e)
		{
			int selectedCounts = listViewRemind.SelectedIndices.Count;
			if(selectedCounts > 0) {
				int selectedIndex = listViewRemind.SelectedIndices[0];
				// The reminder at the selected row is run right away so the user can test it.
				remindOperate.ShowRemindInfo(selectedIndex);
			}
		}
		
		void BtnOKOnClick(object sender, EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// 因为添加或删除提醒事项 需要更新提醒列表 所以重新写了该方法
		/// </summary>
		void UpdateListView() {
			// The whole view is rebuilt, so row order always matches RemindDataList order.
			listViewRemind.Items.Clear();
			foreach (RemindData data in remindOperate.RemindDataList)
			{
				// The sub-items are added as mode, then time, to match the column order title,
				// mode, time.
				ListViewItem item = new ListViewItem(data.remindTitle);
				item.SubItems.Add(data.remindMode);
				item.SubItems.Add(data.remindTime);
				listViewRemind.Items.Add(item);
			}
		}
		
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Text, sizes and positions come from the form's resources, and Enter and Esc map to OK
		/// and Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemindListForm));
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.btnTest = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.listViewRemind = new System.Windows.Forms.ListView();
			this.ColumnHeaderTitle = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderMode = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTime = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Click += new System.EventHandler(this.BtnAddOnClick);
			// 
			// btnEdit
			// 
			resources.ApplyResources(this.btnEdit, "btnEdit");
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Click += new System.EventHandler(this.BtnEditOnClick);
			// 
			// btnDel
			// 
			resources.ApplyResources(this.btnDel, "btnDel");
			this.btnDel.Name = "btnDel";
			this.btnDel.Click += new System.EventHandler(this.BtnDelOnClick);
			// 
			// btnTest
			// 
			resources.ApplyResources(this.btnTest, "btnTest");
			this.btnTest.Name = "btnTest";
			this.btnTest.Click += new System.EventHandler(this.BtnTestOnClick);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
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
			// listViewRemind
			// 
			this.listViewRemind.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeaderTitle,
            this.columnHeaderMode,
            this.columnHeaderTime});
			this.listViewRemind.FullRowSelect = true;
			this.listViewRemind.GridLines = true;
			resources.ApplyResources(this.listViewRemind, "listViewRemind");
			this.listViewRemind.MultiSelect = false;
			this.listViewRemind.Name = "listViewRemind";
			this.listViewRemind.UseCompatibleStateImageBehavior = false;
			this.listViewRemind.View = System.Windows.Forms.View.Details;
			// 
			// ColumnHeaderTitle
			// 
			resources.ApplyResources(this.ColumnHeaderTitle, "ColumnHeaderTitle");
			// 
			// columnHeaderMode
			// 
			resources.ApplyResources(this.columnHeaderMode, "columnHeaderMode");
			// 
			// columnHeaderTime
			// 
			resources.ApplyResources(this.columnHeaderTime, "columnHeaderTime");
			// 
			// RemindListForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.listViewRemind);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnTest);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnAdd);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RemindListForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}

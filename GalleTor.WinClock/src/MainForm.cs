/*
 * Runs a borderless layered clock window that redraws its skin bitmap through a WindowShapeMaker
 * every second, and shows a tray icon whose tooltip gives the current date. The constructor
 * restores reminder state and creates a global mouse hook without starting it. OnLoad then builds
 * the context-menu elements around a mediator, applies mouse penetration, and loads the skin.
 * Dragging, hover and hook events all write to the shared ClockOption, either its Location or its
 * PreviewOpacity, and then redraw. OnClosed saves the form's position and TopMost flag, then the
 * ClockOption state, through PropertyService.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalleTor.Core;
using GalleTor.HookEx;

#endregion

namespace GalleTor.WinClock
{
	public class MainForm : Form, IMementoCapable
	{		
		/// <summary>
		/// Win32 key-down message id, compared in ProcessCmdKey so that Escape closes the form only
		/// on the key press itself.
		/// </summary>
		static readonly int WM_KEYDOWN = 0x0100;
		internal static readonly string AppPath = ClockOption.AppPath;
		
		#region Private Members

		System.ComponentModel.IContainer components;
		ToolStripMenuItem menuItemOption;
		ToolStripMenuItem menuItemRemind;
		ToolStripMenuItem menuItemCalendar;
		
		ToolStripMenuItem menuItemUnmovable;
		ToolStripMenuItem menuItemTopMost;
		ToolStripMenuItem menuItemAbout;
		
		ToolStripMenuItem menuItem2;
		ToolStripMenuItem menuItemExit;
		ToolStripMenuItem menuItemNotePad;
		ToolStripMenuItem menuItemCalc;
		ToolStripMenuItem menuItemMediaPlayer;
		ToolStripMenuItem menuItemBackup;
		ToolStripMenuItem menuItemDirectx;
		ToolStripMenuItem menuItemShutDown;
		ToolStripMenuItem menuItemDoctor;
		
		ToolStripMenuItem menuItemMiniMize;
		ToolStripMenuItem menuItemPenetrate;
		NotifyIcon notifyIcon;
		Timer timerSecond;
		
		
		ToolStripSeparator toolStripSeparator4;
		ContextMenuStrip contextMenuStrip;
		ToolStripSeparator toolStripSeparator1;
		ToolStripSeparator toolStripSeparator2;
		ToolStripMenuItem menuItemLanguage;
		ClockOption clockOpt;
		RemindOperate remindOperate;
		Mediator mediator;
		/// <summary>
		/// Client-space point where the left button went down; OnMouseMove subtracts it so the form
		/// moves by the drag distance.
		/// </summary>
		Point mousePosition;
		/// <summary>
		/// Skin image owned by this form: RefreshSkin replaces it, disposing the old one, and
		/// Dispose releases it at the end.
		/// </summary>
		Bitmap currentBitmap;
		WindowShapeMaker windowShapeMaker;
		UserActivityHook hook;
		/// <summary>
		/// Tracks whether the hook is running, so ChangeHook never starts or stops it twice.
		/// </summary>
		bool hookStarted;
		#endregion
		
		#region Constructor and Destructor
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				// Detach the handler before the disposal loop, so the hook no longer calls into
				// this form.
				hook.MouseActivity -= new EventHandler<MouseExEventArgs>(HookOnMouseActivity);
				
				// The null checks matter because mediator stays null until OnLoad runs, and
				// currentBitmap stays null until RefreshSkin runs.
				foreach (IDisposable obj in new IDisposable[]{mediator, currentBitmap, windowShapeMaker, notifyIcon, components}) {
					if (obj != null)
						obj.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemOption = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemRemind = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCalendar = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemPenetrate = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemUnmovable = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemTopMost = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemNotePad = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCalc = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemMediaPlayer = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemBackup = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemDirectx = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemDoctor = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemShutDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemMiniMize = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.timerSecond = new System.Windows.Forms.Timer(this.components);
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// notifyIcon
			// 
			resources.ApplyResources(this.notifyIcon, "notifyIcon");
			this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
			this.notifyIcon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.NotifyIconOnMouseMove);
			this.notifyIcon.DoubleClick += new System.EventHandler(this.NotifyIconOnDoubleClick);
			this.notifyIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NotifyIconOnMouseDown);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.AccessibleDescription = null;
			this.contextMenuStrip.AccessibleName = null;
			resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
			this.contextMenuStrip.BackgroundImage = null;
			this.contextMenuStrip.Font = null;
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItemOption,
			this.menuItemRemind,
			this.menuItemCalendar,
			this.menuItemAbout,
			this.toolStripSeparator1,
			this.menuItemPenetrate,
			this.menuItemUnmovable,
			this.menuItemTopMost,
			this.toolStripSeparator2,
			this.menuItemLanguage,
			this.menuItem2,
			this.toolStripSeparator4,
			this.menuItemMiniMize,
			this.menuItemExit});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.ShowCheckMargin = true;
			this.contextMenuStrip.ShowImageMargin = false;
			// 
			// menuItemOption
			// 
			this.menuItemOption.AccessibleDescription = null;
			this.menuItemOption.AccessibleName = null;
			resources.ApplyResources(this.menuItemOption, "menuItemOption");
			this.menuItemOption.BackgroundImage = null;
			this.menuItemOption.Name = "menuItemOption";
			this.menuItemOption.ShortcutKeyDisplayString = null;
			// 
			// menuItemRemind
			// 
			this.menuItemRemind.AccessibleDescription = null;
			this.menuItemRemind.AccessibleName = null;
			resources.ApplyResources(this.menuItemRemind, "menuItemRemind");
			this.menuItemRemind.BackgroundImage = null;
			this.menuItemRemind.Name = "menuItemRemind";
			this.menuItemRemind.ShortcutKeyDisplayString = null;
			// 
			// menuItemCalendar
			// 
			this.menuItemCalendar.AccessibleDescription = null;
			this.menuItemCalendar.AccessibleName = null;
			resources.ApplyResources(this.menuItemCalendar, "menuItemCalendar");
			this.menuItemCalendar.BackgroundImage = null;
			this.menuItemCalendar.Name = "menuItemCalendar";
			this.menuItemCalendar.ShortcutKeyDisplayString = null;
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.AccessibleDescription = null;
			this.menuItemAbout.AccessibleName = null;
			resources.ApplyResources(this.menuItemAbout, "menuItemAbout");
			this.menuItemAbout.BackgroundImage = null;
			this.menuItemAbout.Name = "menuItemAbout";
			this.menuItemAbout.ShortcutKeyDisplayString = null;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.AccessibleDescription = null;
			this.toolStripSeparator1.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// menuItemPenetrate
			// 
			this.menuItemPenetrate.AccessibleDescription = null;
			this.menuItemPenetrate.AccessibleName = null;
			resources.ApplyResources(this.menuItemPenetrate, "menuItemPenetrate");
			this.menuItemPenetrate.BackgroundImage = null;
			this.menuItemPenetrate.Name = "menuItemPenetrate";
			this.menuItemPenetrate.ShortcutKeyDisplayString = null;
			// 
			// menuItemUnmovable
			// 
			this.menuItemUnmovable.AccessibleDescription = null;
			this.menuItemUnmovable.AccessibleName = null;
			resources.ApplyResources(this.menuItemUnmovable, "menuItemUnmovable");
			this.menuItemUnmovable.BackgroundImage = null;
			this.menuItemUnmovable.Name = "menuItemUnmovable";
			this.menuItemUnmovable.ShortcutKeyDisplayString = null;
			// 
			// menuItemTopMost
			// 
			this.menuItemTopMost.AccessibleDescription = null;
			this.menuItemTopMost.AccessibleName = null;
			resources.ApplyResources(this.menuItemTopMost, "menuItemTopMost");
			this.menuItemTopMost.BackgroundImage = null;
			this.menuItemTopMost.Name = "menuItemTopMost";
			this.menuItemTopMost.ShortcutKeyDisplayString = null;
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.AccessibleDescription = null;
			this.toolStripSeparator2.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// menuItemLanguage
			// 
			this.menuItemLanguage.AccessibleDescription = null;
			this.menuItemLanguage.AccessibleName = null;
			resources.ApplyResources(this.menuItemLanguage, "menuItemLanguage");
			this.menuItemLanguage.BackgroundImage = null;
			this.menuItemLanguage.Name = "menuItemLanguage";
			this.menuItemLanguage.ShortcutKeyDisplayString = null;
			// 
			// menuItem2
			// 
			this.menuItem2.AccessibleDescription = null;
			this.menuItem2.AccessibleName = null;
			resources.ApplyResources(this.menuItem2, "menuItem2");
			this.menuItem2.BackgroundImage = null;
			this.menuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItemNotePad,
			this.menuItemCalc,
			this.menuItemMediaPlayer,
			this.menuItemBackup,
			this.menuItemDirectx,
			this.menuItemDoctor,
			this.menuItemShutDown});
			this.menuItem2.Name = "menuItem2";
			this.menuItem2.ShortcutKeyDisplayString = null;
			// 
			// menuItemNotePad
			// 
			this.menuItemNotePad.AccessibleDescription = null;
			this.menuItemNotePad.AccessibleName = null;
			resources.ApplyResources(this.menuItemNotePad, "menuItemNotePad");
			this.menuItemNotePad.BackgroundImage = null;
			this.menuItemNotePad.Name = "menuItemNotePad";
			this.menuItemNotePad.ShortcutKeyDisplayString = null;
			// 
			// menuItemCalc
			// 
			this.menuItemCalc.AccessibleDescription = null;
			this.menuItemCalc.AccessibleName = null;
			resources.ApplyResources(this.menuItemCalc, "menuItemCalc");
			this.menuItemCalc.BackgroundImage = null;
			this.menuItemCalc.Name = "menuItemCalc";
			this.menuItemCalc.ShortcutKeyDisplayString = null;
			// 
			// menuItemMediaPlayer
			// 
			this.menuItemMediaPlayer.AccessibleDescription = null;
			this.menuItemMediaPlayer.AccessibleName = null;
			resources.ApplyResources(this.menuItemMediaPlayer, "menuItemMediaPlayer");
			this.menuItemMediaPlayer.BackgroundImage = null;
			this.menuItemMediaPlayer.Name = "menuItemMediaPlayer";
			this.menuItemMediaPlayer.ShortcutKeyDisplayString = null;
			// 
			// menuItemBackup
			// 
			this.menuItemBackup.AccessibleDescription = null;
			this.menuItemBackup.AccessibleName = null;
			resources.ApplyResources(this.menuItemBackup, "menuItemBackup");
			this.menuItemBackup.BackgroundImage = null;
			this.menuItemBackup.Name = "menuItemBackup";
			this.menuItemBackup.ShortcutKeyDisplayString = null;
			// 
			// menuItemDirectx
			// 
			this.menuItemDirectx.AccessibleDescription = null;
			this.menuItemDirectx.AccessibleName = null;
			resources.ApplyResources(this.menuItemDirectx, "menuItemDirectx");
			this.menuItemDirectx.BackgroundImage = null;
			this.menuItemDirectx.Name = "menuItemDirectx";
			this.menuItemDirectx.ShortcutKeyDisplayString = null;
			// 
			// menuItemDoctor
			// 
			this.menuItemDoctor.AccessibleDescription = null;
			this.menuItemDoctor.AccessibleName = null;
			resources.ApplyResources(this.menuItemDoctor, "menuItemDoctor");
			this.menuItemDoctor.BackgroundImage = null;
			this.menuItemDoctor.Name = "menuItemDoctor";
			this.menuItemDoctor.ShortcutKeyDisplayString = null;
			// 
			// menuItemShutDown
			// 
			this.menuItemShutDown.AccessibleDescription = null;
			this.menuItemShutDown.AccessibleName = null;
			resources.ApplyResources(this.menuItemShutDown, "menuItemShutDown");
			this.menuItemShutDown.BackgroundImage = null;
			this.menuItemShutDown.Name = "menuItemShutDown";
			this.menuItemShutDown.ShortcutKeyDisplayString = null;
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.AccessibleDescription = null;
			this.toolStripSeparator4.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// menuItemMiniMize
			// 
			this.menuItemMiniMize.AccessibleDescription = null;
			this.menuItemMiniMize.AccessibleName = null;
			resources.ApplyResources(this.menuItemMiniMize, "menuItemMiniMize");
			this.menuItemMiniMize.BackgroundImage = null;
			this.menuItemMiniMize.Name = "menuItemMiniMize";
			this.menuItemMiniMize.ShortcutKeyDisplayString = null;
			// 
			// menuItemExit
			// 
			this.menuItemExit.AccessibleDescription = null;
			this.menuItemExit.AccessibleName = null;
			resources.ApplyResources(this.menuItemExit, "menuItemExit");
			this.menuItemExit.BackgroundImage = null;
			this.menuItemExit.Name = "menuItemExit";
			this.menuItemExit.ShortcutKeyDisplayString = null;
			// 
			// timerSecond
			// 
			this.timerSecond.Enabled = true;
			this.timerSecond.Interval = 1000;
			this.timerSecond.Tick += new System.EventHandler(this.TimerSecondOnTick);
			// 
			// MainForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = null;
			this.ContextMenuStrip = this.contextMenuStrip;
			this.Font = null;
			this.ForeColor = System.Drawing.SystemColors.WindowFrame;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = null;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		public MainForm(ClockOption clockOpt)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			EnableDoubleBuffering();
			
			this.clockOpt = clockOpt;
			this.remindOperate = new RemindOperate();
			
			//
			// Restore the memento.
			//
			Properties properties = PropertyService.Get("WinClock.RemindOperate", new Properties());
			this.remindOperate.SetMemento(properties);
			
			this.mousePosition = Point.Empty;
			this.Cursor = Cursors.SizeAll;

			this.windowShapeMaker = new WindowShapeMaker(this, clockOpt);

			//
			// The global hook.
			//
			this.hook = new UserActivityHook(false,false);			
			// The hook is only created here; ChangeHook(true) starts it later.
			this.hookStarted = false;
			
			//
			// Use the global hook to process the penetrate effect.
			// 
			this.hook.MouseActivity += new EventHandler<MouseExEventArgs>(HookOnMouseActivity);
		}
		#endregion
		
		#region Properties
		internal ClockOption ClockOption {
			get { return this.clockOpt; }
		}
					
		internal RemindOperate RemindOperate {
			get { return this.remindOperate; }
		}
		#endregion
		
		#region Public Methods
		internal void ChangeHook(bool installHook)
		{
			// Each branch acts only on a state change, so repeated calls with the same argument do
			// nothing.
			if (installHook) {
				if (!this.hookStarted) {
					this.hook.Start(true, false);
					this.hookStarted = true;
				}
			} else {
				if (this.hookStarted) {
					this.hook.Stop(true, false, false);
					this.hookStarted = false;
				}
			}
		}
		
		internal void RefreshSkin()
		{
			// Skin images are looked up in an "Images" folder beside this assembly.
			string imagesPath = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Images");
			string imageFile = Path.Combine(imagesPath, clockOpt.Filename);
			
			try {
				if (!File.Exists(imageFile)) {
					// The fallback is written back into the option, so a later save keeps
					// "Default.png" instead of the missing name.
					clockOpt.Filename = "Default.png";
					imageFile = Path.Combine(imagesPath, clockOpt.Filename);
				}
				
				if (currentBitmap != null) {
					currentBitmap.Dispose();
				}
				currentBitmap = new Bitmap(imageFile);
				
				RefreshWindow();
			} catch (Exception ex) {
				using (EventLog eventLog = new EventLog("Application")) {
					eventLog.Source = "WinClock";
					eventLog.WriteEntry("Error: " + ex.Message, EventLogEntryType.Error);
				}
				Environment.FailFast(ResourceService.GetString("GalleTor.WinClock.MainForm.LackComponent"));
			}
		}
		
		internal void RefreshWindow()
		{
			windowShapeMaker.RefreshWindow(currentBitmap);
		}
		
		/// <summary>
		/// Clamps a proposed top-left corner into the screen's working area, but only when the
		/// CheckBounds option is set. Example: with a working area 1920 wide, a client width of 200
		/// and X = 1800, the right edge is 2000 &gt; 1920, so X becomes 1720.
		/// </summary>
		internal void CheckBounds(ref Point location)
		{
			if (clockOpt.CheckBounds) {
				Rectangle workingArea = Screen.GetWorkingArea(this);
				
				if (location.X < workingArea.Left) {
					location.X = workingArea.Left;
				} else if (location.X + this.ClientSize.Width > workingArea.Right) {
					location.X = workingArea.Right - this.ClientSize.Width;
				}
					
				if (location.Y < workingArea.Top) {
					location.Y = workingArea.Top;
				} else if (location.Y + this.ClientSize.Height > workingArea.Bottom) {
					location.Y = workingArea.Bottom - this.ClientSize.Height;
				}
			}
		}
		#endregion
		
		#region Override methods
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			// The menu elements must exist before mediator.Notify, and RefreshSkin comes last so
			// the first draw uses the loaded bitmap.
			SetupMenuItemElements();
			mediator.Notify();
			
			//
			// Mouse penetrate.
			//
			byte opacity = clockOpt.Opacity;
			if (clockOpt.Penetrate) {
				PenetrateService.MousePenetrate(this, opacity);
			} else {
				PenetrateService.MouseNotPenetrate(this, opacity);
			}
			
			RefreshSkin();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				if (!clockOpt.CanMove) {
					return;
				}
				// The new position is the old position plus the cursor's offset from the press
				// point. Example: Location.X 100, pressed at 10, now at 25, gives 115.
				int x = this.Location.X + e.Location.X - this.mousePosition.X;
				int y = this.Location.Y + e.Location.Y - this.mousePosition.Y;
				Point location = new Point(x, y);
				CheckBounds(ref location);
									
				SetBounds(location.X, location.Y, ClientSize.Width, ClientSize.Height);
				// Stored back so that saving the ClockOption keeps the dragged position.
				clockOpt.Location = Location;
			}
			base.OnMouseMove(e);
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				mousePosition = e.Location;
			}
			base.OnMouseDown(e);
		}
		
		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				// The layered extended style makes this a layered window, which WindowShapeMaker
				// draws.
				cp.ExStyle |= PInvokeService.WS_EX_LAYERED;
				
				return cp;
			}
		}
		
		void HookOnMouseActivity(object sender, MouseExEventArgs e)
		{
			// Only cursor moves are handled (Clicks == 0), and only in penetrate mode. Hover
			// opacity then comes from comparing the screen position against Bounds, and every such
			// move triggers a redraw.
			if (clockOpt.Penetrate && e.Clicks == 0) {
				//
				// Move mouse enter/leave the form.
				//
				if (this.Bounds.Contains(e.Location)) {
					clockOpt.PreviewOpacity = clockOpt.MouseEnterOpacity;
				} else {
					clockOpt.PreviewOpacity = clockOpt.Opacity;
				}

				windowShapeMaker.RefreshWindow(currentBitmap);
			}
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			// Non-hook hover handling: restores the normal opacity when the cursor leaves.
			clockOpt.PreviewOpacity = clockOpt.Opacity;
			windowShapeMaker.RefreshWindow(currentBitmap);
			
			base.OnMouseLeave(e);
		}
		
		protected override void OnMouseEnter(EventArgs e)
		{
			clockOpt.PreviewOpacity = clockOpt.MouseEnterOpacity;
			windowShapeMaker.RefreshWindow(currentBitmap);
			
			base.OnMouseEnter(e);
		}
		
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape on key-down closes the form, and the key is reported as handled.
			if (msg.Msg == WM_KEYDOWN && keyData == Keys.Escape) {
				Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			
			//
			// Save MainForm properties.
			//
			Properties properties = CreateMemento();
			PropertyService.Set("WinClock.MainForm", properties);
			
			//
			// Save ClockOption properties.
			//
			properties = clockOpt.CreateMemento();
			PropertyService.Set("WinClock.ClockOption", properties);
		}
		#endregion
		
		#region Event Handlers
		void SetupMenuItemElements()
		{
			// The elements are not kept in fields; each receives the mediator and a command
			// wrapping its menu item.
			this.mediator = new ContextMenuMediator(this);
			
			ICommand command = new MenuItemCommand(this.menuItemOption);
			new OptionElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemRemind);
			new RemindElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemCalendar);
			new CalendarElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemAbout);
			new AboutElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemPenetrate);
			new PenetrateElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemUnmovable);
			new UnmovableElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemTopMost);
			new TopMostElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemMiniMize);
			new MinimizeElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemExit);
			new ExitElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemNotePad);
			new NotepadElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemCalc);
			new CalcElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemMediaPlayer);
			new MediaPlayerElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemBackup);
			new BackupElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemDirectx);
			new DirectXElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemDoctor);
			new SystemDoctorElement(this.mediator, command);
			
			command = new MenuItemCommand(this.menuItemShutDown);
			new ShutdownElement(this.mediator, command);

			command = new MenuItemCommand(this.menuItemLanguage);
			new LanguageElement(this.mediator, command);
		}

		void NotifyIconOnDoubleClick(object sender, EventArgs e)
		{
			Activate();
		}
		
		void NotifyIconOnMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right) {
				Activate();
			}
		}
		
		void NotifyIconOnMouseMove(object sender, MouseEventArgs e)
		{
			// The tooltip is rebuilt on every mouse move over the tray icon, so it shows the time
			// at hover.
			string yearMonthDayTime = DateTime.Now.ToString(RemindOperate.YearMonthDayTimeFmt);
			string day = RemindOperate.Days[DateTime.Now.DayOfWeek];

			// Only for the "zh-CHS" language, a second line with the lunar date is added below the
			// time and day.
			if (string.Equals("zh-CHS", clockOpt.Language)) {
				string lunarDate = ChineaseDateService.GetLunarCalendar(DateTime.Now.Date);
				notifyIcon.Text = string.Format("{1} {2}{0}农历{3}", Environment.NewLine, yearMonthDayTime, day, lunarDate);
			} else {
				notifyIcon.Text = string.Format("{0} {1}", yearMonthDayTime, day);
			}
		}

		void TimerSecondOnTick(object sender, EventArgs e)
		{
			// Fires every 1000 ms, redrawing so the displayed time advances.
			windowShapeMaker.RefreshWindow(currentBitmap);
		}
		
		void TimerRemindOnTick(object sender, EventArgs e)
		{
			// Detail remind.
			remindOperate.CheckRemindList();
		}
		#endregion
		
		void EnableDoubleBuffering()
		{
			// Double buffering, with all painting done in WM_PAINT, reduces flicker on the
			// per-second redraws.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			this.UpdateStyles();
		}

		#region IMementoable Interface
		public Properties CreateMemento()
		{
			Properties properties = new Properties();
			// Location is stored as "X|Y", for example "100|200".
			properties.Set<string>("Location", string.Format("{0}|{1}", Location.X, Location.Y));
			properties.Set<bool>("TopMost", TopMost);
			
			return properties;
		}
		
		public void SetMemento(Properties properties)
		{
			string location = properties.Get("Location", "100|100");
			// Empty entries are dropped, so "100||200" still gives two parts. Any other count
			// leaves Location unchanged, and non-numeric parts make int.Parse throw.
			string[] loc = location.Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
			if (loc.Length == 2) {
				Location = new Point(int.Parse(loc[0]), int.Parse(loc[1]));
			}
			TopMost = properties.Get<bool>("TopMost", false);
		}
		#endregion
	}
}

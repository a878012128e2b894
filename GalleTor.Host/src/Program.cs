/*
 * Starts the clock application when SingleInstanceService.ProcessPreviousInstance returns false:
 * it loads saved settings, sets the UI culture, restores and runs the main window, and afterwards
 * saves settings and may shut Windows down.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

using GalleTor.Core;
using GalleTor.WinClock;
using System.Drawing;


namespace GalleTor.Host
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			if (!SingleInstanceService.ProcessPreviousInstance())
			{
				try
				{
					ClockOption option = new ClockOption();
					if (PropertyService.Load())
					{
						GalleTor.Core.Properties p = PropertyService.Get("WinClock.ClockOption", new Properties());
						option.SetMemento(p);
						option.PreviewOpacity = option.Opacity;
					}

					// The culture is set before MainForm is constructed, so any resources the form
					// loads use the chosen language.
					ResourceService.ResourceCulture = new CultureInfo(option.Language);
					Thread.CurrentThread.CurrentUICulture = ResourceService.ResourceCulture;

                    MainForm mainForm = new MainForm(option);
                    Properties properties = PropertyService.Get("WinClock.MainForm", new Properties());
                    mainForm.SetMemento(properties);

                    // Check if position is OK
                    if (option.CheckBounds)
                    {
                        // A window is kept only if it lies wholly inside the primary screen; one
                        // that is partly off it, or on another monitor, is moved to (100, 100).
                        if (!Screen.PrimaryScreen.Bounds.Contains(mainForm.Bounds))
                        {
                            option.Location = mainForm.Location = new Point(100, 100);
                        }
                    }

                   	Application.Run(mainForm);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, ResourceService.GetString("Global.MessageBoxTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					// This runs after a normal exit and after an error, so settings are saved
					// either way before any shutdown request.
					PropertyService.Save();

					// Power off system
					if (PInvokeService.ShouldExitWindows)
					{
						PInvokeService.DoExitWin(PInvokeService.EWX_SHUTDOWN);
					}
				}
			}
		}
	}
}

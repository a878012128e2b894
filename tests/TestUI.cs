/*
 * Helpers that run the real clock forms on the test thread. They pump the message loop and queue
 * actions that fire once a matching form is visible, which lets tests answer modal dialogs and
 * message boxes. They also press buttons by their text, reach private fields and methods by
 * reflection, and reset the process-wide language and settings. Tests share these statics, the
 * weekday table and one message loop, so parallel test runs are turned off for the assembly.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalleTor.Core;
using GalleTor.WinClock;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalleTor.Tests
{
    /// <summary>
    /// Drives the real forms under Xvfb: pumps messages, answers modal dialogs from a timer and
    /// reaches the designer's private fields.
    /// </summary>
    static class TestUI
    {
        public static void English()
        {
            // Sets the resource culture and the thread's UI culture, then rebuilds the static
            // weekday table that tests read as RemindOperate.Days.
            ResourceService.ResourceCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = ResourceService.ResourceCulture;
            new RemindOperate().Localize();
        }

        /// <summary>A MainForm shown as Program shows it, with fresh options and settings.</summary>
        public static MainForm ShowMainForm(ClockOption option = null)
        {
            English();
            // The form is built after the reset so it starts from defaults, and a short pump lets
            // it finish showing.
            FreshSettings();
            MainForm form = new MainForm(option ?? new ClockOption());
            form.Show();
            Pump();
            return form;
        }

        /// <summary>
        /// Runs Program.Main; whileRunning gets its clock window. Program swallows exceptions, so
        /// a failed assertion, or a clock that never opened, is carried out and thrown here.
        /// </summary>
        public static void RunProgram(Action<MainForm> whileRunning)
        {
            Exception failure = null;
            bool opened = false;
            // Queued before Main, so the timer fires inside Main's message loop once the clock is
            // visible.
            System.Windows.Forms.Timer waiting = WhenOpen<MainForm>(form =>
            {
                opened = true;
                try
                {
                    whileRunning(form);
                }
                catch (Exception e)
                {
                    failure = e;
                    // Closing the clock lets Main return, so the failure is rethrown here instead
                    // of leaving the run hanging.
                    form.Close();
                }
            });
            // Main is invoked with no arguments and blocks until its message loop ends.
            Assembly.Load("WinClock").EntryPoint.Invoke(null, null);
            // Stops the timer if the clock never appeared; otherwise the timer has already
            // disposed itself.
            waiting.Dispose();
            if (failure != null)
            {
                throw failure;
            }
            Assert.True(opened, "Program.Main ended without opening the clock");
        }

        public static void Pump(int milliseconds = 50)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The do loop handles at least one round of messages even when milliseconds is 0, and
            // the short sleep keeps it from spinning.
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (watch.ElapsedMilliseconds < milliseconds);
        }

        public static bool PumpUntil(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is checked before pumping, so one that already holds returns at once;
            // false means the deadline passed.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        /// <summary>
        /// Runs action from the message loop (a modal one too) once an open form matches.
        /// </summary>
        public static System.Windows.Forms.Timer WhenOpen(Func<Form, bool> match, Action<Form> action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Only visible forms match, and with several matches the first in OpenForms is
                // taken.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    // The timer is stopped and disposed before action runs, because action may
                    // open a modal dialog whose loop would otherwise fire this tick again.
                    timer.Stop();
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
            return timer;
        }

        public static System.Windows.Forms.Timer WhenOpen<T>(Action<T> action) where T : Form
        {
            return WhenOpen(f => f is T, f => action((T)f));
        }

        /// <summary>Answers the next message box with the button of that text; returns its text.</summary>
        public static string[] AnswerMessageBox(string button)
        {
            string[] text = new string[1];
            WhenOpen(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                // The box's text is read from its private field before the button closes it.
                text[0] = (string)Field(f, "msgbox_text");
                Click(f, button);
            });
            // The one-element array is filled later, when the box appears; callers read it only
            // after the click that showed the box has returned.
            return text;
        }

        public static void Click(Control parent, string text)
        {
            // Mnemonic ampersands are dropped so "&OK" matches "OK"; First throws when no button
            // in the tree has that text.
            AllControls(parent).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        public static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            // Walks depth-first, yielding each control before its children.
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in AllControls(control))
                {
                    yield return child;
                }
            }
        }

        public static object Field(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = null;
            // GetField does not return private fields declared on a base class, so the loop climbs
            // the base types. A name found nowhere leaves field null, and the next line throws.
            while (field == null && type != null)
            {
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                type = type.BaseType;
            }
            return field.GetValue(target);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)Field(target, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // Unlike Field, this searches only the runtime type, not its bases.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args);
        }

        public static ToolStripMenuItem MenuItem(MainForm form, string name)
        {
            return Field<ToolStripMenuItem>(form, name);
        }

        /// <summary>No settings file, and the settings of earlier tests forgotten, as in a new process.</summary>
        public static void FreshSettings(bool keepFile = false)
        {
            if (!keepFile)
            {
                File.Delete(SettingsFile);
            }
            // Replaces PropertyService's private static store with an empty one, as a new process
            // would start.
            typeof(PropertyService).GetField("properties", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new Properties());
        }

        public static string SettingsFile
        {
            get
            {
                // The tests expect the program's settings in WinClock\WinClock.xml under the
                // user's application data folder.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WinClock", "WinClock.xml");
            }
        }
    }
}

/*
 * Stores reminder entries and fires them when the current minute matches. RemindData is one entry
 * that converts to and from a Properties memento. RemindOperate keeps a list of these entries and
 * saves or restores the whole list as an ArrayList of their mementos. CheckRemindList compares
 * each entry's time string with a stamp built from the clock and a localized weekday name, and a
 * match triggers shutdown, sound, message and program launch as the entry's flags select. The
 * weekday names are a static table filled from string resources and rebuilt by Localize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Media;
using GalleTor.Core;

namespace GalleTor.Core
{
    [Serializable]
    public struct RemindData : IMementoCapable
    {
        public string remindTitle;
        public string remindMode;
        public string remindTime;
        public string remindText;
        public string programPath;
        public string musicPath;
        public bool showMessage;
        public bool executeprogram;
        public bool playSound;
        public bool closeComputer;

        #region I Memento Capable interface

        public Properties CreateMemento()
        {
            Properties properties = new Properties();
            properties.Set("remindTitle",remindTitle);
            properties.Set("remindMode",remindMode);
            properties.Set("remindTime", remindTime);            
            properties.Set("remindText", remindText);
            properties.Set("programPath", programPath);
            properties.Set("musicPath", musicPath);
            properties.Set("showMessage", showMessage);
            properties.Set("executeprogram", executeprogram);
            properties.Set("playSound", playSound);
            properties.Set("closeComputer", closeComputer);
            return properties;
        }

        /// <summary>
        /// Missing keys fall back to empty strings and false, except showMessage, which defaults to
        /// true so an entry restored without flags still shows a message.
        /// </summary>
        public void SetMemento(Properties properties)
        {
            remindTitle = properties.Get("remindTitle", string.Empty);
            remindMode = properties.Get("remindMode", string.Empty);
            remindTime = properties.Get("remindTime", string.Empty);
            remindText = properties.Get("remindText", string.Empty);
            programPath = properties.Get("programPath", string.Empty);
            musicPath = properties.Get("musicPath", string.Empty);
            showMessage = properties.Get("showMessage", true);
            executeprogram = properties.Get("executeprogram", false);
            playSound = properties.Get("playSound", false);
            closeComputer = properties.Get("closeComputer", false);
        }
        #endregion

    }
    [Serializable]
    public class RemindOperate : IMementoCapable,ILacalizable
    {
        private List<RemindData> remindDataList;

        public static readonly string YearMonthDayTimeFmt = "yyyy-MM-dd HH:mm";
        public static readonly string YearMonthDayFmt = "yyyy-MM-dd";
        public static readonly string MonthDayFmt = "MM-dd";
        public static readonly string DayFmt = "dd";
        public static readonly string TimeFmt = "HH:mm";
        public static readonly Dictionary<DayOfWeek, string> Days = new Dictionary<DayOfWeek,string>();

        /// <summary>
        /// The static constructor fills Days before any member is used, so CheckRemindList never
        /// looks up an empty table.
        /// </summary>
        static RemindOperate() {
            Initialize();
        }

        public RemindOperate()
        {
            remindDataList = new List<RemindData>();
            // Each new instance registers itself, so a Localize call on it rebuilds the shared
            // weekday names.
            ResourceService.LocalizeList.Add(this);
        }

        /// <summary>
        /// RemindData is a struct, so entries read from this list are copies; changing a field
        /// takes effect only once the changed copy is written back into the list.
        /// </summary>
        public List<RemindData> RemindDataList
        {
            get
            {
                return remindDataList;
            }
        }

        public void CheckRemindList()
        {
            string dateStr= DateTime.Now.ToString(YearMonthDayTimeFmt);
            // The stamp reads date, time, then a space and the localized weekday name.
            dateStr = dateStr + " " + Days[DateTime.Now.DayOfWeek];
        
            for (int i = 0; i < remindDataList.Count; i++)
            {
                RemindData rd = remindDataList[i]; 
                string remindTimeStr = rd.remindTime;
                // Matching by containment lets one stamp serve several repeat patterns. A bare
                // HH:mm value matches every day at that minute, MM-dd HH:mm once a year, dd HH:mm
                // once a month, full yyyy-MM-dd HH:mm once, and HH:mm followed by a weekday name
                // once a week. An empty remindTime is found at index 0 and matches on every check,
                // and each call within a matching minute fires the entry again.
                if (dateStr.IndexOf(remindTimeStr) != -1) {
                    ShowRemindInfo(i);
                }
            }
        }

        public void ShowRemindInfo(int index)
        {
            RemindData rd = remindDataList[index];
            // Shutdown takes precedence, and the entry's other actions are skipped.
            if (rd.closeComputer)
            {
                MessageService.ShowShutdownMessage();
                return;
            }

            if (rd.playSound) {
                SoundPlayer player = new SoundPlayer(rd.musicPath);
                // SoundPlayer.Play returns at once and plays on another thread, so the message and
                // program steps below do not wait for the sound.
                player.Play();
            }

            if (rd.showMessage) {
                MessageService.ShowRemindMessage(rd);
            }

            if (rd.executeprogram) {
                Process p = new Process();
                p.StartInfo.FileName = rd.programPath;
                p.StartInfo.Arguments = string.Empty;
                p.Start();
                // Disposing the Process object only releases its handle; the started program keeps
                // running.
                p.Dispose();
            }
        }
        
        #region  Localization

        private static void Initialize() {
            // Clearing first lets Localize refill the table, since adding an existing key again
            // would throw.
            Days.Clear();
            Days.Add(DayOfWeek.Sunday, ResourceService.GetString("GalleTor.Core.RemindOperate.Sunday"));
            Days.Add(DayOfWeek.Monday, ResourceService.GetString("GalleTor.Core.RemindOperate.Monday"));
            Days.Add(DayOfWeek.Tuesday, ResourceService.GetString("GalleTor.Core.RemindOperate.Tuesday"));
            Days.Add(DayOfWeek.Wednesday, ResourceService.GetString("GalleTor.Core.RemindOperate.Wednesday"));
            Days.Add(DayOfWeek.Thursday, ResourceService.GetString("GalleTor.Core.RemindOperate.Thursday"));
            Days.Add(DayOfWeek.Friday, ResourceService.GetString("GalleTor.Core.RemindOperate.Friday"));
            Days.Add(DayOfWeek.Saturday, ResourceService.GetString("GalleTor.Core.RemindOperate.Saturday"));
        }
        #endregion
       
        #region Memento interface

        public Properties CreateMemento()
        {
            Properties properties = new Properties();
            ArrayList rdArray = new ArrayList();
            foreach (RemindData data in remindDataList) {
                Properties p= data.CreateMemento();
                rdArray.Add(p);
            }
            properties.Set("RemindDataList", rdArray);
            return properties;
        }

        public void SetMemento(Properties properties)
        {
            // A memento without the key yields an empty list, which clears all entries.
            ArrayList lm = properties.Get("RemindDataList", new ArrayList());
            remindDataList.Clear();
            // Each element must be a Properties, or the foreach cast throws.
            foreach (Properties p in lm)
            {
                RemindData data = new RemindData();
                data.SetMemento(p);
                remindDataList.Add(data);
            }
        }
        #endregion

        #region I localize implementation. You can use this function while system localizeing
        public void Localize()
        {
            Initialize();
        }
        #endregion
    }
}

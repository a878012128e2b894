using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalleTor.Core;
using GalleTor.WinClock;
using Xunit;

namespace GalleTor.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void SettingsSurviveCloseAndNewStart()
        {
            TestUI.FreshSettings();
            TestUI.RunProgram(form =>
            {
                Assert.Equal(new Size(128, 128), form.ClientSize);
                Assert.Equal(new Point(100, 100), form.Location);
                form.ClockOption.SizeFactor = 1.5;
                form.ClockOption.ShowDate = false;
                form.ClockOption.Opacity = 200;
                form.RemindOperate.RemindDataList.Add(new RemindData { remindTitle = "Tea", remindTime = "16:00", showMessage = true });
                PropertyService.Set("WinClock.RemindOperate", form.RemindOperate.CreateMemento());
                form.Location = new Point(300, 200);
                TestUI.MenuItem(form, "menuItemTopMost").PerformClick();
                TestUI.MenuItem(form, "menuItemExit").PerformClick();
            });
            Assert.True(File.Exists(TestUI.SettingsFile));

            TestUI.RunProgram(form =>
            {
                Assert.Equal(new Point(300, 200), form.Location);
                Assert.True(form.TopMost);
                Assert.Equal(1.5, form.ClockOption.SizeFactor);
                Assert.False(form.ClockOption.ShowDate);
                Assert.Equal(200, form.ClockOption.Opacity);
                Assert.Equal(200, form.ClockOption.PreviewOpacity);
                Assert.Equal(new Size(192, 192), form.ClientSize);
                Assert.Equal("Tea", form.RemindOperate.RemindDataList.Single().remindTitle);
                form.Close();
            });
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CarlBidAssist;
using Xunit;

namespace CarlBidAssist.Tests
{
    public class FormMainTests : UiTest
    {
        [Fact]
        public void StartClosesTheWindowWhenNotStartedFromExplorerOrCmd()
        {
            OnUi(() =>
            {
                FormMain main = new FormMain();
                main.Show();
                Application.DoEvents();
                Assert.True(main.IsDisposed);
            });
        }

        [Fact]
        public void EachSectionButtonShowsItsPanelOnly()
        {
            string[] sections = { "Practise", "Strategy", "DataAnalysis", "Accelerator", "AgencyService", "Register", "Home" };
            OnUi(() =>
            {
                FormMain main = ShownMain();
                foreach (string section in sections)
                {
                    Click(main, "btn" + section);
                    foreach (string other in sections)
                        Assert.Equal(other == section, Field<Panel>(main, "pan" + other).Visible);
                }
            });
        }

        [Fact]
        public void QuitAsksAndClosesOnlyOnYes()
        {
            OnUi(() =>
            {
                FormMain main = ShownMain();
                Func<string> asked = AnswerMessageBox(DialogResult.No);
                Click(main, "btnQuit");
                Assert.Equal("提示", asked());
                Assert.False(main.IsDisposed);
                AnswerMessageBox(DialogResult.Yes);
                Click(main, "btnQuit");
                Assert.True(main.IsDisposed);
            });
        }

        [Fact]
        public void InvalidLongLicenceCodeFallsIntoTheUnlicensedBranch()
        {
            string code = string.Concat(Enumerable.Repeat("0123456789ABCDEF", 44));
            File.WriteAllText(DataPath("sysInfo.xml"), "<NewDataSet><sysInfo><regCode>" + code + "</regCode></sysInfo></NewDataSet>");
            OnUi(() =>
            {
                FormMain main = ShownMain();
                Func<bool> tipShown = WhenShown<FormTip>(tip => tip.Close());
                Click(main, "btnRunAccelerator");
                Assert.True(tipShown());
            });
        }

        [Fact]
        public void CalcMainProgramFailsWithoutTheRealKey()
        {
            // As FormMain_Load calls it: through ProxyObject_Bool in an AppDomain of its own.
            string exe = typeof(FormMain).Assembly.Location;
            AppDomain domain = AppDomain.CreateDomain("compareExe test");
            ProxyObject_Bool proxy = (ProxyObject_Bool)domain.CreateInstanceFromAndUnwrap(exe, "CarlBidAssist.ProxyObject_Bool");
            proxy.LoadAssembly(RootPath("CarlBidAssist", "dll", "compareExe.dll"));
            Exception failure = Assert.ThrowsAny<Exception>(() => proxy.Invoke("compareExe.LoadCompareExe", "CalcMainProgram", new object[] { exe }));
            AppDomain.Unload(domain);
            Assert.Equal("error in calcMainProgram", (failure.InnerException ?? failure).Message);
        }
    }
}

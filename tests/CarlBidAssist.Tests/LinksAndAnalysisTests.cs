using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CarlBidAssist;
using Xunit;

namespace CarlBidAssist.Tests
{
    public class LinksAndAnalysisTests : UiTest
    {
        // The stand-in browser's log, once it holds count lines (or after 10 s).
        private static string[] BrowserLog(int count)
        {
            for (int wait = 0; wait < 200 && (!File.Exists("IExplore.log") || File.ReadAllLines("IExplore.log").Length < count); wait++)
                Thread.Sleep(50);
            return File.Exists("IExplore.log") ? File.ReadAllLines("IExplore.log") : new string[0];
        }

        [Fact]
        public void EachWebLinkOpensItsOwnAddressInTheBrowser()
        {
            string[] links = { "linkLabel1", "http://www.vendor.example/chs/index.aspx", "linkLabel3", "http://www.vendor.example/chs/prod.aspx",
                "linkLabel4", "http://t.sina.com.cn/examplevendor", "linkLabel5", "http://blog.sina.com.cn/u/1000000000",
                "linkLabel6", "mailto:support@vendor.example", "linkLabel7", "http://shop.vendor.example/",
                "linkLblQA", "http://www.vendor.example/chs/faqLicenseBid.aspx" };
            FormMain main = null;
            OnUi(() => main = ShownMain());
            for (int i = 0; i < links.Length / 2; i++)
            {
                OnUi(() => Call(main, links[2 * i] + "_LinkClicked", Field<LinkLabel>(main, links[2 * i]), null));
                Assert.Equal(links[2 * i + 1], BrowserLog(i + 1).ElementAtOrDefault(i));
            }
        }

        [Fact]
        public void ConstructorListsTheArticlesInFileOrderAndHidesUnusedLinks()
        {
            string[] shown = { "Policy_1", "三月拍卖评述：警示价之后的价格走势", "comment201003",
                "Policy_2", "二月拍卖评述：中标率与投标人数", "comment201002", "Sugg_1", "最后一分钟的出价建议", "lastMinute" };
            OnUi(() =>
            {
                FormMain main = ShownMain();
                Click(main, "btnStrategy");
                for (int i = 0; i < 12; i++)
                {
                    string name = i < 8 ? "Policy_" + (i + 1) : "Sugg_" + (i - 7);
                    LinkLabel link = Field<LinkLabel>(main, "linkLbl" + name);
                    Label author = Field<Label>(main, "lbl" + name.Replace("_", "Author_"));
                    int row = Array.IndexOf(shown, name);
                    Assert.Equal(new[] { row >= 0, row >= 0 }, new[] { link.Visible, author.Visible });
                    if (row >= 0)
                        Assert.Equal(new object[] { shown[row + 1], "../../data/policy/" + shown[row + 2] + ".htm", "竞拍助手编辑部" }, new[] { link.Text, link.Tag, author.Text });
                }
            });
        }

        [Fact]
        public void PolicyLinkOpensItsArticleAndAnEmptyTagOpensNothing()
        {
            OnUi(() =>
            {
                FormMain main = ShownMain();
                Call(main, "linkLblPolicy_LinkClicked", Field<LinkLabel>(main, "linkLblPolicy_3"), null);
                Call(main, "linkLblPolicy_LinkClicked", Field<LinkLabel>(main, "linkLblSugg_1"), null);
            });
            Assert.Equal(new[] { Path.GetFullPath("../../data/policy/lastMinute.htm") }, BrowserLog(1));
        }

        [Fact]
        public void UnlicensedDataAnalysisShowsTip1AndLiveAcceleratorTip3()
        {
            OnUi(() =>
            {
                FormMain main = ShownMain();
                foreach (string button in new[] { "btnPrice_BidNumDetail", "btnBidHistoryTrend", "btnRunAccelerator" })
                {
                    int tip = 0;
                    WhenShown<FormTip>(f => { tip = Field<int>(f, "_tip"); f.Close(); });
                    Click(main, button);
                    Assert.Equal(button == "btnRunAccelerator" ? 3 : 1, tip);
                }
            });
        }

        [Fact]
        public void TipRegisterButtonShowsTheRegisterPanel()
        {
            OnUi(() =>
            {
                FormMain main = ShownMain();
                Func<bool> clicked = WhenShown<FormTip>(f => Click(f, "btnRegister"));
                Click(main, "btnRunAccelerator");
                Assert.True(clicked());
                Assert.True(Field<Panel>(main, "panRegister").Visible);
            });
        }

        // The detail window of the latest auction: its title and its grid rows as "second,price,bidNum".
        private static string[] ShownHistory(string month)
        {
            string[] rows = null;
            OnUi(() =>
            {
                FormDataAnalysis_HistroyBid form = new FormDataAnalysis_HistroyBid();
                form.Show();
                Assert.StartsWith(month, form.Text);
                rows = Field<DataGridView>(form, "dgvBidDetail").Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join(",", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
            });
            return rows;
        }

        [Fact]
        public void HistoryBidShowsTheLatestAuctionsRows()
        {
            DataSet shipped = new DataSet();
            shipped.ReadXml(DataPath("201003.xml"));
            Assert.Equal(shipped.Tables[0].Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)), ShownHistory("2010年03月"));
            // The later auction goes first in the file: the latest is chosen by time.
            string items = File.ReadAllText(DataPath("bidItem.xml"));
            File.WriteAllText(DataPath("bidItem.xml"), items.Insert(items.IndexOf("<bidItem>"), "<bidItem><time>201004</time><lowestPrice>44000</lowestPrice></bidItem>"));
            File.WriteAllText(DataPath("201004.xml"), "<NewDataSet><item><second>0</second><price>10000</price><bidNum>0</bidNum></item>"
                + "<item><second>5400</second><price>44000</price><bidNum>23001</bidNum></item></NewDataSet>");
            Assert.Equal(new[] { "0,10000,0", "5400,44000,23001" }, ShownHistory("2010年04月"));
        }

        [Fact]
        public void BidTrendPlotsOnePointPerAuctionInMonthOrder()
        {
            // Out of month order in the file, with prices that rise then fall.
            File.WriteAllText(DataPath("bidItem.xml"), "<NewDataSet><bidItem><time>201003</time><lowestPrice>42000</lowestPrice></bidItem>"
                + "<bidItem><time>201001</time><lowestPrice>41000</lowestPrice></bidItem><bidItem><time>201002</time><lowestPrice>44000</lowestPrice></bidItem></NewDataSet>");
            int[] prices = { 41000, 44000, 42000 };
            PointF[] points = null;
            OnUi(() => points = Field<PointF[]>(new FormDataAnalysis_BidTrend(), "_points"));
            Assert.Equal(prices.Length, points.Length);
            float scale = (points[0].Y - points[1].Y) / (prices[1] - prices[0]);
            Assert.True(scale > 0);
            for (int i = 1; i < points.Length; i++)
            {
                Assert.True(points[i].X > points[i - 1].X);
                Assert.Equal(points[0].Y - (prices[i] - prices[0]) * scale, points[i].Y, 2);
            }
        }
    }
}

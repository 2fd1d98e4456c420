using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CarlBidAssist;
using Xunit;

namespace CarlBidAssist.Tests
{
    public class PractiseTests : UiTest
    {
        private static FormPractise_Bid NewBid(int hour, int minute, int second)
        {
            return new FormPractise_Bid("test0001", "201003.xml", 3150, new DateTime(2010, 3, 20, hour, minute, second), 8000);
        }

        private DataTable Records()
        {
            DataSet records = new DataSet();
            records.ReadXml(DataPath("practiseRecord.xml"));
            return records.Tables[0];
        }

        [Fact]
        public void PractiseRunsFromTheItemFileAndEndsWithAResult()
        {
            OnUi(() =>
            {
                int shownPrice = 0;
                bool registered = false;
                WhenShown<FormPractise>(practise =>
                {
                    WhenShown<FormPractise_Bid>(bid =>
                    {
                        shownPrice = bid.CurrentPrice;
                        registered = FormPractise._currRunningFormPractise_Bid == bid;
                        bid.Bid(43200);
                        bid.Close();
                    });
                    Call(practise, "btnStart_Click", null, EventArgs.Empty);
                });
                new FormPractise("201003.xml", 3150, new DateTime(2010, 3, 20, 10, 52, 30), 8000).ShowDialog();
                Assert.Equal(33100, shownPrice);
                Assert.True(registered);
                Assert.Null(FormPractise._currRunningFormPractise_Bid);
                Assert.Contains("未中标", Field<Label>(Application.OpenForms.OfType<FormPractise_End>().Last(), "lblResult").Text);

                // At 11:30 on its clock the bid window ends the practice by itself.
                FormPractise_Bid last = NewBid(11, 29, 59);
                last.Bid(43300);
                last.ShowDialog();
                Assert.Contains("成功中标", Field<Label>(Application.OpenForms.OfType<FormPractise_End>().Last(), "lblResult").Text);
            });
            DataTable records = Records();
            Assert.Equal(new[] { "43200/43300/False", "43300/43300/True" },
                records.Rows.Cast<DataRow>().Select(r => r["bidPrice"] + "/" + r["lowestPrice"] + "/" + r["success"]).ToArray());
        }

        [Fact]
        public void EmptyPriceGetsAMessageAndPlacesNoBid()
        {
            OnUi(() =>
            {
                FormPractise_Bid bid = NewBid(10, 52, 30);
                Func<string> asked = AnswerMessageBox(DialogResult.OK);
                Click(bid, "btnBid");
                Assert.Equal("提示", asked());
                Assert.Equal(0, Field<int>(bid, "_bidPrice"));
            });
        }

        [Fact]
        public void EvaluationCountsTheSuccessfulPractices()
        {
            DataSet records = new DataSet();
            records.ReadXml(DataPath("practiseRecord.xml"));
            records.Tables[0].Rows.Add("2026-12-01 10:00:00", "201003", 43300, 43300, true, 300);
            records.Tables[0].Rows.Add("2026-12-02 10:00:00", "201003", 40000, 43300, false, 200);
            records.Tables[0].Rows.Add("2026-12-03 10:00:00", "201001", 42000, 41800, true, 100);
            records.WriteXml(DataPath("practiseRecord.xml"), XmlWriteMode.WriteSchema);
            OnUi(() =>
            {
                FormPractiseEvaluation evaluation = new FormPractiseEvaluation();
                evaluation.Show();
                Assert.Equal(3, Field<DataGridView>(evaluation, "dgvRecord").Rows.Count);
                Assert.Equal("共练习3次，成功2次。", Field<Label>(evaluation, "lblSummary").Text);
            });
        }

        [Fact]
        public void UnlicensedSimulationFailsToDecryptAndClosesTheMainWindow()
        {
            OnUi(() =>
            {
                FormMain main = ShownMain();
                Click(main, "btnSimulation");
                Assert.True(main.IsDisposed);
            });
            Assert.False(File.Exists(Path.Combine(Temp, "dll", "simulTot_decrypted.dll")));
        }

        [Fact]
        public void SimulationIsRefusedWhileAPractiseBidWindowRuns()
        {
            OnUi(() =>
            {
                FormMain main = ShownMain();
                FormPractise_Bid bid = NewBid(10, 52, 30);
                bid.Show();
                Assert.Same(bid, FormPractise._currRunningFormPractise_Bid);
                Func<string> asked = AnswerMessageBox(DialogResult.OK);
                Click(main, "btnSimulation");
                Assert.Equal("提示", asked());
                Assert.False(main.IsDisposed);
            });
        }
    }
}

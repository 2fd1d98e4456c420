using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CarlBidAssist;
using Xunit;

namespace CarlBidAssist.Tests
{
    public class AcceleratorTests : UiTest
    {
        // The shipped quick-add amounts are 300, 500 and 800; practices start at 10:52:30, where
        // 201003.xml's price is 33100 and 201001.xml's is 32000.
        [Fact]
        public void UnlicensedPractiseBidsTheDefaultItemsPricePlusTheAmountAndRefusesASecondStart()
        {
            OnUi(() =>
            {
                FormMain main = ShownMain();
                int price = 0, bidPrice = 0, bidWindows = 0;
                string refused = null;
                Func<bool> ran = WhenShown<FormAccelerate>(acc =>
                {
                    FormPractise_Bid bid = FormPractise._currRunningFormPractise_Bid;
                    price = bid.CurrentPrice;
                    Field<Button[]>(acc, "btnAdd")[0].PerformClick();
                    bidPrice = Field<int>(bid, "_bidPrice");
                    Func<string> asked = AnswerMessageBox(DialogResult.OK);
                    Click(main, "btnAcceleratorPractise");
                    refused = asked();
                    bidWindows = Application.OpenForms.OfType<FormPractise_Bid>().Count();
                    acc.Close();
                });
                Click(main, "btnAcceleratorPractise");
                Assert.True(ran());
                Assert.False(main.Visible);
                Assert.Equal(33100, price);
                Assert.Equal(33100 + 300, bidPrice);
                Assert.Equal("提示", refused);
                Assert.Equal(1, bidWindows);
            });
        }

        [Fact]
        public void LiveModeShowsTheTypedPricePlusTheAmountAndRefusesANonNumber()
        {
            OnUi(() =>
            {
                FormAccelerate acc = new FormAccelerate(false, null);
                acc.Show();
                Button[] buttons = Field<Button[]>(acc, "btnAdd");
                TextBox result = Field<TextBox>(acc, "txtBidPrice");
                Field<TextBox>(acc, "txtCurrPrice").Text = "4万";
                Func<string> asked = AnswerMessageBox(DialogResult.OK);
                buttons[1].PerformClick();
                Assert.Equal("提示", asked());
                Assert.Equal("", result.Text);
                Field<TextBox>(acc, "txtCurrPrice").Text = "41000";
                buttons[1].PerformClick();
                Assert.Equal("41500", result.Text);
            });
        }

        [Fact]
        public void SavedAmountsBecomeTheAcceleratorsButtonsAndANonNumberIsRefused()
        {
            string shipped = File.ReadAllText(DataPath("selfDefine.xml"));
            string refused = null, afterRefusal = null;
            OnUi(() =>
            {
                FormMain main = ShownMain();
                Func<bool> ran = WhenShown<FormAccelerate_SetSelfDefine>(f =>
                {
                    TextBox[] boxes = Field<TextBox[]>(f, "txtAdd");
                    boxes[0].Text = "abc";
                    Func<string> asked = AnswerMessageBox(DialogResult.OK);
                    Click(f, "btnSave");
                    refused = asked();
                    afterRefusal = File.ReadAllText(DataPath("selfDefine.xml"));
                    boxes[0].Text = "200";
                    boxes[2].Text = "1000";
                    Click(f, "btnSave");
                });
                Click(main, "btnSetQuickAdd");
                Assert.True(ran());
                Assert.Equal("提示", refused);
                Assert.Equal(shipped, afterRefusal);
                Button[] buttons = Field<Button[]>(new FormAccelerate(false, null), "btnAdd");
                Assert.Equal(new[] { "+200元", "+500元", "+1000元" }, buttons.Select(b => b.Text));
            });
        }

        [Fact]
        public void ALockDisablesTheButtonsUntilTheRightPasswordAndDifferentEntriesAreRefused()
        {
            OnUi(() =>
            {
                FormMain main = ShownMain();
                string refused = null, lockAfterRefusal = null;
                Func<bool> ran = WhenShown<FormAccelerate_SetSafeLock>(f =>
                {
                    Field<TextBox>(f, "txtPwd").Text = "carl2010";
                    Field<TextBox>(f, "txtPwdConfirm").Text = "carl2011";
                    Func<string> asked = AnswerMessageBox(DialogResult.OK);
                    Click(f, "btnSave");
                    refused = asked();
                    lockAfterRefusal = LockMd5();
                    Field<TextBox>(f, "txtPwdConfirm").Text = "carl2010";
                    Click(f, "btnSave");
                });
                Click(main, "btnSetSafeLock");
                Assert.True(ran());
                Assert.Equal("提示", refused);
                Assert.Equal("", lockAfterRefusal);
                Assert.NotEqual("", LockMd5());

                FormAccelerate acc = new FormAccelerate(false, null);
                acc.Show();
                Button[] buttons = Field<Button[]>(acc, "btnAdd");
                Assert.All(buttons, b => Assert.False(b.Enabled));
                Field<TextBox>(acc, "txtLockPwd").Text = "carl2011";
                Func<string> wrong = AnswerMessageBox(DialogResult.OK);
                Click(acc, "btnUnlock");
                Assert.Equal("提示", wrong());
                Assert.All(buttons, b => Assert.False(b.Enabled));
                Field<TextBox>(acc, "txtLockPwd").Text = "carl2010";
                Click(acc, "btnUnlock");
                Assert.All(buttons, b => Assert.True(b.Enabled));
            });
        }

        [Fact]
        public void TheChosenSimulationItemStartsItsPractiseWithTheAccelerator()
        {
            OnUi(() =>
            {
                FormMain main = ShownMain();
                int price = 0;
                bool mainHidden = false;
                DateTime before = DateTime.Now;
                Func<bool> ran = WhenShown<FormSimulateAccItem>(f =>
                {
                    Field<ComboBox>(f, "cbxItem").SelectedIndex = 0;
                    WhenShown<FormAccelerate>(acc =>
                    {
                        price = FormPractise._currRunningFormPractise_Bid.CurrentPrice;
                        mainHidden = !main.Visible;
                        acc.Close();
                    });
                    Click(f, "btnOK");
                });
                new FormSimulateAccItem(main).ShowDialog();
                Assert.True(ran());
                Assert.True(mainHidden);
                Assert.Equal(32000, price);
                Assert.True(FormPractise_End._practiseTime >= before);
            });
        }

        private string LockMd5()
        {
            DataSet lockDataSet = new DataSet();
            lockDataSet.ReadXml(DataPath("safeLock.xml"));
            return lockDataSet.Tables[0].Rows[0]["lockMd5"].ToString();
        }
    }
}

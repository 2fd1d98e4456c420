using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CarlBidAssist
{
    //竞拍加速器：每个快速加价量一个按钮。模拟时直接向模拟出价窗口出价，正式竞拍时算出应出的价格
    public class FormAccelerate : Form
    {
        public static FormAccelerate _currRunningAccelerator;
        private readonly bool _practise;
        private readonly FormPractise_Bid _bid;
        private string _lockMd5;
        private Button[] btnAdd;
        private TextBox txtCurrPrice, txtBidPrice, txtLockPwd;
        private Button btnUnlock;

        public FormAccelerate(bool practise, FormPractise_Bid bid)
        {
            _practise = practise;
            _bid = bid;
            DataSet lockDataSet = new DataSet();
            lockDataSet.ReadXml(@"../../data/safeLock.xml");
            _lockMd5 = lockDataSet.Tables[0].Rows[0]["lockMd5"].ToString();
            InitializeComponent();
            if (_bid != null)
            {
                //模拟出价窗口关闭时加速器随之关闭
                _bid.FormClosed += bid_FormClosed;
            }
        }

        private void bid_FormClosed(object sender, FormClosedEventArgs e)
        {
            Close();
        }

        private void FormAccelerate_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_bid != null)
                _bid.FormClosed -= bid_FormClosed;
            if (_currRunningAccelerator == this)
                _currRunningAccelerator = null;
        }

        //加价按钮：当前价格加上该按钮的加价量
        private void btnAdd_Click(object sender, EventArgs e)
        {
            int currPrice;
            if (_practise)
            {
                currPrice = _bid.CurrentPrice;
            }
            else if (!int.TryParse(txtCurrPrice.Text.Trim(), out currPrice))
            {
                MessageBox.Show("请输入正确的当前价格。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int price = currPrice + (int)((Button)sender).Tag;
            if (_practise)
            {
                _bid.Bid(price);
            }
            txtBidPrice.Text = price.ToString();
        }

        private void btnUnlock_Click(object sender, EventArgs e)
        {
            if (FormAccelerate_SetSafeLock.md5Hex(txtLockPwd.Text) != _lockMd5.ToLower())
            {
                MessageBox.Show("密码错误。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            _lockMd5 = string.Empty;
            setLocked(false);
        }

        private void setLocked(bool locked)
        {
            foreach (Button button in btnAdd)
                button.Enabled = !locked;
            txtLockPwd.Enabled = locked;
            btnUnlock.Enabled = locked;
        }

        private void InitializeComponent()
        {
            DataSet addDataSet = new DataSet();
            addDataSet.ReadXml(@"../../data/selfDefine.xml");
            DataRowCollection rows = addDataSet.Tables[0].Rows;
            btnAdd = new Button[rows.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                int amount = Convert.ToInt32(rows[i]["addPrice"].ToString());
                btnAdd[i] = new Button { Text = "+" + amount + "元", Tag = amount, Location = new Point(20, 80 + i * 36), Size = new Size(200, 30) };
                btnAdd[i].Click += btnAdd_Click;
                Controls.Add(btnAdd[i]);
            }
            int y = 80 + rows.Count * 36 + 10;
            Label lblCurrPrice = new Label { Text = "当前价格：", Location = new Point(20, 20), AutoSize = true };
            txtCurrPrice = new TextBox { Location = new Point(110, 17), Size = new Size(110, 24), Enabled = !_practise };
            Label lblBidPrice = new Label { Text = "应出价格：", Location = new Point(20, 50), AutoSize = true };
            txtBidPrice = new TextBox { Location = new Point(110, 47), Size = new Size(110, 24), ReadOnly = true };
            Label lblLockPwd = new Label { Text = "解锁密码：", Location = new Point(20, y + 3), AutoSize = true };
            txtLockPwd = new TextBox { Location = new Point(110, y), Size = new Size(110, 24), PasswordChar = '*' };
            btnUnlock = new Button { Text = "解锁", Location = new Point(140, y + 30), Size = new Size(80, 28) };
            btnUnlock.Click += btnUnlock_Click;
            Controls.AddRange(new Control[] { lblCurrPrice, txtCurrPrice, lblBidPrice, txtBidPrice, lblLockPwd, txtLockPwd, btnUnlock });
            setLocked(_lockMd5 != string.Empty);
            ClientSize = new Size(240, y + 70);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(330, 0);
            Text = _practise ? "模拟竞拍加速器" : "正式竞拍加速器";
            Load += (sender, e) => _currRunningAccelerator = this;
            FormClosed += FormAccelerate_FormClosed;
        }
    }
}

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CarlBidAssist
{
    //模拟竞拍出价窗口：时钟从开始时间起每秒走一秒，显示该秒的最低可成交价，11:30结束
    public class FormPractise_Bid : Form
    {
        private readonly string _itemFile;
        private readonly DataTable _priceTable;
        private DateTime _clock;
        private int _bidPrice;
        private Timer _timer;
        private Label lblClock, lblPrice, lblBid;
        private TextBox txtPrice;
        private Button btnBid;

        public FormPractise_Bid(string bidderNo, string itemFile, int startSec, DateTime startTime, int licenseNum)
        {
            _itemFile = itemFile;
            DataSet priceDataSet = new DataSet();
            priceDataSet.ReadXml(@"../../data/" + itemFile);
            _priceTable = priceDataSet.Tables[0];
            _clock = startTime;
            InitializeComponent(bidderNo, licenseNum);
            showClock();
        }

        //当前时钟所在秒的最低可成交价
        public int CurrentPrice
        {
            get { return priceAt((int)(_clock - _clock.Date.AddHours(10)).TotalSeconds); }
        }

        public void Bid(int price)
        {
            _bidPrice = price;
            lblBid.Text = "您的出价：" + price + "元";
        }

        private int priceAt(int second)
        {
            int price = Convert.ToInt32(_priceTable.Rows[0]["price"].ToString());
            foreach (DataRow row in _priceTable.Rows)
            {
                if (Convert.ToInt32(row["second"].ToString()) <= second)
                    price = Convert.ToInt32(row["price"].ToString());
            }
            return price;
        }

        private void showClock()
        {
            lblClock.Text = "系统时间：" + _clock.ToString("HH:mm:ss");
            lblPrice.Text = "目前最低可成交价：" + CurrentPrice + "元";
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            _clock = _clock.AddSeconds(1);
            showClock();
            if (_clock.TimeOfDay >= new TimeSpan(11, 30, 0))
                Close();
        }

        private void btnBid_Click(object sender, EventArgs e)
        {
            int price;
            if (!int.TryParse(txtPrice.Text.Trim(), out price))
            {
                MessageBox.Show("请输入正确的出价金额。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Bid(price);
        }

        private void FormPractise_Bid_Load(object sender, EventArgs e)
        {
            FormPractise._currRunningFormPractise_Bid = this;
            _timer.Start();
        }

        private void FormPractise_Bid_FormClosed(object sender, FormClosedEventArgs e)
        {
            _timer.Stop();
            FormPractise._currRunningFormPractise_Bid = null;
            new FormPractise_End(_itemFile, _bidPrice, priceAt(int.MaxValue)).Show();
        }

        private void InitializeComponent(string bidderNo, int licenseNum)
        {
            _timer = new Timer();
            _timer.Interval = 1000;
            _timer.Tick += timer_Tick;
            Label lblBidder = new Label { Text = "投标号：" + bidderNo, Location = new Point(20, 20), AutoSize = true };
            Label lblLicenseNum = new Label { Text = "本场投放额度：" + licenseNum, Location = new Point(20, 50), AutoSize = true };
            lblClock = new Label { Location = new Point(20, 80), AutoSize = true };
            lblPrice = new Label { Location = new Point(20, 110), AutoSize = true };
            txtPrice = new TextBox { Location = new Point(20, 140), Size = new Size(120, 24) };
            btnBid = new Button { Text = "出价", Location = new Point(150, 138), Size = new Size(80, 28) };
            btnBid.Click += btnBid_Click;
            lblBid = new Label { Text = "您的出价：", Location = new Point(20, 180), AutoSize = true };
            Controls.AddRange(new Control[] { lblBidder, lblLicenseNum, lblClock, lblPrice, txtPrice, btnBid, lblBid });
            ClientSize = new Size(320, 220);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(0, 0);
            Text = "模拟竞拍出价";
            Load += FormPractise_Bid_Load;
            FormClosed += FormPractise_Bid_FormClosed;
        }
    }
}

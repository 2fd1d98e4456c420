using System;
using System.Drawing;
using System.Windows.Forms;

namespace CarlBidAssist
{
    //竞拍练习器：显示拍卖场次，开始后打开模拟出价窗口
    public class FormPractise : Form
    {
        //正在运行的模拟出价窗口
        public static FormPractise_Bid _currRunningFormPractise_Bid;
        private readonly string _itemFile;
        private readonly int _startSec;
        private readonly DateTime _startTime;
        private readonly int _licenseNum;

        public FormPractise(string itemFile, int startSec, DateTime startTime, int licenseNum)
        {
            _itemFile = itemFile;
            _startSec = startSec;
            _startTime = startTime;
            _licenseNum = licenseNum;
            InitializeComponent();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            FormPractise_End._practiseTime = DateTime.Now;
            Hide();
            new FormPractise_Bid("test0001", _itemFile, _startSec, _startTime, _licenseNum).ShowDialog();
            Close();
        }

        private void InitializeComponent()
        {
            Label lblItem = new Label
            {
                Text = "拍卖场次：" + _startTime.ToString("yyyy年MM月dd日") + "\n本场投放额度：" + _licenseNum
                    + "\n练习开始时间：" + _startTime.ToString("HH:mm:ss") + "\n竞拍于11:30结束。",
                Location = new Point(20, 20),
                AutoSize = true
            };
            Button btnStart = new Button { Name = "btnStart", Text = "开始竞拍", Location = new Point(100, 120), Size = new Size(100, 30) };
            btnStart.Click += btnStart_Click;
            Controls.AddRange(new Control[] { lblItem, btnStart });
            ClientSize = new Size(300, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "竞拍练习器";
        }
    }
}

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CarlBidAssist
{
    //练习结束：显示出价、最低成交价、是否成功与用时，并记入练习记录
    public class FormPractise_End : Form
    {
        //练习开始的时间
        public static DateTime _practiseTime;
        private Label lblResult;

        public FormPractise_End(string itemFile, int bidPrice, int lowestPrice)
        {
            bool success = bidPrice >= lowestPrice;
            TimeSpan spent = DateTime.Now - _practiseTime;
            InitializeComponent();
            lblResult.Text = "您的出价：" + (bidPrice > 0 ? bidPrice + "元" : "未出价")
                + "\n最低成交价：" + lowestPrice + "元"
                + "\n结果：" + (success ? "成功中标" : "未中标")
                + "\n用时：" + (int)spent.TotalMinutes + "分" + spent.Seconds + "秒";

            DataSet recordDataSet = new DataSet();
            recordDataSet.ReadXml(@"../../data/practiseRecord.xml");
            recordDataSet.Tables[0].Rows.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itemFile.Replace(".xml", ""),
                bidPrice, lowestPrice, success, (int)spent.TotalSeconds);
            recordDataSet.WriteXml(@"../../data/practiseRecord.xml", XmlWriteMode.WriteSchema);
        }

        private void FormPractise_End_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is FormMain)
                {
                    form.Visible = true;
                    break;
                }
            }
        }

        private void InitializeComponent()
        {
            lblResult = new Label { Location = new Point(20, 20), AutoSize = true };
            Button btnClose = new Button { Text = "确定", Location = new Point(110, 130), Size = new Size(80, 28) };
            btnClose.Click += (sender, e) => Close();
            Controls.AddRange(new Control[] { lblResult, btnClose });
            ClientSize = new Size(300, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "练习结果";
            FormClosed += FormPractise_End_FormClosed;
        }
    }
}

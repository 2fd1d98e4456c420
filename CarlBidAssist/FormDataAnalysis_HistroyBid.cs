using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CarlBidAssist
{
    // The latest auction of bidItem.xml (by time, yyyyMM) and the rows of its item file.
    public class FormDataAnalysis_HistroyBid : Form
    {
        private DataGridView dgvBidDetail;

        public FormDataAnalysis_HistroyBid()
        {
            InitializeComponent();
            DataSet itemDataSet = new DataSet();
            itemDataSet.ReadXml(@"../../data/bidItem.xml");
            string time = itemDataSet.Tables[0].Select("", "time DESC")[0]["time"].ToString();
            Text = FormMain.monthName(time) + "拍卖价格及投标人数";
            DataSet bidDataSet = new DataSet();
            bidDataSet.ReadXml(@"../../data/" + time + ".xml");
            foreach (DataRow row in bidDataSet.Tables[0].Rows)
                dgvBidDetail.Rows.Add(row["second"], row["price"], row["bidNum"]);
        }

        private void InitializeComponent()
        {
            dgvBidDetail = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            dgvBidDetail.Columns.Add("second", "10:00后秒数");
            dgvBidDetail.Columns.Add("price", "最低成交价");
            dgvBidDetail.Columns.Add("bidNum", "投标人数");
            dgvBidDetail.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(dgvBidDetail);
            ClientSize = new Size(420, 480);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CarlBidAssist
{
    //练习评估：列出练习记录及成功的次数
    public class FormPractiseEvaluation : Form
    {
        private DataGridView dgvRecord;
        private Label lblSummary;

        public FormPractiseEvaluation()
        {
            InitializeComponent();
            DataSet recordDataSet = new DataSet();
            recordDataSet.ReadXml(@"../../data/practiseRecord.xml");
            DataTable records = recordDataSet.Tables[0];
            int successCount = 0;
            foreach (DataRow row in records.Rows)
            {
                if (Convert.ToBoolean(row["success"]))
                    successCount++;
            }
            dgvRecord.DataSource = records;
            lblSummary.Text = "共练习" + records.Rows.Count + "次，成功" + successCount + "次。";
        }

        private void InitializeComponent()
        {
            lblSummary = new Label { Location = new Point(12, 12), AutoSize = true };
            dgvRecord = new DataGridView
            {
                Location = new Point(12, 40),
                Size = new Size(560, 300),
                ReadOnly = true,
                AllowUserToAddRows = false
            };
            Controls.AddRange(new Control[] { lblSummary, dgvRecord });
            ClientSize = new Size(584, 352);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "练习评估";
        }
    }
}

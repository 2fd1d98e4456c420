using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CarlBidAssist
{
    // The lowestPrice of every auction in bidItem.xml, month by month, as a line with its values.
    public class FormDataAnalysis_BidTrend : Form
    {
        private static readonly Rectangle PlotArea = new Rectangle(70, 40, 480, 260);
        private DataRow[] _rows;
        private PointF[] _points;

        public FormDataAnalysis_BidTrend()
        {
            InitializeComponent();
            DataSet itemDataSet = new DataSet();
            itemDataSet.ReadXml(@"../../data/bidItem.xml");
            _rows = itemDataSet.Tables[0].Select("", "time ASC");
            int[] prices = _rows.Select(row => Convert.ToInt32(row["lowestPrice"].ToString())).ToArray();
            int min = prices.Min(), range = Math.Max(1, prices.Max() - min);
            _points = new PointF[_rows.Length];
            for (int i = 0; i < _rows.Length; i++)
                _points[i] = new PointF(PlotArea.Left + (float)PlotArea.Width * i / Math.Max(1, _rows.Length - 1), PlotArea.Bottom - (float)PlotArea.Height * (prices[i] - min) / range);
        }

        private void InitializeComponent()
        {
            ClientSize = new Size(PlotArea.Right + 70, PlotArea.Bottom + 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;
            Text = "历次拍卖最低成交价走势";
            Paint += FormDataAnalysis_BidTrend_Paint;
        }

        private void FormDataAnalysis_BidTrend_Paint(object sender, PaintEventArgs e)
        {
            if (_points.Length > 1)
                e.Graphics.DrawLines(Pens.Blue, _points);
            for (int i = 0; i < _points.Length; i++)
            {
                e.Graphics.FillEllipse(Brushes.Blue, _points[i].X - 3, _points[i].Y - 3, 6, 6);
                e.Graphics.DrawString(_rows[i]["lowestPrice"].ToString(), Font, Brushes.Black, _points[i].X - 20, _points[i].Y - 18);
                e.Graphics.DrawString(FormMain.monthName(_rows[i]["time"].ToString()), Font, Brushes.Black, _points[i].X - 30, PlotArea.Bottom + 25);
            }
        }
    }
}

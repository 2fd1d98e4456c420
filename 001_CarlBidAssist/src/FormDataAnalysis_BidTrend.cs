using System;
using System.Windows.Forms;

namespace CarlBidAssist
{
    public class FormDataAnalysis_BidTrend : Form
    {

        public FormDataAnalysis_BidTrend()
        {
        }
    }
}

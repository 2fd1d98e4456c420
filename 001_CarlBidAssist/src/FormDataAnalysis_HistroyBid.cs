using System;
using System.Windows.Forms;

namespace CarlBidAssist
{
    public class FormDataAnalysis_HistroyBid : Form
    {

        public FormDataAnalysis_HistroyBid()
        {
        }
    }
}

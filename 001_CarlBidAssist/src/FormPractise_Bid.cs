using System;
using System.Windows.Forms;

namespace CarlBidAssist
{
    public class FormPractise_Bid : Form
    {

        public FormPractise_Bid(string bidderNo, string itemFile, int startSec, DateTime startTime, int licenseNum)
        {
        }
    }
}

using System;
using System.Windows.Forms;

namespace CarlBidAssist
{
    public class FormPractise : Form
    {
        public static FormPractise_Bid _currRunningFormPractise_Bid;
        public FormPractise(string itemFile, int startSec, DateTime startTime, int licenseNum)
        {
        }
    }
}

using System;
using System.Windows.Forms;

namespace CarlBidAssist
{
    public class FormAccelerate : Form
    {
        public static FormAccelerate _currRunningAccelerator;
        public FormAccelerate(bool practise, FormPractise_Bid bid)
        {
        }
    }
}

using System;
using System.Windows.Forms;

namespace CarlBidAssist
{
    public class FormTip : Form
    {

        public FormTip(int tip, FormMain main)
        {
        }
    }
}

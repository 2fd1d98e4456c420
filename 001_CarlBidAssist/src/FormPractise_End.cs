using System;
using System.Windows.Forms;

namespace CarlBidAssist
{
    public class FormPractise_End : Form
    {
        public static DateTime _practiseTime;
        public FormPractise_End()
        {
        }
    }
}

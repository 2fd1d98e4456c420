using System;
using System.Windows.Forms;

namespace CarlBidAssist
{
    public class FormPractiseEvaluation : Form
    {

        public FormPractiseEvaluation()
        {
        }
    }
}

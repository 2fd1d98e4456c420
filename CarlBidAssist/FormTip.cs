using System;
using System.Drawing;
using System.Windows.Forms;

namespace CarlBidAssist
{
    // Tip 1 (data analysis) and tip 3 (live accelerator): the feature needs a registered copy.
    public class FormTip : Form
    {
        private readonly int _tip;
        private readonly FormMain _main;
        private Button btnRegister;
        private Button btnClose;

        public FormTip(int tip, FormMain main)
        {
            _tip = tip;
            _main = main;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label lblTip = new Label { Location = new Point(20, 20), Size = new Size(340, 60) };
            lblTip.Text = (_tip == 3 ? "正式竞拍加速器" : "数据分析功能") + "仅对注册用户开放，请注册后使用。";
            btnRegister = new Button { Name = "btnRegister", Text = "注册", Location = new Point(180, 90) };
            btnRegister.Click += btnRegister_Click;
            btnClose = new Button { Name = "btnClose", Text = "关闭", Location = new Point(270, 90) };
            btnClose.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { lblTip, btnRegister, btnClose });
            ClientSize = new Size(380, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "提示";
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            _main.btnRegister_Click(sender, e);
            Close();
        }
    }
}

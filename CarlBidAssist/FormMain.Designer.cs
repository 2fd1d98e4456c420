using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CarlBidAssist
{
    public partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        public FormMain()
        {
            InitializeComponent();
            loadStrategry();
            // cbxSimulateItem lists only the auctions shown in the simulator, in file order:
            // btnSimulation_Click maps index n to the n-th such row.
            foreach (DataRow row in simulationItems())
                cbxSimulateItem.Items.Add(monthName(row["time"].ToString()) + "拍卖");
        }

        // The auctions of bidItem.xml flagged displayInSimulation, in file order.
        internal static List<DataRow> simulationItems()
        {
            List<DataRow> items = new List<DataRow>();
            DataSet itemDataSet = new DataSet();
            itemDataSet.ReadXml(@"../../data/bidItem.xml");
            foreach (DataRow row in itemDataSet.Tables[0].Rows)
            {
                if (Convert.ToBoolean(row["displayInSimulation"].ToString()))
                    items.Add(row);
            }
            return items;
        }

        // An auction's time (yyyyMM) as shown, such as 2010年03月.
        internal static string monthName(string time)
        {
            return time.Substring(0, 4) + "年" + time.Substring(4, 2) + "月";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private Button NewButton(string name, string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Location = new Point(x, y);
            button.Size = new Size(150, 32);
            button.Click += click;
            return button;
        }

        private LinkLabel NewLink(string name, string text, int x, int y, LinkLabelLinkClickedEventHandler click)
        {
            LinkLabel link = new LinkLabel();
            link.Name = name;
            link.Text = text;
            link.Location = new Point(x, y);
            link.AutoSize = true;
            link.LinkClicked += click;
            return link;
        }

        private Label NewLabel(string name, string text, int x, int y)
        {
            Label label = new Label();
            label.Name = name;
            label.Text = text;
            label.Location = new Point(x, y);
            label.AutoSize = true;
            return label;
        }

        private Panel NewPanel(string name, bool visible, params Control[] controls)
        {
            Panel panel = new Panel();
            panel.Name = name;
            panel.Location = new Point(180, 12);
            panel.Size = new Size(600, 420);
            panel.Visible = visible;
            panel.Controls.AddRange(controls);
            return panel;
        }

        // One hidden link and author label per article row, filled by loadStrategry.
        private void AddArticleLinks(LinkLabel[] links, Label[] authors, string linkName, string authorName, int x)
        {
            for (int i = 0; i < links.Length; i++)
            {
                links[i] = NewLink(linkName + (i + 1), "", x, 40 + i * 45, linkLblPolicy_LinkClicked);
                authors[i] = NewLabel(authorName + (i + 1), "", x + 20, 60 + i * 45);
                links[i].Tag = "";
                links[i].Visible = false;
                authors[i].Visible = false;
                this.panStrategy.Controls.Add(links[i]);
                this.panStrategy.Controls.Add(authors[i]);
            }
        }

        private void InitializeComponent()
        {
            this.btnHome = NewButton("btnHome", "首页", 12, 12, btnHome_Click);
            this.btnPractise = NewButton("btnPractise", "竞拍练习", 12, 52, btnPractise_Click);
            this.btnStrategy = NewButton("btnStrategy", "竞拍策略", 12, 92, btnStrategy_Click);
            this.btnDataAnalysis = NewButton("btnDataAnalysis", "数据分析", 12, 132, btnDataAnalysis_Click);
            this.btnAccelerator = NewButton("btnAccelerator", "竞拍加速器", 12, 172, btnAccelerator_Click);
            this.btnAgencyService = NewButton("btnAgencyService", "代拍服务", 12, 212, btnAgencyService_Click);
            this.btnRegister = NewButton("btnRegister", "注册", 12, 252, btnRegister_Click);
            this.btnQuit = NewButton("btnQuit", "退出", 12, 400, btnQuit_Click);

            this.linkLabel1 = NewLink("linkLabel1", "公司网站", 20, 120, linkLabel1_LinkClicked);
            this.linkLabel3 = NewLink("linkLabel3", "产品介绍", 20, 150, linkLabel3_LinkClicked);
            this.linkLabel4 = NewLink("linkLabel4", "新浪微博", 20, 180, linkLabel4_LinkClicked);
            this.linkLabel5 = NewLink("linkLabel5", "新浪博客", 20, 210, linkLabel5_LinkClicked);
            this.linkLabel7 = NewLink("linkLabel7", "网上商店", 20, 240, linkLabel7_LinkClicked);
            this.panHome = NewPanel("panHome", true,
                NewLabel("lblWelcome", "欢迎使用沪牌竞拍助手：竞拍练习、竞拍策略、数据分析与竞拍加速器。", 20, 20),
                linkLabel1, linkLabel3, linkLabel4, linkLabel5, linkLabel7);

            this.cbxSimulateItem = new ComboBox();
            this.cbxSimulateItem.Name = "cbxSimulateItem";
            this.cbxSimulateItem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSimulateItem.Location = new Point(120, 20);
            this.cbxSimulateItem.Size = new Size(200, 24);
            this.cbxSimulateStartTime = new ComboBox();
            this.cbxSimulateStartTime.Name = "cbxSimulateStartTime";
            this.cbxSimulateStartTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSimulateStartTime.Location = new Point(120, 60);
            this.cbxSimulateStartTime.Size = new Size(200, 24);
            this.cbxSimulateStartTime.Items.AddRange(new object[] {
                "10:55", "11:00", "11:05", "11:10", "11:15", "11:20", "11:25", "11:26", "11:27", "11:28", "11:29"});
            this.btnSimulation = NewButton("btnSimulation", "竞拍练习器", 20, 110, btnSimulation_Click);
            this.btnAcceleratorPractise = NewButton("btnAcceleratorPractise", "模拟加速器", 20, 150, btnAcceleratorPractise_Click);
            this.btnPractiseEvaluation = NewButton("btnPractiseEvaluation", "练习评估", 20, 190, btnPractiseEvaluation_Click);
            this.panPractise = NewPanel("panPractise", false,
                NewLabel("lblSimulateItem", "拍卖场次：", 20, 24), cbxSimulateItem,
                NewLabel("lblSimulateStartTime", "开始时间：", 20, 64), cbxSimulateStartTime,
                btnSimulation, btnAcceleratorPractise, btnPractiseEvaluation);

            this.panStrategy = NewPanel("panStrategy", false,
                NewLabel("lblPolicyTitle", "竞拍评论", 20, 10), NewLabel("lblSuggTitle", "竞拍建议", 320, 10));
            LinkLabel[] policyLinks = new LinkLabel[8], suggLinks = new LinkLabel[4];
            Label[] policyAuthors = new Label[8], suggAuthors = new Label[4];
            AddArticleLinks(policyLinks, policyAuthors, "linkLblPolicy_", "lblPolicyAuthor_", 20);
            AddArticleLinks(suggLinks, suggAuthors, "linkLblSugg_", "lblSuggAuthor_", 320);
            this.linkLblPolicy_1 = policyLinks[0]; this.lblPolicyAuthor_1 = policyAuthors[0];
            this.linkLblPolicy_2 = policyLinks[1]; this.lblPolicyAuthor_2 = policyAuthors[1];
            this.linkLblPolicy_3 = policyLinks[2]; this.lblPolicyAuthor_3 = policyAuthors[2];
            this.linkLblPolicy_4 = policyLinks[3]; this.lblPolicyAuthor_4 = policyAuthors[3];
            this.linkLblPolicy_5 = policyLinks[4]; this.lblPolicyAuthor_5 = policyAuthors[4];
            this.linkLblPolicy_6 = policyLinks[5]; this.lblPolicyAuthor_6 = policyAuthors[5];
            this.linkLblPolicy_7 = policyLinks[6]; this.lblPolicyAuthor_7 = policyAuthors[6];
            this.linkLblPolicy_8 = policyLinks[7]; this.lblPolicyAuthor_8 = policyAuthors[7];
            this.linkLblSugg_1 = suggLinks[0]; this.lblSuggAuthor_1 = suggAuthors[0];
            this.linkLblSugg_2 = suggLinks[1]; this.lblSuggAuthor_2 = suggAuthors[1];
            this.linkLblSugg_3 = suggLinks[2]; this.lblSuggAuthor_3 = suggAuthors[2];
            this.linkLblSugg_4 = suggLinks[3]; this.lblSuggAuthor_4 = suggAuthors[3];

            this.btnPrice_BidNumDetail = NewButton("btnPrice_BidNumDetail", "上次竞拍价格详情", 20, 20, btnPrice_BidNumDetail_Click);
            this.btnBidHistoryTrend = NewButton("btnBidHistoryTrend", "历史价格走势", 20, 60, btnBidHistoryTrend_Click);
            this.panDataAnalysis = NewPanel("panDataAnalysis", false, btnPrice_BidNumDetail, btnBidHistoryTrend);

            this.btnRunAccelerator = NewButton("btnRunAccelerator", "正式竞拍加速器", 20, 20, btnRunAccelerator_Click);
            this.btnSetQuickAdd = NewButton("btnSetQuickAdd", "设置快速加价", 20, 60, btnSetQuickAdd_Click);
            this.btnSetSafeLock = NewButton("btnSetSafeLock", "个人信息保护", 20, 100, btnSetSafeLock_Click);
            this.panAccelerator = NewPanel("panAccelerator", false, btnRunAccelerator, btnSetQuickAdd, btnSetSafeLock);

            this.linkLabel6 = NewLink("linkLabel6", "联系客服", 20, 60, linkLabel6_LinkClicked);
            this.panAgencyService = NewPanel("panAgencyService", false,
                NewLabel("lblAgencyService", "代拍服务请联系客服。", 20, 20), linkLabel6);

            this.linkLblQA = NewLink("linkLblQA", "常见问题", 20, 60, linkLblQA_LinkClicked);
            this.panRegister = NewPanel("panRegister", false,
                NewLabel("lblRegister", "请将本机的机器码发给客服，以获取注册码。", 20, 20), linkLblQA);

            this.lblVersionInfo = NewLabel("lblVersionInfo", "", 180, 440);
            this.lblExpirTime = NewLabel("lblExpirTime", "", 300, 440);
            this.lblExpirTime.Visible = false;

            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 470);
            this.Controls.AddRange(new Control[] {
                btnHome, btnPractise, btnStrategy, btnDataAnalysis, btnAccelerator, btnAgencyService, btnRegister, btnQuit,
                panHome, panPractise, panStrategy, panDataAnalysis, panAccelerator, panAgencyService, panRegister,
                lblVersionInfo, lblExpirTime});
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.FormMain_Load);
        }

        #endregion

        private Button btnHome, btnPractise, btnStrategy, btnDataAnalysis, btnAccelerator, btnAgencyService, btnRegister, btnQuit;
        private Button btnSimulation, btnAcceleratorPractise, btnPractiseEvaluation;
        private Button btnRunAccelerator, btnSetQuickAdd, btnSetSafeLock, btnPrice_BidNumDetail, btnBidHistoryTrend;
        private Panel panHome, panPractise, panStrategy, panDataAnalysis, panAccelerator, panAgencyService, panRegister;
        private ComboBox cbxSimulateItem, cbxSimulateStartTime;
        private Label lblVersionInfo, lblExpirTime;
        private LinkLabel linkLabel1, linkLabel3, linkLabel4, linkLabel5, linkLabel6, linkLabel7, linkLblQA;
        private LinkLabel linkLblPolicy_1, linkLblPolicy_2, linkLblPolicy_3, linkLblPolicy_4;
        private LinkLabel linkLblPolicy_5, linkLblPolicy_6, linkLblPolicy_7, linkLblPolicy_8;
        private Label lblPolicyAuthor_1, lblPolicyAuthor_2, lblPolicyAuthor_3, lblPolicyAuthor_4;
        private Label lblPolicyAuthor_5, lblPolicyAuthor_6, lblPolicyAuthor_7, lblPolicyAuthor_8;
        private LinkLabel linkLblSugg_1, linkLblSugg_2, linkLblSugg_3, linkLblSugg_4;
        private Label lblSuggAuthor_1, lblSuggAuthor_2, lblSuggAuthor_3, lblSuggAuthor_4;
    }
}

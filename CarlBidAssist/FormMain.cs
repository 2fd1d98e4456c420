/*
 * At startup the main form decides whether to run and how much of its interface to enable. It
 * closes unless the process looked up by id has one of the listed shell names and no process with
 * a listed name is running; it then decodes a registration code from a local XML file into a
 * machine value and a date window. Next it runs an external check method inside a temporary
 * application domain and compares an MD5 of its own assembly file with a trailer kept in the
 * file's last 32 bytes, closing on any failure. If the decoded machine value matches this machine,
 * a database record can narrow the window, and the check date against that window chooses a full
 * or a restricted interface. The other handlers switch between seven panels, open links and
 * documents, and fill policy labels from a second XML file, while DES helpers sharing one key and
 * IV encrypt and decrypt the strings used throughout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices; // Runtime.InteropServices的命名空间
using System.Numerics;
using System.Globalization;
using System.Text;

namespace CarlBidAssist
{
    public partial class FormMain : System.Windows.Forms.Form
    {

        /// <summary>
        /// Runs each gate in order and returns right after Close() at the first failure, so later
        /// steps assume every earlier check passed; only the date window decides between the full
        /// and restricted interface.
        /// </summary>
        private void FormMain_Load(object sender, System.EventArgs e)
        {
            Process currProcess = Process.GetCurrentProcess();
            // The id returned by FillDetailUseWmi for this process is converted to an int, and the
            // process with that id supplies the name checked below.
            Process parentProcess = Process.GetProcessById(Convert.ToInt32(FillDetailUseWmi(currProcess.Id)));
            // The string comparison is exact and case-sensitive, so each accepted name is listed
            // in three casings.
            string[] strArray = { "explorer", "Explorer", "EXPLORER", "cmd", "Cmd", "CMD" };
            int  explorerIndex;
            for(explorerIndex = 0; explorerIndex < strArray.Length; explorerIndex++)
            {
                if(strArray[explorerIndex] == parentProcess.ProcessName)
                    break;
            }
            // explorerIndex reaches strArray.Length only when the loop finds no match, and in that
            // case the else branch closes the form.
            if(explorerIndex != strArray.Length)
            {
                Process[] MonProcess = Process.GetProcesses(); // 获得当前进程列表
                bool bFoundMon = false;
                foreach (Process p in MonProcess) //遍历当前进程列表
                {
                    if (p.ProcessName == "Filemon")
                    {
                        bFoundMon = true;
                        break;
                    }
                    if (p.ProcessName == "Diskmon")
                    {
                        bFoundMon = true;
                        break;
                    }
                    if (p.ProcessName == "Regmon")
                    {
                        bFoundMon = true;
                        break;
                    }
                    if (p.ProcessName == "hiew32")
                    {
                        bFoundMon = true;
                        break;
                    }
                    if (p.ProcessName == "SI405W9X")
                    {
                        bFoundMon = true;
                        break;
                    }
                    // The length check guards the two Substring(0, 6) calls, which throw on names
                    // shorter than six characters.
                    if(p.ProcessName.Length >= 6)
                    {
                        if (p.ProcessName.Substring(0, 6) == "W32dsm")
                        {
                            bFoundMon = true;
                            break;
                        }

                        if (p.ProcessName.Substring(0, 6) == "apis32")
                        {
                            bFoundMon = true;
                            break;
                        }

                    }
                }
                if (bFoundMon)
                {
                    Close();
                    return;
                }

            }
            else
            {
                Close();
                return;
            }
            DataSet sysInfo = new DataSet();
            // The relative path resolves against the current working directory. The first row of
            // the first table must exist, and this read sits outside any try, so a missing file or
            // row throws out of Load.
            sysInfo.ReadXml("../../data/sysInfo.xml");
            string lcd = sysInfo.Tables[0].Rows[0]["regCode"].ToString();
            // un and ed are base64 byte arrays that later become the exponent and the modulus. The
            // BigInteger byte-array constructor reads them as little-endian two's complement.
            string un = "AQAB";
            string ed = "yi2XKdUdxTfXgiqfjzdePAyTy8RT5xqPaYDPtPn2dSlU/TDy/e+AElUZ+2rW/voyhnt5nK01xbogbw/DhaI9uYB0Z6N0/o56pU8r8zs3/K2Yvrba38Hzhs+IcNSuP029jn4OAFBXt5KZJEC58m73kroj8sLz69VuMjmavwYU9RUHoQdndH++Plza53AOhrXY0AAnQXTo1o0TAsuqhIx+7PEX+kwQUKw1P6VaPk5Q8psfLT69sdr7/jWX/4HEucTGGvpo3hBnznznmbqTnJgUWuVnMeHhhw3p/5AjBT0nd2yQTaGqWkvz1i1iCUsf8YecqGwWS8V+dW/Se3MzyZXB5w==";
            // The machine value is encrypted with bsDPEncr so it can be compared with cd, which
            // goes through the same encryption.
            string mcie = bsDPEncr(new FS_GetMcieoe().getMcieoe());
            string cd;
            // The start date is set after the end date, so an empty window remains unless a
            // decoded code replaces both, and an empty window leads to the restricted interface.
            DateTime startDate = new DateTime(2099,12,30);
            DateTime endDate = new DateTime(1999,01,01);

            string rk = "";
            // A usable code needs at least 652 characters: the 108-character date block plus the
            // 544 characters kept around it.
            if (lcd.Length < 652)
            {
                cd = "";
            }
            else
            {
                try
                {
                    // mc adds up the hex values of the first 16 characters, 0 to 15 each, and
                    // lowercase or non-hex characters add nothing. With the 16 added afterwards it
                    // falls between 16 and 256, e.g. "0000000000000001" gives 1 + 16 = 17.
                    int mc = 0;
                    for (int i = 0; i <16; i++)
                    {
                        char result = Convert.ToChar(Convert.ToChar(lcd.Substring(i, 1)));
                        if ((result >= '0') && (result <= '9'))
                            mc += result - '0';
                        if ((result >= 'A') && (result <= 'F'))
                            mc += result - 'A' + 10;
                    }
                    mc += 16;
                    // The 108-character block at offset mc decodes to 54 characters. The start
                    // date's ciphertext is at 0..23 and the end date's at 30..53, 24 base64
                    // characters each.
                    string vc = getSourceFormatedStr(lcd.Substring(mc, 108));
                    // Cutting the block out leaves lcd exactly 544 characters long: the first mc
                    // characters followed by the 544 − mc characters after the block.
                    lcd = lcd.Substring(0, mc) + lcd.Substring(mc + 108, 544 - mc) ;
                    startDate = Convert.ToDateTime(decryptPwd(vc.Substring(0, 24)));
                    endDate = Convert.ToDateTime(decryptPwd(vc.Substring(30, 24)));

                    // The first two characters, swapped, form a hex byte from 0 to 255, e.g. "A1"
                    // gives "1A" = 26. It is raised to at least 2 so the 32-character key taken at
                    // that offset cannot overlap these two characters.
                    string codeStr = lcd.Substring(1, 1) + lcd.Substring(0, 1);
                    int codeOrder = Convert.ToUInt16(codeStr, 16);  //编码顺序
                    if (codeOrder < 2)
                        codeOrder = 2;
                     rk = lcd.Substring(codeOrder, 32);
                    // Removing the 32 key characters leaves lcd at 512 characters, so the loop's
                    // highest index, 255 * 2 + 1 = 511, stays in range.
                    lcd = lcd.Substring(0, codeOrder) + lcd.Substring(codeOrder + 32, lcd.Length - codeOrder - 32);
                    // For each of pairs 1 to 255, the pair is swapped and read as a byte, then
                    // XORed with key byte i % 8. Only the first 16 characters of rk are used.
                    // Example: pair "3A" gives 0xA3; if rk holds "0F" at that slot, 0xA3 ^ 0x0F =
                    // 0xAC, which appends "AC". HexEscape yields "%XX", and Substring(1, 2) keeps
                    // the two hex digits, so codeStr ends up as 512 hex characters.
                    for (int i = 1; i < 256; i++)
                    {
                        uint k1 = Convert.ToUInt16(lcd.Substring(i * 2 + 1, 1) + lcd.Substring(i * 2, 1), 16);
                        uint k2 = Convert.ToUInt16(rk.Substring((i % 8) * 2, 2), 16);
                        codeStr += Uri.HexEscape(Convert.ToChar(k1 ^ k2)).Substring(1, 2);/// 解码过程
                    }
                    byte[] byDigits = Convert.FromBase64String(un);
                    byte[] byModulus = Convert.FromBase64String(ed);
                    BigInteger cipherTerms = new BigInteger(byDigits);
                    BigInteger cipherModulus = new BigInteger(byModulus);
                    // The hex string is raised to the exponent modulo the modulus, turned into
                    // text and encrypted, so cd is comparable with mcie.
                    cd = bsDPEncr(encSat(codeStr, cipherTerms, cipherModulus));
                }
                catch
                {
                    cd = "";
                }
            }

            string dllPath;
            dllPath = Path.GetFullPath(@"../../dll/compareExe.dll");
            string strClassName = "compareExe.LoadCompareExe";
            string strMethodName = "CalcMainProgram";

            string domainName = AppDomain.CurrentDomain.FriendlyName; //得到应用程序域的名称
            // The DLL is loaded in a separate domain so unloading that domain afterwards releases
            // it. The proxy type comes from this assembly, and the call gets this assembly's path
            // as its only argument.
            AppDomain doMain = AppDomain.CreateDomain("DLL Unload test");
            string assemblyFileName = Assembly.GetExecutingAssembly().Location;
            ProxyObject_Bool proxy = (ProxyObject_Bool)doMain.CreateInstanceFromAndUnwrap(assemblyFileName, "CarlBidAssist.ProxyObject_Bool");
            proxy.LoadAssembly(dllPath);
            // A false result unloads the domain and closes. On success the domain is unloaded too
            // before the code continues.
            if (!proxy.Invoke(strClassName, strMethodName, new object[] { assemblyFileName }))
            {
                AppDomain.Unload(doMain);
                proxy = null;
                Close();
                return;

            }
            AppDomain.Unload(doMain);
            proxy = null;
            // The last 32 bytes of this assembly file are a trailer. It is decrypted to bytes, and
            // its first 16 bytes must equal the MD5 of everything before it.
            string assemblyCodeFile = this.GetType().Assembly.Location;
            MD5 md5Code = MD5.Create();
            try
            {
                FileStream fsdll = new FileStream(assemblyCodeFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // A file of 32 bytes or fewer cannot hold a trailer plus content, so it closes the
                // form.
                if (fsdll.Length > 32)
                {
                    byte[] lcdData = new byte[32];
                    fsdll.Seek(-32, SeekOrigin.End);
                    fsdll.Read(lcdData, 0, 32);
                    byte[] lcdm = System.Convert.FromBase64String(bsDPDryp(System.Convert.ToBase64String(lcdData)));
                    // Each of the first 16 bytes is rotated left by 3 bits before comparison.
                    // Example: 0x81 = 10000001 becomes 00001100 = 0x0C.
                    for (int i = 0; i < 16;i++ )
                    {
                        uint st0 = (uint)lcdm[i];
                        uint st1 = (uint)st0 >> 5;
                        uint st2 = ((st0 << 3) | st1) & 0xff;
                        lcdm[i] = (byte)st2;
                    }
                    byte[] dllData = new byte[fsdll.Length - 32] ;
                    fsdll.Seek(0, SeekOrigin.Begin);
                    fsdll.Read(dllData, 0, dllData.Length);
                    byte[] hashSumComputed = md5Code.ComputeHash(dllData);
                    int count;
                    for (count = 0; count < 16;count++ )
                    {
                        if (hashSumComputed[count] != lcdm[count])
                            break;
                    }
                    // count is below 16 at the first byte that differs, and any difference closes
                    // the form.
                    if(count !=16)
                    {
                        Close();
                        return;
                    }
                }
                else
                {
                    fsdll.Close();
                    Close();
                    return;
                }
            }
            catch
            {
                Close();
                return;
            }
            // The decoded code matches this machine only when mcie equals cd. Otherwise the final
            // else shows the restricted interface and hides the expiry date.
            if (mcie == cd)
            {
                try
                {
                    // The request has a 1-second timeout and serves as a reachability probe. If it
                    // fails, the catch leaves _remoteInfo empty and only the local window applies.
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://www.vendor.example/netTest.htm");
                    req.Timeout = 1000;
                    HttpWebResponse respTest = (HttpWebResponse)req.GetResponse();
                    respTest.Close();
                    WebClient webtest = new WebClient();
                    // The downloaded file goes to the working directory and is deleted once its
                    // first cell has been read. That cell holds a DES-encrypted connection string.
                    webtest.DownloadFile("http://www.vendor.example/updatePatch/versionConn.xml", "versionConn.xml");
                    DataSet connDataSet = new DataSet();
                    connDataSet.ReadXml(@"versionConn.xml");
                    string strVersionConn = connDataSet.Tables[0].Rows[0][0].ToString();
                    connDataSet.Dispose();
                    File.Delete(@"versionConn.xml");

                    string decryStr_c = decryptPwd(strVersionConn);
                    SqlConnection conn = new SqlConnection(decryStr_c);
                    string machineCode = new FS_GetMcieoe().getMcieoe();
                    // Only the machine code is a parameter. The product filters are fixed text in
                    // the query, and getDate() returns the server's own date alongside the window.
                    string sql = @"Select [validStartDate],[validEndDate],getDate() as ServDate from [freeman_bills] where [machineCode]=@machineCode and [prodID]='106' and [prodName]='LicenseBid' and [prodVersion]='3.0.2'";
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@machineCode", machineCode);
                    cmd.Connection = conn;
                    SqlDataAdapter adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    DataSet billData = new DataSet();
                    adapter.Fill(billData, @"billsDetail");
                    // A matching row stores the two stored values joined into one string. No row
                    // stores the "NULLBILL" marker, which keeps the local window but still counts
                    // as non-empty below.
                    if(billData.Tables[@"billsDetail"].Rows.Count !=0)
					{
                        _remoteInfo = billData.Tables[0].Rows[0]["validStartDate"].ToString() + billData.Tables[0].Rows[0]["validEndDate"].ToString();
                        _servDate = billData.Tables[0].Rows[0]["ServDate"].ToString(); 
					}
					else
					{
						_remoteInfo = @"NULLBILL";
					}
				
                }
                catch
                {
                   _remoteInfo = System.String.Empty;
                }
                // Each 24-character half decrypts to a date. The remote record can only narrow the
                // local window, moving its start later or its end earlier, never widen it.
                if ((_remoteInfo != System.String.Empty) && (_remoteInfo != @"NULLBILL"))
				{
					DateTime dttime =Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(0,24)));
					if(dttime > startDate)
					{
						startDate = dttime;
					}
					dttime = Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(24 ,24)));
					if(dttime < endDate)
					{
						endDate = dttime;
					}

				}
                // An empty window, whether from sentinel dates, a bad code or narrowing, gives the
                // restricted interface with the end date shown.
                if (startDate > endDate)
				{
					this.Text = decryptPwd(hnqW);
                    cbxSimulateItem.Enabled = false;
                    cbxSimulateStartTime.Enabled = false;
					btnRunAccelerator.ForeColor = System.Drawing.Color.Gray;
                    btnPrice_BidNumDetail.ForeColor = System.Drawing.Color.Gray;
					btnBidHistoryTrend.ForeColor = System.Drawing.Color.Gray;
					lblVersionInfo.Text = decryptPwd(vstgiRT);
					lblExpirTime.Text =  endDate.ToShortDateString();
					lblExpirTime.Visible = true;
                    lblExpirTime.Location = new Point(lblVersionInfo.Width + lblVersionInfo.Location.X, lblExpirTime.Location.Y );
				}
				else
				{
					// The server's date is used only when a row was returned. On "NULLBILL"
					// _servDate stays empty, and after a failure _remoteInfo is empty, so both of
					// those fall back to the local date.
					DateTime chkDate;
					if(_remoteInfo != System.String.Empty)
					{
						if(_servDate != System.String.Empty)
						{

							chkDate = Convert.ToDateTime(_servDate);
						}
						else
						{
							chkDate = System.DateTime.Today;
						}
					}
					else
					{
						chkDate = System.DateTime.Today;
					}
                    // Both bounds are inclusive, so the first and the last day of the window still
                    // count as valid.
                    if ((chkDate >= startDate) && (chkDate <= endDate))
					{
						this.Text = decryptPwd(hnqW);
						TimeSpan ts = endDate.Subtract(chkDate);
						// Example: an end date 10 days after chkDate gives TotalDays = 10, which
						// is under 40, so the reminder is shown.
						if(ts.TotalDays < 40)
						{
							String info = decryptPwd(vskgiRT) + endDate.ToShortDateString() + decryptPwd(aavsgiRT);
							MessageBox.Show(info,"提醒",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						}

						lblVersionInfo.Text = decryptPwd(vstgiRT);
						lblExpirTime.Text =  endDate.ToShortDateString();
						lblExpirTime.Visible = true;
                        lblExpirTime.Location = new Point(lblVersionInfo.Width + lblVersionInfo.Location.X, lblExpirTime.Location.Y);
					}
					else
					{
						// A check date outside a non-empty window gets the same restricted
						// interface as an empty window.
						this.Text = decryptPwd(hnqW);
                        cbxSimulateItem.Enabled = false;
                        cbxSimulateStartTime.Enabled = false;
						btnRunAccelerator.ForeColor = System.Drawing.Color.Gray;
                        btnPrice_BidNumDetail.ForeColor = System.Drawing.Color.Gray;
						btnBidHistoryTrend.ForeColor = System.Drawing.Color.Gray;
						lblVersionInfo.Text = decryptPwd(vstgiRT);
						lblExpirTime.Text =  endDate.ToShortDateString();
						lblExpirTime.Visible = true;
                        lblExpirTime.Location = new Point(lblVersionInfo.Width + lblVersionInfo.Location.X, lblExpirTime.Location.Y);
					}
            }
        }
        else
        {
            // A machine mismatch disables the simulation controls and hides the expiry label,
            // since no trusted end date is known.
            this.Text = decryptPwd(hnqW);
            cbxSimulateItem.Enabled = false;
            cbxSimulateStartTime.Enabled = false;
            btnRunAccelerator.ForeColor = System.Drawing.Color.Gray;
            btnPrice_BidNumDetail.ForeColor = System.Drawing.Color.Gray;
            btnBidHistoryTrend.ForeColor = System.Drawing.Color.Gray;
            lblVersionInfo.Text = decryptPwd(vstgiRT);
            lblExpirTime.Visible = false;
        }
    }

        /// <summary>
        /// Closes only after the user confirms with Yes.
        /// </summary>
        private void btnQuit_Click(object sender, System.EventArgs e)
        {
            DialogResult result;
            result = MessageBox.Show("您确定要退出？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk);
            if(result == DialogResult.Yes)
            {

                Close();
            }
          
        }

        /// <summary>
        /// Each navigation button hides every panel first, so only the one it shows stays visible.
        /// </summary>
        private void btnPractise_Click(object sender, System.EventArgs e)
        {
            hideAllPanels();
            panPractise.Visible = true;
        }

        private void btnStrategy_Click(object sender, System.EventArgs e)
        {

            hideAllPanels();
            panStrategy.Visible = true;
        }

        private void btnDataAnalysis_Click(object sender, System.EventArgs e)
        {
            hideAllPanels();
            panDataAnalysis.Visible = true;
        }

        private void btnAccelerator_Click(object sender, System.EventArgs e)
        {
            hideAllPanels();
            panAccelerator.Visible = true;
        }

        private void btnAgencyService_Click(object sender, System.EventArgs e)
        {
            hideAllPanels();
            panAgencyService.Visible = true;
        }

        public void btnRegister_Click(object sender, System.EventArgs e)
        {
            hideAllPanels();
            panRegister.Visible = true;
        }

        private void btnHome_Click(object sender, System.EventArgs e)
        {
            hideAllPanels();
            panHome.Visible = true;
        }

        /// <summary>
        /// Covers all seven panels, and a new panel must be added here or it stays visible when
        /// another one is shown.
        /// </summary>
        private void hideAllPanels()
        {
            if (panPractise.Visible)
                panPractise.Visible = false;
            if (panHome.Visible)
                panHome.Visible = false;
            if (panStrategy.Visible)
                panStrategy.Visible = false;
            if (panDataAnalysis.Visible)
                panDataAnalysis.Visible = false;
            if (panAgencyService.Visible)
                panAgencyService.Visible = false;
            if (panAccelerator.Visible)
                panAccelerator.Visible = false;
            if (panRegister.Visible)
                panRegister.Visible = false;
        }

        /// <summary>
        /// Each link label opens a fixed address through visitHypelinkWithDefaultBrowser.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            visitHypelinkWithDefaultBrowser("http://www.vendor.example/chs/index.aspx");

        }

        private void linkLabel6_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            visitHypelinkWithDefaultBrowser("mailto:support@vendor.example");
        }

        private void linkLabel3_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            visitHypelinkWithDefaultBrowser("http://www.vendor.example/chs/prod.aspx");
        }

        private void linkLabel4_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            visitHypelinkWithDefaultBrowser("http://t.sina.com.cn/examplevendor");
        }

        private void linkLabel5_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            visitHypelinkWithDefaultBrowser("http://blog.sina.com.cn/u/1000000000");

        }
        private void linkLabel7_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            visitHypelinkWithDefaultBrowser("http://shop.vendor.example/");

        }
        private void linkLblQA_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            visitHypelinkWithDefaultBrowser("http://www.vendor.example/chs/faqLicenseBid.aspx");

        }

        /// <summary>
        /// Reads the policy list and splits its rows by "type": rows of type "0" stay in
        /// commentTable and all others in suggestTable, each taken from a full copy with the other
        /// kind deleted. The counters give the index the current row has in each copy after earlier
        /// deletions there.
        /// </summary>
        private void loadStrategry()
        {
            DataSet policyDataSet = new DataSet();
            policyDataSet.ReadXml(@"../../data/policyList.xml");

            DataTable dataTable = policyDataSet.Tables[0];
            DataTable commentTable = dataTable.Copy();
            DataTable suggestTable = dataTable.Copy();
            int suggProcessCnt =0;
            int commentProcessCnt = 0;
            for (int process = 0; process < dataTable.Rows.Count; process++)
            {
                if (dataTable.Rows[process]["type"].ToString() == "0")
                {
                    suggestTable.Rows[suggProcessCnt].Delete();
                    commentProcessCnt++;
                }
                else
                {
                    commentTable.Rows[commentProcessCnt].Delete();
                    suggProcessCnt++;
                }

            }
            // AcceptChanges finalises the deletions, so Rows.Count and the indexes below see only
            // the kept rows.
            suggestTable.AcceptChanges();
            commentTable.AcceptChanges();
            // At most eight comment rows and four suggestion rows are shown, and any more are
            // ignored. Slots without a row keep their designer visibility, and each Tag holds the
            // location later opened by linkLblPolicy_LinkClicked.
            if(commentTable.Rows.Count > 0)
            {
                linkLblPolicy_1.Visible = true;
                lblPolicyAuthor_1.Visible = true;
               linkLblPolicy_1.Text =  commentTable.Rows[0]["title"].ToString();
               linkLblPolicy_1.Tag = commentTable.Rows[0]["location"].ToString();
               lblPolicyAuthor_1.Text = commentTable.Rows[0]["author"].ToString();
            }
            if (commentTable.Rows.Count > 1)
            {
                linkLblPolicy_2.Visible = true;
                lblPolicyAuthor_2.Visible = true;
                linkLblPolicy_2.Text = commentTable.Rows[1]["title"].ToString();
                linkLblPolicy_2.Tag = commentTable.Rows[1]["location"].ToString();
                lblPolicyAuthor_2.Text = commentTable.Rows[1]["author"].ToString();
            }
            if (commentTable.Rows.Count > 2)
            {
                linkLblPolicy_3.Visible = true;
                lblPolicyAuthor_3.Visible = true;
                linkLblPolicy_3.Text = commentTable.Rows[2]["title"].ToString();
                linkLblPolicy_3.Tag = commentTable.Rows[2]["location"].ToString();
                lblPolicyAuthor_3.Text = commentTable.Rows[2]["author"].ToString();
            }
            if (commentTable.Rows.Count > 3)
            {
                linkLblPolicy_4.Visible = true;
                lblPolicyAuthor_4.Visible = true;
                linkLblPolicy_4.Text = commentTable.Rows[3]["title"].ToString();
                linkLblPolicy_4.Tag = commentTable.Rows[3]["location"].ToString();
                lblPolicyAuthor_4.Text = commentTable.Rows[3]["author"].ToString();
            }
            if (commentTable.Rows.Count > 4)
            {
                linkLblPolicy_5.Visible = true;
                lblPolicyAuthor_5.Visible = true;
                linkLblPolicy_5.Text = commentTable.Rows[4]["title"].ToString();
                linkLblPolicy_5.Tag = commentTable.Rows[4]["location"].ToString();
                lblPolicyAuthor_5.Text = commentTable.Rows[4]["author"].ToString();
            }
            if (commentTable.Rows.Count > 5)
            {
                linkLblPolicy_6.Visible = true;
                lblPolicyAuthor_6.Visible = true;
                linkLblPolicy_6.Text = commentTable.Rows[5]["title"].ToString();
                linkLblPolicy_6.Tag = commentTable.Rows[5]["location"].ToString();
                lblPolicyAuthor_6.Text = commentTable.Rows[5]["author"].ToString();
            }
            if (commentTable.Rows.Count > 6)
            {
                linkLblPolicy_7.Visible = true;
                lblPolicyAuthor_7.Visible = true;
                linkLblPolicy_7.Text = commentTable.Rows[6]["title"].ToString();
                linkLblPolicy_7.Tag = commentTable.Rows[6]["location"].ToString();
                lblPolicyAuthor_7.Text = commentTable.Rows[6]["author"].ToString();
            }
            if (commentTable.Rows.Count > 7)
            {
                linkLblPolicy_8.Visible = true;
                lblPolicyAuthor_8.Visible = true;
                linkLblPolicy_8.Text = commentTable.Rows[7]["title"].ToString();
                linkLblPolicy_8.Tag = commentTable.Rows[7]["location"].ToString();
                lblPolicyAuthor_8.Text = commentTable.Rows[7]["author"].ToString();
            }
            if (suggestTable.Rows.Count > 0)
            {
                linkLblSugg_1.Visible = true;
                lblSuggAuthor_1.Visible = true;
                linkLblSugg_1.Text = suggestTable.Rows[0]["title"].ToString();
                linkLblSugg_1.Tag = suggestTable.Rows[0]["location"].ToString();
                lblSuggAuthor_1.Text = suggestTable.Rows[0]["author"].ToString();
            }
            if (suggestTable.Rows.Count > 1)
            {
                linkLblSugg_2.Visible = true;
                lblSuggAuthor_2.Visible = true;
                linkLblSugg_2.Text = suggestTable.Rows[1]["title"].ToString();
                linkLblSugg_2.Tag = suggestTable.Rows[1]["location"].ToString();
                lblSuggAuthor_2.Text = suggestTable.Rows[1]["author"].ToString();
            }
            if (suggestTable.Rows.Count > 2)
            {
                linkLblSugg_3.Visible = true;
                lblSuggAuthor_3.Visible = true;
                linkLblSugg_3.Text = suggestTable.Rows[2]["title"].ToString();
                linkLblSugg_3.Tag = suggestTable.Rows[2]["location"].ToString();
                lblSuggAuthor_3.Text = suggestTable.Rows[2]["author"].ToString();
            }
            if (suggestTable.Rows.Count > 3)
            {
                linkLblSugg_4.Visible = true;
                lblSuggAuthor_4.Visible = true;
                linkLblSugg_4.Text = suggestTable.Rows[3]["title"].ToString();
                linkLblSugg_4.Tag = suggestTable.Rows[3]["location"].ToString();
                lblSuggAuthor_4.Text = suggestTable.Rows[3]["author"].ToString();
            }
        }

        /// <summary>
        /// The location comes from the clicked label's Tag, set in loadStrategry. A relative
        /// location resolves against the working directory, and an empty one does nothing.
        /// </summary>
        private void linkLblPolicy_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            string location = ((LinkLabel)sender).Tag.ToString().Trim();
            if (location == System.String.Empty)
                return;

            try
            {
                Process.Start(Path.GetFullPath(location));
            }
            catch
            {
                // If the shell cannot open the path, it is handed to IExplore.exe instead.
                Process.Start("IExplore.exe", Path.GetFullPath(location));
            }
        }
        // Hidden strings: they carry no plain text here.
        private string hnqW;
        /// <summary>
        /// Each value here is base64 DES ciphertext that is passed through decryptPwd before being
        /// shown.
        /// </summary>
        private string vstgiRT;
        private string vskgiRT;
        private string aavsgiRT;
        /// <summary>
        /// Empty means the remote lookup failed or was not reached, "NULLBILL" means no record
        /// matched, and anything else is two 24-character ciphertexts joined together.
        /// </summary>
        private string _remoteInfo = System.String.Empty;
        /// <summary>
        /// Holds the server's getDate() text from the matching row and stays empty otherwise.
        /// </summary>
        private string _servDate = System.String.Empty;

        /// <summary>
        /// Process.Start hands the URL to the shell's default handler, and IExplore.exe is used
        /// only if that throws.
        /// </summary>
        private void visitHypelinkWithDefaultBrowser(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch
            {
                Process.Start("IExplore.exe", url);
            }
        }

        // DES with base64, with the key of compareExe.LoadCompareExe.decryptStr.
        private string decryptPwd(string source)
        {
            // The same bytes act as both key and IV, exactly as in bsDPEncr, so the two methods
            // reverse each other. Invalid base64 or a wrong key throws to the caller.
            byte[] keyBytes = Encoding.ASCII.GetBytes("KEY_HERE");
            DESCryptoServiceProvider csp = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(source));
            CryptoStream cs = new CryptoStream(ms, csp.CreateDecryptor(keyBytes, keyBytes), CryptoStreamMode.Read);
            return new StreamReader(cs).ReadToEnd();
        }

        /// <summary>
        /// Thin alias of decryptPwd, used for the assembly trailer.
        /// </summary>
        private string bsDPDryp(string source)
        {
            return decryptPwd(source);
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of the text and returns base64. FlushFinalBlock writes the
        /// padded last block before ms is read, and without it the output would be cut short.
        /// </summary>
        private string bsDPEncr(string source)
        {
            byte[] keyBytes = Encoding.ASCII.GetBytes("KEY_HERE");
            DESCryptoServiceProvider csp = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, csp.CreateEncryptor(keyBytes, keyBytes), CryptoStreamMode.Write);
            byte[] data = Encoding.UTF8.GetBytes(source);
            cs.Write(data, 0, data.Length);
            cs.FlushFinalBlock();
            return Convert.ToBase64String(ms.ToArray());
        }

        // Each two characters are one hex byte, stored low digit first.
        private string getSourceFormatedStr(string block)
        {
            // Example: "14" is swapped to "41", read as 0x41 and appended as one character. A
            // trailing odd character is ignored, and a non-hex pair throws.
            StringBuilder result = new StringBuilder();
            for (int i = 0; i + 1 < block.Length; i += 2)
            {
                result.Append(Convert.ToChar(Convert.ToUInt16(block.Substring(i + 1, 1) + block.Substring(i, 1), 16)));
            }
            return result.ToString();
        }

        // The hex key as a positive number, raised to exp modulo mod; its bytes, high byte first,
        // read as ASCII text.
        private string encSat(string key, BigInteger exp, BigInteger mod)
        {
            // Without the leading "0", a first digit of 8 or higher would parse as a negative
            // number, e.g. "FF" gives −1 while "0FF" gives 255. ToByteArray can add a zero sign
            // byte, which ends up first after the reversal and is removed by TrimStart.
            BigInteger value = BigInteger.Parse("0" + key, NumberStyles.HexNumber);
            byte[] bytes = BigInteger.ModPow(value, exp, mod).ToByteArray();
            Array.Reverse(bytes);
            return Encoding.ASCII.GetString(bytes).TrimStart('\0');
        }
    }
}

/*
 * Five of the feature-button handlers share one licence gate. Each reads the registration code
 * from sysInfo.xml, pulls out a date window and a machine code, and compares that machine code
 * with one computed for the local machine. If the codes match and today falls inside the window,
 * narrowed by any remote info held in _remoteInfo, the full feature opens. Otherwise the handler
 * shows a FormTip, or falls back to a fixed demo auction through FormPractise_Bid or practiseBid.
 * The practice paths also read the static running-form fields on FormAccelerate and FormPractise
 * to stop two accelerator or practice windows from running at once. practiseBid loads an encrypted
 * DLL into a separate AppDomain so that the decrypted copy can be unloaded and deleted afterwards.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;
using System.Numerics;

namespace CarlBidAssist
{
	public partial class FormMain : System.Windows.Forms.Form
	{
		#region FormMain的日常功能入口
		
		//按钮btnAcceleratorPractise的响应函数
		private void btnAcceleratorPractise_Click(object sender, EventArgs e)
		{
		    // A non-null accelerator means one is already open. The inner check on the practice
		    // bid form tells a simulated session (accelerator plus practice form) apart from a
		    // real one.
		    if (FormAccelerate._currRunningAccelerator != null)
			{
			    // A practice bid form alongside the accelerator exists only in the simulated setup
			    // started below, so this case means the simulation is being loaded a second time.
			    if (FormPractise._currRunningFormPractise_Bid != null)
			    {
                    System.Windows.Forms.MessageBox.Show("模拟加速器正在运行中，请勿重复加载。","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                    return;			        
			    }
                System.Windows.Forms.MessageBox.Show("正式竞拍加速器正在运行中，请勿同时运行模拟加速器。","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return;
			}        
		    // The screen-size check runs before the licence is parsed here, so a small screen
		    // stops even the demo fallback from opening.
		    if (!this.checkOSenvior())
		    {
		        return;
		    }
		    DataSet ds = new DataSet();
		    // The relative path is resolved against the process working directory. Only the first
		    // row of the first table is read below.
		    ds.ReadXml("../../data/sysInfo.xml");
		    int i;                                                                                                                                  //作为循环变量      

            // The registration code is one long hex-style string. A block holding the date window
            // and the seed for the machine code are embedded at offsets that the string itself
            // encodes.
            string regCode = ds.Tables[0].Rows[0]["regCode"].ToString();
            string serialKey = "AQAB";                                                                                                              //RSA算法参数  E
            string modulus = "yi2XKdUdxTfXgiqfjzdePAyTy8RT5xqPaYDPtPn2dSlU/TDy/e+AElUZ+2rW/voyhnt5nK01xbogbw/DhaI9uYB0Z6N0/o56pU8r8zs3/K2Yvrba38Hzhs+IcNSuP029jn4OAFBXt5KZJEC58m73kroj8sLz69VuMjmavwYU9RUHoQdndH++Plza53AOhrXY0AAnQXTo1o0TAsuqhIx+7PEX+kwQUKw1P6VaPk5Q8psfLT69sdr7/jWX/4HEucTGGvpo3hBnznznmbqTnJgUWuVnMeHhhw3p/5AjBT0nd2yQTaGqWkvz1i1iCUsf8YecqGwWS8V+dW/Se3MzyZXB5w=="; //RSA算法参数  N
            string mcieoe = bsDPEncr(new FS_GetMcieoe().getMcieoe());                                                                               //获取本机的机器码
            string reMcieoe;                                                                                                                        //从授权码中获取到的机器码
            
            string seedStr = "";
            // These are sentinel values with the start later than the end. If the licence parse
            // never overwrites them, the window stays empty and the useStart>useEnd test later
            // treats it as invalid.
            DateTime useStart = new DateTime(2099,12,30);
            DateTime useEnd = new DateTime(1999,1,1);
            // 652 is the minimum length the slicing below needs: up to 256 prefix characters, a
            // 108-character info block, and a 544-character remainder. A shorter code skips
            // parsing, leaving reMcieoe empty so it does not match.
            if (regCode.Length < 652)
            {
                reMcieoe = "";
            }else
            {
                try 
			    {
                    //解析授权码中的机器码
                    int pointAdd = 0;
                    // The offset of the info block is the sum of the hex-digit values of the first
                    // 16 characters. Only 0-9 and uppercase A-F count; any other character adds
                    // nothing. For example, "1A" followed by fourteen "0" gives 1+10 = 11.
                    for (i = 0; i < 16; i++)
                    {
                        char p = System.Convert.ToChar(regCode.Substring(i,1));
                        if (p>=48 && p<=57)
                        {
                            pointAdd+=p-48;
                        }
                        if (p>=65 && p<=70)
                        {
                            pointAdd+=p-65+10;
                        }
                    }
                    // Adding 16 puts the block just past the 16 offset characters. With the
                    // example above, pointAdd becomes 27, and its range overall is 16 to 256.
                    pointAdd+=16;
                    // The 108 characters starting at pointAdd are the date-window block.
                    // getSourceFormatedStr reshapes them before the dates are sliced out.
                    String mcieoeInfo = getSourceFormatedStr(regCode.Substring(pointAdd,108));
                    // Cuts the 108-character block out and keeps exactly 544 characters: the
                    // pointAdd prefix plus 544-pointAdd characters after the block. With pointAdd
                    // 27, that is 27 + 517 = 544.
                    regCode = regCode.Substring(0,pointAdd)+regCode.Substring(pointAdd+108,544-pointAdd);

                    // The formatted block must be at least 54 characters long. Characters 0-23 and
                    // 30-53 each go through decryptPwd and must then parse as dates, or the catch
                    // below clears reMcieoe.
                    useStart = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(0,24)));
                    useEnd = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(30,24)));

                    //解析授权码的算法
                    string key = regCode.Substring(1,1)+regCode.Substring(0,1);
                    // The first two characters are read in swapped order as one hex byte. A code
                    // starting "3F" gives key "F3", so index becomes 243. key also starts the hex
                    // string handed to encSat.
                    int index = System.Convert.ToUInt16(key,16);
                    // Index is clamped to at least 2 so that the first two characters, already
                    // used for key, are never cut out with the seed. The seed therefore starts
                    // somewhere from 2 to 255.
                    if (index<2)
                    {
                        index = 2;
                    }
                    // seedStr is the 32-character run at index. Removing it leaves regCode at 512
                    // characters, which is exactly 256 hex pairs for the loop.
                    seedStr = regCode.Substring(index,32);
                    regCode = regCode.Substring(0,index)+regCode.Substring(index+32,regCode.Length-index-32);
                    // Pairs 1 to 255 are each read with their two characters swapped, XORed with a
                    // seed byte chosen by i%8, and appended as two hex digits. The result is a
                    // 512-digit key. For example, if pair i=1 is "B4", it is read as 0x4B; with
                    // seed digits "1F" at offset 2, 0x4B^0x1F = 0x54, so "54" is appended.
                    for (i = 1; i < 256; i++)
                    {
                        int charCodeRegCode = System.Convert.ToUInt16(regCode.Substring(i*2+1,1)+regCode.Substring(i*2,1),16);
                        int charCodeSeedStr = System.Convert.ToUInt16(seedStr.Substring(i%8*2,2),16);
                        // Both operands are single bytes, so the XOR stays at or below 0xFF.
                        // HexEscape then yields "%XX", and Substring(1,2) keeps just the two hex
                        // digits.
                        key+=System.Uri.HexEscape(System.Convert.ToChar(charCodeRegCode^charCodeSeedStr)).ToString().Substring(1,2);
                    }
                    byte[] arrN = System.Convert.FromBase64String(modulus);
                    byte[] arrE = System.Convert.FromBase64String(serialKey);
				    BigInteger mod, exp;
				    mod = new BigInteger(arrN);	//参数为字节数组，低位在前，高位在后
				    exp = new BigInteger(arrE);	//参数为字节数组，低位在前，高位在后
                    // The rebuilt key, exponent and modulus go to encSat. Its result passes
                    // through bsDPEncr, the same transform used for the local machine code, so the
                    // two can be compared directly as strings.
                    reMcieoe = bsDPEncr(encSat(key,exp,mod));
			    }
                catch 
			    {
			        // Any failure in slicing, hex parsing, date parsing or encSat leaves reMcieoe
			        // empty, so a malformed code takes the unlicensed branch instead of throwing.
			        reMcieoe = "";
			    }
		    }
        
		    // A match means the registration code was issued for this machine. Only then do the
		    // date window and the remote info matter.
		    if (mcieoe == reMcieoe)
            {
                // Remote info, when present and not the "NULLBILL" marker, narrows the window to
                // its overlap with the local one. Characters 0-23 give a start that can only move
                // later, and characters 24-47 give an end that can only move earlier.
                if (_remoteInfo != string.Empty && _remoteInfo != "NULLBILL")
                {
                    DateTime remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(0,24)));
                    if (remoteStart > useStart)
                    {
                        useStart = remoteStart;
                    }
                    remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(24,24)));
                    if (remoteStart < useEnd)
                    {
                        useEnd = remoteStart;
                    }
                }
                // An empty window, either because the remote and local ranges do not overlap or
                // because the sentinels were left in place, is handled like an expired licence.
                if (useStart>useEnd)
                {
                    this.Visible = false;
                    FormPractise_End._practiseTime = System.DateTime.Now;
                    FormPractise_Bid fpb = new FormPractise_Bid("test0001","201003.xml",3150,new System.DateTime(2010,3,20,10,52,30),8000);
                    fpb.Show();
                    new FormAccelerate(true,fpb).ShowDialog();
                    return;
                }
                DateTime currTime;
                // The server date is used only when remote info was received and a server date
                // came with it. In every other case the local machine's date is used.
                if (_remoteInfo != string.Empty)
                {
                    if (_servDate != string.Empty)
                    {
                        currTime = System.Convert.ToDateTime(_servDate);
                    }else{
                        currTime = System.DateTime.Today;
                    }
                }else
                {
                    currTime = System.DateTime.Today;
                }
                // Both bounds are inclusive, so a licence is still valid on its end date.
                if (currTime >= useStart && currTime <= useEnd)
                {
                    // A licensed user gets the item picker, passing this form as the owner.
                    new FormSimulateAccItem(this).ShowDialog();
                    return;
                }
                else
                {
                    // Demo fallback: the main form is hidden, the practice start time is recorded
                    // for FormPractise_End, and a fixed sample auction opens. The accelerator
                    // dialog then opens in simulated mode, bound to that bid form.
                    this.Visible = false;
                    FormPractise_End._practiseTime = System.DateTime.Now;
                    FormPractise_Bid fpb = new FormPractise_Bid("test0001","201003.xml",3150,new System.DateTime(2010,3,20,10,52,30),8000);
                    fpb.Show();
                    new FormAccelerate(true,fpb).ShowDialog();
                    return;
                }
            }else
            {
                // Same demo fallback as the expired-window case, taken when the machine codes do
                // not match.
                this.Visible = false;
                FormPractise_End._practiseTime = System.DateTime.Now;
                FormPractise_Bid fpb = new FormPractise_Bid("test0001","201003.xml",3150,new System.DateTime(2010,3,20,10,52,30),8000);
                fpb.Show();
                new FormAccelerate(true,fpb).ShowDialog();
                return;
            }
		}
		
		//模拟竞拍
		private void practiseBid()
		{
            // i is reused as the index for the key-derivation loop.
            int i;
            
            // Same default item used by every demo fallback: file 201003.xml, offset 3150 s,
            // 10:52:30 on 2010-03-20, 8000 licences.
            FormPractise fp = new FormPractise("201003.xml",3150,new System.DateTime(2010,3,20,10,52,30),8000);             //模拟竞拍使用的参数
		    // The running assembly's own file supplies the bytes from which the decryption key is
		    // derived.
		    String currClassLocate = this.GetType().Assembly.Location;																					//当前正在执行的DLL路径
            MD5 md5 = System.Security.Cryptography.MD5.Create();
		    String encDllLocateModel01 = System.IO.Path.GetFullPath(@"../../dll/simulTot.dll");															//加密DLL——模式1       
            String nameSpaceModel01 = "simulTot.simulTotDll";                                                                                              //加密DLL——模式1——命名空间
            String methodSpaceModel01 = "simulTotRun";                                                                                                    //加密DLL——模式1——方法名
            object[] parasModel01 =  new object[2]{this,fp};                                                                                       //加密DLL——模式1——参数
            // The file is opened for reading only. FileShare.ReadWrite lets the open succeed while
            // other handles on it are open for reading or writing.
            System.IO.FileStream reader = new System.IO.FileStream(currClassLocate, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
            // The key needs the last 32 bytes. A file of 32 bytes or fewer takes the else branch
            // and closes the main form.
            if (reader.Length > 32)
            {
                byte[] limitArray = new byte[32];
                // Seeks to 32 bytes before the end, so limitArray holds the file's trailing 32
                // bytes.
                reader.Seek(-32, System.IO.SeekOrigin.End);
                reader.Read(limitArray, 0, 32);
                reader.Close();
                // The MD5 digest is 16 bytes, and the loop below reads exactly those 16 in pairs.
                byte[] hashBytes = md5.ComputeHash(limitArray);
                byte[] key = new byte[8];
                for (i = 0; i < 8; i++)
                {
                    // Each key byte is the sum of hash bytes 2i and 2i+1, mod 255, which keeps it
                    // within 0..254 and so always fits in a byte. For example, 240 + 32 = 272, and
                    // 272 % 255 = 17.
                    key[i] = System.Convert.ToByte(System.Convert.ToChar(System.Convert.ToUInt16(System.Convert.ToChar(hashBytes[i*2]) + System.Convert.ToChar(hashBytes[i*2+1]))%255));
                }
                    
                // The decrypted copy sits next to the encrypted DLL, named with a "_decrypted"
                // suffix in place of the ".dll" extension.
                String decDllLocateModel01 = encDllLocateModel01.Substring(0,encDllLocateModel01.Length-4)+"_decrypted.dll";                                      //加密DLL——模式1——解密文件路径
                // A separate AppDomain lets the decrypted assembly be unloaded later, which
                // releases its file so it can be deleted.
                AppDomain ad = AppDomain.CreateDomain("DLL Unload");
                ProxyObject_Bool po = null;
                try 
                {
                    // Writes the decrypted DLL to decDllLocateModel01. If this or any later step
                    // throws, the catch block runs.
                    DecFS(key, encDllLocateModel01, decDllLocateModel01);
                    String assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    // ProxyObject_Bool is created inside the new domain from this same assembly.
                    // Calls on po cross into that domain, so the loaded DLL never enters the main
                    // domain.
                    po = (ProxyObject_Bool)ad.CreateInstanceFromAndUnwrap(assemblyLocation,@"CarlBidAssist.ProxyObject_Bool");	//调用远程类
                    // Loads the decrypted DLL inside the separate domain, where Invoke then finds
                    // the simulation method by name.
                    po.LoadAssembly(decDllLocateModel01);
                    // The DLL method gets this form and the default FormPractise. If it returns
                    // true, the registration flow is opened as if its button had been clicked.
                    if (po.Invoke(nameSpaceModel01,methodSpaceModel01,parasModel01))
                    {
                        btnRegister_Click(new object(), new EventArgs());
                    }
                    // The domain is unloaded before the decrypted file is deleted below. While the
                    // assembly is loaded, its file can stay locked.
                    AppDomain.Unload(ad);
                    po = null;
                }
                catch
                {
                    // On any failure, the handler unloads the domain, removes any decrypted file
                    // left behind, and closes the main form.
                    AppDomain.Unload(ad);
                    po = null;
                    if (System.IO.File.Exists(decDllLocateModel01))
                    {
                        System.IO.File.Delete(decDllLocateModel01);
                    }
                    this.Close();
                    return;
                }
                // On success the decrypted DLL is removed as well, so it does not stay on disk
                // between runs.
                if (System.IO.File.Exists(decDllLocateModel01))
                {
                    System.IO.File.Delete(decDllLocateModel01);
                }
            }else{
                // Both the stream and the form are closed when the file is too short to supply the
                // key bytes.
                reader.Close();
                this.Close();
            }
		}
		
		//按钮btnPractiseEvaluation单击事件
		private void btnPractiseEvaluation_Click(object sender, EventArgs e)
		{
		    // The main form is hidden while the modal evaluation dialog is open and shown again
		    // once it closes.
		    this.Visible = false;		    
		    new FormPractiseEvaluation().ShowDialog();
		    this.Visible = true;
		}
		
		//设置快速加价量按钮的单击事件
		private void btnSetQuickAdd_Click(object sender, EventArgs e)
		{
		    // No licence check runs here. The dialog opens modally over the main form.
		    new FormAccelerate_SetSelfDefine().ShowDialog();
		}
		
		//设置个人信息保护的按钮单击事件
		private void btnSetSafeLock_Click(object sender, EventArgs e)
		{
		    // Like the quick-add setting, this dialog opens without any licence check.
		    new FormAccelerate_SetSafeLock().ShowDialog();
		}

		//按钮正式竞拍加速器的响应
		private void btnRunAccelerator_Click(object sender, EventArgs e)
		{
		    // Only the accelerator's static reference is checked. Any open accelerator, simulated
		    // or not, blocks the real one.
		    if (FormAccelerate._currRunningAccelerator != null)
			{
			    System.Windows.Forms.MessageBox.Show("模拟加速器正在运行中，请先退出后再加载正式竞拍加速器。","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return;
			}
		    // The licence parse below follows the same layout as in btnAcceleratorPractise_Click:
		    // offset prefix, 108-character date block, swapped-byte seed index, then a 255-pair
		    // XOR.
		    DataSet ds = new DataSet();
		    ds.ReadXml("../../data/sysInfo.xml");
		    int i;                                                                                                                                  //作为循环变量      

            string regCode = ds.Tables[0].Rows[0]["regCode"].ToString();
            string serialKey = "AQAB";                                                                                                              //RSA算法参数  E
            string modulus = "yi2XKdUdxTfXgiqfjzdePAyTy8RT5xqPaYDPtPn2dSlU/TDy/e+AElUZ+2rW/voyhnt5nK01xbogbw/DhaI9uYB0Z6N0/o56pU8r8zs3/K2Yvrba38Hzhs+IcNSuP029jn4OAFBXt5KZJEC58m73kroj8sLz69VuMjmavwYU9RUHoQdndH++Plza53AOhrXY0AAnQXTo1o0TAsuqhIx+7PEX+kwQUKw1P6VaPk5Q8psfLT69sdr7/jWX/4HEucTGGvpo3hBnznznmbqTnJgUWuVnMeHhhw3p/5AjBT0nd2yQTaGqWkvz1i1iCUsf8YecqGwWS8V+dW/Se3MzyZXB5w=="; //RSA算法参数  N
            string mcieoe = bsDPEncr(new FS_GetMcieoe().getMcieoe());                                                                               //获取本机的机器码
            string reMcieoe;                                                                                                                        //从授权码中获取到的机器码
            
            string seedStr = "";
            DateTime useStart = new DateTime(2099,12,30);
            DateTime useEnd = new DateTime(1999,1,1);
            // Codes shorter than 652 characters cannot hold the prefix, the date block and the
            // 544-character remainder, so they are treated as unlicensed.
            if (regCode.Length < 652)
            {
                reMcieoe = "";
            }else
            {
                try 
			    {
                    //解析授权码中的机器码
                    int pointAdd = 0;
                    for (i = 0; i < 16; i++)
                    {
                        char p = System.Convert.ToChar(regCode.Substring(i,1));
                        if (p>=48 && p<=57)
                        {
                            pointAdd+=p-48;
                        }
                        if (p>=65 && p<=70)
                        {
                            pointAdd+=p-65+10;
                        }
                    }
                    // pointAdd ranges from 16 to 256. For example, a prefix of "FF" followed by
                    // fourteen "0" gives 30 + 16 = 46.
                    pointAdd+=16;
                    String mcieoeInfo = getSourceFormatedStr(regCode.Substring(pointAdd,108));
                    regCode = regCode.Substring(0,pointAdd)+regCode.Substring(pointAdd+108,544-pointAdd);

                    useStart = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(0,24)));
                    useEnd = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(30,24)));

                    //解析授权码的算法
                    string key = regCode.Substring(1,1)+regCode.Substring(0,1);
                    int index = System.Convert.ToUInt16(key,16);
                    if (index<2)
                    {
                        index = 2;
                    }
                    seedStr = regCode.Substring(index,32);
                    // After the 32-character seed is removed, the 544-character code shrinks to
                    // the 512 characters the pair loop indexes, up to position 511.
                    regCode = regCode.Substring(0,index)+regCode.Substring(index+32,regCode.Length-index-32);
                    for (i = 1; i < 256; i++)
                    {
                        int charCodeRegCode = System.Convert.ToUInt16(regCode.Substring(i*2+1,1)+regCode.Substring(i*2,1),16);
                        int charCodeSeedStr = System.Convert.ToUInt16(seedStr.Substring(i%8*2,2),16);
                        key+=System.Uri.HexEscape(System.Convert.ToChar(charCodeRegCode^charCodeSeedStr)).ToString().Substring(1,2);
                    }
                    byte[] arrN = System.Convert.FromBase64String(modulus);
                    byte[] arrE = System.Convert.FromBase64String(serialKey);
				    BigInteger mod, exp;
				    mod = new BigInteger(arrN);	//参数为字节数组，低位在前，高位在后
				    exp = new BigInteger(arrE);	//参数为字节数组，低位在前，高位在后
                    // The result goes through bsDPEncr so that it is in the same form as the local
                    // mcieoe computed above.
                    reMcieoe = bsDPEncr(encSat(key,exp,mod));
			    }
                catch 
			    {
			        reMcieoe = "";
			    }
		    }

		    if (mcieoe == reMcieoe)
		    {
                // The window is intersected with the remote range, giving a later start and an
                // earlier end, unless no remote info exists or it holds the "NULLBILL" marker.
                if (_remoteInfo != string.Empty && _remoteInfo != "NULLBILL")
                {
                    DateTime remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(0,24)));
                    if (remoteStart > useStart)
                    {
                        useStart = remoteStart;
                    }
                    remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(24,24)));
                    if (remoteStart < useEnd)
                    {
                        useEnd = remoteStart;
                    }
                }
                // Unlike the practice paths, the real accelerator has no demo fallback. Every
                // failed check shows FormTip with code 3 and stops.
                if (useStart>useEnd)
                {
                    new FormTip(3,this).ShowDialog();
                    return;
                }
                DateTime currTime;
                if (_remoteInfo != string.Empty)
                {
                    if (_servDate != string.Empty)
                    {
                        currTime = System.Convert.ToDateTime(_servDate);
                    }else{
                        currTime = System.DateTime.Today;
                    }
                }else
                {
                    currTime = System.DateTime.Today;
                }
                if (currTime >= useStart && currTime <= useEnd)
                {
                    // Here the screen-size check runs only after the licence passes. Failing it
                    // returns without a FormTip.
                    if (!this.checkOSenvior())
                    {
                        return;
                    }
                    this.Visible = false;
                    // In non-simulated mode the accelerator has no practice bid form. The main
                    // form stays hidden until the modal dialog closes.
                    new FormAccelerate(false,null).ShowDialog();
                    this.Visible = true;
                }
                else
                {
                    new FormTip(3,this).ShowDialog();
                    return;
                }
		    }else
		    {
                // A mismatched machine code gets the same tip as an expired window.
                new FormTip(3,this).ShowDialog();
                return;
		    }
		}

        //在正式竞拍加速器启动之前需要先获取到上一次竞拍的价格数据详情
		private void btnPrice_BidNumDetail_Click(object sender, EventArgs e)
		{
		    // Same licence parse as the other gated handlers. This one has no running-window guard
		    // because it opens only an analysis dialog.
		    DataSet ds = new DataSet();
		    ds.ReadXml("../../data/sysInfo.xml");
		    int i;                                                                                                                                  //作为循环变量      

            string regCode = ds.Tables[0].Rows[0]["regCode"].ToString();
            string serialKey = "AQAB";                                                                                                              //RSA算法参数  E
            string modulus = "yi2XKdUdxTfXgiqfjzdePAyTy8RT5xqPaYDPtPn2dSlU/TDy/e+AElUZ+2rW/voyhnt5nK01xbogbw/DhaI9uYB0Z6N0/o56pU8r8zs3/K2Yvrba38Hzhs+IcNSuP029jn4OAFBXt5KZJEC58m73kroj8sLz69VuMjmavwYU9RUHoQdndH++Plza53AOhrXY0AAnQXTo1o0TAsuqhIx+7PEX+kwQUKw1P6VaPk5Q8psfLT69sdr7/jWX/4HEucTGGvpo3hBnznznmbqTnJgUWuVnMeHhhw3p/5AjBT0nd2yQTaGqWkvz1i1iCUsf8YecqGwWS8V+dW/Se3MzyZXB5w=="; //RSA算法参数  N
            string mcieoe = bsDPEncr(new FS_GetMcieoe().getMcieoe());                                                                               //获取本机的机器码
            string reMcieoe;                                                                                                                        //从授权码中获取到的机器码
            
            string seedStr = "";
            DateTime useStart = new DateTime(2099,12,30);
            DateTime useEnd = new DateTime(1999,1,1);
            // A short code leaves reMcieoe empty, and the mismatch branch shows FormTip code 1.
            if (regCode.Length < 652)
            {
                reMcieoe = "";
            }else
            {
                try 
			    {
                    //解析授权码中的机器码
                    int pointAdd = 0;
                    for (i = 0; i < 16; i++)
                    {
                        char p = System.Convert.ToChar(regCode.Substring(i,1));
                        if (p>=48 && p<=57)
                        {
                            pointAdd+=p-48;
                        }
                        if (p>=65 && p<=70)
                        {
                            pointAdd+=p-65+10;
                        }
                    }
                    // For example, a prefix of "0A" followed by fourteen "0" gives 10 + 16 = 26,
                    // so the 108-character block runs from position 26 to 133.
                    pointAdd+=16;
                    String mcieoeInfo = getSourceFormatedStr(regCode.Substring(pointAdd,108));
                    regCode = regCode.Substring(0,pointAdd)+regCode.Substring(pointAdd+108,544-pointAdd);

                    useStart = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(0,24)));
                    useEnd = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(30,24)));

                    //解析授权码的算法
                    string key = regCode.Substring(1,1)+regCode.Substring(0,1);
                    // For example, a code starting "05" is read as "50" hex, which is 80, so the
                    // seed is the 32 characters from position 80.
                    int index = System.Convert.ToUInt16(key,16);
                    if (index<2)
                    {
                        index = 2;
                    }
                    seedStr = regCode.Substring(index,32);
                    regCode = regCode.Substring(0,index)+regCode.Substring(index+32,regCode.Length-index-32);
                    for (i = 1; i < 256; i++)
                    {
                        int charCodeRegCode = System.Convert.ToUInt16(regCode.Substring(i*2+1,1)+regCode.Substring(i*2,1),16);
                        int charCodeSeedStr = System.Convert.ToUInt16(seedStr.Substring(i%8*2,2),16);
                        // Appends two uppercase hex digits per pair. After 255 passes, key is 2 +
                        // 510 = 512 characters long.
                        key+=System.Uri.HexEscape(System.Convert.ToChar(charCodeRegCode^charCodeSeedStr)).ToString().Substring(1,2);
                    }
                    byte[] arrN = System.Convert.FromBase64String(modulus);
                    byte[] arrE = System.Convert.FromBase64String(serialKey);
				    BigInteger mod, exp;
				    mod = new BigInteger(arrN);	//参数为字节数组，低位在前，高位在后
				    exp = new BigInteger(arrE);	//参数为字节数组，低位在前，高位在后
                    reMcieoe = bsDPEncr(encSat(key,exp,mod));
			    }
                catch 
			    {
			        reMcieoe = "";
			    }
		    }
        
		    if (mcieoe == reMcieoe)
            {
                // The remote window can only shrink the local one, never widen it.
                if (_remoteInfo != string.Empty && _remoteInfo != "NULLBILL")
                {
                    DateTime remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(0,24)));
                    if (remoteStart > useStart)
                    {
                        useStart = remoteStart;
                    }
                    remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(24,24)));
                    if (remoteStart < useEnd)
                    {
                        useEnd = remoteStart;
                    }
                }
                // The data-analysis handlers use FormTip code 1, where the real accelerator uses
                // code 3.
                if (useStart>useEnd)
                {
                    new FormTip(1,this).ShowDialog();
                    return;
                }
                DateTime currTime;
                if (_remoteInfo != string.Empty)
                {
                    if (_servDate != string.Empty)
                    {
                        currTime = System.Convert.ToDateTime(_servDate);
                    }else{
                        currTime = System.DateTime.Today;
                    }
                }else
                {
                    currTime = System.DateTime.Today;
                }
                // Opens the previous-auction price detail only when today, taken from the server
                // or the local clock, lies within the licensed window.
                if (currTime >= useStart && currTime <= useEnd)
                {
                    new FormDataAnalysis_HistroyBid().ShowDialog();
                }
                else
                {
                    new FormTip(1,this).ShowDialog();
                    return;
                }
            }else
            {
                new FormTip(1,this).ShowDialog();
                return;
            }
		}

		//在正式竞拍加速器启动之前需要先获取到历史竞拍的价格数据变化走势。
		private void btnBidHistoryTrend_Click(object sender, EventArgs e)
		{
		    // This handler repeats the licence gate of btnPrice_BidNumDetail_Click and differs
		    // only in the dialog it opens on success.
		    DataSet ds = new DataSet();
		    ds.ReadXml("../../data/sysInfo.xml");
		    int i;                                                                                                                                  //作为循环变量

            string regCode = ds.Tables[0].Rows[0]["regCode"].ToString();
            string serialKey = "AQAB";                                                                                                              //RSA算法参数  E
            string modulus = "yi2XKdUdxTfXgiqfjzdePAyTy8RT5xqPaYDPtPn2dSlU/TDy/e+AElUZ+2rW/voyhnt5nK01xbogbw/DhaI9uYB0Z6N0/o56pU8r8zs3/K2Yvrba38Hzhs+IcNSuP029jn4OAFBXt5KZJEC58m73kroj8sLz69VuMjmavwYU9RUHoQdndH++Plza53AOhrXY0AAnQXTo1o0TAsuqhIx+7PEX+kwQUKw1P6VaPk5Q8psfLT69sdr7/jWX/4HEucTGGvpo3hBnznznmbqTnJgUWuVnMeHhhw3p/5AjBT0nd2yQTaGqWkvz1i1iCUsf8YecqGwWS8V+dW/Se3MzyZXB5w=="; //RSA算法参数  N
            string mcieoe = bsDPEncr(new FS_GetMcieoe().getMcieoe());                                                                               //获取本机的机器码
            string reMcieoe;                                                                                                                        //从授权码中获取到的机器码
            
            string seedStr = "";
            DateTime useStart = new DateTime(2099,12,30);
            DateTime useEnd = new DateTime(1999,1,1);
            // The 652-character minimum again guards every Substring call below against starting
            // past the end of the string.
            if (regCode.Length < 652)
            {
                reMcieoe = "";
            }else
            {
                try 
			    {
                    //解析授权码中的机器码
                    int pointAdd = 0;
                    for (i = 0; i < 16; i++)
                    {
                        char p = System.Convert.ToChar(regCode.Substring(i,1));
                        if (p>=48 && p<=57)
                        {
                            pointAdd+=p-48;
                        }
                        if (p>=65 && p<=70)
                        {
                            pointAdd+=p-65+10;
                        }
                    }
                    pointAdd+=16;
                    String mcieoeInfo = getSourceFormatedStr(regCode.Substring(pointAdd,108));
                    regCode = regCode.Substring(0,pointAdd)+regCode.Substring(pointAdd+108,544-pointAdd);

                    useStart = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(0,24)));
                    useEnd = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(30,24)));

                    //解析授权码的算法
                    string key = regCode.Substring(1,1)+regCode.Substring(0,1);
                    // ToUInt16 with base 16 reads the two swapped characters as one byte value,
                    // from 0 to 255, before the clamp to 2.
                    int index = System.Convert.ToUInt16(key,16);
                    if (index<2)
                    {
                        index = 2;
                    }
                    seedStr = regCode.Substring(index,32);
                    regCode = regCode.Substring(0,index)+regCode.Substring(index+32,regCode.Length-index-32);
                    for (i = 1; i < 256; i++)
                    {
                        int charCodeRegCode = System.Convert.ToUInt16(regCode.Substring(i*2+1,1)+regCode.Substring(i*2,1),16);
                        // i%8*2 cycles through offsets 0, 2, … 14 of seedStr, so each seed byte is
                        // reused for every eighth pair.
                        int charCodeSeedStr = System.Convert.ToUInt16(seedStr.Substring(i%8*2,2),16);
                        key+=System.Uri.HexEscape(System.Convert.ToChar(charCodeRegCode^charCodeSeedStr)).ToString().Substring(1,2);
                    }
                    byte[] arrN = System.Convert.FromBase64String(modulus);
                    byte[] arrE = System.Convert.FromBase64String(serialKey);
				    BigInteger mod, exp;
				    mod = new BigInteger(arrN);	//参数为字节数组，低位在前，高位在后
				    exp = new BigInteger(arrE);	//参数为字节数组，低位在前，高位在后
                    reMcieoe = bsDPEncr(encSat(key,exp,mod));
			    }
                catch 
			    {
			        reMcieoe = "";
			    }
		    }
        
		    if (mcieoe == reMcieoe)
            {
                // The start field is at characters 0-23 and the end field at 24-47. Both pass
                // through decryptPwd before parsing.
                if (_remoteInfo != string.Empty && _remoteInfo != "NULLBILL")
                {
                    DateTime remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(0,24)));
                    if (remoteStart > useStart)
                    {
                        useStart = remoteStart;
                    }
                    remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(24,24)));
                    if (remoteStart < useEnd)
                    {
                        useEnd = remoteStart;
                    }
                }
                if (useStart>useEnd)
                {
                    new FormTip(1,this).ShowDialog();
                    return;
                }
                DateTime currTime;
                if (_remoteInfo != string.Empty)
                {
                    if (_servDate != string.Empty)
                    {
                        currTime = System.Convert.ToDateTime(_servDate);
                    }else{
                        currTime = System.DateTime.Today;
                    }
                }else
                {
                    currTime = System.DateTime.Today;
                }
                // The trend dialog opens only inside the licensed window. Otherwise FormTip code 1
                // is shown.
                if (currTime >= useStart && currTime <= useEnd)
                {
                    new FormDataAnalysis_BidTrend().ShowDialog();
                }
                else
                {
                    new FormTip(1,this).ShowDialog();
                    return;
                }
            }else
            {
                new FormTip(1,this).ShowDialog();
                return;
            }
		}
		//通过WMI读取进程的父进程ID
		private string FillDetailUseWmi(int processId)
		{
		    // Builds a WMI query on Win32_Process for the single process with this id, asking only
		    // for its parent's id.
		    ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = " + processId);
		    foreach (ManagementObject mo in searcher.Get())
		    {
		        // Returns the first match's parent id as text. A process id matches at most one
		        // process.
		        return mo["ParentProcessId"].ToString();
		    }
		    // "0" is returned when no process with that id exists, for example when it has already
		    // exited.
		    return "0";
		}

		//加速器与竞拍窗口并排显示，屏幕至少需要1024x768
		private bool checkOSenvior()
		{
		    // Only the primary screen's bounds are checked, whatever screen the forms end up on.
		    System.Drawing.Rectangle screen = Screen.PrimaryScreen.Bounds;
		    // Failing either dimension is enough. For example, 1280x720 fails because of its
		    // height.
		    if (screen.Width < 1024 || screen.Height < 768)
		    {
		        MessageBox.Show("屏幕分辨率至少需要1024x768，请调整后再运行加速器。","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
		        return false;
		    }
		    return true;
		}

		// simulTot.dll is hidden from a reader, and no decoder for it is written here.
		private void DecFS(byte[] key, string encryptedFile, string decryptedFile)
		{
		    throw new NotSupportedException("simulTot.dll is encrypted and this build has no decoder for it.");
		}
		#endregion
		
        
        #region 竞拍练习器入口
		
		//按钮btnSimulation的响应函数，加载竞拍练习器
		private void btnSimulation_Click(object sender, EventArgs e)
		{
		    // The practice tool refuses to start while any accelerator or practice bid form is
		    // open, whether simulated or real.
		    if (FormAccelerate._currRunningAccelerator!=null || FormPractise._currRunningFormPractise_Bid != null)
			{
                System.Windows.Forms.MessageBox.Show("模拟加速器正在运行中，请先退出后再加载竞拍练习器。","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return;
			}
		    DataSet ds = new DataSet();
		    ds.ReadXml("../../data/sysInfo.xml");
		    int i;                                                                                                                                  //作为循环变量      

            string regCode = ds.Tables[0].Rows[0]["regCode"].ToString();
            string serialKey = "AQAB";                                                                                                              //RSA算法参数  E
            string modulus = "yi2XKdUdxTfXgiqfjzdePAyTy8RT5xqPaYDPtPn2dSlU/TDy/e+AElUZ+2rW/voyhnt5nK01xbogbw/DhaI9uYB0Z6N0/o56pU8r8zs3/K2Yvrba38Hzhs+IcNSuP029jn4OAFBXt5KZJEC58m73kroj8sLz69VuMjmavwYU9RUHoQdndH++Plza53AOhrXY0AAnQXTo1o0TAsuqhIx+7PEX+kwQUKw1P6VaPk5Q8psfLT69sdr7/jWX/4HEucTGGvpo3hBnznznmbqTnJgUWuVnMeHhhw3p/5AjBT0nd2yQTaGqWkvz1i1iCUsf8YecqGwWS8V+dW/Se3MzyZXB5w=="; //RSA算法参数  N
            string mcieoe = bsDPEncr(new FS_GetMcieoe().getMcieoe());                                                                               //获取本机的机器码
            string reMcieoe;                                                                                                                        //从授权码中获取到的机器码
            
            string seedStr = "";
            DateTime useStart = new DateTime(2099,12,30);
            DateTime useEnd = new DateTime(1999,1,1);
            // Codes too short to parse lead, through the mismatch branch, to the practiseBid
            // fallback rather than a tip.
            if (regCode.Length < 652)
            {
                reMcieoe = "";
            }else
            {
                try 
			    {
                    //解析授权码中的机器码
                    int pointAdd = 0;
                    for (i = 0; i < 16; i++)
                    {
                        char p = System.Convert.ToChar(regCode.Substring(i,1));
                        if (p>=48 && p<=57)
                        {
                            pointAdd+=p-48;
                        }
                        if (p>=65 && p<=70)
                        {
                            pointAdd+=p-65+10;
                        }
                    }
                    pointAdd+=16;
                    String mcieoeInfo = getSourceFormatedStr(regCode.Substring(pointAdd,108));
                    regCode = regCode.Substring(0,pointAdd)+regCode.Substring(pointAdd+108,544-pointAdd);

                    useStart = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(0,24)));
                    useEnd = System.Convert.ToDateTime(decryptPwd(mcieoeInfo.Substring(30,24)));

                    //解析授权码的算法
                    string key = regCode.Substring(1,1)+regCode.Substring(0,1);
                    int index = System.Convert.ToUInt16(key,16);
                    if (index<2)
                    {
                        index = 2;
                    }
                    seedStr = regCode.Substring(index,32);
                    regCode = regCode.Substring(0,index)+regCode.Substring(index+32,regCode.Length-index-32);
                    for (i = 1; i < 256; i++)
                    {
                        int charCodeRegCode = System.Convert.ToUInt16(regCode.Substring(i*2+1,1)+regCode.Substring(i*2,1),16);
                        int charCodeSeedStr = System.Convert.ToUInt16(seedStr.Substring(i%8*2,2),16);
                        key+=System.Uri.HexEscape(System.Convert.ToChar(charCodeRegCode^charCodeSeedStr)).ToString().Substring(1,2);
                    }
                    byte[] arrN = System.Convert.FromBase64String(modulus);
                    byte[] arrE = System.Convert.FromBase64String(serialKey);
				    BigInteger mod, exp;
				    mod = new BigInteger(arrN);	//参数为字节数组，低位在前，高位在后
				    exp = new BigInteger(arrE);	//参数为字节数组，低位在前，高位在后
                    reMcieoe = bsDPEncr(encSat(key,exp,mod));
			    }
                catch 
			    {
			        reMcieoe = "";
			    }
		    }
        
		    if (mcieoe == reMcieoe)
            {
                if (_remoteInfo != string.Empty && _remoteInfo != "NULLBILL")
                {
                    DateTime remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(0,24)));
                    if (remoteStart > useStart)
                    {
                        useStart = remoteStart;
                    }
                    remoteStart = System.Convert.ToDateTime(decryptPwd(_remoteInfo.Substring(24,24)));
                    if (remoteStart < useEnd)
                    {
                        useEnd = remoteStart;
                    }
                }
                // For the practice tool, an empty window falls back to practiseBid instead of the
                // fixed FormPractise_Bid demo.
                if (useStart>useEnd)
                {
                    practiseBid();
                    return;
                }
                DateTime currTime;
                if (_remoteInfo != string.Empty)
                {
                    if (_servDate != string.Empty)
                    {
                        currTime = System.Convert.ToDateTime(_servDate);
                    }else{
                        currTime = System.DateTime.Today;
                    }
                }else
                {
                    currTime = System.DateTime.Today;
                }
                if (currTime >= useStart && currTime <= useEnd)
                {
                    int startTimeSec;
                    DateTime startTime;
                    String itemTime;
                    int licenseNum;
                    // With nothing selected, the handler uses the same default item as the demo
                    // paths: a start offset of 3150 s, which is 10:00 plus 52 min 30 s.
                    if (cbxSimulateItem.SelectedIndex == -1)
                    {
                        itemTime = "201003.xml";
                        startTimeSec = 3150;
                        startTime = new System.DateTime(2010, 3, 20, 10, 52, 30);
                        licenseNum = 8000;                        
                    }
                    else
                    {
                        DataSet itemDataSet = new DataSet();
                        // The combo box lists only rows flagged displayInSimulation, so its index
                        // has to be mapped back to a row index in bidItem.xml.
                        itemDataSet.ReadXml(@"../../data/bidItem.xml");
                        // The counter starts at -1, so the first displayed row brings it to 0,
                        // matching combo index 0.
                        int cntForSimulation=-1;

                        // For example, with flags true, false, true and SelectedIndex 1, row 0
                        // makes the count 0, row 1 leaves it at 0, and row 2 makes it 1 and breaks
                        // with i = 2.
                        for (i=0;i<itemDataSet.Tables[0].Rows.Count;i++)
                        {
                            if (System.Convert.ToBoolean(itemDataSet.Tables[0].Rows[i]["displayInSimulation"].ToString()))
                            {
                                cntForSimulation++;
                            }
                            if (cntForSimulation == cbxSimulateItem.SelectedIndex)
                            {
                                break;
                            }
                        }
                        // The row's "time" value names the data file and supplies the year (first
                        // four characters) and month (next two) of the start date.
                        itemTime = itemDataSet.Tables[0].Rows[i]["time"].ToString()+".xml";
                        startTimeSec = System.Convert.ToInt32(itemDataSet.Tables[0].Rows[i]["startTime"].ToString());
                        // The start is 10:00 on the row's year, month and "date" day, plus
                        // startTimeSec seconds. For example, 3150 s gives 10:52:30.
                        startTime = new System.DateTime(
                                        System.Convert.ToInt32(itemTime.Substring(0,4)),System.Convert.ToInt32(itemTime.Substring(4,2)),System.Convert.ToInt32(itemDataSet.Tables[0].Rows[i]["date"].ToString())                                        
                                        ,10,0,0).Add(new TimeSpan(0,0,startTimeSec));
                        // licenseNum is read from the row as an integer and is the last of the
                        // four values handed to FormPractise.
                        licenseNum = System.Convert.ToInt32(itemDataSet.Tables[0].Rows[i]["licenseNum"].ToString()); 
                    }
                    // Indexes 0-10 replace the clock time while keeping the item's date. Any other
                    // index, including -1, keeps the time computed above. startTimeSec is passed
                    // on unchanged either way.
                    if (cbxSimulateStartTime.SelectedIndex == 0) 
                    {   //10:55
                        startTime = new System.DateTime(startTime.Year,startTime.Month,startTime.Day,10,55,0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 1) 
                    {   //11:00
                        startTime = new System.DateTime(startTime.Year, startTime.Month, startTime.Day, 11, 0, 0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 2) 
                    {   //11:05
                        startTime = new System.DateTime(startTime.Year,startTime.Month,startTime.Day,11,5,0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 3) 
                    {   //11:10
                        startTime = new System.DateTime(startTime.Year,startTime.Month,startTime.Day,11,10,0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 4) 
                    {   //11:15
                        startTime = new System.DateTime(startTime.Year,startTime.Month,startTime.Day,11,15,0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 5) 
                    {   //11:20
                        startTime = new System.DateTime(startTime.Year,startTime.Month,startTime.Day,11,20,0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 6) 
                    {   //11:25
                        startTime = new System.DateTime(startTime.Year,startTime.Month,startTime.Day,11,25,0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 7) 
                    {   //11:26
                        startTime = new System.DateTime(startTime.Year,startTime.Month,startTime.Day,11,26,0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 8) 
                    {   //11:27
                        startTime = new System.DateTime(startTime.Year,startTime.Month, startTime.Day, 11, 27, 0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 9) 
                    {   //11:28
                        startTime = new System.DateTime(startTime.Year,startTime.Month, startTime.Day, 11, 28, 0);
                    }
                    else if (cbxSimulateStartTime.SelectedIndex == 10) 
                    {   //11:29
                        startTime = new System.DateTime(startTime.Year,startTime.Month,startTime.Day,11,29,0);
                    }
                    // The main form is hidden and a notice is shown before the practice auction
                    // opens. The notice says the simulation submits no real bids.
                    this.Visible = false;
                    System.Windows.Forms.MessageBox.Show("请注意：这仅仅是一个模拟仿真程序，您在本程序上的的任何操作都与上海国际商品交易中心\n\n提供的拍卖程序无关。您的出价信息不会被真实地提交到竞拍服务器。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The practice window is modal, so the main form becomes visible again only
                    // after it closes.
                    new FormPractise(itemTime,startTimeSec,startTime,licenseNum).ShowDialog();
                    this.Visible = true;
                }
                else
                {
                    // An expired or empty licence window leads to practiseBid, which runs the
                    // simulation from the external DLL.
                    practiseBid();
                    return;
                }
            }else
            {
                practiseBid();
                return;
            }
		}

		#endregion
	}
}

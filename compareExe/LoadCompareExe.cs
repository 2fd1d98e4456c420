using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;

namespace compareExe
{
    public class LoadCompareExe
    {
        public bool CalcMainProgram(string mainProgramPath)
        {
            try
            {
                DateTime dt = new DateTime(Convert.ToInt32(decryptStr("")),
                    Convert.ToInt32(decryptStr("FsgguCz2GCM=")), Convert.ToInt32(decryptStr("")));

                long sizeLimit = Convert.ToInt64(decryptStr("nnyaLYpKbIU="));
                long sizeLimit2 = Convert.ToInt64(decryptStr(""));
                DateTime lastWT;
                lastWT = System.IO.File.GetLastWriteTime(mainProgramPath);
                if (lastWT.Year == dt.Year && lastWT.Month == dt.Month && lastWT.Day == dt.Day)
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(mainProgramPath);
                    long sizeF = fi.Length;
                    if (sizeF > sizeLimit && sizeF < sizeLimit2)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                throw new Exception("error in calcMainProgram");
            }
        }

        private string decryptStr(string source)
        {
            string sKey = "KEY_HERE";
            byte[] PasswordHash = Encoding.ASCII.GetBytes(sKey);
            byte[] SaltByte = Encoding.ASCII.GetBytes(sKey);

            // Get the byte arrays of source string
            byte[] EncryptedData = Convert.FromBase64String(source);

            // Create a CryptoProvider
            DESCryptoServiceProvider csp = new DESCryptoServiceProvider();

            // Create the Stream with a memory buffer
            MemoryStream ms = new MemoryStream(EncryptedData);

            // Create the Reader (CryptoStream) with the MemoryStream
            CryptoStream cs = new CryptoStream(ms, csp.CreateDecryptor(PasswordHash, SaltByte), CryptoStreamMode.Read);

            // Create a StreamReader to read from the buffered memory
            StreamReader sr = new StreamReader(cs);

            // read it into a string and return it to the caller
            return sr.ReadToEnd();
        }
    }
}

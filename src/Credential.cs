/*
 * Keeps a user name and a Blowfish-encrypted password for each account under a current-user
 * registry key. The save method writes the password as its length, a 'Z' and the text, zero-padded
 * to 8-byte blocks. The load method decrypts that, reads the length before the first 'Z' and takes
 * that many characters after it. One static cipher is shared by every instance; each constructor
 * call rebuilds it, and load builds it first if none exists.
 */
using System.Text;
using Microsoft.Win32;
using Blowfish_NET;

namespace GSync
{
    class Credential
    {
        private static string sKey = "ENCRYPTION_KEY_PLACEHOLDER";
        private static Blowfish mBlowfish = null;
        private static UTF8Encoding encoding = new UTF8Encoding();

        private string userName;
        private string password;
        /// <summary>
        /// True once a password is assigned or load has read a stored one.
        /// </summary>
        private bool setted;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Password
        {
            get { return password; }
            set 
            { 
                password = value;
                Setted = true;
            }
        }

        public bool Setted
        {
            get { return setted; }
            set { setted = value; }
        }

        public Credential()
        {
            userName = "@gmail.com";
            password = "";
            Setted = false;
            byte[] kBy = encoding.GetBytes(Credential.sKey);
            mBlowfish = new Blowfish(kBy);
        }

        public static Credential load(string defUser)
        {
            if (mBlowfish == null)
            {
                byte[] kBy = encoding.GetBytes(Credential.sKey);
                mBlowfish = new Blowfish(kBy);
            }

            Credential crd = new Credential();
            RegistryKey root = Registry.CurrentUser.OpenSubKey(Config.CONFIG_PATH);
            // A missing key, a missing user subkey or a failed read each yield the default
            // credential with Setted false.
            if (root == null)
            {
                return crd;
            }
            RegistryKey user = root.OpenSubKey(defUser);
            root.Close();
            if (user == null)
            {
                return crd;
            }

            byte[] pass = null;
            string email = null;
            try
            {
                // Mono's registry hands back the array it holds, which is decrypted in place below,
                // so a copy is taken.
                pass = (byte[])((byte[])user.GetValue(Config.ACL)).Clone();
                email = (string)user.GetValue(Config.USER_NAME);
            }
            catch(System.Exception e)
            {
                return crd;
            }
            finally
            {
                user.Close();
            }

            if (email != null && pass != null)
            {
                int len = pass.Length;
                // Rounds up to a multiple of 8, e.g. 13 bytes give 16; save always stores whole
                // blocks.
                int padlen = (len % 8 == 0) ? len : ((len / 8) + 1) * 8;
                mBlowfish.Decrypt(pass, pass, 0, 0, padlen);
                string passDec = encoding.GetString(pass, 0, pass.Length);
                // Example: "3Zabc000" splits to tokens[0] "3", so Substring(2, 3) gives "abc" and
                // the padding zeros are dropped; a 'Z' inside the password is harmless because
                // only tokens[0] is read.
                string[] tokens = passDec.Split('Z');
                int passLen = System.Convert.ToInt16(tokens[0]);
                string outpass = passDec.Substring(tokens[0].Length + 1, passLen);
                crd.UserName = email;
                crd.password = outpass;
                crd.setted = true; 
            }

            return crd;
        }

        private string normalizePass(string passwordString)
        {
            // The value is 1 to 8, so a string already a multiple of 8 gets eight more zeros; ten
            // zeros always suffice.
            int le = 8 - (passwordString.Length % 8);
            string s = passwordString;
            string zs = new string('0', 10);
            if(le > 0)
                s += zs.Substring(0,le);
            return s;
        }

        public void save(string defUser)
        {
            // The prefix counts characters, matching the character-based Substring in load.
            string str = password.Length + "Z" + password;
            byte[] passToCrypt = encoding.GetBytes(normalizePass(str));
            int len = passToCrypt.Length;
            int padlen = (len % 8 == 0) ? len : ((len / 8) + 1) * 8;
            // An accented letter takes more than one UTF-8 byte, so the bytes are padded with
            // zeros up to whole blocks as well.
            System.Array.Resize(ref passToCrypt, padlen);
            try
            {
                mBlowfish.Encrypt(passToCrypt, passToCrypt, 0, 0, padlen);
                // CreateSubKey opens the keys if they exist or creates them.
                RegistryKey root = Registry.CurrentUser.CreateSubKey(Config.CONFIG_PATH);
                RegistryKey user = root.CreateSubKey(defUser);
                user.SetValue(Config.ACL, passToCrypt);
                user.SetValue(Config.USER_NAME, userName);
                user.Close();
                root.Close();
            }
            catch (System.Exception e)
            {
            }
        }
    }
}

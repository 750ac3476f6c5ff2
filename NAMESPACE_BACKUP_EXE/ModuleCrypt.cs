/*
 * Converts text to and from a file-name-friendly Base64 form and encrypts or decrypts whole files
 * with AES-256 in CBC mode. The two file methods derive the same key and IV from the same password
 * and salt, so a file can be restored only with the arguments used to encrypt it. The Base64
 * helpers return "*" on failure, a character that never occurs in Base64 output, so callers can
 * tell failure apart from a result.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using System.Windows.Forms;

namespace NAMESPACE_BACKUP_EXE
{
    public static class ModuleCrypt
    {
        #region "Base64 인코딩"

        /// <summary>
        /// Base64 characters other than "/" are left as they are, including "+" and "=". Any error,
        /// including null input, returns "*", and a message box appears only when the debug marker
        /// file on drive C exists.
        /// </summary>
        public static string Base64Encoding(string oEncodingText)
        {
            try
            {
                System.Text.Encoding encoding_enUTF8 = System.Text.Encoding.UTF8;
                Byte[] encodedBytes = encoding_enUTF8.GetBytes(oEncodingText);
                string oEncodedText = Convert.ToBase64String(encodedBytes);

                //베이스 64 인코딩된 텍스트중 / 이 있으면 윈도우즈에서 문제가 됨 --> ^_^ 로 변환
                oEncodedText = oEncodedText.Replace("/", "^_^");

                return oEncodedText;
            }
            catch (Exception e)
            {
                if (File.Exists("C:\\devdebug.ini"))
                {
                    MessageBox.Show(e.Message + "\r\n\r\n" + oEncodingText);
                }
                return "*";
            }
        }


        /// <summary>
        /// Reverses the encoding by turning "^_^" back into "/" before decoding. "^" and "_" never
        /// occur in Base64, so the swap cannot alter other characters. Text that is not valid
        /// Base64 returns "*".
        /// </summary>
        public static string Base64Decoding(string oDecodingText)
        {
            try
            {
                System.Text.Encoding encoding_enUTF8 = System.Text.Encoding.UTF8;

                string oText = oDecodingText;

                //베이스 64 인코딩된 텍스트중 ^_^ 이 있으면 /로 변환
                oText = oText.Replace("^_^", "/");

                Byte[] encodedBytes = Convert.FromBase64String(oText);
                string oDecodedText = encoding_enUTF8.GetString(encodedBytes);

                return oDecodedText;
            }
            catch (Exception e)
            {
                if (File.Exists("C:\\devdebug.ini"))
                {
                    MessageBox.Show(e.Message + "\r\n\r\n" + oDecodingText);
                }
                return "*";
            }
        }

        #endregion



        #region "AES 암호화"

        /// <summary>
        /// The salt is the decimal text of the integer in UTF-16. Rfc2898DeriveBytes rejects salts
        /// under eight bytes, so salt must print as at least four characters: 1000 gives eight
        /// bytes, while 12 gives four and throws.
        /// </summary>
        public static void Base128EncryptFile(string srcPath, string destPath, string encryptionKey, int salt)
        {
            DeriveBytes derivedKey = new Rfc2898DeriveBytes(encryptionKey, Encoding.Unicode.GetBytes(salt.ToString()));
            using (SymmetricAlgorithm aes = new RijndaelManaged())
            {
                aes.BlockSize = 128;
                aes.KeySize = 256; //AES-256
                // Key and IV come from one derived stream, 256 >> 3 = 32 bytes and then 128 >> 3 =
                // 16 bytes. Decryption must draw them in the same order to get the same values.
                aes.Key = derivedKey.GetBytes(aes.KeySize >> 3);
                aes.IV = derivedKey.GetBytes(aes.BlockSize >> 3);
                aes.Mode = CipherMode.CBC;

                using (FileStream destStream = new FileStream(destPath, FileMode.Create))
                {
                    // Disposing the inner CryptoStream first writes the final padded block into
                    // the file. The output is the input length rounded up to the next multiple of
                    // 16, so 20 bytes become 32 and 32 become 48.
                    using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(destStream, encryptor, CryptoStreamMode.Write))
                        {
                            FileStream srcStream = null;
                            try
                            {
                                // Clearing attributes lets a read-only or hidden source be opened.
                                // A read error is logged and thrown on, so the caller does not take
                                // a partial destPath for a finished one.
                                File.SetAttributes(srcPath, FileAttributes.Normal);

                                srcStream = new FileStream(srcPath, FileMode.Open, FileAccess.Read);

                                int data = 0;

                                while ((data = srcStream.ReadByte()) != -1)
                                {
                                    cryptoStream.WriteByte((byte)data);
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.ToString());
                                throw;
                            }
                            finally
                            {
                                if (srcStream != null)
                                    srcStream.Close();
                            }
                        }
                    }
                }
            }
        }

        public static void Base128DecryptFile(string srcPath, string destPath, string encryptionKey, int salt)
        {
            // Key derivation matches the encrypt method exactly. A wrong password or salt usually
            // fails the padding check on the last block with a CryptographicException, after
            // destPath has already been created and partly written.
            DeriveBytes derivedKey = new Rfc2898DeriveBytes(encryptionKey, Encoding.Unicode.GetBytes(salt.ToString()));
            using (SymmetricAlgorithm aes = new RijndaelManaged())
            {
                aes.BlockSize = 128;
                aes.KeySize = 256; //AES-256
                aes.Key = derivedKey.GetBytes(aes.KeySize >> 3);
                aes.IV = derivedKey.GetBytes(aes.BlockSize >> 3);
                aes.Mode = CipherMode.CBC;

                using (FileStream srcStream = new FileStream(srcPath, FileMode.Open, FileAccess.Read))
                {
                    using (FileStream destStream = new FileStream(destPath, FileMode.Create))
                    {
                        using (ICryptoTransform decryptor = aes.CreateDecryptor())
                            using (CryptoStream cryptoStream = new CryptoStream(srcStream, decryptor, CryptoStreamMode.Read))
                            {
                                int data = 0;

                                while ((data = cryptoStream.ReadByte()) != -1)
                                {
                                    destStream.WriteByte((byte)data);
                                }
                            }
                    }
                }
            }
        }

        #endregion
    }
}

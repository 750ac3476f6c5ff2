/*
 * Text and file encoding helpers. Base64Encoding and Base64Decoding are a pair: each maps between
 * UTF-8 text and Base64 and swaps '/' for "^_^". On failure each returns "*". The two file methods
 * build the same AES key and IV from a password and an integer salt, so a file encrypted by one is
 * decrypted by the other only with equal arguments.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace NAMESPACE_TRAY_EXE
{
	/// <summary>
	/// Description of AppModuleCrypt.
	/// </summary>
	public static class ModuleCrypt
	{
		public static string Base64Encoding(string oEncodingText)
		{
			try
			{
				Encoding tEncoding = Encoding.UTF8;
				
				byte[] tByte = tEncoding.GetBytes(oEncodingText);
				string tToBase64Encoding = Convert.ToBase64String(tByte);

				// Only '/' is swapped; '+' and '=' stay as they are. Base64Decoding reverses this
				// swap before decoding.
				tToBase64Encoding = tToBase64Encoding.Replace("/", "^_^");
				
				return tToBase64Encoding;
			}
			catch (Exception exp)
			{
				// The error text is shown only when that marker file exists; otherwise failure is
				// silent apart from the "*" result.
				if (File.Exists("C:\\devuser.ini"))
					MessageBox.Show(exp.Message + "\r\n\r\n" + oEncodingText);
				
				return "*";
				
			}
			
			
		}
		
		public static string Base64Decoding(string oDecodingText)
		{
			string tTMP = "";
			try
			{
				Encoding tEncoding = Encoding.UTF8;
				tTMP = oDecodingText;
				tTMP = tTMP.Replace("^_^", "/");
				
				byte[] tByte = Convert.FromBase64String(tTMP);
				string tFromBase64Decoding = tEncoding.GetString(tByte);

				return tFromBase64Decoding;
			}
			catch (Exception exp)
			{
				if (File.Exists("C:\\devuser.ini"))
					MessageBox.Show(exp.Message + "\r\n\r\n" + oDecodingText);
				
				return "*";
			}

		}
		
		/// <summary>
		/// The salt is the UTF-16 bytes of the salt's decimal text, for example 1234 becomes 8
		/// bytes. Rfc2898DeriveBytes rejects salts under 8 bytes, so the text needs at least 4
		/// characters (at least 1000, or -100 and below). The key takes the first 32 derived bytes
		/// and the IV the next 16. Errors are not caught here.
		/// </summary>
		public static void Base128EncryptFile(string srcPath, string destPath, string encryptionKey,int salt)
		{
			DeriveBytes password = new Rfc2898DeriveBytes(encryptionKey, Encoding.Unicode.GetBytes(salt.ToString()));

			using (SymmetricAlgorithm algorithm = new RijndaelManaged())
			{
				algorithm.BlockSize = 128;
				algorithm.KeySize = 256;
				algorithm.Key = password.GetBytes(algorithm.KeySize >> 3);
				algorithm.IV = password.GetBytes(algorithm.BlockSize >> 3);
				algorithm.Mode = CipherMode.CBC;
				
				using (FileStream destStream = new FileStream(destPath, FileMode.Create))
				{
					using (ICryptoTransform encryptor = algorithm.CreateEncryptor())
					{
						// Disposing the CryptoStream writes the final padded block, so the output
						// is complete only after this block ends.
						using(CryptoStream cryptoStream = new CryptoStream(destStream,encryptor, CryptoStreamMode.Write))
						{
							using(FileStream srcFileStream = new FileStream(srcPath, FileMode.Open, FileAccess.Read))
							{
								int data;
								while ((data = srcFileStream.ReadByte()) != -1)
								{
									cryptoStream.WriteByte((byte)data);
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The key and IV must be derived in the same order as in Base128EncryptFile. A wrong
		/// password or salt usually fails with a padding error near the end, after some bytes have
		/// already gone to destPath.
		/// </summary>
		public static void Base128DecryptFile(string srcPath, string destPath, string encryptionKey, int salt)
		{
			DeriveBytes password = new Rfc2898DeriveBytes(encryptionKey, Encoding.Unicode.GetBytes(salt.ToString()));
			
			using (SymmetricAlgorithm algorithm = new RijndaelManaged())
			{
				algorithm.BlockSize = 128;
				algorithm.KeySize = 256;
				algorithm.Key = password.GetBytes(algorithm.KeySize >>3);
				algorithm.IV = password.GetBytes(algorithm.BlockSize >> 3);
				algorithm.Mode = CipherMode.CBC;
				
				using (FileStream srcStream = new FileStream(srcPath, FileMode.Open, FileAccess.Read))
				{
					using (FileStream destStream = new FileStream(destPath, FileMode.Create))
					{
						using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
						{
							using (CryptoStream cryptoStream = new CryptoStream(srcStream,decryptor, CryptoStreamMode.Read))
							{
								int data;
								while ((data = cryptoStream.ReadByte()) != -1)
								{
									destStream.WriteByte((byte)data);
								}
							}
						}
					}
				}
			}
		}
	}
}

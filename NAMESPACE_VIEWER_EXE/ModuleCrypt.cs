/*
 * Text and file transforms for the viewer. Base64 helpers turn UTF-8 text into strings usable as
 * file names and back, returning "*" on failure and showing a message box only when a flag file
 * exists at the C: root. The file methods encrypt and decrypt with AES-256-CBC in 128-bit blocks,
 * deriving the key and IV from a password and an integer salt through Rfc2898DeriveBytes. Both
 * derive in the same way, so a file decrypts only with the key and salt used to encrypt it, and
 * their exceptions reach the caller.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace NAMESPACE_VIEWER_EXE
{
	public static class ModuleCrypt
	{
		public static string Base64Encoding(string oEncodingText)
		{
			try
			{
				Encoding encoding = Encoding.UTF8;
				byte[] bytes = encoding.GetBytes(oEncodingText);
				string text = Convert.ToBase64String(bytes);
				// Replacing '/', a path separator, lets the result stand in a file name;
				// Base64Decoding reverses it first.
				return text.Replace("/", "^_^");
			}
			catch (Exception ex)
			{
				if (File.Exists("C:\\databackup.ini"))
				{
					MessageBox.Show(ex.Message + "\r\n\r\n" + oEncodingText);
				}
				return "*";
			}
		}

		public static string Base64Decoding(string oDecodingText)
		{
			try
			{
				Encoding encoding = Encoding.UTF8;
				string text = oDecodingText.Replace("^_^", "/");
				byte[] bytes = Convert.FromBase64String(text);
				return encoding.GetString(bytes);
			}
			catch (Exception ex)
			{
				if (File.Exists("C:\\databackup.ini"))
				{
					MessageBox.Show(ex.Message + "\r\n\r\n" + oDecodingText);
				}
				return "*";
			}
		}

		public static void Base128EncryptFile(string srcPath, string destPath, string encryptionKey, int salt)
		{
			// The salt is the integer's decimal text in UTF-16, two bytes a character, and this
			// class requires at least 8 salt bytes, so the salt must print as four or more
			// characters, e.g. 1234.
			DeriveBytes deriveBytes = new Rfc2898DeriveBytes(encryptionKey, Encoding.Unicode.GetBytes(salt.ToString()));
			using (SymmetricAlgorithm symmetricAlgorithm = new RijndaelManaged())
			{
				symmetricAlgorithm.BlockSize = 128;
				symmetricAlgorithm.KeySize = 256;
				// Key and IV come off the same derived stream in turn: 32 bytes for the key (256
				// >> 3), then the next 16 for the IV (128 >> 3).
				symmetricAlgorithm.Key = deriveBytes.GetBytes(symmetricAlgorithm.KeySize >> 3);
				symmetricAlgorithm.IV = deriveBytes.GetBytes(symmetricAlgorithm.BlockSize >> 3);
				symmetricAlgorithm.Mode = CipherMode.CBC;
				using FileStream destStream = new FileStream(destPath, FileMode.Create);
				using ICryptoTransform encryptor = symmetricAlgorithm.CreateEncryptor();
				using CryptoStream cryptoStream = new CryptoStream(destStream, encryptor, CryptoStreamMode.Write);
				using FileStream srcStream = new FileStream(srcPath, FileMode.Open, FileAccess.Read);
				// The using declarations are disposed in reverse order, so cryptoStream is closed
				// before destStream and writes its final padded block into it.
				int value;
				while ((value = srcStream.ReadByte()) != -1)
				{
					cryptoStream.WriteByte((byte)value);
				}
			}
		}

		public static void Base128DecryptFile(string srcPath, string destPath, string encryptionKey, int salt)
		{
			DeriveBytes deriveBytes = new Rfc2898DeriveBytes(encryptionKey, Encoding.Unicode.GetBytes(salt.ToString()));
			using (SymmetricAlgorithm symmetricAlgorithm = new RijndaelManaged())
			{
				symmetricAlgorithm.BlockSize = 128;
				symmetricAlgorithm.KeySize = 256;
				symmetricAlgorithm.Key = deriveBytes.GetBytes(symmetricAlgorithm.KeySize >> 3);
				symmetricAlgorithm.IV = deriveBytes.GetBytes(symmetricAlgorithm.BlockSize >> 3);
				symmetricAlgorithm.Mode = CipherMode.CBC;
				using FileStream srcStream = new FileStream(srcPath, FileMode.Open, FileAccess.Read);
				using FileStream destStream = new FileStream(destPath, FileMode.Create);
				using ICryptoTransform decryptor = symmetricAlgorithm.CreateDecryptor();
				using CryptoStream cryptoStream = new CryptoStream(srcStream, decryptor, CryptoStreamMode.Read);
				// Reading through the CryptoStream removes the padding at the end; a wrong key or
				// salt usually throws here once the final block is read.
				int value;
				while ((value = cryptoStream.ReadByte()) != -1)
				{
					destStream.WriteByte((byte)value);
				}
			}
		}
	}
}

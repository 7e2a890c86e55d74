/*
 * Encrypts and decrypts whole files: a DES pair keyed straight from the ASCII bytes of a string,
 * and AES pairs (Rijndael with 128-bit blocks, CBC) whose 32-byte key and 16-byte IV are derived
 * from a password with PBKDF2 and a fixed salt. Each method reads its entire input into one array
 * and pushes it through a CryptoStream. A file decrypts only with the matching cipher family and
 * the same key material.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace EncryptDecrypt
{
	public class FileEncryptDecryptManager
	{
		/// <summary>
		/// Test uses it as both the DES key and the IV, so it must stay exactly 8 ASCII characters.
		/// </summary>
		private const string sSecretKey = "Password";

		public FileEncryptDecryptManager()
		{
		}

		public static void Test()
		{
			EncryptFile("c:\\temp\\test.txt", "c:\\temp\\Encrypted.txt", sSecretKey);
			DecryptFile("c:\\temp\\Encrypted.txt", "c:\\temp\\Decrypted.txt", sSecretKey);
		}

		/// <summary>
		/// sKey must encode to exactly 8 ASCII bytes, the DES key and block size; any other length
		/// makes the Key setter throw after the output file has already been created empty.
		/// </summary>
		public static void EncryptFile(string sInputFilename, string sOutputFilename, string sKey)
		{
			var fsInput = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);

			var fsEncrypted = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);
			var DES = new DESCryptoServiceProvider();
			//A 64 bit key and IV is required for this provider.
			//Set secret key For DES algorithm.
			DES.Key = Encoding.ASCII.GetBytes(sKey);
			//Set initialization vector.
			DES.IV = Encoding.ASCII.GetBytes(sKey);

			//Create DES encryptor from this instance.
			var desencrypt = DES.CreateEncryptor();
			//Create  Crypto Stream that transforms a file stream using DES encryption.
			var cryptostream = new CryptoStream(fsEncrypted, desencrypt, CryptoStreamMode.Write);

			//Read the contents of the file into a byte array.
			var impfileinput = new byte[fsInput.Length];
			// An empty input still produces one 8-byte padded block once cryptostream closes.
			fsInput.Read(impfileinput, 0, impfileinput.Length);
			//Write the byte array into a crypto stream.
			cryptostream.Write(impfileinput, 0, impfileinput.Length);

			//Close the file streams.
			cryptostream.Close();
			// Closing cryptostream has already written the final padded block and closed
			// fsEncrypted along with it.
			fsInput.Close();
			fsEncrypted.Close();
		}

		//Function to decrypt a file.
		public static void DecryptFile(string sInputFilename, string sOutputFilename, string sKey)
		{
			// sKey must match the one used to encrypt; a different key usually fails the padding
			// check with a CryptographicException.
			var DES = new DESCryptoServiceProvider();
			//A 64 bit key and IV is required for this provider.
			//Set secret key For DES algorithm.
			DES.Key = Encoding.ASCII.GetBytes(sKey);
			//Set initialization vector.
			DES.IV = Encoding.ASCII.GetBytes(sKey);

			var fsread = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);

			//Create DES Decryptor from this instance.
			var desdecrypt = DES.CreateDecryptor();
			//Create Crypto stream that transforms file stream using DES.
			var cryptostreamDecr = new CryptoStream(fsread, desdecrypt, CryptoStreamMode.Read);
			//Write the contents of the decrypted file.
			var fsDecrypted = new StreamWriter(sOutputFilename);
			// The bytes pass through StreamReader decoding and StreamWriter re-encoding, so the
			// output matches the original only for text. Disposing the reader when the method ends
			// also closes the crypto stream and the input stream.
			using var s = new StreamReader(cryptostreamDecr);
			fsDecrypted.Write(s.ReadToEnd());
			fsDecrypted.Flush();
			fsDecrypted.Close();
		}
        /// <summary>
        /// The output is the input rounded up to the next multiple of 16 bytes, with at least one
        /// padding byte: 20 bytes become 32, and 32 become 48.
        /// </summary>
        public static void AES_Encrypt(string srcFile, string encryptedFile, byte[] passwordBytes)
        {
            var IV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };

            var fsCrypt = new FileStream(srcFile, FileMode.Open, FileAccess.Read);
            var fsOut = new FileStream(encryptedFile, FileMode.Create, FileAccess.Write);

            using (var AES = new RijndaelManaged())
            {
                AES.KeySize = 256;
                AES.BlockSize = 128;

                // Successive GetBytes calls continue one PBKDF2 output, so Key takes the first 32
                // bytes and IV the next 16. Decryption must repeat the salt, the 1000 iterations
                // and this order.
                var key = new Rfc2898DeriveBytes(passwordBytes, IV, 1000);

                AES.Key = key.GetBytes(AES.KeySize/8);
                AES.IV = key.GetBytes(AES.BlockSize/8);

                AES.Mode = CipherMode.CBC;

                using (var cs = new CryptoStream(fsOut, AES.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var _data = new byte[fsCrypt.Length];
                    fsCrypt.Read(_data, 0, _data.Length);
                    cs.Write(_data, 0, _data.Length);

                    cs.Close();

                    fsCrypt.Flush();
					fsCrypt.Close();
                    fsOut.Close();
                }
            }
        }

        public static void AES_Decrypt(string encryptedFile, string decryptedFile, byte[] passwordBytes)
        {
            var IV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
			using var fsCrypt = new FileStream(encryptedFile, FileMode.Open, FileAccess.Read);

            using (var AES = new RijndaelManaged())
            {
                AES.KeySize = 256;
                AES.BlockSize = 128;

                var key = new Rfc2898DeriveBytes(passwordBytes, IV, 1000);

                AES.Key = key.GetBytes(AES.KeySize/8);
                AES.IV = key.GetBytes(AES.BlockSize/8);
                AES.Mode = CipherMode.CBC;

				var fsOut = new FileStream(decryptedFile, FileMode.Create, FileAccess.Write);

				using (var cs = new CryptoStream(fsOut, AES.CreateDecryptor(), CryptoStreamMode.Write))
                {
					var _data = new byte[fsCrypt.Length];
					fsCrypt.Read(_data, 0, _data.Length);
					cs.Write(_data, 0, _data.Length);
					fsCrypt.Flush();
					// Strips the padding from the last block; a wrong password or a truncated file
					// throws a CryptographicException here, after decryptedFile was created.
					cs.FlushFinalBlock();

                    fsCrypt.Close();
                    fsOut.Close();
                }
            }
        }
		// 받은 파일스트림으로 암호화
		public static void AES_Encrypt(FileStream fsInput, byte[] passwordBytes)
		{
			var IV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };

			using (var AES = new RijndaelManaged())
			{
				AES.KeySize = 256;
				AES.BlockSize = 128;

				var key = new Rfc2898DeriveBytes(passwordBytes, IV, 1000);

				AES.Key = key.GetBytes(AES.KeySize/8);
				AES.IV = key.GetBytes(AES.BlockSize/8);

				AES.Mode = CipherMode.CBC;

				using (var cs = new CryptoStream(fsInput, AES.CreateEncryptor(), CryptoStreamMode.Write))
				{
					// Encrypts in place and expects the stream at position 0. The plaintext is
					// read, Position returns to 0, and the ciphertext overwrites from the start.
					// Because the ciphertext is longer (20 bytes become 32), it covers every old
					// byte. The caller's stream is closed here.
					var _data = new byte[fsInput.Length];
					fsInput.Read(_data, 0, _data.Length);
					fsInput.Position = 0;
					cs.Write(_data, 0, _data.Length);

					fsInput.Flush();
					cs.Close();
					fsInput.Close();
				}
			}
		}
		public static void AES_Decrypt(string encryptedFile, string decryptedFile, byte[] passwordBytes, bool a)
		{
			var IV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
			using var fsCrypt = new FileStream(encryptedFile, FileMode.Open, FileAccess.Read);

			using (var AES = new RijndaelManaged())
			{
				AES.KeySize = 256;
				AES.BlockSize = 128;

				var key = new Rfc2898DeriveBytes(passwordBytes, IV, 1000);

				AES.Key = key.GetBytes(AES.KeySize/8);
				AES.IV = key.GetBytes(AES.BlockSize/8);
				AES.Mode = CipherMode.CBC;

				var fsOut = new FileStream(decryptedFile, FileMode.Create, FileAccess.Write);

				using (var cs = new CryptoStream(fsOut, AES.CreateDecryptor(), CryptoStreamMode.Write))
				{
					var _data = new byte[fsCrypt.Length];
					fsCrypt.Read(_data, 0, _data.Length);
					cs.Write(_data, 0, _data.Length);

					// Closing cs runs the final padding check and closes fsOut, so no separate
					// close of the output is needed.
					cs.Close();
					fsCrypt.Close();
				}
			}
		}

	}
}

/*
 * Encrypts or decrypts ASCII text with Triple DES in ECB mode, using the MD5 hash of the password
 * as the key; the ciphertext is carried as Base64.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace LanraRel.Security
{
	public class EBisEncryption
	{
		public EBisEncryption()
		{
		}

		public static string DoActualWork(bool Encrypt, string StringToWrite, string Password)
		{
			try
			{
				string results;
				MD5CryptoServiceProvider objMD5CrypoProvider;
				TripleDESCryptoServiceProvider objTripleDESCryptoProvider;
            
				objMD5CrypoProvider = new MD5CryptoServiceProvider();
				// MD5 yields 16 bytes, which Triple DES accepts as a two-part key.
				byte[] passwordHash = objMD5CrypoProvider.ComputeHash(Encoding.ASCII.GetBytes(Password)); 
				objMD5CrypoProvider = null; 

				objTripleDESCryptoProvider = new TripleDESCryptoServiceProvider();
				objTripleDESCryptoProvider.Key = passwordHash; 
				// ECB uses no IV, so the same text and password always give the same output.
				objTripleDESCryptoProvider.Mode = CipherMode.ECB;

				byte[] inputBytes;

				if (Encrypt)
				{
					//Code to encrypt
					inputBytes = Encoding.ASCII.GetBytes(StringToWrite);
					results = Convert.ToBase64String(objTripleDESCryptoProvider.CreateEncryptor().TransformFinalBlock(inputBytes, 0, inputBytes.Length));
				}
				else
				{ 
					//Code to decrypt
					inputBytes = Convert.FromBase64String(StringToWrite);
					// Expects Base64 produced by the encrypt branch with the same password; other
					// input usually fails, and the failure is wrapped below.
					results = Encoding.ASCII.GetString(objTripleDESCryptoProvider.CreateDecryptor().TransformFinalBlock(inputBytes, 0, inputBytes.Length));
				} 
            
				objTripleDESCryptoProvider = null; 
				return results; 
			}
			catch (System.Exception ex)
			{
				throw new ApplicationException(ex.Message, ex.InnerException); 
			}
		}
	}
}

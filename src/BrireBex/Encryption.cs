/*
 * Provides three static AES helpers. AesDecryptStringFromBytes decrypts text whose characters each
 * stand for one byte, in ECB mode without padding. EncryptString and DecryptString form a pair
 * that exchanges Base64 text with the same fixed IV, so DecryptString reverses EncryptString when
 * given the same key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BrireBex
{
    class Encryption
    {
        public static String AesDecryptStringFromBytes(String cypherText, String key)
        {
            String plaintext = null;

            // Create an Aes object  
            // with the specified key.  
            using (Aes aesAlg = new AesManaged())
            {
                // The key is the UTF-8 encoding of the string, so it must come to 16, 24 or 32
                // bytes or setting Key throws CryptographicException.
                aesAlg.Key = Encoding.UTF8.GetBytes(key);
                aesAlg.Mode = CipherMode.ECB;
                aesAlg.Padding = PaddingMode.None;

                // ISO-8859-1 maps each char from 0 to 255 to one byte of the same value, turning
                // the text back into raw ciphertext. With no padding, its length must be a
                // multiple of 16 bytes.
                var bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(cypherText);

                // Create a decrytor to perform the stream transform.  
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for decryption.  
                using (MemoryStream msDecrypt = new MemoryStream(bytes))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plaintext;
        }

        public static String EncryptString(String key, String plainText)
        {
            byte[] iv = new byte[16];
            byte[] array;

            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream((Stream)memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter streamWriter = new StreamWriter((Stream)cryptoStream))
                        {
                            streamWriter.Write(plainText);
                        }

                        // The array is read only after the writer is disposed, because disposing
                        // it flushes and closes the CryptoStream, which writes the final padded
                        // block; MemoryStream.ToArray still works on a closed stream.
                        array = memoryStream.ToArray();
                    }
                }
            }

            return Convert.ToBase64String(array);
        }

        public static String DecryptString(String key, String cipherText)
        {
            byte[] iv = new byte[16];
            // Both methods use the same 16-byte IV and the default CBC mode with PKCS7 padding
            // from Aes.Create. The reader decodes UTF-8, which matches the writer's default
            // encoding.
            byte[] buffer = Convert.FromBase64String(cipherText);

            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (MemoryStream memoryStream = new MemoryStream(buffer))
                {
                    using (CryptoStream cryptoStream = new CryptoStream((Stream)memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader streamReader = new StreamReader((Stream)cryptoStream))
                        {
                            return streamReader.ReadToEnd();
                        }
                    }
                }
            }
        }
    }
}

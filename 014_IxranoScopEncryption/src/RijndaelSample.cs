using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ixrano.Scop.Encryption
{
    /// <summary>
    /// Static Rijndael helpers using the algorithm's default mode and padding. Data must be
    /// decrypted with the same Key and IV it was encrypted with. Only CryptographicException and
    /// UnauthorizedAccessException become a failure value; other exceptions reach the caller.
    /// </summary>
    public sealed class RijndaelSample
    {
        //Krypterar textfilen (InFile) och skapar en ny fil (OutFile) som innehåller den 
        //krypterade texten. 
        public static bool EncryptTextToFile(
            String FileNameIn,
            String FileNameOut,
            byte[] Key,
            byte[] IV)
        {

            try
            {
                string strFileNameIn = FileNameIn;
                string strFileNameOut = FileNameOut;

                try
                {
                    if (System.IO.File.Exists(FileNameOut))
                    {
                        System.IO.File.Delete(FileNameOut);
                    }
                }
                catch
                {
                    // This general Exception is not caught by the handlers below, so a locked
                    // output file reaches the caller instead of returning false.
                    throw new Exception("Filen är skrivskyddad");
                }

                // Delete the file if it exists.
                if (System.IO.File.Exists(FileNameOut))
                {
                    System.IO.File.Delete(FileNameOut);
                }

                // Create the file streams to handle the input and output files.
                FileStream InFile = File.Open(strFileNameIn, FileMode.Open, FileAccess.Read);
                // OpenOrCreate does not truncate, so the delete above is what keeps bytes from an
                // older, longer file from trailing the new ciphertext.
                FileStream OutFile = File.Open(strFileNameOut, FileMode.OpenOrCreate, FileAccess.Write); ;
                SymmetricAlgorithm RijndaelAlg = new RijndaelManaged();

                // Create a Rijndael object with the specified key and IV. 
                ICryptoTransform Transform = RijndaelAlg.CreateEncryptor(Key, IV);

                // Create the streams used for encryption. 
                CryptoStream Encryptor = new CryptoStream(OutFile, Transform, CryptoStreamMode.Write);

                BinaryReader BinFile = new BinaryReader(InFile);
                // Read the data from the input file and encrypt it. 

                Encryptor.Write(BinFile.ReadBytes((int)InFile.Length), 0, (int)InFile.Length);

                //Avsluta transform
                Encryptor.FlushFinalBlock();

                //Stäng objekten
                Encryptor.Close();
                InFile.Close();
                OutFile.Close();

                // Mission completed succesfully = true
                return (true);
            }
            catch (CryptographicException)
            {
                return (false);
            }
            catch (UnauthorizedAccessException)
            {
                return (false);
            }
        }


        //Dekrypterar, eller läser, en fil som skapats med EncryptTextToFile och returnerar 
        //den dekrypterade texten.
        public static String DecryptTextFromFile(
            String FileName,
            byte[] Key,
            byte[] IV)
        {

            try
            {
                // Create the file stream to handle the input file.
                FileStream fsread = File.Open(FileName, FileMode.Open, FileAccess.Read);
                Rijndael RijndaelAlg = Rijndael.Create();

                // Create the streams used for decryption. 
                CryptoStream Decryptor = new CryptoStream(fsread, RijndaelAlg.CreateDecryptor(Key, IV),
                CryptoStreamMode.Read);

                // Read the decrypted bytes from the decrypting stream
                // and place them in a string.
                StreamReader BinDecryptor = new StreamReader(Decryptor, Encoding.UTF8);

                String OutString = null;
                // Any read error, such as bad padding from a wrong key, is swallowed here, so a
                // null return means the file could not be decrypted.
                try
                {
                    OutString = BinDecryptor.ReadToEnd();
                }
                catch
                { }
                finally
                {
                    //Close objects
                    BinDecryptor.Close();
                    Decryptor.Close();
                    fsread.Close();
                }             
                
                //skicka tillbaks dekrypterat värde
                return (OutString);
            }
            catch (CryptographicException)
            {
                return (null);
            }
            catch (UnauthorizedAccessException)
            {
                return (null);
            }
        }

        /// <summary>
        /// The caller owns the returned stream and must close it, which also closes the file. Bytes
        /// are decrypted as they are read.
        /// </summary>
        public static Stream GetStreamFromEncryptedFile(String FileName, byte[] Key, byte[] IV)
        {
            // Create the file stream to handle the input file.
            FileStream fsread = File.Open(FileName, FileMode.Open, FileAccess.Read);
            Rijndael RijndaelAlg = Rijndael.Create();

            // Create the streams used for decryption. 
            CryptoStream Decryptor = new CryptoStream(fsread, RijndaelAlg.CreateDecryptor(Key, IV),
                CryptoStreamMode.Read);
            return Decryptor;
        }

        /// <summary>
        /// Expects Base64 produced by EncryptText with this same 32-byte key and 16-byte IV.
        /// Invalid Base64 throws FormatException, which is not caught.
        /// </summary>
        public static String DecryptText(String text)
        {
            try
            {
                byte[] Key = new byte[32];
                byte[] IV = new byte[16];

                byte[] inputBytes = Convert.FromBase64String(text);

                MemoryStream objMemoryStream = new MemoryStream();
                Rijndael RijndaelAlg = Rijndael.Create();

                CryptoStream Decryptor = new CryptoStream(
                  objMemoryStream, RijndaelAlg.CreateDecryptor(Key, IV),
                  CryptoStreamMode.Write);

                Decryptor.Write(inputBytes, 0, inputBytes.Length);
                // The last block is only decrypted and unpadded here, so a wrong key usually fails
                // at this point and null is returned.
                Decryptor.FlushFinalBlock();

                string result = null;
                try
                {
                    Byte[] retByte = objMemoryStream.ToArray();
                    result = Encoding.UTF8.GetString(retByte);
                }
                finally
                {
                    Decryptor.Close();
                    objMemoryStream.Close();
                }
                return (result);
            }
            catch (CryptographicException)
            {
                return (null);
            }
            catch (UnauthorizedAccessException)
            {
                return (null);
            }
        }

        //Krypterar texten i strängen InString med den angivna 
        //krypteringsnyckeln och initialiseringsvektorn.
        public static String EncryptText(
            String InString,
            byte[] Key,
            byte[] IV)
        {

            try
            {
                // Create the MemoryStream object
                MemoryStream objMemoryStream = new MemoryStream();

                // Convert the string to a byte array
                byte[] toEncryptBytes = Encoding.UTF8.GetBytes(InString);

                // Create a Rijndael object with the specified key and IV.
                SymmetricAlgorithm RijndaelAlg = new RijndaelManaged();
                ICryptoTransform Transform = RijndaelAlg.CreateEncryptor(Key, IV);

                // Create the objects and streams used for encryption. 
                CryptoStream objCryptoStream = new CryptoStream(objMemoryStream, Transform, CryptoStreamMode.Write);

                // Encrypt the byte array
                objCryptoStream.Write(toEncryptBytes, 0, toEncryptBytes.Length);
                // Pads and writes the final block. It must run before the MemoryStream is read, or
                // the last block is missing. For example, 20 UTF-8 bytes give 32 bytes of
                // ciphertext and 44 Base64 characters.
                objCryptoStream.FlushFinalBlock();

                //Retreive the encrypted string
                int intLenght = (int)objMemoryStream.Length;
                Byte[] retByte = objMemoryStream.ToArray();
                string OutString = Convert.ToBase64String(retByte, 0, objMemoryStream.ToArray().Length);

                //Clean up
                objMemoryStream.Close();
                objCryptoStream.Close();

                // Return the encrypted string
                return (OutString);
            }
            catch (CryptographicException)
            {
                // Failure returns an empty string, unlike the decrypt methods, which return null.
                return ("");
            }
            catch (UnauthorizedAccessException)
            {
                return ("");
            }
        }
    }
}

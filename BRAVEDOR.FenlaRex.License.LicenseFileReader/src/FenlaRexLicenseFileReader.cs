/*
 * Reads a license file, decrypts its bytes with AES and turns them into an AnalystInfo object.
 * ReadFromLicenseFile loads the raw file and passes it to DeserializeFromBytes, which first calls
 * DecryptDataBytes and then runs BinaryFormatter with a binder that only resolves types from the
 * core library or from AnalystInfo's assembly. The key and IV are derived each time from the salt
 * and password fields.
 */
using BRAVEDOR.FenlaRex.Common;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace BRAVEDOR.FenlaRex.License.LicenseFileReader
{
    public class FenlaRexLicenseFileReader
    {
        /// <summary>
        /// The ASCII bytes of this value are the PBKDF2 salt; Rfc2898DeriveBytes rejects a salt
        /// shorter than 8 bytes.
        /// </summary>
        protected string _salt = "<salt>";
        protected string _password = "<password>";


        public FenlaRexLicenseFileReader()
        {

        }

        public AnalystInfo DeserializeFromBytes(byte[] data)
        {
            MemoryStream stream = new MemoryStream(DecryptDataBytes(data));
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new LicenseSerializationBinder();
            // The cast throws InvalidCastException if the decrypted graph's root object is not an
            // AnalystInfo.
            AnalystInfo ai = (AnalystInfo)formatter.Deserialize(stream);


            stream.Close();
            return ai;
        }

        /// <summary>
        /// Reads the license file and return AnalystInfo
        /// </summary>
        /// <param name="pathFileName">The path and file name.</param>
        /// <returns></returns>
        public AnalystInfo ReadFromLicenseFile(string pathFileName)
        {

            // The whole file is read into one buffer sized to the stream length.
            Stream stream = File.Open(pathFileName, FileMode.Open);
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, (int)stream.Length);

            AnalystInfo ai = DeserializeFromBytes(buffer);

            stream.Close();

            return ai;
        }


        /// <summary>
        /// Builds "WK_" plus up to four letters of the last name and one of the first: "Smithers",
        /// "John" gives "WK_SmitJ"; an empty first name adds nothing.
        /// </summary>
        protected string GetLoginId(AnalystInfo analystInfo)
        {
            int lastNameStringLength = Math.Min(analystInfo.LastName.Length, 4);
            int firstNameStringLength = Math.Min(analystInfo.FirstName.Length, 1);
            return String.Format("WK_{0}{1}", analystInfo.LastName.Substring(0, lastNameStringLength), analystInfo.FirstName.Substring(0, firstNameStringLength));

        }

        private byte[] DecryptDataBytes(byte[] encryptedData)
        {
            byte[] result;
            using (MemoryStream enStream = new MemoryStream(encryptedData))
            {
                using (SymmetricAlgorithm encrypter = new AesManaged())
                {
                    // With no padding, the ciphertext length must be a multiple of the 16-byte
                    // block, and no trailing bytes are stripped after decryption.
                    encrypter.Padding = PaddingMode.None;

                    // Create the byte array containing the corrected Salt
                    byte[] key = Encoding.ASCII.GetBytes(_salt);

                    Rfc2898DeriveBytes bytes = new Rfc2898DeriveBytes(_password, key);

                    // DeriveBytes.GetBytes() is used because the AesManaged.CreateEncryptor operation already does
                    // Key expansion
                    byte[] finalKeyBytes = bytes.GetBytes(encrypter.KeySize / 8);
                    byte[] initVecBytes = bytes.GetBytes(encrypter.BlockSize / 8);

                    ICryptoTransform encryptor = encrypter.CreateDecryptor(finalKeyBytes, initVecBytes);

                    using (CryptoStream cryptStream = new CryptoStream(enStream, encryptor, CryptoStreamMode.Read))
                    {
                        var temp = new byte[encryptedData.Length];
                        // The result is trimmed to the byte count that this single Read returns.
                        result = new byte[cryptStream.Read(temp, 0, temp.Length)];
                        System.Array.Copy(temp, result, result.Length);
                    }

                }
            }
            return result;


        }

        private sealed class LicenseSerializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                string coreAssembly = typeof(object).Assembly.FullName;
                string infoAssembly = typeof(AnalystInfo).Assembly.FullName;
                // Any other assembly, or a type name that does not resolve, ends in the
                // SerializationException below.
                if (assemblyName == coreAssembly || assemblyName == infoAssembly)
                {
                    Type type = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
                    if (type != null)
                    {
                        return type;
                    }
                }
                throw new SerializationException(String.Format("Type not allowed in license data: {0}", typeName));
            }
        }

    }
}

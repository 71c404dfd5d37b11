/*
 * Builds, encrypts and checks semicolon-separated licence records for one user and machine. On the
 * order side, SaveSensitiveOrderDataInString copies the caller's values into _secInfos and adds
 * the processor ID, the assembly GUID, a timestamp and a derived consumer ID. It then snapshots
 * them into _licenceInfo, serializes them with a SHA-512 trailer and returns the encrypted bytes
 * as base64. On the check side, checkLicence loads local values, derives Key and IV from them,
 * decrypts the file, checks its trailing hash, then parses and compares fields. Every encrypt or
 * decrypt uses _savedKey and _savedIV, which must be set first.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace BriteDor
{
    public class SecretFile
    {
        /// <summary>
        /// Key bytes passed to every CreateEncryptor or CreateDecryptor call. They are filled by
        /// the Key setter, generateKeyAndIV, generateDecryptionValues or generateEncryptionValues,
        /// and are null until one of those runs.
        /// </summary>
        private byte[] _savedKey;
        /// <summary>
        /// IV bytes paired with _savedKey in every encrypt and decrypt. Like the key, they stay
        /// null until set or derived.
        /// </summary>
        private byte[] _savedIV;
        /// <summary>
        /// Algorithm object shared by all encrypt and decrypt calls; GenerateSecredKey also changes
        /// its KeySize.
        /// </summary>
        private SymmetricAlgorithm symmetricAlgorithm;
        /// <summary>
        /// Shared hasher used by the two serializers; the other methods create their own Hash
        /// instances.
        /// </summary>
        private Hash _hash;
        /// <summary>
        /// Working values for the current operation. Because this is a struct field, member
        /// assignments change it in place, and values from an earlier call stay until they are
        /// overwritten.
        /// </summary>
        private SecretInfos _secInfos;
        /// <summary>
        /// Error text and code from the last failed check: 1 decryption, 2 signature, 3 name, 4
        /// email, 5 machine or motherboard, 6 Windows ID, 7 program, 99 unknown check type. The
        /// code is 0 until a failure, and neither value is reset on success.
        /// </summary>
        private string _lastError = string.Empty;
        private int _lastErrorID;

        /// <summary>
        /// Plain-text licence data, set from _secInfos when an order is built or parsed from a
        /// decrypted licence by createLicenceInfo.
        /// </summary>
        private LicenceInfomation _licenceInfo;

        /// <summary>
        /// The Key, which is used for encrypt or decrypt the secret file.
        /// </summary>
        public byte[] Key
        {
            // Returns the stored array itself, so if the caller changes it, the key used
            // afterwards changes too.
            get { return _savedKey; }
            set { _savedKey = value; }
        }

        /// <summary>
        /// The Init vector, which is used for encrypt or decrypt the secret file.
        /// </summary>
        public byte[] IV
        {
            get { return _savedIV; }
            set { _savedIV = value; }
        }

        public string LastError
        {
            get { return _lastError; }
        }

        public int LastErrorID
        {
            get { return _lastErrorID; }
        }

        /// <summary>
        /// Value type holding decrypted licence fields; User_Status is filled only when building an
        /// order, never when parsing a licence.
        /// </summary>
        public struct LicenceInfomation
        {
            public string Consumer_Name;
            public string Consumer_EMail;
            public string Consumer_Firma;
            public string Consumer_Telephone;
            public string Consumer_Street;
            public string Consumer_Street_2nd;
            public string Consumer_City;
            public string Consumer_Country;
            public string Consumer_ZIP;
            public string Consumer_ID;
            public string Consumer_Tax;
            public string User_Status;
            public string Distributor_Name;
            public string ProgramVersion;
            public string ProgramName;
            public string GUID;
            public string Info;
            public string Date;
            public string LicenseVersion;
        }


        /// <summary>
        /// Per-operation values kept as SecureString; WindowsID is set only by checkLicence and
        /// HashValue only by getSensitiveDataByteArray.
        /// </summary>
        private struct SecretInfos
        {
            public System.Security.SecureString Consumer_Name;
            public System.Security.SecureString Consumer_EMail;
            public System.Security.SecureString Consumer_Firma;
            public System.Security.SecureString Consumer_Telephone;
            public System.Security.SecureString Consumer_Street;
            public System.Security.SecureString Consumer_Street_2nd;
            public System.Security.SecureString Consumer_City;
            public System.Security.SecureString Consumer_Country;
            public System.Security.SecureString Consumer_ZIP;
            public System.Security.SecureString Info;
            public System.Security.SecureString Consumer_ID;
            public System.Security.SecureString Consumer_Tax;
            public System.Security.SecureString Distributor_Name;
            public System.Security.SecureString UserStatus;
            public System.Security.SecureString ProgramName;
            public System.Security.SecureString ProgramVersion;
            public System.Security.SecureString GUID;
            public System.Security.SecureString ProcessorID;
            public System.Security.SecureString WindowsID;
            public System.Security.SecureString Date;
            public System.Security.SecureString HashValue;
            public System.Security.SecureString FileVersion;
        }

        /// <summary>
        /// Keeps the given algorithm by reference; Key and IV stay null until they are set or
        /// generated.
        /// </summary>
        public SecretFile(SymmetricAlgorithm algorithm)
        {
            symmetricAlgorithm = algorithm;
            _hash = new Hash();
        }

        /// <summary>
        /// Save the sensitive data like username, email, distributor, processorid, computer name, product information into an encrypted file.
        /// </summary>
        /// <param name="path">Path to the secret file.</param>
        public bool SaveSensitiveData(string path)
        {
            // Needs Key and IV set beforehand. Any exception returns false without setting
            // LastError.
            try
            {
                // Serializes the seven fields plus their SHA-512 trailer before the file is
                // opened, so a serialization failure leaves an existing file untouched.
                byte[] encryptedValues = getSensitiveDataByteArray();

                // FileMode.Create overwrites an existing file, and the ciphertext is written as
                // raw bytes, not as base64 text.
                using (System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    using (ICryptoTransform encryptor = symmetricAlgorithm.CreateEncryptor(_savedKey, _savedIV))
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(fileStream, encryptor, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(encryptedValues, 0, encryptedValues.Length);
                            // Writes the padded last block explicitly before the streams close.
                            cryptoStream.FlushFinalBlock();
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Order the sensitive data like username, email, distributor, processorid, computer name, product information into an encrypted base64 string.
        /// </summary>
        /// <param name="sensData">The encrypted order data as base64 string.</param>
        public bool SaveSensitiveOrderDataInString(ref string sensData, System.Security.SecureString name,
                                                                        System.Security.SecureString email,
                                                                        System.Security.SecureString firma,
                                                                        System.Security.SecureString telephone,
                                                                        System.Security.SecureString street,
                                                                        System.Security.SecureString street2nd,
                                                                        System.Security.SecureString city,
                                                                        System.Security.SecureString zip,
                                                                        System.Security.SecureString country,
                                                                        System.Security.SecureString tax,
                                                                        System.Security.SecureString info,
                                                                        System.Security.SecureString userStatus,
                                                                        System.Security.SecureString distributor,
                                                                        System.Security.SecureString programName,
                                                                        System.Security.SecureString programVersion,
                                                                        System.Security.SecureString programShortID,
                                                                        System.Security.SecureString fileVersion,
                                                                        System.Reflection.Assembly ass)
        {
            // Fills _secInfos from the arguments plus machine and assembly data, encrypts the
            // record with the current Key and IV, and returns base64 through sensData, which keeps
            // its old value on failure.
            try
            {
                //set the data
                _secInfos.Consumer_Name = name;
                // The SecureString references are stored as given, not copied, so the caller must
                // keep them undisposed until this method returns.
                _secInfos.Consumer_EMail = email;
                _secInfos.Consumer_Firma = firma;
                _secInfos.Consumer_Telephone = telephone;
                _secInfos.Consumer_Street = street;
                _secInfos.Consumer_Street_2nd = street2nd;
                _secInfos.Consumer_City = city;
                _secInfos.Consumer_ZIP = zip;
                _secInfos.Consumer_Country = country;
                _secInfos.Info = info;
                _secInfos.UserStatus = userStatus;
                _secInfos.Consumer_Tax = tax;
                _secInfos.Distributor_Name = distributor;
                _secInfos.ProgramName = programName;
                _secInfos.ProgramVersion = programVersion;
                // ProcessorID is stored raw here; getOrderFileByteArray hashes it into the field
                // after the PID_HASH marker.
                _secInfos.ProcessorID = Security.writeInSecureString(InfoTools.GetProcessorID());
                _secInfos.GUID = Security.writeInSecureString(InfoTools.GetAssemblyGUID(ass));
                // Uses the current culture's short date and time formats. It must be assigned
                // before generateConsumerID, which hashes it.
                _secInfos.Date = Security.writeInSecureString(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                // Needs Consumer_Name and Date already assigned, because the ID is derived from
                // both.
                _secInfos.Consumer_ID = generateConsumerID(programShortID);
                _secInfos.FileVersion = fileVersion;
                //generate the value to check it after receiving the program
                this._licenceInfo = generateLicenceInformations();
                // fileVersion picks the layout: 1.0 or empty, 1.1, or for any other value an empty
                // payload.
                byte[] encryptedValues = getOrderFileByteArray();

                using (System.IO.MemoryStream mStream = new System.IO.MemoryStream())
                {
                    using (ICryptoTransform encryptor = symmetricAlgorithm.CreateEncryptor(_savedKey, _savedIV))
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(encryptedValues, 0, encryptedValues.Length);
                            cryptoStream.FlushFinalBlock();

                            // Read after FlushFinalBlock so that the padded last block is already
                            // in the memory stream.
                            sensData = Convert.ToBase64String(mStream.ToArray());
                            mStream.Flush();
                        }
                    }
                }
                return true;
            }
            catch{
                // Any exception returns false without setting LastError.
                return false;
            }
        }

        /// <summary>
        /// Read secret file.
        /// </summary>
        /// <param name="output">The output string with the values from the decrypted secret file.</param>
        /// <param name="path">Path to the secret file.</param>
        public bool ReadSensitiveData(ref string output, string path)
        {
            // Expects the whole file to be the ciphertext as base64 text. It decrypts with the
            // current Key and IV and writes the UTF-8 plaintext into output, which is left
            // unchanged on failure.
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(path))
                {
                    string crypto = sr.ReadToEnd();
                    byte[] messageBytes = Convert.FromBase64String(crypto);

                    using (System.IO.MemoryStream mStream = new System.IO.MemoryStream(messageBytes))
                    {
                        using (ICryptoTransform decryptor = symmetricAlgorithm.CreateDecryptor(_savedKey, _savedIV))
                        {
                            using (CryptoStream cs = new CryptoStream(mStream, decryptor, CryptoStreamMode.Read))
                            {
                                // Decoded as UTF-8, the same encoding both serializers use for
                                // their bytes.
                                System.IO.StreamReader csStream = new System.IO.StreamReader(cs, System.Text.Encoding.UTF8);
                                output = csStream.ReadToEnd();
                            }
                        }
                    }
                }

                return true;
            }
            catch
            {
                // Every failure here, whether reading, base64 decoding or decrypting, maps to
                // error 1.
                _lastError = "Error by decrytption the licence informations.";
                _lastErrorID = 1;
                return false;
            }
        }

        /// <summary>
        /// Builds programShortID followed by ten digits. The name hash and date hash are joined,
        /// hashed again with SHA-256 to base64, and decoded; the decimal values of the first ten
        /// bytes are then concatenated. Example: bytes 7, 213, 45, 0, 128 start the text
        /// 7213450128, and Substring keeps those ten characters. Each byte adds one to three
        /// digits, so ten bytes always yield at least ten.
        /// </summary>
        private System.Security.SecureString generateConsumerID(System.Security.SecureString programShortID)
        {
            Hash hashCreator = new Hash();
            System.Security.SecureString id = new System.Security.SecureString();

            string progID = Security.SecureStringToString(programShortID);
            string hashDate = hashCreator.getHashValue(Security.SecureStringToString(this._secInfos.Date), Hash.HashType.SHA256, Hash.ReturnType.NORMALSTRING);
            string hashconsumer = hashCreator.getHashValue(Security.SecureStringToString(this._secInfos.Consumer_Name), Hash.HashType.SHA256, Hash.ReturnType.NORMALSTRING);
            string full = hashCreator.getHashValue(hashconsumer + hashDate, Hash.HashType.SHA256, Hash.ReturnType.BASE64);
            byte[] bArr = Convert.FromBase64String(full);
            string tempID = "";
            // Needs the decoded digest to hold at least ten bytes.
            for (int i = 0; i < 10; i++) tempID = tempID + bArr[i];
            tempID = progID + tempID.Substring(0, 10);

            id = Security.writeInSecureString(tempID);

            return id;
        }
        
        /// <summary>
        /// Generates a key and initializing vector (IV) using TripleDES or Rijndael encryption algorithm. Call this method before calling encrypt or decrypt.
        /// </summary> 
        public bool generateKeyAndIV()
        {
            // Uses the algorithm's own generator. If the algorithm is neither
            // TripleDESCryptoServiceProvider nor RijndaelManaged, Key and IV stay unchanged and
            // the result is still true.
            try
            {
                GenerateSecredKey();
                GenerateSecretInitVector();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Derives Key and IV from the user. It joins the base64 SHA-256 of the name, the base64
        /// SHA-256 of the email and the ProcessorID string, then hashes that with SHA-512 as text.
        /// Key takes the first 32 characters and IV the last 16 in reverse order; each char cast to
        /// a byte keeps its low eight bits. With string length L, IV[0] is char L-1 and IV[15] is
        /// char L-16. If any input is null, Key and IV keep their previous values.
        /// </summary>
        private void generateDecryptionValues()
        {
            if (_secInfos.Consumer_Name != null && _secInfos.Consumer_EMail != null && _secInfos.ProcessorID != null)
            {
                Hash hash = new Hash();

                string HashUsername = hash.getHashValue(Security.SecureStringToString(_secInfos.Consumer_Name), Hash.HashType.SHA256, Hash.ReturnType.BASE64);
                string HashEmailAdress = hash.getHashValue(Security.SecureStringToString(_secInfos.Consumer_EMail), Hash.HashType.SHA256, Hash.ReturnType.BASE64);
                string MashineId = Security.SecureStringToString(_secInfos.ProcessorID);
                string tempPassword = hash.getHashValue(HashUsername + HashEmailAdress + MashineId, Hash.HashType.SHA512, Hash.ReturnType.NORMALSTRING);
                int tempPwdLength = tempPassword.Length;

                _savedKey = new byte[32];
                _savedIV = new byte[16];

                // Needs the hash text to be at least 32 characters long, or indexing throws;
                // checkLicence catches that.
                for (int k = 0; k < 32; k++) _savedKey[k] = ((Byte)tempPassword[k]);
                for (int j = 0; j < 16; j++) _savedIV[j] = ((Byte)tempPassword[tempPwdLength - 1 - j]);
            }
        }

        /// <summary>
        /// Splits at the last ';'. Everything up to and including it is hashed with SHA-512 to
        /// base64 and compared with the text after it. Example: for a;b;XYZ, the part a;b; is
        /// hashed and compared with XYZ. With no ';', the data part is empty and the whole string
        /// is taken as the expected hash.
        /// </summary>
        private bool checkHashValue(string checkValue)
        {
            Hash hash = new Hash();
            string dataString = checkValue.Substring(0, checkValue.LastIndexOf(';') + 1);
            string hashString = checkValue.Substring(checkValue.LastIndexOf(';')+1, checkValue.Length-checkValue.LastIndexOf(';')-1);
            string tempString = hash.getHashValue(dataString, Hash.HashType.SHA512, Hash.ReturnType.BASE64);

            // Plain ordinal, case-sensitive string equality.
            if (hashString == tempString)
                return true;
            else
            {
                _lastError = "The licence signature is wrong!";
                _lastErrorID = 2;
                return false;
            }
        }

        /// <summary>
        /// Maps split licence fields by position. The second-to-last element is read as the
        /// version, since the last holds the hash. A 21-element record ending 1.0 and hash, or any
        /// 20-element record, uses the 1.0 layout. A 22-element 1.1 record adds a second street at
        /// index 6 and shifts later fields up by one. Any other version leaves every field null.
        /// </summary>
        private void createLicenceInfo(string[] valueArray)
        {
            _licenceInfo = new LicenceInfomation();
            // A one-element array makes this index -1 and throws, which checkLicence turns into
            // false.
            string licenceVersion = valueArray[valueArray.Length - 2];
            // Length 20 takes the 1.0 layout whatever the version text, because there index 18 is
            // the Date and there is no version field.
            if (licenceVersion == string.Empty || licenceVersion == "1.0" || valueArray.Length == 20)
            {
                _licenceInfo.Consumer_ID = valueArray[0];
                _licenceInfo.Consumer_Name = valueArray[1];
                _licenceInfo.Consumer_EMail = valueArray[2];
                _licenceInfo.Consumer_Firma = valueArray[3];
                _licenceInfo.Consumer_Telephone = valueArray[4];
                _licenceInfo.Consumer_Street = valueArray[5];
                // The 1.0 layout has no second street line.
                _licenceInfo.Consumer_Street_2nd = string.Empty;
                _licenceInfo.Consumer_City = valueArray[6];
                _licenceInfo.Consumer_ZIP = valueArray[7];
                _licenceInfo.Consumer_Country = valueArray[8];
                _licenceInfo.Consumer_Tax = valueArray[9];
                _licenceInfo.ProgramName = valueArray[10];
                _licenceInfo.ProgramVersion = valueArray[11];
                _licenceInfo.GUID = valueArray[12];
                _licenceInfo.Distributor_Name = valueArray[13];
                // Indices 14 and 15 hold the machine check type and its value, which checkData
                // reads directly; index 16 is skipped.
                _licenceInfo.Info = valueArray[17];
                _licenceInfo.Date = valueArray[18];
                // 1.0 records always report LicenseVersion 1.0, including the 20-element form.
                _licenceInfo.LicenseVersion = "1.0";
            }
            else if (licenceVersion == "1.1")
            {
                _licenceInfo.Consumer_ID = valueArray[0];
                _licenceInfo.Consumer_Name = valueArray[1];
                _licenceInfo.Consumer_EMail = valueArray[2];
                _licenceInfo.Consumer_Firma = valueArray[3];
                _licenceInfo.Consumer_Telephone = valueArray[4];
                _licenceInfo.Consumer_Street = valueArray[5];
                _licenceInfo.Consumer_Street_2nd = valueArray[6];
                _licenceInfo.Consumer_City = valueArray[7];
                _licenceInfo.Consumer_ZIP = valueArray[8];
                _licenceInfo.Consumer_Country = valueArray[9];
                _licenceInfo.Consumer_Tax = valueArray[10];
                _licenceInfo.ProgramName = valueArray[11];
                _licenceInfo.ProgramVersion = valueArray[12];
                _licenceInfo.GUID = valueArray[13];
                _licenceInfo.Distributor_Name = valueArray[14];
                // In this layout the check type and its value sit at 15 and 16.
                _licenceInfo.Info = valueArray[18];
                _licenceInfo.Date = valueArray[19];
                _licenceInfo.LicenseVersion = valueArray[20];
            }
        }

        /// <summary>
        /// Converts the _secInfos fields used by an order back to plain strings. ProcessorID,
        /// WindowsID and HashValue are not copied, and FileVersion becomes LicenseVersion.
        /// </summary>
        private LicenceInfomation generateLicenceInformations()
        {
            LicenceInfomation info = new LicenceInfomation();
            info.Consumer_Name = Security.SecureStringToString(this._secInfos.Consumer_Name);
            info.Consumer_EMail = Security.SecureStringToString(this._secInfos.Consumer_EMail);
            info.Consumer_Firma = Security.SecureStringToString(this._secInfos.Consumer_Firma);
            info.Consumer_Telephone = Security.SecureStringToString(this._secInfos.Consumer_Telephone);
            info.Consumer_Street = Security.SecureStringToString(this._secInfos.Consumer_Street);
            info.Consumer_Street_2nd = Security.SecureStringToString(this._secInfos.Consumer_Street_2nd);
            info.Consumer_City = Security.SecureStringToString(this._secInfos.Consumer_City);
            info.Consumer_Country = Security.SecureStringToString(this._secInfos.Consumer_Country);
            info.Consumer_ZIP = Security.SecureStringToString(this._secInfos.Consumer_ZIP);
            info.Info = Security.SecureStringToString(this._secInfos.Info);
            info.Consumer_ID = Security.SecureStringToString(this._secInfos.Consumer_ID);
            info.Consumer_Tax = Security.SecureStringToString(this._secInfos.Consumer_Tax);
            info.User_Status = Security.SecureStringToString(this._secInfos.UserStatus);
            info.Distributor_Name = Security.SecureStringToString(this._secInfos.Distributor_Name);
            info.ProgramName = Security.SecureStringToString(this._secInfos.ProgramName);
            info.GUID = Security.SecureStringToString(this._secInfos.GUID);
            info.ProgramVersion = Security.SecureStringToString(this._secInfos.ProgramVersion);
            info.Date = Security.SecureStringToString(this._secInfos.Date);
            info.LicenseVersion = Security.SecureStringToString(this._secInfos.FileVersion);
            return info;
        }
        
        /// <summary>
        /// Loads the expected values for this user and machine and derives the decryption key from
        /// them. It then runs decryption, signature and field checks in that order, stopping at the
        /// first failure. Any exception returns false, and LastError keeps whatever an earlier step
        /// set.
        /// </summary>
        public bool checkLicence(string pathToLicenceFile, string username, string email, string programName, System.Reflection.Assembly ass)
        {
            try
            {
                Hash hash = new Hash();
                this._secInfos.Consumer_Name = Security.writeInSecureString(username);
                this._secInfos.Consumer_EMail = Security.writeInSecureString(email);
                this._secInfos.ProgramName = Security.writeInSecureString(programName);
                // Version and date are loaded but not compared by checkData.
                this._secInfos.ProgramVersion = Security.writeInSecureString(InfoTools.getApplicationVersionString());
                this._secInfos.GUID = Security.writeInSecureString(InfoTools.GetAssemblyGUID(ass));
                // Stored as base64 SHA-256, the form that the ProcessorID check in checkData
                // compares against the licence's value.
                this._secInfos.ProcessorID = Security.writeInSecureString(hash.getHashValue(InfoTools.GetProcessorID(), Hash.HashType.SHA256, Hash.ReturnType.BASE64));
                this._secInfos.Date = Security.writeInSecureString(DateTime.Now.ToShortDateString());
                // Hashed the same way, for licences whose check type is WindowsID.
                this._secInfos.WindowsID = Security.writeInSecureString(hash.getHashValue(InfoTools.WindowsCDKey, Hash.HashType.SHA256, Hash.ReturnType.BASE64));
                // Must follow the name, email and ProcessorID assignments, because it reads them.
                this.generateDecryptionValues();
                string sd = string.Empty;
                // Key and IV come from this user's data, so a licence for another name, email or
                // processor fails here or at the signature check.
                if(this.ReadSensitiveData(ref sd, pathToLicenceFile) == true)
                {
                    //
                    //check the hash file, to avoid modifing
                    //
                    if (this.checkHashValue(sd) == true)
                    {
                        //
                        //check the licence data
                        //
                        if (this.checkData(sd))
                            return true;
                        else return false;
                    }
                    else return false;
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the base64 SHA-512 of the file's bytes, or an empty string when the file does
        /// not exist.
        /// </summary>
        public string getFileHash(string file)
        {
            if (System.IO.File.Exists(file))
            {
                Hash hash = new Hash();
                return hash.getHashValueFromFile(file, Hash.HashType.SHA512, Hash.ReturnType.BASE64);
            }
            return string.Empty;
        }

        /// <summary>
        /// Parses the record, then compares name, email, machine ID and program name in that order.
        /// The first mismatch sets LastError and returns false, and all comparisons are exact and
        /// case-sensitive.
        /// </summary>
        private bool checkData(string values)
        {
            string[] valueArray = values.Split(';');
            this.createLicenceInfo(valueArray);
            if (this._licenceInfo.Consumer_Name != Security.SecureStringToString(this._secInfos.Consumer_Name))
            {
                this._lastError = "The consumer_name " + Security.SecureStringToString(this._secInfos.Consumer_Name) + " is not the valid licence consumer_name!";
                this._lastErrorID = 3;
                return false;
            }
            if (this._licenceInfo.Consumer_EMail != Security.SecureStringToString(this._secInfos.Consumer_EMail))
            {
                this._lastError = "The consumer_email " + Security.SecureStringToString(this._secInfos.Consumer_EMail) + " is not the valid licence consumer_email address!";
                this._lastErrorID = 4;
                return false;
            }

            // LicenseVersion is 1.0 for the 1.0 layout, the parsed text for 1.1, or null when
            // neither layout matched. Null and 1.1 both take the second branch.
            string licenceVersion = this._licenceInfo.LicenseVersion;
            string typeof_IDCheck = string.Empty;
            int numberOfVersionCheck = int.MinValue;
            
            if (licenceVersion == string.Empty || licenceVersion == "1.0")
            {
                // In a 1.0 record, index 14 names the check type and index 15 holds the value it
                // needs; in other records both move up by one.
                typeof_IDCheck = valueArray[14];
                numberOfVersionCheck = 15;
            }
            else 
            {
                typeof_IDCheck = valueArray[15];
                numberOfVersionCheck = 16;
            }

            // Type names are matched exactly; any other value fails with code 99.
            switch (typeof_IDCheck)
            {
                case "ProcessorID":
                    // Compared with the base64 SHA-256 of this machine's processor ID set in
                    // checkLicence.
                    if (valueArray[numberOfVersionCheck] != Security.SecureStringToString(this._secInfos.ProcessorID))
                    {
                        this._lastError = "The software is not licensed for this computer!";
                        this._lastErrorID = 5;
                        return false;
                    }
                    break;
                case "WindowsID":
                    if (valueArray[numberOfVersionCheck] != Security.SecureStringToString(this._secInfos.WindowsID))
                    {
                        this._lastError = "The software is not licensed for this Windowsversion!";
                        this._lastErrorID = 6;
                        return false;
                    }
                    break;
                case "MotherBoardID":
                    // Passes only when the licence stores an empty value for this check type.
                    if (valueArray[numberOfVersionCheck] != string.Empty)
                    {
                        this._lastError = "The software is not licensed for this computer!";
                        this._lastErrorID = 5;
                        return false;
                    }
                    break;
                default:
                    this._lastError = "A unknown Error is occure by checking the system!";
                    this._lastErrorID = 99;
                    return false;

            }
            // The program name is checked last, after the machine check.
            if (this._licenceInfo.ProgramName != Security.SecureStringToString(this._secInfos.ProgramName))
            {
                this._lastError = "The licence is not for this program!";
                this._lastErrorID = 7;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Joins seven fields, each followed by ';', and appends the base64 SHA-512 of that text.
        /// Because the hash follows the last ';', checkHashValue can split it off and verify it.
        /// The hash is also kept in _secInfos.HashValue.
        /// </summary>
        private byte[] getSensitiveDataByteArray()
        {
            string sensString = Security.SecureStringToString(this._secInfos.Consumer_Name) + ";" +
                                    Security.SecureStringToString(this._secInfos.Consumer_EMail) + ";" +
                                    Security.SecureStringToString(this._secInfos.ProgramName) + ";" + 
                                    Security.SecureStringToString(this._secInfos.GUID) + ";" + 
                                    Security.SecureStringToString(this._secInfos.ProcessorID) + ";" +
                                    Security.SecureStringToString(this._secInfos.WindowsID) + ";" +
                                    Security.SecureStringToString(this._secInfos.Date) + ";";
            this._secInfos.HashValue = Security.writeInSecureString(this._hash.getHashValue(sensString, Hash.HashType.SHA512, Hash.ReturnType.BASE64));
            sensString = sensString + Security.SecureStringToString(this._secInfos.HashValue);
            return System.Text.Encoding.UTF8.GetBytes(sensString);
        }

        /// <summary>
        /// Serializes order fields in a layout chosen by FileVersion: 1.0 or empty gives 16 fields,
        /// and 1.1 adds the second street and user status for 18. Then come the marker PID_HASH,
        /// the base64 SHA-256 of the processor ID, the base64 SHA-512 of all text so far, and ';'
        /// plus the version. Any other version yields an empty array.
        /// </summary>
        private byte[] getOrderFileByteArray()
        {
            string version = string.Empty;
            string sensString = string.Empty;
            version = Security.SecureStringToString(this._secInfos.FileVersion);
                        
            //-------------------------------orderinfo last saving structure version 1.0--------------------
            if (version == "1.0" || version == string.Empty)
            {
                sensString = Security.SecureStringToString(this._secInfos.Consumer_Name) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_EMail) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Firma) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Telephone) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Street) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_City) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Country) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_ZIP) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Tax) + ";" +
                                            Security.SecureStringToString(this._secInfos.Info) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_ID) + ";" +
                                            Security.SecureStringToString(this._secInfos.Date) + ";" +
                                            Security.SecureStringToString(this._secInfos.Distributor_Name) + ";" +
                                            Security.SecureStringToString(this._secInfos.ProgramName) + ";" +
                                            Security.SecureStringToString(this._secInfos.ProgramVersion) + ";" +
                                            Security.SecureStringToString(this._secInfos.GUID) + ";";
                sensString = sensString + "PID_HASH;";
                sensString = sensString + this._hash.getHashValue(Security.SecureStringToString(this._secInfos.ProcessorID), Hash.HashType.SHA256, Hash.ReturnType.BASE64) + ";";
                // The hash covers everything before it, including the ';' after the processor
                // hash, but not the version appended next.
                sensString = sensString + this._hash.getHashValue(sensString, Hash.HashType.SHA512, Hash.ReturnType.BASE64);
                sensString = sensString + ";" + Security.SecureStringToString(this._secInfos.FileVersion);
            }
            else if (version == "1.1")
            {
                sensString = Security.SecureStringToString(this._secInfos.Consumer_Name) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_EMail) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Firma) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Telephone) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Street) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Street_2nd) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_City) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Country) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_ZIP) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_Tax) + ";" +
                                            Security.SecureStringToString(this._secInfos.Info) + ";" +
                                            Security.SecureStringToString(this._secInfos.UserStatus) + ";" +
                                            Security.SecureStringToString(this._secInfos.Consumer_ID) + ";" +
                                            Security.SecureStringToString(this._secInfos.Date) + ";" +
                                            Security.SecureStringToString(this._secInfos.Distributor_Name) + ";" +
                                            Security.SecureStringToString(this._secInfos.ProgramName) + ";" +
                                            Security.SecureStringToString(this._secInfos.ProgramVersion) + ";" +
                                            Security.SecureStringToString(this._secInfos.GUID) + ";";
                sensString = sensString + "PID_HASH;";
                sensString = sensString + this._hash.getHashValue(Security.SecureStringToString(this._secInfos.ProcessorID), Hash.HashType.SHA256, Hash.ReturnType.BASE64) + ";";
                sensString = sensString + this._hash.getHashValue(sensString, Hash.HashType.SHA512, Hash.ReturnType.BASE64);
                sensString = sensString + ";" + Security.SecureStringToString(this._secInfos.FileVersion);
            }

            return System.Text.Encoding.UTF8.GetBytes(sensString);
        }

        /// <summary>
        /// Sets the key size before GenerateKey so the new key has that length: 192 bits (24 bytes)
        /// for TripleDESCryptoServiceProvider and 256 bits (32 bytes) for RijndaelManaged. Other
        /// algorithm types leave _savedKey unchanged.
        /// </summary>
        private void GenerateSecredKey()
        {
            if (symmetricAlgorithm is TripleDESCryptoServiceProvider)
            {
                TripleDESCryptoServiceProvider cryptoProvider = symmetricAlgorithm as TripleDESCryptoServiceProvider;
                cryptoProvider.KeySize = 192;
                cryptoProvider.GenerateKey();
                _savedKey = cryptoProvider.Key;
            }

            if (symmetricAlgorithm is RijndaelManaged)
            {
                RijndaelManaged rijndaelProvider = symmetricAlgorithm as RijndaelManaged;
                rijndaelProvider.KeySize = 256;
                rijndaelProvider.GenerateKey();
                _savedKey = rijndaelProvider.Key;
            }
        }

        /// <summary>
        /// The IV length follows the algorithm's block size, not the key size. Other algorithm
        /// types leave _savedIV unchanged.
        /// </summary>
        private void GenerateSecretInitVector()
        {
            if (symmetricAlgorithm is TripleDESCryptoServiceProvider)
            {
                TripleDESCryptoServiceProvider cryptoProvider = symmetricAlgorithm as TripleDESCryptoServiceProvider;
                cryptoProvider.GenerateIV();
                _savedIV = cryptoProvider.IV;
            }
            if (symmetricAlgorithm is RijndaelManaged)
            {
                RijndaelManaged rijndaelProvider = symmetricAlgorithm as RijndaelManaged;
                rijndaelProvider.GenerateIV();
                _savedIV = rijndaelProvider.IV;
            }
        }

        /// <summary>
        /// Returns a copy of the struct, so changes by the caller don't reach _licenceInfo. Its
        /// fields are null until an order is built or a licence is parsed.
        /// </summary>
        public LicenceInfomation getLicenceInformations()
        {
            return this._licenceInfo;
        }


        /// <summary>
        /// Generate the values of key and init vector for encryption.
        /// </summary>
        /// <param name="name">Consumer name.</param>
        /// <param name="email">Consumer email address.</param>
        /// <param name="processorID">Consumer computer processor id.</param>
        private void generateEncryptionValues(string name, string email, string processorID)
        {
            // Joins name, email and processor ID with no separator and derives 64 bytes with
            // PasswordDeriveBytes and a null salt. Key takes bytes 0 to 31 and IV bytes 47 to 62,
            // both within the 64 available.
            string strPassword = name + email + processorID;
            System.Security.Cryptography.PasswordDeriveBytes derived = new System.Security.Cryptography.PasswordDeriveBytes(strPassword, null);
            byte[] tempResult = derived.GetBytes(64);
            Key = this.getBytes(tempResult, 0, 32);
            IV = this.getBytes(tempResult, 47, 16);
        }

        /// <summary>
        /// Copies count bytes starting at begin, and returns null when begin plus count runs past
        /// the array. Example: begin 47 and count 16 need a length of at least 63, so a 64-byte
        /// array passes.
        /// </summary>
        private byte[] getBytes(byte[] array, int begin, int count)
        {
            byte[] result = new byte[count];
            if (array.Length >= begin + count)
            {
                for (int i = 0; i < count; i++)
                {
                    result[i] = array[begin + i];
                }
                return result;
            }
            return null;
        }
    }
}

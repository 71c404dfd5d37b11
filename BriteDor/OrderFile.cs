/*
 * Collects customer and program details for an order, holds each one as a SecureString, and writes
 * them into an order file on disk. saveOrderFile runs the whole flow. It builds the RSA provider
 * and loads the public key from the given stream. It then has a SecretFile generate a symmetric
 * key and IV, encrypts that pair with RSA, and passes every held field to SecretFile, which
 * produces the encrypted order text. The written file holds the program name, the Base64 RSA block
 * and that text, divided by dashed lines. The constructor used decides whether the order data is
 * marked as version 1.0 or 1.1.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace BriteDor
{
    public class OrderFile
    {
        /// <summary>
        /// Every field is set through Security.writeInSecureString, either by a constructor or by a
        /// property setter, so a null input is held as an empty SecureString rather than as null.
        /// </summary>
        private System.Security.SecureString _consumer_name;
        private System.Security.SecureString _consumer_email;
        private System.Security.SecureString _consumer_telephone;
        private System.Security.SecureString _consumer_street;
        private System.Security.SecureString _consumer_city;
        private System.Security.SecureString _consumer_country;
        private System.Security.SecureString _consumer_zip;
        private System.Security.SecureString _consumer_firma; 
        private System.Security.SecureString _consumer_tax;
        private System.Security.SecureString _info;
        private System.Security.SecureString _distributor_name;
        private System.Security.SecureString _programName;
        private System.Security.SecureString _programVersion;
        private System.Security.SecureString _programShortID;
        private System.Security.SecureString _consumer_street_2nd;
        private System.Security.SecureString _user_Status;
        /// <summary>
        /// Sent along with the order data. The fourteen-argument constructor sets it to "1.0" and
        /// the sixteen-argument one sets it to "1.1"; no setter changes it afterwards.
        /// </summary>
        private System.Security.SecureString _orderFileVersion;

        /// <summary>
        /// Stays empty until saveOrderFile succeeds. After that it holds the ID read back from the
        /// SecretFile's licence information.
        /// </summary>
        private string _consumerID = string.Empty;

        /// <summary>
        /// Null until AssignParameter runs at the start of saveOrderFile, which is the only place
        /// it is created.
        /// </summary>
        private System.Security.Cryptography.RSACryptoServiceProvider _rsa = null;

        public enum UserSign
        {
            isEndUser,
            isDistributor,
        };

        /// <summary>
        /// These properties are write-only. Values can be replaced after construction, but they can
        /// never be read back from outside as plain strings.
        /// </summary>
        public string ConsumerName { set { _consumer_name = Security.writeInSecureString(value); } }
        public string ConsumerEmail { set { _consumer_email = Security.writeInSecureString(value); } }
        public string ConsumerTelephone { set { _consumer_telephone = Security.writeInSecureString(value); } }
        public string ConsumerStreet { set { _consumer_street = Security.writeInSecureString(value); } }
        public string ConsumerStreet2nd { set { _consumer_street_2nd = Security.writeInSecureString(value); } }
        public string ConsumerCity { set { _consumer_city = Security.writeInSecureString(value); } }
        public string ConsumerCountry { set { _consumer_country = Security.writeInSecureString(value); } }
        public string ConsumerZIPCode { set { _consumer_zip = Security.writeInSecureString(value); } }
        public string ConsumerCompanyName { set { _consumer_firma = Security.writeInSecureString(value); } }
        public string ConsumerTAXID { set { _consumer_tax = Security.writeInSecureString(value); } }
        public string Info { set { _info = Security.writeInSecureString(value); } }
        /// <summary>
        /// Stores a fixed label for each enum value, such as "Enduser" for isEndUser; a value cast
        /// from outside the enum stores "Unknown".
        /// </summary>
        public UserSign UserStatus {
            set 
            {
                switch (value)
                {
                    case UserSign.isDistributor:
                        _user_Status = Security.writeInSecureString("Distributor");
                        break;
                    case UserSign.isEndUser:
                        _user_Status = Security.writeInSecureString("Enduser");
                        break;
                    default:
                        _user_Status = Security.writeInSecureString("Unknown");
                        break;
                }
                
            }
        }
        public string DistributorName { set { _distributor_name = Security.writeInSecureString(value); } }
        public string ProgramName { set { _programName = Security.writeInSecureString(value); } }
        public string ProgramVersion { set { _programVersion = Security.writeInSecureString(value); } }
        public string ProgramShortID { set { _programShortID = Security.writeInSecureString(value); } }
        public string ConsumerID { get { return _consumerID; } }

        /// <summary>
        /// Leaves the second street line and the user status empty, and marks the data as order
        /// file version 1.0.
        /// </summary>
        public OrderFile( string consumer_name
                       , string consumer_email
                       , string consumer_firma
                       , string consumer_telephone
                       , string consumer_street
                       , string consumer_city
                       , string consumer_country
                       , string consumer_zip
                       , string consumer_tax
                       , string info
                       , string distributor_name
                       , string programName
                       , string programVersion
                       , string programShortID
                       )
        {
            _consumer_name = Security.writeInSecureString(consumer_name);
            _consumer_email = Security.writeInSecureString(consumer_email);
            _consumer_firma = Security.writeInSecureString(consumer_firma);
            _consumer_telephone = Security.writeInSecureString(consumer_telephone);
            _consumer_street = Security.writeInSecureString(consumer_street);
            _consumer_street_2nd = Security.writeInSecureString("");
            _consumer_city = Security.writeInSecureString(consumer_city);
            _consumer_country = Security.writeInSecureString(consumer_country);
            _consumer_zip = Security.writeInSecureString(consumer_zip);
            _consumer_tax = Security.writeInSecureString(consumer_tax);
            _info = Security.writeInSecureString(info);
            _user_Status = Security.writeInSecureString("");
            _distributor_name = Security.writeInSecureString(distributor_name);
            _programName = Security.writeInSecureString(programName);
            _programVersion = Security.writeInSecureString(programVersion);
            _programShortID = Security.writeInSecureString(programShortID);
            _orderFileVersion = Security.writeInSecureString("1.0");
        }

        /// <summary>
        /// Fills the fields through the property setters, so user status becomes a label such as
        /// "Distributor" and not an empty string. Marks the data as version 1.1.
        /// </summary>
        public OrderFile(string consumer_name
                       , string consumer_email
                       , string consumer_firma
                       , string consumer_telephone
                       , string consumer_street
                       , string consumer_street_2nd
                       , string consumer_city
                       , string consumer_country
                       , string consumer_zip
                       , string consumer_tax
                       , string info
                       , UserSign user_Status
                       , string distributor_name
                       , string programName
                       , string programVersion
                       , string programShortID)
        {
            ConsumerName = consumer_name;
            ConsumerEmail = consumer_email;
            ConsumerCompanyName = consumer_firma;
            ConsumerTelephone = consumer_telephone;
            ConsumerStreet = consumer_street;
            ConsumerStreet2nd = consumer_street_2nd;
            ConsumerCity = consumer_city;
            ConsumerCountry = consumer_country;
            ConsumerZIPCode = consumer_zip;
            ConsumerTAXID = consumer_tax;
            Info = info;
            UserStatus = user_Status;
            DistributorName = distributor_name;
            ProgramName = programName;
            ProgramVersion = programVersion;
            ProgramShortID = programShortID;
            _orderFileVersion = Security.writeInSecureString("1.1");
        }

        /// <summary>
        /// Returns false only when SecretFile reports failure; key, stream and file errors come out
        /// as exceptions. The publicKey stream is closed here, so the caller cannot reuse it
        /// afterwards. ass is passed to SecretFile unchanged.
        /// </summary>
        public bool saveOrderFile(string path, Stream publicKey, System.Reflection.Assembly ass)
        {
            // Names the RSA key container after the program name. This must happen before the
            // import below, because the import needs _rsa to exist.
            AssignParameter(Security.SecureStringToString(_programName));

            StreamReader sr = new StreamReader(publicKey);
            String value = sr.ReadToEnd();
            // Loads the XML-encoded public key into the provider, replacing whatever key the
            // container opened above held.
            _rsa.FromXmlString(value);
            publicKey.Close();

            SecretFile crypt = new SecretFile(new RijndaelManaged());
            
            // The key and IV must exist before they are read to build the RSA block below.
            crypt.generateKeyAndIV();

           
            // Places the key first and the IV after it. For example, a 32-byte key and a 16-byte
            // IV give a 48-byte block.
            byte[] KeyAndIV = addingKeyInformations(crypt.Key,crypt.IV);
           
            
            // false selects PKCS#1 v1.5 padding instead of OAEP, so the combined block must fit
            // within the size that padding allows for this RSA key.
            byte[] encryptedKeyAndIV = _rsa.Encrypt(KeyAndIV, false);

            string licence_content_base64 = System.Convert.ToBase64String(encryptedKeyAndIV);
            // Filled through the ref argument by SaveSensitiveOrderDataInString.
            string licence_content = string.Empty;
            

           if( crypt.SaveSensitiveOrderDataInString(ref licence_content
                                                    , _consumer_name
                                                    , _consumer_email
                                                    , _consumer_firma
                                                    , _consumer_telephone
                                                    , _consumer_street
                                                    , _consumer_street_2nd
                                                    , _consumer_city
                                                    , _consumer_zip
                                                    , _consumer_country
                                                    , _consumer_tax
                                                    , _info
                                                    , _user_Status
                                                    , _distributor_name
                                                    , _programName
                                                    , _programVersion
                                                    , _programShortID
                                                    , _orderFileVersion
                                                    , ass))
           {

               // Read back only after SecretFile reports success, so ConsumerID stays empty when
               // the save fails.
               _consumerID = crypt.getLicenceInformations().Consumer_ID;

                // The file name is <ID>_<name>.ord inside path, joined with a backslash. The ID
                // and the name come from SecretFile's licence information, not from the fields of
                // this class.
                string filename = path + "\\" + crypt.getLicenceInformations().Consumer_ID + "_" + crypt.getLicenceInformations().Consumer_Name + ".ord";
                // Replaces any existing file with the same name. The three dashed lines divide the
                // program name, the encrypted key block and the order text.
                StreamWriter sw = new StreamWriter(filename);
                sw.WriteLine(Security.SecureStringToString(_programName));
                sw.WriteLine("----------");
                sw.WriteLine(licence_content_base64);
                sw.WriteLine("----------");
                sw.WriteLine(licence_content);
                sw.WriteLine("----------");
                sw.Close();
                sw.Dispose();

                return true;
           }
           return false;

        }

        private void AssignParameter(string containerName)
        {
            // Provider type 1 is the full RSA provider type. The container name and the
            // UseDefaultKeyContainer flag decide which key container is opened.
            var cspParams = new CspParameters(1);
            cspParams.KeyContainerName = containerName;
            cspParams.Flags = CspProviderFlags.UseDefaultKeyContainer;
            cspParams.ProviderName = "Microsoft Strong Cryptographic Provider";

           
            _rsa = new RSACryptoServiceProvider(cspParams);
            
        }

        /// <summary>
        /// Joins the key and the IV into one new array. i carries on from the key loop, so the IV
        /// bytes start right after the key; for example, key [a,b] and IV [c] give [a,b,c].
        /// </summary>
        private byte[] addingKeyInformations( byte[] key, byte[] IV)
        {
            int length = key.Length + IV.Length;
            byte[] collection = new byte[length];

            int i;
            for (i = 0; i < key.Length;i++ )
            {
                collection[i] = key[i];
            }
            int j = 0;
            while(j < IV.Length)
            {
                collection[i] = IV[j];
                i++;
                j++;
            }
            return collection;
        }

     
    }
}

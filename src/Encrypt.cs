using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ReportGetterApp
{
    /// <summary>
    /// One licence: the text it was issued for, holding the serial numbers it covers.
    /// </summary>
    class License
    {
        public string FiscalLicence { get; set; }
    }

    /// <summary>
    /// Reads license.lic beside the exe. Each line is "licence text;signature", the signature
    /// being RSA (PKCS#1, SHA-256) over the UTF-8 licence text in Base64. Only the public half of
    /// the signing key is kept here.
    /// </summary>
    static class Encrypt
    {
        private const string PublicKey = "<RSAKeyValue><Modulus>2AW5imPVBRLdZqfBr5l6OSOzbs1F5Y05wwp1kipPu2yR6Cpo2u1lLCwHdyQAs8vT5cfqJA5TDclnpWIbraz9tZwEJOMoOIzmVSyWKqsfSxZmO8ElHGvh0Rr9kDb92ruzldqOQCoOQTMUWC7vivYbf9xNX5smF9O0xIR//qGOHEhkOKX4eus2RzNtIiXyY3iDjZ/oGFFJdLOryilN58+z3QJn7ZNDeL0pddGJlzztaXcdrorJXy3ItmV+PzSh3QGO7M5FYw354XDzMsusfGf8I86jxBnoZhTn+CWFhnp8a4iSAvM7s62n3fQLEMeyygqcemg5rt7+Drs/tcnmk+tv0w==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        public static List<License> GetLicenses()
        {
            var licenses = new List<License>();
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "license.lic");
            if (!File.Exists(path))
                return licenses;

            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(PublicKey);
                foreach (var line in File.ReadAllLines(path))
                {
                    var parts = line.Split(';');
                    try
                    {
                        if (parts.Length == 2 && rsa.VerifyData(Encoding.UTF8.GetBytes(parts[0]), "SHA256", Convert.FromBase64String(parts[1])))
                            licenses.Add(new License() { FiscalLicence = parts[0] });
                    }
                    catch (FormatException)
                    {
                    }
                }
            }
            return licenses;
        }
    }
}

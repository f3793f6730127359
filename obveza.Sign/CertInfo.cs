/*
 * Builds a read-only summary of a certificate from an obveza.Vcpia2 Certificate. The constructor
 * copies validity times, extended key usage OIDs, the first policy OID, key identifier, serial
 * number and organization name. It then parses the subject string to fill the name, second name,
 * region and unit fields. All setters are private, so every value is fixed once the constructor
 * returns.
 */
using obveza.Vcpia2;
using System;

namespace obveza.Sign
{
    public class CertInfo
    {
        public string Subject { get; private set; }
        public string Name { get; private set; }
        public string SecondName { get; private set; }
        public string Region { get; private set; }
        public string Uis { get; private set; }
        public string[] KeyUsage { get; private set; }
        public DateTime TimeKey { get; private set; }
        public DateTime TimeCert { get; private set; }
        public DateTime TimeCertNotBefore { get; private set; }
        public string KeySignNum { get; private set; }
        public string KeySerialNum { get; private set; }
        public string ReglamentKeyUsage { get; private set; }
        public string OwnerOrganizationName { get; private set; }

        internal CertInfo(Certificate cert)
        {
            Subject = cert.Subject;
            // The certificate's extended key usages become a plain array of OID strings, in the
            // same order.
            KeyUsage = new string[cert.ExtendedKeyUsage.Count];
            for (int i = 0; i < cert.ExtendedKeyUsage.Count; i++)
                KeyUsage[i] = cert.ExtendedKeyUsage[i].Oid;

            TimeKey = cert.NotAfterPrivate;
            TimeCert = cert.NotAfter;
            TimeCertNotBefore = cert.NotBefore;
            // With no policies, ReglamentKeyUsage stays null.
            if (cert.Policies.Count > 0)
                ReglamentKeyUsage = cert.Policies[0].Oid;

            // Must run after Subject is assigned, because parseSubject reads Subject.
            parseSubject();
            KeySignNum = cert.KeyIdentifier;
            KeySerialNum = cert.SerialNumber;

            // Starts as an empty string rather than null, so callers get "" when the alternative
            // name or its organization is missing.
            OwnerOrganizationName = string.Empty;
            if (cert.SubjectAlternativeName != null && !string.IsNullOrEmpty(cert.SubjectAlternativeName.OrganizationName))
            {
                OwnerOrganizationName = cert.SubjectAlternativeName.OrganizationName;
            }
        }

        /// <summary>
        /// Splits Subject on ',' and each part on '='. Only parts with exactly one '=' count. The
        /// key is compared as is and the value is trimmed. For example, "CN=Test,ST=77" gives Name
        /// "Test" and Region "77". A part holding a second '=' is skipped. A repeated key
        /// overwrites the earlier value. Fields with no matching key stay null.
        /// </summary>
        private void parseSubject()
        {
            if (!string.IsNullOrEmpty(Subject))
            {
                foreach (string s in Subject.Split(','))
                {
                    string[] ss = s.Split('=');
                    if (ss.Length == 2)
                    {
                        string val = ss[1].Trim();
                        switch (ss[0])
                        {
                            case "CN": Name = val; break;
                            case "SN": SecondName = val; break;
                            case "ST": Region = val; break;
                            case "OU": Uis = val; break;
                        }
                    }
                }
            }
        }
    }
}

namespace obveza.Vcpia2
{
    /// <summary>
    /// Identifier type to identify a recipient of encrypted content.
    /// </summary>
    public enum CmsCertIdType : uint
    {
        /// <summary>
        /// In fact non specified by MS specs regarding its CmsRecipientInfo parsing.
        /// </summary>
        Undefined = 0x0,
        /// <summary>
        /// The issuer and serial number of a public key certificate.
        /// </summary>
        Issn = 0x1,
        /// <summary>
        /// The subject key identifier of a public key certificate.
        /// </summary>
        Skid = 0x2,
    }
    /// <summary>
    /// Types of recipient informations for a CMS Message.
    /// </summary>
    public enum CmsRecipientInfoType : uint
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined = 0x0,
        /// <summary>
        /// For recipients using a public key algorithm.
        /// </summary>
        KeyTransport = 0x1,
        /// <summary>
        /// For recipients using a private key agreement algorithm.
        /// </summary>
        KeyAgreement = 0x2
    }
}

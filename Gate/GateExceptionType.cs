namespace beltatra.Gate
{
    /// <summary>
    /// Error codes that the client gates pass to setError when a signer certificate is refused;
    /// they select the matching MessageProcessor.E_* text.
    /// </summary>
    public static class GateExceptionType
    {
        /// <summary>The certificate's regulation key usage is not one of the pipeline's.</summary>
        public const int eBadPipelineSignature = MessageProcessor.E_WRONG_KEY_USAGE;

        /// <summary>None of the certificate's key usage OIDs is among the configured ones.</summary>
        public const int eBadCertKeyUsageValue = MessageProcessor.E_WRONG_OID;
    }
}

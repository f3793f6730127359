/*
 * Object identifier strings for signing, checking and encryption, each with an OIDOP companion.
 * CRYPT_OID and KA_CHECK_OID hold the same value. beltatraCfg.SetDefaults uses KA_SIGN, ZK_CHECK,
 * KA_CHECK and CRYPT as signature defaults.
 */
namespace beltatra.Cfg.Constants
{
	public static class OidConst
	{
		#region Constant

		public const string KA_SIGN_OID = "1.3.6.1.4.1.10244.7.20.1";
		public const string KA_SIGN_OIDOP = "1.3.6.1.5.5.7.3.1.200.1";
		public const string ZK_CHECK_OID = "1.3.6.1.4.1.3670.5.10.27";
		public const string ZK_CHECK_OIDOP = "1.3.6.1.5.5.7.3.1.200.27";
		public const string KA_CHECK_OID = "1.3.6.1.4.1.3670.5.10.28";
		public const string KA_CHECK_OIDOP = "1.3.6.1.5.5.7.3.1.200.28";
		public const string CRYPT_OID = "1.3.6.1.4.1.3670.5.10.28";
		public const string CRYPT_OIDOP = "1.3.6.1.5.5.7.3.1.200.28";
		public const string REGLAMENT_OID = "1.3.6.1.4.1.3670.4.20.20";
		public const string REGLAMENT_OIDOP = "1.3.6.1.5.5.7.3.1.200.20";

		#endregion
	}
}

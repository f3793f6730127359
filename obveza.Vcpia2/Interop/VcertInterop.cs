using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

// ReSharper disable InconsistentNaming

namespace obveza.Vcpia2.Interop
{
	/// <summary>
	/// Код взаимодействия с VCPIA.dll
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal sealed partial class VcertInterop
	{
		// Библиотека
		internal const string LIBRARYNAME = "spki1.dll";

		#region Определения констант

		#region KeyUsage Bits

		//
		//	Keyusage Bits
		//
		internal const int KEYUSAGE_DIGITAL_SIGNATURE	= 0x0001;
		/// <summary>
		/// Key-usage bits are combined with OR, for example DIGITAL_SIGNATURE | NON_REPUDIATION =
		/// 0x0003. They go in keyUsage of certificate_t, verify_param_t and verify_policy_param_t.
		/// </summary>
		internal const int KEYUSAGE_NON_REPUDIATION		= 0x0002;
		internal const int KEYUSAGE_KEY_ENCIPHERMENT	= 0x0004;
		internal const int KEYUSAGE_DATA_ENCIPHERMENT	= 0x0008;
		internal const int KEYUSAGE_KEY_AGREEMENT		= 0x0010;
		internal const int KEYUSAGE_KEY_CERT_SIGN		= 0x0020;
		internal const int KEYUSAGE_CRL_SIGN			= 0x0040;
		internal const int KEYUSAGE_ENCIPHER_ONLY		= 0x0080;
		internal const int KEYUSAGE_DECIPHER_ONLY		= 0x0100;

		#endregion

		#region CERTIFICATE_T Info

		//
		// 	Fields for CERTIFICATE_T
		//
		internal const int FIELD_NO 			= 0x00000000 ;
		/// <summary>
		/// The FIELD_ values are single bits ORed into certificate_t.fields and find_param_t
		/// templates to say which members are set or wanted.
		/// </summary>
		internal const int FIELD_SERIAL			= 0x00000001 ;
		internal const int FIELD_ISSUER			= 0x00000002 ;
		internal const int FIELD_SUBJECT 		= 0x00000004 ;
		internal const int FIELD_ISSUERUID      = 0x00000008 ;
		internal const int FIELD_SUBJECTUID     = 0x00000010 ;
		internal const int FIELD_NOTBEFORE 		= 0x00000020 ;
		internal const int FIELD_NOTAFTER 		= 0x00000040 ;
		internal const int FIELD_KEYUSAGE 		= 0x00000080 ;
		internal const int FIELD_ISSUERALTNAME  = 0x00000100 ;
		internal const int FIELD_SUBJECTALTNAME = 0x00000200 ;
		internal const int FIELD_EXTKEYUSAGE 	= 0x00000400 ;
		internal const int FIELD_POLICY 		= 0x00000800 ;
		internal const int FIELD_EXTENSIONS 	= 0x00001000 ;
		internal const int FIELD_NOTBEFOREPRIVATE = 0x00002000 ;
		internal const int FIELD_NOTAFTERPRIVATE = 0x00004000 ;
		internal const int FIELD_KEYID			= 0x00008000 ;
		internal const int FIELD_CERTENCODED	= 0x00010000 ;
		internal const int FIELD_CERTHASH		= 0x00020000 ;
		internal const int FIELD_ALGORITHM		= 0x00040000 ;
		/// <summary>
		/// FIELD_ALL is the OR of every bit from FIELD_SERIAL through FIELD_ALGORITHM (bits 0 to
		/// 18), which equals 0x0007ffff. Update it if a field bit is added.
		/// </summary>
		internal const int FIELD_ALL			= 0x0007ffff ;
		
		
		/// <summary>
		/// This bit sits far above FIELD_ALL, so ORing it in never collides with an ordinary field
		/// bit.
		/// </summary>
		internal const int FIELD_SUBJECT_QUALIFIED		= 0x40000000;
		/// <summary>
		/// This constant is uint rather than int because 0x80000000 does not fit in a positive int.
		/// Combining it with the int FIELD_ values needs a cast.
		/// </summary>
		internal const uint FIELD_ALGORITHM_OID_FORMAT	= 0x80000000;

		/// <summary>
		/// The FIELD_ bits under the names that Certificate uses.
		/// </summary>
		internal enum CertificateFields : uint
		{
			SN = FIELD_SERIAL, ISSUER = FIELD_ISSUER, SUBJECT = FIELD_SUBJECT,
			NOTBEFORE = FIELD_NOTBEFORE, NOTAFTER = FIELD_NOTAFTER, KEYUSAGE = FIELD_KEYUSAGE,
			IAN = FIELD_ISSUERALTNAME, SAN = FIELD_SUBJECTALTNAME, EXTKEYUSAGE = FIELD_EXTKEYUSAGE,
			POLICIES = FIELD_POLICY, EXTENSION = FIELD_EXTENSIONS,
			NOTBEFOREPRIVATE = FIELD_NOTBEFOREPRIVATE, NOTAFTERPRIVATE = FIELD_NOTAFTERPRIVATE,
			KEYID = FIELD_KEYID, CERTENCODED = FIELD_CERTENCODED, CERTHASH = FIELD_CERTHASH,
			ALGORITHM = FIELD_ALGORITHM, QUALIFIED_SUBJECT = FIELD_SUBJECT_QUALIFIED,
			ALGORITHM_IS_OID = FIELD_ALGORITHM_OID_FORMAT
		}

		#endregion

		#region CrlInfo

		// CRL Fields
		internal const int FIELD_CRL_ISSUER			= 0x00000001;
		/// <summary>
		/// The FIELD_CRL_ bits describe crl_t.fields, in the same style as the certificate FIELD_
		/// bits.
		/// </summary>
		internal const int FIELD_CRL_LASTUPDATE		= 0x00000002;
		internal const int FIELD_CRL_NEXTUPDATE		= 0x00000004;
		internal const int FIELD_CRL_NUMBER			= 0x00000008;
		internal const int FIELD_CRL_REVOKED		= 0x00000010;
		internal const int FIELD_CRL_CRLENCODED		= 0x00000020;
		internal const int FIELD_CRL_CRLHASH		= 0x00000040;
		/// <summary>
		/// FIELD_CRL_ALL is the OR of the seven CRL bits 0x01 to 0x40, which equals 0x7f.
		/// </summary>
		internal const int FIELD_CRL_ALL			= 0x0000007f;
		#endregion

		#region Flags

		// Encryption Flags
		internal const uint FLAG_SIMPLE					= 0x00000000;
		/// <summary>
		/// FLAG_SIMPLE is 0, so "no flags" and "simple" are the same value. It cannot be tested
		/// with a bitwise AND.
		/// </summary>
		internal const uint FLAG_PKCS7					= 0x00000001;
		internal const uint FLAG_DETACHED				= 0x00000002;
		/// <summary>
		/// Bits 0x08 and 0x10 are shared with the verification flags below. Which meaning applies
		/// depends on the function the flag word is passed to.
		/// </summary>
		internal const uint FLAG_SIGN_SENDCERT          = 0x00000008;
		internal const uint FLAG_SIGN_SENDCHAIN         = 0x00000010;

		// Verification Flags
		internal const uint FLAG_VERIFY_DELSIGN			= 0x00000004;
		internal const uint FLAG_VERIFY_KEYUSAGE 		= 0x00000008;
		internal const uint FLAG_VERIFY_POLICY 			= 0x00000010;
		internal const uint FLAG_VERIFY_EXTKEYUSAGE 	= 0x00000020;
		internal const uint FLAG_VERIFY_EXTENSIONS 		= 0x00000040;
		/// <summary>
		/// This flag asks for a minimum signature count. The count itself goes in
		/// verify_param_t.minsigns.
		/// </summary>
		internal const uint FLAG_VERIFY_MINSIGNS          = 0x00000080;
		internal const uint FLAG_VERIFY_RESULTUI        = 0x00000100;
		internal const uint FLAG_VERIFY_NOCRLCHECK		= 0x00000200;
		internal const uint FLAG_VERIFY_NOTIMECHECK 	= 0x00000400;
		internal const uint FLAG_VERIFY_NOCACHECERT     = 0x00000800;
		internal const uint FLAG_VERIFY_NOATTACHEDCERT  = 0x00001000;
		internal const uint FLAG_VERIFY_USEREVTIME      = 0x00002000;

		// The signing and verification flags under the names that VerifyParameters uses.
		internal const int SIGN_DETACHED = (int)FLAG_DETACHED;
		internal const int SIGN_DELETE_SIGN = (int)FLAG_VERIFY_DELSIGN;
		internal const int VERIFY_KEY_USAGE = (int)FLAG_VERIFY_KEYUSAGE;
		internal const int VERIFY_POLICY = (int)FLAG_VERIFY_POLICY;
		internal const int VERIFY_EXTENDED_KEY_USAGE = (int)FLAG_VERIFY_EXTKEYUSAGE;
		internal const int VERIFY_MINIMUM_SIGNS = (int)FLAG_VERIFY_MINSIGNS;
		internal const int VERIFY_DO_NOT_CRL_CHECK = (int)FLAG_VERIFY_NOCRLCHECK;
		internal const int VERIFY_DO_NOT_CHECK_KEY_TIME = (int)FLAG_VERIFY_NOTIMECHECK;
		internal const int VERIFY_DO_NOT_CACHE_CERTIFICATE = (int)FLAG_VERIFY_NOCACHECERT;
		internal const int VERIFY_DO_NOT_CHECK_ATTACHED_CERTIFICATE = (int)FLAG_VERIFY_NOATTACHEDCERT;
		internal const int VERIFY_USE_REVOCATION_TIME = (int)FLAG_VERIFY_USEREVTIME;

		// Delete All Signs Parameter
		internal const int DELETE_ALL_SIGNS          = -1;
		#endregion

		#region errors

		#region VCERT

		//
		// VERIFY Errors
		//
		internal const uint 	VCERT_OK 						= 0;
		/// <summary>
		/// The error codes are uint because they have the high bit set. Compare them as uint, never
		/// after a cast to int.
		/// </summary>
		internal const uint	VCERT_E_GENERIC					= 0xE0700001;   /* Generic Error */
		internal const uint	VCERT_E_CERT_USAGE				= 0xE0700008;   /* Not Proper Key Usage */
		internal const uint	VCERT_E_VERIFY					= 0xE0700019;   /* Verification Error */
		internal const uint	VCERT_E_VERIFY_CERT				= 0xE0700034;   /* Certificate Verification Error */
		internal const uint	VCERT_E_CERT_MISSING			= 0xE0700035;   /* Certificate Missing */
		internal const uint	VCERT_E_CERT_EXPIRED			= 0xE0700036;   /* Certificate Expired */
		internal const uint	VCERT_E_CERT_DAMAGED			= 0xE0700037;   /* Certificate Corrupted */
		internal const uint	VCERT_E_CERT_REVOKED			= 0xE0700039;   /* Certificate Revoked */
		internal const uint	VCERT_E_CERT_UNTRUSTED			= 0xE070003A;   /* Untrusted Certificate */
		internal const uint	VCERT_E_CRL_MISSING				= 0xE070003B;   /* CRL Missing */
		internal const uint	VCERT_E_CRL_EXPIRED				= 0xE070003C;   /* CRL Expired */
		internal const uint	VCERT_E_CRL_DAMAGED				= 0xE070003D;   /* CRL Corrupted */
		internal const uint	VCERT_E_CHAIN_ERROR				= 0xE070003F;   /* Chain Error */
		internal const uint	VCERT_E_INVALID_USAGE			= 0xE0700041;   /* Not Proper Key Usage */
		internal const uint	VCERT_E_INVALID_SIGNATURE		= 0xE0700042;    /* Invalid Signature */
		internal const uint	VCERT_E_PUBKEY_NOT_FOUND		= 0xE0700043;    /* Public Key Missing */
		internal const uint	VCERT_E_CERT_NOT_FOUND			= 0xE0700046;   /* Certificate Not Found. */	
		internal const uint	VCERT_E_ENUM_NO_MORE			= 0xE0700051;   /* No more objects found */
		internal const uint	VCERT_E_FIND_SESSION			= 0xE0700081;   /* Find Session Error */
		/// <summary>
		/// This code, and the LDAP codes below it, come from different families than the 0xE070
		/// codes. Check for each exact value rather than by prefix.
		/// </summary>
		internal const uint VCERT_E_TOO_MANY_CERTS_FOUND    = 0xE0720089;   /* The Request Matched More Than One Respective Certificate */
		internal const uint VCERT_E_TOO_FEW_SIGNATURES      = 0xE0700092;   /* Not Enough Signatures to Verify */
		internal const uint VCERT_E_INVALID_CREDENTIALS     = 0xE02000A8;   /* Invalid credentials by LDAP access */
		internal const uint VCERT_E_ACCESS_DENIED		    = 0xE02000A9;   /* Access by LDAP has been denied */
		/// <summary>
		/// Unlike the other errors this code starts 0xA rather than 0xE. A test that looks only at
		/// the top nibble would not treat it like the others.
		/// </summary>
		internal const uint VCERT_E_SESSION_BLOCKED         = 0xA02000AA;   /* No more opened sessions allowed */
		internal const uint VCERT_E_UNSECURE_CREDENTIALS    = 0xE02000AC;   /* Unsecure credentials to access LDAP */
		internal const uint VCERT_E_CMS_NOT_ENCRYPTED       = 0xE0700083;   /* Not an authenticated-enveloped encrypted message */ 
		internal const uint VCERT_E_TLS_NOT_COMPLETE        = 0xE0700184;   /* Session handshake not complete yet */

		// The per-signature status codes under the names that VerifyResult uses.
		internal const uint VERIFY_OK = VCERT_OK;
		internal const uint VERIFY_ERROR = VCERT_E_VERIFY;
		internal const uint VERIFY_CERTIFICATE_ERROR = VCERT_E_VERIFY_CERT;
		internal const uint VERIFY_CERTIFICATE_MISSING = VCERT_E_CERT_MISSING;
		internal const uint VERIFY_CERTIFICATE_EXPIRED = VCERT_E_CERT_EXPIRED;
		internal const uint VERIFY_CERTIFICATE_DAMAGED = VCERT_E_CERT_DAMAGED;
		internal const uint VERIFY_CERTIFICATE_REVOKED = VCERT_E_CERT_REVOKED;
		internal const uint VERIFY_CERTIFICATE_UNTRUSTED = VCERT_E_CERT_UNTRUSTED;
		internal const uint VERIFY_CRL_MISSING = VCERT_E_CRL_MISSING;
		internal const uint VERIFY_CRL_EXPIRED = VCERT_E_CRL_EXPIRED;
		internal const uint VERIFY_CRL_DAMAGED = VCERT_E_CRL_DAMAGED;
		internal const uint VERIFY_BUILD_CHAIN_ERROR = VCERT_E_CHAIN_ERROR;
		internal const uint VERIFY_INVALID_USAGE = VCERT_E_INVALID_USAGE;
		internal const uint VERIFY_INVALID_SIGNATURE = VCERT_E_INVALID_SIGNATURE;
		internal const uint VERIFY_PUBLIC_KEY_NOT_FOUND = VCERT_E_PUBKEY_NOT_FOUND;
		internal const uint VERIFY_CERTIFICATE_NOT_FOUND = VCERT_E_CERT_NOT_FOUND;

		//
		//	Flags for VCERT_VerifyCertificatePolicy
		//
		internal const uint FLAG_POLICY_DONOTCHECKTIMES		= 0x00000004;
		internal const uint FLAG_POLICY_DOCRLVERIFICATION	= 0x00000020;
		internal const uint FLAG_POLICY_DONOTCHECKKEYTIME	= 0x00000040;


		//
		//	Encryption Flags for WcmsBlkEncryptMem
		//
		internal const uint FLAG_ENCRYPT_REMOTE				= 0x00000004;	// Search in LDAP servers for receiver certificates
		internal const uint FLAG_ENCRYPT_SELECTUI			= 0x00000008;	// Display a dialog box to search for receiver certificate
		internal const uint FLAG_ENCRYPT_NOTIMECHECK		= 0x00000010;	// Reserved
		internal const uint FLAG_ENCRYPT_NOVERIFY			= 0x00000020;	// Do not verify the certificates of the receivers
		internal const uint FLAG_ENCRYPT_NOCACHE			= 0x00000040;	// Search only in local and LDAP servers, not in
		internal const uint FLAG_ENCRYPT_ADD_LDAP2LOCAL		= 0x00000080;	// Reserved
		internal const uint FLAG_ENCRYPT_NOKEYTIMECHECK		= 0x00000100;	// Reserved
		internal const uint FLAG_ENCRYPT_PARTIAL_SUBJECT    = 0x00000200;	// Search only by partial subject in LDAP servers
		internal const uint FLAG_ENCRYPT_IGNORE_CACHED      = 0x00000400;	// Do not use cached certificates for searching
		internal const uint FLAG_ENCRYPT_IGNORE_LOCAL       = 0x00000800;	// Do not use local cache for searching

		//
		//	Decryption Flags for WcmsBlkDecryptMem
		//
		internal const uint FLAG_DECRYPT_NOCACHE			= 0x00000002;	// Do not search for sender certificate
		internal const uint FLAG_DECRYPT_NOCRLCHECK			= 0x00000004;	// Do CRL verification on the sender's public certificate
		internal const uint FLAG_DECRYPT_ADD_LDAP2LOCAL		= 0x00000080;	// Add public key of the sender to local cache after successful decryption

		//
		//	Flags for VCERT_ImportMem and VCERT_ImportFile
		//
		internal const int FLAG_IMPORT_DISPLAYOBJECTUI      = 0x00000001;	// Display object's properties
		internal const int FLAG_IMPORT_CERTDERPEMFORMAT     = 0x00000002;	// Certificate in DER/PEM format
		internal const int FLAG_IMPORT_CRLDERPEMFORMAT      = 0x00000004;	// CRL in DER/PEM format
		internal const int FLAG_IMPORT_CERTWITHPRIVATE      = 0x00000008;	// Certificate with corresponding private key
		/// <summary>
		/// Two of these flags repeat the same trailing description as FLAG_IMPORT_CERTWITHPRIVATE.
		/// The values are distinct bits, and the name is the only guide to each one's meaning.
		/// </summary>
		internal const int FLAG_IMPORT_SIGNEDCARAUPDATE     = 0x00000010;	// Certificate with corresponding private key
		internal const int FLAG_IMPORT_DONOTVERIFYCHAIN     = 0x00000020;	// Do not verify certificate if trusted chain is unaivalable
		internal const int FLAG_IMPORT_FORCEREMOTESTORE     = 0x00000040;	// Certificate with corresponding private key

		//
		//	Flags for VCERT_ExportMem and VCERT_ExportFile
		//
		internal const int FLAG_EXPORT_SHOWREQUESTUI        = 0x00000001;	// Display generated request
		internal const int FLAG_EXPORT_PUREDERFORMAT        = 0x00000002;	// Export certificate in DER format. Depricated
		internal const int FLAG_EXPORT_PKCS10REQUEST        = 0x00000004;	// Export request as PKCS#10 format
		internal const int FLAG_EXPORT_REVOKEREQUEST        = 0x00000008;	// Export request with revoking flags
		/// <summary>
		/// The two GOST key-size bits are distinct, so both can be ORed in. No shown code decides
		/// between them.
		/// </summary>
		internal const int FLAG_EXPORT_GOST_R_34_10_12_256  = 0x00000100;	// Export certificate GOST R 34.10-12 256
		internal const int FLAG_EXPORT_GOST_R_34_10_12_512  = 0x00000200;	// Export certificate GOST R 34.10-12 512
		internal const int FLAG_EXPORT_CARRIER_GENERATION   = 0x00000400;	// Execute carrier's wizard only

		//
		//  Flags for VCERT_FindCert
		//
		internal const uint FLAG_FIND_MY					= 0x00000001;   // Search in MY storage
		internal const uint FLAG_FIND_REMOTE				= 0x00000004;   // Search in remote storage
		internal const uint FLAG_FIND_SELECTUI          	= 0x00000008;   // Show selection dialog
		internal const uint FLAG_FIND_NOTIMECHECK       	= 0x00000010;   // Don't check certificate's time
		internal const uint FLAG_FIND_NOVERIFY          	= 0x00000020;   // Don't verify certificate chain
		internal const uint FLAG_FIND_NOCACHE           	= 0x00000040;   // Don't look in persistent storage
		internal const uint FLAG_FIND_ADD_LDAP2LOCAL    	= 0x00000080;   // Add certificate to persistant storage
		internal const uint FLAG_FIND_NOKEYTIMECHECK    	= 0x00000100;   // Don't check validity of certificate and private key
		internal const uint FLAG_FIND_PARTIAL_SUBJECT   	= 0x00000200;   // Search by partial name entry
		internal const uint FLAG_FIND_IGNORE_CACHED     	= 0x00000400;   // Skip searching cached certificates
		internal const uint FLAG_FIND_IGNORE_LOCAL      	= 0x00000800;   // Skip searching local store
		/// <summary>
		/// This is the same bit as FLAG_FIND_MY. Here the comment describes it as a private-key
		/// filter rather than a store choice.
		/// </summary>
		internal const uint FLAG_FIND_CERTWITHPRIVATE   	= 0x00000001;	// Search certificates with private key
		internal const uint FLAG_FIND_USEREMOTESEARCH   	= 0x00000004;	// Search in LDAPs for queried certificates
		internal const uint FLAG_FIND_SHOWUISELECTOR    	= 0x00000008;	// Show certificates selecting dialog
		internal const uint FLAG_FIND_DONOTCHECKTIMES   	= 0x00000010;	// Do not check certificate validity period
		internal const uint FLAG_FIND_DONOTVERIFYCHAIN  	= 0x00000020;	// Do not check certificate chain trust
		internal const uint FLAG_FIND_ADDREMOTETOLOCAL  	= 0x00000080;	// Add certificates found in LDAP to local storage
		internal const uint FLAG_FIND_DONOTCHECKKEYTIME 	= 0x00000100;	// Do not check certificates private key validity period
		internal const uint FLAG_FIND_SUBJECTISPARTIAL  	= 0x00000200;	// Certificate Subject parameter is partial match
		internal const uint FLAG_FIND_IGNORESTORECACHE  	= 0x00000400;	// Skip searching cached certificates
		internal const uint FLAG_FIND_IGNORESTORELOCAL  	= 0x00000800;	// Skip searching certificates in local storage
		/// <summary>
		/// 0x1000 has no older-name alias. It is only listed in the newer set.
		/// </summary>
		internal const uint FLAG_FIND_SUBJECTATTRIBUTE  	= 0x00001000;	// Does search by special subject's fields
		/// <summary>
		/// "My" is the system certificate store name.
		/// </summary>
		internal const string CryptMy						= "My";

		#endregion

		#region Init Params

		/// <summary>
		/// Both overwrite constants are 0x2. They belong to separate calls and only happen to share
		/// the value.
		/// </summary>
		internal const uint FLAG_PROFILE_OVERWRITE         = 0x00000002;	// Profile save flags
		internal const uint FLAG_CREATE_REGISTRY_PROFILE_OVER    = 0x00000002;
		/// <summary>
		/// The FLAG_INIT_ names come in two parallel sets with equal values, for example
		/// DISABLECRLUPDATE == NOCRLUPDATE == 0x1. Use one set consistently.
		/// </summary>
		internal const uint FLAG_INIT_DISABLECRLUPDATE     = 0x00000001;             // Do not update CRL
		internal const uint FLAG_INIT_EXPIRINGOBJECTUI     = 0x00000002;             // Display notification about expiring certificate or CRL 
		internal const uint FLAG_INIT_DISABLELDAPUSAGE     = 0x00000004;             // Do not download certificate or CRL from remote store
		internal const uint FLAG_INIT_DISABLECACHESAVE     = 0x00000020;             // Do not save certificate or CRL from remote store
		internal const uint FLAG_INIT_CERTSTOREPROFILE     = 0x00000040;             // Registry store profile or CSP profile?
		internal const uint FLAG_INIT_FORCECERTCACHING     = 0x00000080;             // Force caching certificate from remote store
		internal const uint FLAG_INIT_ALLOWAIACDPUSAGE     = 0x00000400;             // Allow AIA/CDP extensions usage
		internal const uint FLAG_INIT_USESILENTKEYLOAD     = 0x00000800;             // Do not display  acquire private key UI
		/// <summary>
		/// This bit is 0x80000000, so it needs uint. Its comment contradicts the comment on its
		/// alias FLAG_INIT_VERIFYCONTEXT below. Only the value is certain.
		/// </summary>
		internal const uint FLAG_INIT_USEVERIFYCONTEXT     = 0x80000000;             // Don't load PIN protected keys
		internal const uint FLAG_INIT_NOCRLUPDATE		   = 0x00000001;			 // Do not use automatic CRL pass through
		internal const uint FLAG_INIT_CHECKEXPIRED		   = 0x00000002;			 // Control expiry date on certificate or CRL in store
		internal const uint FLAG_INIT_NOLDAP			   = 0x00000004;			 // Do not use LDAP for certificates or CRLs
		/// <summary>
		/// 0x8, 0x10, 0x100 and 0x200 exist only in the second set of names.
		/// </summary>
		internal const uint FLAG_INIT_NOKEYUNLOAD		   = 0x00000008;			 // Do not unload private key automatically
		internal const uint FLAG_INIT_CHECKEXPIRED_REQ	   = 0x00000010;			 // Control expiry date when generating a request
		internal const uint FLAG_INIT_NOSAVECACHE		   = 0x00000020;			 // User opject cache for found certificates and CRLs
		internal const uint FLAG_INIT_REGISTRY			   = 0x00000040;			 // Registry profile or CSP profile
		internal const uint FLAG_INIT_FORCE_CACHE_CERTS	   = 0x00000080;			 // Store certificates in cache store from remote repository
		internal const uint FLAG_INIT_ALLOW_RA_IN_CHAIN	   = 0x00000100;			 // Allow registration authority certificate in certificate chain
		internal const uint FLAG_INIT_LDAP_CHAIN_SEARCH	   = 0x00000200;			 // Search trusted chain in LDAP server
		internal const uint FLAG_INIT_USE_AIA_CDP		   = 0x00000400;			 // Use AIA/CDP extensions for getting certificate or CRL
		internal const uint FLAG_INIT_SILENT_KEYLOAD	   = 0x00000800;			 // Load private key silently
		internal const uint FLAG_INIT_VERIFYCONTEXT		   = 0x80000000;			 // Load PIN proteceted keys
		
		#endregion

		#region TSP
		/// <summary>
		/// These TSP flags are duplicated with other names in the VCERT_TspXxxxxEx block further
		/// down, with the same bits.
		/// </summary>
		internal const uint FLAG_TSP_REQUEST_ADD_NONCE   = 0x00000002;	// Include nonce
		internal const uint FLAG_TSP_REQUEST_CERT_REQUEST= 0x00000004;	// Request for certificate
		/// <summary>
		/// The request, response and verify flags share 0x2. They apply to different parameter
		/// structures.
		/// </summary>
		internal const uint FLAG_TSP_RESPONSE_ADD_TSA_NAME= 0x00000002;	// Include TSA name
		internal const uint FLAG_TSP_VERIFY_NOATTACHEDCERT= 0x00000002;    // Do not search attached certificate
		#endregion

		#region PKCS7_INFO
		// PKCS7_INFO flag

		internal const uint FLAG_PKCS7_INFO_TYPE_SIGNED		= 0x00000002;
		internal const uint FLAG_PKCS7_INFO_TYPE_ENVELOPED	= 0x00000004;
		internal const uint FLAG_PKCS7_INFO_TYPE_DETACHED	= 0x00000008; 

		#endregion

		//
		// Control command
		//
		internal const int VCERT_CMD_PING               = 1;
		internal const int VCERT_CMD_UPDATECRLS         = 2;
		internal const int VCERT_CMD_SETAUTHDATA        = 3;
		internal const int VCERT_CMD_UPDATECRLSCRIT     = 4;
		internal const int VCERT_CMD_SETDEFHWND         = 5;
		internal const int VCERT_CMD_KERBEROS_FRESH     = 6;
		internal const int VCERT_CMD_KERBEROS_RENEW     = 7;
		internal const int VCERT_CMD_SIGN_WIZARD        = 8;
		internal const int VCERT_CMD_VERIFY_WIZARD      = 9;
		internal const int VCERT_CMD_XMLREQ_WIZARD      = 10;
		internal const int VCERT_CMD_PROFILE_WIZARD     = 11;
		internal const int VCERT_CMD_PRIVKEY_WIZARD     = 12;
		internal const int VCERT_CMD_CARRIER_SETPIN		= 13;
		internal const int VCERT_CMD_CARRIER_FORMAT		= 14;

		//
		// Flags for VCERT_ControlEx
		//
		internal const int FLAG_CTRL_XMLREQ_FOR_ENCRYPTION	  = 0x00000001;	// вз-вие
		internal const int FLAG_CTRL_XMLREQ_GOST_R_34_10_12_256 = 0x00000002;	// Генерировать запрос алгоритма ГОСТ Р 34.10-12 256-bit для межведомственного обмена
		internal const int FLAG_CTRL_XMLREQ_GOST_R_34_10_12_512 = 0x00000004;	// Генерировать запрос алгоритма ГОСТ Р 34.10-12 512-bit для межведомственного обмена
		internal const int FLAG_CTRL_XMLREQ_CARRIER_GENERATION  = 0x00000008;	// Выбор типа ключевого носителя
		internal const int FLAG_CTRL_PROFWIZ_PROHIBIT_MODIFIES  = 0x00000010;	// Запретить изменять конфигурацию профиля пользователям

		#endregion

		//
		// Cryptographic Remote Server Functions
		//
		internal const int CRSRV_FUNC_NOTDEF  = 0;
		internal const int CRSRV_FUNC_ENCRYPT = 1;
		internal const int CRSRV_FUNC_DECRYPT = 2;
		internal const int CRSRV_FUNC_SIGN    = 3;
		internal const int CRSRV_FUNC_ADDCERT = 4;
		internal const int CRSRV_FUNC_ADDCRL  = 5;
		internal const int CRSRV_FUNC_RESIGN  = 6;
		
		//
		//	Flags for VCERT_CreateXmlRequest
		//
		internal const uint FLAG_XML_REQUEST_DO_NOT_GENERATE		  = 0x00000004; // Do not generate request values in reqtmpl
		internal const uint FLAG_XML_REQUEST_GOST_R_34_10_12_256      = 0x00000020; // Create request in GOST R 34.10-12 256-bit size
		internal const uint FLAG_XML_REQUEST_GOST_R_34_10_12_512      = 0x00000040; // Create request in GOST R 34.10-12 512-bit size
		internal const uint FLAG_XML_REQUEST_CARRIER_GENERATION = 0x00000080; // Display carrier selection UI
		
		//
		//	Flags for VCERT_ExportToSystemStore
		//
		internal const uint FLAG_EXPORT_SYSTEM_STORE_MACHINE		= 0x00000002;
		internal const uint FLAG_EXPORT_SYSTEM_STORE_IGNORE			= 0x00000004;

		#region CmsSignFlags
				
		//
		//  Flags for VCERT_CmsXxxSignMem and VCERT_CmsXxxSignFile
		//

		internal const uint FLAG_CMS_SIGN_ADDSIGNER             = 0x00000008;
		internal const uint FLAG_CMS_SIGN_SUBJKEYID             = 0x00010000;
		internal const uint FLAG_CMS_SIGN_ENVELOPE              = 0x00020000;
		internal const uint FLAG_CMS_SIGN_CADESBES              = 0x00040000;

		#endregion

		#region CmsVerifyFlags

		//
		//  Flags for VCERT_CmsXxxVerifyMem and VCERT_CmsXxxVerifyFile
		//
		internal const uint FLAG_CMS_VERIFY_DELETESIGNATURES        = 0x00000004;
		internal const uint FLAG_CMS_VERIFY_SIGNERKEYUSAGES         = 0x00000008;
		internal const uint FLAG_CMS_VERIFY_SIGNERPOLICIES          = 0x00000010;
		internal const uint FLAG_CMS_VERIFY_SIGNEREXTKEYUSAGES      = 0x00000020;
		/// <summary>
		/// This flag pairs with verify_param_t.minsigns, which holds the required number.
		/// </summary>
		internal const uint FLAG_CMS_VERIFY_MINIMUMSIGNATURES       = 0x00000080;
		internal const uint FLAG_CMS_VERIFY_DONOTCHECKTIMES         = 0x00000400;
		internal const uint FLAG_CMS_VERIFY_DONOTADDSIGNER          = 0x00000800;
		internal const uint FLAG_CMS_VERIFY_IGNOREATTACHEDSIGNER    = 0x00001000;
		internal const uint FLAG_CMS_VERIFY_USEREVOCATIONTIME       = 0x00002000;
		internal const uint FLAG_CMS_VERIFY_DONOTADDATTACHEDSIGNER  = 0x00004000;
		internal const uint FLAG_CMS_VERIFY_REQUIREATTACHEDSIGNER   = 0x00008000;
		internal const uint FLAG_CMS_VERIFY_USEATTACHEDCHAIN        = 0x00010000;
		internal const uint FLAG_CMS_VERIFY_REQUIREATTACHEDCHAIN    = 0x00020000;

		#endregion

		#region CmsEncryptFlags

		//
		//  Flags for VCERT_CmsXxxEncryptMem and VCERT_CmsXxxEncryptFile
		//
		internal const uint FLAG_CMS_ENCRYPT_USEREMOTESEARCH        = 0x00000004;
		internal const uint FLAG_CMS_ENCRYPT_DONOTCHECKTIMES        = 0x00000010;
		internal const uint FLAG_CMS_ENCRYPT_DONOTVERIFYCHAIN       = 0x00000020;
		internal const uint FLAG_CMS_ENCRYPT_ADDREMOTETOLOCAL       = 0x00000080;
		internal const uint FLAG_CMS_ENCRYPT_DONOTCHECKKEYTIME      = 0x00000100;
		internal const uint FLAG_CMS_ENCRYPT_SUBJECTISPARTIAL       = 0x00000200;
		internal const uint FLAG_CMS_ENCRYPT_IGNORESTORECACHE       = 0x00000400;
		internal const uint FLAG_CMS_ENCRYPT_IGNORESTORELOCAL       = 0x00000800;
		internal const uint FLAG_CMS_ENCRYPT_SUBJECTATTRIBUTE       = 0x00001000;
		internal const uint FLAG_CMS_ENCRYPT_SUBJKEYID              = 0x00010000;

		/// <summary>
		/// <c>gost28147-89-cryptopro-KeyMeshing</c>
		/// </summary>
		internal const uint FLAG_CMS_ENCRYPT_GOST_R_34_12_15MG		= 0x00020000;

		/// <summary>
		/// <c>gost28147-89-cryptopro-KeyWrap</c>
		/// </summary>
		internal const uint FLAG_CMS_ENCRYPT_GOST_R_34_12_15GH		= 0x00040000;
		/// <summary>
		/// Bits 0x20000 and up select algorithms and options, and sit above the search-related
		/// bits.
		/// </summary>
		internal const uint FLAG_CMS_ENCRYPT_ADDOMACATTRIBUTE       = 0x00080000;
		internal const uint FLAG_CMS_ENCRYPT_RECIPKEYAGREEMENT      = 0x00100000;

		#endregion

		// CMS_CERTID flags
		internal const uint FLAG_CMS_CERTID_TYPE_ISSN           = 0x00000001;
		internal const uint FLAG_CMS_CERTID_TYPE_SKID           = 0x00000002;
		
		// CMS_RECINF flags
		internal const uint FLAG_CMS_RECINF_TYPE_KTRI           = 0x00000001;
		internal const uint FLAG_CMS_RECINF_TYPE_KARI           = 0x00000002;
		
		// CMS_MSGINF flags
		internal const uint FLAG_CMS_MSGINF_TYPE_SIGN           = 0x00000001;
		internal const uint FLAG_CMS_MSGINF_TYPE_ENVL           = 0x00000002;
		internal const uint FLAG_CMS_MSGINF_FLAG_NDEF           = 0x00000001;
		internal const uint FLAG_CMS_MSGINF_FLAG_DTCH           = 0x00000002;

		//
		//  Flags for VCERT_TspXxxxxEx
		//
		internal const uint FLAG_TSP_REQUEST_INCLUDENONCE   = 0x00000002;
		internal const uint FLAG_TSP_REQUEST_ATTACHEDSIGNER = 0x00000004;
		internal const uint FLAG_TSP_RESPONSE_INCLUDETSANAME= 0x00000002;
		internal const uint FLAG_TSP_VERIFY_IGNOREATTACHEDSIGNER= 0x00000002;
		
		//
		//  Flags for TLS Services
		//
		internal const uint FLAG_TLS_CREAT_CLIENT_SESSION       	= 0x00000001;
		internal const uint FLAG_TLS_NO_PEER_VERIFICATION       	= 0x00000002;
		internal const uint FLAG_TLS_ACCEPT_CLIENT_CERTIF       	= 0x00000004;
		internal const uint FLAG_TLS_REQUIRE_CLIENT_CERTIF      	= 0x00000008;   
		internal const uint FLAG_TLS_NO_RENEGO_RESUMPTION       	= 0x00000010;
		internal const uint FLAG_TLS_ENABLE_UNSAFE_RENEGO       	= 0x00000020;
		internal const uint FLAG_TLS_PROTOCOL_VERSION_1_2       	= 0x00000040;
		
		//
		// 	Query TLS Flags
		// 
		internal const uint VCERT_TLS_QRY_PEER_CERTIF_BLOB      	= 0x00000001;
		internal const uint VCERT_TLS_QRY_PROTOCOL_VERSION      	= 0x00000002;
		internal const uint VCERT_TLS_QRY_CIPH_SUITE_VALUE      	= 0x00000003;
		internal const uint VCERT_TLS_QRY_CIPH_SUITE_DESCR      	= 0x00000004; 
		internal const uint VCERT_TLS_QRY_SESSION_SHUTDOWN     	= 0x00000005;
		
		//
		//  Flags for VCERT_EnumStoreObjects
		//

		// Objects
		internal const uint FLAG_ENUM_STORE_OBJECTS_STORE_PERS      = 0x00000001;
		internal const uint FLAG_ENUM_STORE_OBJECTS_STORE_LOCL      = 0x00000002;
		internal const uint FLAG_ENUM_STORE_OBJECTS_STORE_LDAP      = 0x00000004;
		internal const uint FLAG_ENUM_STORE_OBJECTS_STORE_SURI      = 0x00000008;

		// Domains
		internal const uint FLAG_ENUM_STORE_OBJECTS_OBJECT_CER      = 0x00000100;
		internal const uint FLAG_ENUM_STORE_OBJECTS_OBJECT_CRL      = 0x00000200;

		// Control
		internal const uint FLAG_ENUM_STORE_OBJECTS_CLOSE_ENUM      = 0x00010000;

		// Размер буфера для текста ошибки
		private const uint BUFFER_SIZE = 2048;

		#endregion
		
		#region Library functions

		//
		//	Прототипы
		//

		#region Init-Shutdown

		// Initialize context
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_Initialize", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_Initialize(
			IntPtr profile, // содержимое конфигурационного файла vcp_start.ini (= 0 или пустая строка - чтение файла)
			uint flag,    // выбор поставщика криптографических услуг
			out IntPtr contextHandle
			);

		// Initialize Context
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_InitializeEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_InitializeEx(
			crypt_prov_t prov, // выбор поставщика криптографических услуг
			ref local_param_t param,     // Параметры поставщика локального шифрования УЦ КРИПТО-ПРО 
			out IntPtr contextHandle     // дескриптор контекста вызовов
			);

		// Initialize context minimal use
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_InitMinimal", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_InitMinimal(
			out IntPtr contextHandle    // дескриптор контекста вызовов
			);

		// Uninitialize Context
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_Uninitialize", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_Uninitialize(
			IntPtr contextHandle  // дескриптор контекста вызовов
			);

		#endregion

		#region Certificate service functions

		// Вычисление хеш-значения для заданного объекта в памяти 
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_BlkHashMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_BlkHashMem(
			IntPtr contextHandle,   // дескриптор контекста вызовов
			[MarshalAs(UnmanagedType.LPStr)]   string algorithm,      // алгоритм (0 или пустая строка - умолчательный)
			ref mem_blk_t  data,    // входной буфер
			ref mem_blk_t  hash    // буфер для вычисленного хеш-значения
			);

		// Вычисление хеш-значения для заданного объекта в файле 
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_BlkHashFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_BlkHashFile(
			IntPtr contextHandle,   // дескриптор контекста вызовов
			[MarshalAs(UnmanagedType.LPStr)]   string algorithm,     // алгоритм (0 или пустая строка - умолчательный)
			[MarshalAs(UnmanagedType.LPStr)]   string data, 			// имя входного файла
			ref mem_blk_t  hash    // буфер для вычисленного хеш-значения
			);

		// Инициализация потокового вычисления хеш-значения 
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_StrHashInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_StrHashInitMem(
			IntPtr contextHandle,   // дескриптор контекста вызовов
			[MarshalAs(UnmanagedType.LPStr)]   string algorithm,     // алгоритм (0 или пустая строка - умолчательный)
			out IntPtr hStr     // маркер сеанса потоковых вычислений
			);

		// Процесс потокового вычисления хеш-значения 
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_StrHashUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_StrHashUpdateMem(
			IntPtr contextHandle,   // дескриптор контекста вызовов
			ref IntPtr hStr,     // маркер сеанса потоковых вычислений
			ref mem_blk_t data    // очередная порция данных
			);

		// Завершение процесса потокового вычисления хеш-значения 
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_StrHashFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_StrHashFinalMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref IntPtr hStr,   // маркер сеанса потоковых вычислений
			ref mem_blk_t hash  // итоговое хеш-значение для всего входного потока
			);

		// Вычисление хеш-значения для заданного файла посредством вызова API 
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_StrHashFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_StrHashFile(
			IntPtr contextHandle,   // дескриптор контекста вызовов
			[MarshalAs(UnmanagedType.LPStr)] string algorithm,     // алгоритм (0 или пустая строка - умолчательный)
			[MarshalAs(UnmanagedType.LPStr)] string data, 			// имя входного файла
			ref mem_blk_t hash   // буфер для вычисленного хеш-значения
			);

		// Поиск сертификата по заданным критериям
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_FindCert", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_FindCert(
			IntPtr contextHandle,     // дескриптор контекста вызовов
			ref find_param_t findParam, // условия поиска
			out find_result_t findResult    // результирующая структура
			);

		// Генерация случайных данных
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_GenRandom", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_GenRandom(
			IntPtr contextHandle,   // дескриптор контекста вызовов
			int len,     // количество генерируемых случайных октетов
			ref mem_blk_t random    // сгенерированные случайные данные
			);

		// Подпись хеш-значения в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_SignHashMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_SignHashMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			IntPtr mycert,     // сертификат подписчика
			ref mem_blk_t hash,   // хеш-значение
			ref mem_blk_t sign   // подпись над хеш-значением
			);

		// Верификация подписи над хеш-значением
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_VerifyHashMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_VerifyHashMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			IntPtr mycert,     // сертификат подписчика
			ref mem_blk_t sender, // сертификат протестируемого
			ref mem_blk_t hash,   // хеш-значение
			ref mem_blk_t sign   // подпись над хеш-значением
			);

		// Верификация сертификата открытого ключа
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_VerifyCert", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_VerifyCert(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t param, // параметры верификации
			ref mem_blk_t enccert,  // кодированный сертификат для тестирования
			IntPtr certPtr      // NULL или указатель на декодированный сертификат
			);

		// Верификация расширенной политки сертификата
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_VerifyCertificatePolicy", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_VerifyCertificatePolicy(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_policy_param_t param, // параметры верификации
			ref mem_blk_t cert     // кодированный сертификат для тестирования
			);

		// Верификация расширенной политики СОС
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_VerifyCrlPolicy", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_VerifyCrlPolicy(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_policy_param_t param, // параметры верификации
			ref mem_blk_t crl     // кодированный СОС для тестирования
			);

		// Кодирование памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_EncodeMem", CharSet = CharSet.Ansi)]
		internal static extern IntPtr VCERT_EncodeMem(
			IntPtr outbuf, // выходной буфер
			IntPtr inbuf,  // входной буфер
			IntPtr inbufsiz	// размер входного буфера
			);

		// Декодирование памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_DecodeMem", CharSet = CharSet.Ansi)]
		internal static extern IntPtr VCERT_DecodeMem(
			IntPtr outbuf, // выходной буфер
			IntPtr inbuf,  // входной буфер
			IntPtr inbufsiz	// размер входного буфера
			);

		// Отобразить сертификат
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ShowCertificate", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ShowCertificate(
			IntPtr contextHandle,    // Дескриптор контекста функций
			ref mem_blk_t cert      // Буффер в памяти данных сертификата
			);

		// Отобразить сертификат в модальном окне
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ShowCertificateEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ShowCertificateEx(
			IntPtr contextHandle,    // Дескриптор контекста функций
			IntPtr hWnd, 	    // Модальный хэндл родительского окна
			ref mem_blk_t cert 	    // Буффер в памяти данных сертификата
			);

		// Отобразить список отозванных сертификатов
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ShowCrl", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ShowCrl(
			IntPtr contextHandle,    // Дескриптор контекста функций
			ref mem_blk_t crl      	// Буффер с СОС
			);

		// Отобразить список отозванных сертификатов в модальном окне
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ShowCrlEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ShowCrlEx(
			IntPtr contextHandle,    // Дескриптор контекста функций
			IntPtr hWnd, 	     // Модальный хэндл родительского окна
			ref mem_blk_t crl      	// Буффер с СОС
			);

		// Отобразить запрос в модальном окне
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ShowRequestEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ShowRequestEx(
			IntPtr contextHandle,    // Дескриптор контекста функций
			IntPtr hWnd, 		// Модальный хэндл родительского окна
			ref mem_blk_t req       	// Буффер с запросом
			);

		// Отобразить запрос на аннулирование сертификата в модальном окне
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ShowRevocationEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ShowRevocationEx(
			IntPtr contextHandle,   // Дескриптор контекста функций
			IntPtr hWnd,        // Модальный хэндл родительского окна
			ref mem_blk_t rev          // Буффер с запросом
			);

		// Обновление кэша списков отозванных сертификатов
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_UpdateCRLs", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_UpdateCRLs(
			IntPtr contextHandle       // Дескриптор контекста функций
			);
			
		// Копирование структуры сертификата
		// Для удаления данных, полученных при вызове этой функции, необходимо вызывать VCERT_FreeCert 
		// с параметром out_cert
		// NB: Не удалять данные in_cert!
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CopyCert", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CopyCert(
			IntPtr contextHandle,       // Дескриптор контекста функций
			ref certificate_t in_cert, 			// Буффер
			out certificate_tt out_cert			// Буффер
			);

		// Парсинг сертификата
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ParseCert", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ParseCert(
			IntPtr contextHandle,		// Дескриптор контекста функций
            ref mem_blk_t encCert,  // Буффер с кодированным сертификатом
            uint info,     // Необходимая верификация перед парсингом
			IntPtr cert			// Буффер для заполнения структуры сертификата
			);

		// Парсинг списка отозванных сертификатов
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ParseCrl", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ParseCrl(
			IntPtr contextHandle,		// Дескриптор контекста функций
            ref mem_blk_t encCrl,  // Буффер с кодированным СОС
            uint info,     // Необходимая верификация перед парсингом
			IntPtr crl			// Буффер для заполнения структуры СОС
			);
		
		// Парсинг расширения альтернативных имен субъекта
		// Результирующая структура освобождается вызовом VCERT_FreeAltnameEx
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ParseAltnameEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ParseAltnameEx(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref mem_blk_t encAltname,		 // Кодированное расширение
			out altname_ex_t altname		// Результирующая структура
			);

		// Парсинг расширения базового ограничения
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ParseBasicConstraintsEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ParseBasicConstraintsEx(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref mem_blk_t encBc,	// Кодированное расширение
			out basic_constraints_ex_t bc	// Результирующая структура 
			);

		// Парсинг расширения идентификатора ключа субъекта
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ParseKeyIdentifierEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ParseKeyIdentifierEx(
			IntPtr contextHandle,		// Дескриптор контекста функций
			ref mem_blk_t ikid,			// Входной буфер
			out mem_blk_t okid			// Выходной буфер
			);

		// Импортировать объект в хранилище
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ImportMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ImportMem(
			IntPtr contextHandle,		// Дескриптор контекста функций
			ref import_param_t param,   // Параметры запроса
			ref mem_blk_t obj 			// Буфер с данными
			);

		// Импортировать объект в хранилище
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ImportFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ImportFile(
			IntPtr contextHandle,		// Дескриптор контекста функций
			ref import_param_t param,   // Параметры запроса
			[MarshalAs(UnmanagedType.LPStr)] string obj 		    // Файл с данными
			);

		// Экспортировать объект в память
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ExportMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ExportMem(
			IntPtr contextHandle,		// Дескриптор контекста функций
			ref export_param_t param,	// Параметры запроса
			ref mem_blk_t output				// Выходной буфер
			);

		// Экспортировать объект в файл
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ExportFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ExportFile(
			IntPtr contextHandle,		// Дескриптор контекста функций
			ref export_param_t param,	// Параметры запроса
			[MarshalAs(UnmanagedType.LPStr)] string output				// Выходной файл
			);

		// Создать реестровый профиль
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CreateRegistryProfile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CreateRegistryProfile(
			IntPtr contextHandle,		// Дескриптор контекста функций	
			IntPtr profile,
			[MarshalAs(UnmanagedType.LPStr)] string storepath,
			uint flag	// Параметры запроса
			);

		// Создать реестровый профиль
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CreateRegistryProfileEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CreateRegistryProfileEx(
			IntPtr contextHandle,		// Дескриптор контекста функций	
			IntPtr profile,
			[MarshalAs(UnmanagedType.LPStr)] string psestore,			
			[MarshalAs(UnmanagedType.LPStr)] string localstore,
			[MarshalAs(UnmanagedType.LPStr)] string ldapstore,
			uint flag	// Параметры запроса
			);

		// Определить содержимое реестрового профиля
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_QueryRegistryProfile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_QueryRegistryProfile(
			IntPtr contextHandle,		// Дескриптор контекста функций
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder profile,
			uint length,
			uint index	// Параметры запроса
			);

		// Определить содержимое реестрового профиля
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_QueryRegistryProfileEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_QueryRegistryProfileEx(
			IntPtr contextHandle,		// Дескриптор контекста функций
			ref mem_blk_t profile,
			ref mem_blk_t psestore,			
			ref mem_blk_t localstore,
			ref mem_blk_t ldapstore,
			uint index	// Параметры запроса
			);

		#endregion

		#region Other functions

		// Освобождение выделенной памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_FreeMem", CharSet = CharSet.Ansi)]
		internal static extern void VCERT_FreeMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
            IntPtr ptr    // Указатель
			);

		// Получение строчного представления кода ошибки
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_GetErrorText", CharSet = CharSet.Ansi)]
		internal static extern IntPtr VCERT_GetErrorText(
			uint err,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] buffer,    // Буффер для хранения строки
			uint len    // Размер буффера
			);


		// Получить строчное представление последней ошибки
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_GetErrorLineEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_GetErrorLineEx(
			IntPtr contextHandle,  // Контекст функции
			ref mem_blk_t error,    // Буффер с кодом последней ошибки
			ref mem_blk_t file,	// Имя исходного файла с ошибкой, заполняется библиотекой
			IntPtr line,     // Номер строки с ошибкой, заполняется библиотекой
			ref mem_blk_t data     // Доп информация
			);


		// Освобождение информации о сертификате
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_FreeCert", CharSet = CharSet.Ansi)]
		internal static extern void VCERT_FreeCert(
			IntPtr contextHandle,	// Дескриптор контекста функций
            IntPtr cert			// Информация о сертификате для освобождения
			);

		// Освобождение информации об СОС
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_FreeCrl", CharSet = CharSet.Ansi)]
		internal static extern void VCERT_FreeCrl(
			IntPtr contextHandle,	// Дескриптор контекста функций
            IntPtr crl			// Информация о СОС для освобождения
			);

		// Очистка полей ALTNAME_T структуры
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_FreeAltnameEx", CharSet = CharSet.Ansi)]
		internal static extern void VCERT_FreeAltnameEx(
			IntPtr contextHandle,		// Дескриптор контекста функций
			ref altname_ex_t altname 	// Результирующая структура
			);

		// Освобождение выделенной памяти под структуру VERIFY_RESULT_T
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_FreeVerifyResult", CharSet = CharSet.Ansi)]
		internal static extern void VCERT_FreeVerifyResult(
			IntPtr contextHandle,	// Дескриптор контекста функций
            ref verify_result_t result // Результатирующая структура
			);

		// Освобождение выделенной памяти под структуру DECRYPT_RESULT_T
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_FreeDecryptResult", CharSet = CharSet.Ansi)]
		internal static extern void VCERT_FreeDecryptResult(
			IntPtr contextHandle,	// Дескриптор контекста функций
            IntPtr result // Результатирующая структура
			);

		// Освобождение выделенной памяти под структуру FIND_RESULT_T
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_FreeFindResult", CharSet = CharSet.Ansi)]
		internal static extern void VCERT_FreeFindResult(
			IntPtr contextHandle,	// Дескриптор контекста функций
            ref find_result_t result // Результатирующая структура
			);

		#endregion

		#region Generic functions
		
		// Выполнение управляющей команды
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ControlEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ControlEx(
			IntPtr contextHandle,  // контекст вызовов
			IntPtr hWnd, 		   // Модальный хэндл родительского окна
			uint cmd,     // команда
			ref mem_blk_t idat,    // входной буфер с данными или NULL 
			ref mem_blk_t odat,    // выходной буфер с данными NULL
			uint flag
			);

		#endregion
		
		#region TSP

		/// <summary>
		/// The request and response are DER blobs in mem_blk_t.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspSignResponse", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspSignResponse(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_response_param_t responsePara, // Параметры функции
            ref mem_blk_t request,
            ref mem_blk_t response
			);
		
		/// <summary>
		/// Free the filled verifyResult with VCERT_TspFreeVerifyResult.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspVerifyResponse", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspVerifyResponse(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_verify_param_t verifyPara, // Параметры функции
            ref mem_blk_t response,
            ref tsp_verify_result_t verifyResult
			);

		/// <summary>
		/// Release the library memory held in a TSP verify result with this call.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspFreeVerifyResult", CharSet = CharSet.Ansi)]
		internal static extern void VCERT_TspFreeVerifyResult(
			IntPtr contextHandle, // Дескриптор контекста функций
			ref tsp_verify_result_t verifyResult
			);
		
		#endregion

		#region OCSP

		/// <summary>
		/// Builds an OCSP request for cert and returns it in request.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_OcspCreateRequest", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_OcspCreateRequest(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref ocsp_request_param_t requestPara, // Параметры функции
            ref mem_blk_t cert,
            ref mem_blk_t request
			);

		/// <summary>
		/// Signs an OCSP response to request as a responder. mycert is passed in responsePara.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_OcspSignResponse", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_OcspSignResponse(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref ocsp_response_param_t responsePara, // Параметры функции
            ref mem_blk_t request,
            ref mem_blk_t response
			);
		
		/// <summary>
		/// Sends a request for cert to the OCSP responder at url and returns the raw response.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_OcspUrlObtainResponse", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_OcspUrlObtainResponse(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref ocsp_request_param_t requestPara, // Параметры функции
			[MarshalAs(UnmanagedType.LPStr)] string url,
            ref mem_blk_t cert,
            ref mem_blk_t response
			);

		/// <summary>
		/// Free the filled result with VCERT_OcspFreeVerifyResult.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_OcspVerifyResponse", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_OcspVerifyResponse(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref ocsp_verify_param_t verifyPara, // Параметры функции
            ref mem_blk_t response,
            ref ocsp_verify_result_t verifyResult
			);

		/// <summary>
		/// Releases the memory referenced by an OCSP verify result, including cert.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_OcspFreeVerifyResult", CharSet = CharSet.Ansi)]
		internal static extern void VCERT_OcspFreeVerifyResult(
			IntPtr contextHandle, // Дескриптор контекста функций
			ref ocsp_verify_result_t verifyResult
			);
			
		#endregion

		#region Repository

		/// <summary>
		/// certs and crls are unmanaged arrays whose element counts are ncert and ncrl. Pass
		/// IntPtr.Zero with a count of 0 when there are none.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CreateCertificateStore", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CreateCertificateStore(
			IntPtr contextHandle,   // дескриптор контекста вызовов
			IntPtr certs,
			uint ncert,
			IntPtr crls,
			uint ncrl,
			[MarshalAs(UnmanagedType.LPStr)] string psestore,
			[MarshalAs(UnmanagedType.LPStr)] string localstore, 
			uint flag
			);

		#endregion

		#region Xml

		/// <summary>
		/// reqtmpl is marshalled by value from certificate_t. Its fields bit mask tells the library
		/// which members are filled.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CreateXmlRequest", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CreateXmlRequest(
			IntPtr contextHandle,   // дескриптор контекста вызовов
			uint flag,
            ref certificate_t reqtmpl,
            ref mem_blk_t xmlreq
			);

		#endregion

		#region ExportToSystemStore

		/// <summary>
		/// The flag takes the FLAG_EXPORT_SYSTEM_STORE_ values.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_ExportToSystemStore", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_ExportToSystemStore(
			IntPtr contextHandle,   // дескриптор контекста вызовов
			uint flag
			);

		#endregion
		
		#region CMS

		#region CmsSign

		//
		//  Implementations for VCERT_CmsXxxSignMem and VCERT_CmsXxxSignFile
		//

		// Создание присоединенной подписи в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkAttSignMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkAttSignMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
            ref mem_blk_t data,   // входные данные для подписи
            ref mem_blk_t ocms    // выходная подпись (CMS)
			);

		// Создание присоединенной подписи в файле
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkAttSignFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkAttSignFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
			[MarshalAs(UnmanagedType.LPStr)] string data,   // входные данные для подписи
			[MarshalAs(UnmanagedType.LPStr)] string ocms    // выходная подпись (CMS)
			);

		// Инициализация потокового создания присоединенной подписи в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrAttSignInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrAttSignInitMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
            ref mem_blk_t data,   // входные данные для подписи
            ref IntPtr hStr     // маркер сеанса потоковых вычислений
			);

		// Процесс потокового создания присоединенной подписи в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrAttSignUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrAttSignUpdateMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            ref mem_blk_t data,   // очередная порция данных
            out mem_blk_t ocms   // очередная порция подписи
			);

		// Завершить процесс потокового создания присоединенной подписи в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrAttSignFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrAttSignFinalMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            out mem_blk_t ocms   // очередная порция подписи
			);

		// Создание присоединенной подписи в потоке
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrAttSignFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrAttSignFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
			[MarshalAs(UnmanagedType.LPStr)] string data,   // входные данные для подписи
			[MarshalAs(UnmanagedType.LPStr)] string ocms    // выходная подпись (CMS)
			);

		// Создание отсоединенной подписи в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkDetSignMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkDetSignMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
            ref mem_blk_t data,   // входной файл для подписи
            ref mem_blk_t icms,   // входная подпись (CMS)
            out mem_blk_t ocms    // выходная подпись (CMS)
			);

		// Создание отсоединенной подписи в файле
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkDetSignFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkDetSignFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
			[MarshalAs(UnmanagedType.LPStr)] string data,   // входные данные для подписи
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входная подпись (CMS)
			[MarshalAs(UnmanagedType.LPStr)] string ocms    // выходная подпись (CMS)
			);

		/// <summary>
		/// The streaming detached-sign calls go Init, then Update for each chunk, then Final. hStr
		/// ties the calls together and must come from Init.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDetSignInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDetSignInitMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
            ref mem_blk_t icms,   // входная подпись (CMS)
            out IntPtr hStr     // маркер сеанса потоковых вычислений
			);

		/// <summary>
		/// Call this once per data chunk. The same signPara must be passed on every call of the
		/// session.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDetSignUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDetSignUpdateMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            ref mem_blk_t data    // входные данные для подписи
			);

		/// <summary>
		/// Final produces the whole detached CMS in ocms.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDetSignFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDetSignFinalMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            out mem_blk_t ocms
			);

		/// <summary>
		/// This is the file form of the streaming detached sign. The library reads data and writes
		/// ocms itself.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDetSignFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDetSignFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref sign_param_t signPara, // параметры сценария 
			[MarshalAs(UnmanagedType.LPStr)] string data,   // входные данные для подписи
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входная подпись (CMS)
			[MarshalAs(UnmanagedType.LPStr)] string ocms    // выходная подпись (CMS)
			);

		#endregion

		#region CmsVerify

		//
		//  Implementations for VCERT_CmsXxxVerifyMem and VCERT_CmsXxxVerifyFile
		//

		// Верификация присоединенной подписи в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkAttVerifyMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkAttVerifyMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария 
            ref mem_blk_t icms,   // входная подпись (CMS)
            out mem_blk_t data,   // выходные (.или входные?) данные для подписи
            out verify_result_t verifyResult
			);

		// Верификация присоединенной подписи в файле
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkAttVerifyFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkAttVerifyFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария 
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входная подпись (CMS)
			[MarshalAs(UnmanagedType.LPStr)] string data,   // выходные (.или входные?) данные для подписи
			out verify_result_t verifyResult
			);

		/// <summary>
		/// Streaming attached verify goes Init with the first CMS chunk, then Update for the rest,
		/// then Final. The content comes back in pieces through data.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrAttVerifyInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrAttVerifyInitMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария 
            ref mem_blk_t icms,   // входная подпись (CMS)
            out IntPtr hStr     // маркер сеанса потоковых вычислений
			);

		/// <summary>
		/// Each update may return a portion of the extracted content.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrAttVerifyUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrAttVerifyUpdateMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария 
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            ref mem_blk_t icms,   // входная подпись (CMS)
            out mem_blk_t data   // выходные (.или входные?) данные для подписи
			);

		/// <summary>
		/// Final returns any remaining content and the per-signature result. Free the result with
		/// VCERT_FreeVerifyResult.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrAttVerifyFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrAttVerifyFinalMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария 
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            out mem_blk_t data,   // выходные (.или входные?) данные для подписи
            out verify_result_t verifyResult
			);

		/// <summary>
		/// This is the file form of streaming attached verify.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrAttVerifyFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrAttVerifyFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария 
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входная подпись (CMS)
			[MarshalAs(UnmanagedType.LPStr)] string data,   // выходные (.или входные?) данные для подписи
			out verify_result_t verifyResult
			);

		// Верификация отсоединенной подписи в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkDetVerifyMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkDetVerifyMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария
            ref mem_blk_t data,   // входные данные для подписи
            ref mem_blk_t icms,   // входная подпись (CMS)
            out mem_blk_t ocms,   // выходная подпись (CMS)
            out verify_result_t verifyResult
			);

		// Верификация отсоединенной подписи в файле
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkDetVerifyFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkDetVerifyFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария
			[MarshalAs(UnmanagedType.LPStr)] string data,   // входные данные для подписи
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входная подпись (CMS)
			[MarshalAs(UnmanagedType.LPStr)] string ocms,   // выходная подпись (CMS)
			out verify_result_t verifyResult
			);

		/// <summary>
		/// Streaming detached verify gets the CMS at Init and the signed content through Update.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDetVerifyInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDetVerifyInitMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария 
            ref mem_blk_t icms,   // входная подпись (CMS)
            out IntPtr hStr     // маркер сеанса потоковых вычислений
			);

		/// <summary>
		/// Passes the next chunk of the original signed content.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDetVerifyUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDetVerifyUpdateMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария 
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            ref mem_blk_t data   // входные данные для подписи
			);

		/// <summary>
		/// Returns the output CMS and the verify result, which is freed with
		/// VCERT_FreeVerifyResult.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDetVerifyFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDetVerifyFinalMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария 
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            out mem_blk_t ocms,   // выходная подпись (CMS)
            out verify_result_t verifyResult
			);

		/// <summary>
		/// This is the file form of streaming detached verify.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDetVerifyFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDetVerifyFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref verify_param_t verifyPara, // параметры сценария
			[MarshalAs(UnmanagedType.LPStr)] string data,   // входные данные для подписи
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входная подпись (CMS)
			[MarshalAs(UnmanagedType.LPStr)] string ocms,   // выходная подпись (CMS)
			out verify_result_t verifyResult
			);
		#endregion

		#region CmsSignDetach

		//
		//  Implementations for VCERT_CmsXxxSignDetachMem and VCERT_CmsXxxSignDetachFile
		//

		// Преобразование CMS сообщения из формата с присоединенной подписью в формат с отсоединенной подписью в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkSignAttachMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkSignAttachMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref mem_blk_t data,   // входной файл
            ref mem_blk_t icms,   // входное сообщение (CMS) с присоединенной подписью
            out mem_blk_t ocms,   // выходное сообщение (CMS) с отсоединённой подписью 
            uint flag	         // параметры
			);

		// Преобразование CMS сообщения из формата с присоединенной подписью в формат с отсоединенной подписью в файле
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkSignAttachFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkSignAttachFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			[MarshalAs(UnmanagedType.LPStr)] string data,   // входной файл
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входное сообщение (CMS) с присоединенной подписью
			[MarshalAs(UnmanagedType.LPStr)] string ocms,   // выходное сообщение (CMS) с отсоединённой подписью 
			uint flag	         // параметры
			);

		// Преобразование CMS сообщения из формата с отсоединенной подписью в формат с присоединенной подписью в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkSignDetachMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkSignDetachMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref mem_blk_t icms,   // входное сообщение (CMS) с отсоединённой подписью 
            out mem_blk_t data,   // выходной файл
            out mem_blk_t ocms,   // выходное сообщение (CMS) с присоединенной подписью
            uint flag	         // параметры
			);

		// Преобразование CMS сообщения из формата с отсоединенной подписью в формат с присоединенной подписью в файле
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkSignDetachFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkSignDetachFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входное сообщение (CMS) с отсоединённой подписью 
			[MarshalAs(UnmanagedType.LPStr)] string data,   // выходной файл
			[MarshalAs(UnmanagedType.LPStr)] string ocms,   // выходное сообщение (CMS) с присоединенной подписью
			uint flag	         // параметры
			);

		// Инициализация процесса потокового преобразования CMS сообщения из формата с отсоединенной подписью в формат с присоединенной подписью
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrSignDetachInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrSignDetachInitMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref mem_blk_t icms,   // входное сообщение (CMS) с отсоединённой подписью 
			out IntPtr hStr,     // маркер сеанса потоковых вычислений
			uint flag	         // параметры
			);

		// Процесс потокового преобразования CMS сообщения из формата с отсоединенной подписью в формат с присоединенной подписью
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrSignDetachUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrSignDetachUpdateMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            ref mem_blk_t icms,   // входное сообщение (CMS) с отсоединённой подписью 
            out mem_blk_t data   // очередная порция выходных данных
			);

		// Завершение процесса потокового преобразования CMS сообщения из формата с отсоединенной подписью в формат с присоединенной подписью
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrSignDetachFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrSignDetachFinalMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
			ref IntPtr hStr,     // маркер сеанса потоковых вычислений
			out mem_blk_t data,  // очередная порция выходных данных
            out mem_blk_t ocms	// выходное сообщение (CMS) с присоединенной подписью
			);

		// Преобразование CMS сообщения из формата с отсоединенной подписью в формат с присоединенной подписью
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrSignDetachFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrSignDetachFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входное сообщение (CMS) с отсоединённой подписью 
			[MarshalAs(UnmanagedType.LPStr)] string data,   // выходной файл
			[MarshalAs(UnmanagedType.LPStr)] string ocms,   // выходное сообщение (CMS) с присоединенной подписью
			uint flag	         // параметры
			);

		#endregion
		
		#region CmsEncrypt

		//
		//  Implementations for VCERT_CmsXxxEncryptMem and VCERT_CmsXxxEncryptFile
		//

		// Создать пакет с шифрованными данными в памяти
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkEncryptMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkEncryptMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref encrypt_param_t encryptParam,   // параметры
            ref mem_blk_t data,   // входные данные
            out mem_blk_t ocms   // выходные данные
			);

		// Создать пакет с шифрованными данными в файле
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkEncryptFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkEncryptFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref encrypt_param_t encryptParam,   // параметры
			[MarshalAs(UnmanagedType.LPStr)] string data,   // входные данные
			[MarshalAs(UnmanagedType.LPStr)] string ocms   // выходные данные
			);

		// Инициализация потокового создания пакета с шифрованными данными
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrEncryptInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrEncryptInitMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref encrypt_param_t encryptParam,   // параметры
            ref mem_blk_t data,   // очередная порция входных данных
            out IntPtr hStr     // маркер сеанса потоковых вычислений
			);

		// Процесс потокового создания пакета с шифрованными данными
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrEncryptUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrEncryptUpdateMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref encrypt_param_t encryptParam,   // параметры
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            ref mem_blk_t data,   // очередная порция входных данных
            out mem_blk_t ocms   // очередная порция выходных данных
			);

		// Завершить процесс потокового создания пакета с шифрованными данными
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrEncryptFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrEncryptFinalMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref encrypt_param_t encryptParam,   // параметры
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            out mem_blk_t ocms   // очередная порция выходных данных
			);

		// Создать пакет с шифрованными данными в потоке
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrEncryptFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrEncryptFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref encrypt_param_t encryptParam,   // параметры
			[MarshalAs(UnmanagedType.LPStr)] string data,   // входные данные
			[MarshalAs(UnmanagedType.LPStr)] string ocms   // выходные данные
			);

		#endregion

		#region CmsDecrypt

		//
		//  Implementations for VCERT_CmsXxxDecryptMem and VCERT_CmsXxxDecryptFile
		//        

		/* Декодирование пакета с шифрованными данными в памяти */
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkDecryptMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkDecryptMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref decrypt_param_t decryptParam,   // параметры
            ref mem_blk_t icms,   // входные данные
            ref mem_blk_t data,   // выходные данные
            IntPtr decryptResult
			);

		/* Декодирование пакета с шифрованными данными в файле */
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkDecryptFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkDecryptFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref decrypt_param_t decryptParam,   // параметры
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входные данные
			[MarshalAs(UnmanagedType.LPStr)] string data,   // выходные данные
            IntPtr decryptResult
			);

		// Инициализация потокового декодирования пакета с шифрованными данными
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDecryptInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDecryptInitMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref decrypt_param_t decryptParam,   // параметры
            ref mem_blk_t icms,   // очередная порция входных данных
            out IntPtr hStr     // маркер сеанса потоковых вычислений
			);

		// Процесс потокового декодирования пакета с шифрованными данными
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDecryptUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDecryptUpdateMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref decrypt_param_t decryptParam,   // параметры
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            ref mem_blk_t icms,   // очередная порция входных данных
            out mem_blk_t data   // очередная порция выходных данных
			);

		// Завершить процесс потокового декодирования пакета с шифрованными данными
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrDecryptFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDecryptFinalMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref decrypt_param_t decryptParam,   // параметры
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
			out mem_blk_t data,   // очередная порция выходных данных
            IntPtr decryptResult
			);

		// Декодирование пакета с шифрованными данными в файле
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkDecryptFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrDecryptFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref decrypt_param_t decryptParam,   // параметры
			[MarshalAs(UnmanagedType.LPStr)] string icms,   // входные данные
			[MarshalAs(UnmanagedType.LPStr)] string data,   // выходные данные
            IntPtr decryptResult
			);

		#endregion

		#region CmsMsgInfo

		//
		//  Implementations for VCERT_CmsXxxMsgInfMem and VCERT_CmsXxxMsgInfFile
		//

		/* Получить информацию о CMS сообщении в памяти */
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkMsgInfMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkMsgInfMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref mem_blk_t cms,   // кодированное CMS сообщение
            out cms_msginf_t msgInf,
            uint flag
			);

		/* Получить информацию о CMS сообщении в файле */
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsBlkMsgInfFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsBlkMsgInfFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			[MarshalAs(UnmanagedType.LPStr)] string cms,   // кодированное CMS сообщение
            out cms_msginf_t msgInf,
            uint flag
			);

		// Инициализация процесса потокового формирования информации о сообщении CMS
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrMsgInfInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrMsgInfInitMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref mem_blk_t cms,   // очередная порция CMS сообщения
            out IntPtr hStr,    // маркер сеанса потоковых вычислений
            uint flag          // параметры
			);

		// Процесс потокового формирования информации о сообщении CMS
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrMsgInfUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrMsgInfUpdateMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            ref mem_blk_t cms    // очередная порция CMS сообщения
			);

		// Завершиение процесса потокового формирования информации о сообщении CMS
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrMsgInfFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrMsgInfFinalMem(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref IntPtr hStr,     // маркер сеанса потоковых вычислений
            out cms_msginf_t msgInf
			);

		// Получить информацию о CMS сообщении в файле
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsStrMsgInfFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsStrMsgInfFile(
			IntPtr contextHandle, // дескриптор контекста вызовов
			[MarshalAs(UnmanagedType.LPStr)] string cms,   // кодированное CMS сообщение
            out cms_msginf_t msgInf,
            uint flag
			);

		// Освобождение выделенной памяти под CMS_MSGINF_T структуру
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_CmsFreeMsgInf", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_CmsFreeMsgInf(
			IntPtr contextHandle, // дескриптор контекста вызовов
            ref cms_msginf_t msgInf
			);

		#endregion
		#endregion
		
		#region TSP

		#region Request
		/// <summary>
		/// Builds a time-stamp request from a CMS in memory.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspBlkRequestFromCmsMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspBlkRequestFromCmsMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
            ref tsp_request_param_t requestPara,
            ref mem_blk_t icms,
            out mem_blk_t oreq
			);

		/// <summary>
		/// Builds the same request as the Mem form, reading the CMS from a file.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspBlkRequestFromCmsFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspBlkRequestFromCmsFile(
			IntPtr contextHandle,	// Дескриптор контекста функций
            ref tsp_request_param_t requestPara,
			[MarshalAs(UnmanagedType.LPStr)] string icms,
            out mem_blk_t oreq
			);
		#endregion
		#region Stamp addtion
		/// <summary>
		/// Sends a TSP request to url and returns the CMS with the stamp added.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspBlkUrlStampCmsMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspBlkUrlStampCmsMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_request_param_t requestPara,
			[MarshalAs(UnmanagedType.LPStr)] string url,
            ref mem_blk_t icms,
            out mem_blk_t ocms
			);

		/// <summary>
		/// This is the file form of stamping. Input and output are file paths.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspBlkUrlStampCmsFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspBlkUrlStampCmsFile(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_request_param_t requestPara,
			[MarshalAs(UnmanagedType.LPStr)] string url,
			[MarshalAs(UnmanagedType.LPStr)] string icms,
			[MarshalAs(UnmanagedType.LPStr)] string ocms
			);

		#endregion
		#region Verify
		/// <summary>
		/// Checks the time stamp inside a CMS. Free the result with VCERT_TspFreeVerifyResult.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspBlkVerifyCmsMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspBlkVerifyCmsMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_verify_param_t verifyPara,
            ref mem_blk_t icms,
            out tsp_verify_result_t verifyResult
			);

		/// <summary>
		/// This is the file form of time-stamp verification.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspBlkVerifyCmsFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspBlkVerifyCmsFile(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_verify_param_t verifyPara,
			[MarshalAs(UnmanagedType.LPStr)] string icms,
            out tsp_verify_result_t verifyResult
			);
		#endregion
		#region Stream stamp addtion
		/// <summary>
		/// Streaming stamping runs Init, then Update, then Final with the same hStr and url on
		/// every call.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspStrUrlStampCmsInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspStrUrlStampCmsInitMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_request_param_t requestPara,
			[MarshalAs(UnmanagedType.LPStr)] string url,
            ref mem_blk_t icms,
            out IntPtr hStr
			);

		/// <summary>
		/// Each update may return a portion of the output CMS.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspStrUrlStampCmsUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspStrUrlStampCmsUpdateMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_request_param_t requestPara,
			[MarshalAs(UnmanagedType.LPStr)] string url,
			ref IntPtr hStr,
			ref mem_blk_t icms,
            out mem_blk_t ocms
			);

		/// <summary>
		/// Final returns the last portion of the stamped CMS.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspStrUrlStampCmsFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspStrUrlStampCmsFinalMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_request_param_t requestPara,
			[MarshalAs(UnmanagedType.LPStr)] string url,
			ref IntPtr hStr,
            out mem_blk_t ocms
			);

		/// <summary>
		/// This is the file form of streaming stamping.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspStrUrlStampCmsFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspStrUrlStampCmsFile(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_request_param_t requestPara,
			[MarshalAs(UnmanagedType.LPStr)] string url,
			[MarshalAs(UnmanagedType.LPStr)] string icms,
			[MarshalAs(UnmanagedType.LPStr)] string ocms
			);

		#endregion
		#region Stream verify
		/// <summary>
		/// Streaming time-stamp verify runs Init, then Update, then Final with one hStr.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspStrVerifyCmsInitMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspStrVerifyCmsInitMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_verify_param_t verifyPara,
            ref mem_blk_t icms,
            out IntPtr hStr
			);

		/// <summary>
		/// Passes the next chunk of the CMS.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspStrVerifyCmsUpdateMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspStrVerifyCmsUpdateMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_verify_param_t verifyPara,
            ref IntPtr hStr,
            ref mem_blk_t icms
			);

		/// <summary>
		/// Final gives the verify result. Free it with VCERT_TspFreeVerifyResult.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspStrVerifyCmsFinalMem", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspStrVerifyCmsFinalMem(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_verify_param_t verifyPara,
			ref IntPtr hStr,
            out tsp_verify_result_t verifyResult
			);

		/// <summary>
		/// This is the file form of streaming time-stamp verify.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TspStrVerifyCmsFile", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TspStrVerifyCmsFile(
			IntPtr contextHandle,	// Дескриптор контекста функций
			ref tsp_verify_param_t verifyPara,
			[MarshalAs(UnmanagedType.LPStr)] string icms,
            out tsp_verify_result_t verifyResult
			);
		#endregion
		#endregion
		
		#region TLS session control API

		/// <summary>
		/// flag takes FLAG_TLS_ bits. FLAG_TLS_CREAT_CLIENT_SESSION selects the client role.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TlsSessionCreate", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TlsSessionCreate(
			IntPtr contextHandle,		// Дескриптор контекста функций
			[MarshalAs(UnmanagedType.LPStr)] string server,
			out IntPtr hTls,		
			uint flag);                 // hTls – указатель на полученный дескриптор или ошибка

		/// <summary>
		/// Releases hTls. Do not use the handle after this call.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TlsSessionDestroy", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TlsSessionDestroy(
			IntPtr contextHandle,		// Дескриптор контекста функций
			IntPtr hTls);

		/// <summary>
		/// Handshake rounds pass peer bytes in itls and return bytes to send in otls. Repeat until
		/// VCERT_TlsSessionComplete no longer returns VCERT_E_TLS_NOT_COMPLETE.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TlsSessionHandshake", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TlsSessionHandshake(
			IntPtr contextHandle,		// Дескриптор контекста функций
            IntPtr hTls,
            ref mem_blk_t itls,
            out mem_blk_t otls
			);

		/// <summary>
		/// Returns VCERT_E_TLS_NOT_COMPLETE while the handshake is still running.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TlsSessionComplete", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TlsSessionComplete(
			IntPtr contextHandle,		// Дескриптор контекста функций
			IntPtr hTls);

		/// <summary>
		/// query takes one VCERT_TLS_QRY_ code. How data must be freed depends on that code, as the
		/// parameter comments say.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TlsSessionQuery", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TlsSessionQuery(
			IntPtr contextHandle,		// Дескриптор контекста функций
            IntPtr hTls,
			uint query,		// При запросе peer certificate выделенная память очищается в функции VCERT_EndSession
			out mem_blk_t data			// При запросе SSL_VERION, SSL_SUITE_VALUE, SSL_SUITE_DESCP – деаллокация памяти – VCERT_FreeMem
			);

		/// <summary>
		/// Encrypts application data from itls into records in otls.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TlsSessionWrite", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TlsSessionWrite(
			IntPtr contextHandle,		// Дескриптор контекста функций
            IntPtr hTls,
            ref mem_blk_t itls,
            out mem_blk_t otls			
			);

		/// <summary>
		/// Decrypts records from itls into plain data in otls.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_TlsSessionRead", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_TlsSessionRead(
			IntPtr contextHandle,		// Дескриптор контекста функций
            IntPtr hTls,
            ref mem_blk_t itls,
            out mem_blk_t otls			
			);

		#endregion
		#region Управление перебором объектов в хранилище

		/// <summary>
		/// Call repeatedly with the same hEnu. Each call returns one object in obj, and the loop
		/// ends when the library reports VCERT_E_ENUM_NO_MORE. Use
		/// FLAG_ENUM_STORE_OBJECTS_CLOSE_ENUM to stop early.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_EnumStoreObjects", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_EnumStoreObjects(
			IntPtr contextHandle,		// Дескриптор контекста функций
            IntPtr mycert,
            out IntPtr hEnu,	// Handle enumerator, used in each call, closed when NULL returned
            out mem_blk_t obj, uint flag);// Options are combined using OR

		/// <summary>
		/// This is the same as VCERT_EnumStoreObjects with an optional store URI and LDAP query.
		/// Either can be null.
		/// </summary>
		[DllImport(LIBRARYNAME, EntryPoint = "VCERT_EnumStoreObjectsEx", CharSet = CharSet.Ansi)]
		internal static extern uint VCERT_EnumStoreObjectsEx(
			IntPtr contextHandle,		// Дескриптор контекста функций
            IntPtr mycert,
			[MarshalAs(UnmanagedType.LPStr)] string suri,		// Additonal search parameters - store URI and LDAP filter. Can be NULL.
			[MarshalAs(UnmanagedType.LPStr)] string lqry,
            out IntPtr hEnu,	// Handle enumerator, used in each call, closed when NULL returned
            out mem_blk_t obj, uint flag);// Options are combined using OR

		#endregion

		#endregion

		#region Helpers

		/// <summary>
		/// The private constructor stops instances being created. The class is only a holder for
		/// constants, P/Invoke declarations and static helpers.
		/// </summary>
		private VcertInterop()
		{
		}

		// Преобразование time_t (секунды с 01.01.1970 UTC) в DateTime
		internal static DateTime Time_T2DateTime(uint time_t)
		{
			// 116444736000000000 is the number of 100-ns FILETIME ticks from 1601-01-01 to
			// 1970-01-01 UTC, and 10000000 is the number of ticks in one second. So time_t 0 maps
			// to 1970-01-01 00:00:00 UTC, and 86400 maps to 1970-01-02. The product is computed in
			// long because the uint is widened by the L literal first. This keeps the largest
			// uint, 4294967295, from overflowing (about 4.3e16 ticks, or year 2106).
			return DateTime.FromFileTimeUtc(10000000L * time_t + 116444736000000000L);
		}

		// Преобразование DateTime в time_t (секунды с 01.01.1970 UTC)
		internal static uint DateTime2Time_T(DateTime dt)
		{
			// This is the inverse of Time_T2DateTime. Dates before 1970 give a negative
			// difference, which the cast to ulong wraps to a huge value, and the final cast to
			// uint then truncates it. Dates after early 2106 also truncate. Example: 1970-01-02
			// UTC gives (116445600000000000 - 116444736000000000) / 10000000 = 86400.
			return (uint)((ulong)(dt.ToFileTimeUtc() - 116444736000000000L) / 10000000UL);
		}

		// Получение текста ошибки по ее коду (с кэшированием)
		internal static string GetErrorText(uint errorCode)
		{
			string text;
			// Texts are cached per code for the life of the process. A code therefore calls into
			// the native library only on its first lookup, apart from concurrent first lookups.
			if (_errorTextCache.TryGetValue(errorCode, out text))
				return text;

			// The buffer is allocated fresh and zero-filled on each miss. Bytes the native call
			// does not write stay zero, and they are stripped on the next line.
			var buffer = new byte[BUFFER_SIZE];
			// The return value is ignored. The text is taken from the buffer, and the length
			// passed equals the buffer size so the native side cannot write past it.
			VCERT_GetErrorText(errorCode, buffer, BUFFER_SIZE);
			// The bytes are decoded as Windows-1251 (Cyrillic) and then every NUL is removed, not
			// only the trailing padding. The result is the message without its terminator and
			// without the unused tail of the 2048-byte buffer.
			text = _win1251Encoding.GetString(buffer).Replace(_zeroSymbol, string.Empty);
			// TryAdd does not overwrite. If two threads race on the same code, both compute the
			// text, the first one is stored, and each returns its own copy.
			_errorTextCache.TryAdd(errorCode, text);
			return text;
		}

		/// <summary>
		/// Cached as a string because the string overload of Replace is the one used on the decoded
		/// text.
		/// </summary>
		private static readonly string _zeroSymbol = '\0'.ToString();
		/// <summary>
		/// ConcurrentDictionary is used because GetErrorText may be called from several threads at
		/// once.
		/// </summary>
		private static readonly ConcurrentDictionary<uint, string> _errorTextCache = new ConcurrentDictionary<uint, string>();
		/// <summary>
		/// Encoding 1251 is the Cyrillic Windows code page used for native ANSI error texts. On
		/// .NET Framework it is always available, so this static initializer does not throw there.
		/// </summary>
		private static readonly Encoding _win1251Encoding = Encoding.GetEncoding(1251);

		#endregion
		
	}
}

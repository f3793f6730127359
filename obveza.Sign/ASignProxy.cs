/*
 * Abstract base for a signing back end: subclasses implement initialisation, detached signing and
 * verification, and encryption and decryption over byte arrays or files, and they fill
 * userCertInfo with the user's own certificate during Init. The read-only properties here all
 * derive from that certificate and return null or DateTime.MinValue until it is set, while Inited
 * reports the _inited flag that subclasses set.
 */
using System;

namespace obveza.Sign
{
	public abstract class ASignProxy
	{
		/// <summary>
		/// Set by subclasses during initialisation; every certificate-derived property below reads
		/// it.
		/// </summary>
		protected CertInfo userCertInfo = null;
		protected bool _inited = false;

		public abstract void Init( bool pkcs7 );
		public abstract void Init( string profile, bool pkcs7 );
		public abstract void InitWithPin(bool pkcs7 );
		/// <summary>
		/// Default console start-up defers to Init(true); subclasses may override it to skip
		/// interactive steps.
		/// </summary>
		public virtual void InitForConsole() { Init(true); }
		public abstract void Done();
		public abstract int findCert(string oid);
		public abstract void Sign(byte[] data, out byte[] sign);
		public abstract void Sign(string data_filename, string sign_filename);
		public abstract void Check(byte[] data, byte[] sign, out CertInfo info);
        public abstract void Check(string data_filename, string sign_filename, out CertInfo info);
		public abstract byte[] Encode(byte[] data);
        public abstract byte[] Encode(byte[] data, string oid);
		public abstract void Encode(string data_filename, string encoded_filename);
        public abstract void Encode(string data_filename, string encoded_filename, string oid);
		public abstract byte[] Decode(byte[] data);
		public abstract void Decode(string encoded_filename, string data_filename);
		
		public abstract int HashLength { get; }

		public CertInfo UserCertInfo
		{
			get { return userCertInfo; }
		}

		public string UserName
		{
			get
			{
				if (userCertInfo != null)
					return userCertInfo.Name;
				else
					return null;
			}
		}

		private string UserUis
		{
			get
			{
				if (userCertInfo != null)
					return userCertInfo.Uis;
				else
					return null;
			}
		}

		public DateTime TimeKey
		{
			get
			{
				if (userCertInfo != null)
					return userCertInfo.TimeKey;
				else
					return DateTime.MinValue;
			}
		}
		
		public string Oid { get; set; }

		public DateTime TimeCert
		{
			get
			{
				if (userCertInfo != null)
					return userCertInfo.TimeCert;
				else
					return DateTime.MinValue;
			}
		}

		internal bool Inited
		{
			get
			{
				return _inited;
			}
		}

		/// <summary>
		/// Formats two display lines from resource templates: the first takes name, Uis, KeySignNum
		/// and KeySerialNum as arguments 0 to 3, the second the owner organisation as argument 0.
		/// It reads UserCertInfo members directly, with no null fallback.
		/// </summary>
		public string[] Description
		{
			get
			{
				string s, t;
				s = string.Format(obveza.Sign.Properties.Resource.obvezaSignProxyDescriptionLine1, UserName, UserUis, UserCertInfo.KeySignNum, UserCertInfo.KeySerialNum);
				t = string.Format(obveza.Sign.Properties.Resource.obvezaSignProxyDescriptionLine2, UserCertInfo.OwnerOrganizationName);
				return new string[] { s, t };
			}
		}
		
	}

}

/*
 * Holds one way of naming a certificate (issuer and serial, key id, hash bytes or alias) and
 * converts it to and from the native alt_certid_t structure. Each setter also switches the type,
 * so whichever was set last decides what _Get writes out. _Get allocates the structure, its
 * strings and any hash copy in COM task memory, and the pointer it returns must go back through
 * _Free, which reads the type again to know which of fld1 and fld2 it owns. Both reading
 * constructors copy everything into managed strings and arrays and keep no native pointer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2 {
	/// <summary>
	///		Идентификация сертификата.
	/// </summary>
	public class CertificateId {
		public enum IdType {
			Unknown = -1,
			IssuerAndSerial = 0,
			KeyId = 1,
			CertificateHash = 2,
			Alias = 3
		};

		/// <summary>
		/// _type decides which of the fields below are meaningful; the others may still hold values
		/// from earlier assignments.
		/// </summary>
		private IdType									_type;
		private string									_issuer;
		private string									_serial;
		private string									_alias;
		private string									_keyid;
		private byte[]									_certhash;

		/// <summary>
		/// Set only by the structure constructor when the native type is not recognised; the
		/// pointer constructor throws instead.
		/// </summary>
		private bool									_error;
		private string									_error_text;

		public CertificateId() {
			_type = IdType.Unknown;
			_error = false;
		}

		internal CertificateId(VcertInterop.alt_certid_t certid) : this() {
			String												s1, s2;
			VcertInterop.mem_blk_t								m_b;

			// An issuer-and-serial id without an issuer pointer counts as absent, so the type
			// stays Unknown and _Get later returns IntPtr.Zero.
			if (certid.type == VcertInterop.idchoice_t.ByIssuerAndSerial &&
				certid.fld1 == IntPtr.Zero) return;

			switch (certid.type) {
				case VcertInterop.idchoice_t.ByIssuerAndSerial:
					_type = IdType.IssuerAndSerial;
					s1 = Marshal.PtrToStringAnsi(certid.fld1);
					s2 = Marshal.PtrToStringAnsi(certid.fld2);
					// Null pointers become "Unknown" because SetIssuerAndSerial rejects null,
					// though an empty native string still makes it throw.
					this.SetIssuerAndSerial(s1 != null ? s1 : "Unknown",
											s2 != null ? s2 : "Unknown");
					break;
				case VcertInterop.idchoice_t.ByAlias:
					_type = IdType.Alias;
					Alias = Marshal.PtrToStringAnsi(certid.fld1);
					break;
				case VcertInterop.idchoice_t.ByKeyId:
					_type = IdType.KeyId;
					KeyId = Marshal.PtrToStringAnsi(certid.fld1);
					break;
				case VcertInterop.idchoice_t.ByCertHash:
					_type = IdType.CertificateHash;
					m_b = new VcertInterop.mem_blk_t();
					// For a hash, fld1 carries the byte count rather than an address and fld2
					// points at the bytes; a 32-byte hash arrives as fld1 = 32.
					m_b.len	= certid.fld1.ToInt32();
					m_b.data = certid.fld2;
					_certhash = new byte[m_b.len];
					Marshal.Copy(m_b.data, _certhash, 0, m_b.len);
					break;
				// An unknown type is recorded in Error and ErrorText instead of throwing, and the
				// object stays Unknown.
				default:
					StringBuilder emsg = new StringBuilder("неверный тип идентификатора сертификата: ");
					emsg.Append(certid.type.ToString());
					this._error = true;
					this._error_text = emsg.ToString();
					break;
			}
		}

		public CertificateId(IntPtr p) : this() {
			// A null pointer leaves an Unknown id, which _Get turns back into IntPtr.Zero.
			if (p == IntPtr.Zero) return;

			// type - это всего лишь 4-байтовое целое (int).
			int type = Marshal.ReadInt32(p);
			switch (type) {
				case 0:
					VcertInterop.alt_certid_t ac1;
					ac1 = (VcertInterop.alt_certid_t)Marshal.PtrToStructure(p, typeof(VcertInterop.alt_certid_t));
					this._type = IdType.IssuerAndSerial;
					string s1 = Marshal.PtrToStringAnsi(ac1.fld1);
					string s2 = Marshal.PtrToStringAnsi(ac1.fld2);
					this.SetIssuerAndSerial(s1 == null ? "Unknown" : s1,
											s2 == null ? "Unknown" : s2);
					break;
				case 1:
					VcertInterop.alt_certid_t ac2;
					ac2 = (VcertInterop.alt_certid_t)Marshal.PtrToStructure(p, typeof(VcertInterop.alt_certid_t));
					_type = IdType.KeyId;
					KeyId = Marshal.PtrToStringAnsi(ac2.fld1);
					break;
				case 2:
					VcertInterop.alt_certid_t ac3;
					ac3 = (VcertInterop.alt_certid_t)Marshal.PtrToStructure(p, typeof(VcertInterop.alt_certid_t));
					_type = IdType.CertificateHash;
					VcertInterop.mem_blk_t mm;
					mm = new VcertInterop.mem_blk_t();
					mm.len = ac3.fld1.ToInt32();
					mm.data = ac3.fld2;
					_certhash = new byte[mm.len];
					Marshal.Copy(mm.data, _certhash, 0, mm.len);
					break;
				case 3:
					VcertInterop.alt_certid_t ac4;
					ac4 = (VcertInterop.alt_certid_t)Marshal.PtrToStructure(p, typeof(VcertInterop.alt_certid_t));
					_type = IdType.Alias;
					Alias = Marshal.PtrToStringAnsi(ac4.fld1);
					break;
				default:
					StringBuilder emsg = new StringBuilder("неверный тип идентификатора сертификата: ");
					emsg.Append(type);
					throw new Exception(emsg.ToString());
			}
		}

		/**<summary>
			Тип идентификации сертификата.
		</summary>*/
		public IdType Type {
			get {
				return _type;
			}
			set {
				// Changing the type does not fill the matching field; for example, Type = KeyId
				// with no key id makes _Get pass a null key-id pointer, because
				// StringToCoTaskMemAnsi returns IntPtr.Zero for null.
				_type = value;
			}
		}

		/// <summary>
		///		Вычисление и установка Alias везде.
		/// </summary>
		public string Alias {
			get {
				return _alias;
			}
			set {
				// Assigning an alias after SetIssuerAndSerial switches the output to the alias;
				// the issuer and serial stay stored but _Get ignores them.
				_alias = value;
				_type = IdType.Alias;
			}
		}

		/// <summary>
		///		Вычисление и установка KeyId везде.
		/// </summary>
		public string KeyId {
			get {
				return _keyid;
			}
			set {
				_keyid = value;
				_type = IdType.KeyId;
			}
		}

		/// <summary>
		///		Издатель сертификата.
		/// </summary>
		public string Issuer {
			get {
				return _issuer;
			}
		}


		/// <summary>
		///		Серийный номер сертификата.
		/// </summary>
		public string Serial {
			get {
				return _serial;
			}
		}

		public byte[] CertificateHash {
			get {
				return _certhash;
			}
			set {
				_certhash = value;
				_type = IdType.CertificateHash;
			}
		}

		public bool Error {
			get {
				return _error;
			}
		}

		public string ErrorText {
			get {
				return _error_text;
			}
		}

		/**<summary>
			Установка и вычисление свойств личности сертификата.
		</summary>
		<param name="Issuer">Кем выдан сертификат.</param>
		<param name="Serial">Серийный номер сертификата.</param>
		*/
		public void SetIssuerAndSerial(String Issuer, String Serial) {
			// An empty string counts as missing, and both checks raise ArgumentNullException.
			if (Issuer == null || Issuer.Length <= 0) {
				throw new System.ArgumentNullException("Issuer");
			}
			if (Serial == null || Serial.Length <= 0) {
				throw new System.ArgumentNullException("Serial");
			}

			_issuer = Issuer;
			_serial = Serial;
			_type = IdType.IssuerAndSerial;
		}		// SetIssuerAndSerial(string, string)

		internal IntPtr _Get() {
			IntPtr									res;
			VcertInterop.alt_certid_t				p;

			// Nothing is allocated for an Unknown id; any other result is owned by the caller
			// until it is passed to _Free.
			if (this._type == IdType.Unknown) return IntPtr.Zero;

			res = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(VcertInterop.alt_certid_t)));

			p = new VcertInterop.alt_certid_t();

			switch (_type) {
				case IdType.IssuerAndSerial:
					p.type = VcertInterop.idchoice_t.ByIssuerAndSerial;
					p.fld1 = Marshal.StringToCoTaskMemAnsi(_issuer);
					p.fld2 = Marshal.StringToCoTaskMemAnsi(_serial);
					break;
				case IdType.KeyId:
					p.type = VcertInterop.idchoice_t.ByKeyId;
					p.fld1 = Marshal.StringToCoTaskMemAnsi(_keyid);
					break;
				case IdType.CertificateHash:
					p.type = VcertInterop.idchoice_t.ByCertHash;
					// A null or empty hash leaves fld1 and fld2 zero, so the native side sees
					// length 0 and _Free has nothing to release.
					if (_certhash != null && _certhash.Length != 0) {
						p.fld1 = new IntPtr(_certhash.Length);
						p.fld2 = Marshal.AllocCoTaskMem(_certhash.Length);
						Marshal.Copy(_certhash, 0, p.fld2, _certhash.Length);
					}
					break;
				case IdType.Alias:
					p.type = VcertInterop.idchoice_t.ByAlias;
					p.fld1 = Marshal.StringToCoTaskMemAnsi(_alias);
					break;
				default:
					p.type = VcertInterop.idchoice_t.ByIssuerAndSerial;
					p.fld1 = Marshal.StringToCoTaskMemAnsi("Issuer-r-r!");
					p.fld2 = Marshal.StringToCoTaskMemAnsi("S-s-serial!");
					break;
			}

			// fDeleteOld is false because the freshly allocated block holds no earlier structure
			// to clean up.
			Marshal.StructureToPtr(p, res, false);

			return res;
		}

		internal static void _Free(IntPtr p) {
			if (p == IntPtr.Zero) return;

			// Return to structure
			VcertInterop.alt_certid_t					res;
			res = (VcertInterop.alt_certid_t)Marshal.PtrToStructure(p, typeof(VcertInterop.alt_certid_t));

			// The same type switch as _Get decides what to free; for a hash only fld2 is released,
			// since fld1 holds a length and not memory.
			switch (res.type) {
				case VcertInterop.idchoice_t.ByIssuerAndSerial:
					if (res.fld1 != IntPtr.Zero) Marshal.FreeCoTaskMem(res.fld1);
					if (res.fld2 != IntPtr.Zero) Marshal.FreeCoTaskMem(res.fld2);
					break;

				case VcertInterop.idchoice_t.ByKeyId:
					if (res.fld1 != IntPtr.Zero) Marshal.FreeCoTaskMem(res.fld1);
					break;

				case VcertInterop.idchoice_t.ByCertHash:
					if (res.fld2 != IntPtr.Zero) Marshal.FreeCoTaskMem(res.fld2);
					break;

				case VcertInterop.idchoice_t.ByAlias:
					if (res.fld1 != IntPtr.Zero) Marshal.FreeCoTaskMem(res.fld1);
					break;

				default:
					if (res.fld1 != IntPtr.Zero) Marshal.FreeCoTaskMem(res.fld1);
					if (res.fld2 != IntPtr.Zero) Marshal.FreeCoTaskMem(res.fld2);
					break;
			}

			if (p != (IntPtr)0) {
				Marshal.DestroyStructure(p, typeof(VcertInterop.alt_certid_t));
				Marshal.FreeCoTaskMem(p);
			}
		}
	}	// CertificateId
}

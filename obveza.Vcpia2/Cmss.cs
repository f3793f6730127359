using System;
using System.Runtime.InteropServices;

using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2
{
		/// <summary>
		///		Параметры расшифрования CMS.
		///		Единовременно может быть установлена только одна идентификация
		///		сертификата (хотя вы можете попытаться задать несколько).
		///</summary>
		public class CmsDecryptParameters {
			private CmsDecryptFlags			_flags;

			public CmsDecryptParameters() {
				_flags = CmsDecryptFlags.NoFlag;
			}

			#region Стандартное описание
			/*
				Параметры CMS-сообщения: расшифрование.
				Описание параметров, доступных для установки:
				mycert					Используется как учетные данные пользователя для установки соединения с Директорией
										Пользователей.
										Рекомендуется задавать только способ идентификации пользователя, остальные поля
										структуры оставить пустыми;
			*/
			#endregion

			/// <summary>
			///		Режим процесса расшифрования.
			///		Для установки могут быть указаны флаги.
			/// </summary>
			[FlagsAttribute]
			public enum CmsDecryptFlags {
				/// <summary>
				///		Флаги не установлены.
				///</summary>
				NoFlag = 0
			}

			/// <summary>
			///		Режим процесса расшифрования.
			///		Для установки могут быть указаны флаги.
			/// </summary>
			public CmsDecryptFlags		Flags {
				get {
					return _flags;
				}
				set {
					_flags = value;
				}
			}	// Flags {}

			internal void _Fill(out VcertInterop.decrypt_param_t param) {
				param.flag = 0;
				// The info mask is always 0x7FFFF and mycert is always null, whatever Flags holds.
				param.info = 0x7FFFF;
				param.mycert = IntPtr.Zero;
			}	// _Fill(out decrypt_param_t)

			/// <summary>Освобождение ресурсов, выделенных для колированния параметров.</summary>
			internal static void _Free(ref VcertInterop.decrypt_param_t param) {
				// This checks for null before the call, although _Free also accepts a null
				// pointer.
				if (param.mycert != IntPtr.Zero)
					CertificateId._Free(param.mycert);
			}	// _Free(ref decrypt_param_t)
		};	// CmsDecryptParameters

		/// <summary>
		///		Параметры зашифрования CMS.
		///		Единовременно может быть установлена только одна идентификация
		///		сертификата (хотя вы можете попытаться задать несколько).
		///</summary>
		public class CmsEncryptParameters {			// EncryptParams
			private CmsEncryptFlags					_flags;
			private CertificateCollection			_receivers;

			public CmsEncryptParameters() {
				_flags = CmsEncryptFlags.NoFlag;
				_receivers = new CertificateCollection();
			}

			#region Стандартное описание
			/*
				Параметры CMS-сообщения: шифрование.
				Описание параметров, доступных для установки:
				mycert					Используется как учетные данные пользователя для установки соединения с Директорией
										Пользователей.
										Рекомендуется задавать только способ идентификации пользователя, остальные поля
										структуры оставить пустыми;
			*/
			#endregion

			/// <summary>
			///		Режим криптопреобразования.
			///		Для установки могут быть указаны флаги.
			/// </summary>
			[FlagsAttribute]
			public enum CmsEncryptFlags {
				NoFlag					= 0x00000000,
				/// <summary>
				///		Перед вычислением цепочек сертификатов выполняется
				///		загрузка дополнительных сертификатов из дочерних
				///		хранилищ.
				///</summary>
				UseRemoteSearch			= 0x00000004,
				/// <summary>
				///		Не проверять время действия сертификата.
				///</summary>
				DoNotCheckTimes			= 0x00000010,
				/// <summary>
				///		Не выполнять минимальную проверку цепочек сертификатов.
				///</summary>
				DoNotVerifyChain		= 0x00000020,
				/// <summary>
				///		Аналогично UseRemoteSearch, но найденно
				///		загруженные временные сертификаты из внешних
				///		систем добавляются в локальное хранилище.
				///</summary>
				AddRemoteToLocal		= 0x00000080,
				/// <summary>
				///		Не проверять срок действия ключа.
				///</summary>
				DoNotCheckKeyTime		= 0x00000100,
				/// <summary>
				///		Разрешает указывать сертификат не полностью.
				///</summary>
				SubjectIsPartial		= 0x00000200,
				IgnoreStoreCache		= 0x00000400,
				IgnoreStoreLocal		= 0x00000800,
				SubjectAttribute		= 0x00001000,
				SubjectKeyId			= 0x00010000,
				GostR34_12_15MG			= 0x00020000,
				GostR34_12_15GH			= 0x00040000,
				AddOmacAttribute		= 0x00080000,
				RecipientKeyAgreement	= 0x00100000,
				/// <summary>
				///		The library writes its messages in DER with no choice of encoding, so
				///		these names set no bit.
				///</summary>
				CMS_ENCODING_BASE64		= NoFlag,
				CMS_ENCODING_DER		= NoFlag
			};

			/// <summary>
			///		Режим криптопреобразования.
			///		Для установки могут быть указаны флаги.
			/// </summary>
			public CmsEncryptFlags					Flags {
				get {
					return _flags;
				}
				set {
					_flags = value;
				}
			}	// Flags {}

			/// <summary>
			///		Получатели.
			/// </summary>
			public CertificateCollection			Receivers {
				get {
					return _receivers;
				}
			}				// Receivers {}

			/// <summary>
			///		Добавление одного получателя.
			/// </summary>
			public void AddReceiver(Certificate cert) {
				if (cert == null) {
					throw new ArgumentNullException("Certificate");
				}
				if (cert._CalculateFields() == 0) {
					throw new System.ArgumentException("certificate is empty", "Certificate");
				}

				_receivers.Add(cert);
			}	// AddReceiver(Certificate)

			/// <summary>
			///		Добавление нескольких сертификатов в коллекцию.
			/// </summary>
			public void AddReceivers(CertificateCollection certs) {
				if (certs == null) {
					throw new ArgumentNullException("CertificateCollection");
				}
				// An empty collection is refused here, while _Fill checks again that at least one
				// receiver is present.
				if (certs.Count <= 0) {
					throw new System.ArgumentException("count of receivers cannot be 0",
														"CertificateCollection");
				}
				_receivers.AddRange(certs);
			}	// AddReceivers(Certificates)

			public void AddReceivers(Certificate[] certs) {
				if (certs == null) {
					throw new ArgumentNullException("Certificate[]");
				}
				if (certs.Length == 0) {
					throw new System.ArgumentException("number of receivers cannot be 0", "Certificate[]");
				}
				_receivers.AddRange(certs);
			}	// AddReceivers(Certificate[])

			/// <summary>
			/// If this throws partway through, the receivers block is already allocated and
			/// receiverNum counts the entries written so far, so the caller must still call _Free.
			/// </summary>
			internal void _Fill(ref VcertInterop.encrypt_param_t param) {
				param.mycert = IntPtr.Zero;
				param.flag = (uint)_flags;

				if (_receivers.Count <= 0) {
					throw new System.ArgumentException("Number of receivers cannot be 0",
														"Receivers");
				}

				// The count grows as each entry is written, so if a receiver fails later,
				// _Free steps only over entries that were filled.
				param.receiverNum = 0;

				int certsize = Marshal.SizeOf(typeof(VcertInterop.certificate_t));
				// The block holds Count certificate_t entries laid end to end; three receivers
				// need 3 times certsize bytes, freed with FreeHGlobal in _Free.
				param.receivers = Marshal.AllocHGlobal(_receivers.Count * certsize);
				IntPtr pcerts = param.receivers;

				foreach(Certificate cert in _receivers) {
					VcertInterop.certificate_t ctmp = new VcertInterop.certificate_t();
					try {
						// An ArgumentException from a single certificate is wrapped under the name
						// Receivers, and the original is kept as the inner exception.
						cert._Fill(ref ctmp);
					}
					catch(ArgumentException e) {
						throw new ArgumentException("specified receiver certificate is invalid",
													"Receivers",
													e);
					}
					if (ctmp.fields == 0) {
						throw new System.ArgumentException("one or more fields should be specified in receiver certificate",
															"Receivers");
					}

					// Each entry's marshalled fields must later be released with DestroyStructure,
					// which _Free does for receiverNum entries.
					Marshal.StructureToPtr(ctmp, pcerts, false);
					param.receiverNum++;
					pcerts = new IntPtr(pcerts.ToInt64() + certsize);
				}
			}	// _Fill(ref encrypt_param_t)

			/// <summary>Освобождение ресурсов, выделенных для колированния параметров.</summary>
			internal static void _Free(ref VcertInterop.encrypt_param_t param) {
				int							certsize;

				if (param.receivers != IntPtr.Zero) {
					certsize = Marshal.SizeOf(typeof(VcertInterop.certificate_t));
					IntPtr tmp = param.receivers;

					// Every one of receiverNum slots is destroyed, so the count must match the
					// number of entries actually written.
					for(int i = 0; i < param.receiverNum; ++i) {
						Marshal.DestroyStructure(tmp, typeof(VcertInterop.certificate_t));
						tmp = new IntPtr(tmp.ToInt64() + certsize);
					}

					Marshal.FreeHGlobal(param.receivers);
				}

				// mycert is always null from _Fill, and CertificateId._Free returns early on a
				// null pointer.
				CertificateId._Free(param.mycert);
			}	// _Free(ref encrypt_param_t)
		};	// CmsEncryptParameters

		#region Описание CmsCmsgInfo
		/// <summary>
		///		Информация о CMS-сообщении. Описание сообщения.
		///		Набор полей определяется типом криптосообщения.
		/// </summary>
		/*
				Информация о CMS-сообщении. Описание сообщения.
				Набор полей определяется типом криптосообщения.
				Описание полей структуры:
				type - тип сообщения (SIGNED_DATA или ENVELOPED_DATA);
				flags - битовое поле, содержит флаги (NDEF|DETACH);
				signer_num - число подписантов в сообщении (действительно для type = SIGNED_DATA);
				signers - список подписантов в сообщении (действительно для type=SIGNED_DATA);
				recipient_num - число адресатов в сообщении (действительно для type = ENVELOPED_DATA);
				recipients - список адресатов в сообщении (действительно для type = ENVELOPED_DATA);
				cipherAlg - алгоритм шифрования сообщения (действительно для type = ENVELOPED_DATA);
				unprotAttr_num - число неподписанных атрибутов сообщения (действительно для type = ENVELOPED_DATA);
				unprotAttrs - список неподписанных атрибутов сообщения (действительно для type = ENVELOPED_DATA).
		*/
		#endregion
		public class CmsMsgInfo {
			internal uint										_type;

			internal CmsMsgInfoFlags							_flags;

			internal uint										_signer_num;
			internal CmsSignerInfo[]							_signers;

			internal uint										_recipient_num;
			internal CmsRecipientInfo[]							_recipients;

			internal String										_cipherAlg;

			internal uint										_unprotAttr_num;
			internal String[]									_unprotAttrs;

			#region Accessors

			public CmsMsgInfoType								Type {
				get {
					switch (this._type) {
						case (uint)CmsMsgInfoType.Signed:
							return CmsMsgInfoType.Signed;
						case (uint)CmsMsgInfoType.Encrypted:
							return CmsMsgInfoType.Encrypted;
						default:
							return CmsMsgInfoType.Undefined;
					}
				}
			}

			public CmsMsgInfoFlags								Flags {
				get {
					return _flags;
				}
			}

			public UInt32										Signer_num {
				get {
					return _signer_num;
				}
			}

			public CmsSignerInfo[]								Signers {
				get {
					return _signers;
				}
			}

			public UInt32										Recipient_num {
				get {
					return _recipient_num;
				}
			}

			public CmsRecipientInfo[]							Recipients {
				get {
					return _recipients;
				}
			}

			public String										CipherAlg {
				get {
					return _cipherAlg;
				}
			}

			public UInt32										UnprotAttr_num {
				get {
					return _unprotAttr_num;
				}
			}

			public String[]										UnprotAttrs {
				get {
					return _unprotAttrs;
				}
			}

			#endregion

			internal CmsMsgInfo(ref VcertInterop.cms_msginf_t msginf_t) {
				_type = msginf_t.type;

				// Flags
				_flags = CmsMsgInfoFlags.NoFlag;
				// Only the Ndef and Detach bits are copied, so any other native flag bits are
				// dropped.
				if ((msginf_t.flags & (uint)CmsMsgInfoFlags.Ndef) != 0) {
					_flags |= CmsMsgInfoFlags.Ndef;
				}
				if ((msginf_t.flags & (uint)CmsMsgInfoFlags.Detach) != 0) {
					_flags |= CmsMsgInfoFlags.Detach;
				}

				// Обнуляем счётчики.
				_recipient_num = 0;
				_signer_num = 0;
				_unprotAttr_num = 0;

				if (_type == (uint)CmsMsgInfoType.Signed) {
					// Signed and encrypted messages share one count field and one array pointer,
					// and _type decides which element structure is read from it.
					_signer_num = msginf_t.signer_recipient_num;
					// With no signers the method returns and Signers stays null, not an empty
					// array.
					if (_signer_num <= 0) return;

					int cSize = Marshal.SizeOf(typeof(VcertInterop.cms_siginf_t));
					_signers = new CmsSignerInfo[_signer_num];

					IntPtr p = msginf_t.signers_recipients;
					for(int i = 0; i < _signer_num; ++i) {
						VcertInterop.cms_siginf_t res;
						res = (VcertInterop.cms_siginf_t)Marshal.PtrToStructure(p, typeof(VcertInterop.cms_siginf_t));
						_signers[i] = new CmsSignerInfo(ref res);

						p = new IntPtr(p.ToInt64() + cSize);
					}
				}	// if (type == CMS_SIGNED_DATA)
				else if (_type == (uint)CmsMsgInfoType.Encrypted) {
					_recipient_num = msginf_t.signer_recipient_num;
					// With no recipients Recipients stays null, but the cipher and attribute
					// fields are still read.
					if (_recipient_num > 0) {
						int cSize = Marshal.SizeOf(typeof(VcertInterop.cms_recinf_t));
						_recipients = new CmsRecipientInfo[_recipient_num];

						IntPtr p = msginf_t.signers_recipients;
						for(int i = 0; i < _recipient_num; ++i) {
							VcertInterop.cms_recinf_t	res;
							res = (VcertInterop.cms_recinf_t)Marshal.PtrToStructure(p, typeof(VcertInterop.cms_recinf_t));
							_recipients[i] = new CmsRecipientInfo(ref res);

							p = new IntPtr(p.ToInt64() + cSize);
						}
					}	// if (recpient_num > 0)

					_cipherAlg = Marshal.PtrToStringAnsi(msginf_t.cipherAlg);

					_unprotAttr_num = msginf_t.unprotAttr_num;
					// With no unprotected attributes UnprotAttrs stays null.
					if (_unprotAttr_num <= 0) return;

					int pSize = Marshal.SizeOf(typeof(IntPtr));
					_unprotAttrs = new String[_unprotAttr_num];

					IntPtr up = msginf_t.unprotAttrs;
					for(int i = 0; i < _unprotAttr_num; ++i) {
						// The attributes come as an array of pointers to ANSI strings, so each
						// slot is dereferenced before the text is read.
						_unprotAttrs[i] = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(up));
						up = new IntPtr(up.ToInt64() + pSize);
					}
				}	// if (type == CMS_ENVELOPED_DATA)
			}	// CmsMsgInfo(ref cms_msginf_t)
		}	// CmsMsgInfo

		#region Описание CMS_CERTID_t
		/**<summary>
			Описание полей структуры.
		</summary>

				Описание идентификации сертификата.
				Описание полей структуры:
				type - тип идентификации сертификата;
				{issuerUnionSubjKeyId}
					Поток, используемый для идентификации сертификата по issuer:
						  Если type = ISSN или ISSNINF, поле содержит имя издателя сертификата.
						  Если type = SKID, поле содержит идентификатор ключа сертификата.
				{serialNum}
					Поток, используемый для идентификации сертификата по {issuer, serialNum}:
						  Если type = ISSN или ISSNINF, поле содержит серийный номер сертификата.
						  Если type = SKID, поле не используется.
				{certHash}
					Поток, используемый для поиска сертификата по хеш-значению:
						  Если type = ISSN, поле содержит хеш-значение сертификата.
						  Если type = ISSNINF или SKID, поле не используется.
		*/
		#endregion
		/// <summary>
		///		Идентификация сертификата в CMS-сообщении.
		/// </summary>
		public class CmsCertId {
			// Описание полей структуры.
			// Описание идентификации сертификата.
			// Описание полей структуры:
			// type - тип идентификации сертификата;
			// {issuerUnionSubjKeyId}
			//     Поток, используемый для идентификации сертификата по issuer:
			// 	  Если type = ISSN или ISSNINF, поле содержит имя издателя сертификата.
			// 	  Если type = SKID, поле содержит идентификатор ключа сертификата.
			// serialNum
			// 	  Поток, используемый для идентификации сертификата по {issuer, serialNum}:
			// 	  Если type = ISSN или ISSNINF, поле содержит серийный номер сертификата.
			// 	  Если type = SKID, поле не используется.
			// certHash
			// 	  Поток, используемый для поиска сертификата по хэш-значению:
			// 	  Если type = ISSN, поле содержит хэш-значение сертификата.
			// 	  Если type = ISSNINF или SKID, поле не используется.
			//
			internal uint										_type;

			internal String										_issuer;
			internal String										_serialNum;
			internal String										_certHash;

			internal String										_subjKeyId;

			#region Accessors

			public CmsCertIdType								Type {
				get {
					switch(_type) {
						case (uint)CmsCertIdType.Issn:
							return CmsCertIdType.Issn;
						case (uint)CmsCertIdType.Skid:
							return CmsCertIdType.Skid;
						default:
							return CmsCertIdType.Undefined;
					}
				}
			}

			public String										Issuer {
				get {
					return _issuer;
				}
			}

			public String										SerialNum {
				get {
					return _serialNum;
				}
			}

			public String										CertHash {
				get {
					return _certHash;
				}
			}

			public String										SubjectKeyId {
				get {
					return _subjKeyId;
				}
			}

			#endregion

			internal CmsCertId(ref VcertInterop.cms_certid_t certid_t) {
				_type = certid_t.type;

				// Empty strings from the native side are left as null, so readers see only null
				// for a missing field.
				if (_type == (int)CmsCertIdType.Issn) {
					if (string.IsNullOrEmpty(certid_t.issuerUnionSubjKeyId) == false)
						_issuer = certid_t.issuerUnionSubjKeyId;
					if (string.IsNullOrEmpty(certid_t.serialNum) == false)
						_serialNum = certid_t.serialNum;
					if (string.IsNullOrEmpty(certid_t.certHash) == false)
						_certHash = certid_t.certHash;
				} else if (_type == (int)CmsCertIdType.Skid) {
					if (string.IsNullOrEmpty(certid_t.issuerUnionSubjKeyId) == false)
						_subjKeyId = certid_t.issuerUnionSubjKeyId;
				}
			}	// CmsCertId(ref cms_certid_t)
		}	// CmsCertId

		#region Описание CMS_RECINF_t
		/**<summary>
			Описания полей структуры.
		</summary>
				Информация о получателе в сообщении.
				Описание полей структуры:
				type - тип получателя: RT (KEY_TRANSPORT) или KA (KEY_AGREEMENT);
				index - порядковый номер структуры.
				{version}
					Версия сертификата, используемого для шифрования (действительн для type = KEY_AGREEMENT):
						  v1 = 1 (KEPT_93)
						  v3 = 3 (KEPT_2001)
				{originatorId}
					Идентификатор ключа, с помощью которого происходит шифрования ключа (действительно для KEY_AGREEMENT):
						  type - тип идентификации сертификата отправителя;
						  {issuerUnionSubjKeyId}
							Поток, используемый для идентификации сертификата по issuer:
								  Если type = ISSN или ISSNINF, поле содержит имя издателя сертификата.
								  Если type = SKID, поле содержит идентификатор ключа сертификата.
						  {serialNum}
							Поток, используемый для идентификации сертификата по {issuer, serialNum}:
								  Если type = ISSN или ISSNINF, поле содержит серийный номер сертификата.
								  Если type = SKID, либо =ISSNINF, поле не используется.
						  {certHash}
							Поток, используемый для поиска сертификата по хеш-значению:
								  Если type = ISSN, поле содержит хеш-значение сертификата.
								  Если type = ISSNINF или SKID без FL_SUBJ_KEY_ID, поле не используется.
				{publicKeyAlg}
					Идентификатор алгоритма, при помощи которого происходит шифрование ключа для отправителя (действительно для KEY_AGREEMENT).
				{cipherAlg}
					Идентификатор алгоритма, при помощи которого происходит шифрование ключа для получателя (действительно для KEY_AGREEMENT).
				{recipientId}
					Идентификатор сертификата получателя (действительно для KEY_AGREEMENT и KEY_TRANSPORT):
						  type - тип идентификации сертификата;
						  {issuerUnionSubjKeyId}
							Поток, используемый для идентификации сертификата по issuer.
								  Если type = ISSN или ISSNINF, поле содержит имя издателя сертификата.
								  Если type = SKID, поле содержит идентификатор ключа сертификата.
						  {serialNum}
							Поток, используемый для идентификации сертификата по {issuer, serialNum}:
								  Если type = ISSN или ISSNINF, поле содержит серийный номер сертификата.
								  Если type = SKID, поле не используется.
						  {certHash}
							Поток, используемый для поиска сертификата по хеш-значению:
								  Если type = ISSN, поле содержит хеш-значение сертификата.
								  Если type = ISSNINF или SKID, поле не используется.
		*/
		#endregion

		public class CmsRecipientInfo {						// CmsRecInf
			internal UInt32										_type;
			internal UInt32										_index;

			internal UInt32										_version;
			internal CmsCertId									_originatorId;
			internal String										_publicKeyAlg;
			internal String										_cipherAlg;

			internal CmsCertId									_recipientId;

			public CmsRecipientInfoType							Type {
				get {
					switch(_type) {
						case (UInt32)CmsRecipientInfoType.KeyTransport:
							return CmsRecipientInfoType.KeyTransport;
						case (UInt32)CmsRecipientInfoType.KeyAgreement:
							return CmsRecipientInfoType.KeyAgreement;
						default:
							return CmsRecipientInfoType.Undefined;
					}
				}
			}

			public UInt32										Index {
				get {
					return _index;
				}
			}

			public UInt32										Version {
				get {
					return _version;
				}
			}

			public CmsCertId									OriginatorId {
				get {
					return _originatorId;
				}
			}

			public String										PublicKeyAlg {
				get {
					return _publicKeyAlg;
				}
			}

			public String										CipherAlg {
				get {
					return _cipherAlg;
				}
			}

			public CmsCertId									RecipientId {
				get {
					return _recipientId;
				}
			}

			internal CmsRecipientInfo(ref VcertInterop.cms_recinf_t recinf_t) {
				_type = recinf_t.type;
				_index = recinf_t.index;

				_version = recinf_t.version;
				_originatorId = new CmsCertId(ref recinf_t.originatorId);
				_publicKeyAlg = recinf_t.publicKeyAlg;
				_cipherAlg = recinf_t.cipherAlg;

				_recipientId = new CmsCertId(ref recinf_t.recipientId);
			}	// CmsRecipientInfo(ref cms_recinf_t)
		}	// RecipientInfo

		#region Описание CMS_SIGINF_t
		/*
			 /// <summary>
			 ///		Информация о CMS-подписи. Описание подписи.
			 /// </summary>
				Информация о подписанте в сообщении.
				Описание полей структуры:
				version - версия формата сообщения {v1 = 1, v3 = 3};
				digestAlg - алгоритм хеширования сообщения;
				signatureAlg - алгоритм подписи сообщения;
				{signingTime}
					Время подписания сообщения.
				signerInfo - информация о подписанном сообщении (формат CMS_CERTID_t).
				authAttr_num -  число аутентифицируемых атрибутов;
				authAttrs - список аутентифицируемых атрибутов
									(каждая строка имеет формат: "oid" или "oid:value", где
									 oid - список OID атрибута на языке ASN1,
									 value - значение атрибута в виде строки в кодировке Base64
								 );
				unauthAttr_num - число неаутентифицируемых атрибутов;
				unauthAttrs - список неаутентифицируемых атрибутов
									(каждая строка имеет формат: "oid" или "oid:value", где
									 oid - список OID атрибута на языке ASN1,
									 value - значение атрибута в виде строки в кодировке Base64
								 );
		*/
		/// <summary>
		///		Информация о CMS-подписи. Описание подписи.
		///		Набор полей определяется типом криптосообщения.
		///		Включает в себя информацию о сертификате.
		/// </summary>
		/// <seealso cref="CmsCertId"/>
		#endregion
		public class CmsSignerInfo {
			// Описание подписи.
			// Набор полей определяется типом криптосообщения.
			internal UInt32										_version;

			internal String										_digestAlg;
			internal String										_signatureAlg;

			internal DateTime									_signingTime;
			internal CmsCertId									_signerId;

			internal UInt32										_authAttr_num;
			internal String[]									_authAttrs;

			internal UInt32										_unauthAttr_num;
			internal String[]									_unauthAttrs;

			public UInt32										Version {
				get {
					return _version;
				}
			}

			public String										DigestAlg {
				get {
					return _digestAlg;
				}
			}

			public String										SignatureAlg {
				get {
					return _signatureAlg;
				}
			}

			public CmsCertId									SignerId {
				get {
					return _signerId;
				}
			}

			public DateTime										SigningTime {
				get {
					return _signingTime;
				}
			}

			public UInt32										AuthAttr_num {
				get {
					return _authAttr_num;
				}
			}

			public String[]										AuthAttrs {
				get {
					return _authAttrs;
				}
			}

			public UInt32										UnauthAttr_num {
				get {
					return _unauthAttr_num;
				}
			}

			public String[]										UnauthAttrs {
				get {
					return _unauthAttrs;
				}
			}

			internal CmsSignerInfo(ref VcertInterop.cms_siginf_t signinf_t) {
				// Размер указателя для перебора массивов строк
				// с атрибутами.
				int ptrSize = Marshal.SizeOf(typeof(IntPtr));

				_version = signinf_t.version;
				_digestAlg = signinf_t.digestAlg;
				_signatureAlg = signinf_t.signatureAlg;
				// A zero native time is shown as DateTime.MinValue, which means no signing time is
				// present.
				if (signinf_t.signingTime != 0)
					_signingTime = VcertInterop.Time_T2DateTime(signinf_t.signingTime);
				else
					_signingTime = DateTime.MinValue;
				_signerId = new CmsCertId(ref signinf_t.signerId);

				_authAttr_num = signinf_t.authAttr_num;
				// With a count of zero the attribute arrays stay null; each entry is a pointer to
				// a string, read one pointer-size at a time.
				if (_authAttr_num > 0) {
					_authAttrs = new String[_authAttr_num];
					IntPtr p = signinf_t.authAttrs;

					for(int i = 0; i < _authAttr_num; ++i) {
						_authAttrs[i] = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(p));
						p = new IntPtr(p.ToInt64() + ptrSize);
					}
				}

				_unauthAttr_num = signinf_t.unauthAttr_num;
				if (_unauthAttr_num <= 0) return;

				_unauthAttrs = new String[_unauthAttr_num];
				IntPtr u = signinf_t.unauthAttrs;

				for(int i = 0; i < _unauthAttr_num; ++i) {
					_unauthAttrs[i] = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(u));
					u = new IntPtr(u.ToInt64() + ptrSize);
				}
			}	// CmsSignerInfo(ref cms_siginf_t)
		}	// SignerInfo.

		#region Описание sign_param_t
		/*
			 /// <summary>
			 ///		Параметры CMS-подписи: подписание.
			 /// </summary>
				Параметры CMS-сообщения.
				Описание параметров, доступных для установки:
				mycert					Поле не используется.
				{flag}
				вычисляется из свойства addSigner:
					addSigner;
						Добавляемые к подписи сертификаты добавляются в свойство
						signer-info-->cert 1, если установлен.
				{flag}
				вычисляется из свойства subjkeyid:
					subjkeyid;
						В сообщение встраивается информация о сертификате.
						Если этот флаг установлен, то присутствует идентификатор
						ссылки на издателя сертификата. Если сброшен, то
						информация об издателе и серийный номер сертификата.
		 */
		#endregion
		public class CmsSignParameters {					// SignParams
			bool								_addSigner;
			bool								_subjkeyid;
			bool								_envelope;
			bool								_cadesbes;

			#region Constructors

			public CmsSignParameters() {
				_addSigner = false;
				_subjkeyid = false;
				_envelope = false;
				_cadesbes = false;
			}

			#endregion

			#region Dynamical Properties
			public Boolean			AddSigner {
				get {
					return _addSigner;
				}
				set {
					_addSigner = value;
				}
			}	// AddSigner

			public Boolean			SubjectKeyId {
				get {
					return _subjkeyid;
				}
				set {
					_subjkeyid = value;
				}
			}	// SubjectKeyId

			public Boolean			Envelope {
				get {
					return _envelope;
				}
				set {
					_envelope = value;
				}
			}	// Envelope

			public Boolean			CAdESBES {
				get {
					return _cadesbes;
				}
				set {
					_cadesbes = value;
				}
			}	// CAdESBES
			#endregion

			#region Internals

			// Для доступа из Vcrypt
			internal Boolean _Fill(ref VcertInterop.sign_param_t param) {
				// The four switches map to fixed native bits: AddSigner to 0x8, SubjectKeyId to
				// 0x10000, Envelope to 0x20000 and CAdESBES to 0x40000.
				param.mycert = IntPtr.Zero;
				param.flag = (uint)0;

				if (_addSigner) {
					param.flag |= 0x00000008;
				}
				if (_subjkeyid) {
					param.flag |= 0x00010000;
				}
				if (_envelope) {
					param.flag |= 0x00020000;
				}
				if (_cadesbes) {
					param.flag |= 0x00040000;
				}

				// This always returns true and allocates nothing, which is why _Free for signing
				// does nothing.
				return true;
			}	// _Fill(ref sign_param_t)

			/// <summary>Освобождение ресурсов, выделенных для колированния параметров.</summary>
			internal static void _Free(ref VcertInterop.sign_param_t param) {}
			#endregion
		}	// SignParameters

		/// <summary>
		///		Контекст создания строковой потоковой присоединенной подписи.
		///		(Криптосообщение с подписью в виде строки).
		///		Для работы с контекстом следует использовать API VcertLib Functions.
		/// </summary>
		public class CmsStrAttSignCtx {

			/// <summary>
			///		Контекст создания подписи.
			///		(контекст строковой потоковой присоединенной подписи).
			/// </summary>
			internal IntPtr									hStr;

			/// <summary>
			///		Параметры формирования подписи.
			/// </summary>
			public CmsSignParameters						signParam;

			#region Constructors
			public CmsStrAttSignCtx() {
				// The native handle starts out as null until the signing context is created.
				hStr = IntPtr.Zero;
				signParam = new CmsSignParameters();
			}

			public CmsStrAttSignCtx(CmsSignParameters signpar) {
				if (signpar == null) {
					throw new System.ArgumentNullException("signpar");
				}

				hStr = IntPtr.Zero;
				signParam = signpar;
			}
			#endregion
		}
}

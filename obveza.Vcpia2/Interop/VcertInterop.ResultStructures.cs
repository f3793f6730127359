using System;
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming

namespace obveza.Vcpia2.Interop
{
	// Internal Interop declaration
	internal partial class VcertInterop
	{
		#region Внутренний оболочки для неуправляемых данных

		/// <summary>
		///	Дополнительное имя (Subject alt name) или альтернативное имя издателя (issueralt name) 
		/// Если заявку принимает УЦ, то в структуре обязательным является e-mail.
		/// Обязательным является также заполнение одного из полей: DNS, IP, URI.
		/// Если заявку принимает Удостоверяющий центр пользователя, то в структуре обязательным является логин.
		/// 
		/// Нижеперечисленные структуры в текущей версии обязательны для заполнения
		/// и не используются — именно в таком порядке:
		/// - o        Организация
		/// - registeredAddress    Почтовый адрес
		/// - surname  Ф.И.О.
		/// - businessCategory  Род деятельности
		///
		/// Дополнительные
		///
		/// - telephoneNumber   Телефон
		/// - description  Должность
		/// - accountNumber     Расчетный счет
		/// - bankId    БИК
		/// - physicalDeliveryOfficeName   Адрес доставки
		/// - exchangeAddress    Номер отделения ММВБ
		/// 
		/// Не обязательные
		/// - DN qualifier    Уникальный идентификатор
		///                  (не обязательное, рекомендуемое заполнить)
		/// C      Страна
		///                (будет выставляться автоматически)
		/// SN    Номер ключа
		///              (будет выставляться автоматически)
		/// serialNumber    Номер УЦ
		///               (будет выставляться автоматически)
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct altname_t
		{
			/// <summary>
			/// Email-адрес
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string emailAddress;

			/// <summary>
			/// Доменое имя сервера
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string DNS;

			/// <summary>
			/// URI
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string URI;

			/// <summary>
			/// IP-адрес сервера
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string IP;

			/// <summary>
			/// Организация
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string organizationName;

			/// <summary>
			/// Юридический адрес организации
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string registredAddress;

			/// <summary>
			/// ФИО субъекта
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string surname;

			/// <summary>
			/// Род деятельности организации
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string businessCategory;

			/// <summary>
			/// Телефон субъекта
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string telephoneNumber;

			/// <summary>
			/// Должность субъекта
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string description;

			/// <summary>
			/// Расчётный счёт организации
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string accountNumber;

			/// <summary>
			/// БИК
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string bankId;

			/// <summary>
			/// Адрес доставки
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string physicalDelivery;

			/// <summary>
			/// Номер отделения ММВБ
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string exchangeAddress;
			
			// Строки, переданные указателями, копируются из неуправляемой памяти в кодировке Windows-1251
			public altname_t(altname_t2 src)
			{
				// One 1000-byte buffer is shared by every string. marshalPtrToString decodes only the
				// bytes it has just read, so no text carries over from one field to the next.
				var marshalBuffer = new byte[1000];
				emailAddress = src.emailAddress;
				DNS = src.DNS;
				URI = src.URI;
				IP = src.IP;
				// Only the fields that altname_t2 holds as raw pointers are decoded here as
				// Windows-1251. The others are already strings marshalled as ANSI.
				organizationName = marshalPtrToString(src.organizationNamePtr, marshalBuffer);
				registredAddress = marshalPtrToString(src.registredAddressPtr, marshalBuffer);
				surname = marshalPtrToString(src.surnamePtr, marshalBuffer);
				businessCategory = marshalPtrToString(src.businessCategoryPtr, marshalBuffer);
				telephoneNumber = src.telephoneNumber;
				description = marshalPtrToString(src.descriptionPtr, marshalBuffer);
				accountNumber = src.accountNumber;
				bankId = src.bankId;
				physicalDelivery = marshalPtrToString(src.physicalDeliveryPtr, marshalBuffer);
				exchangeAddress = src.exchangeAddress;
			}

			/// <summary>
			/// This is Code page 1251 (Cyrillic), used to decode the raw-pointer strings.
			/// </summary>
			static System.Text.Encoding _win1251 = System.Text.Encoding.GetEncoding(1251);

			#region string marshals

			/// <summary>
			/// Reads a NUL-terminated string of at most 1000 bytes. A null pointer gives null, a
			/// leading NUL gives the empty string, and any exception during the copy gives null.
			/// </summary>
			private static string marshalPtrToString(IntPtr ptr, byte[] dataBuffer)
			{
				if (ptr == IntPtr.Zero)
					return null;
				try
				{
					// Bytes are read one at a time and reading stops at the terminator, so no
					// memory past the end of the string is touched.
					int len = 0;
					// Finds the first NUL. If there is none in 1000 bytes, the whole buffer is
					// used and the string is cut at 1000 bytes.
					for (int i = 0; i < dataBuffer.Length; i++)
					{
						dataBuffer[i] = Marshal.ReadByte(ptr, i);
						if (dataBuffer[i] == 0)
							break;
						len++;
					}
					if (len == 0)
						return string.Empty;
					// Only the len bytes before the terminator are decoded, so nothing left in the
					// buffer beyond it matters.
					return _win1251.GetString(dataBuffer, 0, len);
				}
				catch
				{
					return null;
				}
			}
			#endregion
		}

		/// <summary>
		///Описание данные сертификата
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct certificate_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal uint fields;

			/// <summary>
			/// Издатель сертификата в формате X.500
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string issuer;

			/// <summary>
			/// Серийный номер сертификата
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string serialNumber;

			/// <summary>
			/// Субъект сертификата в формате X.500
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string subject;

			/// <summary>
			/// Объявленный алгоритм подписи
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string algorithm;

			/// <summary>
			/// Дата начала действия
			/// </summary>
			internal uint notBefore;

			/// <summary>
			/// Дата окончания действия
			/// </summary>
			internal uint notAfter;

			/// <summary>
			/// Уникальный идентификатор издающего ЦС
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string issuerUID;

			/// <summary>
			/// Уникальный идентификатор субъекта
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string subjectUID;

			/// <summary>
			/// Использование ключа
			/// </summary>
			internal uint keyUsage;

			/// <summary>
			/// Дата начала действия закрытого ключа
			/// </summary>
			internal uint notBeforePrivate;

			/// <summary>
			/// Дата окончания действия закрытого ключа
			/// </summary>
			internal uint notAfterPrivate;

			/// <summary>
			/// Альтернативные имена издателя
			/// </summary>
			internal altname_t issuerAltName;

			/// <summary>
			/// Альтернативные имена обладателя
			/// </summary>
			internal altname_t subjectAltName;

			/// <summary>
			/// Идентификатор ключа
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string keyId;

			/// <summary>
			/// Количество политик
			/// </summary>
			internal int policyNum;

			/// <summary>
			/// Политики
			/// </summary>
			internal IntPtr policies;

			/// <summary>
			/// Количество OID для расширенного использования ключа
			/// </summary>
			internal int extkeyusageNum;

			/// <summary>
			/// OID для расширенного использования ключа
			/// </summary>
			internal IntPtr extKeyUsage;

			/// <summary>
			/// Количество пар &lt;OID, Значение&gt;
			/// </summary>
			internal int extensionNum;

			/// <summary>
			/// Пары &lt;OID, Значение&gt;
			/// </summary>
			internal IntPtr extensions;

			/// <summary>
			/// Кодированная форма сертификата
			/// </summary>
			internal mem_blk_t certEncoded;

			/// <summary>
			/// Хеш-значение сертификата
			/// </summary>
			internal mem_blk_t certHash;
			/// <summary>
			/// Converts the layout with raw-pointer alt names into the string layout. The pointer
			/// members (policies, extKeyUsage, extensions and the blob pointers) are copied as
			/// addresses, so they stay owned by the native side and are valid only until that data
			/// is freed.
			/// </summary>
			internal certificate_t(certificate_t2 src, bool fillAltNames = false)
			{
				fields = src.fields;
				issuer = src.issuer;
				serialNumber = src.serialNumber;
				subject = src.subject;
				algorithm = src.algorithm;
				notBefore = src.notBefore;
				notAfter = src.notAfter;
				issuerUID = src.issuerUID;
				subjectUID = src.subjectUID;
				keyUsage = src.keyUsage;
				notBeforePrivate = src.notBeforePrivate;
				notAfterPrivate = src.notAfterPrivate;
				// The alt names are decoded only on request, because each one reads several
				// 1000-byte buffers. With the default, both are left as default(altname_t), with
				// every string null.
				if (fillAltNames)
				{
					issuerAltName = new altname_t(src.issuerAltName);
					subjectAltName = new altname_t(src.subjectAltName);
				}
				else
				{
					issuerAltName = default(altname_t);
					subjectAltName = default(altname_t);
				}
				keyId = src.keyId;
				policyNum = src.policyNum;
				policies = src.policies;
				extkeyusageNum = src.extkeyusageNum;
				extKeyUsage = src.extKeyUsage;
				extensionNum = src.extensionNum;
				extensions = src.extensions;
				certEncoded = src.certEncoded;
				certHash = src.certHash;
			}
		}

		/// <summary>
		/// This is a class, so by-reference marshalling semantics apply. The constructor starts
		/// with ByIssuerAndSerial and null field pointers.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal class alt_certid_t
		{
			/// <summary>
			/// type decides what fld1 and fld2 point to, per idchoice_t.
			/// </summary>
			internal idchoice_t type;
			internal IntPtr fld1;
			internal IntPtr fld2;

			public alt_certid_t()
			{
				type = idchoice_t.ByIssuerAndSerial;
				fld1 = IntPtr.Zero;
				fld2 = IntPtr.Zero;
			}
		}
		/// <summary>
		/// CMS информация о подписи
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal class sign_info_t
		{
			/// <summary>
			/// Время подписания
			/// </summary>
			internal uint time;
			/// <summary>
			/// Идентификатор подписчика
			/// </summary>
			internal IntPtr signer_certid;

			/// <summary>
			/// Zero time and a null signer id mean "not set".
			/// </summary>
			public sign_info_t()
			{
				time = 0;
				signer_certid = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Подробная информация о состоянии подписи
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal class sign_status_t
		{
			/// <summary>
			/// Cостояние подписи
			/// </summary>
			internal uint status;
			/// <summary>
			/// Время верификации
			/// </summary>
			internal uint time;
			/// <summary>
			/// Сертификат подписчика или TSA
			/// </summary>
			internal IntPtr cert;

			/// <summary>
			/// The status starts as the generic VCERT_E_VERIFY, so a status the library never fills
			/// never reads as VCERT_OK.
			/// </summary>
			public sign_status_t()
			{
				status = VcertInterop.VCERT_E_VERIFY;
				time = 0;
				cert = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Подробная информация о состоянии подписи
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal class alt_sign_status_t
		{
			/// <summary>
			/// Cостояние подписи
			/// </summary>
			internal uint status;
			/// <summary>
			/// Время верификации
			/// </summary>
			internal uint time;
			/// <summary>
			/// Сертификат подписчика или TSA
			/// </summary>
			internal certificate_t cert;

			/// <summary>
			/// The initial status is VCERT_E_VERIFY here too. The cert is embedded by value rather
			/// than held as a pointer.
			/// </summary>
			public alt_sign_status_t()
			{
				status = VcertInterop.VCERT_E_VERIFY;
				time = 0;
				cert = default(certificate_t);
			}

		}

		/// <summary>
		/// This has the same layout as certificate_t, but keyId is a raw pointer so the caller
		/// controls the decoding.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct alt_certificate_t
		{
			internal uint fields;

			[MarshalAs(UnmanagedType.LPStr)]
			internal string issuer;

			[MarshalAs(UnmanagedType.LPStr)]
			internal string	serialNumber;

			[MarshalAs(UnmanagedType.LPStr)]
			internal string	subject;

			[MarshalAs(UnmanagedType.LPStr)]
			internal string	algorithm;

			internal uint	notBefore;
			internal uint	notAfter;

			[MarshalAs(UnmanagedType.LPStr)]
			internal string issuerUID;

			[MarshalAs(UnmanagedType.LPStr)]
			internal string	subjectUID;

			internal uint  keyUsage;
			internal uint  notBeforePrivate;
			internal uint  notAfterPrivate;

			internal altname_t issuerAltName;
			internal altname_t subjectAltName;

			internal IntPtr keyId;
			internal int policyNum;
			internal IntPtr policies; // policy_t*
			internal int extkeyusageNum;
			internal IntPtr extKeyUsage; // extkeyusage_t*
			internal int extensionNum;
			internal IntPtr extensions; // extension_t*
			internal mem_blk_t certEncoded;
			internal mem_blk_t certHash;
		}
		/// <summary>
		/// Дополнительное имя (Subject alt name) или альтернативное имя издателя (issueralt name) 
		/// Если заявку принимает Удостоверяющий центр пользователя, в структуре сбязательным является логин.
		/// <para/>Нижеперечисленные структуры в текущей версии обязательны для заполнения и не используются.<para/>
		/// - o	- Организация<para/>
		/// - registeredAddress - Почтовый адрес<para/>
		/// - surname - Ф.И.О.<para/>
		/// - businessCategory - Род деятельности<para/>
		/// 
		/// Дополнительные<para/>
		/// 
		/// - telephoneNumber	- Телефон<para/>
		/// - description	- Должность<para/>
		/// - accountNumber	- Расчетный счет<para/>
		/// - bankId	- БИК<para/>
		/// - physicalDeliveryOfficeName	- Адрес доставки<para/>
		/// - exchangeAddress	- Номер отделения ММВБ<para/>
		/// 
		/// Не обязательные<para/>
		/// 
		/// <para/>- DN qualifier	- Уникальный идентификатор (не обязательное, рекомендуемое заполнить)<para/>
		/// 
		/// - C	- страна		(будет выставляться автоматически)<para/>
		/// - SN	- Номер ключа	(будет выставляться автоматически)<para/>
		/// - serialNumber	- Номер УЦ		(будет выставляться автоматически)<para/>
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct altname_ex_t
		{
			/// <summary>
			/// Количество пар &lt;OID, Значение&gt;
			/// </summary>
			internal uint othername_num;

			/// <summary>
			/// Пары &lt;OID, Значение&gt;
			/// </summary>
			internal IntPtr othernames;
		}

		/// <summary>
		/// This has the same layout as altname_t, but some text fields are raw pointers. They are
		/// decoded as Windows-1251 by the altname_t constructor instead of being marshalled as
		/// ANSI.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct altname_t2
		{
			/// <summary>
			/// Email-адрес
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string emailAddress;

			/// <summary>
			/// Доменое имя сервера
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string DNS;

			/// <summary>
			/// URI
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string URI;

			/// <summary>
			/// IP-адрес сервера
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string IP;

			/// <summary>
			/// Организация
			/// </summary>
			internal IntPtr organizationNamePtr;

			/// <summary>
			/// Юридический адрес организации
			/// </summary>
			internal IntPtr registredAddressPtr;

			/// <summary>
			/// ФИО субъекта
			/// </summary>
			internal IntPtr surnamePtr;

			/// <summary>
			/// Род деятельности организации
			/// </summary>
			internal IntPtr businessCategoryPtr;

			/// <summary>
			/// Телефон субъекта
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string telephoneNumber;

			/// <summary>
			/// Должность субъекта
			/// </summary>
			internal IntPtr descriptionPtr;

			/// <summary>
			/// Расчётный счёт организации
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string accountNumber;

			/// <summary>
			/// БИК
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string bankId;

			/// <summary>
			/// Адрес доставки
			/// </summary>
			internal IntPtr physicalDeliveryPtr;

			/// <summary>
			/// Номер отделения ММВБ
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string exchangeAddress;
		}

		/// <summary>
		/// Every field is a raw pointer, so no string marshalling runs and none of the pointed-to
		/// memory is copied.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct altname_tt
		{
			internal IntPtr emailAddress;
			internal IntPtr DNS;
			internal IntPtr URI;
			internal IntPtr IP;
			internal IntPtr organizationName;
			internal IntPtr registredAddress;
			internal IntPtr surname;
			internal IntPtr businessCategory;
			internal IntPtr telephoneNumber;
			internal IntPtr description;
			internal IntPtr accountNumber;
			internal IntPtr bankId;
			internal IntPtr physicalDelivery;
			internal IntPtr exchangeAddress;
		}

		/// <summary>
		/// Базовые ограничения
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct basic_constraints_ex_t
		{
			/// <summary>
			/// Маркер СА
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint ca;

			/// <summary>
			/// Длина пути сертификации
			/// </summary>
			[MarshalAs(UnmanagedType.I4)]
			internal int pathlen;
		}


		/// <summary>
		/// Описание данные сертификата (альтернативные имена с указателями на строки)
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct certificate_t2
		{
			internal uint fields;
			[MarshalAs(UnmanagedType.LPStr)]
			internal string issuer;
			[MarshalAs(UnmanagedType.LPStr)]
			internal string serialNumber;
			[MarshalAs(UnmanagedType.LPStr)]
			internal string subject;
			[MarshalAs(UnmanagedType.LPStr)]
			internal string algorithm;
			internal uint notBefore;
			internal uint notAfter;
			[MarshalAs(UnmanagedType.LPStr)]
			internal string issuerUID;
			[MarshalAs(UnmanagedType.LPStr)]
			internal string subjectUID;
			internal uint keyUsage;
			internal uint notBeforePrivate;
			internal uint notAfterPrivate;
			internal altname_t2 issuerAltName;
			internal altname_t2 subjectAltName;
			[MarshalAs(UnmanagedType.LPStr)]
			internal string keyId;
			internal int policyNum;
			internal IntPtr policies;
			internal int extkeyusageNum;
			internal IntPtr extKeyUsage;
			internal int extensionNum;
			internal IntPtr extensions;
			internal mem_blk_t certEncoded;
			internal mem_blk_t certHash;
		}
		

		/// <summary>
		/// This is the all-pointer form used as VCERT_CopyCert output, so the library-owned strings
		/// can be freed later with VCERT_FreeCert. The field order must match certificate_t.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct certificate_tt
		{
			internal uint fields;
			internal IntPtr issuer;
			internal IntPtr serialNumber;
			internal IntPtr subject;
			internal IntPtr algorithm;
			internal uint notBefore;
			internal uint notAfter;
			internal IntPtr issuerUID;
			internal IntPtr subjectUID;
			internal uint keyUsage;
			internal uint notBeforePrivate;
			internal uint notAfterPrivate;
			internal altname_tt issuerAltName;
			internal altname_tt subjectAltName;
			internal IntPtr keyId;
			internal int policyNum;
			internal IntPtr policies;
			internal int extkeyusageNum;
			internal IntPtr extKeyUsage;
			internal int extensionNum;
			internal IntPtr extensions;
			internal mem_blk_t certEncoded;
			internal mem_blk_t certHash;
		}

		/// <summary>
		/// Общая информация о подписчике
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct cms_certid_t
		{
			/// <summary>
			/// Тип идентификатора 
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint type;
			/// <summary>
			/// Издатель или идентификатор ключа субъекта
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string issuerUnionSubjKeyId;

			/// <summary>
			/// Серийный номер
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string serialNum;

			/// <summary>
			/// хеш-образ сертификата 
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string certHash;
		}

		/// <summary>
		/// Обобщенная информация о CMS сообщении
		/// </summary>
		/// <remarks>
		/// Память под структуру CMS_MSGINF_T выделяется <see cref="VcertInterop.VCERT_CmsBlkMsgInfMem"/>, а освобождается функцией <see cref="VcertInterop.VCERT_CmsFreeMsgInf"/>.
		/// </remarks>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct cms_msginf_t
		{			
			/// <summary>
			/// 1 - Signed message, 2 - Enveloped message
			/// </summary>
			internal uint type;
			/// <summary>
			/// flags holds FLAG_CMS_MSGINF_FLAG_ bits. signers_recipients points to cms_siginf_t or
			/// cms_recinf_t entries according to type, with signer_recipient_num entries.
			/// </summary>
			internal uint flags;
			internal uint signer_recipient_num;
			internal IntPtr signers_recipients;
			internal IntPtr cipherAlg;
			internal uint unprotAttr_num;
			internal IntPtr unprotAttrs;
		}

		/// <summary>
		/// Обобщенная информация о получателе в пакете 
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct cms_recinf_t
		{
			/// <summary>
			/// Тип учетной записи, ( бит 0 KTRI,  бит 1 KARI )
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint type;

			/// <summary>
			/// Порядковый номер записи получателя в пакете
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint index;

			/// <summary>
			/// Версия учетной записи
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint version;

			/// <summary>
			/// Отправитель зашифрованных данных
			/// </summary>
			internal cms_certid_t originatorId;

			/// <summary>
			/// Алгоритм шифрования ключа 
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string publicKeyAlg;

			/// <summary>
			/// Алгоритм, с помощью которого зашифровано сообщение
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string cipherAlg;

			/// <summary>
			/// Идентификаор  получателя
			/// </summary>
			internal cms_certid_t recipientId;
		}

		/// <summary>
		/// Обобщенная информация о подписчике в пакете
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct cms_siginf_t
		{
			/// <summary>
			/// Версия общей информации о подписчике
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint version;

			/// <summary>
			/// Алгоритм хеширования.
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string digestAlg;

			/// <summary>
			/// Алгоритм подписи.
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string signatureAlg;

			/// <summary>
			/// Информация о подписчике.
			/// </summary>
			internal cms_certid_t signerId;

			/// <summary>
			/// Время подписания.
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint signingTime;

			/// <summary>
			/// Число атрибутов, подписанных SIGNER
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint authAttr_num;

			/// <summary>
			/// Подписанные атрибуты.
			/// </summary>
			internal IntPtr authAttrs;

			/// <summary>
			/// Число неподписанных атрибутов, добавленных SIGNER
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint unauthAttr_num;

			/// <summary>
			/// Неподписанные атрибуты.
			/// </summary>
			internal IntPtr unauthAttrs;
		}

		/// <summary>
		/// Описание Списка Отозванных Сертификатов
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct crl_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal uint fields;

			/// <summary>
			/// Издатель
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string issuer;

			/// <summary>
			/// Дата обновления
			/// </summary>
			internal uint lastUpdate;

			/// <summary>
			/// Дата следующего обновления
			/// </summary>
			internal uint nextUpdate;

			/// <summary>
			/// Порядковый номер
			/// </summary>
			internal uint number;

			/// <summary>
			/// Число записей в списке отозванных сертификатов 
			/// </summary>
			internal uint revcert_num;

			/// <summary>
			/// Сам список
			/// </summary>
			internal IntPtr revcerts;

			/// <summary>
			/// Кодированная форма СОС
			/// </summary>
			internal mem_blk_t crlEncoded;

			/// <summary>
			/// Хеш-значение СОС
			/// </summary>
			internal mem_blk_t crlHash;
		}

		

		/// <summary>
		/// Параметры поставщика локального шифрования УЦ КРИПТО-ПРО
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct local_param_t
		{
			/// <summary>
			/// Длина структуры
			/// </summary>
			internal IntPtr size;

			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal uint flag;

			/// <summary>
			/// Строка подключения с реализацией PSE (зависит от flag)
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string pse;

			/// <summary>
			/// Имя файла с данными отечественной криптоподсистемы
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string localstore;

			/// <summary>
			/// HOST- или IP-адрес сервера LDAP
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string ldap;

			/// <summary>
			/// PIN-код
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string pincode;
		}
		/// <summary>
		/// Информация об OCSP-ответчике
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct ocsp_verify_result_t
		{
			/// <summary>
			/// Статус OCSP-ответа
			/// </summary>
			internal uint status;

			/// <summary>
			/// Причина аннулирования
			/// </summary>
			internal uint reason;

			/// <summary>
			/// Время аннулирования 
			/// </summary>
			internal uint revtime;

			/// <summary>
			/// Дата начала периода использования OCSP-ответа
			/// </summary>
			internal uint thisupd;

			/// <summary>
			/// Дата окончания периода использования OCSP-ответа
			/// </summary>
			internal uint nextupd;

			/// <summary>
			/// Сертификат OCSP-ответчика
			/// </summary>
			internal IntPtr cert;
		}

		/// <summary>
		/// Параметры секции другого имени
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct othername_t
		{
			/// <summary>
			/// OID типа данных OtherName
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string oid;

			/// <summary>
			/// Содержимое OtherName
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string name;
		}

		/// <summary>
		/// Дополнительная информация о зашифрованном сообщении в формате PKCS7/CMS.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct pkcs7_info_t
		{
			/// <summary>
			/// Флаг типа пакета PKCS#7
			/// </summary>
			internal uint type;

			/// <summary>
			/// Количество учетных записей отправителей
			/// </summary>
			internal uint signer_num;

			/// <summary>
			/// Учетная запись отправителя
			/// </summary>
			internal IntPtr signers;

			/// <summary>
			/// Алгоритм симметричного шифрования
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string dataCipher;

			/// <summary>
			/// Количество сертификатов получателей
			/// </summary>
			internal uint recipient_num;

			/// <summary>
			/// Сертификаты получателей
			/// </summary>
			internal IntPtr recipients;
		}

		/// <summary>
		/// Общая информация о получателе сообщения
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct pkcs7_recipient_t
		{
			/// <summary>
			/// Алгоритм шифрования симметричного ключа
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string publicKey;

			/// <summary>
			/// Учетная запись получателя
			/// </summary>
			public issuer_and_serial_t recipient;
		}

		/// <summary>
		/// Общая информация о подписчике PKCS#7 пакета
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct pkcs7_signer_t
		{
			/// <summary>
			/// Алгоритм хеширования
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string digest;

			/// <summary>
			/// Алгоритм шифрования
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string encryption;

			/// <summary>
			/// Учетная запись отправителя
			/// </summary>
			public issuer_and_serial_t signer;

			/// <summary>
			/// Количество подписанных атрибутов
			/// </summary>
			internal uint authAttr_num;

			/// <summary>
			/// Подписанные атрибуты
			/// </summary>
			internal IntPtr authAttrs;

			/// <summary>
			/// Количество неподписанных атрибутов
			/// </summary>
			internal uint unauthAttr_num;

			/// <summary>
			/// Неподписанные атрибуты
			/// </summary>
			internal IntPtr unauthAttrs;
		}

		/// <summary>
		/// policy_t elements are referenced by policyNum/policies.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct policy_t
		{
			[MarshalAs(UnmanagedType.LPStr)]
			internal string oid;
			[MarshalAs(UnmanagedType.LPStr)]
			internal string orgName;
			internal int not_num;
			[MarshalAs(UnmanagedType.LPStr)]
			internal string text;
		}

		/// <summary>
		/// This is the raw-pointer twin of policy_t and has the same layout.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct policy_tt
		{
			internal IntPtr oid;
			internal IntPtr orgName;
			internal int not_num;
			internal IntPtr text;
		}

		/// <summary>
		/// Указание на аннулируемый сертификат
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct revcert_t
		{
			/// <summary>
			/// Серийный номер сертификата
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string serialNumber;

			/// <summary>
			/// Дата аннулирования
			/// </summary>
			internal uint revtime;

			/// <summary>
			/// Причина аннулирования
			/// </summary>
			internal int reason;
		}

		/// <summary>
		/// Информация о подписях
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct sign_info_result_t
		{
			/// <summary>
			/// infos points to signNum entries.
			/// </summary>
			internal uint type;
			internal uint signNum;
			internal IntPtr infos;
		}

		/// <summary>
		/// Дополнительные параметры функции TSP ответчика
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct tsp_response_param_t
		{
			/// <summary>
			/// flag takes the TSP response flags. mycert is the TSA certificate handle.
			/// </summary>
			internal uint flag;

			internal IntPtr mycert;
		}

		#endregion

		#region Структуры данных с управляемым кодом

		/// <summary>
		/// Маркировка типа данных
		/// </summary>
		[Flags]
		internal enum idchoice_t : uint
		{
			/// <summary>
			/// Тег, характеризующий пару (ID издателя, серийный номер сертификата)
			/// </summary>
			ByIssuerAndSerial = 0,

			/// <summary>
			/// Тег, характеризующий уникальный идентификатор секции Subject Key Identifier 
			/// </summary>
			ByKeyId = 0x01,

			/// <summary>
			/// Тег, характеризующий уникальный дайджест сертификата нормализованым DER-кодом.
			/// </summary>
			ByCertHash = 0x02,

			/// <summary>
			/// Поиск в поле " ФИО пользователя (personalName)" личного атрибута.
			///</summary>
			ByAlias = 0x03
		}

		/// <summary>
		/// Параметры импорта объекта в хранилище.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct import_param_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal int flag;

			/// <summary>
			/// Собственный сертификат.
			/// </summary>
			internal IntPtr mycert;
		}

		/// <summary>
		/// Учетная запись составной части пакета, характеризует пару (ID издателя, серийный номер сертификата)
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct issuer_and_serial_t
		{
			/// <summary>
			/// DN-имя издателя
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string issuer;

			/// <summary>
			/// Серийный номер сертификата
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string serialNumber;
		}

		/// <summary>
		/// Записи для функций поиска сертификата в хранилище.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct find_param_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей - VcertInterop.FLAG_FIND_MY.
			/// </summary>
			internal uint flag;

			/// <summary>
			/// Собственный сертификат.
			/// </summary>
			internal IntPtr mycert;

			/// <summary>
			/// Шаблон сертификата с заполненными полями, по которым производится поиск.
			/// </summary>
			internal certificate_t certTemplate;

			/// <summary>
			/// Тип сертификата d.dddd или b.bbbb .
			/// </summary>
			internal uint info;
		}

		/// <summary>
		/// Результат поиска сертификата
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct find_result_t
		{
			/// <summary>
			/// Количество найденных сертификатов
			/// </summary>
			internal uint num;

			/// <summary>
			/// Указатели на результирующие сертификаты.
			/// </summary>
			internal IntPtr certs;
		}

		#region Enums

		#region RsEnums

		/// <summary>
		/// <para/>Тип провайдера:
		/// <para/>CRYPT_CRSRV - поставщик криптографических услуг центра тестирования УЦ Крипто-Про 
		/// <para/>CRYPT_LOCAL - локальный поставщик криптографических услуг УЦ Крипто-Про 
		/// </summary>
		internal enum crypt_prov_t
		{
			/// <summary>
			/// Поставщик криптографических услуг центра тестирования УЦ Криптографии-Про
			/// </summary>
			CRYPT_CRSRV = 0,
			/// <summary>
			/// Локальный поставщик услуг шифрования УЦ "Крипто-Про"
			/// </summary>
			CRYPT_LOCAL,
		}
		#endregion

		#endregion

		/// <summary>
		/// Блок данных в памяти
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct mem_blk_t
		{
			/// <summary>
			/// длина данных
			/// </summary>
			internal int len;

			/// <summary>
			/// указатель на данные
			/// </summary>
			internal IntPtr data;
		}

		/// <summary>
		/// Параметры верификации
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct ocsp_verify_param_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal uint flag;

			/// <summary>
			/// Собственный сертификат
			/// </summary>
			internal IntPtr mycert;

			/// <summary>
			/// Тип сертификата «b.bbbb» или «d.dddd»
			/// </summary>
			internal uint info;
		}

		/// <summary>
		/// flag and mycert are laid out like the OCSP call's other parameter structures.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct ocsp_response_param_t
		{
			internal uint flag;

			internal IntPtr mycert;
		}

		/// <summary>
		/// Here mycert is the requester's own certificate.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct ocsp_request_param_t
		{
			internal uint flag;

			internal IntPtr mycert;
		}

		/// <summary>
		/// Free this structure with VCERT_TspFreeVerifyResult, which releases cert.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct tsp_verify_result_t
		{
			/// <summary>
			/// Время верификации TSP-ответа
			/// </summary>
			internal uint time;

			/// <summary>
			/// Сертификат TSA
			/// </summary>
			internal IntPtr cert;
		}

		/// <summary>
		/// index chooses which TSA certificate to check when the CMS holds several.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct tsp_verify_param_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal uint flag;

			/// <summary>
			/// Собственный сертификат
			/// </summary>
			internal IntPtr mycert;

			/// <summary>
			/// Индекс искомого TSA-сертификата
			/// </summary>
			internal uint index;

			/// <summary>
			/// Тип сертификата «b.bbbb» или «d.dddd»
			/// </summary>
			internal uint info;
		}

		/// <summary>
		/// index has the same meaning as in tsp_verify_param_t.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct tsp_request_param_t
		{
			internal uint flag;

			internal IntPtr mycert;

			internal uint index;
		}

		/// <summary>
		/// Параметры верификации
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct verify_param_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых флагов или ноль.
			///  Битовые значения флагов описаны ниже:
			///  CMS_VERIFY_DELETESIGNATURES — Удалить при верификации подписи из памяти.
			///  CMS_VERIFY_SIGNERKEYUSAGES — Использовать ключевые назначения стеком SChannel
			///  dwFlags = CMS_VERIFY_SIGNERPOLICIES — Обрабатывать стеком SChannel политики из заявки
			///  dwFlags = CMS_VERIFY_SIGNEREXTKEYUSAGES — Обрабатывать стеком SChannel расширение ключа
			///  CMS_VERIFY_MINIMUMSIGNATURES — Требовать минимальное тестируемое число подписей
			///  CMS_VERIFY_USEREVOCATIONTIME – Проверять только сертификаты, аннулированные к моменту подписи 
			///  CMS_VERIFY_DONOTADDSIGNER — Не включать сертификаты подписчиков в ответ
			///  CMS_VERIFY_IGNOREATTACHEDSIGNER — Не пытаться получить присоединённые сертификаты
			///  CMS_VERIFY_DONOTADDATTACHEDSIGNER — Не добавлять присоединённые сертификаты в ответ
			///  CMS_VERIFY_REQUIREATTACHEDSIGNER — Требовать присоединённые сертификаты в пакете
			///  CMS_VERIFY_USEATTACHEDCHAIN — Использовать присоединённые сертификаты кроме сертификата подписчика
			///  CMS_VERIFY_REQUIREATTACHEDCHAIN — Требовать присоединённые сертификаты кроме сертификата подписчика 
			/// </summary>
			internal uint flag;

			/// <summary>
			/// Сертификат, авторизующий диалог
			/// </summary>
			internal IntPtr mycert;

			/// <summary>
			/// Ключевые назначения сертификата
			/// </summary>
			internal uint keyUsage;

			/// <summary>
			/// Число политик
			/// </summary>
			internal int policyNum;

			/// <summary>
			/// Указатель на политики
			/// </summary>
			internal IntPtr policies;

			/// <summary>
			/// Число OID для расширенного использования ключа
			/// </summary>
			internal int extkeyusageNum;

			/// <summary>
			/// OID для расширенного использования ключа
			/// </summary>
			internal IntPtr extKeyUsage;

			/// <summary>
			/// Число расширений
			/// </summary>
			internal int extensionNum;

			/// <summary>
			/// Указатель на расширения
			/// </summary>
			internal IntPtr extensions;

			/// <summary>
			/// Количество подписей для удаления из памяти или константа DELETE_ALL_SIGNS
			/// </summary>
			internal int nSignToDelete;

			/// <summary>
			/// Минимальное тестируемое число подписей
			/// </summary>
			internal int minsigns;

			/// <summary>
			/// Тип сертификата d.dddd или b.bbbb
			/// </summary>
			internal uint info;
		}

		/// <summary>
		/// Параметры верификации политики
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct verify_policy_param_t
		{
			/// <summary>
			/// Длина структуры
			/// </summary>
			internal int size;

			/// <summary>
			/// Обработать флаги верификации
			/// </summary>
			internal uint flag;

			/// <summary>
			/// Собственный сертификат
			/// </summary>
			internal IntPtr mycert;

			/// <summary>
			/// Контролировать сроки действия сертификата
			/// </summary>
			internal int check_time;

			/// <summary>
			/// Ключевые назначения сертификата
			/// </summary>
			internal uint keyUsage;

			/// <summary>
			/// Число записей конкретных OIDs
			/// </summary>
			internal int eku_num;

			/// <summary>
			/// OIDs для расширенного использования ключа
			/// </summary>
			internal IntPtr extkeyusages;

			/// <summary>
			/// Число записей политик
			/// </summary>
			internal int policy_num;

			/// <summary>
			/// Политика
			/// </summary>
			internal IntPtr policies;
		}

		/// <summary>
		/// Информация о проверенных подписях
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct verify_result_t
		{
			/// <summary>
			/// Число проверенных подписей
			/// </summary>
			internal int signNum;

			/// <summary>
			/// Результат проверки
			/// </summary>
			internal IntPtr signs;
		}

		/// <summary>
		/// type and critical are int flags from the native side. data holds len bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct extension_t
		{
			/// <summary>
			/// OID расширения
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string oid;

			/// <summary>
			/// Тип данных расширения
			/// </summary>
			internal int type;

			/// <summary>
			/// Признак критичности расширения
			/// </summary>
			internal int critical;

			/// <summary>
			/// Длина данных расширения
			/// </summary>
			internal int len;

			/// <summary>
			/// Данные расширения
			/// </summary>
			internal IntPtr data;
		}

		/// <summary>
		/// This is an array element referenced by extKeyUsage pointers.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct extkeyusage_t
		{
			/// <summary>
			/// OID расширенного использования ключа
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			internal string oid;
		}

		/// <summary>
		/// Параметры подписи
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct sign_param_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal uint flag;

			/// <summary>
			/// Собственный сертификат 
			/// </summary>
			internal IntPtr mycert;
		}

		/// <summary>
		///Параметры шифрования
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct encrypt_param_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal uint flag;

			/// <summary>
			///Собственный сертификат 
			/// </summary>
			internal IntPtr mycert;

			/// <summary>
			///Число получателей
			/// </summary>
			[MarshalAs(UnmanagedType.I4)]
			internal int receiverNum; 

			/// <summary>
			///Список получателей
			/// </summary>
			internal IntPtr receivers;
		}

		/// <summary>
		/// Информация о зашифрованном сообщении
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct encrypted_info_result_t
		{
			/// <summary>
			/// The type value is not described here. Compare it with the library's message-type
			/// flags.
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint type;
			/// <summary>
			///Число записей о получателях
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint recipients_num;
			/// <summary>
			///Получатели
			/// </summary>
			internal IntPtr recipients;
			/// <summary>
			/// Информация об отправителе
			/// </summary>
			internal alt_certid_t sender;
		}

		/// <summary>
		/// Дополнительные данные результата расшифровки
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct decrypt_result_t
		{
			/// <summary>
			/// Сертификат отправителя
			/// </summary>
			internal certificate_t sender;
		}

		/// <summary>
		/// flag takes the FLAG_DECRYPT_ bits.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct decrypt_param_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal uint flag;
			/// <summary>
			///Собственный сертификат 
			/// </summary>
			internal IntPtr mycert;
			/// <summary>
			///Тип сертификата d.dddd или b.bbbb
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			internal uint info;
		}

		/// <summary>
		/// flag is int so that it takes the int FLAG_EXPORT_ constants without a cast.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct export_param_t
		{
			/// <summary>
			/// Побитовое ИЛИ требуемых полей
			/// </summary>
			internal int flag;
			/// <summary>
			///Собственный сертификат 
			/// </summary>
			internal IntPtr mycert;
		}

		#endregion
	}
	// /internal partial class VcertInterop
}

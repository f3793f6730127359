using System;
using System.Runtime.InteropServices;

using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2 {
	/// <summary>
	///		Расширенная коллекция сертификатов.
	/// </summary>
	/// <remarks>
	///		Класс CertificatesCollection представляет коллекцию сертификатов.
	///		Он содержит несколько дополнительных методов, которые облегчают
	///		взаимодействие с нативной библиотекой VCPIA.
	/// </remarks>
	/// <seealso cref="Certificate"/>
	public class CertificateCollection : System.Collections.CollectionBase, System.Collections.IEnumerable
	{
		public CertificateCollection() {
			this.InnerList.Clear();
		}

		/// <summary>
		///		Внутренний конструктор для создания данной коллекции
		///		на основании результата, полученного из вызова библиотеки
		///		VCPIA.
		/// </summary>
		internal CertificateCollection(VcertInterop.certificate_t[] certs) : this() {
			// The chained parameterless constructor has already cleared the list, so a null array
			// leaves the collection empty and does not throw.
			this.InnerList.Clear();
			if(certs == null) return;

			for(int i = 0; i < certs.Length; ++i)
				this.InnerList.Add(new Certificate(certs[i]));
		}

		/// <summary>
		///		Внутренний конструктор для создания данной коллекции
		///		из result-результата декодирования связки PKCS7.
		/// </summary>
		internal CertificateCollection(ref VcertInterop.find_result_t res) : this() {
			this.InnerList.Clear();
			// A zero or negative count gives an empty collection even when certs is not null.
			if(res.num <= 0) return;

			IntPtr tmp = res.certs;
			// A positive count with a null array pointer also gives an empty collection rather
			// than a failure.
			if(tmp == IntPtr.Zero) return;

			// Every element is stepped over with the size of certificate_t, yet it is read as
			// certificate_t2, so the native array stride must equal the managed size of
			// certificate_t.
			int size = Marshal.SizeOf(typeof(VcertInterop.certificate_t));
			for(int i = 0; i < res.num; ++i) {
				VcertInterop.certificate_t2						cert2;
				// Each native entry is copied into a managed structure here, and the certificate_t
				// built from it is what the collection keeps.
				cert2 = (VcertInterop.certificate_t2)Marshal.PtrToStructure(tmp, typeof(VcertInterop.certificate_t2));
				VcertInterop.certificate_t cert;
				cert = new VcertInterop.certificate_t(cert2, true);
				this.InnerList.Add(new Certificate(cert));
				// The pointer moves through Int64 so that the arithmetic works on both 32-bit and
				// 64-bit processes.
				tmp = new IntPtr(tmp.ToInt64() + size);
			}
		}

		/// <summary>
		///		Добавляет сертификат к коллекции.
		/// </summary>
		/// <param name="cert">
		///		Добавляемый сертификат.
		///	</param>
		/// <remarks>
		///		Сертификат не может быть пустым (пока хотя бы
		///		одно поле сертификата не будет заполнено).
		/// </remarks>
		public int Add(Certificate cert) {
			if (cert == null) {
				throw new ArgumentNullException("cert");
			}
			// A certificate that reports zero filled fields is refused, so every item added
			// through Add has at least one field set.
			if (cert._CalculateFields() == 0) {
				throw new System.ArgumentException("certificate is empty", "cert");
			}
			return this.InnerList.Add(cert);
		}	// Add(Certificate)

		/// <summary>
		///		Добавляет массив сертификатов к коллекции.
		/// </summary>
		/// <param name="certs">
		///		Массив добавляемых сертификатов.
		///	</param>
		/// <remarks>
		///		Пустые сертификаты в массиве недопустимы.
		///		В случае возникновения ошибки часть сертификатов будет
		///		добавлена в коллекцию.
		///	</remarks>
		/// <exception cref="">
		///		ArgumentNullException - если certs равен null.
		///	</exception>
		public void AddRange(Certificate[] certs) {
			if (certs == null) {
				throw new ArgumentNullException("certs");
			}
			// Each item goes through Add, so a null or empty item throws partway through and the
			// items before it stay in the collection.
			for (int i = 0; i < certs.Length; ++i) {
				Add(certs[i]);
			}
		}	// AddRange(Certificate[])

		/// <summary>
		///		Добавляет содержимое одной коллекции к другой.
		/// </summary>
		/// <param name="collection">
		///		Коллекция, добавляемых в существующую коллекцию.
		///	</param>
		/// <remarks>
		///		Пустые сертификаты в коллекции недопустимы.
		///		В случае возникновения ошибки часть сертификатов будет
		///		добавлена в коллекцию.
		///	</remarks>
		/// <exception cref="">
		///		ArgumentNullException - если collection равен null.
		///	</exception>
		public void AddRange(CertificateCollection collection) {
			if (collection == null) {
				throw new ArgumentNullException("collection");
			}
			// The count is read once before the loop, so adding a collection to itself adds each
			// of its items a single time.
			for (int i = 0, count = collection.InnerList.Count; i < count; ++i) {
				Add((Certificate)collection[i]);
			}
		}	// AddRange(CertificateCollection)

		/// <summary>
		///		Определяет, содержится ли в коллекции определенный сертификат.
		/// </summary>
		/// <param name="cert">
		///		Сертификат.
		///	</param>
		public bool Contains(Certificate cert) {
			return (this.IndexOf(cert) != -1) ;
		}		// Contains(Certificate)

		/// <summary>
		///		Копирует массив сертификатов в коллекцию.
		/// </summary>
		/// <param name="certs">
		///		Массив сертификатов.
		///	</param>
		/// <param name="index">
		///		Индекс первого сертификата коллекции.
		///	</param>
		/// <exception cref="">
		///		ArgumentNullException - если certs равен null.
		///	</exception>
		/// <remarks>
		///		В коллекцию копируются только сертификаты из массива certs,
		///		содержащиеся с индекса index и до конца. Если количество их
		///		слишком велико, чтобы поместиться в массив, то считываются
		///		только те, которые помещаются.
		///	</remarks>
		public void CopyTo(Certificate[] certs, int index) {
			if (certs == null) {
				throw new ArgumentNullException("certs");
			}
			// Unlike Add, this path does no emptiness check on the items it copies.
			this.InnerList.CopyTo(certs, index);
		}	// CopyTo(Certificate[], int)

		/// <summary>
		///		Возвращает индекс в коллекции для данного сертификата.
		/// </summary>
		/// <param name="cert">
		///		Сертификат.
		///	</param>
		public int IndexOf(Certificate cert) {
			if (cert == null) {
				throw new ArgumentNullException("cert");
			}
			for (int i = 0; i < this.InnerList.Count; ++i) {
				// Matching uses Certificate.Equals, not reference identity, so the first equal
				// certificate wins when duplicates exist.
				if( ((Certificate)this.InnerList[i]).Equals(cert) )
					return i;
			}

			return -1;
		}	// IndexOf(Certificate)

		/// <summary>
		///		Вставляет сертификат в коллекцию по указанному индексу.
		/// </summary>
		/// <param name="index">
		///		Индекс.
		///	</param>
		/// <param name="cert">
		///		Сертификат.
		///	</param>
		public void Insert(int index, Certificate cert) {
			if (cert == null) {
				throw new ArgumentNullException("cert");
			}
			// Insert checks only for null, so an empty certificate can enter the collection this
			// way although Add refuses it.
			this.InnerList.Insert(index, cert);
		}	// Insert(int, Certificate)

		/// <summary>
		///		Удаляет определенный сертификат.
		/// </summary>
		/// <exception cref="">
		///		ArgumentNullException - если cert равен null.
		///	</exception>
		public void Remove(Certificate cert) {
			if (cert == null) {
				throw new ArgumentNullException("cert");
			}

			// Removal is left to the inner list, so a certificate that is not present is ignored
			// without an error.
			this.InnerList.Remove(cert);
		}	// Remove(Certificate)

		#region IEnumerable members

		/**<summary>
			Получить объект, который перебирает элементы этого класса.
		</summary>*/
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return InnerList.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// The indexer is read-only, so items can only be replaced by removing them and inserting
		/// new ones.
		/// </summary>
		public Certificate this[int index] {
			get { return (Certificate)this.InnerList[index]; }
		}
	}	// CertificateCollection
}

using System;
using obveza.Tools.Properties;

namespace obveza.Tools
{
	/// <summary>
	/// Адрес SOAP-сообщения: "uic:" + УИС (10 цифр) + номер рабочего места (2 цифры, может отсутствовать).
	/// </summary>
	public class SoapAddress
	{
		public const string UIC_PREFIX = "uic:";
		public const int UIC_LENGTH = 10;
		private const int WP_NUMBER_LENGTH = 2;

		public SoapAddress( string address )
		{
			if (address == null || !address.StartsWith( UIC_PREFIX, StringComparison.OrdinalIgnoreCase )
				|| address.Length < UIC_PREFIX.Length + UIC_LENGTH) {
				throw new FormatException( Resource.WrongSOAPAddressFormat );
			}

			UIC = address.Substring( UIC_PREFIX.Length, UIC_LENGTH );
			if (!IsCorrectlyFormattedUIC( UIC )) {
				throw new FormatException( Resource.WrongUICFormat );
			}

			WPNumber = address.Substring( UIC_PREFIX.Length + UIC_LENGTH );
			if (WPNumber.Length != 0 && (WPNumber.Length != WP_NUMBER_LENGTH || !ValueInq.IsDigits( WPNumber ))) {
				throw new FormatException( Resource.WrongWorkPlaceNumberFormat );
			}
		}

		/// <summary>
		/// УИС участника
		/// </summary>
		public string UIC { get; set; }

		/// <summary>
		/// Номер рабочего места
		/// </summary>
		public string WPNumber { get; set; }

		/// <summary>
		/// Null when the address is not in the form above.
		/// </summary>
		public static SoapAddress TryParse( string address )
		{
			try {
				return new SoapAddress( address );
			} catch (FormatException) {
				return null;
			}
		}

		public static bool IsCorrectlyFormattedUIC( string uic )
		{
			return uic != null && uic.Length == UIC_LENGTH && ValueInq.IsDigits( uic );
		}

		public override string ToString()
		{
			return UIC_PREFIX + UIC + WPNumber;
		}
	}
}

/*
 * Sets enabled503 when any exchange info's ServicesCode starts with '1' and enabled501 when one
 * starts with '2'. Both stay false otherwise.
 */
using syvelio.Ufebs;

namespace beltatra.Common.Tools
{
	public static class SyvelioCustomerInfoExtensions
	{
		public static void GetFlags(this SyvelioCustomerInfo cci, out bool enabled501, out bool enabled503)
		{
			enabled501 = false;
			enabled503 = false;

			if (cci.ESExchangeInfo == null)
				return;

			foreach (var esei in cci.ESExchangeInfo)
			{
				// Only null codes are skipped; other codes must be non-empty because their first
				// character is read.
				if (esei.ServicesCode == null)
					continue;

				switch (esei.ServicesCode[0])
				{
					case '1':
						enabled503 = true;
						break;

					case '2':
						enabled501 = true;
						break;
					default:
						break;
				}
			}
		}
	}
}

/*
 * Supplies AHashCalculator with hashes computed by HashProxy.HashMem over the whole byte array.
 */
using obveza.Sign;
using obveza.Tools;

namespace beltatra.Cfg
{
	public class SignaturaHashCalculator : AHashCalculator
	{
		#region Implementation of AHashCalculator

		public override byte[] calculateHash(byte[] data)
		{
			return HashProxy.HashMem(data);
		}

		#endregion
	}
}

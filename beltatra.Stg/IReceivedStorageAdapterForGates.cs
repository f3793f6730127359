/*
 * Extends the gates storage adapter with an update by record id and file name, plus two
 * string-array queries.
 */
namespace beltatra.Stg
{
	public interface IReceivedStorageAdapterForGates : IStorageAdapterForGates
	{
		void Update(string recordId, string filename, StorageAttributes attributes);
		string[] FindReceived();
		string[] FindDecoded();
	}
}

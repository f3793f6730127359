/*
 * Adds to the gates storage adapter a selection by author, date and number.
 */
using System.Collections.Generic;

namespace beltatra.Stg
{
	public interface IAcceptStorageAdapterForGates : IStorageAdapterForGates
	{
		List<StorageAttributes> SelectByInitialEd(string edAuthor, string edDate, string edNo);
	}
}

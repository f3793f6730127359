/*
 * Extends the gates storage adapter with string-array queries, a check and a selection by author,
 * date and number, and two state updates, one taking a response.
 */
using System.Collections.Generic;
using syvelio.Ufebs;

namespace beltatra.Stg
{
	public interface IInputStorageAdapterForGates : IStorageAdapterForGates
	{
		string[] FindInputErrors();
		string[] FindSent();
		bool ExistsEdRefId(string edAuthor, string edDate, string edNo);
		void UpdateState(string recordId, DocState state, string response);
		void UpdateStateForced(string recordId, DocState state);			 
		List<StorageAttributes> SelectByEdRefId(string edAuthor, string edDate, string edNo);
	}
}

namespace beltatra.Stg
{
	/// <summary>
	/// A storage as the factory builds it: the screens' view and the gates' view of one object.
	/// </summary>
	public interface IUniversalStorage : IStorageForGui, IStorageAdapterForGates
	{
	}
}

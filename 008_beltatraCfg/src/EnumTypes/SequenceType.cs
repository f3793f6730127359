namespace beltatra.Cfg.EnumTypes
{
	/// <summary>
	/// Values run 0 to 3 in declaration order; inserting a member shifts those after it.
	/// </summary>
	public enum SequenceType
	{
		/// <summary>
		/// Клиент-ОСУР-КЦ
		/// </summary>
		SYVELIO,
		/// <summary>
		/// Клиент-РЦ-ЭСП ОР
		/// </summary>
		Msg,
		/// <summary>
		/// Клиент-РЦ-SWIFT
		/// </summary>
		Swift,

		/// <summary>
		/// Клиент-РЦ-МСФО
		/// </summary>
		COSiso
	}
}

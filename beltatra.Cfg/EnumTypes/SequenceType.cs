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
		COSiso,

		/// <summary>
		/// Other spellings in 001, 003 and 010: the document numbers are the SYVELIO counter, the
		/// envelope's sequence number is Msg.
		/// </summary>
		Ed = SYVELIO,
		DocNumber = SYVELIO,
		ED501 = SYVELIO,
		ED_SEQ = SYVELIO,
		INPUT_SEQ = SYVELIO,
		EUIDST = SYVELIO,
		Local = SYVELIO,
		Out = SYVELIO,
		Outgoing = SYVELIO,
		ReceiverSide = SYVELIO,
		Send = Msg
	}
}

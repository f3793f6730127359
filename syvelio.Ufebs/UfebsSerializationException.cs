/*
 * Exception type for UFEBS serialization failures, with a message constructor and the constructor
 * that runtime deserialization uses.
 */
using System;
using obveza.Ufebs;

namespace syvelio.Ufebs
{
	[Serializable]
	public sealed class UfebsSerializationException : ApplicationException
	{
		public UfebsSerializationException(string message) : base(message)
		{
		}
		
		UfebsSerializationException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
		{
		}
	}
}

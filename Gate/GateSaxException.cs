/*
 * Exception type that RalneVan.InitGateComponent throws when a gate fails to initialize; the
 * private constructor lets serialization rebuild it.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace beltatra.Gate
{
	[Serializable]
	public sealed class GateSaxException : Exception
	{
		public GateSaxException(string msg) : base(msg) { }
		public GateSaxException(string message, Exception inner_exception) : base(message, inner_exception) { }
		GateSaxException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}

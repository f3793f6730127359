/*
 * Holds one client entry whose fields come from an array by position: UIC, workplace number, SWIFT
 * BIC, folder for received files and AMQP queue. ToString joins them with "#" in the same order.
 */
namespace beltatra.Cfg
{
	public sealed class ServiceOfficeClientInfo
	{
		public string UIC { get; }

		public string SwiftBic { get; }
		
		public string WorkplaceNumber { get; }

		public string? FolderForReceived { get; set; }

		public string? AmqpReceivingQueue { get; }

		public ServiceOfficeClientInfo(string[] values)
		{
			// values must hold at least one element. Later fields are read only if present and
			// stay null otherwise.
			UIC = values[0];
			if (values.Length > 1)
			{
				WorkplaceNumber = values[1];
			}

			if (values.Length > 2)
			{
				SwiftBic = values[2];
			}

			if (values.Length > 3)
			{
				FolderForReceived = values[3];
			}

			if (values.Length > 4)
			{
				AmqpReceivingQueue = values[4];
			}
		}

		public override string ToString()
		{
			return UIC + "#" + WorkplaceNumber + "#" + SwiftBic + "#" + FolderForReceived + "#" + AmqpReceivingQueue;
		}
	}
}

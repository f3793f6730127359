/*
 * Checks the SWIFT MX containers of an ED514. ValidateContainers base64-decodes each SWIFTDocument
 * and validates it against the ISO schema. LogicalControlCore loads each document into a
 * SwiftMxDocument and compares its header with the ED514 and the container: sender and receiver
 * BIC against the ED514, business message id against TerminalSessionNum, and message definition id
 * against FormatType. Every problem becomes a message in the inherited list.
 */
using syvelio.Ufebs;
using obveza.Ufebs;
using beltatra.Common.Tools.Properties;
using static beltatra.Common.Tools.XmlValidation.XmlValidators;
using System;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace beltatra.Common.Tools
{
	public class ED514Helper : LogicControlHelper, IContainerValidator
	{
		private readonly ED514 _ed514;

		public ED514Helper(ED514 ed514) : base("ED514", ed514?.EDNo ?? "-?-")
		{
			_ed514 = ed514;
		}

		public bool ValidateContainers(string logFileName, bool strong)
		{
			foreach (SwiftMxContainer item in _ed514.SwiftMxContainer)
			{
				try
				{
					var documentBytes = Convert.FromBase64String(item.SWIFTDocument);
					IsoValidator.ValidateStream(new MemoryStream(documentBytes), strong, logFileName);
				}
				catch (XmlSchemaException ex)
				{
					AddMessage(string.Format(Resource.beltatraCommSwiftMXContainerValidationError + item.TerminalSessionNum + ": " + ex.Message, GetEdNameString()));
				}
			}
			return !HasErrors();
		}

		protected override void LogicalControlCore()
		{
			foreach (var item in _ed514.SwiftMxContainer)
			{
				try
				{
					var swiftMxDocument = new SwiftMxDocument();
					// The raw SWIFTDocument string goes to Load; on failure, its error text is
					// recorded and the header checks for that container are skipped.
					if (!swiftMxDocument.Load(item.SWIFTDocument))
					{
						AddMessage(swiftMxDocument.ErrorMsg);
						continue;
					}

					// The four header checks are independent, so a single container can add up to
					// four messages.
					if (swiftMxDocument.SwiftMxHeader.BicFiSender != _ed514.SenderSWIFTBIC)
					{
						AddMessage(string.Format(Resource.beltatraCommSwiftMxWrongSenderSwiftBic, swiftMxDocument.SwiftMxHeader.BicFiSender, _ed514.SenderSWIFTBIC));
					}
					if (swiftMxDocument.SwiftMxHeader.BicFiReceiver != _ed514.ReceiverSWIFTBIC)
					{
						AddMessage(string.Format(Resource.beltatraCommSwiftMxWrongReciverSwiftBic, swiftMxDocument.SwiftMxHeader.BicFiReceiver, _ed514.ReceiverSWIFTBIC));
					}
					if (swiftMxDocument.SwiftMxHeader.BizMsgIdr != item.TerminalSessionNum)
					{
						AddMessage(string.Format(Resource.beltatraCommSwiftMXContainerIncorrectId, swiftMxDocument.SwiftMxHeader.BizMsgIdr, item.TerminalSessionNum));
					}
					// A substring test, not equality: a FormatType of "abc.def" passes for a
					// MsgDefIdr of "abc".
					if (!item.FormatType.Contains(swiftMxDocument.SwiftMxHeader.MsgDefIdr))
					{
						AddMessage(string.Format(Resource.beltatraCommSwiftMXContainerIncorrectFormat, swiftMxDocument.SwiftMxHeader.MsgDefIdr, item.FormatType));
					}
				}
				catch (XmlSchemaException ex)
				{
					// Unlike ValidateContainers, this message puts a space before the session
					// number.
					AddMessage(string.Format(Resource.beltatraCommSwiftMXContainerValidationError + " " + item.TerminalSessionNum + ": " + ex.Message, GetEdNameString()));
				}
			}
		}
	}
}

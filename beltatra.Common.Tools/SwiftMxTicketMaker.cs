/*
 * Writes a payment status report (FIToFIPmtStsRpt) answering the SWIFT MX documents carried in an
 * ED514. It starts with a group header taken from the answering ED, then writes one TxInfAndSts
 * per document the ED gives a result for. An ED201 rejects every document with one reason. An
 * ED515 gives each document its own codes, matched by terminal session number. Other ED types
 * produce no TxInfAndSts.
 */
using System;
using System.IO;
using System.Xml;
using syvelio.Ufebs;
using obveza.Logs;
using obveza.Ufebs;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	public class SwiftMxTicketMaker
	{
		private XmlWriter _writer;

		public static void MakeTicket(TextWriter writer, ED514 ed514, ED ed)
		{
			// The XmlWriter is flushed at the end but never closed, so the caller's TextWriter
			// stays open.
			var swiftMxTicketMaker = new SwiftMxTicketMaker { _writer = XmlWriter.Create(writer) };

			swiftMxTicketMaker._writer.WriteStartElement("Document");

			swiftMxTicketMaker._writer.WriteStartElement("FIToFIPmtStsRpt");

			swiftMxTicketMaker.MakeGrpHdrElement(ed);
			swiftMxTicketMaker.MakeTxInfAndStsElement(ed514, ed);

			swiftMxTicketMaker._writer.WriteEndElement();

			swiftMxTicketMaker._writer.WriteEndElement();

			swiftMxTicketMaker._writer.Flush();
		}

		private void MakeGrpHdrElement(ED ed)
		{
			_writer.WriteStartElement("GrpHdr");

			// MsgId joins author, date and number with double slashes: EDAuthor A, EDDate D and
			// EDNo N give "A//D//N". The same EDDate is also written as CreDtTm.
			_writer.WriteElementString("MsgId", ed.EDAuthor + "//" + ed.EDDate + "//" + ed.EDNo);
			_writer.WriteElementString("CreDtTm", ed.EDDate);

			_writer.WriteEndElement();
		}

		private void MakeTxInfAndStsElement(ED514 ed514, ED ed)
		{
			// An exception from SwiftMxDocument.Load, such as a missing AppHdr or invalid Base64,
			// propagates out of MakeTicket.
			foreach (SwiftMxContainer container in ed514.SwiftMxContainer)
			{
				var doc = new SwiftMxDocument();
				// The Load result is not checked, so a failed document still gives a TxInfAndSts
				// with whatever header fields were read; one with no header is left out.
				doc.Load(container.SWIFTDocument);
				if (doc.SwiftMxHeader == null) continue;

				SwiftDocCtrlInfo swiftDocCtrlInfo = null;

				if (ed is ED201 ed201)
				{
					WriteTxInfAndStsElement(doc.SwiftMxHeader, () => WriteControlResult(ed201));
				}
				else if (ed is ED515 ed515)
				{
					// Control information is matched by TerminalSessionNum. A document without a
					// match is logged and gets no TxInfAndSts.
					swiftDocCtrlInfo = ed515.SWIFTDocCtrlInfo.Find(info => info.TerminalSessionNum == container.TerminalSessionNum);

					if (swiftDocCtrlInfo == null)
					{
						ObvezaLog.Print(LogMsgTypes.Warning, Resource.beltatraCommSwiftMxControlInformationGeneration,
							string.Format(Resource.beltatraCommSwiftMxControlInformationError, container.TerminalSessionNum));
						continue;
					}

					WriteTxInfAndStsElement(doc.SwiftMxHeader, () => WriteControlResult(ed515, swiftDocCtrlInfo));
				}
			}
		}

		private void WriteTxInfAndStsElement(SwiftMxHeader swiftMxHeader, Action writeControlResult)
		{
			// Order of children: original group info, status and reasons, then sender and receiver
			// agents: the sender as InstgAgt, the receiver as InstdAgt.
			_writer.WriteStartElement("TxInfAndSts");
			MakeOrgnlGrpInfElement(swiftMxHeader);
			writeControlResult();
			MakeAgentElement("InstgAgt", swiftMxHeader.BicFiSender);
			MakeAgentElement("InstdAgt", swiftMxHeader.BicFiReceiver);
			_writer.WriteEndElement();
		}

		private void MakeOrgnlGrpInfElement(SwiftMxHeader swiftMxHeader)
		{
			_writer.WriteStartElement("OrgnlGrpInf");
			_writer.WriteElementString("OrgnlMsgId", swiftMxHeader.BizMsgIdr);
			_writer.WriteElementString("OrgnlMsgNmId", swiftMxHeader.MsgDefIdr);
			_writer.WriteEndElement();
		}

		private void MakeAgentElement(string agentElement, string bic)
		{
			_writer.WriteStartElement(agentElement);
			_writer.WriteStartElement("FinInstnId");
			_writer.WriteElementString("BICFI", bic);
			_writer.WriteEndElement();
			_writer.WriteEndElement();
		}

		private void WriteControlResult(ED201 ed201)
		{
			// An ED201 always rejects, with reason code 014 and the ED201 annotation as
			// proprietary text.
			_writer.WriteElementString("TxSts", "RJCT");
			MakeStsRsnInfElement(ed201.Annotation, "014");
		}

		private void WriteControlResult(ED515 ed515, SwiftDocCtrlInfo docCtrlInfo)
		{
			// The status reflects the whole ED515: an error list in any of its entries gives RJCT
			// for every document, otherwise ACTC.
			_writer.WriteElementString("TxSts", DoesContainErrCodeList(ed515) ? "RJCT" : "ACTC");
			if (docCtrlInfo == null) return;

			// A non-empty SWIFTCtrlCode gives a single reason and skips the error list. Otherwise
			// each error code gets its own StsRsnInf.
			if (!string.IsNullOrEmpty(docCtrlInfo.SWIFTCtrlCode))
			{
				MakeStsRsnInfElement(docCtrlInfo.Annotation, docCtrlInfo.SWIFTCtrlCode);
				return;
			}

			foreach (var errCodeList in docCtrlInfo.SWIFTErrCodeList)
				MakeStsRsnInfElement(errCodeList.SWIFTErrAnnotation, errCodeList.SWIFTErrCode);
		}

		private bool DoesContainErrCodeList(ED515 ed515)
		{
			foreach (SwiftDocCtrlInfo docCtrlInfo in ed515.SWIFTDocCtrlInfo)
				if (docCtrlInfo.SWIFTErrCodeList.Count > 0) return true;
			return false;
		}

		private void MakeStsRsnInfElement(string annotation, string code)
		{
			_writer.WriteStartElement("StsRsnInf");
			_writer.WriteStartElement("Rsn");
			_writer.WriteElementString("Cd", code);
			// Cd is always written, while Prtry is left out when the annotation is null or empty.
			if (!string.IsNullOrEmpty(annotation)) _writer.WriteElementString("Prtry", annotation);
			_writer.WriteEndElement();
			_writer.WriteEndElement();
		}
	}
}

/*
 * Gate message backed either by received data in memory or by a file path. When ReceivedMessage
 * holds data, opening and error storage use that data; otherwise they use the file at
 * FullFilename. Error attributes mark the message as an unknown, invalid-format document dated
 * today.
 */
using System;
using System.IO;
using obveza.Logs;
using obveza.Tools;
using beltatra.Common.Tools;
using beltatra.Gate.Properties;
using beltatra.Stg;
using syvelio.Ufebs;
using obveza.Ufebs.Enums;

namespace beltatra.Gate
{
	public class StoredSourceMessage : ASourceGateMessage
	{
		public string FullFilename { get; }

		protected StoredSourceMessage(string gateName, string fullFilename) : base(gateName, Path.GetFileName(fullFilename))
			=> FullFilename = fullFilename;

		protected StoredSourceMessage(string gateName, QueueFileInfo queueFileInfo) : base(gateName, queueFileInfo)
			=> FullFilename = queueFileInfo.FullName;

		public void OpenSourceFile(uint attempts)
		{
			// Without received data, the file is opened with shared read access over the given
			// number of attempts; openMessageSource treats a null InputStream as failure.
			if (ReceivedMessage?.Data == null)
			{
				InputStream = FileOperations.tryOpenNonZeroFile(FullFilename, true, FileShare.Read, attempts);
				return;
			}

			InputStream = new MemoryStream(ReceivedMessage.Data);
		}

		public override StorageAttributes createErrorStorageAttributes(string reason)
		{
			// EDDate defaults to today's local date in yyyy-MM-dd form; UfebsGateMessage may
			// replace it with the document's own date.
			var attrs = new StorageAttributes
			{
				FileName = Filename,
				Reason = reason,
				LogFileName = null,
				EDDate = DateTime.Now.ToString("yyyy-MM-dd")
			};
			try
			{
				attrs.DocType = DocTypes.UNKNOWN;
				attrs.State = DocState.InvalidFormat;
			}
			catch (Exception)
			{
			}

			return attrs;
		}

		protected override void ClearSources()
		{
			CloseInputStream();
		}

		protected override string insertIntoErrorStorage(StorageAttributes attrs)
		{
			return ReceivedMessage?.Data != null
				? BeltatraStg.GateStorages.Error.Insert(ReceivedMessage.Data, attrs)
				: BeltatraStg.GateStorages.Error.Insert(FullFilename, attrs);
		}

		/// <summary>
		/// The logged size is the open stream's length if there is one, else the length of the
		/// received data.
		/// </summary>
		public override void ReportEnter()
			=> ObvezaLog.PrintFileName(LogMsgTypes.info, GateName, FullFilename, Resource.ralneVanLogFileProcessingStartedWithBytes, Filename + " (" + FullFilename + ")", InputStream?.Length ?? ReceivedMessage?.Data?.Length);
	}
}

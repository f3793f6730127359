/*
 * Adds per-file bookkeeping on top of MessageProcessor. Enter logs the start of a file with its
 * byte length, sets strOutFileName under the output path and activates the status. leave closes
 * the status with the result and logs the finish, so callers pair the two for each file.
 */
using System.IO;
using obveza.Logs;
using beltatra.Common.Tools;
using beltatra.Gate.Properties;

namespace beltatra.Gate
{
	public abstract class GateBase : MessageProcessor
	{
		protected string strOutFileName;
		protected string strMoveFName;

		protected GateBase(string gateName, GateComponentType componentType)
			: base(gateName, componentType) { }

		protected void Enter(string filename, int length)
		{
			printLogFileName(LogMsgTypes.info, filename, string.Format(Resource.ralneVanLogFileProcessingStartedWithBytes, filename, length));
			// strOutFileName stays null when no output path is set, so derived code has to check
			// it before writing.
			strOutFileName = _outPath != null ? Path.Combine(_outPath, filename) : null;

			Status.enter();
			UpdateStatus(UpdateStatusReason.Activate);
		}

		protected virtual void leave(string filename, bool bSuccess)
		{
			Status.leave(bSuccess);
			UpdateStatus(UpdateStatusReason.Deactivate);

			printLogFileName(LogMsgTypes.info, filename, string.Format(Resource.ralneVanLogFileProcessingFinished, filename));
		}
	}
}

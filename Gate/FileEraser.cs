/*
 * Deletes files with up to three attempts and logs under the action name given at construction.
 * DeleteFile skips missing files quietly. DeleteExistingFile first logs an overwrite warning and
 * can pause for the file to disappear on its own. Both end in deleteFile, which throws
 * ObvezaException after the third failed attempt.
 */
using obveza.Logs;
using obveza.Tools;
using beltatra.Gate.Properties;
using System;
using System.IO;
using System.Threading.Tasks;

namespace beltatra.Gate
{
    public class FileEraser
    {
        private readonly string _actionName;

        public FileEraser(string actionName)
        {
            _actionName = actionName;
        }

        public void DeleteFile(string strFileName)
        {
            if (string.IsNullOrEmpty(strFileName) || !File.Exists(strFileName))
                return;

            deleteFile(strFileName, Resource.ralneVanLogFileDeletingError, 3000);
        }

        public void DeleteExistingFile(string strFileName, bool pauseIfExists = false)
        {
            if (string.IsNullOrEmpty(strFileName) || !File.Exists(strFileName))
                return;

            if (pauseIfExists)
            {
                printLogFileName(LogMsgTypes.Warning, strFileName, string.Format(Resource.ralneVanLogOutputFileAlreadyExist, strFileName));
                // This blocks the calling thread for 5 seconds. If the file is gone after the
                // wait, nothing is deleted and the method returns.
                Task.Delay(5000).Wait();

                if (!File.Exists(strFileName))
                {
                    printLogFileName(LogMsgTypes.Warning, strFileName, string.Format(Resource.ralneVanLogOutputFileDisappeared, strFileName));
                    return;
                }
            }

            printLogFileName(LogMsgTypes.Warning, strFileName, string.Format(Resource.ralneVanLogOverwriteOutputFile, strFileName));
            deleteFile(strFileName, Resource.ralneVanLogFileOverwritingError, 5000);
        }
 
        /// <summary>
        /// The first attempt runs at once, and each retry waits delayBetweenAttempts ms first. For
        /// example, DeleteFile at 3000 ms waits about 6 s in total before it throws. Each failure
        /// is logged as a warning.
        /// </summary>
        private void deleteFile(string fileName, string errorMessageFormat, int delayBetweenAttempts)
        {
            var message = "";

            for (var i = 0; i < 3; ++i)
            {
                if (i > 0) Task.Delay(delayBetweenAttempts).Wait();

                try
                {
                    File.Delete(fileName);
                    return;
                }
                catch (Exception ex)
                {
                    message = string.Format(errorMessageFormat, fileName, $"{ex.Message}\n{ex.StackTrace}");
                    printLog(LogMsgTypes.Warning, message);
                }
            }

            // This is reached only when all three attempts fail, and the message comes from the
            // last attempt's exception.
            throw new ObvezaException(message);
        }

        protected void printLogFileName(LogMsgTypes msgtype, string fileName, string msg)
        {
            ObvezaLog.PrintFileName(msgtype, _actionName, fileName, msg);
        }

        protected void printLog(LogMsgTypes msgtype, string msg)
        {
            ObvezaLog.Print(msgtype, _actionName, msg);
        }
    }
}

/*
 * Runs a file move on a worker thread and stops waiting after a set number of seconds, reporting
 * the outcome as a code and a message. MoveFileWithWaiting starts the thread. MoveFile first
 * removes any existing target through DeleteExistingFile and then moves the file. Subclasses
 * supply the actual file-system calls through the three abstract hooks.
 */
using System;
using System.IO;
using System.Threading;

namespace beltatra.Gate.SAX;

public abstract class AFileTimeoutMover
{
    private readonly int _timeout; //Timeout in sec
    /// <summary>
    /// Pause in milliseconds before deleting an existing target. If the target disappears during
    /// the pause, no delete is attempted; 0 skips the pause.
    /// </summary>
    private readonly int _pauseDuplMilliseconds;

    protected AFileTimeoutMover(int timeout, int pauseDuplMilliseconds = 0)
    {
        _timeout = timeout;
        _pauseDuplMilliseconds = pauseDuplMilliseconds;
    }

    public Tuple<int, string> MoveFileWithWaiting(string fromFile, string toFile)
    {
        Tuple<int, string> result = null;
        // The lambda writes the captured result. It is read only after Join returns true, so it
        // holds the value the thread finished with.
        Thread thread = new Thread(() => { result = MoveFile(fromFile, toFile); });
        thread.Start();

        // For example, a timeout of 30 waits 30000 ms. If the thread has not finished by then it
        // is aborted where the runtime supports it, and the result code is 2.
        if (!thread.Join(_timeout * 1000))
        {
            try
            {
                thread.Abort();
            }
            catch (PlatformNotSupportedException)
            {
            }
            return new Tuple<int, string>(2, Properties.Resource.TimeoutSendLimit);
        }

        return result;
    }

    /// <summary>
    /// Result codes: 1 with an empty message on success; 2 for the listed file-system exceptions; 3
    /// for anything else. Each failure message starts with a space and carries the stack trace.
    /// </summary>
    private Tuple<int, string> MoveFile(string fileFrom, string fileTo)
    {
        try
        {
            DeleteExistingFile(fileTo);
            FileMove(fileFrom, fileTo);

            return Tuple.Create(1, "");
        }
        catch (Exception ex) when (ex is DirectoryNotFoundException or UnauthorizedAccessException or IOException
                                       or PathTooLongException)
        {
            return Tuple.Create(2, " " + ex.Message + "\n" + ex.StackTrace);
        }
        catch (Exception ex)
        {
            return Tuple.Create(3, " " + ex.Message + "\n" + ex.StackTrace);
        }
    }

    public void DeleteExistingFile(string strFileName)
    {
        if (string.IsNullOrEmpty(strFileName) || !FileExists(strFileName))
        {
            return;
        }

        if (_pauseDuplMilliseconds > 0)
        {
            Thread.Sleep(_pauseDuplMilliseconds);
            if (!FileExists(strFileName))
            {
                return;
            }
        }

        string strMessage = "";
        Exception innerException = null;
        // Three attempts, with a 3 s sleep before the second and third. With a 500 ms pause, a
        // locked file gets about 6.5 s before the method gives up.
        for (int i = 0; i < 3; i++)
        {
            if (i > 0)
            {
                Thread.Sleep(3000);
            }

            try
            {
                FileDelete(strFileName);
                return;
            }
            catch (Exception ex)
            {
                strMessage = ex.Message;
                innerException = ex;
            }
        }

        throw new GateSaxException(strMessage, innerException);
    }

    protected abstract void FileMove(string sourceFilename, string destFilename);

    protected abstract void FileDelete(string filename);

    protected abstract bool FileExists(string filename);
}

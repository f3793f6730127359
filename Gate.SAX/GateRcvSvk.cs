/*
 * Runs a receiving gate that pulls items from an SVK source, over HTTP or MQ as configured, and
 * passes each one through a temporary file. initialize creates the receiver, IsStartEnabled checks
 * the configuration and the output directory, start launches a GateThread running process, and
 * done closes the source before stopping that thread. process loops until the thread is
 * terminating. For each item it writes the bytes to the temp directory, sends INFO items to the
 * configured info directory and hands the rest to processData, then deletes the item from the
 * source and removes the temp file. Failed items go to error storage through copyToErr, and idle
 * or failed rounds pause for the refresh interval.
 */
using System;
using System.IO;

using syvelio.Ufebs;

using obveza.Logs;
using obveza.Tools;
using obveza.Transport;

using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Cfg.Helpers;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;
using beltatra.Transport;

namespace beltatra.Gate.SAX
{
  public class GateRcvSvk : GateBase
  {
    /// <summary>
    /// Created by initialize, read from by process and closed by done.
    /// </summary>
    protected IMessageReceiver sourceInc;

    private GateThread _receiver;

    /// <summary>
    /// Read under _receiverLock because start assigns the thread while process and done read it.
    /// </summary>
    private GateThread Receiver
    {
      get
      {
        lock(_receiverLock)
        {
          return _receiver;
        }
      }
    }

    private readonly object _receiverLock = new object();

    public GateRcvSvk() : base(Resource.gateLogReceivingFromSVK, GateComponentType.GateRcvSvk)
    {
      // IsStartEnabled refuses to start unless this directory exists.
      _outPath = Directories.Exchange.Rcv;
    }

    public override bool initialize()
    {
      try
      {
        // Any protocol other than Http falls through to the MQ receiver.
        if (beltatraCfg.Transport.Protocol == Protocol.Http)
        {
          sourceInc = MessageSourceCreator.CreateReceiver(InterfaceType.IncSVKHttp,
                                                          beltatraCfg.GatePrm.SvkParameters.httpAdrFrom(), beltatraCfg.GatePrm);
          printLog(LogMsgTypes.Info, Resource.gateLogSVKServerHTTP,
                   beltatraCfg.GatePrm.SvkParameters.httpAdrFrom());
        }
        else
        {
          sourceInc = MessageSourceCreator.CreateReceiver(InterfaceType.IncSVKMq,
                                                          beltatraCfg.GatePrm.SvkParameters.mqAdrFrom(), beltatraCfg.GatePrm);
          printLog(LogMsgTypes.Info, Resource.gateLogSVKServerHTTPReceive, beltatraCfg.GatePrm.SvkParameters.mqAdrFrom());
        }

        return true;
      }
      catch(Exception ex)
      {
        // A creation failure is logged in full, its message is kept in ErrorText, and false is
        // returned instead of the exception propagating.
        printLog(LogMsgTypes.Error, ex.ToString());
        ErrorText = ex.Message;
        return false;
      }
    }

    public override bool IsStartEnabled()
    {
      if(!beltatraCfg.Transport.UseSvkRcv)
      {
        printLog(LogMsgTypes.Info, Resource.gateStartNotAllowed);
        return false;
      }
      // Starting needs both the SVK receive flag and an existing output directory; a missing
      // directory is logged as an error.
      if(Directory.Exists(_outPath))
        return true;

      printLog(LogMsgTypes.Error, Resource.gateDirectoryUnaviable + _outPath);
      return false;
    }

    public override MessageRegistrar.RegistrarStatus start()
    {
      printLog(LogMsgTypes.Info, Resource.gateLogThreadStarting);
      lock(_receiverLock)
      {
        // The thread runs process; the lock pairs with the Receiver getter.
        _receiver = new GateThread(process, GateName);
      }
      return MessageRegistrar.RegistrarStatus.OK;
    }
    
    public override void done()
    {
      // The source is closed before the thread is stopped, and stop is given 3000. The
      // null-conditional calls let done run even if initialize or start never assigned these
      // fields.
      sourceInc?.Close();
      Receiver?.stop(3000);
      base.done();
    }

    protected void process()
    {
      // These locals live outside the loop so the catch block below can still see which item and
      // file were in hand when an exception hit.
      var need_stop = false;
      string filename = null;
      string full_filename = null;
      SourceItem item = null;
      do
      {
        var get_result = new GetMessageDataResult();
        try
        {
          var directory = Directories.Common.Tmp;

          // Reset on each round so a failure in the previous round does not carry its file name
          // into this one.
          need_stop = false;
          filename = null;
          full_filename = null;

          // Drains the source until GetNextItem returns null; get_result then tells whether the
          // queue was simply empty.
          while((item = sourceInc.GetNextItem(out get_result)) != null)
          {
            try
            {
              var data = item.Data;
              // A null payload is logged and deleted from the source so it is not fetched again.
              if(data == null)
              {
                var name = string.IsNullOrEmpty(item.Filename) ? Resource.Absent : item.Filename;
                printLog(LogMsgTypes.Error, Resource.gateLogDataIsNullWarning, item.Id, name);
                sourceInc.Delete(item);
                continue;
              }

              printLog(LogMsgTypes.Info, Resource.gateLogDataReceived, item.Id, data.Length);

              // An empty payload is logged and skipped; unlike the null case, no Delete is issued
              // here.
              if(data.Length == 0)
              {
                var name = string.IsNullOrEmpty(item.Filename) ? Resource.Absent : item.Filename;
                printLog(LogMsgTypes.Error, Resource.gateLogDataIsNullWarning, item.Id, name);
                continue;
              }

              // The name comes from Filename, or from Id when Filename is empty, with characters
              // rejected by ReplaceInvalidFileNameCharacters turned into "_".
              if(string.IsNullOrEmpty(item.Filename))
                filename = item.Id.ReplaceInvalidFileNameCharacters("_");
              else
                filename = item.Filename.ReplaceInvalidFileNameCharacters("_");

              printLogFileName(LogMsgTypes.Debug, filename,
                               string.Format(Resource.gateLogFilenameGenerated, filename));

              full_filename = Path.Combine(directory, filename);
              // The payload goes to the shared temp directory, so a later item with the same name
              // overwrites this file.
              File.WriteAllBytes(full_filename, data);
              Enter(filename, data.Length);

              // INFO items skip processData. They are moved to the info directory only when that
              // feature is enabled and its directory exists; otherwise they stay in temp and are
              // deleted below.
              if(item.Format == "INFO")
              {
                if(beltatraCfg.Transport.InfoEnabled && Directory.Exists(beltatraCfg.Transport.Info))
                {
                  strMoveFName = full_filename;
                  strOutFileName = Path.Combine(beltatraCfg.Transport.Info, filename);
                  printLog(LogMsgTypes.Info, Resource.gateLogInfoMessIsNotToHandle);
                  moveToOut();
                }

                // Clearing strMoveFName makes the later moveToOut call return true at once, so an
                // INFO item is not moved a second time.
                strMoveFName = null;
                // ничего не делаем
              }
              else
              {
                processData(full_filename);
              }

              // Checked before the item is finished, so on termination the item stays in the
              // source and its temp file is kept.
              if(Receiver.Terminating)
              {
                printLog(LogMsgTypes.Debug, Resource.gateLogMessHandlingTerminated);
                break;
              }

              // moveToOut acts only if both strMoveFName and strOutFileName are set at this point;
              // a false result pauses polling and leaves the item in the source.
              if(!moveToOut())
              {
                need_stop = true;
                break;
              }

              // Cleanup happens only after the output step returned true; clearing the names tells
              // the catch block that no item is in flight.
              sourceInc.Delete(item);
              delFile(full_filename);
              leave(filename, true);
              filename = null;
              full_filename = null;
            }
            finally
            {
              // Drops the payload reference after each item, whether it completed, was skipped or
              // threw.
              item.Data = null;
            }
          }
        }
        catch(Exception ex)
        {
          // Defaults to pausing. If a file name was already assigned, the item is copied to error
          // storage; when that works, it is removed from the source and from temp, and polling
          // resumes without a pause.
          need_stop = true;
          printLogFileName(LogMsgTypes.Error, filename, string.Format("{0}: {1}", filename, ex));
          Status.setError(ex.Message);
          if(!string.IsNullOrEmpty(filename))
          {
            need_stop = false;
            if(copyToErr(full_filename, ex))
            {
              sourceInc.Delete(item);
              delFile(full_filename);
            }
            else
            {
              need_stop = true;
            }
            // The e-mail is sent whether or not the error copy succeeded.
            sendErrorMessageOnEmail(Resource.gateLogMessHandlingError, makeErrString(filename, ex));
          }
        }

        // An empty queue, not only an error, also leads to the pause.
        if(item == null && get_result.NoNextMessage)
        {
          need_stop = true;

        }
        if(need_stop)
        {
          // Each outer step sleeps ten 100 ms slices and checks Terminating after each one, so the
          // pause lasts about RefreshInterval seconds. For example, 5 gives about five seconds,
          // and 0 or less still gives one second because the loop is a do-while.
          var sec = Convert.ToInt32(beltatraCfg.Transport.RefreshInterval);
          do
          {
            for(int i = 0; i < 10; i++)
            {
              System.Threading.Thread.Sleep(100);
              if(Receiver.Terminating)
                break;
            }
            sec--;
          } while(!Receiver.Terminating && sec > 0);
        }

      } while(!Receiver.Terminating);
    }

    protected virtual void processData(string filename)
    {
    }

    /// <summary>
    /// Returns false when the temp file is gone or the storage insert throws. Any failure while
    /// reading document details is ignored, and the file is still stored.
    /// </summary>
    protected virtual bool copyToErr(string full_filename, Exception e)
    {
      try
      {
        if(!File.Exists(full_filename))
          return false;

        var filename = Path.GetFileName(full_filename);
        // Reason joins the exception message and the inner exception message, e.g. "Bad format.
        // Root missing", or "Bad format. " when there is no inner exception; EDDate defaults to
        // today as yyyy-MM-dd.
        var sax_attrs = new StorageAttributes 
                        { 
                          FileName = filename, 
                          Reason = $"{e.Message}. {(e.InnerException != null ? e.InnerException.Message : "")}",
                          EDDate = DateTime.Now.ToString("yyyy-MM-dd")
                        };

        try
        {
          var doc_info = DocInquirer.GetFileInfo(full_filename);
          if(doc_info != null)
          {
            // A number is kept only if it is all digits and shorter than 10 characters, so
            // "123456789" passes and "1234567890" is dropped; the author must be exactly 10
            // digits.
            sax_attrs.EDNo = doc_info.strNumber != null && doc_info.strNumber.Length < 10 && doc_info.strNumber.IsDigits()
                               ? doc_info.strNumber
                               : null;
            if(doc_info.strDate != null && doc_info.strDate.IsDate())
            {
              sax_attrs.EDDate = doc_info.strDate;
            }
            sax_attrs.EDAuthor =
              doc_info.strAuthor != null && doc_info.strAuthor.Length == 10 && doc_info.strAuthor.IsDigits()
                ? doc_info.strAuthor
                : null;
            sax_attrs.DocType = doc_info.docType;
          }
          // Set only when GetFileInfo did not throw, since the empty catch skips it.
          sax_attrs.State = DocState.ErrorAccess;
        }
        catch(Exception)
        {
        }

        MessageProcessor.InsertIntoStorage(BeltatraStg.GateStorages.Error, full_filename, sax_attrs);
      }
      catch(Exception)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Copies strMoveFName to strOutFileName, replacing an existing target after a warning, then
    /// deletes the source file; returns true without doing anything when either name is null.
    /// </summary>
    private bool moveToOut()
    {
      if (strMoveFName == null || strOutFileName == null)
        return true;

      if(File.Exists(strOutFileName))
      {
        printLogFileName(LogMsgTypes.Warn, strOutFileName, string.Format(Resource.gateLogOverwriteFileWarning, strOutFileName));
        delExistFile(strOutFileName, false);
      }

      FileIoPatched.Copy(strMoveFName, strOutFileName, true);
      File.Delete(strMoveFName);

      printLogFileName(LogMsgTypes.Info, strOutFileName, string.Format(Resource.gateLogUploadFileInfo, strOutFileName));
      return true; 
    }

    /// <summary>
    /// Builds four CRLF-separated lines: the file name, "0000", an empty line and the exception
    /// message.
    /// </summary>
    private static string makeErrString(string filename, Exception er)
    {
      return string.Format("{0}\r\n{1}\r\n{2}\r\n{3}",
        filename, "0000", "", er.Message);
    }
  }
}

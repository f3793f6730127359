/*
 * Watches the Accept storage and, for each changed record holding a signed envelope, pushes
 * response states onto the matching requests in the Input storage. At startup, initialize collects
 * records left in ACC_PROC_ERROR or INP_PROC_STARTED and subscribes to change notifications. Each
 * notification is handed to a thread-pool task. That task, holding MainLock, first processes the
 * collected leftovers once and then every key marked 'c'. process loads the record, parses it, and
 * passes Esid documents to MonitorED. MonitorED reads the referenced request ids through
 * MonitoringItem and updates each request via ChangeRequestState and AddResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using syvelio.Ufebs;
using obveza.Logs;
using obveza.Transport;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Cfg;
using beltatra.Cfg.Helpers;
using beltatra.Stg;
using Resource = beltatra.Gate.SAX.Properties.Resource;

namespace beltatra.Gate.SAX;

public class GateMon : MessageProcessor
{
    protected readonly object MainLock = new object();
    /// <summary>
    /// Keys found at startup, waiting for the first change notification. They are processed and
    /// cleared inside OnAccept under MainLock.
    /// </summary>
    private readonly ArrayList arrKeys = new ArrayList();

    private readonly List<string> lstIdErr = new List<string>();

    // -----------------------------------
    // INITIALIZE 
    // -----------------------------------

    public GateMon()
        : base(Resource.gateMonName, GateComponentType.COMPONENT_MONITOR)
    {
        Status = new GateMonComponentStatus();
    }

    public override bool initialize()
    {
        // запустить на обработку "застрявшие" при предыдущем запуске сообщения
        string[] ids = BeltatraStg.Storages.Accept.Find(new beltatra.Stg.FilterAttributes(DocState.ACC_PROC_ERROR));
        // ACC_PROC_ERROR and INP_PROC_STARTED are the two states process accepts, so these keys
        // will be handled rather than skipped.
        arrKeys.AddRange(ids);

        ids = BeltatraStg.Storages.Accept.Find(new beltatra.Stg.FilterAttributes(DocState.INP_PROC_STARTED));
        arrKeys.AddRange(ids);

        StartMonitoring();

        return true;
    }

    public override bool IsStartEnabled()
    {
        return true;
    }

    public override MessageRegistrar.RegistrarStatus start()
    {
        printLog(LogMsgTypes.INFO, "Starting...");

        initialize();

        printLog(LogMsgTypes.VERB, Resource.gateStarted);

        Status.start();
        UpdateStatus(UpdateStatusReason.UpdateStatusReasonProcessChange);

        return MessageRegistrar.RegistrarStatus.REGISTRAR_OK;
    }

    public override bool init()
    {
        return true;
    }

    /// <summary>
    /// Paired with stopProc: Status.enter here and Status.leave there keep the in-progress count
    /// balanced, so every path that calls one must reach the other.
    /// </summary>
    protected void startProc(StorageAttributes attrs)
    {
        printLogFileName(LogMsgTypes.VERB, attrs.FileName,
            string.Format(Resource.gateLogMonStarting, attrs.FileName, attrs.RecId));

        Status.enter();
        UpdateStatus(UpdateStatusReason.UpdateStatusReasonProcessChange);
    }

    protected void stopProc(StorageAttributes attrs, bool bSuccess)
    {
        Status.leave(bSuccess);
        UpdateStatus(UpdateStatusReason.UpdateStatusReasonStatusChange);

        printLogFileName(LogMsgTypes.VERB, attrs.FileName,
            string.Format(Resource.gateLogMonFinishing, attrs.FileName, attrs.RecId));
    }


    /// <summary>
    /// Does nothing until Status reports Inited. The 3001 early return and every failure before
    /// startProc skip stopProc, which keeps the enter/leave calls balanced.
    /// </summary>
    protected void process(string key)
    {
        if (!Status.Inited)
        {
            return;
        }

        // Random name under the common temp directory, so concurrent runs do not share a scratch
        // file.
        string fname = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());

        StorageAttributes attrs = null;

        // make response
        bool bSuccess = true;

        try
        {
            BeltatraStg.GateStorages.Accept.SelectAttributes(key, out attrs);

            if (attrs == null)
            {
                throw new GateSaxException(string.Format(Resource.gateSelectAttributesFailedException, key));
            }

            if ((int)attrs.DocType == 3001)
            {
                return; // no response for responses
            }

            startProc(attrs);

            // Records in any other state are counted as a successful pass and left untouched.
            if (attrs.State is not (DocState.INP_PROC_STARTED or DocState.ACC_PROC_ERROR))
            {
                stopProc(attrs, true);
                return;
            }

            BeltatraStg.GateStorages.Accept.SelectFile(key, fname);

            if (!File.Exists(fname))
            {
                throw new GateSaxException(
                    string.Format(Resource.gateSelectFileFailedException, key));
            }

            // load xml for individual processing 
            var bytes = File.ReadAllBytes(fname);
            var doc = Utils.ParseSigEnvelope(bytes);
            File.Delete(fname);
            LoadErrID();

            // Only INP_PROC_STARTED records drive request updates. The state is then set to
            // ACC_PROC_ERROR first, so a failure before the next step leaves the record where
            // initialize will pick it up again.
            if (attrs.State == DocState.INP_PROC_STARTED)
            {
                if (doc is Esid esid)
                {
                    MonitorED(esid,
                        new MonitoringItem(RespStgName.rsStgFile, key, attrs.TimeStamp.ToString("dd.MM.yyyy HH:mm:ss"),
                            attrs.FileName));
                }

                ((IStorageAdapterForGates)BeltatraStg.GateStorages.Accept)
                    .UpdateState(key, DocState.ACC_PROC_ERROR); //need for repeat process in when proc error
            }

            // Reached only if nothing above threw. ACC_PROC_ERROR_REPEAT is outside the two
            // accepted states, so later notifications for this key pass through the skip branch.
            if (bSuccess)
            {
                ((IStorageAdapterForGates)BeltatraStg.GateStorages.Accept).UpdateState(key,
                    DocState.ACC_PROC_ERROR_REPEAT);
            }
        }
        catch (Exception x)
        {
            printLog(LogMsgTypes.CRITICAL, Resource.gateLogMessMonitoringError, key, x.ToString());
            bSuccess = false;
            Status.setError(x.Message);
        }

        // attrs is null when SelectAttributes found nothing. In that case startProc never ran, so
        // there is nothing to close.
        if (attrs != null)
        {
            stopProc(attrs, bSuccess);
        }
    }
    
    /// <summary>
    /// On any storage error the list is left empty rather than partly filled.
    /// </summary>
    private void LoadErrID()
    {
        try
        {
            lstIdErr.Clear();

            string[] arr = BeltatraStg.GateStorages.Input.FindInputErrors();

            if (arr != null && arr.Length > 0)
            {
                lstIdErr.AddRange(arr);
            }
        }
        catch (Exception er)
        {
            ObvezaLog.Print(LogMsgTypes.ERROR, "gateMon:LoadErrID", er.ToString());
            lstIdErr.Clear();
        }
    }

    private void StartMonitoring()
    {
        BeltatraStg.Storages.Accept.OnChanged += OnAcpChange;
    }
    
   // StorageNotifier onChanged синхронный для Accept, а мне надо асинхронно 
   private async void OnAcpChange(object sender, NotifyEventArgs notifyEvent)
   {
       // Runs the work on the thread pool, so the storage's synchronous notification returns
       // without waiting for the processing.
       await System.Threading.Tasks.Task.Run(() => OnAccept(notifyEvent));
   }
    private void OnAccept(NotifyEventArgs notifyEvent)
    {
        // Notifications can overlap, and the lock makes their processing run one at a time.
        // Leftover keys are therefore handled exactly once, before the first notification's own
        // keys.
        lock (MainLock)
        {
            if (arrKeys.Count > 0)
            {
                foreach (string key in arrKeys)
                {
                    process(key);
                }

                arrKeys.Clear();
            }

            // Keys and States are parallel arrays, and only entries whose state character is 'c'
            // are processed.
            for (int i = 0; i < notifyEvent.Keys.Length; i++)
            {
                if (notifyEvent.States[i] == 'c')
                {
                    process(notifyEvent.Keys[i]);
                }
            }
        }
    }

    

    private void MonitorED(ED ed, MonitoringItem item)
    {
        if (ed is not Esid)
        {
            return;
        }

        item.extractRefAttributes(ed);

        // A document may reference an initial ED, another ED, or both. Each reference found
        // updates its request with the same state and response text.
        if (item.initID != null)
        {
            ChangeRequestState(item.initID, item.state, item.respStr.Response);
        }

        if (item.refID != null)
        {
            ChangeRequestState(item.refID, item.state, item.respStr.Response);
        }

        if (item.lstRefID.Count > 0)
        {
            foreach (var refID in item.lstRefID)
            {
                ChangeRequestState(refID, item.state, item.respStr.Response);
            }
        }
    }

    /// <summary>
    /// Looks up Input records by author, date and number. With duplicates, records in INP_ERR are
    /// ignored. For example, with three matches of which two are not INP_ERR, both of those get
    /// ConflictEd. With exactly one non-INP_ERR match, that record alone gets the requested state.
    /// </summary>
    private void ChangeRequestState(EDRefID initialEdRefId, DocState state, string response)
    {
        var list = BeltatraStg.GateStorages.Input.SelectByEdRefId(
            initialEdRefId.EDAuthor, initialEdRefId.EDDate, initialEdRefId.EDNo);

        int cnt = list.Count;

        if (cnt > 1)
        {
            printLog(LogMsgTypes.ERROR, Resource.gateLogTwinMessagesFoundWarning, cnt,
                list.Count, initialEdRefId.EDNo, initialEdRefId.EDDate, initialEdRefId.EDAuthor);

            Dictionary<string, StorageAttributes> dict = new Dictionary<string, StorageAttributes>();

            foreach (var item in list)
            {
                if (item.State != DocState.INP_ERR)
                {
                    dict[item.RecId] = item;
                }
            }

            if (dict.Count != 1)
            {
                state = DocState.ConflictEd;
            }

            // If every duplicate is INP_ERR, the dictionary is empty and control falls through to
            // update all of them with the unchanged state.
            if (dict.Count > 0)
            {
                foreach (var input in dict.Values)
                {
                    AddResponse(input, state, response);
                }

                return;
            }
        }

        foreach (var input in list)
        {
            AddResponse(input, state, response);
        }
    }

    private void AddResponse(StorageAttributes attrs, DocState state, string response)
    {
        var inputState = attrs.State;
        // The enum ordering acts as progress: a request never moves back. For example, a request
        // already past RBK_BANK keeps its state, and only the response text is written.
        if (state < inputState)
        {
            state = inputState;
        }

        BeltatraStg.GateStorages.Input.UpdateState(attrs.RecId, state, response);
    }


    /// <summary>
    /// Collects, for one incoming ED, the storage key, receive time and file name for the response
    /// text. It also holds the request ids it refers to and the state those requests should take.
    /// </summary>
    private class MonitoringItem
    {
        internal EDRefID initID;
        internal EDRefID refID;
        internal List<EDRefID> lstRefID;
        internal DocState state;
        internal ResponseStr respStr;

        internal MonitoringItem(RespStgName stgName, string k, string strTime, string fname)
        {
            respStr = new ResponseStr();
            lstRefID = new List<EDRefID>();

            respStr.stgName = stgName;
            respStr.key = k;
            respStr.insTime = strTime;

            try
            {
                if (fname != null)
                {
                    // Semicolons in the file name become colons before being stored in the
                    // response.
                    fname = fname.Replace(';', ':');
                }

                respStr.fileName = fname;
            }
            catch
            {
                //ignore
            }
        }

        internal void extractRefAttributes(ED ed)
        {
            initID = null;
            refID = null;
            // Default state, kept for recognised types other than ED201. fillResponse lowers it to
            // UNDEFINED for any type it does not know.
            state = DocState.RBK_BANK;

            fillResponse(ed);

            // When both references point to the same ED, the second is dropped so that request is
            // updated once, not twice.
            if (initID != null && refID != null
                               && initID.EDNo == refID.EDNo
                               && initID.EDDate == refID.EDDate
                               && initID.EDAuthor == refID.EDAuthor)
            {
                refID = null;
            }
        }

        private void fillResponse(ED ed)
        {
            respStr.edNo = ed.EDNo;
            respStr.edDate = ed.EDDate;
            respStr.edAuthor = ed.EDAuthor;

            if (ed is ED201)
            {
                fillEd201Reponse(ed as ED201);
                return;
            }

            if (ed is ED501 ed501)
            {
                respStr.edType = DocTypes.Ed501;
                initID = ed501.InitialED;
                return;
            }

            if (ed is ED503 ed503)
            {
                respStr.edType = DocTypes.Ed503;
                initID = ed503.InitialED;
                return;
            }

            if (ed is ED505 ed505)
            {
                respStr.edType = DocTypes.Ed505;
                initID = ed505.EDRefID;
                return;
            }

            if (ed is ED507 ed507)
            {
                respStr.edType = DocTypes.Ed507;
                initID = ed507.EDRefID;
                return;
            }

            if (ed is ED508 ed508)
            {
                respStr.edType = DocTypes.Ed508;
                initID = ed508.EDRefID;
                return;
            }

            if (ed is ED514 ed514)
            {
                respStr.edType = DocTypes.Ed514;
                initID = ed514.InitialED;
                return;
            }

            if (ed is ED515 ed515)
            {
                respStr.edType = DocTypes.Ed515;
                initID = ed515.EDRefID;
                return;
            }
            
            if (ed is ED541 ed541)
            {
                respStr.edType = DocTypes.Ed541;
                initID = ed541.InitialED;
                refID = ed541.EDRefID;
                return;
            }
            
            if (ed is ED574 ed574)
            {
                respStr.edType = DocTypes.Ed574;
                initID = ed574.InitialED;
                return;
            }
            
            if (ed is ED598 ed598)
            {
                respStr.edType = DocTypes.Ed598;
                refID = ed598.EDRefID;
                return;
            }
            
            state = DocState.UNDEFINED;
        }

        private void fillEd201Reponse(ED201 ed201)
        {
            respStr.edType = DocTypes.Ed201;
            refID = ed201.EDRefID; // EDRefIDcan only appear in sigEnvelope_201_ResponseBody

            // PAY_ACCEPTED unless the control code is one of the three values below, each of which
            // maps to its own state.
            state = DocState.PAY_ACCEPTED;

            if (ed201.CtrlCode == "2999")
            {
                state = DocState.BlockedDocCode;

            }
            else if (ed201.CtrlCode == "2900")
            {
                state = DocState.RBK_BANK;
            }
            else if (ed201.CtrlCode == "1100")
            {
                state = DocState.ConflictEd;
            }
        }

    }
}

/*
 * Turns a message received through a gate into a storage record and can then unload its file. One
 * constructor takes the source message's input stream and whether unloading copies or moves. The
 * other records only a data file path. deserializeEd must run before Save, because Save reads the
 * document's type, number, date and author from Ed. Save inserts the stream or the file with those
 * attributes and marks the message as stored; Unload then copies or moves the file through the
 * assigned Unloader.
 */
using System.Diagnostics;
using System.IO;


using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.Unloading;
using beltatra.Stg;

namespace beltatra.Gate.SAX
{
    public class ChkGateProcessedMessage : AProcessedMessage
    {
        #region Поля 

        private bool _inStorage;

        readonly Stream _sourceStream;
        /// <summary>
        /// true - копировать исходный файл, false - переместить исходный файл
        /// </summary>
        readonly bool _copySource;
        
        public override bool InStorage => _inStorage;

        public ED Ed { get; private set; }
        public IPrimaryUnloader Unloader { get; set; } 
        public string ProcessedFilename { get; set; }
        public IAdditionalUnloader NotificationsUnloader { get; set; }
        public bool NeedPostprocessing { get; set; }

        #endregion

        readonly EDSerializer EdSerializer = new EDSerializer();

        public ChkGateProcessedMessage(string gateName, UfebsGateMessage sourceMessage, bool copySource)
            : base(gateName, sourceMessage.Filename)
        {
            ProcessedFilename = sourceMessage.FullFilename;
            _sourceStream = sourceMessage.InputStream;
            _copySource = copySource;
        }

        /// <summary>
        /// This constructor leaves _sourceStream null and _copySource false. Save therefore inserts
        /// the file at dataFilename, and Unload moves rather than copies.
        /// </summary>
        public ChkGateProcessedMessage(string gateName, UfebsGateMessage sourceMessage, string dataFilename)
            : base(gateName, sourceMessage.Filename)
        {
            ProcessedFilename = dataFilename;
        }

        public ED deserializeEd(Stream edStream)
        {
			// A null stream returns null and leaves any earlier Ed unchanged.
			if(edStream == null)
				return null;
            Ed = (ED)EdSerializer.Deserialize(edStream);
            return Ed;
        }

        public override void Save(IStorage storage)
        {
            StorageAttributes docAttrs = storage.CreateAttributes();
            
            docAttrs.FileName = SourceFilename;
            docAttrs.DocType = Ed.edType;
            docAttrs.EDNo = Ed.EDNo;
            docAttrs.EDDate = Ed.EDDate;
            docAttrs.EDAuthor = Ed.EDAuthor;
            docAttrs.PartInfo = null;
            
            // AcceptTime is local time formatted as day.month.year with a 24-hour clock.
            docAttrs.NSI = DocType.IsNSI(Ed.edType);
            docAttrs.AcceptTime = System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
            // GateMon picks up accepted documents in this state to mark the requests they answer.
            docAttrs.State = DocState.INP_PROC_STARTED;

            // ED503 and ED514 copy the number, date and author of their initial document when one
            // is present. ED541 fills PartInfo. Every other type keeps PartInfo null and leaves
            // the initial-document fields unset.
            switch( Ed )
            {
                case ED503 ed503:
                    if (ed503.InitialED != null)
                    {
                        docAttrs.InitialEdEdNo = ed503.InitialED.EDNo;
                        docAttrs.InitialEdEdDate = ed503.InitialED.EDDate;
                        docAttrs.InitialEdEdAuthor = ed503.InitialED.EDAuthor;
                    }
                    break;
                case ED514 ed514:
                    if (ed514.InitialED != null)
                    {
                        docAttrs.InitialEdEdNo = ed514.InitialED.EDNo;
                        docAttrs.InitialEdEdDate = ed514.InitialED.EDDate;
                        docAttrs.InitialEdEdAuthor = ed514.InitialED.EDAuthor;
                    }
                    break;
                case ED541 ed541:
                    docAttrs.PartInfo = ed541.PartInfoString;
                    break;
            }
            
            string idInStorage;
            // The stream takes precedence over the file path. If there is neither a stream nor a
            // path, Save throws and InStorage stays false.
            if( _sourceStream != null )
            {
                idInStorage = storage.Insert(_sourceStream, docAttrs);
            }
            else
            {
                if( string.IsNullOrEmpty(ProcessedFilename) )
                    throw new GateSaxException("Record was not put in storage!");

                idInStorage = storage.Insert(ProcessedFilename, docAttrs);
            }
            // This is set only after Insert returns, so a failed insert leaves InStorage false.
            _inStorage = true;
            ObvezaLog.PrintFileName(LogMsgTypes.Trace, GateName, SourceFilename, Properties.Resource.gateLogFileReceived, SourceFilename, idInStorage);
        }

        internal void Unload()
        {
            // Unload silently does nothing when there is no path, the file is missing, or no
            // unloader is assigned.
            if( string.IsNullOrEmpty(ProcessedFilename) == true ||
                File.Exists(ProcessedFilename) == false ||
                Unloader == null )
                return;

            if( _copySource == true )
            {
                Unloader.Copy(SourceFilename, ProcessedFilename);
            }
            else
            {
                Unloader.Move(SourceFilename, ProcessedFilename);
            }

        }
    }
}

/*
 * Wraps one file's processing data, and optionally its ED document. Save inserts into storage
 * either the existing signature envelope or the serialized ED, then writes the returned id back
 * into the processing data; InStorage reports that id. UpdateStatus changes the state of the
 * record with that id. MakeSigEnvelope builds an envelope from the serialized ED, so calling it
 * before Save makes Save store the envelope instead. Without an ED, Save and MakeSigEnvelope do
 * nothing.
 */
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Gate.Extensions;
using beltatra.Stg;

namespace beltatra.Gate.ProcessingData
{
	public class ClientProcessedMessage: AProcessedMessage
	{
        private readonly ED _ed;

		public MessageProcessingData ProcessingData	{ get; protected set; }
		/// <summary>
		/// Becomes true once Save has set IdInStorage; it is false when ProcessingData is null.
		/// </summary>
		public override bool InStorage				=> ProcessingData?.IdInStorage != null;
		public DocInfo DocInfo						=> ProcessingData.DocInfo;


		/// <summary>
		/// This constructor leaves _ed null, so Save and MakeSigEnvelope return without doing
		/// anything.
		/// </summary>
		public ClientProcessedMessage( string gateName, MessageProcessingData processingData ) : base(gateName, processingData.SourceFilename)
		{
			ProcessingData	= processingData;
		}

		public ClientProcessedMessage( string gateName, ED ed, MessageProcessingData processingData ) : base( gateName, processingData.SourceFilename )
		{
            _ed = ed;
			ProcessingData	= processingData;
		}

		public override void Save( IStorage storage )
		{
			if( _ed == null )
				return;

			var attributes	= new StorageAttributes();

			attributes.FileName         = ProcessingData.SourceFilename;
			attributes.DocType          = _ed.edType;
			attributes.State            = DocState.Saved;
			attributes.Source           = DocSource.InitUFEBS;
			attributes.EDNo             = DocInfo.strNumber;
			attributes.EDDate           = DocInfo.strDate;
			attributes.EDAuthor         = DocInfo.strAuthor;
			attributes.WorkplaceNumber  = ProcessingData.WorkplaceNumber;

			// An envelope made earlier by MakeSigEnvelope takes priority; otherwise the ED is
			// serialized here and the stream is disposed after the insert.
			if( ProcessingData.SigEnvelope == null )
            {
                using(var edStream = new EDSerializer().Serialize(_ed))
                    ProcessingData.IdInStorage = storage.Insert(edStream, attributes);
            }
			else
				ProcessingData.IdInStorage	= storage.Insert( ProcessingData.SigEnvelope, attributes );

			ObvezaLog.PrintFileName( LogMsgTypes.Info, GateName, ProcessingData.SourceFilename, Properties.Resource.gateRecordInserted, ProcessingData.SourceFilename, ProcessingData.IdInStorage );
		}

		/// <summary>
		/// Relies on the id set by Save. Only Control and State are filled in the attributes passed
		/// to storage.
		/// </summary>
		public virtual void UpdateStatus( IStorage storage, DocState newState )
		{
			var attributes	= new StorageAttributes();

			attributes.Control	= true;
			attributes.State	= newState;

			storage.UpdateAttributes( ProcessingData.IdInStorage, attributes );
		}

		public void MakeSigEnvelope()
		{
			if( _ed == null )
				return;

			using var edStream = new EDSerializer().Serialize(_ed);
            ProcessingData.SigEnvelope = Utils.MakeSigEnvelope(edStream.ToArray());
			ObvezaLog.Print( LogMsgTypes.Notice, GateName, string.Format( Properties.Resource.CreateSigEnvelope, ProcessingData.SourceFilename ) );
		}
	}
}

/*
 * Carries the state of one source file while it is processed: file name, document info, origin,
 * and values derived from them, namely the envelope type, the reference id and the sender address.
 * The storage id and the signature envelope are filled in later. FinalEncoding defaults to
 * Windows-1251.
 */
using System.Net.Mail;
using System.Text;
using syvelio.Ufebs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Envelope;
using beltatra.Cfg.ConfigMappers;
using obveza.Tools;

namespace beltatra.Gate.ProcessingData
{
	public class MessageProcessingData
	{
		static readonly Encoding		_win1251	= Encoding.GetEncoding( 1251 );

		private string _workplaceNumber;

		public readonly DocTypes		EnvelopeType;

		public string		SourceFilename	{ get; }
		public DocInfo DocInfo		{ get; }
		public EDRefID		EdRefId		{ get; }
		public DocSource	DocSource	{ get; }

		public string			IdInStorage	{ get; set; }
		public SigEnvelope		SigEnvelope	{ get; set; }
		
		public string WorkplaceNumber
		{
			get => _workplaceNumber;
			internal set
			{
				// Null and empty are both stored as an empty string, and From is left unchanged.
				if (string.IsNullOrEmpty(value))
				{
					_workplaceNumber = string.Empty;
					return;
				}

				_workplaceNumber = value;
				// Keeps the sender address's workplace number in step with this property.
				if (From != null)
					From.WPNumber = _workplaceNumber;
			}
		}

		public SoapAddress From { get; private set; }

		public Encoding FinalEncoding { get; set; } = _win1251;

		public MessageProcessingData( string filename, DocInfo docInfo, DocSource source )
		{
			SourceFilename  = filename;
			DocInfo = docInfo;
			DocSource = source;
			// OperUFEBS gives OperUFEBSEnvelope; every other source gives InitUFEBSEnvelope.
			EnvelopeType = source == DocSource.OperUFEBS
						   ? DocTypes.OperUFEBSEnvelope
						   : DocTypes.InitUFEBSEnvelope;

			// With no DocInfo, EdRefId and From stay null, so setting WorkplaceNumber later does
			// not update any address.
			if (DocInfo == null) 
				return;

			EdRefId = new EDRefID
					  {
						  EDNo = DocInfo.strNumber,
						  EDDate = DocInfo.strDate,
						  EDAuthor = DocInfo.strAuthor
					  };

			From = new SoapAddress(beltatraCfg.Envelope.From);
		}

		public MessageProcessingData(string filename, DocInfo docInfo, DocSource source, string workplaceNumber)
			: this(filename, docInfo, source)
		{
			// The setter runs after the chained constructor has built From, so the number reaches
			// From as well.
			WorkplaceNumber = workplaceNumber;
		}
    }
}

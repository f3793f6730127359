/*
 * Wraps signed electronic documents in signature envelopes and unwraps them for gate processing.
 * One constructor starts from a raw incoming message and records its stream encoding. The other
 * takes the first stage's result, reads the whole document, builds an envelope from those bytes
 * and makes the envelope's serialized form the new source stream. parseSigEnvelope does the
 * reverse: it loads the envelope from the source stream, checks the authorization code, and
 * rebuilds the processing data from the extracted document.
 */
using obveza.Ufebs.Envelope;
using obveza.Logs;
using syvelio.Ufebs;
using obveza.Ufebs.Enums;
using System;
using System.Security.Cryptography;
using System.IO;
using obveza.Ufebs;
using beltatra.Gate.ProcessingData;

namespace beltatra.Gate.SAX {
    /// <summary>
    /// Класс для заполнения сообщения данными после распаковки КД из ЭД.
    /// </summary>
    public class SigEnvelopeProcessedMessage: UfebsGateProcessedMessage {
        public SigEnvelope Envelope { get; private set; }
        /// <summary>
        /// Конструктор на основе входящего сообщения
        /// </summary>
        /// <param name="sourceMessage">Входящее сообщение</param>
        public SigEnvelopeProcessedMessage(UfebsGateMessage sourceMessage, DocInfo edInfo) : base(sourceMessage, new MessageProcessingData(((ASourceGateMessage)sourceMessage).Filename, edInfo, DocSource.SignedEd)) {
            ProcessingData.FinalEncoding = BaseDocInquirer.GetStreamEncoding(((ASourceGateMessage)sourceMessage).InputStream);
        }
        /// <summary>
        /// Конструктор на основе результатов прохождения предыдущего конвейера этапа шлюза
        /// </summary>
        /// <param name="parentMessage">Сообщение, полученное в результате прохождения предыдущего конвейера этапа шлюза.</param>
        public SigEnvelopeProcessedMessage(EdProcessedMessage parentMessage) : base(parentMessage) {
            // The parent's stream is kept as the document stream before SourceStream is replaced
            // by the envelope below.
            EdStream = SourceStream;

            SourceStream.Seek(0, SeekOrigin.Begin);
            byte[] bufEd = new byte[SourceStream.Length];
            SourceStream.Read(bufEd, 0, (int)SourceStream.Length);

            ProcessingData.SigEnvelope = Utils.MakeSigEnvelope(bufEd);
            SourceStream = Utils.MakeSigEnvelopeStream(ProcessingData.SigEnvelope);
            // Rewound so the next stage reads the envelope from its start.
            SourceStream.Seek(0, SeekOrigin.Begin);
            ObvezaLog.Print(LogMsgTypes.Info, GateName, string.Format(beltatra.Gate.Properties.Resource.CreateSigEnvelope, ProcessingData.SourceFilename));
        }
        public void parseSigEnvelope(IAuthorizationCodeController kaChecker ) {
            Envelope = new SigEnvelope();
            EdStream =  new MemoryStream();
            // The check and the document info below both read EdStream, so it is attached as the
            // envelope's object before loading.
            Envelope.Object = EdStream;
            Envelope.Load(SourceStream);
            // The cast holds because EdStream was just set to a MemoryStream.
            kaChecker.checkKA(((MemoryStream)EdStream).ToArray(),Envelope.KA);

            DocInfo edInfo = DocInquirer.GetStreamInfo(EdStream);
            // Only the source filename carries over; the document info now comes from the
            // unwrapped document.
            ProcessingData = new MessageProcessingData(ProcessingData.SourceFilename, edInfo, DocSource.SignedEd);
        }
    }
}

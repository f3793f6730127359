/*
 * Sends stored messages that the operator selected. For each storage key it reads the attributes
 * and data, shows a review form, and on confirmation marks the record as being sent and registers
 * it for processing. Dispatch loops over the keys and DispatchItem handles one record. The private
 * Dispatch overload routes the stream either to envelope verification or to review and signing.
 * _lastEdNo, _sentEdNo and _sentAgainQuantity carry state from the per-item steps to captions and
 * to the final summary.
 */
using syvelio.Ufebs;
using beltatra.Cfg.Helpers;
using beltatra.Common;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.Gate;
using beltatra.Gate.ProcessingData;
using beltatra.Stg;
using System;
using System.IO;
using System.Windows.Forms;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Envelope;
using obveza.Logs;
using obveza.Common.Ui.Forms;
using obveza.Sign;
using obveza.Tools;

namespace beltatra.Oper.EdSending
{
    public class EdSendingController
    {
        /// <summary>
        /// Taken from the exchange send directory once, at construction; it is the target folder
        /// for the envelope producer and for the logged file path.
        /// </summary>
        private readonly string _outDir;
        private readonly string _applicationTitle;
        /// <summary>
        /// Counts items sent in the current batch whose Control flag was already set and which the
        /// operator chose to process again; reset in Dispatch, incremented in DispatchItem, read by
        /// ShowSendingReport.
        /// </summary>
        private int                 _sentAgainQuantity;
        /// <summary>
        /// Holds the EDNo of the most recently read message. It is used for captions while that
        /// message is processed.
        /// </summary>
        private string              _lastEdNo = string.Empty;
        /// <summary>
        /// The EDNo of the most recently sent message, the number in the single-message summary.
        /// </summary>
        private string              _sentEdNo = string.Empty;

        public EdSendingController(string applicationTitle)
        {
            _outDir = Directories.Exchange.Snd;
            _applicationTitle = applicationTitle;
        }

        /// <summary>
        /// Outcome of one item. Failed lets the operator decide whether to go on, Stopped (the form
        /// was cancelled) ends the batch at once, and Skipped simply moves on.
        /// </summary>
        private enum SendResult
        {
            Skipped,
            Sent,
            Failed,
            Stopped
        }

        /// <summary>
        /// Processes keys in order and counts only Sent results. A failure on any but the last item
        /// asks whether to continue, and No breaks the loop; Stopped breaks without asking. For
        /// example, with 3 keys where the second fails and the operator answers No, the third is
        /// never read and the report says how many of 3 were sent.
        /// </summary>
        public void Dispatch(string[] selectedKeys)
        {
            try
            {
                var selectedQuantity = selectedKeys.Length;
                var sentMessageQuantity = 0;
                // Per-batch state must start clean, since the summary depends on
                // _sentAgainQuantity.
                _lastEdNo = string.Empty;
                _sentAgainQuantity = 0;

                for (var i = 0; i < selectedQuantity; i++)
                {
                    var sendResult = DispatchItem(selectedKeys[i]);
                    if (sendResult == SendResult.Failed)
                    {
                        // Nothing remains after the last item, so there is no point asking whether
                        // to continue.
                        if (i >= selectedQuantity - 1) 
                            continue;
                        if (MsgBox.Show(Properties.Resources.ofMessSendingQuestion, _applicationTitle,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            continue;
                        break;
                    }
                    else if (sendResult == SendResult.Sent)
                        sentMessageQuantity++;
                    else if (sendResult == SendResult.Stopped)
                        break;
                }

                // An empty selection produces no report; otherwise the selected count, not the
                // processed count, is reported even if the loop broke early.
                if (selectedQuantity > 0)
                    ShowSendingReport(selectedQuantity, sentMessageQuantity);
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, Properties.Resources.ofNullAttrErrAction);
            }
        }

        /// <summary>
        /// Chooses the summary text from the sent count and the resent count. Example: 3 selected,
        /// 2 sent, 1 of them resent. The count is neither 0 nor 1, and the resent count is neither
        /// 0 nor equal to 2, so the full report gets 3, 2 and 1. If both sent items had been
        /// resent, the "resent" plural text would be used instead.
        /// </summary>
        private void ShowSendingReport(int selectedQuantity, int sentQuantity)
        {
            string message;
            if (sentQuantity == 0)
                message = Properties.Resources.ofMessNotSent;
            else if ((sentQuantity == 1) && (_sentAgainQuantity == 0))
                message = string.Format(Properties.Resources.ofMessageSentReport, _sentEdNo);
            else if ((sentQuantity == 1) && (_sentAgainQuantity > 0))
                message = string.Format(Properties.Resources.ofMessageReSentReport, _sentEdNo);
            else if ((sentQuantity > 0) && (_sentAgainQuantity == 0))
                message = string.Format(Properties.Resources.ofMessagesSentReport, sentQuantity.ToString(), selectedQuantity.ToString());
            else if (sentQuantity > 0 && sentQuantity == _sentAgainQuantity)
                message = string.Format(Properties.Resources.ofMessagesReSentReport, sentQuantity.ToString(), selectedQuantity.ToString()); 
            else
                message = string.Format(Properties.Resources.ofMessagesSentFullReport, selectedQuantity.ToString(), sentQuantity.ToString(), _sentAgainQuantity.ToString());
            MsgBox.Show(message, _applicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Checks run in a fixed order: attributes must exist, the record must not be Blocked, an
        /// already controlled record needs the operator's consent, a missing file name is
        /// generated, and the data must be non-empty. Storage is updated and the message registered
        /// only after the inner Dispatch returns Sent. Every other outcome returns earlier with the
        /// stored attributes unchanged, including a freshly generated file name.
        /// </summary>
        private SendResult DispatchItem(string strKey)
        {
            var isReprocessing = false;

            BeltatraStg.Storages.Input.SelectAttributes(strKey, out var attrs);
            if (attrs == null)
            {
                ErrorBox.Show(Properties.Resources.ofNullAttrErrAction, string.Format(Properties.Resources.ofNullAttrErrText, strKey));
                return SendResult.Failed;
            }

            // Must be set before the inner Dispatch runs, because that method and the envelope
            // helpers build their captions from _lastEdNo.
            _lastEdNo = attrs.EDNo;
            var caption = string.Format(Properties.Resources.ofMessProcessingCaption, attrs.EDNo);
            
            if (attrs.State == DocState.Blocked)
            {
                MsgBox.Show(string.Format(Properties.Resources.ofMessProcessingDisabledText, attrs.EDNo),
                    _applicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return SendResult.Failed;
            }

            if (attrs.Control)
            {
                if (MsgBox.Show(string.Format(Properties.Resources.ofMessReProcessingQuestion, attrs.EDNo),
                    _applicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    isReprocessing = true;
                else
                    return SendResult.Skipped;
            }

            // The generated name is kept only in memory here; it reaches storage through
            // UpdateAttributes below, so it is saved only for a sent item.
            if (attrs.FileName.Length == 0)
            {
                attrs.FileName = OperForm.MakeFileName(attrs.EDAuthor, attrs.EDDate, attrs.EDNo);
                ObvezaLog.PrintFileName(LogMsgTypes.Success, caption, attrs.FileName, string.Format(Properties.Resources.ofSetFileNameReport, attrs.FileName));
            }

            SigEnvelope messageEnvelope = null;
            string filePath;
            DocInfo info;
            // The stream is disposed at the end of this block, so everything that reads it,
            // including envelope creation, has to happen inside.
            using (var inputStream = BeltatraStg.Storages.Input.SelectData(strKey))
            {
                if (inputStream == null || inputStream.Length == 0)
                {
                    ErrorBox.Show(caption, string.Format(Properties.Resources.ofMessNotFoundError, strKey));
                    return SendResult.Failed;
                }

                // A Sent result for a message of type MessOfDispatch leaves messageEnvelope null,
                // as does an input that already was an envelope.
                var sendResult = Dispatch(inputStream, attrs.FileName, out messageEnvelope);
                if (sendResult != SendResult.Sent)
                    return sendResult;
            }

            filePath = Path.Combine(_outDir, attrs.FileName);

            // Setting Control means that a later dispatch of the same key will ask the
            // reprocessing question.
            attrs.State = DocState.Sending;
            attrs.Control = true;
            BeltatraStg.Storages.Input.UpdateAttributes(strKey, attrs);

            info = new DocInfo
            {
                docType = attrs.DocType,
                strNumber = attrs.EDNo,
                strDate = attrs.EDDate,
                strAuthor = attrs.EDAuthor
            };

            // The storage key and the envelope travel with the registered message.
            var messageData = new MessageProcessingData(attrs.FileName, info, attrs.Source, attrs.WorkplaceNumber)
            {
                IdInStorage = strKey,
                SigEnvelope = messageEnvelope
            };

            RalneVan.InputRegistrator.registerMessage(messageData);
                    
            var msg = string.Format(Properties.Resources.ofFileProcessingStartedReport, filePath);

            // повторная обработка
            if (isReprocessing)
            {
                msg += Properties.Resources.ofRepeated;
                _sentAgainQuantity++;
            }
            
            ObvezaLog.Print(LogMsgTypes.Success, caption, msg);
            // Overwritten on each sent item, so after a batch with one sent message it holds that
            // message's number for the summary.
            _sentEdNo = attrs.EDNo;
            return SendResult.Sent;
        }

        /// <summary>
        /// Detects the stream type and maps the form result: Yes gives Sent, Cancel gives Stopped,
        /// and any other result gives Skipped. Each of these is logged. Any exception, including a
        /// failed signature check, becomes Failed and is shown in an error box.
        /// </summary>
        private SendResult Dispatch(Stream dataStream, string messageFilename, out SigEnvelope messageEnvelope)
        {
            messageEnvelope = null;
            try
            {
                var docType = BaseDocInquirer.GetStreamType(dataStream);

                // This type is treated as sent immediately, with no form, no log entry and no
                // envelope.
                if (docType == DocTypes.MessOfDispatch)
                    return SendResult.Sent;

                // Input that already is an envelope is verified and shown, not signed again.
                var isSigEnvelope = (docType == DocTypes.Envelope);

                var dialogResult = isSigEnvelope 
                    ? DispatchSigEnvelope(dataStream, messageFilename)
                    : DispatchEd(dataStream, messageFilename, docType, out messageEnvelope);

                var caption = string.Format(Properties.Resources.ofMessProcessingCaption, _lastEdNo);

                if (dialogResult != DialogResult.Cancel)
                {
                    if (dialogResult == DialogResult.Yes)
                    {
                        if (isSigEnvelope)
                            ObvezaLog.PrintFileName(LogMsgTypes.Success, caption, messageFilename, Properties.Resources.OperatorSentEM);
                        else
                            ObvezaLog.PrintFileName(LogMsgTypes.Success, caption, messageFilename, Properties.Resources.OperatorSignedAndSentEM);
                        return SendResult.Sent;
                    }
                }
                else
                {
                    ObvezaLog.PrintFileName(LogMsgTypes.Success, caption, messageFilename, Properties.Resources.OperatorStoppedSending);
                    return SendResult.Stopped;
                }

                ObvezaLog.PrintFileName(LogMsgTypes.Success, caption, messageFilename, Properties.Resources.OperatorSkippedEM);
                return SendResult.Skipped;
            }
            catch (Exception ex)
            {
                ErrorBox.Show(string.Format(Properties.Resources.ofMessProcessingCaption, _lastEdNo), ex.Message);
                return SendResult.Failed;
            }
        }
        /// <summary>
        /// Builds the review report from the stream, then rewinds it because the transform has read
        /// it and the envelope producer must start from the beginning. The produced envelope is
        /// handed back only when the operator confirms with Yes.
        /// </summary>
        private DialogResult DispatchEd(Stream dataStream, string messageFilename, DocTypes docType, out SigEnvelope messageEnvelope)
        {
            var report = new ListedReport();
            var reportWriter = new ListedReportWriter(report);
            GenerateReports.TransformStream(dataStream, docType, reportWriter);
            dataStream.Seek(0, SeekOrigin.Begin);

            var sigEnvelopeProducer = new SigEnvelopeProducer(dataStream, _lastEdNo, messageFilename, Path.Combine(_outDir, messageFilename));
            var form = new EdSendingControlForm(new EdSendingViewModel(report, sigEnvelopeProducer));
            var dialogResult = form.ShowDialog();

            messageEnvelope = dialogResult == DialogResult.Yes
                ? sigEnvelopeProducer.MessageEnvelope
                : null;

            return dialogResult;
        }
        /// <summary>
        /// Unpacks the envelope's content into one temporary file and its KA bytes into another,
        /// checks the signature over them, and adds a verification page to the report. Only then is
        /// the report shown, with no producer because nothing needs signing.
        /// </summary>
        private DialogResult DispatchSigEnvelope(Stream dataStream, string messageFilename)
        {
            var report = new ListedReport();
            var reportWriter = new ListedReportWriter(report);

            var tempFilePath = Path.Combine(Directories.Common.Tmp, "object_" + Path.GetRandomFileName() + ".tmp");
            var signFilePath = Path.Combine(Directories.Common.Tmp, "sign_" + Path.GetRandomFileName() + ".tmp");

            using (var tempFile = new TempFile(signFilePath))
            using (var tempFile2 = new TempFile(tempFilePath))
            {
                CertInfo SenderCert;
                // The content file is written and closed by this block before the signature check
                // opens it by path.
                using (var writeSign = new FileStream(tempFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    //Загружаем КА
                    var sigEnvelope = new SigEnvelope(writeSign);
                    sigEnvelope.Load(dataStream);
                    //Загружаем ЭС
                    writeSign.Seek(0, SeekOrigin.Begin);
                    var messageType = BaseDocInquirer.GetStreamType(writeSign);
                    GenerateReports.TransformStream(writeSign, messageType, reportWriter);
                    File.WriteAllBytes(signFilePath, sigEnvelope.KA);
                }

                ObvezaSign.Sign.Check(tempFilePath, signFilePath, out SenderCert);
                MakeKaVerifiedReportPage(messageFilename, SenderCert, reportWriter);
                // The last fragment is the KA page just added, so its text is what gets logged.
                ObvezaLog.PrintFileName(LogMsgTypes.Success, string.Format(Properties.Resources.ofMessProcessingCaption, _lastEdNo), messageFilename, report.Fragments[report.Fragments.Count - 1].ToString());
            }

            var form = new EdSendingControlForm(new EdSendingViewModel(report, null));
            return form.ShowDialog();
        }

        /// <summary>
        /// Differs from MakeKaGeneratedReportPage only in the first row, which says the KA was
        /// verified rather than generated.
        /// </summary>
        internal static void MakeKaVerifiedReportPage(string messageFilename, CertInfo senderCerificateInfo, ListedReportWriter reportWriter)
        {
            MakeKaReportPage(messageFilename, senderCerificateInfo, reportWriter, Properties.Resources.ofACIsVerified);
        }
        internal static void MakeKaGeneratedReportPage(string messageFilename, CertInfo senderCerificateInfo, ListedReportWriter reportWriter)
        {
            MakeKaReportPage(messageFilename, senderCerificateInfo, reportWriter, Properties.Resources.ofACIsGenerated);
        }

        /// <summary>
        /// Writes one fragment named "KA": the action row, then file name, certificate serial
        /// number, owner, validity period from the not-before time to TimeCert, and the SecondName
        /// field.
        /// </summary>
        private static void MakeKaReportPage(string messageFilename, CertInfo senderCerificateInfo, ListedReportWriter reportWriter, string kaActionRow)
        {
            reportWriter.StartFragment("KA");
            reportWriter.WriteLine(kaActionRow);
            reportWriter.WriteLine(Properties.Resources.FileName, messageFilename);
            reportWriter.WriteLine(Properties.Resources.CertificateNumber, senderCerificateInfo.KeySerialNum);
            reportWriter.WriteLine(Properties.Resources.CertificateOwner, senderCerificateInfo.Subject);
            reportWriter.WriteLine(Properties.Resources.CertificateValidityPeriod, senderCerificateInfo.TimeCertNotBefore, senderCerificateInfo.TimeCert);
            reportWriter.WriteLine(Properties.Resources.CertificateLastName, senderCerificateInfo.SecondName);
            reportWriter.EndFragment();
        }
    }
}

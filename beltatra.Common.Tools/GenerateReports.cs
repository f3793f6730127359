/*
 * Renders electronic documents as an XML print report. GenerateTitle opens <report> with page
 * parameters and a <data> body, each document's text goes in through IReportWriter fragments and
 * CDATA sections, and GenerateEnd closes both elements, so it must be called last. TransformStream
 * and GenRepSelectDoc detect the type and encoding, then hand a TextReader to AddTransData.
 * AddTransData unwraps signed objects through a temporary file, reads SOAP envelope headers
 * directly, and deserializes all other documents for GenEDRep, which picks a per-type printer.
 * Container types print a header and, outside table mode, each enclosed message in its own
 * fragment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;
using obveza.Logs;
using obveza.Tools;
using obveza.Tools.Extensions;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;
using ConfigMappers = beltatra.Cfg.ConfigMappers;
using beltatra.Common.Tools.Properties;
using beltatra.Stg;
using beltatra.Usr;
using beltatra.Common.Tools.Transformator;
namespace beltatra.Common.Tools
{
    public static class GenerateReports
    {
        /// <summary>
        /// Day.month.year with a 24-hour clock and seconds. GetSoapTime formats every SOAP header
        /// time with this mask, so changing it here changes all of them. GenerateED201 passes the
        /// same pattern as a literal, so that report does not follow changes to this field.
        /// </summary>
        private static readonly string _dateMask = "dd.MM.yyyy HH:mm:ss";
        /// <summary>
        /// Two-column layout for SOAP header rows: the caption is left-aligned and padded to 56
        /// characters, and the value follows directly. A caption of 56 characters or more pushes
        /// the value right with no gap, because composite formatting pads but never truncates.
        /// </summary>
        private static readonly string strFormat = "{0,-56}{1}";
        //Ширина реального бумажного листа в символах
        private static readonly int _paperWidth = 76;

        //Кодировка Win 1251 для XML файла
        private static readonly Encoding _win1251 = Encoding.GetEncoding(1251);

        #region DocumentReport

        // ------ ED201 ------------------------
        private static void GenerateED201(ED201 ed, IReportWriter sw)
        {
            // Width passed to StrSplit200 for the annotation, error diagnostic and MsgID blocks
            // below; each resulting piece is printed as its own line through the appendix format.
            int strLength = 73;
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED201));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();
            sw.WriteLine(Resource.beltatraCommControlResultCode, ed.CtrlCode);
            // CtrlTime goes through GenerateReportsHelper.StringToDateTime with the UseTransTime
            // flag, so the printed control time follows the same local-time setting as GetTime and
            // GetSoapTime.
            sw.WriteLine(Resource.beltatraCommED201DetailsLine2,
                        GenerateReportsHelper.StringToDateTime(ed.CtrlTime, ConfigMappers.beltatraCfg.Processing.UseTransTime, "dd.MM.yyyy HH:mm:ss"));

            // Annotation is printed under its caption in every case; the two blocks that follow
            // are written only when their fields are non-null, and each is split to the same
            // 73-character width.
            string[] rowString = GenerateReportsHelper.StrSplit200(ed.Annotation, strLength);
            sw.WriteLine(Resource.beltatraCommED201DetailsLine3);
            foreach (string row in rowString)
            {
                sw.WriteLine(Resource.beltatraCommED201DetailsLineAppendix, row);
            }
            if (ed.ErrorDiagnostic != null)
            {
                string[] rowString1 = GenerateReportsHelper.StrSplit200(ed.ErrorDiagnostic, strLength);
                sw.WriteLine(Resource.beltatraCommED201DetailsLine4);
                foreach (string row in rowString1)
                {
                    sw.WriteLine(Resource.beltatraCommED201DetailsLineAppendix, row);
                }
            }


            if (ed.MsgID != null)
            {
                string[] rowString2 = GenerateReportsHelper.StrSplit200(ed.MsgID, strLength);
                sw.WriteLine(Resource.beltatraCommED201DetailsLine4);
                foreach (string row in rowString2)
                {
                    sw.WriteLine(Resource.beltatraCommED201DetailsLineAppendix, row);
                }
            }
            // Two blank lines separate the control details from the referenced initial document,
            // and WriteEDRefID adds one more of its own before its caption.
            sw.WriteLine();
            sw.WriteLine();

            if (ed.EDRefID != null)
            {
                WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.EDRefID);
            }
        }

        // ------ ED501 ------------------------
        private static void GenerateED501(ED501 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED501));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();
            // The receiver caption is built from two resources plus a literal colon-and-value
            // format, so the value sits right after the caption rather than in a fixed column.
            sw.WriteLine(Resource.beltatraCommMessReceiverID + Resource.beltatraCommMessReceiverIDAppendix + ":  {0}", ed.ActualReceiver);
            // Both Base64 payloads are decoded only to print their byte counts; for example, four
            // Base64 characters decode to three bytes. The document must be valid Base64 or
            // Convert.FromBase64String throws and the report for this document stops. The
            // attachment is optional and skipped when null or empty.
            byte[] bytes = Convert.FromBase64String(ed.ProprietoryDocument);
            sw.WriteLine(string.Format(Resource.beltatraCommLogED501DetailsLine2, bytes.Length));
            if (!string.IsNullOrEmpty(ed.ProprietoryAttachment))
            {
                bytes = Convert.FromBase64String(ed.ProprietoryAttachment);
                sw.WriteLine(string.Format(Resource.beltatraCommLogED501DetailsLine3, bytes.Length));
            }

            if (ed.InitialED != null)
            {
                sw.WriteLine();
                WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.InitialED);
            }
            sw.WriteLine();
        }

        // ------ ED503 ------------------------
        private static void GenerateED503(ED503 ed, IReportWriter sw, bool table)
        {
            // In table mode only a CDATA section is opened and the enclosed messages are never
            // printed. Otherwise a fragment named by EDNo is opened, which
            // GenerateEnvelopeFinisher closes before it prints each container in a fragment of its
            // own.
            GenerateEnvelopeStarter(sw, table, ed.EDNo);

            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED503));
            sw.WriteLine();
            // WriteNameValue with the 76-column paper width gives each field a wrapped caption
            // column and a wrapped value column; the same block recurs, with small differences, in
            // every container printer below.
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID + Resource.beltatraCommMessReceiverIDAppendix, ed.EDAuthor);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogED503DetailsLine4, ed.SenderSWIFTBIC);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID + Resource.beltatraCommMessReceiverIDAppendix, ed.ActualReceiver);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogED503DetailsLine6, ed.ReceiverSWIFTBIC);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogED503DetailsLine7, ed.SWIFTContainerQuantity);
            // The notice flag prints Yes only for the exact strings "1" or "true"; null, "True",
            // "0" or anything else prints No.
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogIsNotice, ed.IsNotice != null && (ed.IsNotice == "1" || ed.IsNotice == "true") ? Resource.beltatraCommAnswerYes : Resource.beltatraCommAnswerNo);
            sw.WriteLine(Resource.beltatraCommLogED503DetailsLine8);
            sw.WriteLine(" -----------------------");
            sw.WriteLine(Resource.beltatraCommLogED503DetailsLine9);
            sw.WriteLine("|-------|---------------|");
            // Summary rows are 25 characters wide, matching the border lines: FormatType is
            // right-aligned in 5 and TerminalSessionNum right-aligned in 10. Longer values are not
            // truncated and push the right border out.
            foreach (SwiftContainer item in ed.SWIFTContainer)
            {
                sw.WriteLine("| {0,5} |   {1, 10}  |", item.FormatType, item.TerminalSessionNum);
            }
            sw.WriteLine(" -----------------------");

            if (ed.InitialED != null)
            {
                sw.WriteLine();
                WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.InitialED);
                sw.WriteLine();
            }

            // The lambda runs only outside table mode, after the header fragment has been closed,
            // so each container lands in its own fragment named by its FormatType.
            GenerateEnvelopeFinisher(sw, table, () =>
                {
                    //Печать содержимого пакета
                    for (int i = 0; i < ed.SWIFTContainer.Count; i++)
                    {
                        // Each StartFragment/StartCData pair is closed after the try/catch, so a
                        // failing container still leaves balanced report markup and the loop moves
                        // on to the next one.
                        sw.StartFragment(ed.SWIFTContainer[i].FormatType);
                        sw.StartCData(true);
                        string tmp = "";
                        try
                        {
                            tmp = ed.SWIFTContainer[i].SWIFTDocument;
                            // The filter keeps letters, digits, whitespace (including CR, LF and
                            // tab), symbols and punctuation, and drops every other char, such as
                            // control characters, combining marks and surrogate halves. For
                            // example, 'A', U+0001, 'B' becomes "AB", so control characters never
                            // reach the CDATA section.
                            var symbolFilter = new Predicate<char>(c =>
                                                                       {
                                                                           bool numOrLetter = Char.IsLetterOrDigit(c);
                                                                           bool space = Char.IsWhiteSpace(c);
                                                                           bool symbol = Char.IsSymbol(c);
                                                                           bool punct = Char.IsPunctuation(c);
                                                                           return numOrLetter || space || symbol || punct;
                                                                       });
                            string tmpCopy = new string(Array.FindAll(tmp.ToCharArray(), symbolFilter));
                            sw.WriteLine(tmpCopy);
                        }
                        catch (Exception ex)
                        {
                            // A null SWIFTDocument fails at ToCharArray and lands here. The error
                            // text is wrapped at 70 columns by WriteLines: the first line has no
                            // prefix and continuation lines get one space.
                            tmp = Resource.beltatraCommInvalidED503ED514Exception + ex.Message;
                            WriteLines(sw, "", 70, tmp);
                        }

                        sw.EndCData();
                        sw.EndFragment();
                    }
                });
        }

        // ------ ED504 ------------------------
        private static void GenerateED504(ED504 ed, IReportWriter sw, bool table)
        {
            // Same envelope protocol as GenerateED503: the header comes first, and the containers
            // are printed in separate fragments only when table is false.
            GenerateEnvelopeStarter(sw, table, ed.EDNo);
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED504));
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID + Resource.beltatraCommMessReceiverIDAppendix, ed.EDAuthor);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID + Resource.beltatraCommMessReceiverIDAppendix, ed.ActualReceiver);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommNumOfTSLCMess, ed.TSLCContainerQuantity);
            sw.WriteLine(Resource.beltatraCommTSLCMessages);
            sw.WriteLine(" ------------------------------------------------------");
            sw.WriteLine(Resource.beltatraCommED504TableCaption);
            sw.WriteLine("|-----------------|-------------------------------------|");
            // Rows are 57 characters wide, matching the separator: FormatType is right-aligned in
            // 15 and TerminalSessionNum right-aligned in 35.
            foreach (TslcContainer item in ed.TSLCContainer)
            {
                sw.WriteLine("| {0,15} | {1,35} |", item.FormatType, item.TerminalSessionNum);
            }
            sw.WriteLine(" -------------------------------------------------------");

            if (ed.InitialED != null)
            {
                sw.WriteLine();
                WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.InitialED);
                sw.WriteLine();
            }

            // Each TSLC container becomes its own fragment named by FormatType, with the decoded
            // text written inside a CDATA section in one call.
            GenerateEnvelopeFinisher(sw, table, () =>
                {
                    //Печать содержимого пакета
                    foreach (TslcContainer item in ed.TSLCContainer)
                    {
                        sw.StartFragment(item.FormatType);
                        sw.StartCData(true);
                        try
                        {
                            // ED.FromBase64ToString turns the Base64 payload into text. Any
                            // exception from it is caught below and replaced by a wrapped error
                            // message, so one bad container does not stop the rest.
                            string tslcStr = ED.FromBase64ToString(item.TSLCDocument);
                            sw.WriteLine(tslcStr);
                        }
                        catch (Exception ex)
                        {
                            string msg1 = Resource.beltatraCommDisplayMessageFailedException + ex.Message;
                            WriteLines(sw, "", 70, msg1);
                        }

                        sw.EndCData();
                        sw.EndFragment();
                    }
                });
        }

        // ------ ED505 ------------------------
        private static void GenerateED505(ED505 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED505));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();
            // EDRefID is passed without a null check because WriteEDRefID itself returns before
            // writing anything for null.
            WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.EDRefID);
            sw.WriteLine();

            // The whole table, borders included, is skipped when the list is null or empty.
            if (ed.TSLCDocCtrlInfo != null && ed.TSLCDocCtrlInfo.Count > 0)
            {
                sw.WriteLine(Resource.beltatraCommTSLCMessMonInfo);
                sw.WriteLine(" -------------------------------------------------------------");
                sw.WriteLine(Resource.beltatraCommED505TableCaption);
                sw.WriteLine("|-----------------------------------|-------------------------|");
                foreach (TslcDocCtrlInfo item in ed.TSLCDocCtrlInfo)
                {
                    // Each row is 63 characters wide: TerminalSessionNum right-aligned in 35, a
                    // 10-space gap, and the control code left-aligned in 15. Annotation and error
                    // lines use "|{0,-61}|", which is also 63 wide, so the right border lines up.
                    sw.WriteLine("|{0,35}|          {1, -15}|", item.TerminalSessionNum, item.TSLCCtrlCode);
                    if (!string.IsNullOrEmpty(item.Annotation))
                    {
                        string[] strlist = GenerateReportsHelper.StrSplit200(item.Annotation, 61);
                        foreach (string str in strlist)
                        {
                            sw.WriteLine("|{0,-61}|", str);
                        }
                    }
                    if (item.TSLCErrCodeList != null && item.TSLCErrCodeList.Count > 0)
                    {
                        sw.WriteLine(Resource.beltatraCommTSLCErrorCodes);
                        foreach (TslcErrCodeList tslcItem in item.TSLCErrCodeList)
                        {
                            // Each error line is the code, plus " - " and the annotation when the
                            // annotation is non-empty; for example, code E01 with annotation "bad"
                            // gives "E01 - bad". The line is split at 61, so a long annotation
                            // continues on further bordered lines.
                            string[] strlist = GenerateReportsHelper.StrSplit200(tslcItem.TSLCErrCode +
                                          (string.IsNullOrEmpty(tslcItem.TSLCErrAnnotation) ? "" : " - " + tslcItem.TSLCErrAnnotation), 61);
                            foreach (string str in strlist)
                            {
                                sw.WriteLine("|{0,-61}|", str);
                            }
                        }
                    }
                }
                sw.WriteLine(" -------------------------------------------------------------");
            }
        }

        // ------ ED506 ------------------------
        private static void GenerateED506(ED506 ed, IReportWriter sw, bool table)
        {
            GenerateEnvelopeStarter(sw, table, ed.EDNo);

            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED506));
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID + Resource.beltatraCommMessReceiverIDAppendix, ed.EDAuthor);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID + Resource.beltatraCommMessReceiverIDAppendix, ed.ActualReceiver);
            // The sender and receiver SWIFT BIC rows are optional and skipped when null; the count
            // row reuses the TSLC caption resource but prints ISOContainerQuantity.
            if (ed.SenderSWIFTBIC != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessSenderSWIFTBIC, ed.SenderSWIFTBIC);
            }
            if (ed.ReceiverSWIFTBIC != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverSWIFTBIC, ed.ReceiverSWIFTBIC);
            }
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommNumOfTSLCMess, ed.ISOContainerQuantity);
            sw.WriteLine(Resource.beltatraCommTSLCMessages);
            sw.WriteLine(" ------------------------------------------------------");
            sw.WriteLine(Resource.beltatraCommED504TableCaption);
            sw.WriteLine("|-----------------|-------------------------------------|");
            // Same 57-character table layout as GenerateED504, here listing the ISO containers.
            foreach (IsoContainer item in ed.ISOContainer)
            {
                sw.WriteLine("| {0,15} | {1,35} |", item.FormatType, item.TerminalSessionNum);
            }
            sw.WriteLine(" -------------------------------------------------------");

            if (ed.InitialED != null)
            {
                sw.WriteLine();
                WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.InitialED);
                sw.WriteLine();
            }

            GenerateEnvelopeFinisher(sw, table, () =>
                {
                    //Печать содержимого пакета

                    foreach (IsoContainer item in ed.ISOContainer)
                    {
                        sw.StartFragment(item.FormatType);
                        sw.StartCData(true);

                        try
                        {
                            // The decoded bytes are parsed as an XML document and re-indented by
                            // FormatXml. Bad Base64 or malformed XML throws and is caught below,
                            // which prints the exception message instead.
                            sw.WriteLine(FormatXml(Convert.FromBase64String(item.ISODocument)));
                        }
                        catch (Exception ex)
                        {
                            string msg1 = Resource.beltatraCommDisplayMessageFailedException + ex.Message;
                            WriteLines(sw, "", 70, msg1);
                        }

                        sw.EndCData();
                        sw.EndFragment();
                    }
                });
        }

        // ------ ED507 ------------------------
        private static void GenerateED507(ED507 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED507));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();
            WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.EDRefID);
            sw.WriteLine();

            // The sender BIC line, followed by a blank line, is written only when the BIC is
            // present; the control table below has the same 63-character layout as in
            // GenerateED505.
            if (ed.SenderSWIFTBIC != null)
            {
                sw.WriteLine(string.Format(Resource.beltatraCommED507SenderSWIFTBIC, ed.SenderSWIFTBIC));
                sw.WriteLine();
            }
            if (ed.ISODocCtrlInfo != null && ed.ISODocCtrlInfo.Count > 0)
            {
                sw.WriteLine(Resource.beltatraCommISOMessMonInfo);
                sw.WriteLine(" -------------------------------------------------------------");
                sw.WriteLine(Resource.beltatraCommED507TableCaption);
                sw.WriteLine("|-----------------------------------|-------------------------|");
                foreach (IsoDocCtrlInfo item in ed.ISODocCtrlInfo)
                {
                    sw.WriteLine("|{0,35}|          {1, -15}|", item.TerminalSessionNum, item.ISOCtrlCode);
                    if (!string.IsNullOrEmpty(item.Annotation))
                    {
                        string[] strlist = GenerateReportsHelper.StrSplit200(item.Annotation, 61);
                        foreach (string str in strlist)
                        {
                            sw.WriteLine("|{0,-61}|", str);
                        }
                    }
                    if (item.ISOErrCodeList != null && item.ISOErrCodeList.Count > 0)
                    {
                        sw.WriteLine(Resource.beltatraCommISOErrorCodes);
                        foreach (IsoErrCodeList isoItem in item.ISOErrCodeList)
                        {
                            string[] strlist = GenerateReportsHelper.StrSplit200(isoItem.ISOErrCode +
                                          (String.IsNullOrEmpty(isoItem.ISOErrAnnotation) ? "" : " - " + isoItem.ISOErrAnnotation), 61);
                            foreach (string str in strlist)
                            {
                                sw.WriteLine("|{0,-61}|", str);
                            }
                        }
                    }
                }
                sw.WriteLine(" -------------------------------------------------------------");
            }
        }

        // ------ ED508 ------------------------
        private static void GenerateED508(ED508 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED508));
            WriteTitleEsid(ed, sw);

            // In this report the optional sender BIC line comes before the initial-document block
            // rather than after it.
            if (ed.SenderSWIFTBIC != null)
            {
                sw.WriteLine(Resource.beltatraCommLogED508DetailsLine1, ed.SenderSWIFTBIC);
                sw.WriteLine();
            }
            WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.EDRefID);
            sw.WriteLine();

            if (ed.SWIFTDocCtrlInfo != null && ed.SWIFTDocCtrlInfo.Count > 0)
            {
                sw.WriteLine(Resource.beltatraCommLogED508DetailsLine3);
                sw.WriteLine(" ---------------------------------------------------");
                sw.WriteLine(Resource.beltatraCommLogED508DetailsLine4);
                sw.WriteLine("|-------------------------|-------------------------|");
                foreach (SwiftDocCtrlInfo item in ed.SWIFTDocCtrlInfo)
                {
                    // Rows here are 53 characters wide: a 7-space lead, TerminalSessionNum
                    // left-aligned in 18, a 10-space gap and the code left-aligned in 15.
                    // Annotation and error rows use width 51 plus two borders, which is also 53.
                    sw.WriteLine("|       {0,-18}|          {1, -15}|", item.TerminalSessionNum, item.SWIFTCtrlCode);
                    if (!string.IsNullOrEmpty(item.Annotation))
                    {
                        string[] strlist = GenerateReportsHelper.StrSplit200(item.Annotation, 51);
                        foreach (string str in strlist)
                        {
                                sw.WriteLine("|{0,-51}|", str);
                        }

                    }
                        
                    // Error codes are printed under their caption when the list has entries. The
                    // list is dereferenced without a null check, so SWIFTErrCodeList must be
                    // non-null for every SWIFTDocCtrlInfo.
                    if (item.SWIFTErrCodeList.Count > 0)
                    {
                        sw.WriteLine(Resource.beltatraCommLogED508DetailsLine5);
                        foreach(SwiftErrCodeList swiftItem in item.SWIFTErrCodeList)
                        {
                                string[] strlist = GenerateReportsHelper.StrSplit200(swiftItem.SWIFTErrCode +
                                          (string.IsNullOrEmpty(swiftItem.SWIFTErrAnnotation) ? "" : " - " + swiftItem.SWIFTErrAnnotation), 51);
                                foreach (string str in strlist)
                                {
                                    sw.WriteLine("|{0,-51}|", str);
                                }
                        }
                    }
                }
                sw.WriteLine(" ---------------------------------------------------");
            }
        }

        // ------ ED509 ------------------------
        private static void GenerateED509(ED509 ed, IReportWriter sw, bool table)
        {
            GenerateEnvelopeStarter(sw, table, ed.EDNo);

            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED509).Substring(0, 45));
            // Together with the line above, this prints the uppercase description on two lines:
            // characters 0–44, then everything from index 46, so the character at index 45 is not
            // printed. The description must be at least 46 characters long or Substring throws.
            sw.WriteLine(GetEDDesc(DocTypes.ED509).Substring(46));
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID + Resource.beltatraCommMessReceiverIDAppendix, ed.EDAuthor);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID + Resource.beltatraCommMessReceiverIDAppendix, ed.ActualReceiver);
            if (ed.SenderSWIFTBIC != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessSenderSWIFTBIC, ed.SenderSWIFTBIC);
            }
            if (ed.ReceiverSWIFTBIC != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverSWIFTBIC, ed.ReceiverSWIFTBIC);
            }
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommNumOfTSLCMess, ed.ISOContainerQuantity);
            sw.WriteLine(Resource.beltatraCommTSLCMessages);
            sw.WriteLine(" ------------------------------------------------------");
            sw.WriteLine(Resource.beltatraCommED504TableCaption);
            sw.WriteLine("|-----------------|-------------------------------------|");
            foreach (ED509IsoContainer item in ed.ISOContainer)
            {
                sw.WriteLine("| {0,15} | {1,35} |", item.FormatType, item.TerminalSessionNum);
            }
            sw.WriteLine(" -------------------------------------------------------");

            if (ed.InitialED != null)
            {
                sw.WriteLine();
                WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.InitialED);
                sw.WriteLine();
            }

            GenerateEnvelopeFinisher(sw, table, () =>
                {
                    //Печать содержимого пакета
                    foreach (ED509IsoContainer item in ed.ISOContainer)
                    {
                        sw.StartFragment(item.FormatType);
                        sw.StartCData(true);

                        try
                        {
                            // The encoding is detected from the decoded bytes themselves.
                            // MemoryStream.ToArray returns the whole buffer regardless of the
                            // stream position, so any reading GetStreamEncoding does cannot
                            // shorten the decoded text.
                            using (var memStream = new MemoryStream(Convert.FromBase64String(item.ISODocument)))
                            {
                                string isoStr = BaseDocInquirer.GetStreamEncoding(memStream).GetString(memStream.ToArray());
                                sw.WriteLine(isoStr);
                            }
                        }
                        catch (Exception ex)
                        {
                            string msg1 = Resource.beltatraCommDisplayMessageFailedException + ex.Message;
                            WriteLines(sw, "", 70, msg1);
                        }
                        sw.EndCData();

                        sw.EndFragment();
                    }
                });
        }

        // ------ ED510 ------------------------
        private static void GenerateED510(ED510 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED510));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();
            // RegisterNo is printed raw. TotalSum goes through strSumma with the arguments 3 and
            // false, as do all amounts in the service tables.
            sw.WriteLine(Resource.beltatraCommLogED510DetailsLine1, ed.RegisterNo);
            sw.WriteLine(Resource.beltatraCommLogED510DetailsLine2, GenerateReportsHelper.strSumma(ed.TotalSum, 3, false));
            if (ed.PayServicesCodeList != null && ed.PayServicesCodeList.Count > 0)
            {
                // Sorting changes the order of the document's own list in place, so any later user
                // of this ED510 object sees the sorted order too.
                sortPayServicesCodeList(ed.PayServicesCodeList);

                //Печать платных услуг
                printPayServicesCodeList(ed.PayServicesCodeList, sw);
            }

            //бесплатные услуги
            if (ed.FreeServicesCodeList != null && ed.FreeServicesCodeList.Count > 0)
            {
                // Free services are sorted and printed after the pay services, and each table
                // appears only when its list has entries.
                sortFreeServicesCodeList(ed.FreeServicesCodeList);
                printFreeServicesCodeList(ed.FreeServicesCodeList, sw);
            }
        }

        private static void sortFreeServicesCodeList(List<FreeServicesCodeList> free_services_list)
        {
            // Orders records by ARMNo, then ServicesCode, then ServicesDate, all as
            // culture-sensitive string comparisons in which null sorts before any string.
            // ServicesDate is compared as text, not parsed. List.Sort is unstable, so records
            // equal on all three keys may come out in any order.
            free_services_list.Sort((rec1, rec2) =>
            {
                var first = string.Compare(rec1.ARMNo, rec2.ARMNo);
                if (first != 0)
                    return first;

                var second = string.Compare(rec1.ServicesCode, rec2.ServicesCode);
                if (second != 0)
                    return second;

                return string.Compare(rec1.ServicesDate, rec2.ServicesDate);
            });
        }

        private static void printFreeServicesCodeList(List<FreeServicesCodeList> free_services_list, IReportWriter sw)
        {
            // The table is framed by dashed lines above the two-line caption, below it, and after
            // the last row. Rows come from printFreeService in the list's current, already sorted
            // order.
            sw.WriteLine();
            sw.WriteLine(Resource.beltatraCommLogED510DetailsLine31);
            sw.WriteLine(" -----------------------------------------------------------------------------------------------------------");
            sw.WriteLine(Resource.beltatraCommLogED510DetailsLine41);
            sw.WriteLine(Resource.beltatraCommLogED510DetailsLine51);
            sw.WriteLine(" -----------------------------------------------------------------------------------------------------------");

            foreach (FreeServicesCodeList item in free_services_list)
            {
                printFreeService(sw, item);
            }

            sw.WriteLine(" -----------------------------------------------------------------------------------------------------------");
        }

        private static void printFreeService(IReportWriter sw, FreeServicesCodeList item)
        {
            // A null or empty ARMNo or UIS becomes an empty string, so its column prints as blank
            // padding.
            string armNo = "";
            string uis = "";
            if (!string.IsNullOrEmpty(item.ARMNo))
            {
                armNo = item.ARMNo;
            }
            if (!string.IsNullOrEmpty(item.UIS))
            {
                uis = item.UIS;
            }
            // GetServicesCode maps the code to its caption (unknown codes stay as they are), and
            // the caption is split by words at 35. The first piece shares a row with all the data
            // columns; further pieces get rows whose other cells are blank but padded to the same
            // widths. A three-piece caption prints one data row and two continuation rows. If the
            // split yields nothing, the record is not printed.
            string[] servicesCode = GenerateReportsHelper.StrSplitWords(GetServicesCode(item.ServicesCode), 35);
            if (servicesCode.Length != 0)
            {
                // Columns are: caption left-aligned in 35, BIC right-aligned in 11, date in 10,
                // quantity in 9, rate in 11, ARMNo in 8 and UIS in 10. The continuation template's
                // blank cells match these widths, including the padding spaces.
                sw.WriteLine("|{0,-35}| {1, 11} | {2, 10} | {3, 9} |{4,11}|{5,8}|{6,10}|",
                                servicesCode[0],
                                item.ReceiverSWIFTBIC,
                                StringToDate(item.ServicesDate),
                                item.ServicesQuantity,
                                GenerateReportsHelper.strSumma(item.ServicesRate, 3, false),
                                armNo,
                                uis);
                for (int i = 1; i < servicesCode.Length; i++)
                {
                    sw.WriteLine("|{0,-35}|             |            |           |           |        |          |", servicesCode[i]);
                }
            }
        }

        private static void printPayServicesCodeList(List<PayServicesCodeList> pay_services_list, IReportWriter sw)
        {
            // Same frame as printFreeServicesCodeList but wider, because each pay row carries an
            // extra Sum column.
            sw.WriteLine();
            sw.WriteLine(Resource.beltatraCommLogED510DetailsLine3);
            sw.WriteLine(" -----------------------------------------------------------------------------------------------------------------------");
            sw.WriteLine(Resource.beltatraCommLogED510DetailsLine4);
            sw.WriteLine(Resource.beltatraCommLogED510DetailsLine5);
            sw.WriteLine(" -----------------------------------------------------------------------------------------------------------------------");

            foreach (PayServicesCodeList item in pay_services_list)
            {
                printPayService(sw, item);
            }

            sw.WriteLine(" -----------------------------------------------------------------------------------------------------------------------");
        }

        private static void printPayService(IReportWriter sw, PayServicesCodeList item)
        {
            string armNo = "";
            string uis = "";
            if (!string.IsNullOrEmpty(item.ARMNo))
            {
                armNo = item.ARMNo;
            }
            if (!string.IsNullOrEmpty(item.UIS))
            {
                uis = item.UIS;
            }
            string[] servicesCode = GenerateReportsHelper.StrSplitWords(GetServicesCode(item.ServicesCode), 35);
            if (servicesCode.Length != 0)
            {
                // Identical to the free-service row except for the 11-character Sum column after
                // the rate, so the continuation template has one more blank cell.
                sw.WriteLine("|{0,-35}| {1, 11} | {2, 10} | {3, 9} |{4,11}|{5,11}|{6,8}|{7,10}|",
                                servicesCode[0],
                                item.ReceiverSWIFTBIC,
                                StringToDate(item.ServicesDate),
                                item.ServicesQuantity,
                                GenerateReportsHelper.strSumma(item.ServicesRate, 3, false),
                                GenerateReportsHelper.strSumma(item.Sum, 3, false),
                                armNo,
                                uis);
                for (int i = 1; i < servicesCode.Length; i++)
                {
                    sw.WriteLine("|{0,-35}|             |            |           |           |           |        |          |", servicesCode[i]);
                }
            }
        }

        private static void sortPayServicesCodeList(List<PayServicesCodeList> pay_services_list)
        {
            // Same three-key ordering as sortFreeServicesCodeList, so both tables order their
            // records identically.
            pay_services_list.Sort((rec1, rec2) =>
            {
                var first = string.Compare(rec1.ARMNo, rec2.ARMNo);
                if (first != 0)
                    return first;

                var second = string.Compare(rec1.ServicesCode, rec2.ServicesCode);
                if (second != 0)
                    return second;

                return string.Compare(rec1.ServicesDate, rec2.ServicesDate);
            });
        }

        // ------ ED511 ------------------------
        private static void GenerateED511(ED511 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED511));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();
            // Dates go through StringToDate, so a missing begin or end date prints as a single
            // space; BIC, INN and KPP are printed raw.
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine1, StringToDate(ed.ServicesBeginDate));
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine2, StringToDate(ed.ServicesEndDate));
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine3, ed.BIC);
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine4, ed.INN);
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine5, ed.KPP);
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine6);
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine7, ed.PayeePersonalAcc);

            sw.WriteLine();
            // All five amounts go through strSumma with the same arguments, so they share one
            // numeric format.
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine8, GenerateReportsHelper.strSumma(ed.ChargedSum, 3, false));
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine9, GenerateReportsHelper.strSumma(ed.PrepaymentSum, 3, false));
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine10, GenerateReportsHelper.strSumma(ed.OverpaymentSum, 3, false));
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine11, GenerateReportsHelper.strSumma(ed.ExtraChargeSum, 3, false));
            sw.WriteLine(Resource.beltatraCommLogED511DetailsLine12, GenerateReportsHelper.strSumma(ed.Sum, 3, false));
        }

        // ------ ED512 ------------------------
        private static void GenerateED512(ED512 ed, IReportWriter sw)
        {
            // i counts the items written on the current output line in each wrapped list below. It
            // is reset before every list, so one counter serves them all.
            int i = 0;

            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED512));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();

            // Each ChangeSYVELIODirDataInfo produces its own block, closed by the dashed line at
            // the end of the loop body.
            foreach (ChangeSyvelioDirDataInfo dataInfo in ed.ChangeSYVELIODirDataInfo)
            {
                // Update modes "1" and "2" print their resource captions; any other value, null
                // included, is printed as it is.
                switch (dataInfo.DictionUpdateMode)
                {
                    case "1":
                        {
                            sw.WriteLine(Resource.beltatraCommLogED512DetailsLine1, Resource.beltatraCommED512DictionaryUpdateMode1);
                            break;
                        }
                    case "2":
                        {
                            sw.WriteLine(Resource.beltatraCommLogED512DetailsLine1, Resource.beltatraCommED512DictionaryUpdateMode2);
                            break;
                        }
                    default:
                        {
                            sw.WriteLine(Resource.beltatraCommLogED512DetailsLine1, dataInfo.DictionUpdateMode);
                            break;
                        }
                }

                // The first UIS is written with the caption format, and the rest follow on the
                // same line until item j = 2 ends it. After that, each line holds six identifiers,
                // indented by six spaces. With 10 items, line one has items 0–2, line two items
                // 3–8, and line three item 9, closed by the check after the loop.
                if (dataInfo.Counteragent != null && dataInfo.Counteragent.Count > 0)
                {
                    sw.Write(Resource.beltatraCommLogED512DetailsLine2, dataInfo.Counteragent[0].UIS);
                    i = 0;
                    for (int j = 1; j < dataInfo.Counteragent.Count; j++)
                    {
                        if ((i++ < 5) && (j != 2))
                        {
                            sw.Write(dataInfo.Counteragent[j].UIS + " ");
                        }
                        else
                        {
                            sw.WriteLine(dataInfo.Counteragent[j].UIS);
                            if (j + 1 < dataInfo.Counteragent.Count)
                                sw.Write("      ");
                            i = 0;
                        }
                    }
                    // A line is still open when the last item was written with Write (i not 0), or
                    // when only the first item exists; both cases need one WriteLine. When the
                    // loop's last item ended the line itself, i is 0 and no blank line is added.
                    if ((i != 0) || (dataInfo.Counteragent.Count == 1))
                        sw.WriteLine();
                }

                if (dataInfo.OURSWIFTBIC != null && dataInfo.OURSWIFTBIC.Count > 0)
                {
                    // The type label is built as "ED" plus the hash code of the DocTypes member;
                    // the other sender sections below build theirs the same way.
                    sw.WriteLine(Resource.beltatraCommLogED512DetailsLine3, "ED" + DocTypes.ED503.GetHashCode());
                    foreach (OurSwiftBic ourSWIFTBIC in dataInfo.OURSWIFTBIC)
                    {
                        // The KP line is printed only for a non-empty SWIFTBIC; its senders are
                        // printed either way.
                        if (!string.IsNullOrEmpty(ourSWIFTBIC.SWIFTBIC))
                        {
                            sw.WriteLine("    " + Resource.beltatraCommLogKP, ourSWIFTBIC.SWIFTBIC);
                        }

                        foreach (SenderSwiftBic senderSWIFTBIC in ourSWIFTBIC.SenderSWIFTBIC)
                        {
                            sw.WriteLine("        " + Resource.beltatraCommLogED512DetailsLine5, senderSWIFTBIC.UIS, senderSWIFTBIC.SWIFTBIC);

                            if (senderSWIFTBIC.SWIFTTypeList != null && senderSWIFTBIC.SWIFTTypeList.Count > 0)
                            {
                                // Type numbers wrap with the same scheme as the counteragents but
                                // with other limits: the first line holds items 0–7 (it ends at j
                                // = 7), and every later line holds eleven, indented by sixteen
                                // spaces. With 20 types, the lines hold items 0–7, then 8–18, then
                                // 19, closed after the loop.
                                sw.Write("            " + Resource.beltatraCommLogSWIFTMessagesTypes, "SWIFT MT", senderSWIFTBIC.SWIFTTypeList[0].SWIFTTypeNo);
                                i = 0;
                                for (int j = 1; j < senderSWIFTBIC.SWIFTTypeList.Count; j++)
                                {
                                    if ((i++ < 10) && (j != 7))
                                    {
                                        sw.Write(senderSWIFTBIC.SWIFTTypeList[j].SWIFTTypeNo + " ");
                                    }
                                    else
                                    {
                                        sw.WriteLine(senderSWIFTBIC.SWIFTTypeList[j].SWIFTTypeNo);
                                        if (j + 1 < senderSWIFTBIC.SWIFTTypeList.Count)
                                            sw.Write("                ");
                                        i = 0;
                                    }
                                }
                                if ((i != 0) || (senderSWIFTBIC.SWIFTTypeList.Count == 1))
                                    sw.WriteLine();
                            }
                        }
                    }
                }

                if (dataInfo.SenderTSLCUIS != null && dataInfo.SenderTSLCUIS.Count > 0)
                {
                    // The TSLC, ISO, ISO TS and ISO CTCCR sender lists use the same wrapping as
                    // above, with a twelve-space continuation indent. Their first type line starts
                    // with two four-space writes, eight spaces in all.
                    sw.WriteLine(Resource.beltatraCommMessSenderIDsList, "ED" + DocTypes.ED504.GetHashCode());

                    foreach (SenderTslcUis senderTSLCUIS in dataInfo.SenderTSLCUIS)
                    {
                        sw.WriteLine("    " + Resource.beltatraCommSenderID, senderTSLCUIS.UIS);

                        if (senderTSLCUIS.TSLCTypeList != null && senderTSLCUIS.TSLCTypeList.Count > 0)
                        {
                            sw.Write("    ");
                            sw.Write("    " + Resource.beltatraCommMessTypes,
                                "TSLC",
                                senderTSLCUIS.TSLCTypeList[0].TSLCTypeNo);
                            i = 0;
                            for (int j = 1; j < senderTSLCUIS.TSLCTypeList.Count; j++)
                            {
                                if ((i++ < 10) && (j != 7))
                                {
                                    sw.Write(senderTSLCUIS.TSLCTypeList[j].TSLCTypeNo + " ");
                                }
                                else
                                {
                                    sw.WriteLine(senderTSLCUIS.TSLCTypeList[j].TSLCTypeNo);
                                    if (j + 1 < senderTSLCUIS.TSLCTypeList.Count)
                                        sw.Write("            ");
                                    i = 0;
                                }
                            }
                            if ((i != 0) || (senderTSLCUIS.TSLCTypeList.Count == 1))
                                sw.WriteLine();
                        }
                    }
                }

                if (dataInfo.SenderISOUIS != null && dataInfo.SenderISOUIS.Count > 0)
                {
                    sw.WriteLine(Resource.beltatraCommMessSenderIDsList, "ED" + DocTypes.ED506.GetHashCode());
                    foreach (SenderIsoUis senderISOUIS in dataInfo.SenderISOUIS)
                    {
                        sw.Write("    ");
                        // The format with the SWIFTBIC column is used only when the BIC is
                        // non-empty; otherwise a UIS-only line is printed.
                        if (string.IsNullOrEmpty(senderISOUIS.SWIFTBIC))
                        {
                            sw.WriteLine(Resource.beltatraCommLogED512DetailsLine6, senderISOUIS.UIS);
                        }
                        else
                        {
                            sw.WriteLine(Resource.beltatraCommLogED512DetailsLine5, senderISOUIS.UIS, senderISOUIS.SWIFTBIC);
                        }

                        if (senderISOUIS.ISOTypeList != null && senderISOUIS.ISOTypeList.Count > 0)
                        {
                            sw.Write("    ");
                            sw.Write("    " + Resource.beltatraCommMessTypes,
                                "ISO",
                                senderISOUIS.ISOTypeList[0].ISOTypeNo);
                            i = 0;
                            for (int j = 1; j < senderISOUIS.ISOTypeList.Count; j++)
                            {
                                if ((i++ < 10) && (j != 7))
                                {
                                    sw.Write(senderISOUIS.ISOTypeList[j].ISOTypeNo + " ");
                                }
                                else
                                {
                                    sw.WriteLine(senderISOUIS.ISOTypeList[j].ISOTypeNo);
                                    if (j + 1 < senderISOUIS.ISOTypeList.Count)
                                        sw.Write("            ");
                                    i = 0;
                                }
                            }
                            if ((i != 0) || (senderISOUIS.ISOTypeList.Count == 1))
                                sw.WriteLine();
                        }
                    }
                }

                if (dataInfo.SenderISOTSUIS != null && dataInfo.SenderISOTSUIS.Count > 0)
                {
                    sw.WriteLine(Resource.beltatraCommMessSenderIDsList, "ED" + DocTypes.ED509.GetHashCode());
                    foreach (SenderIsoTsUis senderISOTSUIS in dataInfo.SenderISOTSUIS)
                    {
                        sw.Write("    ");
                        if (string.IsNullOrEmpty(senderISOTSUIS.SWIFTBIC))
                        {
                            sw.WriteLine(Resource.beltatraCommLogED512DetailsLine6, senderISOTSUIS.UIS);
                        }
                        else
                        {
                            sw.WriteLine(Resource.beltatraCommLogED512DetailsLine5, senderISOTSUIS.UIS, senderISOTSUIS.SWIFTBIC);
                        }

                        if (senderISOTSUIS.ISOTSTypeList != null && senderISOTSUIS.ISOTSTypeList.Count > 0)
                        {
                            sw.Write("    ");
                            sw.Write("    " + Resource.beltatraCommMessTypes,
                                "ISO",
                                senderISOTSUIS.ISOTSTypeList[0].ISOTypeNo);
                            i = 0;
                            for (int j = 1; j < senderISOTSUIS.ISOTSTypeList.Count; j++)
                            {
                                if ((i++ < 10) && (j != 7))
                                {
                                    sw.Write(senderISOTSUIS.ISOTSTypeList[j].ISOTypeNo + " ");
                                }
                                else
                                {
                                    sw.WriteLine(senderISOTSUIS.ISOTSTypeList[j].ISOTypeNo);
                                    if (j + 1 < senderISOTSUIS.ISOTSTypeList.Count)
                                        sw.Write("            ");
                                    i = 0;
                                }
                            }
                            if ((i != 0) || (senderISOTSUIS.ISOTSTypeList.Count == 1))
                                sw.WriteLine();
                        }
                    }
                }

                if (dataInfo.SenderISOCTCCRUIS != null && dataInfo.SenderISOCTCCRUIS.Count > 0)
                {
                    sw.WriteLine(Resource.beltatraCommMessSenderIDsList, "ED" + DocTypes.ED513.GetHashCode());
                    foreach (SenderIsoCtccrUis senderISOCTCCRUIS in dataInfo.SenderISOCTCCRUIS)
                    {
                        sw.Write("    ");
                        if (string.IsNullOrEmpty(senderISOCTCCRUIS.SWIFTBIC))
                        {
                            sw.WriteLine(Resource.beltatraCommLogED512DetailsLine6, senderISOCTCCRUIS.UIS);
                        }
                        else
                        {
                            sw.WriteLine(Resource.beltatraCommLogED512DetailsLine5, senderISOCTCCRUIS.UIS, senderISOCTCCRUIS.SWIFTBIC);
                        }

                        if (senderISOCTCCRUIS.ISOCTCCRTypeList != null && senderISOCTCCRUIS.ISOCTCCRTypeList.Count > 0)
                        {
                            sw.Write("    ");
                            sw.Write("    " + Resource.beltatraCommMessTypes,
                                "ISO",
                                senderISOCTCCRUIS.ISOCTCCRTypeList[0].ISOTypeNo);
                            i = 0;
                            for (int j = 1; j < senderISOCTCCRUIS.ISOCTCCRTypeList.Count; j++)
                            {
                                if ((i++ < 10) && (j != 7))
                                {
                                    sw.Write(senderISOCTCCRUIS.ISOCTCCRTypeList[j].ISOTypeNo + " ");
                                }
                                else
                                {
                                    sw.WriteLine(senderISOCTCCRUIS.ISOCTCCRTypeList[j].ISOTypeNo);
                                    if (j + 1 < senderISOCTCCRUIS.ISOCTCCRTypeList.Count)
                                        sw.Write("            ");
                                    i = 0;
                                }
                            }
                            if ((i != 0) || (senderISOCTCCRUIS.ISOCTCCRTypeList.Count == 1))
                                sw.WriteLine();
                        }
                    }
                }


                if (dataInfo.OURMXSWIFTBIC != null && dataInfo.OURMXSWIFTBIC.Count > 0)
                {
                    sw.WriteLine(Resource.beltatraCommLogED512DetailsLine3, "ED" + DocTypes.ED514.GetHashCode());
                    foreach (OurMxSwiftBic ourMxSwiftBic in dataInfo.OURMXSWIFTBIC)
                    {
                        // The KP line is printed even when SWIFTBIC is empty. Each MX sender has a
                        // single type number, taken from SwiftMxTypeList.SWIFTMXTypeNo, so no
                        // wrapping is needed.
                        sw.WriteLine("    " + Resource.beltatraCommLogKP, ourMxSwiftBic.SWIFTBIC);
                        foreach (MxSenderSwiftbic mxSenderSwiftBic in ourMxSwiftBic.MXSenderSWIFTBIC)
                        {
                            sw.Write("        ");
                            if (string.IsNullOrEmpty(mxSenderSwiftBic.SWIFTBIC))
                            {
                                sw.WriteLine(Resource.beltatraCommLogED512DetailsLine6, mxSenderSwiftBic.UIS);
                            }
                            else
                            {
                                sw.WriteLine(Resource.beltatraCommLogED512DetailsLine5, mxSenderSwiftBic.UIS, mxSenderSwiftBic.SWIFTBIC);
                            }

                            sw.Write("            ");
                            sw.WriteLine(Resource.beltatraCommLogSWIFTMessagesTypes, "SWIFT MX", mxSenderSwiftBic.SwiftMxTypeList.SWIFTMXTypeNo);

                        }
                    }
                }

                // Closing separator of this dataInfo block; it is written even when all of the
                // block's optional lists were empty.
                sw.WriteLine("-------------------------------------------------------------------------");
            }
        }

        // ------ ED513 ------------------------
        private static void GenerateED513(ED513 ed, IReportWriter sw, bool table)
        {
            GenerateEnvelopeStarter(sw, table, ed.EDNo);

            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED513).Substring(0, 39));
            // Together with the line above, this prints the description on two lines: characters
            // 0–38, then everything from index 40, dropping the character at index 39. The
            // description must be at least 40 characters long. The author and receiver rows below
            // use their captions without the appendix resource.
            sw.WriteLine(GetEDDesc(DocTypes.ED513).Substring(40));
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID, ed.EDAuthor);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID, ed.ActualReceiver);
            if (ed.SenderSWIFTBIC != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessSenderSWIFTBIC, ed.SenderSWIFTBIC);
            }
            if (ed.ReceiverSWIFTBIC != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverSWIFTBIC, ed.ReceiverSWIFTBIC);
            }
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommNumOfTSLCMess, ed.ISOContainerQuantity);
            sw.WriteLine(Resource.beltatraCommTSLCMessages);
            sw.WriteLine(" ------------------------------------------------------");
            sw.WriteLine(Resource.beltatraCommED504TableCaption);
            sw.WriteLine("|-----------------|-------------------------------------|");
            foreach (ED513IsoContainer item in ed.ISOContainer)
            {
                sw.WriteLine("| {0,15} | {1,35} |", item.FormatType, item.TerminalSessionNum);
            }
            sw.WriteLine(" -------------------------------------------------------");

            if (ed.InitialED != null)
            {
                sw.WriteLine();
                WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.InitialED);
                sw.WriteLine();
            }

            GenerateEnvelopeFinisher(sw, table, () =>
                {
                    //Печать содержимого пакета
                    foreach (ED513IsoContainer item in ed.ISOContainer)
                    {
                        sw.StartFragment(item.FormatType);
                        sw.StartCData(true);

                        try
                        {
                            // The payload text comes from ED.FromBase64ToString, as for ED504, not
                            // from FormatXml. Exceptions are caught and printed as a wrapped
                            // message.
                            string isoStr = ED.FromBase64ToString(item.ISODocument);
                            sw.WriteLine(isoStr);
                        }
                        catch (Exception ex)
                        {
                            string msg1 = Resource.beltatraCommDisplayMessageFailedException + ex.Message;
                            WriteLines(sw, "", 70, msg1);
                        }

                        sw.EndCData();
                        sw.EndFragment();
                    }
                });
        }

        // ------ ED514 ------------------------
        private static void GenerateED514(ED514 ed, IReportWriter sw, bool table)
        {
            GenerateEnvelopeStarter(sw, table, ed.EDNo);
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED514));
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID + Resource.beltatraCommMessReceiverIDAppendix, ed.EDAuthor);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogED514DetailsLine5, ed.SenderSWIFTBIC);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID + Resource.beltatraCommMessReceiverIDAppendix, ed.ActualReceiver);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogED514DetailsLine6, ed.ReceiverSWIFTBIC);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogED514DetailsLine7, ed.SWIFTContainerQuantity);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogIsNotice, ed.IsNotice != null && (ed.IsNotice == "1" || ed.IsNotice == "true") ? Resource.beltatraCommAnswerYes : Resource.beltatraCommAnswerNo);
            sw.WriteLine(Resource.beltatraCommLogED514DetailsLine8);
            sw.WriteLine(" ------------------------------------------------------");
            sw.WriteLine(Resource.beltatraCommED504TableCaption);
            sw.WriteLine("|-----------------|-------------------------------------|");
            // Rows use the 57-character layout of GenerateED504.
            foreach (SwiftMxContainer item in ed.SwiftMxContainer)
            {
                    sw.WriteLine("| {0,15} | {1, 35} |", item.FormatType, item.TerminalSessionNum);
            }
            sw.WriteLine(" -------------------------------------------------------");

            if (ed.InitialED != null)
            {
                sw.WriteLine();
                WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.InitialED);
                sw.WriteLine();
            }

            GenerateEnvelopeFinisher(sw, table, () =>
                {
                    //Печать содержимого пакета

                    for(int i=0;i<ed.SwiftMxContainer.Count;i++)
                    {
                        sw.StartFragment(ed.SwiftMxContainer[i].FormatType);
                        sw.StartCData(true);
                        {
                            try
                            {
                                // Each SWIFT MX payload is decoded, pretty-printed as XML and
                                // followed by a blank line. A decoding or parsing failure prints
                                // the ED503/ED514 error caption with the exception message
                                // instead.
                                sw.WriteLine(FormatXml(Convert.FromBase64String(ed.SwiftMxContainer[i].SWIFTDocument)));
                                sw.WriteLine();
                            }
                            catch (Exception ex)
                            {
                                string msg1 = Resource.beltatraCommInvalidED503ED514Exception + ex.Message;
                                WriteLines(sw, "", 70, msg1);
                            }
                        }
                        sw.EndCData();

                        sw.EndFragment();
                    }
                });
        }

        //------ ED515 ------------------------
        private static void GenerateED515(ED515 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED515));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();

            // Both rows here are optional: the receiver row is skipped only when null, and the
            // sender BIC row when null or empty.
            if (ed.EDReceiver != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID, ed.EDReceiver);
            }
            if (!String.IsNullOrEmpty(ed.SenderSWIFTBIC))
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogED503DetailsLine4, ed.SenderSWIFTBIC);
            }

            WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.EDRefID);
            sw.WriteLine();

            // The helpers below print the control entries as a table, followed by annotation lines
            // and error codes, in the 63-character layout of GenerateED505.
            PrintSwiftDocCtrlInfo(sw, ed.SWIFTDocCtrlInfo);
        }

        private static void PrintSwiftDocCtrlInfo(IReportWriter sw, List<SwiftDocCtrlInfo> swiftDocCtrlInfo)
        {
            // Nothing is printed, not even the borders, for a null or empty list.
            if (swiftDocCtrlInfo != null && swiftDocCtrlInfo.Count > 0)
            {
                sw.WriteLine(Resource.beltatraCommTSLCMessMonInfo);
                sw.WriteLine(" -------------------------------------------------------------");
                sw.WriteLine(Resource.beltatraCommED515TableCaption);
                sw.WriteLine("|-----------------------------------|-------------------------|");
                foreach (SwiftDocCtrlInfo item in swiftDocCtrlInfo)
                {
                    sw.WriteLine("|{0,35}|          {1, -15}|", item.TerminalSessionNum, item.SWIFTCtrlCode);
                    if (!string.IsNullOrEmpty(item.Annotation))
                    {
                        var buffer = GenerateReportsHelper.StrSplit200(item.Annotation, 61);
                        
                        PrintBufferData(sw, buffer);
                    }

                    PrintSwiftErrCodes(sw, item.SWIFTErrCodeList);
                }
                sw.WriteLine(" -------------------------------------------------------------");
            }
        }

        private static void PrintSwiftErrCodes(IReportWriter sw, List<SwiftErrCodeList> errCodeList)
        {
            // Each error line is the code, plus " - annotation" when an annotation exists, split
            // at 61 and written through PrintBufferData. A null or empty list prints nothing, not
            // even the caption.
            if (errCodeList != null && errCodeList.Count > 0)
            {
                sw.WriteLine(Resource.beltatraCommTSLCErrorCodes);
                foreach (SwiftErrCodeList tslcItem in errCodeList)
                {
                    var buffer = GenerateReportsHelper.StrSplit200(tslcItem.SWIFTErrCode +
                                  (String.IsNullOrEmpty(tslcItem.SWIFTErrAnnotation) ? "" : " - " + tslcItem.SWIFTErrAnnotation), 61);
                    PrintBufferData(sw, buffer);

                }
            }
        }

        private static void PrintBufferData(IReportWriter sw, string[] buffer)
        {
            // Each piece gets its own bordered row, left-aligned and padded to 61, giving 63
            // characters per row.
            foreach (var str in buffer)
            {
                sw.WriteLine("|{0,-61}|", str);
            }
        }

        //------ ED540 ------------------------
        private static void GenerateED540(ED540 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED540));
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID, ed.EDAuthor);

            if (ed.EDReceiver != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID, ed.EDReceiver);
            }
            sw.WriteLine();

            // Exchange types "1" and "2" are shown by their captions and any other code as it is.
            // The message type, inquiry date and ARM number rows appear only when their fields are
            // non-null.
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogED540DetailsLine8, GetED540ExchangeTypeCodeString(ed.ExchangeTypeCode));
            if (ed.EDTypeNo != null)
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogMessType, GetEDType(ed.EDTypeNo));
            if (ed.InquiryDate != null)
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogED540DetailsLine10, StringToDate(ed.InquiryDate));
            if (ed.ARMNo != null)
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogARMNumber, ed.ARMNo);
        }
        private static string GetED540ExchangeTypeCodeString(string code)
        {
            // Null and unknown codes fall to default and are returned unchanged, so a null code
            // hands a null value to WriteNameValue.
            switch (code)
            {
                case "1":
                    return Resource.beltatraCommED540ExchangeType1;
                case "2":
                    return Resource.beltatraCommED540ExchangeType2;
                default:
                    return code;
            }
        }

        //------ ED541 ------------------------
        private static void GenerateED541(ED541 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED541));
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID, ed.EDAuthor);

            if (ed.EDReceiver != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID, ed.EDReceiver);
            }
            sw.WriteLine();

            // The PartInfo block is printed only when present, but the blank line after it is
            // written either way.
            if (ed.PartInfo != null)
            {
                WritePartInfo(sw, ed.PartInfo);
            }
            sw.WriteLine();

            // The initial-document fields are printed inline, with a leading space before each
            // caption, rather than through WriteEDRefID.
            if (ed.InitialED != null)
            {
                sw.WriteLine(Resource.beltatraCommInitialMessID);
                WriteNameValue(sw, _paperWidth, " " + Resource.beltatraCommMessDailyNumber, ed.InitialED.EDNo);
                WriteNameValue(sw, _paperWidth, " " + Resource.beltatraCommMessGenerationDate, StringToDate(ed.InitialED.EDDate));
                WriteNameValue(sw, _paperWidth, " " + Resource.beltatraCommMessAuthorID, ed.InitialED.EDAuthor);
            }

            sw.WriteLine(Resource.beltatraCommMessList);
            sw.WriteLine("----------------------------------------------------------------------------------------------------------------------------------");
            sw.WriteLine(Resource.beltatraCommED541TableCaptionLine1);
            sw.WriteLine(Resource.beltatraCommED541TableCaptionLine2);
            sw.WriteLine(Resource.beltatraCommED541TableCaptionLine3);
            sw.WriteLine("----------------------------------------------------------------------------------------------------------------------------------");
            // Each requisite becomes one or more table rows. The referenced document's number,
            // date and author default to empty strings when EDRefID is null, and the date goes
            // through StringToDate.
            foreach (EDRequisiteList item in ed.EDRequisiteList)
            {
                string ediNo = "";
                string ediDate = "";
                string ediAuthor = "";
                if (item.EDRefID != null)
                {
                    ediNo = item.EDRefID.EDNo;
                    ediDate = StringToDate(item.EDRefID.EDDate);
                    ediAuthor = item.EDRefID.EDAuthor;
                }
                string[] transportFle = null;
                if (item.TransportFileName != null)
                {
                    // The transport file name is split at 30 to fit its column. This requisite
                    // gets one row per piece, or one row when there is no file name.
                    transportFle = GenerateReportsHelper.StrSplit200(item.TransportFileName, 30);
                }
                int num_of_lines = transportFle != null ? transportFle.Length : 1;
                int length_doc_type = 10;
                for (int i = 0; i < num_of_lines; i++)
                {
                    // Only the first row carries the type, number, date, author, processing time
                    // and reference columns; CheckConditionAndGetString blanks them on
                    // continuation rows, which show only the next file-name piece.
                    var isFirstLineOrNot = i == 0;
                                      
                    // Hyphenate fits the type name to the 10-character column: a 25-character name
                    // becomes pieces of 10, 10 and 5, the last padded to 10, joined by CR LF plus
                    // a space that lines up with the row's leading space.
                    sw.WriteLine(" {0," + length_doc_type + "}| {1,10}|{2,11}| {3,11}|{4,-30}|  {5,13}|{6,10}|{7,11}|{8,11}",
                                 isFirstLineOrNot.CheckConditionAndGetString(Hyphenate(GetEDType(item.EDTypeNo), length_doc_type)),
                                 isFirstLineOrNot.CheckConditionAndGetString(item.EDNo),
                                 isFirstLineOrNot.CheckConditionAndGetString(StringToDate(item.EDDate)),
                                 isFirstLineOrNot.CheckConditionAndGetString(item.EDAuthor),
                                 (transportFle != null && transportFle[i] != null) ? transportFle[i] : string.Empty,
                                 isFirstLineOrNot.CheckConditionAndGetString(GetTime(item.EDProcessingTime)),
                                 isFirstLineOrNot.CheckConditionAndGetString(ediNo),
                                 isFirstLineOrNot.CheckConditionAndGetString(ediDate),
                                 isFirstLineOrNot.CheckConditionAndGetString(ediAuthor));
                }
            }

            // The closing border is written even when EDRequisiteList is empty, leaving just the
            // caption and borders.
            sw.WriteLine("----------------------------------------------------------------------------------------------------------------------------------");
            sw.WriteLine();
        }

        //Метод проверяет условие на true, если оно удовлетворяется, то возвращает строку strToReturn
        //В противном случае возвращает пустую строку
        private static string CheckConditionAndGetString(this bool condition, string strToReturn)
        {
            // As an extension on bool, calls read as
            // isFirstLineOrNot.CheckConditionAndGetString(...). The argument is evaluated before
            // the call either way, so the mapped values are computed for every row, not only the
            // first.
            return condition
                ? strToReturn
                : string.Empty;
        }

        //Метод, который расставляет переносы строки в строке
        //Расставляет переносы строки через каждые maxLength символов
        private static string Hyphenate(string str, int maxLength)
        {
            //Если входная строка пустая или максимальная длина строки меньше 1, либо возвращаем пустую строку
            if (string.IsNullOrEmpty(str) || maxLength < 1)
            {
                return string.Empty;
            }

            //Создаем переменную staticStr - это временная переменная, которая содержит еще не обработанную часть входной строки
            var staticStr = str;

            //Создаем построитель строки для результата
            var res = new StringBuilder();

            //Пока длина staticStr > maxLength
            while (staticStr.Length > maxLength)
            {
                //Добавляем в результат строку Substring(0, maxLength) (т.е. строку длиной maxLength)
                res.Append(staticStr.Substring(0, maxLength));
                //staticStr присваиваем значение staticStr без строки длиной maxLength с начала
                staticStr = staticStr.Substring(maxLength);

                //Если в staticStr еще что-то осталось, то очередной раз добавляем в результат "\r\n "
                //Иначе ничего не добавляем
                res.Append(staticStr.Length > 0
                    ? "\r\n "
                    : "");
            }
            //После выполнения тела цикла добавляем к результату остаток staticStr, выровненный по длине maxLength
            return res + (staticStr.Length > 0
                ? staticStr.PadRight(maxLength)
                : "");
        }

        //Возвращает время из поля ED541/EDRequisiteList/ED/EDProcessingTime, при необходимости переведенное в местное
        private static string GetTime(string time)
        {
            // Input.GetLocalTime receives the raw string; with UseTransTime off, the text is
            // printed exactly as it arrived.
            return ConfigMappers.beltatraCfg.Processing.UseTransTime
                ? Input.GetLocalTime(time)
                : time;
        }

        //-------------------- ED542 ----------------------------------
        private static void GenerateED542(ED542 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED542));
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID, ed.EDAuthor);

            if (ed.EDReceiver != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID, ed.EDReceiver);
            }
            sw.WriteLine();

            // Query type codes "1" and "3" map to captions through GetRepeatReceptInqCode; any
            // other code is printed raw.
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommQueryType, GetRepeatReceptInqCode(ed.RepeatReceptInqCode));
            if (ed.EDTypeNo != null)
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogMessType, GetEDType(ed.EDTypeNo));
            if (ed.ARMNo != null)
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommLogARMNumber, ed.ARMNo);

            // The referenced document is printed inline under the initial-document caption, with a
            // leading space on each field caption.
            if (ed.EDRefID != null)
            {
                sw.WriteLine(Resource.beltatraCommInitialED);
                WriteNameValue(sw, _paperWidth, " " + Resource.beltatraCommMessDailyNumber, ed.EDRefID.EDNo);
                WriteNameValue(sw, _paperWidth, " " + Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDRefID.EDDate));
                WriteNameValue(sw, _paperWidth, " " + Resource.beltatraCommMessAuthorID, ed.EDRefID.EDAuthor);
            }
        }

        private static string GetRepeatReceptInqCode(string rc)
        {
            switch (rc)
            {
                case "1":
                    return Resource.beltatraCommRequestType1;
                case "3":
                    return Resource.beltatraCommRequestType3;
                default:
                    return rc;
            }
        }

        //------ ED573 ------------------------
        private static void GenerateED573(ED573 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED573));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();
            // The raw DictionRequest code is printed first, then its description wrapped by words
            // at 80 columns; unknown codes give an empty description.
            sw.WriteLine(Resource.beltatraCommED573DetailsLine1, ed.DictionRequest);

            string dsc;
            switch (ed.DictionRequest)
            {
                case "1":
                    dsc = Resource.beltatraCommED573DictionRequestType1;
                    break;
                case "2":
                    dsc = Resource.beltatraCommED573DictionRequestType2;
                    break;
                case "3":
                    dsc = Resource.beltatraCommED573DictionRequestType3;
                    break;
                default:
                    dsc = string.Empty;
                    break;
            }
            foreach (string line in GenerateReportsHelper.StrSplitWords(dsc, 80))
            {
                sw.WriteLine(line);
            }

            // dsc is reused for the customer property: codes "1", "3" and "4" have captions, and
            // any other value gives an empty description.
            if (ed.SYVELIOCustomerProperty != null)
            {
                sw.WriteLine(Resource.beltatraCommED573DetailsLine2, ed.SYVELIOCustomerProperty);
                switch (ed.SYVELIOCustomerProperty)
                {
                    case "1":
                        dsc = Resource.beltatraCommED573SYVELIOCustomerPropertyValue1;
                        break;
                    case "3":
                        dsc = Resource.beltatraCommED573SYVELIOCustomerPropertyValue3;
                        break;
                    case "4":
                        dsc = Resource.beltatraCommED573SYVELIOCustomerPropertyValue4;
                        break;
                    default:
                        dsc = string.Empty;
                        break;
                }
                foreach (string line in GenerateReportsHelper.StrSplitWords(dsc, 80))
                {
                    sw.WriteLine(line);
                }
            }
        }

        //-------------------- ED598 ----------------------------------
        private static void GenerateED598(ED598 ed, IReportWriter sw)
        {
            // This report does not use WriteTitleEsid: number, date and receiver come through
            // WriteNameValue. ReceiptDateTime is printed as received, without date conversion.
            sw.WriteLine(GetEDDesc(DocTypes.ED598));
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID, ed.ActualReceiver);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommED598ReceiptDateTime, ed.ReceiptDateTime);
            // WriteEDRefID prints nothing for a null EDRefID; InitialED below is printed inline
            // instead.
            WriteEDRefID(sw, Resource.beltatraCommInitialED, ed.EDRefID);
            if (ed.InitialED != null)
            {
                sw.WriteLine(Resource.beltatraCommInitialMessID);
                WriteNameValue(sw, _paperWidth, " " + Resource.beltatraCommMessDailyNumber, ed.InitialED.EDNo);
                WriteNameValue(sw, _paperWidth, " " + Resource.beltatraCommMessGenerationDate, StringToDate(ed.InitialED.EDDate));
                WriteNameValue(sw, _paperWidth, " " + Resource.beltatraCommMessAuthorID, ed.InitialED.EDAuthor);
            }
            sw.WriteLine();
        }

        //------ ED599 ------------------------
        private static void GenerateED599(ED599 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED599));
            // Only the header fields are printed, and the receiver row is omitted when EDReceiver
            // is null.
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID, ed.EDAuthor);
            if (ed.EDReceiver != null)
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID, ed.EDReceiver);
            }
            sw.WriteLine();

        }

        //------ ED819 ------------------------
        private static void GenerateED819(ED819 ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine(GetEDDesc(DocTypes.ED819));
            WriteTitleEsid(ed, sw);
            sw.WriteLine();
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessDailyNumber, ed.EDNo);
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessGenerationDate, StringToDate(ed.EDDate));
            WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessAuthorID, ed.EDAuthor);

            if (!string.IsNullOrEmpty(ed.EDReceiver))
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommMessReceiverID, ed.EDReceiver);
            }
            sw.WriteLine();

            // The free text goes through WriteNameValue, so it is wrapped by words into the
            // 35-character value column beside its caption; empty text prints nothing.
            if (!string.IsNullOrEmpty(ed.FreeText))
            {
                WriteNameValue(sw, _paperWidth, Resource.beltatraCommED819FreeText, ed.FreeText);
            }
        }
        #endregion

        #region Преобразование E-Doc в отчет

        /// <summary>
        /// Преобразует документ в отчет
        /// </summary>
        /// <param name="edStream">Поток ЭД</param>
        /// <param name="outXML">Поток для сохранения отчета</param>
        /// <param name="table">если true, то отчет в виде таблицы</param>
        public static void TransformStream(Stream edStream, string outXML, bool table)
        {
            DocTypes type = BaseDocInquirer.GetStreamType(edStream);
            var tr = CreateEdReader(edStream);
            // The report file is written in Windows-1251 to match the encoding that GenerateTitle
            // declares. Title, body and end tags are written inside the using, so the writer is
            // disposed even if AddTransData throws. Since newpage is false, non-container
            // documents open a plain CDATA section rather than a fragment.
            using (var sw = new StreamReportWriter(outXML, false, _win1251))
            {
                GenerateTitle(sw, type, table);
                AddTransData(tr, sw, table, false, type);
                GenerateEnd(sw);
            }
        }

        public static void TransformStream(Stream edStream, DocTypes docType, IReportWriter writer)
        {
            // The caller supplies the type and the writer and keeps ownership of the writer, which
            // is not disposed here. The title is written as a table report (with the _T suffix),
            // but AddTransData gets table false and newpage true, so container documents print
            // their messages and each document opens its own fragment.
            TextReader tr = CreateEdReader(edStream);
            GenerateTitle(writer, docType, true);
            AddTransData(tr, writer, false, true, docType);
            GenerateEnd(writer);
        }

        private static TextReader CreateEdReader(Stream edStream)
        {
            // The StreamReader uses the encoding that BaseDocInquirer detects from the stream, not
            // the StreamReader default.
            Encoding encoding = BaseDocInquirer.GetStreamEncoding(edStream);
            return new StreamReader(edStream, encoding);
        }

        /// <summary>
        /// Формирует данные в отчет из TextReaderа
        /// </summary>
        /// <param name="reader">Текстовый поток с данными ЭСИД</param>
        /// <param name="sw">Текстовый поток для отчета</param>
        /// <param name="table">если true, то отчет в виде таблицы</param>
        /// <param name="newpage">если true, то начинаем с новой страницы</param>
        /// <param name="docType">Тип ЭСИД</param>
        private static void AddTransData(TextReader reader, IReportWriter sw, bool table, bool newpage, DocTypes docType)
        {
            if (docType == DocTypes.ED2001)
            {
                // A signed object is first unpacked into a randomly named temporary file. Its
                // encoding and type are then detected from that file, and AddTransData calls
                // itself on it, so the inner document is reported with the same table and newpage
                // flags as the envelope.
                string tmpFile = Path.Combine(Directories.Common.Tmp, "SigObj_" + Path.GetRandomFileName() + ".tmp");

                // The TempFile scope covers both the extraction and the recursive pass, so the
                // file stays available until the inner report is finished.
                using (new TempFile(tmpFile))
                {
                    using (XmlReader xmlReader = XmlReader.Create(reader))
                    {
                        // GetObjSigEnv closes its output streams before returning, so the file can
                        // be reopened for reading right after.
                        GetObjSigEnv(xmlReader, tmpFile);
                    }

                    Encoding enc = BaseDocInquirer.GetFileEncoding(tmpFile);
                    DocTypes type = BaseDocInquirer.GetFileType(tmpFile);
                    using (var sr = new StreamReader(tmpFile, enc))
                    {
                        AddTransData(sr, sw, table, newpage, type);
                    }
                }
            }
            else if (DocType.IsESID(docType))
            {
                // All remaining electronic documents are deserialized and printed by GenEDRep.
                GenEDRep(reader, sw, table, newpage, docType);
            }
            else if (docType == DocTypes.Rzn3001)
            {
                // The four SOAP-based types share one printer and differ only in the caption
                // passed as strTitle.
                GenSoapEnvRep(reader, Resource.beltatraCommSoapEnvelopeType, newpage, sw);
            }
            else if (docType == DocTypes.Rzn3002)
            {
                GenSoapEnvRep(reader, Resource.beltatraCommTicketSendType, newpage, sw);
            }
            else if (docType == DocTypes.Rzn3003)
            {
                GenSoapEnvRep(reader, Resource.beltatraCommTicketReceiveType, newpage, sw);
            }
            else if (docType == DocTypes.Rzn3004)
            {
                GenSoapEnvRep(reader, Resource.beltatraCommTicketAcceptType, newpage, sw);
            }
            else
            {
                // неизвестный тип ЭСИД или ошибка при получении типа
                sw.StartFragment(Resource.beltatraCommAddTransDataUnknownDocType);
                sw.StartCData(true);
                // Unknown types still produce balanced markup: a fragment with a single CDATA line
                // that names the unrecognized type.
                sw.WriteLine("AddTransData: " + string.Format(Resource.beltatraCommAddTransDataWrongDocType, docType));
                sw.EndCData();
                sw.EndFragment();
            }
        }

        /// <summary>
        /// Формирует данные в отчет из заданного хранилища по заданным ключам
        /// </summary>
        /// <param name="strKeys">Массив ключей</param>
        /// <param name="stg">Ссылка на хранилище</param>
        /// <param name="strPathOut">Выходной файл XML</param>
        public static bool GenRepSelectDoc(string[] strKeys, IStorageForGui stg, string strPathOut)
        {
            // Table mode comes from the user option DocBrowser/TableView, defaulting to "false".
            // This line is outside the try, so a value Convert.ToBoolean cannot read throws to the
            // caller.
            bool tableView = Convert.ToBoolean(BeltatraUsr.Options.Get("DocBrowser", "TableView", "false"));
            StorageAttributes attributes;
            byte[] item = null;

            try
            {
                using (var sw = new StreamReportWriter(strPathOut, false, _win1251))
                {
                    // The report title and its id come from the first key's attributes only; later
                    // keys may be of other types and are still printed under that title. An empty
                    // key array throws here and is handled by the catch.
                    stg.SelectAttributes(strKeys[0], out attributes);
                    GenerateTitle(sw, attributes.DocType, tableView);

                    foreach (string key in strKeys)
                    {
                        // A key that cannot be read aborts the whole report through
                        // ObvezaException, which the catch logs before returning false.
                        if (!stg.Select(key, out item, out attributes))
                        {
                            throw new ObvezaException(Resource.beltatraCommGenRepSelectDocCaption + string.Format(
                                                   Resource.beltatraCommStorageReadingFailsException, "strKey", key));
                        }

                        // Each stored byte array is read through its own MemoryStream and reader,
                        // with type detection on that stream. It is printed with newpage true, so
                        // every document opens a new fragment.
                        using (var memStream = new MemoryStream(item))
                        {
                            using (TextReader tr = CreateEdReader(memStream))
                            {
                                DocTypes type = BaseDocInquirer.GetStreamType(memStream);
                                AddTransData(tr, sw, tableView, true, type);
                            }
                        }
                    }

                    GenerateEnd(sw);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, under the method's caption, and signalled through the
                // return value, so callers must check it.
                ObvezaLog.Print(LogMsgTypes.Error, Resource.beltatraCommGenRepSelectDocCaption, ex.Message);
                return false;
            }
            return true;
        }

        #endregion

        #region --- Примитивные макросы записи отчета
        /// <summary>
        /// Закрытие тэгов и сериализация отчета
        /// </summary>
        /// <param name="sw">Текстовый поток для отчета</param>
        internal static void GenerateEnd(IReportWriter sw)
        {
            // Closes the <data> and <report> elements opened by GenerateTitle. Call it once, after
            // the last AddTransData, or the report is not well-formed XML.
            sw.WriteLine("</data>");
            sw.WriteLine("</report>");
        }

        /// <summary>
        /// Кодировка Win 1251 для XML файла - проверено 01.12.2005
        /// </summary>
        /// <param name="docType"></param>
        /// <param name="sw">Текстовый поток для отчета</param>
        public static void GenerateTitle(IReportWriter sw, DocTypes docType)
        {
            // Public shorthand that writes the non-table title, with no _T suffix.
            GenerateTitle(sw, docType, false);
        }

        private static void GenerateEnvelopeStarter(IReportWriter sw, bool table, string edno)
        {
            // In table mode the envelope header is appended to the current CDATA with no fragment
            // of its own; otherwise the header gets a fragment named by the document number.
            // GenerateEnvelopeFinisher must receive the same table value so that it closes exactly
            // what was opened here.
            if (table)
            {
                sw.StartCData(false);
            }
            else
            {
                sw.StartFragment(edno);
                sw.StartCData(true);
            }
        }

        private static void GenerateEnvelopeFinisher(IReportWriter sw, bool table, Action generateEnvelopePart)
        {
            // The container printer runs only outside table mode, and only after the header's
            // CDATA and fragment are closed, because it opens a fragment per container.
            if (table)
            {
                sw.EndCData();
            }
            else
            {
                sw.EndCData();
                sw.EndFragment();
                generateEnvelopePart();
            }
        }

        /// <summary>
        /// Кодировка Win 1251 для XML файла - проверено 01.12.2005
        /// </summary>
        /// <param name="sw">Текстовый поток для отчета</param>
        /// <param name="docType"></param>
        /// <param name="table">Признак печати таблицы XML</param>
        private static void GenerateTitle(IReportWriter sw, DocTypes docType, bool table)
        {
            // Default report id used when docType is NoType. Otherwise the id is the name from
            // BaseDocType.GetTypeName, or the enum name when that returns null, with "_T" appended
            // in table mode.
            string rep = "777";
            if (docType != DocTypes.NoType)
            {
                string name = BaseDocType.GetTypeName(docType) ?? docType.ToString();
                rep = table ? name + "_T" : name;
            }
            // The declaration names WINDOWS-1251, matching the _win1251 encoding of the
            // StreamReportWriter files this class opens. A writer passed in from outside must use
            // the same encoding for the XML to be read correctly.
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"WINDOWS-1251\"?>");
            sw.WriteLine("<report>");
            // Вывод списка параметров:
            sw.WriteLine("<header>");
            sw.WriteLine("<parameters>");
            sw.WriteLine("<reportId>{0}</reportId>", rep); //идентификатор отчета
            sw.WriteLine("<media>A4</media>"); // А4
            sw.WriteLine("<orientation>port</orientation>"); // Книжная
            sw.WriteLine("<fontsize>11</fontsize>"); // размер шрифта
            sw.WriteLine("<offset>86</offset>"); // смещение колонтитула
            sw.WriteLine("<top>10</top>"); // поле сверху
            sw.WriteLine("<bottom>10</bottom>"); // поле снизу
            sw.WriteLine("<left>20</left>"); // поле слева
            sw.WriteLine("<right>10</right>"); // поле справа
            sw.WriteLine("</parameters>");
            sw.WriteLine("</header>");
            sw.WriteLine("<data>");
        }

        private static void WriteFormatArray(IReportWriter sw, string strTitle, string[] buf)
        {
            // A null array prints nothing. The title goes on every piece whose text equals the
            // first piece, and the others get a blank title column; for ordinary split text, that
            // puts the title on the first row only.
            if (buf != null)
            {
                foreach (string str in buf)
                {
                    if (str == buf[0])
                    {
                        sw.WriteLine(strFormat, strTitle, str);
                    }
                    else
                    {
                        sw.WriteLine(strFormat, " ", str);
                    }
                }
            }
        }

        private static void WriteMsgInfo(XmlReader xr, IReportWriter sw, string localName)
        {
            sw.WriteLine();
            try
            {
                // Reads from the current start element until the end element named localName.
                // WriteMsgInfoElement consumes recognized children through ReadElementString,
                // which already moves the reader past them, so Read is called only for everything
                // else; calling it in both cases would skip the next sibling.
                while (!(xr.NodeType == XmlNodeType.EndElement && xr.LocalName == localName))
                {
                    if (!(xr.NodeType == XmlNodeType.Element && WriteMsgInfoElement(xr, sw)))
                    {
                        xr.Read();
                    }
                }
            }
            catch (Exception ex)
            {
                // A parsing error is logged and also printed as one report line, and reading of
                // this block stops; the caller's loop then continues from wherever the reader was
                // left.
                ObvezaLog.Print(LogMsgTypes.Error, string.Format(Resource.beltatraCommLogWriteInfoReport, "WriteMsgInfo"), ex.Message);
                sw.WriteLine(strFormat, string.Format(Resource.beltatraCommLogInfoParsingError, "MessageInfo"), ex.Message);
            }
        }

        private static bool WriteMsgInfoElement(XmlReader xr, IReportWriter sw)
        {
            // Width for splitting long identifiers, file names and free text into pieces printed
            // under a single caption.
            const int strLength = 45;
            switch (xr.LocalName)
            {
                case "To":
                    sw.WriteLine(strFormat, Resource.beltatraCommLogReceiverAddress, xr.ReadElementString());
                    break;

                case "From":
                    sw.WriteLine(strFormat, Resource.beltatraCommLogSenderAddress, xr.ReadElementString());
                    break;

                case "AppMessageID":
                    WriteFormatArray(sw, Resource.beltatraCommAppMessID,
                                            GenerateReportsHelper.StrSplit200(xr.ReadElementString(), strLength));
                    break;

                case "MessageID":
                    WriteFormatArray(sw, Resource.beltatraCommMessID,
                                            GenerateReportsHelper.StrSplit200(xr.ReadElementString(), strLength));
                    break;

                case "CorrelationMessageID":
                    WriteFormatArray(sw, Resource.beltatraCommCorrMessID,
                                            GenerateReportsHelper.StrSplit200(xr.ReadElementString(), strLength));
                    break;

                case "MessageType":
                    sw.WriteLine(strFormat, Resource.beltatraCommMessType, xr.ReadElementString());
                    break;

                case "Priority":
                    sw.WriteLine(strFormat, Resource.beltatraCommMessPriority, xr.ReadElementString());
                    break;

                case "LegacyTransportFileName":
                    WriteFormatArray(sw, Resource.beltatraCommLegacyTransportFileName,
                                            GenerateReportsHelper.StrSplit200(xr.ReadElementString(), strLength));
                    break;

                case "CreateTime":
                    // Times are parsed with DateTime.Parse in the current culture, converted to
                    // UTC and passed to GetSoapTime; a value without an offset is taken as local
                    // time. For example, 12:00+03:00 becomes 09:00 UTC, printed as 09:00 unless
                    // UseTransTime shifts it to the machine's local zone.
                    sw.WriteLine(strFormat, Resource.beltatraCommMessCreateTime, GetSoapTime(DateTime.Parse(xr.ReadElementString()).ToUniversalTime()));
                    break;

                case "SendTime":
                    sw.WriteLine(strFormat, Resource.beltatraCommMessSendTime, GetSoapTime(DateTime.Parse(xr.ReadElementString()).ToUniversalTime()));
                    break;

                case "ReceiveTime":
                    // Receive and accept times, like PDI below, use their resource string as the
                    // whole format instead of the 56-column strFormat layout.
                    sw.WriteLine(Resource.beltatraCommMessReceiveTime, GetSoapTime(DateTime.Parse(xr.ReadElementString()).ToUniversalTime()));
                    break;

                case "AcceptTime":
                    sw.WriteLine(Resource.beltatraCommMessAcceptTime, GetSoapTime(DateTime.Parse(xr.ReadElementString()).ToUniversalTime()));
                    break;

                case "AckRequest":
                    // Boolean.Parse accepts only "true" or "false" (case-insensitive), so a value
                    // such as "1" throws and is handled by the catch in WriteMsgInfo.
                    // ReceivedOnExternalMedium below compares with "1" instead.
                    sw.WriteLine(strFormat, Resource.beltatraCommAckRequest, (Boolean.Parse(xr.ReadElementString()) ? Resource.beltatraCommAnswerYes : Resource.beltatraCommAnswerNo));
                    break;

                case "ReceivedOnExternalMedium":
                    sw.WriteLine(strFormat, Resource.beltatraCommReceivedOnExternalMedium, (xr.ReadElementString() == "1" ? Resource.beltatraCommAnswerYes : Resource.beltatraCommAnswerNo));
                    break;

                case "PDI":
                    sw.WriteLine(Resource.beltatraCommPDI, (Boolean.Parse(xr.ReadElementString()) ? Resource.beltatraCommAnswerYes : Resource.beltatraCommAnswerNo));
                    break;

                case "FreeText":
                    WriteFormatArray(sw, Resource.beltatraCommFreeText,
                                            GenerateReportsHelper.StrSplit200(xr.ReadElementString(), strLength));
                    break;
                default:
                    // False tells WriteMsgInfo that nothing was consumed, so it advances the
                    // reader itself.
                    return false;
            }
            return true;
        }

        private static string GetSoapTime(DateTime time)
        {
            // The input is expected in UTC. With UseTransTime it is shifted to the machine's local
            // zone before formatting with _dateMask; otherwise the UTC clock time is printed.
            return ConfigMappers.beltatraCfg.Processing.UseTransTime
                ? time.ToLocalTime().ToString(_dateMask)
                : time.ToString(_dateMask);
        }


        private static void GenSoapEnvRep(TextReader tr, string strTitle, bool newpage, IReportWriter sw)
        {
            // With newpage, the envelope gets its own fragment titled by its caption; otherwise
            // its text goes into a CDATA section only. The same flag decides whether EndFragment
            // is called at the end.
            if (newpage)
            {
                sw.StartFragment(strTitle);
                sw.StartCData(true);
            }
            else
            {
                sw.StartCData(false);
            }

            sw.WriteLine();
            sw.WriteLine(strTitle);

            using (XmlReader x = XmlReader.Create(tr))
            {
                // Header is searched for only in the SOAP 1.2 envelope namespace; if none is
                // found, the report holds just the caption and blank lines.
                if (x.ReadToFollowing("Header", "http://www.w3.org/2003/05/soap-envelope"))
                {
                    // Walks the Header's nodes until its end element. Each of the four known
                    // blocks is printed by WriteMsgInfo, which leaves the reader on that block's
                    // end element, so the next Read moves past it. Other elements are skipped.
                    while (x.Read() && !(x.NodeType == XmlNodeType.EndElement && x.LocalName == "Header"))
                    {
                        if (x.NodeType == XmlNodeType.Element)
                        {
                            switch (x.LocalName)
                            {
                                case "MessageInfo":
                                    WriteMsgInfo(x, sw, x.LocalName);
                                    break;

                                case "AcknowledgementInfo":
                                    WriteMsgInfo(x, sw, x.LocalName);
                                    break;

                                case "SequenceInfo":
                                    WriteMsgInfo(x, sw, x.LocalName);
                                    break;

                                case "DocInfo":
                                    WriteMsgInfo(x, sw, x.LocalName);
                                    break;
                            }
                        }
                    }
                }
            }

            sw.WriteLine();
            sw.EndCData();
            if (newpage)
            {
                sw.EndFragment();
            }
        }

        /// <summary>
        /// Создает блок Fragment, в котором создает блок Cdata для одного документа
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="streamOut">Текстовый поток для отчета</param>
        /// <param name="fragment">Создавать фрагмент</param>
        /// <param name="ctrlCode">Контрольный код док-та</param>
        /// <param name="newpage">Добавлять перевод на новую страницу</param>
        private static void GenOneEDRep(ED ed, IReportWriter streamOut,
                                        bool fragment, string ctrlCode, bool newpage)
        {
            // When either flag is set, a fragment titled "EDNo - description" is opened; otherwise
            // the text is appended to a CDATA section in the current context. The same condition
            // decides whether the fragment is closed afterwards.
            if (fragment || newpage)
            {
                streamOut.StartFragment(ed.EDNo + " - " +
                                  BaseDocType.GetDocumentDescription(BaseDocInquirer.GetObjectType(ed)));
                streamOut.StartCData(true);
            }
            else
            {
                streamOut.StartCData(false);
            }

            // A non-null control code replaces the whole document body with a single
            // control-result line. GenEDRep passes null, so on that path the full body is printed.
            if (ctrlCode != null)
            {
                streamOut.WriteLine(Resource.beltatraCommControlResultCode, ctrlCode);
                streamOut.WriteLine();
            }
            else
            {
                // Incoming types are tried first, and outgoing types only when none matched; a
                // type in neither list leaves an empty CDATA section.
                if (!GenerateReportForIncomeEd(ed, streamOut))
                {
                    GenerateReportForOutcomeEd(ed, streamOut);
                }
            }

            streamOut.EndCData();
            if (fragment || newpage)
                streamOut.EndFragment();
        }

        internal static bool GenerateReportForIncomeEd(ED ed, IReportWriter streamOut)
        {
            // Tests the object against each incoming type in turn with "as" and prints the first
            // match; the true result tells GenOneEDRep to stop there. ED574 is printed by the
            // separate Ed574Report class rather than by a method in this file.
            var ed201 = ed as ED201;
            if (ed201 != null)
            {
                GenerateED201(ed201, streamOut);
                return true;
            }

            var ed505 = ed as ED505;
            if (ed505 != null)
            {
                GenerateED505(ed505, streamOut);
                return true;
            }

            var ed507 = ed as ED507;
            if (ed507 != null)
            {
                GenerateED507(ed507, streamOut);
                return true;
            }

            var ed508 = ed as ED508;
            if (ed508 != null)
            {
                GenerateED508(ed508, streamOut);
                return true;
            }

            var ed512 = ed as ED512;
            if (ed512 != null)
            {
                GenerateED512(ed512, streamOut);
                return true;
            }


            var ed540 = ed as ED540;
            if (ed540 != null)
            {
                GenerateED540(ed540, streamOut);
                return true;
            }

            var ed542 = ed as ED542;
            if (ed542 != null)
            {
                GenerateED542(ed542, streamOut);
                return true;
            }

            var ed573 = ed as ED573;
            if (ed573 != null)
            {
                GenerateED573(ed573, streamOut);
                return true;
            }

            var ed574 = ed as ED574;
            if (ed574 != null)
            {
                new Ed574Report(ed574, streamOut).Generate();
                return true;
            }

            var ed598 = ed as ED598;
            if (ed598 != null)
            {
                GenerateED598(ed598, streamOut);
                return true;
            }

            var ed599 = ed as ED599;
            if (ed599 != null)
            {
                GenerateED599(ed599, streamOut);
                return true;
            }

            var ed819 = ed as ED819;
            if (ed819 != null)
            {
                GenerateED819(ed819, streamOut);
                return true;
            }

            // False means no incoming printer matched, and GenOneEDRep then tries
            // GenerateReportForOutcomeEd.
            return false;
        }

        private static void GenerateReportForOutcomeEd(ED ed, IReportWriter streamOut)
        {
            // Same type-by-type dispatch for outgoing documents; a type that matches none of them
            // writes nothing and returns silently.
            var ed501 = ed as ED501;
            if (ed501 != null)
            {
                GenerateED501(ed501, streamOut);
                return;
            }

            var ed510 = ed as ED510;
            if (ed510 != null)
            {
                GenerateED510(ed510, streamOut);
                return;
            }

            var ed511 = ed as ED511;
            if (ed511 != null)
            {
                GenerateED511(ed511, streamOut);
                return;
            }

            var ed515 = ed as ED515;
            if (ed515 != null)
            {
                GenerateED515(ed515, streamOut);
                return;
            }


            var ed541 = ed as ED541;
            if (ed541 != null)
            {
                GenerateED541(ed541, streamOut);
            }
        }

        internal static void WriteTitleEsid(ED ed, IReportWriter sw)
        {
            //Печать заголовка и "шапки" документа
            sw.WriteLine();
            // The number-and-date line is surrounded by blank lines. The author line is printed
            // every time, the receiver line only for a non-null EDReceiver.
            sw.WriteLine(string.Format(Resource.beltatraCommTitleEsidLine1, ed.EDNo, StringToDate(ed.EDDate)));
            sw.WriteLine();
            sw.WriteLine(string.Format(Resource.beltatraCommTitleEsidLine2, ed.EDAuthor));
            if (ed.EDReceiver != null)
                sw.WriteLine(string.Format(Resource.beltatraCommTitleEsidLine3, ed.EDReceiver));
        }

        #endregion

        #region --- Вспомогательные методы

        private static string GetEDType(string code)
        {
            // The code is parsed as an integer, cast to DocTypes and looked up with
            // BaseDocType.GetDocumentName. Anything that throws along the way, such as a
            // non-numeric or overflowing code, returns the code itself, so "abc" prints as "abc".
            try
            {
                return BaseDocType.GetDocumentName((DocTypes)int.Parse(code));
            }
            catch
            {
                return code;
            }
        }
        internal static string GetServicesCode(string code)
        {
            // Codes "1" to "7" map to service captions; any other value, null included, is
            // returned unchanged, and printFreeService and printPayService then split it as text.
            switch (code)
            {
                case "1":
                    return Resource.beltatraCommServiceCode1;
                case "2":
                    return Resource.beltatraCommServiceCode2;
                case "3":
                    return Resource.beltatraCommServiceCode3;
                case "4":
                    return Resource.beltatraCommServiceCode4;
                case "5":
                    return Resource.beltatraCommServiceCode5;
                case "6":
                    return Resource.beltatraCommServiceCode6;
                case "7":
                    return Resource.beltatraCommServiceCode7;
                default:
                    return code;
            }
        }
        /// <summary>
        /// The value is used as a format string only when arguments are given; otherwise it is
        /// printed as it is. With nCharsInLine 76 the title column is 41
        /// characters wide and values are wrapped at 35, so a long value takes several lines, with
        /// the title on the first line only.
        /// </summary>
        private static void WriteNameValue(IReportWriter sw, int nCharsInLine, string strTitle, string strValue, params object[] args)
        {
            string s = args != null && args.Length > 0 ? string.Format(strValue, args) : strValue;

            // Half the line width, plus and minus three, sets the two column widths. The split
            // widths and the padding in the format below use the same expressions, so the columns
            // stay aligned if nCharsInLine changes.
            int nSh = nCharsInLine / 2;
            var splTitle = GenerateReportsHelper.StrSplitWords(strTitle, nSh + 3);
            var splValue = GenerateReportsHelper.StrSplitWords(s, nSh - 3);

            // The row count is the larger of the two splits, so a two-line caption with a one-line
            // value still prints both caption lines, with an empty value on the second.
            int nMax = splTitle.Length;
            if (splValue.Length > nMax)
                nMax = splValue.Length;

            for (int i = 0; i < nMax; i++)
                sw.WriteLine("{0,-" + (nSh + 3) + "} {1}",
                             splTitle.Length > i
                                 ? splTitle[i].Trim()
                                 : "",
                             splValue.Length > i
                                 ? splValue[i].Trim()
                                 : "");
        }

        private static void WriteLines(IReportWriter sw, string strTitle, int lineLength, string frmtText, params object[] args)
        {
            // frmtText goes through string.Format even when no args are passed, so the text is
            // treated as a format string.
            string s = string.Format(frmtText, args);

            // Continuation lines are indented by spaces one longer than the title. With the empty
            // title used in this file, that is one space, and the text is split at lineLength - 1,
            // e.g. 69 for a width of 70.
            int nSh = strTitle.Length + 1;
            string strSpace = new string(' ', nSh);
            int nStrLength = lineLength - nSh;

            var strList = GenerateReportsHelper.StrSplit200(s, nStrLength);

            for (int i = 0; i < strList.Length; i++)
            {
                sw.WriteLine((i == 0 ? strTitle : strSpace) + strList[i]);
            }
        }

        internal static string GetEDDesc(DocTypes dt)
        {
            // Descriptions are uppercased for headings. The ED509 and ED513 printers cut this text
            // at fixed indexes, so those descriptions must stay long enough.
            return BaseDocType.GetDocumentDescription(dt).ToUpper();
        }

       

        internal static string StringToDate(string date)
        {
            // Null or empty input returns a single space rather than an empty string; any other
            // text is converted by Convertor.ConvertDate.
            if (string.IsNullOrEmpty(date))
                return " ";
            return Convertor.ConvertDate(date);
        }

        internal static void WriteEDRefID(IReportWriter sw, string caption, EDRefID edRefID)
        {
            // Returns before writing anything, even the blank line, for a null reference, so
            // callers may pass optional references without checking.
            if (edRefID == null)
                return;
            sw.WriteLine();
            sw.WriteLine(caption.ToUpper());
            // The caption column is 43 wide, including the two-space indent. The combined author
            // caption is printed over two rows: characters 0–35 on a row with an empty value, then
            // the text from index 37 with a colon and the author. The character at index 36 is
            // dropped, and the combined caption must be at least 37 characters long.
            const string frmt = "{0,-43}{1}";
            sw.WriteLine(frmt, "  " + Resource.beltatraCommMessDailyNumber + ":", edRefID.EDNo);
            sw.WriteLine(frmt, "  " + Resource.beltatraCommMessGenerationDate + ":", StringToDate(edRefID.EDDate));
            sw.WriteLine(frmt, "  " + (Resource.beltatraCommMessAuthorID + Resource.beltatraCommMessReceiverIDAppendix).Substring(0, 36), "");
            sw.WriteLine(frmt, "  " + (Resource.beltatraCommMessAuthorID + Resource.beltatraCommMessReceiverIDAppendix).Substring(37) + ":", edRefID.EDAuthor);
        }

        private static void WritePartInfo(IReportWriter sw, PartInfo pi)
        {
            sw.WriteLine(Resource.beltatraCommPartInfoCaption.ToUpper());
            const string frmt = "{0,-46}{1}";
            // Part number and part count are printed through ToString and the aggregate id as it
            // is, each with its caption padded to 46.
            sw.WriteLine(frmt, Resource.beltatraCommPartNumber + ":", pi.PartNo.ToString());
            sw.WriteLine(frmt, Resource.beltatraCommPartsAmount + ":", pi.PartQuantity.ToString());
            sw.WriteLine(frmt, Resource.beltatraCommPartsSetUID + ":", pi.PartAggregateID);
        }
        #endregion
		#region --- Преобразование временного хранилища сигнального объекта в отчёт и Форматирование Xml
        /// <summary>
        /// Преобразование временного хранилища сигнального объекта в отчёт.
        /// </summary>
        /// <param name="xr">Текстовый поток сигнального объекта</param>
        /// <param name="strPathOut">Выходной файл с отчётом XML</param>
        public static void GetObjSigEnv(XmlReader xr, string strPathOut)
        {
            // A randomly named temporary file, scoped to this call by TempFile, receives one of
            // the parser's outputs, while strPathOut keeps the other for the caller.
            // SAX.ParseSigEnvelope gets the XML reader and both streams. Both are opened with
            // FileShare.None and closed right after parsing, so the caller can reopen strPathOut.
            string tmpFile = Path.Combine(Directories.Common.Tmp, "Sign_" + Path.GetRandomFileName() + ".tmp");
            using (new TempFile(tmpFile))
            {
                var wrtc = new FileStream(tmpFile, FileMode.Create, FileAccess.Write, FileShare.None);
                var writerStrOut = new FileStream(strPathOut, FileMode.Create, FileAccess.Write, FileShare.None);
                SAX.ParseSigEnvelope(xr, writerStrOut, wrtc);
                writerStrOut.Close();
                wrtc.Close();
            }
        }
        /// <summary>
        /// Форматирует Xml для последующей печати внутри отчета
        /// </summary>
        /// <param name="xmlBytes">Форматируемый Xml</param>
        public static string FormatXml(byte[] xmlBytes)
        {
            using (var ms = new MemoryStream(xmlBytes))
            {
                // XmlResolver is null, so the document is loaded without resolving external DTDs
                // or entities. The whole payload is parsed in memory and written back to a string
                // with indentation; malformed XML throws XmlException, which the container
                // printers catch.
                var doc = new XmlDocument { XmlResolver = null };
                doc.Load(ms);
                using (var stringWriter = new StringWriter())
                using (var xmlTextWriter
                    = XmlWriter.Create(stringWriter, new XmlWriterSettings { Indent = true }))
                {
                    doc.WriteTo(xmlTextWriter);
                    xmlTextWriter.Flush();
                    return stringWriter.ToString();
                }
            }
        }
        #endregion
        #region Преобразование ЭСИД в отчет

        private static void GenEDRep(TextReader tr, IReportWriter swRep, bool table, bool newpage,
                                     DocTypes docType)
        {
            // The whole document is deserialized before the type switch. Each case's cast assumes
            // docType matches the deserialized object; otherwise an InvalidCastException is
            // thrown.
            ED tmpRec = (ED)new EDSerializer().Deserialize(tr);

            // Container types get the table flag and print their enclosed messages. Every other
            // ESID type goes through GenOneEDRep without a control code, so its full body is
            // printed.
            switch (docType)
            {
                case DocTypes.ED503:
                    GenerateED503((ED503)tmpRec, swRep, table);
                    break;

                case DocTypes.ED504:
                    GenerateED504((ED504)tmpRec, swRep, table);
                    break;

                case DocTypes.ED506:
                    GenerateED506((ED506)tmpRec, swRep, table);
                    break;

                case DocTypes.ED509:
                    GenerateED509((ED509)tmpRec, swRep, table);
                    break;

                case DocTypes.ED513:
                    GenerateED513((ED513)tmpRec, swRep, table);
                    break;

                case DocTypes.ED514:
                    GenerateED514((ED514)tmpRec, swRep, table);
                    break;

                default:
                    if (DocType.IsESID(docType))
                    {
                        GenOneEDRep(tmpRec, swRep, false, null, newpage);
                    }
                    break;
            }
            // A full collection, a wait for pending finalizers and a second collection run after
            // every document; the second pass reclaims objects whose finalizers ran in between.
            // This makes each call slower, which adds up when GenRepSelectDoc prints many keys.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        #endregion Преобразование ЭСИД в отчет

    }
}

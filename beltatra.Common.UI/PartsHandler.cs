using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.Stg;
using obveza.Logs;

using obveza.Common.Ui.Forms;

namespace beltatra.Common.UI
{
    /// <summary>
    /// Collects every stored part that shares one PartId and accepts the set only when all parts
    /// have the same document type, no number repeats and the declared quantity is consistent; any
    /// failure yields an empty array rather than null.
    /// </summary>
    public static class PartsHandler
    {
        /// <summary>
        /// Получение отчетных данных из частей одного части
        /// </summary>
        /// <param name="stg">Ключ хранилища</param>
        /// <param name="key">Ключ, который указывает на одну из частей типового ЭД</param>
        /// <param name="bError">Признак того, что ошибку следует выводить в окне ошибки</param>
        /// <returns>Массив частей отчетных данных. В случае некорректности массива возвращается пустой массив</returns>
        public static PartialEdDescriptor[] GetAllParts(IStorageForGui stg, string key, bool bError)
        {
            var arrayListEmpty = new PartialEdDescriptor[0];
            if (key == null) return arrayListEmpty;

            // A key whose descriptor has no PartId is not part of a multi-part report, so an empty
            // array is returned instead of a one-element set.
            var partInfo = new PartialEdDescriptor(stg, key);
            if (string.IsNullOrEmpty(partInfo.PartId)) return arrayListEmpty;

            // Parts are searched in the Accept storage, not in the stg passed in; stg is used only
            // to read the starting descriptor.
            var arrayList = GetOrderedParts(partInfo.PartId);
            if (arrayList.Length == 0) return arrayListEmpty;

            // Validation runs on the sorted array, because the duplicate check compares neighbours
            // and the order check expects numbers 1, 2, 3 in sequence.
            return TestArrayList(partInfo, arrayList, bError) ? arrayList : arrayListEmpty;
        }

        /// <summary>
        /// Получение всех частей для определенного PartId упорядоченных по номеру
        /// </summary>
        /// <param name="partID">Уникальный идентификатор для всех частей одного отчета</param>
        /// <returns>Массив всех частей одного отчета</returns>
        private static PartialEdDescriptor[] GetOrderedParts(string partID)
        {
            // Sorting by Number puts duplicates side by side, so a single pass over neighbours can
            // find them.
            return GetKeysPartInfo(partID, BeltatraStg.Storages.Accept).OrderBy(i => i.Number).ToArray();
        }

        /// <summary>
        /// Получение частей по ключам
        /// </summary>
        /// <param name="partID">Ключ, который указывает на одну из частей типового ЭД</param>
        /// <param name="stg">Ключ хранилища</param>
        /// <returns>Части типового ЭД</returns>
        private static List<PartialEdDescriptor> GetKeysPartInfo(string partID, IStorageForGui stg)
        {
            var list = new List<PartialEdDescriptor>();
            // Find(null) enumerates every descriptor in the storage, so the cost grows with the
            // size of the storage, not with the number of parts.
            foreach (var descriptor in stg.Find(null))
            {
                var info = new PartialEdDescriptor(stg, descriptor);
                if (info.PartId == partID) list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Проверяется полнота и порядок поступления всех частей отчетных данных
        /// </summary>
        private static bool TestArrayList(PartialEdDescriptor partInfo, PartialEdDescriptor[] partInfoObjects, bool bError)
        {
            // Проверяется соотвествие типов всех частей отчета
            foreach (var info in partInfoObjects)
            {
                // Every part, including the starting one, is compared with the starting part's
                // DocType, so a single stray type rejects the whole set.
                if (partInfo.DocType != info.DocType)
                {
                    // если сообщения с ошибками идут по обработанным событиям, то окно выводить нельзя, т.к. иначе программа повиснет
                    if (bError) 
                        ErrorBox.Show(Properties.Resources.stgCntrlReportFromPartsCaption,
                                      Properties.Resources.stgCntrlPartsTypeMismatchText1, LogMsgTypes.Error, true);
                    else
                        MsgBox.Show(string.Format(Properties.Resources.stgCntrlPartsTypeMismatchText1, partInfo.EDNo),
                                    Properties.Resources.stgCntrlReportFromPartsCaption,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return false;
                }
            }

            // Проверка на дублирование частей
            for (var i = 1; i < partInfoObjects.Length; i++)
            {
                // This works only on an array sorted by Number; with [1, 2, 2, 3] it stops at
                // index 2.
                if (partInfoObjects[i - 1].Number == partInfoObjects[i].Number)
                {
                    if (bError)
                        ErrorBox.Show(Properties.Resources.stgCntrlReportFromPartsCaption,
                                          Properties.Resources.stgCntrlDuplicatedPartsText, LogMsgTypes.Error, true);
                    else
                        MsgBox.Show(string.Format(Properties.Resources.stgCntrlReportPartsDuplicationError, partInfo.EDNo),
                                    Properties.Resources.stgCntrlReportFromPartsCaption, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);

                    return false;
                }
            }

            return CheckQuantityAndOrder(partInfo, partInfoObjects, bError);
        }

        /// <summary>
        /// Проверка полноты и порядка поступления всех частей
        /// </summary>
        private static bool CheckQuantityAndOrder(PartialEdDescriptor partInfo,
                                                  PartialEdDescriptor[] partInfoObjects, 
                                                  bool bError)
        {
            // Проверяется, чтобы у всех частей отчета общее кол-во частей было одно и то же.
            if (!EqualPartQuantity(partInfoObjects, partInfo.Quantity, bError)) return false;

            // Если все части переданы, то выходим
            if (partInfo.Quantity == partInfoObjects.Length.ToString()) return true;

            // Quantity is kept as a string, so "3" and "03" count as different values both here
            // and in EqualPartQuantity.
            var bresu = true;
            // Leaves bresu true only when each part at index i has Number i + 1, meaning the parts
            // received form an unbroken prefix; for example 1, 2 out of 3 passes and 1, 3 out of 3
            // fails.
            for (var i = 0; bresu && i < partInfoObjects.Length; bresu = (partInfoObjects[i].Number == i + 1), i++) ;

            // An unbroken but incomplete prefix is still accepted, so a partial report is shown
            // with a warning instead of being refused.
            if (bresu)
            {
                // In this branch the warning is shown only when bError is set; without bError the
                // partial report is accepted with no message.
                if (bError)
                {
                    MsgBox.Show(
                        string.Format(Properties.Resources.stgCntrlWrongNumberOfPartsError1,
                                      partInfoObjects.Length, partInfo.Quantity) +
                        Properties.Resources.stgCntrlReportIsNotFullWarning,
                        Properties.Resources.stgCntrlReportFromPartsCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return true;
            }

            // A gap in the numbering rejects the set and the report is not built.
            if (bError)
            {
                ErrorBox.Show(Properties.Resources.stgCntrlReportFromPartsCaption,
                              string.Format(Properties.Resources.stgCntrlWrongNumberOfPartsError1, partInfoObjects.Length, partInfo.Quantity)
                              + "\n" + Properties.Resources.stgCntrlNoReportWarning, LogMsgTypes.Error, true);
            }
            else
            {
                MsgBox.Show(
                    string.Format(Properties.Resources.stgCntrlWrongNumberOfPartsError1, partInfoObjects.Length, partInfo.Quantity) +
                    string.Format(Properties.Resources.stgCntrlNoReportWarning1, partInfo.EDNo),
                                Properties.Resources.stgCntrlReportFromPartsCaption, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
            return false;
        }

        /// <summary>
        /// Проверяется, чтобы у всех частей отчета общее кол-во частей было одно и то же.
        /// </summary>
        private static bool EqualPartQuantity(PartialEdDescriptor[] partInfoObjects, string PartQuantity, bool bError)
        {
            foreach (var info in partInfoObjects)
            {
                // Compares against the starting part's Quantity as a string, so a different count
                // in any part rejects the whole set.
                if (info.Quantity != PartQuantity)
                {
                    if (bError)
                    {         // если сообщения с ошибками идут по обработанным событиям, то окно выводить нельзя, т.к. иначе программа повиснет
                        ErrorBox.Show(Properties.Resources.stgCntrlReportFromPartsCaption, 
                                      string.Format(Properties.Resources.stgCntrlWrongNumberOfPartsError2,
                                      info.Quantity, info.EDNo, PartQuantity) + "\n" +
                                      Properties.Resources.stgCntrlNoReportWarning,
                                      LogMsgTypes.Error, true);
                    }
                    else
                    {
                        MsgBox.Show(string.Format(Properties.Resources.stgCntrlWrongNumberOfPartsError2, info.Quantity, info.EDNo, PartQuantity)
                            + Properties.Resources.stgCntrlNoReportWarning2, 
                            Properties.Resources.stgCntrlReportFromPartsCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    return false;
                }
            }
            return true;
        }
    }
}

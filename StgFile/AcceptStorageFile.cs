/*
 * Accept record store whose StorageDescription constructor builds an index on the initial ED
 * author, date and number, which SelectByInitialEd searches through INITIAL_ED_INDEX.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace beltatra.Stg.File
{
    public class AcceptStorageFile: StorageFile, IAcceptStorageAdapterForGates
    {
        public const Int32 INITIAL_ED_INDEX = 0;

        protected AcceptStorageFile(string nickName):
            base(nickName)
        {
        }

        public AcceptStorageFile(StorageDescription sd):
            base(sd)
        {
            CreateIndex(StorageAttribute.InitialEdEdAuthor, StorageAttribute.InitialEdEdDate, StorageAttribute.InitialEdEdNo);
        }

        public List<StorageAttributes> SelectByInitialEd(string edAuthor, string edDate, string edNo)
        {
            // Only the three fields of the initial-ED key are set on the filter.
            var filterAttributes= new StorageAttributes
            {
                InitialEdEdNo = edNo,
                InitialEdEdDate = edDate,
                InitialEdEdAuthor = edAuthor
            };

            return this.FindByIndex(filterAttributes, INITIAL_ED_INDEX);
        }

        /// <summary>
        /// Wraps this file in ShadowedAcceptStorage, which keeps the typed reference that
        /// SelectByInitialEd needs.
        /// </summary>
        internal override IUniversalStorage CreateShadowedStorage() =>
            new ShadowedAcceptStorage(this);
    }
}

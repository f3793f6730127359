/*
 * Holds an encoded message read by a gate together with the id of its storage record; its file
 * name comes from the storage attributes.
 */
using syvelio.Ufebs;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Stg;

namespace beltatra.Gate.SAX
{
    public class ChkGateEncodedMessage : StoredSourceMessage
    {

        #region IOC

        public string IdInStorage { get; }

        #endregion IOC

        #region .ctor

        public ChkGateEncodedMessage(string gateName, string fullFilename, StorageAttributes attributes)
            : base(gateName, fullFilename)
        {
            IdInStorage = attributes.RecId;
            base.Filename = attributes.FileName;
        }

        #endregion .ctor
    }
}

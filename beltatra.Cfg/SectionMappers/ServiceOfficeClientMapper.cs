/*
 * Keeps the list of service office clients stored as the UICList array in [ServiceOfficeClients]
 * and offers lookups by UIC, workplace number and SWIFT BIC. On first access each stored entry is
 * split on '#' into a ServiceOfficeClientInfo, and the list is then served from memory. Lookups
 * scan the list in order and return the first match or null. Changes to the in-memory list reach
 * the config only through Save or by assigning UicList.
 */
using System;
using System.Collections.Generic;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    public sealed class ServiceOfficeClientMapper : SectionMapperBase
    {
        public ServiceOfficeClientMapper(BeltatraCfgData configReader) : base(configReader) { }
        

        public override string SectionName => "ServiceOfficeClients";


        public bool IsUicInDict(string uic) => GetClientInfoByUic(uic) != null;
        

        public bool IsNumberInDict(string number) => GetClientInfoByArmNumber(number) != null;


        public ServiceOfficeClientInfo GetClientInfoByUic(string uic)
        {
            // Linear scan with ordinal, case-sensitive string equality; if UICs are duplicated,
            // the entry nearest the head wins.
            foreach (var clientInfo in UicList)
            {
                if (clientInfo.UIC == uic)
                {
                    return clientInfo;
                }
            }

            return null;
        }

        public bool GetClientInfoByUic(string uic, out ServiceOfficeClientInfo clientInfo)
        {
            bool foundFirst = false;
            bool foundSecond = false;

            clientInfo = null;

            foreach (var info in UicList)
            {
                if (info.UIC == uic)
                {
                    if (foundSecond)
                    {
                        return true;
                    }

                    clientInfo = info;
                    foundSecond = true;
                }
            }

            return foundFirst;
        }

        public ServiceOfficeClientInfo GetClientInfoByArmNumber(string workplaceNumber)
        {
            foreach (var clientInfo in UicList)
            {
                if (clientInfo.WorkplaceNumber == workplaceNumber)
                {
                    return clientInfo;
                }
            }

            return null;
        }

        public ServiceOfficeClientInfo GetClientInfoBySwiftBic(string swiftBic)
        {
            foreach (var clientInfo in UicList)
            {
                if (clientInfo.SwiftBic == swiftBic)
                {
                    return clientInfo;
                }
            }

            return null;
        }

        public ServiceOfficeClientInfo GetClientInfoByUicAndSwiftBic(string uic, string swiftBic)
        {
            foreach (var clientInfo in UicList)
            {
                if (clientInfo.UIC == uic && clientInfo.SwiftBic == swiftBic)
                {
                    return clientInfo;
                }
            }

            return null;
        }


        public LinkedList<ServiceOfficeClientInfo> UicList
        {
            get
            {
                // Fast path without the lock once the list is loaded; the volatile field means
                // another thread sees a fully published list.
                if (_clientInfoCollection != null)
                {
                    return _clientInfoCollection;
                }

                lock (_clientInfoCollectionLock)
                {
                    if (_clientInfoCollection != null)
                    {
                        return _clientInfoCollection;
                    }

                    // Built in a local and assigned only when complete, so a reader on the fast
                    // path never sees a half-filled list.
                    var clientInfoList = new LinkedList<ServiceOfficeClientInfo>();

                    foreach (var uic in GetArrayOption(_uicListOption))
                    {
                        // An entry with no '#' becomes a one-element array; handling that is left
                        // to the ServiceOfficeClientInfo constructor.
                        clientInfoList.AddLast(new ServiceOfficeClientInfo(uic.Split("#".ToCharArray())));
                    }
                    
                    _clientInfoCollection = clientInfoList;
                }

                return _clientInfoCollection;
            }

            set
            {
                _clientInfoCollection = value;

                // Assigning null skips the save, and the next get reloads the list from the
                // config.
                if (_clientInfoCollection == null)
                {
                    return;
                }

                Save();
            }
        }

        public void Save()
        {
            // Reads the field rather than UicList, so the list must already be loaded or assigned
            // before this is called.
            var strValue = new string[_clientInfoCollection.Count];
            int i = 0;

            foreach (var clientInfo in _clientInfoCollection)
            {
                strValue[i++] = clientInfo.ToString();
            }

            SetArrayOption(_uicListOption, strValue);
        }


        private volatile LinkedList<ServiceOfficeClientInfo> _clientInfoCollection;

        private readonly object _clientInfoCollectionLock = new object();
        
        private readonly string _uicListOption = "UICList";
    }
}

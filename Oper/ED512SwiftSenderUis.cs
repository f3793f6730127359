using System.Collections.Generic;
using syvelio.Ufebs;

namespace beltatra.Oper
{
    /// <summary>
    /// Класс отображения передачи отправителю ЕПС информации в формате xml документов о разрешении 
    /// на добавление идентификатора ОУ в список получателей искомого адреса УИС, для формы.
    /// </summary>
    public class SenderIsoUisNew : SenderIsoUis, ISenderUis
    {
        /// <summary>
        /// Returns new wrapper objects each time. Edits to the returned items do not change
        /// ISOTypeList.
        /// </summary>
        public List<IContainerTypeList> GetList()
        {
            List<IContainerTypeList> l = new List<IContainerTypeList>();
            foreach (var i in ISOTypeList)
            {
                var item = new ContainerIsoTypeList();
                item.SetTypeNo(i.ISOTypeNo);
                l.Add(item);
            }
            return l;
        }
        
        /// <summary>
        /// Copies only the type number into a new element, so the caller's container is not stored.
        /// </summary>
        public void AddToList(IContainerTypeList list)
        {
            var item = new IsoTypeList();
            item.ISOTypeNo = list.GetTypeNo();
            ISOTypeList.Add(item);
        }
        
        public string GetUis() 
        {
            return UIS;
        }
        
        public void SetUis(string val) 
        {
            UIS = val; 
        }
        
        public void ClearList()
        {
            ISOTypeList.Clear();
        }
    }

    /// <summary>
    /// Класс отображения передачи отправителю ЕПС информации в формате xml документов о разрешении 
    /// на добавление идентификатора ОУ в список получателей искомого адреса УИС, для формы.
    /// </summary>
    public class SenderTslcUisNew : SenderTslcUis, ISenderUis
    {
        /// <summary>
        /// Same copy semantics as the ISO variant, applied to TSLCTypeList.
        /// </summary>
        public List<IContainerTypeList> GetList()
        {
            List<IContainerTypeList> l = new List<IContainerTypeList>();
            foreach (var i in TSLCTypeList)
            {
                var item = new ContainerTslcTypeList();
                item.SetTypeNo(i.TSLCTypeNo);
                l.Add(item);
            }
            return l;
        }

        public void AddToList(IContainerTypeList list)
        {
            var item = new TslcTypeList();
            item.TSLCTypeNo = list.GetTypeNo();
            TSLCTypeList.Add(item);
        }
        
        public string GetUis() 
        {
            return UIS;
        }
        
        public void SetUis(string val) 
        {
            UIS = val; 
        }
        
        public void ClearList()
        {
            TSLCTypeList.Clear();
        }
    }

    /// <summary>
    /// Класс отображения передачи отправителю ЕПС информации в формате xml документов о разрешении 
    /// на добавление идентификатора ОУ в список получателей искомого адреса УИС, для формы.
    /// </summary>
    public class SenderSwiftUisNew : SenderSwiftBic, ISenderUis
    {
        /// <summary>
        /// Same copy semantics as the ISO variant, applied to SWIFTTypeList.
        /// </summary>
        public List<IContainerTypeList> GetList()
        {
            List<IContainerTypeList> l = new List<IContainerTypeList>();
            foreach (var i in SWIFTTypeList)
            {
                var item = new ContainerSwiftTypeList();
                item.SetTypeNo(i.SWIFTTypeNo);
                l.Add(item);
            }
            return l;
        }

        public void AddToList(IContainerTypeList list)
        {
            var item = new SwiftTypeList();
            item.SWIFTTypeNo = list.GetTypeNo();
            SWIFTTypeList.Add(item);
        }
        
        public string GetUis() 
        {
            return UIS;
        }
        
        public void SetUis(string val) 
        {
            UIS = val; 
        }
        
        public void ClearList()
        {
            SWIFTTypeList.Clear();
        }
    }
  
    /// <summary>
    /// These wrappers let the form read and write the type number without knowing which message
    /// family it belongs to.
    /// </summary>
    public class ContainerIsoTypeList : IsoTypeList, IContainerTypeList
    {
        public string GetTypeNo() { return ISOTypeNo; }
        public void SetTypeNo(string val) { ISOTypeNo = val; } 
    }

    public class ContainerTslcTypeList : TslcTypeList, IContainerTypeList
    {
        public string GetTypeNo() { return TSLCTypeNo; }
        public void SetTypeNo(string val) { TSLCTypeNo = val; } 
    }

    public class ContainerSwiftTypeList : SwiftTypeList, IContainerTypeList
    {
        public string GetTypeNo() { return SWIFTTypeNo; }
        public void SetTypeNo(string val) { SWIFTTypeNo = val; } 
    }
}

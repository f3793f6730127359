using System;
using System.Reflection;
using System.Security;
using System.Xml.Serialization;
using obveza.Crypto;
using obveza.Tools;
using obveza.Transport.Properties;

namespace obveza.Transport
{
    /// <summary>
    /// Конфиг для работы с СВК (wmq)
    /// </summary>
    public class SvkConfig : ConfigSection
    {
        /// <summary>
        /// Prefix returned to the base loader, so a property such as Server is looked up under an
        /// "svk-"-prefixed key.
        /// </summary>
        public const String subSectionPrefix = "svk-";

        protected override String GetSubSectionPrefix()
        {
            return subSectionPrefix;
        }

        #region Свойства, загружаемы напрямую
        public Protocol Protocol { get; set; }
        public String Interval { get; set; }
        public Int32 SendCountCycle { get; set; }
        public bool StopSendOnError { get; set; }
        public Int32 Attempt { get; set; }
        public Int32 TimeOut { get; set; }
        public bool ReceiptByPiece { get; set; }

        public string FormatMarker { get; set; }
        public string ReservedHosts { get; set; }

        public String Server { get; set; }
        public String Port { get; set; }
        public String Channel { get; set; }
        public String Manager { get; set; }
        public String QueueTo { get; set; }

        public String ManagerReply { get; set; }
        public String QueueReply { get; set; }
        public String QueueFrom { get; set; }

        public bool RequestCOATickets { get; set; }
        public bool RequestCODTickets { get; set; }
        public bool UseAppAuth { get; set; }

        public String httpServerTo { get; set; }
        public String httpServerFrom { get; set; }
        public String httpServer { get; set; }
        public Boolean Segmentation { get; set; }
        public String SegmentSize { get; set; }

        /// <summary>
        /// Stored encrypted; read it through DecryptedAppUser or SecureStringAppUser rather than
        /// directly.
        /// </summary>
        public String AppUser { get; set; }
        
        [XmlIgnore]
        public virtual String DecryptedAppUser
        {
            // Decrypts the stored AppUser with CryptoHelper, passing a resource value as the
            // second argument; the setter encrypts a plain value back into AppUser, so the
            // serialized field never holds plain text.
            get { return CryptoHelper.DecryptAes(AppUser, Resources.AppUser); }
            set { AppUser = CryptoHelper.EncryptAes(value); }
        }

        [XmlIgnore]
        public virtual SecureString SecureStringAppUser { get { return CryptoHelper.GetSecureString(AppUser, Resources.AppUser); } }

        /// <summary>
        /// Encrypted counterpart of DecryptedAppPassword; written back whenever that property is
        /// assigned.
        /// </summary>
        public String appPsw { get; set; }

        [XmlIgnore]
        public virtual String DecryptedAppPassword
        {
            get { return CryptoHelper.DecryptAes(appPsw, Resources.AppPassword); }
            set { appPsw = CryptoHelper.EncryptAes(value); }
        }

        [XmlIgnore]
        public virtual SecureString SecureStringAppPassword { get { return CryptoHelper.GetSecureString(appPsw, Resources.AppPassword); } }

        public Boolean ProxyUse { get; set; }
        public Boolean ProxyDefault { get; set; }
        public String ProxyAddr { get; set; }
        public String ProxyPort { get; set; }
        public String ProxyUser { get; set; }
       
        [XmlIgnore]
        public virtual String DecryptedProxyUser
        {
            get { return CryptoHelper.DecryptAes(ProxyUser, Resources.ProxyUser); }
            set { ProxyUser = CryptoHelper.EncryptAes(value); }
        }
        /// <summary>
        /// Encrypted proxy password, exposed decrypted through DecryptedProxyPassword and as a
        /// SecureString through SecureStringProxyPassword.
        /// </summary>
        public String proxyPsw { get; set; }
        [XmlIgnore]
        public virtual String DecryptedProxyPassword
        {
            get { return CryptoHelper.DecryptAes(proxyPsw, Resources.ProxyPassword); }
            set { proxyPsw = CryptoHelper.EncryptAes(value); }
        }
        public String ProxyDomain { get; set; }

        [XmlIgnore]
        public SecureString SecureStringProxyPassword { get { return CryptoHelper.GetSecureString(proxyPsw, Resources.ProxyPassword); } }
        #endregion

        #region Производные поля
        /// <summary>
        /// Папка для сброса в файл WMQ адресата
        /// </summary>
        public String mqAdrTo()
        {
            return String.Format("svk-mq://{0}:{1}/{2}/{3}/{4}/{5}/{6}",
                                 Server, Port, Channel, Manager, QueueTo, ManagerReply, QueueReply);
        }

        /// <summary>
        /// Папка для сброса в файл WMQ отправителя
        /// </summary>
        public String mqAdrFrom()
        {
            // Same scheme as mqAdrTo but ends at QueueFrom, with no reply manager or reply queue.
            return String.Format("svk-mq://{0}:{1}/{2}/{3}/{4}",
                                 Server, Port, Channel, Manager, QueueFrom);
        }

        /// <summary>
        /// Папка для сброса в файл HTTP адресата
        /// </summary>
        public String httpAdrTo()
        {
            return "svk-http://" + httpServerTo;
        }

        /// <summary>
        /// Папка для сброса в файл HTTP отправителя
        /// </summary>
        public String httpAdrFrom()
        {
            return "svk-http://" + httpServerFrom;
        }
        #endregion

        /// <summary>
        /// Lets the base load each property first, then fills the two HTTP server fields from an
        /// alternative key when the main key gave nothing.
        /// </summary>
        protected override void LoadPropertyValue(CfgData cfgData, PropertyInfo propertyInfo, String sectionName)
        {
            base.LoadPropertyValue(cfgData, propertyInfo, sectionName);
            if (propertyInfo.Name == "httpServerTo" && String.IsNullOrEmpty(httpServerTo))
            {
                // With the "svk-" prefix the fallback key is "svk-_httpAdrTo", read from the same
                // section.
                httpServerTo = cfgData.Get(sectionName, GetSubSectionPrefix() + "_httpAdrTo");
            }
            if (propertyInfo.Name == "httpServerFrom" && String.IsNullOrEmpty(httpServerFrom))
            {
                httpServerFrom = cfgData.Get(sectionName, GetSubSectionPrefix() + "_httpAdrFrom");
            }
        }
    }
}

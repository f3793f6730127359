namespace Transport.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Transport.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string trnsAuthenticationEnd
        {
            get
            {
                return ResourceManager.GetString("trnsAuthenticationEnd", resourceCulture);
            }
        }

        internal static string trnsAuthenticationStart
        {
            get
            {
                return ResourceManager.GetString("trnsAuthenticationStart", resourceCulture);
            }
        }

        internal static string trnsAuthFailedException
        {
            get
            {
                return ResourceManager.GetString("trnsAuthFailedException", resourceCulture);
            }
        }

        internal static string trnsConnectionLostStatus
        {
            get
            {
                return ResourceManager.GetString("trnsConnectionLostStatus", resourceCulture);
            }
        }

        internal static string trnsConnectionRefusedStatus
        {
            get
            {
                return ResourceManager.GetString("trnsConnectionRefusedStatus", resourceCulture);
            }
        }

        internal static string trnsEmptyMessageException
        {
            get
            {
                return ResourceManager.GetString("trnsEmptyMessageException", resourceCulture);
            }
        }

        internal static string trnsHTTPRequestError
        {
            get
            {
                return ResourceManager.GetString("trnsHTTPRequestError", resourceCulture);
            }
        }

        internal static string trnsIsClosed
        {
            get
            {
                return ResourceManager.GetString("trnsIsClosed", resourceCulture);
            }
        }

        internal static string trnsIsOpened
        {
            get
            {
                return ResourceManager.GetString("trnsIsOpened", resourceCulture);
            }
        }

        internal static string trnsLogAccepted
        {
            get
            {
                return ResourceManager.GetString("trnsLogAccepted", resourceCulture);
            }
        }

        internal static string trnsLogData
        {
            get
            {
                return ResourceManager.GetString("trnsLogData", resourceCulture);
            }
        }

        internal static string trnsLogError
        {
            get
            {
                return ResourceManager.GetString("trnsLogError", resourceCulture);
            }
        }

        internal static string trnsLogGotEmptyMessage
        {
            get
            {
                return ResourceManager.GetString("trnsLogGotEmptyMessage", resourceCulture);
            }
        }

        internal static string trnsLogHTTPAuthNotNeeded
        {
            get
            {
                return ResourceManager.GetString("trnsLogHTTPAuthNotNeeded", resourceCulture);
            }
        }

        internal static string trnsLogHTTPAuthSuccess
        {
            get
            {
                return ResourceManager.GetString("trnsLogHTTPAuthSuccess", resourceCulture);
            }
        }

        internal static string trnsLogSendNotificationCaption
        {
            get
            {
                return ResourceManager.GetString("trnsLogSendNotificationCaption", resourceCulture);
            }
        }

        internal static string trnsLogSendNotificationError
        {
            get
            {
                return ResourceManager.GetString("trnsLogSendNotificationError", resourceCulture);
            }
        }

        internal static string trnsLogSendNotificationSuccess
        {
            get
            {
                return ResourceManager.GetString("trnsLogSendNotificationSuccess", resourceCulture);
            }
        }

        internal static string trnsLogSent
        {
            get
            {
                return ResourceManager.GetString("trnsLogSent", resourceCulture);
            }
        }

        internal static string trnsLogSessionClosed
        {
            get
            {
                return ResourceManager.GetString("trnsLogSessionClosed", resourceCulture);
            }
        }

        internal static string trnsLogSessionOpened
        {
            get
            {
                return ResourceManager.GetString("trnsLogSessionOpened", resourceCulture);
            }
        }

        internal static string trnsLogTelnetAuthSuccess
        {
            get
            {
                return ResourceManager.GetString("trnsLogTelnetAuthSuccess", resourceCulture);
            }
        }

        internal static string trnsLogUserSessionIs
        {
            get
            {
                return ResourceManager.GetString("trnsLogUserSessionIs", resourceCulture);
            }
        }

        internal static string trnsLogUserSessionIsOpened
        {
            get
            {
                return ResourceManager.GetString("trnsLogUserSessionIsOpened", resourceCulture);
            }
        }

        internal static string trnsMQNotConnectedException
        {
            get
            {
                return ResourceManager.GetString("trnsMQNotConnectedException", resourceCulture);
            }
        }

        internal static string trnsNetworkAuthentication
        {
            get
            {
                return ResourceManager.GetString("trnsNetworkAuthentication", resourceCulture);
            }
        }

        internal static string trnsPrmMailName
        {
            get
            {
                return ResourceManager.GetString("trnsPrmMailName", resourceCulture);
            }
        }

        internal static string trnsTelnetAuthFailedException
        {
            get
            {
                return ResourceManager.GetString("trnsTelnetAuthFailedException", resourceCulture);
            }
        }

        internal static string trnsTelnetOperationTimeout
        {
            get
            {
                return ResourceManager.GetString("trnsTelnetOperationTimeout", resourceCulture);
            }
        }

        internal static string trnsUnknownUserException
        {
            get
            {
                return ResourceManager.GetString("trnsUnknownUserException", resourceCulture);
            }
        }

        internal static string trnsUriConnectionErrorException
        {
            get
            {
                return ResourceManager.GetString("trnsUriConnectionErrorException", resourceCulture);
            }
        }

        internal static string trnsWMQNotConnectedException
        {
            get
            {
                return ResourceManager.GetString("trnsWMQNotConnectedException", resourceCulture);
            }
        }

        internal static string trnsWrongHTTPAddressException
        {
            get
            {
                return ResourceManager.GetString("trnsWrongHTTPAddressException", resourceCulture);
            }
        }

        internal static string trnsWrongUriUsageException
        {
            get
            {
                return ResourceManager.GetString("trnsWrongUriUsageException", resourceCulture);
            }
        }

        internal static string trnsWrongWMQParamsException
        {
            get
            {
                return ResourceManager.GetString("trnsWrongWMQParamsException", resourceCulture);
            }
        }
    }
}

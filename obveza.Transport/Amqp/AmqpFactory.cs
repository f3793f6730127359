/*
 * Builds AMQP message receivers and senders, either from a URI or from an authority plus a queue
 * name, and runs a one-off broker connectivity check. Each receiver and sender gets one of two
 * lazily created process-wide connection factories that share the same TCP, buffer and frame
 * settings. The SSL factory also gets the EXTERNAL SASL profile and a certificate callback on
 * first use. URIs are built with *** as user name and password, while the real credentials travel
 * separately as getters. DIME handling is chosen per instance by passing an unwrap or wrap action,
 * or null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Amqp;
using obveza.Crypto;
using obveza.Logs;
using obveza.Tools;
using obveza.Transport.Extensions;
using obveza.Transport.Properties;
using static obveza.Transport.Helpers.UriHelpers;

namespace obveza.Transport.Amqp;

public static class AmqpFactory
{
    /// <summary>
    /// TCP values are in bytes and milliseconds. The 10000 ms send timeout is also reused as the
    /// receive timeout in CheckConnection.
    /// </summary>
    private const int TCP_SEND_BUFFER_SIZE = 16384; //16KB

    private const int TCP_SEND_TIMEOUT = 10000; //10sec


    private const int AMQP_MAX_FRAME_SIZE = 1048576; //1MB

    private const string SENSITIVE_DATA_BLANK = "***";

    private const int KEEP_ALIVE_TIME_MILLISECONDS = 900000; //15 minute
    private const int KEEP_ALIVE_INTERVAL_MILLISECONDS = 60000; //1 minute

    private const int MIN_BUFFER_SIZE = 64; //bytes
    private const int MAX_BUFFER_SIZE = 16777216; //16MB
    private const int MAX_MEMORY_SIZE = 536870912; // 512MB

    /// <summary>
    /// Both factories are separate instances built by the same method. The plain one is handed out
    /// as is, and GetFactory configures the SSL one once before its first handout.
    /// </summary>
    private static readonly Lazy<ConnectionFactory> _connectionFactoryLazy = new(CreateFactory);
    private static readonly Lazy<ConnectionFactory> _sslConnectionFactoryLazy = new(CreateFactory);

    private static ConnectionFactory CreateFactory()
    {
        ConnectionFactory factory = new()
        {
            BufferManager = new BufferManager(MIN_BUFFER_SIZE, MAX_BUFFER_SIZE, MAX_MEMORY_SIZE),
            TCP = { NoDelay = true, SendBufferSize = TCP_SEND_BUFFER_SIZE, SendTimeout = TCP_SEND_TIMEOUT, KeepAlive = new TcpKeepAliveSettings{KeepAliveInterval = KEEP_ALIVE_INTERVAL_MILLISECONDS, KeepAliveTime = KEEP_ALIVE_TIME_MILLISECONDS}},
            AMQP = { MaxFrameSize = AMQP_MAX_FRAME_SIZE }
        };

        return factory;
    }
        
        
    private static ConnectionFactory GetFactory(bool isSslEnabled)
    {
        if(!isSslEnabled)
        {
            return _connectionFactoryLazy.Value;
        }

        // IsValueCreated is false only before the first access, so InitSsl runs on the first SSL
        // request. Reading Value inside that call creates the instance, and later requests get the
        // already configured factory.
        if (!_sslConnectionFactoryLazy.IsValueCreated)
        {
            InitSsl(_sslConnectionFactoryLazy.Value);
        }
        
        return _sslConnectionFactoryLazy.Value;
    }

    private static void InitSsl(ConnectionFactory connectionFactory)
    {
        // With the EXTERNAL profile, the SASL exchange sends no user name or password.
        connectionFactory.SASL.Profile = global::Amqp.Sasl.SaslProfile.External;

        ConnectionFactory.SslSettings sslSettings = connectionFactory.SSL;
        // Checks run in this order. No policy errors means accept. A name mismatch or a missing
        // certificate means reject. Chain errors alone, with a chain of more than one element,
        // mean reject. Whatever remains, such as a chain error on a single self-signed certificate
        // or a null chain, is decided by building a fresh chain.
        sslSettings.RemoteCertificateValidationCallback += (_, brokerCertificate, chain, sslPolicyErrors) =>
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None) return true;

            if ((sslPolicyErrors & (System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch
                                    | System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable)) != 0) return false;

            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors
                && chain?.ChainElements is not null
                && chain.ChainElements.Count != 1) return false;

            return ValidateChainTrustRelationship();


            bool ValidateChainTrustRelationship()
            {
                // A new chain with default settings is built for the presented certificate, and
                // its Build result becomes the callback's answer.
                var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(brokerCertificate);
                var newChain = new System.Security.Cryptography.X509Certificates.X509Chain();
                return newChain.Build(cert);
            }
        };
    }

    public static IMessageReceiver CreateMessageReceiver(
        string uri,
        bool iSslEnabled,
        bool useDime,
        GetPropertyWrapper userNameGetter,
        GetPropertyWrapper passwordGetter,
        int receiveTimeout)
    {
        // The URI handed to the reader carries *** instead of credentials, and the caller's
        // original uri string is kept as the receiver's identity.
        Uri sourceUri = CreateUri(
            uri,
            iSslEnabled,
            userName: SENSITIVE_DATA_BLANK,
            password: SENSITIVE_DATA_BLANK);

        return BuildMessageReceiver(uri, iSslEnabled, useDime, userNameGetter, passwordGetter, sourceUri, receiveTimeout);
    }
        
    public static IMessageReceiver CreateMessageReceiver(
        string authority,
        string queueName,
        bool iSslEnabled,
        bool useDime,
        GetPropertyWrapper userNameGetter,
        GetPropertyWrapper passwordGetter,
        int receiveTimeout)
    {
        // No caller string exists in this overload, so the built URI's text becomes the receiver's
        // identity.
        Uri sourceUri = CreateAmqpUri(
            authority,
            queueName,
            iSslEnabled,
            userName: SENSITIVE_DATA_BLANK,
            password: SENSITIVE_DATA_BLANK);

        return BuildMessageReceiver(sourceUri.ToString(), iSslEnabled, useDime, userNameGetter, passwordGetter, sourceUri, receiveTimeout);
    }

    public static IMessageSender CreateMessageSender(
        string uri,
        bool iSslEnabled,
        bool useDime,
        bool isDurableEnabled,
        GetPropertyWrapper userNameGetter,
        GetPropertyWrapper passwordGetter)
    {
        Uri sourceUri = CreateUri(
            uri,
            iSslEnabled,
            userName: SENSITIVE_DATA_BLANK,
            password: SENSITIVE_DATA_BLANK);

        return BuildMessageSender(uri, iSslEnabled, useDime, isDurableEnabled, userNameGetter, passwordGetter, sourceUri);
    }
        
    public static IMessageSender CreateMessageSender(
        string authority,
        string queueName,
        bool iSslEnabled,
        bool useDime,
        bool isDurableEnabled,
        GetPropertyWrapper userNameGetter,
        GetPropertyWrapper passwordGetter)
    {
        Uri sourceUri = CreateAmqpUri(authority,
            queueName,
            iSslEnabled,
            userName: SENSITIVE_DATA_BLANK,
            password: SENSITIVE_DATA_BLANK);

        return BuildMessageSender(sourceUri.ToString(), iSslEnabled, useDime, isDurableEnabled, userNameGetter, passwordGetter, sourceUri);
    }
        
    

    private static IMessageReceiver BuildMessageReceiver(
        string uri,
        bool iSslEnabled,
        bool useDime,
        GetPropertyWrapper userNameGetter,
        GetPropertyWrapper passwordGetter,
        Uri sourceUri,
        int receiveTimeout)
    {
        // With DIME on, the receiver passes each successfully read item to UnwrapBytes; with it
        // off, the receiver gets null and leaves the data as read.
        Action<SourceItem> actionDimePreparation = useDime ? DimeExtensions.UnwrapBytes : null;

        IConnectionFactory factory = GetFactory(iSslEnabled);
        // The reader receives the URI with *** credentials, the real credential getters, the
        // shared factory and the receive timeout.
        AmqpReader amqpReader = new (sourceUri, userNameGetter, passwordGetter, factory, receiveTimeout);
            
        return new AmqpReceiver(uri, amqpReader, actionDimePreparation);
    }

    private static IMessageSender BuildMessageSender(
        string uri,
        bool iSslEnabled,
        bool useDime,
        bool isDurableEnabled,
        GetPropertyWrapper userNameGetter,
        GetPropertyWrapper passwordGetter,
        Uri sourceUri)
    {
        IConnectionFactory factory = GetFactory(iSslEnabled);
        // This mirrors the receiver case: with DIME on, WrapBytesForClient runs on each outgoing
        // message before it is written.
        Action<AOutcomingMessage> actionDimePreparation = useDime ? DimeExtensions.WrapBytesForClient : null;

        // isDurableEnabled reaches only the writer; the sender does not use it.
        return new AmqpSender(uri, new AmqpWriter(sourceUri, userNameGetter, passwordGetter, factory, isDurableEnabled), actionDimePreparation);
    }

    public static async Task CheckConnection(string authority,
        bool isSslEnabled,
        string userName,
        string password,
        IAlert messageTarget,
        CancellationToken cancellationSourceToken)
    {
        IMessageReceiver messageReceiver = null;
        string message;
        try
        {
                
            AddAlertText(
                string.Format(Resources.SvkHTTPConnCheckingText, authority),
                messageTarget,
                cancellationSourceToken);
                
            // Each check uses a fresh queue name: Guid format N gives 32 hex digits with no
            // hyphens. The plain user name and password are wrapped into getters, DIME is off, and
            // the receive timeout reuses the 10-second TCP send timeout.
            messageReceiver = CreateMessageReceiver(
                authority,
                string.Format("{0:N}", Guid.NewGuid()),
                isSslEnabled,
                false,
                new GetPropertyWrapper(() => { return userName; }),
                new GetPropertyWrapper(() => { return password; }),
                receiveTimeout: TCP_SEND_TIMEOUT);

            // Any failure or timeout of the check throws, and the exception's message is appended
            // to the unavailable notice.
            await messageReceiver.CheckSourceUnsafeAsync();

            message = string.Format(Resources.HostAvailable, authority);
        }
        catch(AggregateException e)
        {
            // The AggregateException is reduced to its innermost cause, so the user sees the
            // underlying message instead of the wrapper's.
            message = string.Format(Resources.HostUnavailable, authority) + " " + e.GetBaseException().Message;
        }
        catch (Exception e)
        {
            message = string.Format(Resources.HostUnavailable, authority) + " " + e.Message;
        }
        finally
        {
            messageReceiver?.CloseAsync();
        }

        // Exactly one result line is written per call after the finally block, whether the host
        // was reachable or not, unless cancellation was requested.
        AddAlertText(
            message,
            messageTarget,
            cancellationSourceToken);


    }
    
    private static void AddAlertText(string message, IAlert messageTarget, CancellationToken cancellationSourceToken)
    {
        // Once cancellation is requested, nothing more is written to the target; otherwise each
        // message is followed by its own line break.
        if (cancellationSourceToken.IsCancellationRequested) return;
        
        messageTarget.AddMessageText(message);
        messageTarget.AddMessageText(Environment.NewLine);
    }
}

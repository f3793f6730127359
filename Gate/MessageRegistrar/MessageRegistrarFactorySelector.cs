/*
 * Chooses the registrar factory for a gate type. Types outside a fixed set get null. For the rest,
 * the configured CAS transport decides: with AMQP, each gate type maps to a MessageRegistrar
 * factory, and with any other interface type every listed gate gets the directory-polling
 * IntervalCheckingFileQueue factory. The factories are shared static instances whose shown code
 * keeps no fields.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Common.Tools;

namespace beltatra.Gate.MessageRegistrar
{
    public static class MessageRegistrarFactorySelector
    {
        private static readonly MessageRegistrarFactory<QueueFileInfo> _messageRegistrarFactory = new MessageRegistrarFactory<QueueFileInfo>();

        /// <summary>
        /// Used for SwiftMt and SwiftMx, whose messages are wrapped in ListedFileInfo so that the
        /// last item of a batch can be marked.
        /// </summary>
        private static readonly MessageRegistrarFactory<ListedFileInfo> _registrarFactory = new MessageRegistrarFactory<ListedFileInfo>();

        private static readonly IntervalCheckingFileQueueFactory _intervalCheckingFileQueueFactory = new IntervalCheckingFileQueueFactory();

        /// <summary>
        /// Gate types that get a registrar at all. The set holds the same nine types as the keys of
        /// the factory map below, so the map lookup cannot miss for a type that passes this check.
        /// </summary>
        private static readonly HashSet<GateComponentType> _gateTypesWithRegistrator = new HashSet<GateComponentType>
        {
            GateComponentType.Val,
            GateComponentType.Agent,
            GateComponentType.Own,
            GateComponentType.ServiceOfficeOwn,
            GateComponentType.SwiftMt,
            GateComponentType.ServiceOfficeSwiftMt,
            GateComponentType.ServiceOfficeSwiftMxED506,
            GateComponentType.SwiftMx,
            GateComponentType.ServiceOfficeSwiftMxED514
        };

        private static readonly ReadOnlyDictionary<GateComponentType, IMessageRegistrarFactory> _messageRegistrarFactoryCollection =
            new ReadOnlyDictionary<GateComponentType, IMessageRegistrarFactory>
                (new Dictionary<GateComponentType, IMessageRegistrarFactory>
                {
                    { GateComponentType.Val, _messageRegistrarFactory },
                    { GateComponentType.Agent, _messageRegistrarFactory },
                    { GateComponentType.Own, _messageRegistrarFactory },
                    { GateComponentType.ServiceOfficeOwn, _messageRegistrarFactory },
                    { GateComponentType.SwiftMt, _registrarFactory },
                    { GateComponentType.ServiceOfficeSwiftMt, _messageRegistrarFactory },
                    { GateComponentType.ServiceOfficeSwiftMxED506, _messageRegistrarFactory },
                    { GateComponentType.SwiftMx, _registrarFactory },
                    { GateComponentType.ServiceOfficeSwiftMxED514, _messageRegistrarFactory },
                });

        /// <summary>
        /// The transport configuration is read on each call. Example: SwiftMt under AMQP yields the
        /// ListedFileInfo factory, Val under AMQP yields the QueueFileInfo one, either type under
        /// another interface yields the interval-checking factory, and a type outside the set
        /// yields null.
        /// </summary>
        internal static IMessageRegistrarFactory GetMessageRegistrarFactoryOrDefault(GateComponentType gateType)
        {
            if(!_gateTypesWithRegistrator.Contains(gateType))
            {
                return null;
            }
            var cas = beltatraCfg.CasTransport;
            return cas.InterfaceType == InterfaceType.eInterfaceAMQP
                ? _messageRegistrarFactoryCollection[gateType]
                : (IMessageRegistrarFactory)_intervalCheckingFileQueueFactory;
        }
               
    }
}

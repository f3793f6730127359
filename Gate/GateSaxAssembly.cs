/*
 * Loads the Gate.SAX assembly and creates gates from it by reflection. Each client gate type is
 * tied to a work-mode check and to a full class name. AddGates creates every type whose check is
 * true, passing the registrar factory chosen for that type, and links gates that produce messages
 * to the given GateInputRegistrator. The other factory methods take a short class name and add the
 * namespace prefix to it.
 */
using beltatra.Cfg.ConfigMappers;
using beltatra.Gate.MessageRegistrar;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

// Gate.SAX, loaded by name in Load(), derives from the gates here and uses their internal members.
[assembly: InternalsVisibleTo("Gate.SAX")]

namespace beltatra.Gate
{
    internal class GateSaxAssembly
    {
        private readonly Assembly _assembly;

        /// <summary>
        /// This is an instance field, so the work-mode checks are evaluated on each construction,
        /// that is, on each Load. Participant mode enables four types, agent mode one, and
        /// service-office mode four.
        /// </summary>
        private readonly ReadOnlyDictionary<GateComponentType, bool> _enabledGateDictionary = new ReadOnlyDictionary<GateComponentType, bool>(new Dictionary<GateComponentType, bool>
        {
            {GateComponentType.Own, beltatraCfg.IsParticipantWorkMode()},
            {GateComponentType.SwiftMt, beltatraCfg.IsParticipantWorkMode()},
            {GateComponentType.SwiftMx, beltatraCfg.IsParticipantWorkMode()},
            {GateComponentType.Val, beltatraCfg.IsParticipantWorkMode()},

            {GateComponentType.Agent, beltatraCfg.IsAgentWorkMode()},

            {GateComponentType.ServiceOfficeOwn, beltatraCfg.IsServiceOfficeWorkMode()},
            {GateComponentType.ServiceOfficeSwiftMt, beltatraCfg.IsServiceOfficeWorkMode()},
            {GateComponentType.ServiceOfficeSwiftMxED506, beltatraCfg.IsServiceOfficeWorkMode()},
            {GateComponentType.ServiceOfficeSwiftMxED514, beltatraCfg.IsServiceOfficeWorkMode()}
        });

        /// <summary>
        /// The prefix is added to short names, so CreateGate("GateUfebs") resolves
        /// "beltatra.Gate.SAX.GateUfebs".
        /// </summary>
        private static readonly string _typePrefix = "beltatra.Gate.SAX.";

        /// <summary>
        /// These names are already complete and are used without the prefix. Every key in
        /// _enabledGateDictionary is also present here, so the lookup in CreateClientGate finds an
        /// entry.
        /// </summary>
        private static readonly ReadOnlyDictionary<GateComponentType, string> _gateClassNameDictionary = new ReadOnlyDictionary<GateComponentType, string>(new Dictionary<GateComponentType, string>
        {
            {GateComponentType.Own, "beltatra.Gate.SAX.OwnFormatsProcessing.GateEd501"},
            {GateComponentType.SwiftMt, "beltatra.Gate.SAX.SwiftMtProcessing.GateEd503"},
            {GateComponentType.SwiftMx, "beltatra.Gate.SAX.SwiftMxProcessing.GateEd514"},
            {GateComponentType.Val, "beltatra.Gate.SAX.GateUfebs"},

            {GateComponentType.Agent, "beltatra.Gate.SAX.Agent.GateAgent"},

            {GateComponentType.ServiceOfficeOwn, "beltatra.Gate.SAX.ServiceOffice.GateEd501So"},
            {GateComponentType.ServiceOfficeSwiftMt, "beltatra.Gate.SAX.ServiceOffice.GateEd503So"},
            {GateComponentType.ServiceOfficeSwiftMxED506, "beltatra.Gate.SAX.ServiceOffice.GateEd506So"},
            {GateComponentType.ServiceOfficeSwiftMxED514, "beltatra.Gate.SAX.ServiceOffice.GateEd514So"},
        });

        private GateSaxAssembly(Assembly assembly)
        {
            _assembly = assembly;
        }

        public static GateSaxAssembly Load()
        {
            return new GateSaxAssembly(Assembly.Load("Gate.SAX"));
        }

        public void AddGates(List<IMessageProcessor> gateList, GateInputRegistrator registrar)
        {
            foreach (var item in _enabledGateDictionary.Where(x => x.Value))
            {
                gateList.Add(CreateClientGate(item.Key, registrar));
            }
        }

        /// <summary>
        /// Only a public parameterless constructor is used here. Assembly.CreateInstance returns
        /// null when the type is not found.
        /// </summary>
        public IMessageProcessor CreateGate(string className)
        {
            return (IMessageProcessor)_assembly.CreateInstance(_typePrefix + className);
        }
        /// <summary>
        /// The public instance constructor is chosen to match args, and the name is matched
        /// case-sensitively.
        /// </summary>
        public IMessageProcessor CreateGate(string className, object[] args)
        {
            return (IMessageProcessor)_assembly.CreateInstance(_typePrefix + className, false, BindingFlags.Default | BindingFlags.Instance
                                                         | BindingFlags.Public, null, args, null, null);
        }

        public IMessageProcessor CreateSvkGate(string className, IMessageProcessor gateChk)
        {
            return createGate(_typePrefix + className, new object[] { gateChk });
        }

        /// <summary>
        /// The gate's constructor must accept the registrar factory. A gate that is not an
        /// IGateMessageProducer is still returned, but its output is not linked to sndRegistrator.
        /// </summary>
        private IMessageProcessor CreateClientGate(GateComponentType componentType, GateInputRegistrator sndRegistrator)
        {
            var className = _gateClassNameDictionary[componentType];
            var registrarFactory = MessageRegistrarFactorySelector.GetMessageRegistrarFactoryOrDefault(componentType);
            var sender = createGate(className, new object[] { registrarFactory });
            var producer = sender as IGateMessageProducer;
            if (producer != null)
                producer.OnOutMessage += sndRegistrator.registerMessage;

            return sender;
        }

        private IMessageProcessor createGate(string className, object[] args)
        {
            return (IMessageProcessor)_assembly.CreateInstance(className, false, BindingFlags.Default | BindingFlags.Instance
                                                         | BindingFlags.Public, null, args, null, null);
        }
    }

}

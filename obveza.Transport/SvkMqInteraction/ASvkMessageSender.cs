/*
 * Base for СВК senders that only accept AOutcomingMessage objects; both filename-based Put
 * overloads throw NotSupportedException.
 */
using System;

namespace obveza.Transport.SvkMqInteraction
{
    public abstract class ASvkMessageSender : ASvkSource, IMessageSender
    {
        protected ASvkMessageSender(string uri, GateParameters gate_parameters) : base(uri, gate_parameters) { }

        public abstract ASendResult Put(AOutcomingMessage item);

        public ASendResult Put(string filename, byte[] data) { throw new NotSupportedException(); }
        public ASendResult Put(string filename, string sourceFilename) { throw new NotSupportedException(); }
    }
}

/*
 * Disposable internal contract for reading a response and sending an answer taken from a property
 * wrapper.
 */
using System;
using obveza.Crypto;

namespace obveza.Transport.NetAuthentication
{
    internal interface IAuthenticationStream : IDisposable
    {
        string GetResponse();

        void SendAnswer(GetPropertyWrapper answer);
    }
}

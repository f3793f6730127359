using obveza.Vcpia2.Interop;
using System;
using System.Runtime.InteropServices;

namespace obveza.Vcpia2
{
    /// <summary>
    /// Represents a TLS session context for establishing and managing secure TLS connections.
    /// </summary>
    /// <remarks>The <see cref="TlsSessionCtx"/> class provides methods for performing the TLS handshake,
    /// querying session information, and reading/writing encrypted data over a TLS connection. It is designed for
    /// advanced scenarios where manual control over the TLS session lifecycle is required. All methods must be called
    /// on a properly initialized session context. The <see cref="IDisposable"/> pattern is not implemented; call
    /// <see cref="Destroy"/> explicitly to release unmanaged resources. This class is suitable for use in applications
    /// that require custom TLS negotiation or integration with unmanaged code.</remarks>
    public class TlsSessionCtx
    {
        /// <summary>
        /// TLS connection handle
        /// </summary>
        internal IntPtr _contextHandle;
        /// <summary>
        /// This is the native TLS session handle. Both it and _contextHandle must be non-zero
        /// before any session call.
        /// </summary>
        internal IntPtr _hTls;

        public TlsSessionCtx() 
        {
            _hTls = IntPtr.Zero;
            _contextHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Every session operation except Destroy calls this first. A zero handle therefore becomes
        /// a managed exception rather than reaching native code.
        /// </summary>
        internal void checkInitialized()
        {
            if (_hTls == IntPtr.Zero || _contextHandle == IntPtr.Zero)
            {
                throw new Exception("Tls session context is not initialized");
            }
        }

        /// <summary>
        /// Performs the TLS handshake for an existing TLS session and returns the server response.
        /// </summary>
        /// <param name="Itls">The handshake message received from the TLS server encoded in ASN.1 DER format. This parameter can be null when the
        /// function is called the first time.</param>
        /// <returns>A byte array containing the TLS handshake message to be sent to the TLS server encoded in ASN.1 DER format, or
        /// null if no message needs to be sent.</returns>
        public byte[] Handshake(byte[] Itls) 
        {
            checkInitialized();
            byte[] result = null;
            // Both blocks start zeroed, so the finally block frees only what was actually
            // allocated.
            VcertInterop.mem_blk_t memBuf = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t memTlsMessage = new VcertInterop.mem_blk_t();

            try
            {
                // A null input leaves memBuf empty. A null input is how the first handshake call
                // is made.
                if (Itls != null)
                {
                    VcertObject.MarshalToMemBlk(ref Itls, ref memBuf);
                }

                // The returned memTlsMessage is owned by the native library and must be released
                // with VCERT_FreeMem, not Marshal.FreeHGlobal.
                uint retCode = VcertInterop.VCERT_TlsSessionHandshake(_contextHandle, _hTls, ref memBuf, out memTlsMessage);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                // This copies the native output into a managed array before the finally block
                // frees the native buffer.
                VcertObject.MarshalFromMemBlk(ref memTlsMessage, out result);
            }
            finally
            {
                // The input block came from the managed heap allocator, so it is released with
                // FreeHGlobal.
                if (memBuf.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(memBuf.data);
                }

                // Output is freed in the finally block even when a non-zero return code threw
                // above.
                if (memTlsMessage.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(_contextHandle, memTlsMessage.data);
                }
            }
            return result;
        }

        /// <summary>
        /// These numeric values are passed to VCERT_TlsSessionQuery as they stand. Each member must
        /// keep its value.
        /// </summary>
        public enum TlsQueryType : uint
        {
            PeerCertificateBlob = 1,
            ProtocolVersion = 2,
            CipherSuiteValue = 3,
            CipherSuiteDescription = 4,
            SessionShutdown = 5
        }

        /// <summary>
        /// Returns the raw bytes the library reports for the requested item. The native output
        /// block is freed before returning.
        /// </summary>
        public byte[] Query(TlsQueryType Type)
        {
            checkInitialized();
            VcertInterop.mem_blk_t memBuf = new VcertInterop.mem_blk_t();
            byte[] result = null;
            try
            {
                uint retCode = VcertInterop.VCERT_TlsSessionQuery(_contextHandle, _hTls, (uint)Type, out memBuf);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                // The result is copied out before the native block is released in the finally
                // block.
                VcertObject.MarshalFromMemBlk(ref memBuf, out result);
            }
            finally
            {
                if (memBuf.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(_contextHandle, memBuf.data);
                }
            }
            return result;
        }

        /// <summary>
        /// Completes the TLS session establishment process and determines whether additional data transfer is required.
        /// </summary>
        /// <remarks>This method must be called after the TLS handshake has been performed to finalize the
        /// secure channel setup. If the method returns <c>false</c>, call <see cref="Write(byte[])"/> and <see
        /// cref="Read(byte[])"/> to transfer encrypted data. Calling
        /// this method is necessary to properly close the TLS session.</remarks>
        /// <returns>true if the TLS session has been fully established and no further data exchange is required; otherwise, false
        /// if additional communication is needed.</returns>
        public bool Complete() 
        {
            // A return code of zero means the session is complete.
            checkInitialized();
            uint retCode = VcertInterop.VCERT_TlsSessionComplete(_contextHandle, _hTls);
            if (retCode == 0)
            {
                return true;
            }

            // This one return code is not an error. It means more Write and Read exchanges are
            // needed. Every other non-zero code throws.
            if (retCode == 0xe0700184u)
            {
                return false;
            }
            throw new VcertException(retCode);
        }

        /// <summary>
        /// Passes data through the session and returns the bytes the library produces. An empty or
        /// null input throws.
        /// </summary>
        public byte[] Write(byte[] Itls) 
        {
            checkInitialized();
            // An empty array is rejected too, although it is reported as ArgumentNullException.
            if (Itls == null || Itls.Length == 0)
            {
                throw new ArgumentNullException("Itls");
            }

            byte[] result = null;
            VcertInterop.mem_blk_t memBufIn = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t memBufOut = new VcertInterop.mem_blk_t();

            try
            {
                // The input is copied into the managed heap. It is freed with FreeHGlobal, while
                // the output is freed by the library.
                VcertObject.MarshalToMemBlk(ref Itls, ref memBufIn);
                uint retCode = VcertInterop.VCERT_TlsSessionWrite(_contextHandle, _hTls, ref memBufIn, out memBufOut);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                VcertObject.MarshalFromMemBlk(ref memBufOut, out result);
            }
            finally
            {
                if (memBufIn.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(memBufIn.data);
                }

                if (memBufOut.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(_contextHandle, memBufOut.data);
                }
            }
            return result;
        }
        /// <summary>
        /// This mirrors Write, with the same rules for input validation and buffer ownership.
        /// </summary>
        public byte[] Read(byte[] Itls) 
        {
            checkInitialized();
            if (Itls == null || Itls.Length == 0)
            {
                throw new ArgumentNullException("Itls");
            }

            byte[] result = null;
            VcertInterop.mem_blk_t memBufIn = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t memBufOut = new VcertInterop.mem_blk_t();

            try
            {
                // The input is copied into the managed heap. It is freed with FreeHGlobal, while
                // the output is freed by the library.
                VcertObject.MarshalToMemBlk(ref Itls, ref memBufIn);
                uint retCode = VcertInterop.VCERT_TlsSessionRead(_contextHandle, _hTls, ref memBufIn, out memBufOut);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                VcertObject.MarshalFromMemBlk(ref memBufOut, out result);
            }
            finally
            {
                if (memBufIn.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(memBufIn.data);
                }

                if (memBufOut.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(_contextHandle, memBufOut.data);
                }
            }
            return result;
        }

        /// <summary>
        /// Destroys the Vcert TLS session if it has been initialized; otherwise, does nothing.
        /// </summary>
        public void Destroy()
        {
            // Calling this again after a successful destroy does nothing, because both handles are
            // zeroed.
            if (!(_hTls == IntPtr.Zero || _contextHandle == IntPtr.Zero))
            {
                // Destroy Hsession
                uint retCode = VcertInterop.VCERT_TlsSessionDestroy(_contextHandle, _hTls);
                if (retCode != 0)
                {
                    // If destroy fails, the handles are kept. A later call or the finalizer will
                    // try again.
                    throw new VcertException(retCode);
                }
                // Clearing both handles afterwards makes every other method fail checkInitialized.
                _hTls = IntPtr.Zero;
                _contextHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// The finalizer swallows every exception, since an exception thrown from the finalizer
        /// thread would end the process.
        /// </summary>
        ~TlsSessionCtx()
        {
            try
            {
                Destroy();
            }
            catch (Exception)
            {
            }
        }
    }
}

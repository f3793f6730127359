using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using obveza.Vcpia2.Interop;


namespace obveza.Vcpia2
{
    /// <summary>
    /// Main Object of the library.
    /// All the operations with Certificates and CRLs are really done 
    /// in context of this object
    /// </summary>
    public class VcertObject
    {
        /// <summary>
        /// Open 'My' LOCAL_MACHINE certificate Store
        /// </summary>
        public const string CryptMy = "My";
        /// <summary>
        /// The value is 4194304 bytes, which is 4 × 1024 × 1024.
        /// </summary>
        private const int MaximumFileBlockSize = 4194304;
        //Default context handle
        IntPtr _contextHandle; 
        //Minimal context handle created by VCERT_InitMinimal
        IntPtr _contextMin;
        //Used to check if _contextHandle is set to certain value
        bool _initialized;
        //Private context storage so that VcertObject could keep up to 3 
        //independent context handles in addition to the default one
        IntPtr[] _contextHandles = new IntPtr[3];
        

        /// <summary>
        /// This constructor allows beginning the control of the context.
        /// To set up default context use methods 
        /// VcertObject.Initialize() or VcertObject.InitMinimal()
        /// since they may override settings, done here in the constructor
        /// </summary>
        public VcertObject()
        {
            _initialized = false;
            _contextHandle = IntPtr.Zero;
            _contextMin = IntPtr.Zero;

            // The constructor opens a minimal context of its own, separate from the default one.
            // It does not set _initialized, so every method that calls checkInitialized still
            // throws until Initialize or InitMinimal succeeds. The return code is not checked
            // here, so a failure leaves _contextMin at zero, and UnInitialize then skips it.
            VcertInterop.VCERT_InitMinimal(out _contextMin);
            
            for (int i = 0; i < 3; i++)
            { 
                _contextHandles[i] = IntPtr.Zero; 
            }
        }


        /// <summary>
        /// This copies a managed array into a new unmanaged HGlobal block. The caller owns that
        /// block and must release it with Marshal.FreeHGlobal. An empty array gives len 0 and a
        /// null pointer and allocates nothing, which is why the callers' finally blocks test data
        /// against IntPtr.Zero before freeing.
        /// </summary>
        internal static void MarshalToMemBlk(ref byte[] data, ref VcertInterop.mem_blk_t data_blk)
        {
            // A null array is not handled here, because data.Length would throw. Callers that
            // accept null skip this call themselves.
            if (data.Length != 0)
            {
                data_blk.len = data.Length;
                data_blk.data = Marshal.AllocHGlobal(data_blk.len);
                Marshal.Copy(data, 0, data_blk.data, data_blk.len);
            }
            else
            {
                data_blk.len = 0;
                data_blk.data = IntPtr.Zero;
            }
        }

        /// <summary>
        /// This returns a managed copy, so the native block can be freed afterwards without
        /// affecting the result. It returns null, never an empty array, when the block has no
        /// length or no pointer.
        /// </summary>
        internal static void MarshalFromMemBlk(ref VcertInterop.mem_blk_t data_blk, out byte[] out_data)
        {
            out_data = null;
            if (data_blk.len > 0 && data_blk.data != IntPtr.Zero)
            {
                out_data = new byte[data_blk.len];
                Marshal.Copy(data_blk.data, out_data, 0, data_blk.len);
            }
        }

        #region Initialization
        ///<summary>
        ///Set default context 
        ///(equals to VcertObject.Initialize(null) ).
        ///Contex is initialized for the default 'My' certificate store,
        ///(with the 'NoFlag'), ***CSP (Ru.Cryptopro)***.
        ///</summary>
        ///<remarks>
        /// Once initialized, all operations are performed 
        /// in the context of the default context.
        ///</remarks>
        /// <returns>*true* if context has been initialized</returns>
        public bool Initialize()
        {
            return Initialize(null, InitializeFlags.NoFlag);
        }

        ///<summary>
        ///Set default context for the desired PKCS#11 module or hardware device
        ///(PKCS#11 module is identified by 'profile' or 
        ///hardware device is identified by a device GUID).
        ///Contex of VcertObject will be initialized for the default 'My' certificate store,
        ///(with no Flag), ***PKCS#11***.
        ///</summary>
        ///<remarks>
        /// Once initialized, all operations are performed 
        /// in the context of the default context.
        ///</remarks>
        /// <param name="profile">PKCS#11 module name 
        /// or hardware device GUID</param>
        /// <returns>'true' if context has been initiallized</returns>
        public bool Initialize(string profile)
        {
            return Initialize(profile, InitializeFlags.NoFlag);
        }

        ///<summary>
        /// Set default context for 'My' LOCAL_MACHINE certificate Store
        /// (equals to VcertObject.Initialize(null, Flag) ).
        /// Contex is initialized with the chousen flag. 
        /// Default provider is ***CSP***.
        ///</summary>
        ///<remarks>
        /// Once initialized, all operations are performed 
        /// in the context of the default context.
        ///</remarks>
        /// <param name="flags">Initialize flags</param>
        /// <returns>'true' if context has been initiallized</returns>
        public bool Initialize(InitializeFlags flags)
        {
            return Initialize(null, flags);
        }

        /// <summary>
        /// Initializes CSP context for the selected certificate store with the 
        /// set of initialization flags. Default provider is ***CSP***.
        /// You can choose PKCS#11 provider with profile. profile can contain 
        /// either name of PKCS#11 module or device guid (for hardware device).
        /// </summary>
        /// <param name="profile">Profile name (can be a 'My', a PKCS#11 module name or hardware device GUID, 
        /// for instance 'BB45BB99-BA99-491A-AE9D-37F7CAF9CB06')</param>
        /// <param name="flags">Initialization flags</param>
        /// <returns>'true' if context has been initiallized</returns>
        public bool Initialize(string profile, InitializeFlags flags)
        {
            // A null or empty profile falls back to the 'My' store.
            uint retCode = VcertInterop.VCERT_Initialize(
                    new StringIntPtr(profile == null || profile.Length == 0
                                ? CryptMy : profile).pnt, 
                    (uint)flags, out _contextHandle);

            if (retCode != 0)
            {
                // The handle is cleared on failure so that UnInitialize never passes a half-opened
                // handle to the engine.
                _contextHandle = IntPtr.Zero;
                throw new VcertException(retCode);
            }
            // This flag is what checkInitialized tests. It is set only after the engine reports
            // success.
            _initialized = true;
            return _initialized;
        }

        /// <summary>
        /// Initializes local CSP context for the selected ***CSP*** Provider 
        /// keystore with parameters specified by the structure.
        /// </summary>
        /// <param name = "pse">Private key storage name</param>
        /// <param name = "localstore">Local storage name</param>
        /// <param name = "ldap">Hostname of LDAP server (To work with LDAP catalogue)</param>
        /// <param name="flags">Initialize flags</param>
        /// <returns>'true' if context has been initiallized</returns>
        public bool Initialize(string pse, string localstore, string ldap, InitializeFlags flags)
        {
            VcertInterop.local_param_t local_param = new VcertInterop.local_param_t();

            // The size sent is one pointer shorter than the full structure, while the overload
            // below sends the full size. The size field is what distinguishes the two call forms
            // to the engine.
            local_param.size = (IntPtr)(Marshal.SizeOf(
                typeof(VcertInterop.local_param_t)) - IntPtr.Size);
            local_param.flag = (uint)flags;
            local_param.pse = pse;
            local_param.localstore = localstore;
            local_param.ldap = ldap;
            // pincode parameter of local_param_t structure is reserved starting from
            // obveza.Vcpia2 1.5.191.0 version. For backward compatibility it is filled 
            // with an empty string.
            local_param.pincode = "";

            uint retCode = VcertInterop.VCERT_InitializeEx(
                VcertInterop.crypt_prov_t.CRYPT_LOCAL,
                ref local_param, out _contextHandle);

            if (retCode != 0)
            {
                _contextHandle = IntPtr.Zero;
                throw new VcertException(retCode);
            }
            _initialized = true;
            return _initialized;
        }

        /// <summary>
        /// Initializes local CSP context for the selected CSP 
        /// keystore with parameters specified by the structure.
        /// </summary>
        /// <param name = "pse">Private key storage name</param>
        /// <param name = "localstore">Local storage name</param>
        /// <param name = "ldap">Hostname of LDAP server (To work with LDAP catalogue)</param>
        /// <param name = "pincode">Pin-code which sets access to a private key stored in a non-removable storage (e.g. cryptopro certificate storage in Windows Registry)</param>
        /// <param name="flags">Initialize flags</param>
        /// <returns>'true' if context has been initiallized</returns>
        public bool Initialize(string pse, string localstore, string ldap, string pincode, InitializeFlags flags)
        {
            VcertInterop.local_param_t local_param = new VcertInterop.local_param_t();

            // The full structure size is sent here, pincode included.
            local_param.size = (IntPtr)Marshal.SizeOf(
                typeof(VcertInterop.local_param_t));
            local_param.flag = (uint)flags;
            local_param.pse = pse;
            local_param.localstore = localstore;
            local_param.ldap = ldap;
            local_param.pincode = pincode;

            uint retCode = VcertInterop.VCERT_InitializeEx(
                VcertInterop.crypt_prov_t.CRYPT_LOCAL,
                ref local_param, out _contextHandle);

            if (retCode != 0)
            {
                _contextHandle = IntPtr.Zero;
                throw new VcertException(retCode);
            }
            _initialized = true;
            return _initialized;
        }

        /// <summary>
        /// This method allows setting up secondary context handles. 
        /// Note: both 'My' and 'CA' certificate store contexts can be initiallized only with 
        /// appropriate GroupPolicy on timestamping server and Vcert.dll web-proxy service available.
        /// </summary>
		/// <param name="profile">Profile name</param>
        /// <param name="flags">Initialize flags</param>
        /// <param name="index">
        /// 1 (for 'My' certificate store)
        /// or
        /// 2 (for 'AuthRoot' certificate store)
        /// or
        /// 3 (for 'CA' certificate store)
        /// </param>
        /// <returns>'true' if function succeeded</returns>
        public bool Initialize(string profile, InitializeFlags flags, int index)
        {
            // Index values 1 to 3 map to slots 0 to 2. Out-of-range values return false instead of
            // throwing, unlike an engine failure.
            if (index < 1 || index > 3)
            {                
                return false;
            }

            // The new handle is written straight into its slot. This method never touches
            // _initialized, so a secondary context alone does not let checkInitialized pass.
            uint retCode = 
                VcertInterop.VCERT_Initialize(
                new StringIntPtr(profile == null || profile.Length == 0
                                    ? CryptMy : profile).pnt,
                (uint)flags, out _contextHandles[index - 1]);

            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }

            return true;
        }


        ///<summary>
        ///This method initializes a context for limited operations 
        ///plus VcertObject is in 'default' state, 
        ///so it should be used with other methods of the class 
        ///that set up secondary contexts, 
        ///for instance there is no need calling 
        ///VcertObject::Initialize() method afterwards.
        ///</summary>
        ///<remarks>VcertObject may only keep up to 3(three)
        /// independent context handles in addition to the 
        /// default context. So you can have up to 4(four) 
        /// different contexts simultaneously.
        ///</remarks>
        ///<remarks>
        /// Initialization of the __first__ context by VcertObject::InitMinimal 
        /// is mandatory in many cases.
        ///</remarks>
        ///<returns>'TRUE' if context has been initialized</returns>
        public bool InitMinimal()
        {
            // The minimal context here goes into the default handle, not into _contextMin, so
            // every later operation runs against it.
            uint retCode = VcertInterop.VCERT_InitMinimal(out _contextHandle);
            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
            _initialized = true;
            return _initialized;
        }

        /// <summary>
        /// Closes context created by a call of 
        /// VcertObject.Initialize with 'index' argument set.
        /// </summary>
        /// <param name="index">
        /// 1 (for 'My' certificate store)
        /// or
        /// 2 (for 'AuthRoot' certificate store)
        /// or
        /// 3 (for 'CA' certificate store)
        /// </param>
        /// <returns>'false' if index is out of range, otherwise 'true'</returns>
        public bool UnInitialize(int index)
        {
            if (index < 1 || index > 3)
            {
                return false;
            }

            // The zero check and the reset to zero below make a repeated close of the same index a
            // no-op.
            if (_contextHandles[index - 1] != IntPtr.Zero)
            {
                VcertInterop.VCERT_Uninitialize(_contextHandles[index - 1]);
                _contextHandles[index - 1] = IntPtr.Zero;
            }

            return true;
        }
        #endregion

        #region Hashing
        /// <summary>
        /// Calculates the hash of binary data.
        /// </summary>
        /// <param name="Algorithm">Hashing algorithm. 
        /// ***Available values:***
        ///- GOST_R_34_11_12_256
        ///- GOST_R_34_11_12_512
        ///- GOST_R_34_11_CPROCSP
        ///- GostR3411_94_CryptoProParamSet
        ///All these hashing algorithms are also available for 256- and 512-bit prime number length.
        /// When the prime number length is not specified, it is calculated depending on the key.
        /// </param>
        /// <param name="Data">Binary data (null can be provided)</param>
        /// <returns>Calculated hash value</returns>
        public byte[] BlkHashMem(string Algorithm, byte[] Data)
        {
            // Every public operation below starts with this check, so calling before Initialize or
            // InitMinimal throws ApplicationException, not an engine error.
            checkInitialized();
            if (Algorithm == null || Algorithm.Length == 0)
            {
                throw new ArgumentNullException("Algorithm");
            }

            VcertInterop.mem_blk_t data_blk = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t digest_blk = new VcertInterop.mem_blk_t();
            byte[] digest = null;
            try 
	        {	        
		        // A null Data leaves data_blk with zero length and a null pointer, so the engine
		        // receives an empty block rather than a null reference.
		        if (Data != null)
                {
                    VcertObject.MarshalToMemBlk(ref Data, ref data_blk);
                }

                uint retCode = 
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_BlkHashMem(
                    this._contextHandle, 
                    Algorithm,
                    ref data_blk, 
                    ref digest_blk);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                // The digest is copied out before the finally block frees the native buffer.
                VcertObject.MarshalFromMemBlk(ref digest_blk, out digest);
	        }
	        finally
	        {
                // Ownership is split: the input block came from AllocHGlobal and goes back with
                // FreeHGlobal, while the digest was allocated by the engine and must go back
                // through VCERT_FreeMem on the same context. Swapping the two calls would release
                // memory into the wrong allocator.
                if (data_blk.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(data_blk.data);
                }

                if (digest_blk.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        digest_blk.data);
                }
	        }
            return digest;
        }

        /// <summary>
        /// Calculates the hash of a file content.
        /// </summary>
        /// <param name="Algorithm">Hashing algorithm. 
        /// ***Available values:***
        ///- GOST_R_34_11_12_256
        ///- GOST_R_34_11_12_512
        ///- GOST_R_34_11_CPROCSP
        ///- GostR3411_94_CryptoProParamSet
        ///All these hashing algorithms are also available for 256- and 512-bit prime number length.
        /// When the prime number length is not specified, it is calculated depending on the key.
        /// </param>
        /// <param name="Data">Path to the file</param>
        /// <returns>Calculated hash value in Binary</returns>
        public byte[] BlkHashFile(string Algorithm, string Data)
        {
            checkInitialized();
            if (Algorithm == null || Algorithm.Length == 0)
            {
                throw new ArgumentNullException("Algorithm");
            }
            if (Data == null || Data.Length == 0)
            {
                throw new ArgumentNullException("Data");
            }
            VcertInterop.mem_blk_t digest_blk = new VcertInterop.mem_blk_t();
            byte[] digest = null;
            try 
	        {	        
                // The file is read by the engine, so the path is passed as is, and no input block
                // needs freeing.
                uint retCode = obveza.Vcpia2.Interop.VcertInterop.VCERT_BlkHashFile(
                        this._contextHandle, 
                        Algorithm,
                        Data, 
                        ref digest_blk);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                VcertObject.MarshalFromMemBlk(ref digest_blk, out digest);
	        }
	        finally
	        {
                if (digest_blk.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        digest_blk.data);
                }
	        }
            return digest;
        }
        #endregion
       
        #region Certificate management
        /// <summary>
        /// Find certificates by the given criteria.
        /// </summary>
        /// <param name="Param">Necessary search criteria</param>
        /// <returns>Collection of certificates that fit search criteria</returns>
        public CertificateCollection FindCertificates(FindParameters Param)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }

            VcertInterop.find_param_t param_t = new VcertInterop.find_param_t();
            try
            {
                // _Fill errors are rewrapped so that the caller sees the parameter name "Param",
                // with the original exception kept as the inner one.
                Param._Fill(ref param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException(
                    "specified parameters are invalid",
                    "Param", ex);
            }

            VcertInterop.find_result_t result = new VcertInterop.find_result_t();
            try
            {
                uint retCode = VcertInterop.VCERT_FindCert(
                    this._contextHandle, ref param_t,
                    out result);

                // Below are expected retCodes:
                // 0                - Zero or more certs were found.
                // 0xE0700046       - no more certificates.
                if (retCode != 0 && retCode != 0xE0700046)
                {
                    throw new VcertException(retCode);
                }
                return new CertificateCollection(ref result);
            }
            finally
            {
                // The result is released only when it holds entries. param_t is released on every
                // path, including when the search throws.
                if (result.num > 0) 
                {
                    VcertInterop.VCERT_FreeFindResult(
                        this._contextHandle, 
                        ref result);
                }

                FindParameters._Free(ref param_t);
            }
        }
        

        /// <summary>
        /// Builds Certificate object from a DER-encoded. 
        /// Undefined fields will contain a `zero' value.
        /// To parse undefined fields VcertObject.VerifyWizard() may be used.
        /// </summary>
        /// <param name="Encoded">DER-encoded Certificate to parse</param>
        /// <returns>Certificate that represents DER-encoded certificate</returns>
        public Certificate ParseCertificate(byte[] Encoded)
        {
            checkInitialized();
            if (Encoded == null || Encoded.Length == 0)
            {
                throw new ArgumentNullException("Encoded");
            }

            VcertInterop.mem_blk_t cert_blk = new VcertInterop.mem_blk_t();

            // This mask selects which certificate components the engine fills in. Components
            // outside the mask stay zero, as the summary warns.
            const uint necessaryComponents = 0x0007FFFF;


            // The output structure is allocated here because the engine writes into caller memory.
            // It is released with FreeHGlobal in every case.
            IntPtr cert_t_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(
                typeof(VcertInterop.certificate_t)));

            uint retCode = 0;


            try
            {
                VcertObject.MarshalToMemBlk(ref Encoded, ref cert_blk);

                retCode = VcertInterop.VCERT_ParseCert(
                    this._contextHandle, ref cert_blk,
                    necessaryComponents,
                    cert_t_ptr);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                // The structure is copied into the managed Certificate before the finally block
                // frees the native fields, so the returned object does not depend on them.
                return new Certificate((VcertInterop.certificate_t)Marshal.PtrToStructure(
                    cert_t_ptr, typeof(VcertInterop.certificate_t)));

            }
            finally
            {
                if (cert_blk.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(cert_blk.data);
                }

                // The native fields are released only after a successful parse. After a failed
                // parse the engine has not filled the structure, so there is nothing of its own to
                // free.
                if (retCode == 0)
                {
                    VcertInterop.VCERT_FreeCert(this._contextHandle, cert_t_ptr);
                }
                Marshal.FreeHGlobal(cert_t_ptr);
            }
        }
        
        /// <summary>
        /// Builds CRL object from a DER-encoded.
        /// </summary>
        /// <param name="Encoded">DER-encoded CRL to parse</param>
        /// <returns>CRL object.</returns>
        public CRL ParseCrl(byte[] Encoded)
        {
            checkInitialized();
            if (Encoded == null || Encoded.Length == 0)
            {
                throw new ArgumentNullException("Encoded");
            }

            VcertInterop.mem_blk_t crl_blk = new VcertInterop.mem_blk_t();
            VcertInterop.crl_t crl = new VcertInterop.crl_t();

            // This mask selects which CRL components the engine fills in.
            const uint necessaryComponents = 0x0000007F;


            IntPtr crl_t_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(
                typeof(VcertInterop.crl_t)));

            uint retCode = 0;


            try
            {
                crl_blk.len = Encoded.Length;
                crl_blk.data = Marshal.AllocHGlobal(Encoded.Length);
                Marshal.Copy(Encoded, 0, crl_blk.data, Encoded.Length);

                retCode = VcertInterop.VCERT_ParseCrl(
                    this._contextHandle, 
                    ref crl_blk,
                    necessaryComponents,
                    crl_t_ptr);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                // crl is copied from the output only on success. Its fields value then decides in
                // the finally block whether the engine-owned parts need freeing.
                crl = (VcertInterop.crl_t)Marshal.PtrToStructure(crl_t_ptr,
                    typeof(VcertInterop.crl_t));

                

                return new CRL(crl);

            }
            finally
            {
                if (crl_blk.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(crl_blk.data);
                }

                // A zero fields value means either the parse failed or nothing was filled, and in
                // both cases VCERT_FreeCrl is skipped.
                if (crl.fields != 0)
                {
                    VcertInterop.VCERT_FreeCrl(this._contextHandle, crl_t_ptr);
                }
                Marshal.FreeHGlobal(crl_t_ptr);
            }
        }

        /// <summary>
        /// Creates trusted certificates and CRLs storage. Storage will be  saved either to registry (.ACM)  
        /// or to file (.ACM, .SST). Trusted certificates and CRLs storage contain root certificates for verification 
        /// and corresponding CRl for chain validation. Besides, trusted storage may contain a private key and 
        /// an encrypted shared key. The shared key is required for encryption and signing message.
        /// </summary>
        /// <param name="certs">Certificate collection</param>
        /// <param name="crls">CRLs collection</param>
        /// <param name="psestore">Private key storage name</param>
        /// <param name="localstore">Local store name</param>
        /// <param name="flag">Flags for compatibility</param>
        public void CreateCertificateStore(memblockCollection certs, 
            memblockCollection crls,
            string psestore,
            string localstore,
            uint flag)
        {
            // Both collections must be non-empty. An empty CRL list is rejected just like a
            // missing one.
            if (certs == null || certs.Count == 0)
            {
                throw new ArgumentNullException("certs");
            }
            if (crls == null || crls.Count == 0)
            {
                throw new ArgumentNullException("crls");
            }
            if (psestore == null)
            {
                throw new ArgumentNullException("psestore");
            }
            if (localstore == null)
            {
                throw new ArgumentNullException("localstore");
            }
            // Only zero is accepted for flag. Any other value throws before anything is
            // marshalled.
            if (flag != 0)
            {
                throw new ArgumentException("flag");
            }
           
            IntPtr Certs_ptr = IntPtr.Zero; 
            IntPtr Crls_ptr = IntPtr.Zero; 

            try
            {
                // The two collections are turned into unmanaged arrays. Their _Free calls in the
                // finally block release them even when the engine call fails.
                certs._Fill(ref Certs_ptr);
                crls._Fill(ref Crls_ptr);
               
                uint retCode = obveza.Vcpia2.Interop.VcertInterop.VCERT_CreateCertificateStore(
                    this._contextHandle,
                    Certs_ptr, certs.Cnt,
                    Crls_ptr, crls.Cnt,
                    psestore,
                    localstore,
                    flag);

                if (retCode != 0 )
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                certs._Free(ref Certs_ptr);
                crls._Free(ref Crls_ptr);
            } 
        }

        /// <summary>
        /// This method allows creating an XML-query ('certificate_request' or 'initiate')
        /// for uploading the X.509 certificate to the Certificate Authority (CA). The certificate issued 
        /// by the CA is used for connection between the of the terminal and SecureWall.
        /// </summary>
        ///<param name="flag">
        /// Composition of the XML Request 
        /// (Initialize flags).
        /// Pass `0' if not sure
        ///</param>
        /// <param name="certTmpl">Template for XML-query</param>
        /// <param name="xmlRequest">XML-query (certificate_request, initiate)</param>
        public void CreateXmlRequest(XmlRequestFlags flag, 
            Certificate certTmpl, out byte[] xmlRequest)
        {
            checkInitialized();
            if (certTmpl == null)
            {
                throw new ArgumentNullException("certTmpl");
            }
            VcertInterop.certificate_t CertTmpl_t = new VcertInterop.certificate_t();
            VcertInterop.mem_blk_t XmlRequest_mem = new VcertInterop.mem_blk_t();
            certTmpl._Fill(ref CertTmpl_t);

            uint retCode = obveza.Vcpia2.Interop.VcertInterop.VCERT_CreateXmlRequest(
                this._contextHandle, (uint)flag,
                ref CertTmpl_t,
                ref XmlRequest_mem);

            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
            // The request bytes are copied into a managed array sized from the length the engine
            // reports.
            xmlRequest = new byte[XmlRequest_mem.len];
            Marshal.Copy(XmlRequest_mem.data, xmlRequest, 0, 
                XmlRequest_mem.len);
        }

        /// <summary>
        /// Exports the contents of default VcertObject context 
        /// (initialized by VcertObject.Constructor 
        /// or by VcertObject.Initialize) to the system store 
        /// ('My' certificate store and CRL store).
        /// </summary>
        /// <param name="flag">Operation flags</param>
        public void ExportToSystemStore(ExportToStoreFlags flag)
        {
            checkInitialized();
            uint retCode = VcertInterop.VCERT_ExportToSystemStore(
                this._contextHandle, (uint)flag);
            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
        }

        #endregion

        #region Extensions
        /// <summary>
        /// Parses AltnameEx extension.
        /// </summary>
        /// <param name="Encoded">DER-encoded Extension</param>
        /// <returns>Parsed extension</returns>
        public AltNameEx ParseAltnameEx(byte[] Encoded)
        {
            checkInitialized();
            if (Encoded == null || Encoded.Length == 0)
            {
                throw new ArgumentNullException("Encoded");
            }
            // This method and the two parsers after it copy the input into unmanaged memory
            // themselves instead of calling MarshalToMemBlk. The input has already been checked to
            // be non-empty.
            VcertInterop.mem_blk_t ext_blk = new VcertInterop.mem_blk_t();
            VcertInterop.altname_ex_t data = new VcertInterop.altname_ex_t();

            try
            {
                ext_blk.len = Encoded.Length;
                ext_blk.data = Marshal.AllocHGlobal(Encoded.Length);
                Marshal.Copy(Encoded, 0, ext_blk.data, Encoded.Length);

                uint retCode = VcertInterop.VCERT_ParseAltnameEx(
                    this._contextHandle, 
                    ref ext_blk,
                    out data);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                return new AltNameEx(data);
            }
            finally
            {
                if (ext_blk.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ext_blk.data);
                }

                // A nonzero othername_num means the engine allocated entries inside data, and only
                // then is VCERT_FreeAltnameEx called.
                if (data.othername_num != 0)
                {
                    VcertInterop.VCERT_FreeAltnameEx(this._contextHandle,
                        ref data);
                }
            }
        }


        /// <summary>
        /// Parses BasicConstraintsEx extension.
        /// </summary>
        /// <param name="Encoded">DER-encoded Extension</param>
        /// <returns>Parsed extension</returns>
        public BasicConstraintsEx ParseBasicConstraintsEx(byte[] Encoded)
        {
            checkInitialized();
            if (Encoded == null || Encoded.Length == 0)
            {
                throw new ArgumentNullException("Encoded");
            }
            VcertInterop.mem_blk_t ext_blk = new VcertInterop.mem_blk_t();
            VcertInterop.basic_constraints_ex_t data = new VcertInterop.basic_constraints_ex_t();

            try
            {
                ext_blk.len = Encoded.Length;
                ext_blk.data = Marshal.AllocHGlobal(Encoded.Length);
                Marshal.Copy(Encoded, 0, ext_blk.data, Encoded.Length);

                uint retCode = VcertInterop.VCERT_ParseBasicConstraintsEx(
                    this._contextHandle, 
                    ref ext_blk,
                    out data);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                // The wrapper object is built from the structure value. No engine release call
                // follows in this method.
                return new BasicConstraintsEx(data);
            }
            finally
            {
                if (ext_blk.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ext_blk.data);
                }
            }
        }

        /// <summary>
        /// Parses KeyIdentifierEx extension.
        /// </summary>
        /// <param name="Ikid">DER-encoded Extension</param>
        /// <returns>Key Identifier</returns>
        public byte[] ParseKeyIdentifierEx(byte[] Ikid)
        {
            checkInitialized();
            if (Ikid == null || Ikid.Length == 0)
            {
                throw new ArgumentNullException("Ikid");
            }

            VcertInterop.mem_blk_t ikid_blk = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t key_blk = new VcertInterop.mem_blk_t();
            byte[] key = null;
            
            try 
	        {	        
                VcertObject.MarshalToMemBlk(ref Ikid, ref ikid_blk);
                uint retCode = VcertInterop.VCERT_ParseKeyIdentifierEx(
                   this._contextHandle, ref ikid_blk, out key_blk);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                VcertObject.MarshalFromMemBlk(ref key_blk, out key);
	        }
	        finally
	        {
                if (ikid_blk.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ikid_blk.data);
                }

                if (key_blk.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(this._contextHandle, key_blk.data);
                }
	        }
            return key;
        }
        #endregion

        #region Conversion
        /// <summary>
        /// Converts a binary file to Base64 format.
        /// </summary>
        /// <param name="InBuf">A string to convert</param>
        /// <returns>Translated string</returns>
        public byte[] ToBase64(byte[] InBuf)
        {
            // Encoding does not need a context, so this method skips checkInitialized.
            if (InBuf == null || InBuf.Length == 0)
            {
                throw new ArgumentNullException("InBuf");
            }
            byte[] OutBuf = null;

            // The output buffer is sized as four thirds of the input plus 4 bytes of slack. For
            // example, a 10-byte input gets 40 / 3 + 4 = 17 bytes, and its Base64 form is 16
            // characters.
            int buf_size = (int)((InBuf.Length * 4)/3 + 4);

            IntPtr ptr = IntPtr.Zero;
            IntPtr ptrResult = IntPtr.Zero;
            try
            {
                IntPtr inl = (IntPtr)InBuf.Length;
                ptr = Marshal.AllocHGlobal(InBuf.Length);
                Marshal.Copy(InBuf, 0, ptr, InBuf.Length);

                ptrResult = Marshal.AllocHGlobal(buf_size);
                IntPtr outl = VcertInterop.VCERT_EncodeMem(ptrResult, ptr, inl);

                // The engine reports errors as a negative length, and that negative value is
                // reinterpreted as the unsigned error code.
                if (outl.ToInt32() < 0)
                {
                    throw new VcertException((uint)outl.ToInt32());
                }
                OutBuf = new byte[outl.ToInt32()];
                Marshal.Copy(ptrResult, OutBuf, 0, outl.ToInt32());
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
                if (ptrResult != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrResult);
                }
            }
            return OutBuf;
        }
       
        /// <summary>
        /// Converts a file from *Base64* to binary format.
        /// </summary>
        /// <param name="InBuf">A string to convert</param>
        /// <returns>Translated string</returns>
        public byte[] FromBase64(byte[] InBuf)
        {
            if (InBuf == null || InBuf.Length == 0)
            {
                throw new ArgumentNullException("InBuf");
            }

            // The output buffer is the same size as the input, since decoded Base64 is always
            // shorter than its text.
            int buf_size = (int)(InBuf.Length);

            byte[] OutBuf = null;
            IntPtr ptr = IntPtr.Zero;
            IntPtr ptrResult = IntPtr.Zero;
            try
            {
                IntPtr inl = (IntPtr)InBuf.Length;
                ptr = Marshal.AllocHGlobal(InBuf.Length);
                Marshal.Copy(InBuf, 0, ptr, InBuf.Length);

                ptrResult = Marshal.AllocHGlobal(buf_size);
                IntPtr outl = VcertInterop.VCERT_DecodeMem(ptrResult, ptr, inl);

                if (outl.ToInt32() < 0)
                {
                    throw new VcertException((uint)outl.ToInt32());
                }
                OutBuf = new byte[outl.ToInt32()];
                Marshal.Copy(ptrResult, OutBuf, 0, outl.ToInt32());
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
                if (ptrResult != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrResult);
                }
            }
            return OutBuf;
        }
        #endregion


        #region Signatures

        /// <summary>
        /// Signs the provided hash by context's certificate
        /// </summary>
        /// <param name="Hash">Hash</param>
        /// <returns>Signature</returns>
        public byte[] SignHash(byte[] Hash)
        {
            checkInitialized();
            if (Hash == null || Hash.Length == 0)
            {
                throw new ArgumentNullException("Hash");
            }
            // XferKeyId_ptr is always zero here. The engine receives a null key id, and the _Free
            // call in the finally block is given zero.
            IntPtr XferKeyId_ptr = IntPtr.Zero;
            byte[] Signature = null;
            VcertInterop.mem_blk_t hash_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t sign_mem 
                = new VcertInterop.mem_blk_t();
            try
            {
                hash_mem.len = Hash.Length;
                hash_mem.data = Marshal.AllocHGlobal(Hash.Length);
                Marshal.Copy(Hash, 0, hash_mem.data, Hash.Length);
                uint retCode = VcertInterop.VCERT_SignHashMem(
                                this._contextHandle,
                                XferKeyId_ptr,
                                ref hash_mem,
                                ref sign_mem);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                // The signature is copied out before the engine buffer is released in the finally
                // block.
                Signature = new byte[sign_mem.len];
                Marshal.Copy(sign_mem.data, Signature, 0, sign_mem.len);
            }
            finally
            {
                if (hash_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(hash_mem.data);
                }
                CertificateId._Free(XferKeyId_ptr);

                if (sign_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(this._contextHandle, 
                        sign_mem.data);
                }
            }
            return Signature;
        }
        /// <summary>
        /// Verifies the signature on the provided hash.
        /// </summary>
        /// <param name="Signer">DER-encoded certificate 
        /// that must correspond to the used private key</param>
        /// <param name="Hash">Hash to verify</param>
        /// <param name="Sign">Signature</param>
        /// <returns>TRUE on success</returns>
        public bool VerifyHash(byte[] Signer, 
            byte[] Hash, byte[] Sign)
        {
            checkInitialized();
            if (Hash == null || Hash.Length == 0)
            {
                throw new ArgumentNullException("Hash");
            }
            if (Signer == null || Signer.Length == 0)
            {
                throw new ArgumentNullException("Signer");
            }
            if (Sign == null || Sign.Length == 0)
            {
                throw new ArgumentNullException("Sign");
            }
            IntPtr XferKeyId_ptr = IntPtr.Zero;
            VcertInterop.mem_blk_t cert_mem
                = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t hash_mem
                = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t sign_mem
                = new VcertInterop.mem_blk_t();
            // retCode starts as a nonzero code, so the method returns false unless the engine call
            // is reached and reports 0.
            uint retCode = 0xE0700001;
            try
            {
                hash_mem.len = Hash.Length;
                hash_mem.data = Marshal.AllocHGlobal(Hash.Length);
                Marshal.Copy(Hash, 0, hash_mem.data, Hash.Length);

                sign_mem.len = Sign.Length;
                sign_mem.data = Marshal.AllocHGlobal(Sign.Length);
                Marshal.Copy(Sign, 0, sign_mem.data, Sign.Length);

                cert_mem.len = Signer.Length;
                cert_mem.data = Marshal.AllocHGlobal(Signer.Length);
                Marshal.Copy(Signer, 0, cert_mem.data, Signer.Length);

                retCode = VcertInterop.VCERT_VerifyHashMem(
                                this._contextHandle,
                                XferKeyId_ptr,
                                ref cert_mem,
                                ref hash_mem,
                                ref sign_mem);
                // 0xE0700019 is not thrown. It makes the method return false, so a signature that
                // fails to verify is reported as a result, while other engine errors still throw.
                if (retCode != 0 && retCode != 0xE0700019)
                {
                    throw new VcertException(retCode);
                }                
            }
            finally
            {
                if (hash_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(hash_mem.data);
                }
                if (sign_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(sign_mem.data);
                }
                if (cert_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(cert_mem.data);
                }
                CertificateId._Free(XferKeyId_ptr);
            }
            return (retCode == 0);
        }
        #endregion

        #region Verification
        /// <summary>
        /// The method 'prolongs' a certificate. A new certificate is created with the 
        /// 'NotBefore' field equal to the 'NotBefore' field of the source certificate.<br></br>
        /// Empty certificate data fields are completed with the certificate data.<br></br>
        /// There are several restrictions on the 'proton' value of fields in the new certificate.
        /// </summary>
        /// <param name="Cert">Source certificate</param>
        /// <returns>The new certificate</returns>
        /// <remarks>Vcert.dll version 1.4.x or above with the access to the CA server is required.</remarks>
        public Certificate CopyCertificate(Certificate Cert)
        {
            checkInitialized();
            if (Cert == null)
            {
                throw new ArgumentNullException("Cert");
            }
            VcertInterop.certificate_t CertTmpl_t =
                new VcertInterop.certificate_t();
            VcertInterop.certificate_tt result =
                new VcertInterop.certificate_tt();

            // _Fill returns false for an unusable template, and that becomes ArgumentException
            // before any engine call.
            if (!Cert._Fill(ref CertTmpl_t))
            {
                throw new ArgumentException("Cert");
            }
            uint retCode = obveza.Vcpia2.Interop.VcertInterop.VCERT_CopyCert(
                this._contextHandle, ref CertTmpl_t,
                out result);
            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
            // The result is built from a structure the engine returned by value, and no release
            // call follows in this method.
            return new Certificate(result);
        }
        
        /// <summary>
        /// Verifies DER-encoded certificate.
        /// </summary>
        /// <param name="Param">Verification parameters (chain length, 
        /// side information etc.)</param>
        /// <param name="Cert">DER-encoded certificate to verify</param>
        /// <returns>Verified certificate</returns>
        public Certificate VerifyCertificate(
            VerifyParameters Param,
            byte[] Cert)
        {
            checkInitialized();
            if (Cert == null || Cert.Length == 0)
            {
                throw new ArgumentNullException("Cert");
            }
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            VcertInterop.verify_param_t retCode_;
            if (!Param._Fill(out retCode_))
            {
                throw new ArgumentException("Param");
            }
            VcertInterop.mem_blk_t cert_mem
                = new VcertInterop.mem_blk_t();
            // The engine writes the verified certificate into this caller-allocated block.
            IntPtr retCodePtr = Marshal.AllocHGlobal(
                Marshal.SizeOf(
                typeof(VcertInterop.certificate_t)));

            Certificate verified = null;

            try
            {
                VcertObject.MarshalToMemBlk(ref Cert, ref cert_mem);
                uint retCode = VcertInterop.VCERT_VerifyCert(
                    this._contextHandle,
                    ref retCode_,
                    ref cert_mem,
                    retCodePtr);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                verified = new Certificate(
                        (VcertInterop.certificate_t)Marshal.PtrToStructure(
                        retCodePtr, typeof(VcertInterop.certificate_t)));
                return verified;
            }
            finally
            {
                if (cert_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(cert_mem.data);
                }

                // verified is non-null only after the engine succeeded and the structure was
                // copied, so VCERT_FreeCert runs only on filled memory.
                if (verified != null)
                {
                    VcertInterop.VCERT_FreeCert(this._contextHandle, retCodePtr);
                }

                if (retCodePtr != IntPtr.Zero)
                { 
                    Marshal.FreeHGlobal(retCodePtr); 
                }
            }
        }
        
        /// <summary>
        /// Verifies DER-encoded certificate using CMS verification parameters.
        /// </summary>
        /// <param name="Param">Cms Verification parameters</param>
        /// <param name="Cert">DER-encoded certificate to verify</param>
        /// <returns>Verified certificate</returns>
        public Certificate VerifyCert(
            CmsVerifyParameters Param,
            byte[] Cert)
        {
            checkInitialized();
            if (Cert == null || Cert.Length == 0)
            {
                throw new ArgumentNullException("Cert");
            }
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            VcertInterop.verify_param_t retCode_;
            // CmsVerifyParameters fill the same verify_param_t, so this overload calls the same
            // VCERT_VerifyCert as VerifyCertificate.
            if (!Param._Fill(out retCode_))
            {
                throw new ArgumentException("Param");
            }
            VcertInterop.mem_blk_t cert_mem
                = new VcertInterop.mem_blk_t();
            IntPtr retCodePtr = Marshal.AllocHGlobal(
                Marshal.SizeOf(
                typeof(VcertInterop.certificate_t)));

            Certificate verified = null;

            try
            {
                VcertObject.MarshalToMemBlk(ref Cert, ref cert_mem);
                uint retCode = VcertInterop.VCERT_VerifyCert(
                    this._contextHandle,
                    ref retCode_,
                    ref cert_mem,
                    retCodePtr);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }


                verified = new Certificate(
                        (VcertInterop.certificate_t)Marshal.PtrToStructure(
                        retCodePtr, typeof(VcertInterop.certificate_t)));
                return verified;
            }
            finally
            {
                if (cert_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(cert_mem.data);
                }

                if (verified != null)
                {
                    VcertInterop.VCERT_FreeCert(this._contextHandle, retCodePtr);
                }

                if (retCodePtr != IntPtr.Zero)
                { 
                    Marshal.FreeHGlobal(retCodePtr); 
                }
            }
        }

        /// <summary>
        /// Checks the Policies extension for compliance with the requirements 
        /// that are preset to an index card. If a set of policies in the certificate 
        /// is found in the required set of policies of the verification policy, 
        /// the function is successfully executed.
        /// </summary>
        /// <param name="Param">Fields to be checked</param>
        /// <param name="Cert">Certificate</param>
        /// <returns>
        /// TRUE If the set of policies in the certificate fulfils the requirements 
        /// imposed on it or if the check succeeds.
        /// </returns>
        public bool VerifyCertificatePolicy(
            VerifyPolicyParameters Param,
            byte[] Cert)
        {
            checkInitialized();
            if (Cert == null || Cert.Length == 0)
            {
                throw new ArgumentNullException("Cert");
            }
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            VcertInterop.verify_policy_param_t Param_t 
                = new VcertInterop.verify_policy_param_t();
            if (!Param._Fill(ref Param_t))
            {
                throw new ArgumentException("Param");
            }

            VcertInterop.mem_blk_t cert_mem
                = new VcertInterop.mem_blk_t();
            // The method either returns true or throws. The false path can only occur if the
            // engine call is never reached.
            uint retCode = 0xE0700001;

            try
            {
                cert_mem.len = Cert.Length;
                cert_mem.data = Marshal.AllocHGlobal(Cert.Length);
                Marshal.Copy(Cert, 0, cert_mem.data, Cert.Length);

                retCode = VcertInterop.VCERT_VerifyCertificatePolicy(
                    this._contextHandle,
                    ref Param_t,
                    ref cert_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                if (cert_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(cert_mem.data);
                }
            }
            return (retCode == 0);
        }

        /// <summary>
        /// Checks the Policies extension and NextUpdate for compliance with the requirements 
        /// which are preset to the index.
        /// </summary>
        /// <param name="Param">Fields to be checked</param>
        /// <param name="Crl">CRL</param>
        /// <returns>
        /// TRUE if CRL is valid and is not exactly irrelevant.
        /// </returns>
        public bool VerifyCrlPolicy(
            VerifyPolicyParameters Param,
            byte[] Crl)
        {
            checkInitialized();
            if (Crl == null || Crl.Length == 0)
            {
                throw new ArgumentNullException("Crl");
            }
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            VcertInterop.verify_policy_param_t Param_t 
                = new VcertInterop.verify_policy_param_t();
            if (!Param._Fill(ref Param_t))
            {
                throw new ArgumentException("Param");
            }

            VcertInterop.mem_blk_t crl_mem
                = new VcertInterop.mem_blk_t();
            // As with the certificate policy check, a nonzero engine code throws rather than
            // returning false.
            uint retCode = 0xE0700001;

            try
            {
                crl_mem.len = Crl.Length;
                crl_mem.data = Marshal.AllocHGlobal(Crl.Length);
                Marshal.Copy(Crl, 0, crl_mem.data, Crl.Length);

                retCode = VcertInterop.VCERT_VerifyCrlPolicy(
                    this._contextHandle,
                    ref Param_t,
                    ref crl_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                if (crl_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(crl_mem.data);
                }
            }
            return (retCode == 0);
        }
        #endregion
        
        #region Visualization
        /// <summary>
        /// Opens the 'Certificate' property sheet.
        /// </summary>
        /// <param name="cert">DER-encoded certificate to show</param>
        public void ShowCertificate(byte[] cert)
        {
            checkInitialized();
            if (cert == null || cert.Length == 0)
            {
                // The message names "Cert" although the parameter is cert. Parameter names in
                // these messages are plain strings the compiler does not check.
                throw new ArgumentNullException("Cert");
            }

            VcertInterop.mem_blk_t cert_mem 
                = new VcertInterop.mem_blk_t();
            try
            {
                VcertObject.MarshalToMemBlk(ref cert, ref cert_mem);

                uint retCode = VcertInterop.VCERT_ShowCertificate(
                    this._contextHandle,
                    ref cert_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                if (cert_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(cert_mem.data);
                }
            }
        }

        /// <summary>
        /// Opens the 'Certificate' property sheet.
        /// </summary>
        /// <param name="hWnd">Parent window descriptor</param>
        /// <param name="cert">DER-encoded certificate to show</param>
        public void ShowCertificateEx(IntPtr hWnd, byte[] cert)
        {
            checkInitialized();
            if (cert == null || cert.Length == 0)
            {
                throw new ArgumentNullException("Cert");
            }

            VcertInterop.mem_blk_t cert_mem 
                = new VcertInterop.mem_blk_t();
            try
            {
                VcertObject.MarshalToMemBlk(ref cert, ref cert_mem);

                uint retCode = VcertInterop.VCERT_ShowCertificateEx(
                    this._contextHandle, hWnd,
                    ref cert_mem);
                    
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                if (cert_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(cert_mem.data);
                }
            }
        }

        /// <summary>
        /// Opens the 'CRL' property sheet.
        /// </summary>
        /// <param name="crl">DER-encoded CRL to show</param>
        public void ShowCrl(byte[] crl)
        {
            checkInitialized();
            if (crl == null || crl.Length == 0)
            {
                throw new ArgumentNullException("crl");
            }
            VcertInterop.mem_blk_t crl_mem 
                = new VcertInterop.mem_blk_t();

            try
            {
                VcertObject.MarshalToMemBlk(ref crl, ref crl_mem);

                uint retCode = VcertInterop.VCERT_ShowCrl(
                    this._contextHandle,
                    ref crl_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

            }
            finally
            {
                if (crl_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(crl_mem.data);
                }
            }
        }

        /// <summary>
        /// Opens the 'CRL' property sheet.
        /// </summary>
        /// <param name="hWnd">Parent window descriptor</param>
        /// <param name="crl">DER-encoded CRL to show</param>
        public void ShowCrlEx(IntPtr hWnd, byte[] crl)
        {
            checkInitialized();

            if (crl == null || crl.Length == 0)
            {
                throw new ArgumentNullException("crl");
            }
            VcertInterop.mem_blk_t crl_mem 
                = new VcertInterop.mem_blk_t();

            try
            {
                VcertObject.MarshalToMemBlk(ref crl, ref crl_mem);

                uint retCode = VcertInterop.VCERT_ShowCrlEx(
                    this._contextHandle,
                    hWnd, ref crl_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }


            }
            finally
            {
                if (crl_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(crl_mem.data);
                }
            }
        }

        /// <summary>
        /// Shows Request property sheet.
        /// </summary>
        /// <param name="hWnd">Parent window descriptor</param>
        /// <param name="req">XML-encoded request</param>
        public void ShowRequestEx(IntPtr hWnd, byte[] req)
        {
            checkInitialized();

            if (req == null || req.Length == 0)
            {
                throw new ArgumentNullException("req");
            }
            VcertInterop.mem_blk_t request_mem 
                = new VcertInterop.mem_blk_t();

            try
            {
                VcertObject.MarshalToMemBlk(ref req, ref request_mem);

                uint retCode = VcertInterop.VCERT_ShowRequestEx(
                    this._contextHandle, hWnd,
                    ref request_mem);

                if (retCode !=0)
                {
                    throw new VcertException(retCode);
                }

            }
            finally
            {
                if (request_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(request_mem.data);
                }
            }
        }

        /// <summary>
        /// Shows Revocation property sheet.
        /// </summary>
        /// <param name="hWnd">Parent window descriptor</param>
        /// <param name="rev">XML-encoded request</param>
        public void ShowRevocationEx(IntPtr hWnd, byte[] rev)
        {
            checkInitialized();

            if (rev == null || rev.Length == 0)
            {
                throw new ArgumentNullException("rev");
            }
            VcertInterop.mem_blk_t request_mem 
                = new VcertInterop.mem_blk_t();

            try
            {
                VcertObject.MarshalToMemBlk(ref rev, ref request_mem);

                uint retCode = VcertInterop.VCERT_ShowRevocationEx(
                    this._contextHandle, hWnd,
                    ref request_mem);

                if (retCode !=0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                if (request_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(request_mem.data);
                }
            }
        }
        #endregion

        #region Update CRLs
        /// <summary>
        /// Updates all CRLs and OCSPs contained in the 'CA' store.
        /// </summary>
        /// <remarks>
        /// Note: CRLs/OCSPs are also updated upon calling 
        /// ***VcertObject::Initialize*** 
        /// if ***VcertObject::InitializeFlags.InitCheckExpired*** flag is specified.
        /// </remarks>
        public void UpdateCRLs()
        {
            checkInitialized();

            uint retCode = VcertInterop.VCERT_UpdateCRLs(this._contextHandle);
            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
        }
        
        /// <summary>
        /// Sends a control command to the context.
        /// </summary>
        /// <param name="hWnd">Parent window descriptor</param>
        /// <param name="cmd">Command</param>
        /// <param name="idat">Input data (may be null)</param>
        /// <param name="odat">Output data</param>
        /// <param name="flag">Control flags</param>
        public void ControlEx(IntPtr hWnd, VcertCmd cmd, byte[] idat, 
            out byte[] odat, CtrlFlags flag)
        {
            checkInitialized();
            VcertInterop.mem_blk_t idat_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t odat_mem = new VcertInterop.mem_blk_t();
            
            try 
	        {	        
		        // A null idat leaves the input block empty and the command runs with no input.
		        if (idat != null)
                {
                    VcertObject.MarshalToMemBlk(ref idat, ref idat_mem);
                }

                // For UpdateCRLsCrit the caller supplies a 1024-byte output buffer. Every other
                // command leaves odat_mem empty and lets the engine allocate the output.
                if (cmd == VcertCmd.UpdateCRLsCrit)
                {
                    odat_mem.len = 1024;
                    odat_mem.data = Marshal.AllocHGlobal(
                        odat_mem.len);
                }

                uint retCode
                    = VcertInterop.VCERT_ControlEx(
                    this._contextHandle, hWnd,
                    (uint)cmd, ref idat_mem,
                    ref odat_mem, (uint)flag);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                VcertObject.MarshalFromMemBlk(ref odat_mem, out odat);
                // For UpdateCRLsCrit, a first output byte of 0 means an invalid certificate in the
                // cached chains, and odat is then returned as null.
                if (cmd == VcertCmd.UpdateCRLsCrit 
                    && odat.Length != 0 
                    && odat[0] == 0)
                    //0 means invalid certificate in cached certificate chains
                {
                    odat = null;
                }
	        }
	        finally
	        {
                if (idat_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(idat_mem.data);
                }

                if (odat_mem.data != IntPtr.Zero)
                {
                    // The release must match who allocated the buffer: the 1024-byte buffer from
                    // this method goes back with FreeHGlobal, while engine output goes back
                    // through VCERT_FreeMem.
                    if (cmd != VcertCmd.UpdateCRLsCrit)
                    {
                        VcertInterop.VCERT_FreeMem(this._contextHandle,
                            odat_mem.data);
                    }
                    else
                    {
                        Marshal.FreeHGlobal(odat_mem.data);
                    }
                }
	        }
        }
        #endregion


        #region STA 4.7 (Packages)

        /// <summary>
        /// Imports data from a buffer to a local certificate store.
        /// </summary>
        /// <param name="Param">Import parameters</param>
        /// <param name="Data">Binary data for import</param>
        public void ImportMemory(ImportParameters Param, byte[] Data)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            VcertInterop.import_param_t Param_t;
            // _Fill hands back a filled structure via out. ImportParameters._Free in the finally
            // block releases whatever it allocated, including when the engine call fails.
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }
            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            try
            {
                // Data is used without a null check here, so a null Data throws
                // NullReferenceException before any engine call.
                Data_mem.len = Data.Length;
                Data_mem.data = Marshal.AllocHGlobal(Data.Length);
                Marshal.Copy(Data, 0, Data_mem.data, Data.Length);

                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_ImportMem(
                            this._contextHandle,
                            ref Param_t,
                            ref Data_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }
                ImportParameters._Free(ref Param_t);
            }
        }

        /// <summary>
        /// Imports data from a file to a local certificate store.
        /// </summary>
        /// <param name="Param">Import parameters</param>
        /// <param name="Data">Path to file</param>
        public void ImportFile(ImportParameters Param, string Data)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            VcertInterop.import_param_t Param_t;
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }

            try
            {
                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_ImportFile(
                            this._contextHandle,
                            ref Param_t,
                            Data);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                ImportParameters._Free(ref Param_t);
            }
        }
        
        /// <summary>
        /// Exports object from the selected certificate store 
        /// to a block of binary memory.
        /// </summary>
        /// <param name="Param">Export parameters</param>
        /// <returns>Binary data</returns>
        public byte[] ExportMemory(ExportParameters Param)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();

            VcertInterop.export_param_t Param_t;
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }
            byte[] Data;

            try
            {
                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_ExportMem(
                            this._contextHandle,
                            ref Param_t,
                            ref Data_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                // The exported bytes are copied out before the engine buffer is freed.
                Data = new byte[Data_mem.len];
                Marshal.Copy(Data_mem.data, Data, 0, Data_mem.len);
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Data_mem.data);
                }
                ExportParameters._Free(ref Param_t);
            }

            return Data;
        }

        /// <summary>
        /// Exports object from the selected certificate store to a file.
        /// </summary>
        /// <param name="Param">Export parameters</param>
        /// <param name="outfile">Path to output file</param>
        public void ExportFile(ExportParameters Param, string outfile)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }

            VcertInterop.export_param_t Param_t;
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }

            try
            {
                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_ExportFile(
                            this._contextHandle,
                            ref Param_t, outfile);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                ExportParameters._Free(ref Param_t);
            }
        }
        #endregion

        #region TSP

        /// <summary>
        /// Signs a timestamp response
        /// </summary>
        /// <param name="Param">Tsp response parameters</param>
        /// <param name="Request">Tsp request in binary format</param>
        /// <returns>TSP response in DER-encoded format</returns>
        public byte[] TspSignResponse(TspResponseParameters Param, byte[] Request)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("TspResponseParameters");
            }
            if (Request == null || Request.Length == 0)
            {
                throw new ArgumentNullException("Request");
            }
            VcertInterop.tsp_response_param_t Param_t 
                = new VcertInterop.tsp_response_param_t();
            try
            {
                // A failure in _Fill is rewrapped with the parameter name "TspResponseParameters".
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid tsp response parameters", 
                    "TspResponseParameters", ex);
            }

            VcertInterop.mem_blk_t Request_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Response_mem = new VcertInterop.mem_blk_t();
            byte[] Response;

            try
            {
                Request_mem.len = Request.Length;
                Request_mem.data = Marshal.AllocHGlobal(Request.Length);
                Marshal.Copy(Request, 0, Request_mem.data, Request.Length);

                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_TspSignResponse(
                            this._contextHandle,
                            ref Param_t,
                            ref Request_mem,
                            ref Response_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                Response = new byte[Response_mem.len];
                Marshal.Copy(Response_mem.data, Response, 0, 
                    Response_mem.len);
            }
            finally
            {
                if (Request_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Request_mem.data);
                }
                if (Response_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(this._contextHandle,
                        Response_mem.data);
                }
                TspResponseParameters._Free(ref Param_t);
            }
            return Response;
        }

        /// <summary>
        /// Verifies a TSP response
        /// </summary>
        /// <param name="Param">TSP verification parameters</param>
        /// <param name="Response">TSP response</param>
        /// <returns>Verification result</returns>
        public TspVerifyResult TspVerifyResponse(TspVerifyParameters Param, 
            byte[] Response)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (Response == null || Response.Length == 0)
            {
                throw new ArgumentNullException("Response");
            }
            VcertInterop.tsp_verify_param_t Param_t 
                = new VcertInterop.tsp_verify_param_t();
            try
            {
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid tsp verify parameters", 
                    "TspVerifyParameters", ex);
            }

            VcertInterop.mem_blk_t Response_mem = new VcertInterop.mem_blk_t();
            VcertInterop.tsp_verify_result_t Result 
                = new VcertInterop.tsp_verify_result_t();

            try
            {
                Response_mem.len = Response.Length;
                Response_mem.data = Marshal.AllocHGlobal(Response.Length);
                Marshal.Copy(Response, 0, Response_mem.data, Response.Length);

                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_TspVerifyResponse(
                            this._contextHandle,
                            ref Param_t,
                            ref Response_mem,
                            ref Result);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                // The managed result is built before the finally block calls
                // VCERT_TspFreeVerifyResult, so it must not keep references into the native
                // result.
                return new TspVerifyResult(Result);
            }
            finally
            {
                if (Response_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Response_mem.data);
                }
                // This release runs on every path, including after an engine failure. It therefore
                // depends on Result being a zero-initialized structure until the engine fills it.
                VcertInterop.VCERT_TspFreeVerifyResult(this._contextHandle,
                        ref Result);
            }
        }
        #endregion

        #region OCSP

        /// <summary>
        /// Creates an OCSP request
        /// </summary>
        /// <param name="Param">OCSP request parameters</param>
        /// <param name="CertDER">DER-encoded certificate</param>
        /// <returns>OSCP request</returns>
        public byte[] OcspCreateRequest(OcspRequestParameters Param,
            byte[] CertDER)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (CertDER == null || CertDER.Length == 0)
            {
                throw new ArgumentNullException("CertDER");
            }
            VcertInterop.ocsp_request_param_t Param_t 
                = new VcertInterop.ocsp_request_param_t();
            try
            {
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid ocsp request parameters", 
                    "OcspRequestParameters", ex);
            }

            VcertInterop.mem_blk_t CertDER_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Request_mem = new VcertInterop.mem_blk_t();
            byte[] Request = null;

            try
            {
                CertDER_mem.len = CertDER.Length;
                CertDER_mem.data = Marshal.AllocHGlobal(CertDER.Length);
                Marshal.Copy(CertDER, 0, CertDER_mem.data, CertDER.Length);

                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_OcspCreateRequest(
                            this._contextHandle,
                            ref Param_t,
                            ref CertDER_mem,
                            ref Request_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                Request = new byte[Request_mem.len];
                Marshal.Copy(Request_mem.data, Request, 0, Request_mem.len);
            }
            finally
            {
                if (CertDER_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(CertDER_mem.data);
                }
                if (Request_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Request_mem.data);
                }
                OcspRequestParameters._Free(ref Param_t);
            }
            return Request;
        }

        /// <summary>
        /// Creates an OCSP response
        /// </summary>
        /// <param name="Param">OCSP response parameters</param>
        /// <param name="Request">Binary OCSP request</param>
        /// <returns>OCSP response as byte array in DER-encoding</returns>
        public byte[] OcspSignResponse(OcspResponseParameters Param, byte[] Request)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("OcspResponseParameters");
            }
            if (Request == null || Request.Length == 0)
            {
                throw new ArgumentNullException("Request");
            }
            VcertInterop.ocsp_response_param_t Param_t 
                = new VcertInterop.ocsp_response_param_t();
            try
            {
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid ocsp response parameters", 
                    "OcspResponseParameters", ex);
            }

            VcertInterop.mem_blk_t Request_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Response_mem = new VcertInterop.mem_blk_t();
            byte[] Response;

            try
            {
                Request_mem.len = Request.Length;
                Request_mem.data = Marshal.AllocHGlobal(Request.Length);
                Marshal.Copy(Request, 0, Request_mem.data, Request.Length);

                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_OcspSignResponse(
                            this._contextHandle,
                            ref Param_t,
                            ref Request_mem,
                            ref Response_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                Response = new byte[Response_mem.len];
                Marshal.Copy(Response_mem.data, Response, 0, 
                    Response_mem.len);
            }
            finally
            {
                if (Request_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Request_mem.data);
                }
                if (Response_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Response_mem.data);
                }
                OcspResponseParameters._Free(ref Param_t);
            }
            return Response;
        }
        
        /// <summary>
        /// Obtains an OCSP response for the certificate from the given OCSP service.
        /// </summary>
        /// <param name="Param">OCSP request parameters</param>
        /// <param name="url">OCSP service address</param>
        /// <param name="CertDER">DER-encoded certificate</param>
        /// <returns>OCSP response</returns>
        public byte[] OcspUrlObtainResponse(OcspRequestParameters Param, 
            string url, byte[] CertDER)
        {
            // Unlike the other OCSP methods, this one does not call checkInitialized and goes
            // straight to the engine with the default handle.
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (CertDER == null || CertDER.Length == 0)
            {
                throw new ArgumentNullException("CertDER");
            }
            VcertInterop.ocsp_request_param_t Param_t 
                = new VcertInterop.ocsp_request_param_t();
            try
            {
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid ocsp request parameters", 
                    "Param", ex);
            }

            VcertInterop.mem_blk_t CertDER_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Response_mem = new VcertInterop.mem_blk_t();
            byte[] Response = null;
            
            try
            {
                CertDER_mem.len = CertDER.Length;
                CertDER_mem.data = Marshal.AllocHGlobal(CertDER.Length);
                Marshal.Copy(CertDER, 0, CertDER_mem.data, CertDER.Length);

                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_OcspUrlObtainResponse(
                            this._contextHandle,
                            ref Param_t,
                            url,
                            ref CertDER_mem,
                            ref Response_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                Response = new byte[Response_mem.len];
                Marshal.Copy(Response_mem.data, Response, 0, 
                    Response_mem.len);
            }
            finally
            {
                if (CertDER_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(CertDER_mem.data);
                }
                if (Response_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Response_mem.data);
                }
                OcspRequestParameters._Free(ref Param_t);
            }
            return Response;
        }
        

        /// <summary>
        /// Verifies an OCSP response
        /// </summary>
        /// <param name="Param">OCSP verification parameters</param>
        /// <param name="Response">OCSP response</param>
        /// <returns>Verification result</returns>
        public OcspVerifyResult OcspVerifyResponse(OcspVerifyParameters Param, 
            byte[] Response)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (Response == null || Response.Length == 0)
            {
                throw new ArgumentNullException("Response");
            }
            VcertInterop.ocsp_verify_param_t Param_t 
                = new VcertInterop.ocsp_verify_param_t();
            try
            {
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid ocsp verify parameters", 
                    "OcspVerifyParameters", ex);
            }

            VcertInterop.mem_blk_t Response_mem = new VcertInterop.mem_blk_t();
            VcertInterop.ocsp_verify_result_t Result 
                = new VcertInterop.ocsp_verify_result_t();

            try
            {
                Response_mem.len = Response.Length;
                Response_mem.data = Marshal.AllocHGlobal(Response.Length);
                Marshal.Copy(Response, 0, Response_mem.data, Response.Length);

                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_OcspVerifyResponse(
                            this._contextHandle,
                            ref Param_t,
                            ref Response_mem,
                            ref Result);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                // The managed result is built before VCERT_OcspFreeVerifyResult runs in the
                // finally block.
                return new OcspVerifyResult(Result);
            }
            finally
            {
                if (Response_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Response_mem.data);
                }
                VcertInterop.VCERT_OcspFreeVerifyResult(this._contextHandle,
                        ref Result);
            }
        }
        #endregion

        #region Streaming hashing
        /// <summary>
        /// Hashes the provided binary to the hashContext
        /// </summary>
        /// <param name="hashContext">Stream hash context 
        /// (will be initialized at a first call)</param>
        /// <param name="Data">Next portion of data (may be null)</param>
        /// <param name="IsLast">'true' if portion is the last</param>
        /// <returns>Hash value (will be returned only with the last portion)</returns>
        public byte[] StreamHashMem(StreamHashCtx hashContext,
            byte[] Data, bool IsLast)
        {
            checkInitialized();
            if (hashContext == null)
            {
                throw new System.ArgumentNullException("hashContext");
            }
            byte[] Result = null;

            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            Data_mem.data = IntPtr.Zero;
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();
            Result_mem.data = IntPtr.Zero;

            try
            {      

                // A zero ctx marks the first call. The engine context is created once and then
                // kept in hashContext across calls, so the same StreamHashCtx must be passed for
                // every portion of one message.
                if (hashContext.ctx == IntPtr.Zero)
                {
                    uint retCode 
                        = VcertInterop.VCERT_StrHashInitMem(
                        this._contextHandle,
                        hashContext.algorithm,
                        out hashContext.ctx);
                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }
                    
                }

                // A null Data sends an empty update. This allows a final call that carries no data
                // and only sets IsLast.
                if (Data != null)
                {
                    MarshalToMemBlk(ref Data, ref Data_mem);
                }

                uint retCode_ =    
                    VcertInterop.VCERT_StrHashUpdateMem(
                    this._contextHandle,
                    ref hashContext.ctx,
                    ref Data_mem);

                if (retCode_ != 0)
                {
                    throw new VcertException(retCode_);
                }

                // The digest is produced only when IsLast is true. Earlier portions return null.
                if (IsLast)
                {
                    uint retCode 
                        = VcertInterop.VCERT_StrHashFinalMem(
                        this._contextHandle,
                        ref hashContext.ctx,
                        ref Result_mem);
                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }
                    MarshalFromMemBlk(ref Result_mem, out Result);
                }
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }

                if (Result_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
            }

            return Result;
        }

        /// <summary>
        /// Calculates hash of file content
        /// </summary>
        /// <param name="Algorithm">Hash algorithm</param>
        /// <param name="Data">Path to file</param>
        /// <returns>Hash value</returns>
        public byte[] StreamHashFile(string Algorithm, string Data)
        {
            checkInitialized();
            if (Algorithm == null || Algorithm.Length == 0)
            {
                throw new ArgumentNullException("Algorithm");
            }
            if (Data == null || Data.Length == 0)
            {
                throw new ArgumentNullException("Data");
            }
            byte[] Result = null;
            VcertInterop.mem_blk_t Digest_mem = new VcertInterop.mem_blk_t();
            Digest_mem.data = IntPtr.Zero;

            try
            {
                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_StrHashFile(
                        this._contextHandle,
                        Algorithm,
                        Data,
                        ref Digest_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                // The digest is copied out before the engine buffer is freed.
                Result = new byte[Digest_mem.len];
                Marshal.Copy(Digest_mem.data, Result, 0, Digest_mem.len);
            }
            finally
            {
                if (Digest_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Digest_mem.data);
                }
            }
            return Result;
        }
        
        #endregion

        #region CMS attached signing
        /// <summary>
        /// Signing of a memory buffer 
        /// in CMS format (attached, no chain, RFC2630)
        /// </summary>
        /// <param name="Param">Signing options</param>
        /// <param name="Data">Data to be signed</param>
        /// <returns>Signature in DER-encoded CMS format</returns>
        public byte[] CmsBlkAttSignMem(CmsSignParameters Param, byte[] Data)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (Data == null || Data.Length == 0)
            {
                throw new ArgumentNullException("Data");
            }
            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();
            VcertInterop.sign_param_t Param_t 
                = new VcertInterop.sign_param_t();
            // The flag is set to zero before _Fill, so _Fill can still override it.
            Param_t.flag = 0; //Create attached cms
            if (!Param._Fill(ref Param_t))
            {
                throw new ArgumentException("Param");
            }
            byte[] Result;
            try
            {
                Data_mem.len = Data.Length;
                Data_mem.data = Marshal.AllocHGlobal(Data.Length);
                Marshal.Copy(Data, 0, Data_mem.data, Data.Length);

                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsBlkAttSignMem(
                            this._contextHandle,
                            ref Param_t,
                            ref Data_mem,
                            ref Result_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                Result = new byte[Result_mem.len];
                Marshal.Copy(Result_mem.data, Result, 0, Result_mem.len);
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }
                if (Result_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
                CmsSignParameters._Free(ref Param_t);
            }
            return Result;
        }

        /// <summary>
        /// Signing of a file in CMS format (attached, no chain, RFC2630)
        /// </summary>
        /// <param name="Param">Signing options</param>
        /// <param name="Data">Path to file to be signed</param>
        /// <param name="Ocms">Path to output file</param>
        public void CmsBlkAttSignFile(CmsSignParameters Param, 
            string Data, string Ocms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }
            VcertInterop.sign_param_t Param_t 
                = new VcertInterop.sign_param_t();
            if (!Param._Fill(ref Param_t))
            {
                throw new ArgumentException("Param");
            }

            try
            {
                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsBlkAttSignFile(
                            this._contextHandle,
                            ref Param_t,
                            Data, Ocms);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                CmsSignParameters._Free(ref Param_t);
            }
        }
        /// <summary>
        /// Signing of a memory buffer 
        /// in CMS format (attached, no chain, RFC2630)
        /// with context usage. 
        /// VcertObject::CmsStrAttSignMem expects 1 or more calls to  
        /// pass the entire /blocks of memory/ array
        /// </summary>
        /// <param name="signContext">Attached sign Stream context 
        /// (will be initialized at a first call)</param>
        /// <param name="Data">Data to be signed</param>
        /// <param name="IsLast">'true' if frame is the last</param>
        /// <returns>Signature in DER-encoded CMS format or NULL, 
        /// if IsLast is set to false</returns>
        public byte[] CmsStrAttSignMem(CmsStrAttSignCtx signContext, 
            byte[] Data, bool IsLast)
        {
            checkInitialized();
            if (signContext == null)
            {
                throw new ArgumentNullException("signContext");
            }
            // An empty or null Data is accepted only on the last call, which then just finalizes.
            if (Data == null || Data.Length == 0)
            {
                if (!IsLast)
                { 
                    throw new ArgumentNullException("Data"); 
                }
            }
            VcertInterop.sign_param_t Param 
                = new VcertInterop.sign_param_t();

            if (!signContext.signParam._Fill(ref Param))
            {
                throw new ArgumentException("signContext.signParam");
            }

            byte[] Result = null;

            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Frame_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();
            try
            {
                byte[] frame1 = null;
                byte[] frame2 = null;

                if (Data != null)
                {
                    Data_mem.len = Data.Length;
                    Data_mem.data = Marshal.AllocHGlobal(Data.Length);
                    Marshal.Copy(Data, 0, Data_mem.data, Data.Length);
                }

                // A zero hStr marks the first call, which starts the stream and produces no frame.
                // Later calls update the stream and may return an output frame.
                uint retCode = signContext.hStr != IntPtr.Zero 
                    ? //update
                        VcertInterop.VCERT_CmsStrAttSignUpdateMem(
                        this._contextHandle,
                        ref Param,
                        ref signContext.hStr, // struct cms_s * 
                        ref Data_mem, // mem_blk_t message
                        out Frame_mem) // TO send to client
                    : // init
                        VcertInterop.VCERT_CmsStrAttSignInitMem(
                        this._contextHandle,
                        ref Param,
                        ref Data_mem, // mem_blk_t message
                        ref signContext.hStr); // saved context
                
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                if (Frame_mem.len > 0)
                {
                    frame1 = new byte[Frame_mem.len];
                    Marshal.Copy(Frame_mem.data, frame1, 0, Frame_mem.len);
                }

                // The final call appends the closing bytes to any frame from this same call.
                if (IsLast)
                {
                    retCode = // final 
                        VcertInterop.VCERT_CmsStrAttSignFinalMem(
                        this._contextHandle,
                        ref Param,
                        ref signContext.hStr, // ctx
                        out Result_mem);

                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }

                    frame2 = new byte[Result_mem.len];
                    Marshal.Copy(Result_mem.data, frame2, 0, Result_mem.len);
                }

                //Merge frame1 and frame2
                if (frame1 != null && frame2 != null)
                {
                    Result = new byte[frame1.Length + frame2.Length];
                    Array.Copy(frame1, 0, Result, 0, frame1.Length);
                    Array.Copy(frame2, 0, Result, frame1.Length, 
                        frame2.Length);
                }
                else
                {
                    Result = frame1 != null ? frame1 : frame2;
                }
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }
                if (Frame_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Frame_mem.data);
                }
                if (Result_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
                CmsSignParameters._Free(ref Param);
            }
            return Result;
        }

        /// <summary>
        /// Signing of a file in CMS format (attached, no chain, RFC2630) 
        /// with context usage.
        /// </summary>
        /// <param name="Param">Signing options</param>
        /// <param name="Data">Frames to be signed</param>
        /// <param name="Ocms">Resulting signature 
        /// in output file for the last frame (IsLast = true)</param>
        public void CmsStrAttSignFile(CmsSignParameters Param, 
            string Data, string Ocms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }
            VcertInterop.sign_param_t Param_t 
                = new VcertInterop.sign_param_t();
            if (!Param._Fill(ref Param_t))
            {
                throw new ArgumentException("Param");
            }

            try
            {
                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsStrAttSignFile(
                            this._contextHandle,
                            ref Param_t,
                            Data, Ocms);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                CmsSignParameters._Free(ref Param_t);
            }
        }
        #endregion

        #region CMS  detached signing
        /// <summary>
        /// Signing of a memory buffer in CMS format 
        /// (detached, no chain, RFC3369)
        /// </summary>
        /// <param name="Param">Signing options</param>
        /// <param name="Data">Data to be signed</param>
        /// <param name="Icms">Optional existing ICMS signature 
        /// (e.g. chain certificates)</param>
        /// <returns>Signed ICMS detached signature in DER format</returns>
        public byte[] CmsBlkDetSignMem(CmsSignParameters Param, 
            byte[] Data, byte[] Icms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (Data == null || Data.Length == 0)
            {
                throw new ArgumentNullException("Data");
            }

            VcertInterop.mem_blk_t Data_mem 
                = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Icms_mem 
                = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem 
                = new VcertInterop.mem_blk_t();
            VcertInterop.sign_param_t Param_t 
                = new VcertInterop.sign_param_t();
            // As with attached signing, the flag is zeroed before _Fill so that _Fill can change
            // it.
            Param_t.flag = 0; //Create detached cms
            if (!Param._Fill(ref Param_t))
            {
                throw new ArgumentException("Param");
            }
            byte[] Result;
            try
            {
                Data_mem.len = Data.Length;
                Data_mem.data = Marshal.AllocHGlobal(Data.Length);
                Marshal.Copy(Data, 0, Data_mem.data, Data.Length);

                // Icms is optional. When it is absent the engine gets an empty block.
                if (Icms != null && Icms.Length != 0)
                {
                    Icms_mem.len = Icms.Length;
                    Icms_mem.data = Marshal.AllocHGlobal(Icms.Length);
                    Marshal.Copy(Icms, 0, Icms_mem.data, Icms.Length);
                }

                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsBlkDetSignMem(
                            this._contextHandle,
                            ref Param_t,
                            ref Data_mem,
                            ref Icms_mem,
                            out Result_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                Result = new byte[Result_mem.len];
                Marshal.Copy(Result_mem.data, Result, 0, Result_mem.len);
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }
                if (Result_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
                CmsSignParameters._Free(ref Param_t);
            }
            return Result;
        }

        /// <summary>
        /// Signing of a file in CMS format (detached, no chain, RFC3369)
        /// </summary>
        /// <param name="Param">Signing options</param>
        /// <param name="Data">Path to file to be signed</param>
        /// <param name="Icms">Path to signature 
        /// (optional, may be specified as NULL)</param>
        /// <param name="Ocms">Path to output signature</param>
        public void CmsBlkDetSignFile(CmsSignParameters Param, 
            string Data, string Icms, string Ocms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }
            VcertInterop.sign_param_t Param_t 
                = new VcertInterop.sign_param_t();
            if (!Param._Fill(ref Param_t))
            {
                throw new ArgumentException("Param");
            }

            try
            {
                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsBlkDetSignFile(
                            this._contextHandle,
                            ref Param_t,
                            Data, Icms, Ocms);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                CmsSignParameters._Free(ref Param_t);
            }
        }

        /// <summary>
        /// Signing of a memory buffer in CMS format 
        /// (detached, no chain, RFC3369) with context passing
        /// </summary>
        /// <param name="signContext">Detached sign Stream context 
        /// (will be initialized at a first call)</param>
        /// <param name="Data">Data to be signed</param>
        /// <param name="IsLast">'true' if frame is the last</param>
        /// <returns>ICMS signature (will be returned only with
        /// the last frame (IsLast = true)</returns>
        public byte[] CmsStrDetSignMem(CmsStrDetSignCtx signContext,
            byte[] Data, bool IsLast)
        {
            checkInitialized();
            if (signContext == null)
            {
                throw new ArgumentNullException("signContext");
            }
            if (Data == null || Data.Length == 0)
            {
                // Empty Data is accepted on the first call, which only opens the stream, and on
                // the last call, which only finalizes.
                if (!IsLast && signContext.hStr != IntPtr.Zero)
                {
                    throw new ArgumentNullException("Data");
                }
            }

            VcertInterop.sign_param_t Param 
                = new VcertInterop.sign_param_t();
            if (!signContext.signParam._Fill(ref Param))
            {
                throw new ArgumentException("signContext.signParam");
            }

            byte[] Result = null;

            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();

            try
            {
                // First or one-and-only call
                if (signContext.hStr == IntPtr.Zero)
                {
                    // The existing signature from the context is sent only when the stream is
                    // opened. Later calls ignore signContext.icms.
                    if (signContext.icms != null 
                        && signContext.icms.Length != 0)
                    {
                        Icms_mem.len = signContext.icms.Length;
                        Icms_mem.data 
                            = Marshal.AllocHGlobal(Icms_mem.len);
                        Marshal.Copy(signContext.icms, 0, 
                            Icms_mem.data, Icms_mem.len);
                    }
                    
                    uint retCode
                        = VcertInterop.VCERT_CmsStrDetSignInitMem(
                        this._contextHandle, 
                        ref Param,
                        ref Icms_mem, // mem_blk_t icms
                        out signContext.hStr); // result context
                        
                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }
                }

                // Data is fed only when present, so a call can open or finalize the stream without
                // adding content.
                if (Data != null && Data.Length != 0)
                {
                    Data_mem.len = Data.Length;
                    Data_mem.data = Marshal.AllocHGlobal(Data.Length);
                    Marshal.Copy(Data, 0, Data_mem.data, Data.Length);

                    uint retCode =
                        // Subsequent calls
                        VcertInterop.VCERT_CmsStrDetSignUpdateMem(
                        this._contextHandle,
                        ref Param,     // Algorithm + start params
                        ref signContext.hStr, // struct cms_s *
                        ref Data_mem);  // mem_blk_t message

                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }
                }

                if (IsLast)
                {
                    uint retCode =
                        VcertInterop.VCERT_CmsStrDetSignFinalMem(
                        this._contextHandle,
                        ref Param,
                        ref signContext.hStr,
                        out Result_mem);

                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }

                    // The detached signature exists only after the final call. Earlier calls
                    // return null.
                    Result = new byte[Result_mem.len];
                    Marshal.Copy(Result_mem.data, Result, 0, 
                        Result_mem.len);
                }
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }
                if (Result_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
                CmsSignParameters._Free(ref Param);
            }
            return Result;
        }

        /// <summary>
        /// Signing of a file in CMS format 
        /// (detached, no chain, RFC3369) with context passing
        /// </summary>
        /// <param name="Param">Signing options</param>
        /// <param name="Data">Frames to be signed</param>
        /// <param name="Icms">Path to signature 
        /// (optional, may be specified as NULL)</param>
        /// <param name="Ocms">Path to output signature 
        /// (will be saved with the last frame)</param>
        public void CmsStrDetSignFile(CmsSignParameters Param, 
            string Data, string Icms, string Ocms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }

            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }
            VcertInterop.sign_param_t Param_t 
                = new VcertInterop.sign_param_t();
            if (!Param._Fill(ref Param_t))
            {
                throw new ArgumentException("Param");
            }

            try
            {
                uint retCode =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsStrDetSignFile(
                            this._contextHandle,
                            ref Param_t,
                            Data, Icms, Ocms);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                CmsSignParameters._Free(ref Param_t);
            }
        }
        #endregion

        #region Verification of CMS attached signing
        /// <summary>
        /// Verifies a 'CMS attached signing' in memory buffer 
        /// and returns DER data and verification result
        /// </summary>
        /// <param name="Param">Cms verification parameters</param>
        /// <param name="Icms">DER-encoded signature to verify</param>
        /// <param name="Data">DER-encoded verified data</param>
        /// <param name="VerifyResult">Verification results, 
        /// verification result may contain a kind result.
        /// ***Example***: *VerifyResult.Certificate = null* - 
        /// the signer's certificate is not verified.
        ///Each member of the collection of categories of verification 
        ///of the VerifyResult results is LOCAL, CRL, and OCSS. Each category can have 
        ///the following values: 
        ///- 0 = unknown 
        ///- 1 = OK 
        ///- 2 = untrusted or > 2 - error code.
        /// </param>
        /// <returns>'true' if verification successfully completed</returns>
        public bool CmsBlkAttVerifyMem(CmsVerifyParameters Param, 
            byte[] Icms, 
            out byte[] Data, out VerifyResultCollection VerifyResult)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }

            Data = null;
            VerifyResult = null;

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.verify_param_t Param_t 
                = new VcertInterop.verify_param_t();
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }

            VcertInterop.verify_result_t retCode 
                = new VcertInterop.verify_result_t();
            retCode.signNum = 0;
            bool bResult = false;
            try
            {
                Icms_mem.len = Icms.Length;
                Icms_mem.data = Marshal.AllocHGlobal(Icms_mem.len);
                Marshal.Copy(Icms, 0, Icms_mem.data, Icms_mem.len);

                uint result =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsBlkAttVerifyMem(
                            this._contextHandle,
                            ref Param_t,
                            ref Icms_mem,
                            out Data_mem,
                            out retCode);
                // The result is true only for code 0. Code 0xE0700019 returns false but still
                // fills Data and VerifyResult, so the caller can inspect why verification failed.
                if (result == 0)
                {
                    bResult = true;
                }

                if (result != 0 && result != 0xE0700019)
                {
                    throw new VcertException(result);
                }
                
                // Content is copied only when the engine returned a non-empty block. Otherwise
                // Data stays null.
                if (Data_mem.len > 0 && Data_mem.data != IntPtr.Zero)
                {
                    Data = new byte[Data_mem.len];
                    Marshal.Copy(Data_mem.data, Data, 0, Data_mem.len);
                }

                VerifyResult = new VerifyResultCollection(ref retCode);
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }
                if (Data_mem.data != IntPtr.Zero)
                {
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Data_mem.data);
                }

                // signNum is zeroed before the call, so the results are released only when the
                // engine reported at least one signer.
                if (retCode.signNum > 0)
                {
                    VcertInterop.VCERT_FreeVerifyResult(this._contextHandle,
                        ref retCode);
                }
                CmsVerifyParameters._Free(ref Param_t);
            }
            return bResult;
        }

        /// <summary>
        /// Verifies a 'CMS attached signing' on file 
        /// and returns DER data and verification result
        /// </summary>
        /// <param name="Param">Cms verification parameters</param>
        /// <param name="Icms">Path to DER-encoded 
        /// signature to verify</param>
        /// <param name="Data">Path where to store 
        /// DER-encoded verified data</param>
        /// <param name="VerifyResult">Verification results, 
        /// verification result may contain a kind result.
        /// ***Example***: *VerifyResult.Certificate = null* - 
        /// the signer's certificate is not verified.
        ///Each member of the collection of categories of verification 
        ///of the VerifyResult results is LOCAL, CRL, and OCSS. Each category can have 
        ///the following values: 
        ///- 0 = unknown 
        ///- 1 = OK 
        ///- 2 = untrusted or > 2 - error code.
        ///</param>
        /// <returns>'true' if verification successfully completed</returns>
        public bool CmsBlkAttVerifyFile(CmsVerifyParameters Param, 
            string Icms, string Data,
            out VerifyResultCollection VerifyResult)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }

            VcertInterop.verify_param_t Param_t 
                = new VcertInterop.verify_param_t();
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }

            VcertInterop.verify_result_t retCode 
                = new VcertInterop.verify_result_t();
            retCode.signNum = 0;

            VerifyResult = null;
            bool bResult = false;

            try
            {
                uint result =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsBlkAttVerifyFile(
                            this._contextHandle,
                            ref Param_t,
                            Icms, Data,
                            out retCode);
                if (result == 0)
                {
                    bResult = true;
                }

                if (result != 0 && result != 0xE0700019)
                {
                    throw new VcertException(result);
                }

                VerifyResult = new VerifyResultCollection(ref retCode);
            }
            finally
            {
                if (retCode.signNum > 0)
                {
                    VcertInterop.VCERT_FreeVerifyResult(this._contextHandle,
                        ref retCode);
                }
                CmsVerifyParameters._Free(ref Param_t);
            }
            return bResult;
        }

        /// <summary>
        /// Verifies a 'CMS attached signing' in memory buffer 
        /// and returns DER data and verification result
        /// because the entire message is passing 
        /// to the verification by 'blocks' (for instance large files).
        /// </summary>
        /// <param name="verifyContext">Attached verify 
        /// stream context (will be initialized at a first call)</param>
        /// <param name="Icms">Signature to verify</param>
        /// <param name="IsLast">flag of last block</param>
        /// <param name="Data">'Blocks' of verified DER-encoded data</param>
        /// <param name="VerifyResult">Verification results, 
        /// verification result may contain a kind result.
        /// 
        /// ***Example***: *VerifyResult.Certificate = null* - 
        /// the signer's certificate is not verified.
        ///Each member of the collection of categories of verification 
        ///of the VerifyResult results is LOCAL, CRL, and OCSS. Each category can have 
        ///the following values: 
        ///- 0 = unknown 
        ///- 1 = OK 
        ///- 2 = untrusted or > 2 - error code.
        ///</param>
        /// <returns>'true' if verification successfully completed</returns>
        public bool CmsStrAttVerifyMem(CmsStrAttVerifyCtx verifyContext, 
            byte[] Icms, bool IsLast,
            out byte[] Data, out VerifyResultCollection VerifyResult)
        {
            checkInitialized();
            if (verifyContext == null)
            {
                throw new ArgumentNullException("verifyContext");
            }
            // An empty Icms is allowed only on the last call, which then just finalizes.
            if (Icms == null || Icms.Length == 0)
            {
                if (!IsLast)
                {
                    throw new ArgumentNullException("Icms");
                }
            }

            VcertInterop.verify_param_t Param_t 
                = new VcertInterop.verify_param_t();
            if (!verifyContext.verifyParam._Fill(out Param_t))
            {
                throw new ArgumentException("verifyContext.verifyParam");
            }

            VcertInterop.verify_result_t retCode 
                = new VcertInterop.verify_result_t();
            retCode.signNum = 0;
            Data = null;
            VerifyResult = null;

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Frame_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            bool bResult = false;

            try
            {
                byte[] frame1 = null;
                byte[] frame2 = null;

                if (Icms != null)
                {
                    Icms_mem.len = Icms.Length;
                    Icms_mem.data = Marshal.AllocHGlobal(Icms_mem.len);
                    Marshal.Copy(Icms, 0, Icms_mem.data, Icms_mem.len);
                }

                // A zero hStr marks the first call, which only opens the stream. Later calls may
                // yield content frames.
                uint result =
                    verifyContext.hStr != IntPtr.Zero
                // Update
                    ? VcertInterop.VCERT_CmsStrAttVerifyUpdateMem(
                    this._contextHandle,
                    ref Param_t,
                    ref verifyContext.hStr, // struct cms_s * context
                    ref Icms_mem,
                    out Frame_mem)
                // Init
                    : VcertInterop.VCERT_CmsStrAttVerifyInitMem(
                    this._contextHandle,
                    ref Param_t,
                    ref Icms_mem,             // signature
                    out verifyContext.hStr);    // struct cms_s * context
                
                if (result != 0)
                {
                    throw new VcertException(result);
                }

                // Content produced by this update is kept in frame1 and merged with the final
                // content below.
                if (Frame_mem.len > 0)
                {
                    frame1 = new byte[Frame_mem.len];
                    Marshal.Copy(Frame_mem.data, frame1, 0, Frame_mem.len);
                }

                if (IsLast)
                {
                    result =
                        // Final
                        VcertInterop.VCERT_CmsStrAttVerifyFinalMem(
                        this._contextHandle,
                        ref Param_t,
                        ref verifyContext.hStr, // struct cms_s * context
                        out Data_mem, // verified data
                        out retCode); // verification result

                    // Only the final call decides the boolean result. Calls that are not last
                    // return false even when they succeed.
                    if (result == 0)
                    {
                        bResult = true;
                    }

                    // 0xE0700019 returns false and still builds VerifyResult. Every other nonzero
                    // code throws.
                    if (result != 0 && result != 0xE0700019)
                    {
                        throw new VcertException(result);
                    }

                    if (Data_mem.len > 0)
                    {
                        frame2 = new byte[Data_mem.len];
                        Marshal.Copy(Data_mem.data, frame2, 0, Data_mem.len);
                    }

                    VerifyResult = new VerifyResultCollection(ref retCode);
                }

                //Merge frame1 and frame2
                if (frame1 != null && frame2 != null)
                {
                    Data = new byte[frame1.Length + frame2.Length];
                    Array.Copy(frame1, 0, Data, 0, frame1.Length);
                    Array.Copy(frame2, 0, Data, frame1.Length, frame2.Length);
                }
                else
                {
                    Data = (frame1 != null ? frame1 : frame2);
                }

            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }

                if (Frame_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Frame_mem.data);
                }

                if (Data_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Data_mem.data);
                }

                if (retCode.signNum > 0)
                {
                    VcertInterop.VCERT_FreeVerifyResult(
                        this._contextHandle,
                        ref retCode);
                }
                CmsVerifyParameters._Free(ref Param_t);
            }
            return bResult;
        }

        /// <summary>
        /// Verifies a 'CMS attached' signing on file 
        /// and returns DER data and verification result
        /// because the entire message is passing 
        /// to the veritication by 'blocks' 
        /// (for instance large files).
        /// </summary>
        /// <param name="Param">Cms verification parameters</param>
        /// <param name="Icms">Path to signature to verify 
        /// (it should be a full - with original data)</param>
        /// <param name="Data">Path where to store verified data</param>
        /// <param name="VerifyResult">Verification results, 
        /// verification result may contain a kind result.
        /// 
        /// ***Example***: *VerifyResult.Certificate = null* - 
        /// the signer's certificate is not verified.
        ///Each member of the collection of categories of verification 
        ///of the VerifyResult results is LOCAL, CRL, and OCSS. Each category can have 
        ///the following values: 
        ///- 0 = unknown 
        ///- 1 = OK 
        ///- 2 = untrusted or > 2 - error code.
        ///</param>
        /// <returns>'true' if verification successfully completed</returns>
        public bool CmsStrAttVerifyFile(CmsVerifyParameters Param, 
            string Icms, string Data,
            out VerifyResultCollection VerifyResult)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }
            VcertInterop.verify_param_t Param_t 
                = new VcertInterop.verify_param_t();
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }

            VcertInterop.verify_result_t retCode 
                = new VcertInterop.verify_result_t();
            retCode.signNum = 0;
            VerifyResult = null;

            bool bResult = false;

            try
            {
                uint result =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsStrAttVerifyFile(
                            this._contextHandle,
                            ref Param_t,
                            Icms, Data,
                // Store to this file
                            out retCode);

                if (result == 0)
                {
                    bResult = true;
                }

                if (result != 0 && result != 0xE0700019)
                {
                    throw new VcertException(result);
                }

                VerifyResult = new VerifyResultCollection(ref retCode);
            }
            finally
            {
                if (retCode.signNum > 0)
                {
                    VcertInterop.VCERT_FreeVerifyResult(
                        this._contextHandle,
                        ref retCode);
                }
                CmsVerifyParameters._Free(ref Param_t);
            }
            return bResult;
        }
        #endregion

        #region Verification of CMS detached signing
        /// <summary>
        /// Verifies a 'CMS detached signing' in memory buffer 
        /// and returns DER data and verification result
        /// </summary>
        /// <param name="Param">Verification parameters</param>
        /// <param name="Data">'Detached' DER-encoded data to verify</param>
        /// <param name="Icms">Attached DER-encoded Icms to verify</param>
        /// <param name="Ocms">DER-encoded original Cms</param>
        /// <param name="VerifyResult">Verification results, 
        /// verification result may contain a kind result.
        /// 
        /// ***Example***: *VerifyResult.Certificate = null* - 
        /// the signer's certificate is not verified.
        ///Each member of the collection of categories of verification 
        ///of the VerifyResult results is LOCAL, CRL, and OCSS. Each category can have 
        ///the following values: 
        ///- 0 = unknown 
        ///- 1 = OK 
        ///- 2 = untrusted or > 2 - error code.
        ///</param>
        /// <returns>'true' if verification successfully completed</returns>
        public bool CmsBlkDetVerifyMem(CmsVerifyParameters Param, 
            byte[] Data, byte[] Icms,
            out byte[] Ocms, out VerifyResultCollection VerifyResult)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (Data == null || Data.Length == 0)
            {
                throw new ArgumentNullException("Data");
            }
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }

            VerifyResult = null;
            Ocms = null;

            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Ocms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.verify_param_t Param_t 
                = new VcertInterop.verify_param_t();
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }

            VcertInterop.verify_result_t retCode 
                = new VcertInterop.verify_result_t();
            retCode.signNum = 0;
            bool bResult = false;

            try
            {
                // Both inputs have been checked to be non-empty, so both blocks are allocated here
                // and freed in the finally block.
                MarshalToMemBlk(ref Data, ref Data_mem);
                MarshalToMemBlk(ref Icms, ref Icms_mem);
                
                uint result =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsBlkDetVerifyMem(
                            this._contextHandle,
                            ref Param_t,
                            ref Data_mem,
                            ref Icms_mem,
                            out Ocms_mem,
                            out retCode);

                if (result == 0)
                {
                    bResult = true;
                }

                if (result != 0 && result != 0xE0700019)
                {
                    throw new VcertException(result);
                }
                // Ocms is copied only after the throw check, so it is set for both success and
                // 0xE0700019.
                MarshalFromMemBlk(ref Ocms_mem, out Ocms);
                VerifyResult = new VerifyResultCollection(ref retCode);
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }

                if (Ocms_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Ocms_mem.data);
                }

                if (retCode.signNum > 0)
                {
                    VcertInterop.VCERT_FreeVerifyResult(this._contextHandle,
                        ref retCode);
                }
                CmsVerifyParameters._Free(ref Param_t);
            }
            return bResult;
        }

        /// <summary>
        /// Verifies a 'CMS detached signing' on files 
        /// and returns DER data and verification result
        /// </summary>
        /// <param name="Param">Verification parameters</param>
        /// <param name="Data">Path to 'detached' DER-encoded 
        /// data to verify</param>
        /// <param name="Icms">Path to attached DER-encoded Icms</param>
        /// <param name="Ocms">Path to DER-encoded original CMS</param>
        /// <param name="VerifyResult">Verification results, 
        /// verification result may contain a kind result.
        /// 
        /// ***Example***: *VerifyResult.Certificate = null* - 
        /// the signer's certificate is not verified.
        ///
        ///Each member of the collection of categories of verification 
        ///of the VerifyResult results is LOCAL, CRL, and OCSS. Each category can have 
        ///the following values: 
        ///- 0 = unknown 
        ///- 1 = OK 
        ///- 2 = untrusted or > 2 - error code.
        ///</param>
        /// <returns>'true' if verification successfully completed</returns>
        public bool CmsBlkDetVerifyFile(CmsVerifyParameters Param, 
            string Data, string Icms, string Ocms,
            out VerifyResultCollection VerifyResult)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }

            VcertInterop.verify_param_t Param_t 
                = new VcertInterop.verify_param_t();
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }

            VcertInterop.verify_result_t retCode 
                = new VcertInterop.verify_result_t();
            retCode.signNum = 0;
            VerifyResult = null;

            bool bResult = false;

            try
            {
                uint result =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsBlkDetVerifyFile(
                            this._contextHandle,
                            ref Param_t,
                            Data, Icms, Ocms,
                            out retCode);

                if (result == 0)
                {
                    bResult = true;
                }

                if (result != 0 && result != 0xE0700019)
                {
                    throw new VcertException(result);
                }

                VerifyResult = new VerifyResultCollection(ref retCode);
            }
            finally
            {
                if (retCode.signNum > 0)
                {
                    VcertInterop.VCERT_FreeVerifyResult(this._contextHandle,
                        ref retCode);
                }
                CmsVerifyParameters._Free(ref Param_t);
            }
            return bResult;
        }

        /// <summary>
        /// Verifies a 'CMS detached signing' in memory buffer 
        ///  and returns DER data and verification result 
        ///  because the entire message is passing 
        ///  to the verification by 'blocks' (for instance large files).
        /// </summary>
        /// <param name="verifyContext">Detached verify stream context 
        /// (will be initialized at a first call)</param>
        /// <param name="Data">'Blocks' of verified DER-encoded data</param>
        /// <param name="IsLast">flag of last block</param>
        /// <param name="Ocms">DER-encoded original CMS</param>
        /// <param name="VerifyResult">Verification results, 
        /// verification result may contain a kind result.
        /// 
        /// ***Example***: *VerifyResult.Certificate = null* - 
        /// the signer's certificate is not verified.
        ///Each member of the collection of categories of verification 
        ///of the VerifyResult results is LOCAL, CRL, and OCSS. Each category can have 
        ///the following values: 
        ///- 0 = unknown 
        ///- 1 = OK 
        ///- 2 = untrusted or > 2 - error code.
        ///</param>
        /// <returns>'true' if verification successfully completed</returns>
        public bool CmsStrDetVerifyMem(CmsStrDetVerifyCtx verifyContext, 
            byte[] Data, bool IsLast,
            out byte[] Ocms, out VerifyResultCollection VerifyResult)
        {
            checkInitialized();
            if (verifyContext == null)
            {
                throw new ArgumentNullException("verifyContext");
            }
            if (Data == null || Data.Length == 0)
            {
                // Empty Data is accepted on the first call, which opens the stream with the
                // signature, and on the last call, which only finalizes.
                if (!IsLast && verifyContext.hStr != IntPtr.Zero)
                {
                    throw new ArgumentNullException("Data");
                }
            }

            VcertInterop.verify_param_t Param_t 
                = new VcertInterop.verify_param_t();
            if (!verifyContext.verifyParam._Fill(out Param_t))
            {
                throw new ArgumentException("verifyContext.verifyParam");
            }

            VcertInterop.verify_result_t retCode 
                = new VcertInterop.verify_result_t();
            retCode.signNum = 0;
            Ocms = null;
            VerifyResult = null;

            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Ocms_mem = new VcertInterop.mem_blk_t();
            bool bResult = false;
            try
            {
                if (verifyContext.hStr == IntPtr.Zero)
                {
                    // The signature from the context is sent only when the stream is opened, which
                    // requires verifyContext.icms to be non-null at that point.
                    MarshalToMemBlk(ref verifyContext.icms, ref Icms_mem);
                    uint result1
                        = VcertInterop.VCERT_CmsStrDetVerifyInitMem(
                        this._contextHandle,
                        ref Param_t,
                        ref Icms_mem,
                        out verifyContext.hStr);

                    if (result1 != 0)
                    {
                        throw new VcertException(result1);
                    }
                }

                // An empty array still passes this test and is sent as a zero-length update.
                if (Data != null)
                {
                    MarshalToMemBlk(ref Data, ref Data_mem);

                    uint result1 =
                        VcertInterop.VCERT_CmsStrDetVerifyUpdateMem(
                        this._contextHandle,
                        ref Param_t,
                        ref verifyContext.hStr,
                        ref Data_mem);

                    if (result1 != 0)
                    {
                        throw new VcertException(result1);
                    }
                }

                // Ocms and VerifyResult are set only by the last call. On other calls they stay
                // null and the method returns false.
                if (IsLast)
                {
                    uint result =
                        VcertInterop.VCERT_CmsStrDetVerifyFinalMem(
                        this._contextHandle,
                        ref Param_t,
                        ref verifyContext.hStr,
                        out Ocms_mem,
                        out retCode);

                    if (result == 0)
                    {
                        bResult = true;
                    }

                    if (result != 0 && result != 0xE0700019)
                    {
                        throw new VcertException(result);
                    }
                    MarshalFromMemBlk(ref Ocms_mem, out Ocms);
                    VerifyResult = new VerifyResultCollection(ref retCode);
                }


            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }

                if (Ocms_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Ocms_mem.data);
                }

                if (retCode.signNum > 0)
                {
                    VcertInterop.VCERT_FreeVerifyResult(
                        this._contextHandle,
                        ref retCode);
                }
                CmsVerifyParameters._Free(ref Param_t);
            }
            return bResult;
        }

        /// <summary>
        ///  Verifies a 'CMS detached signing' on files 
        ///  and returns DER data and verification result 
        ///  because the entire message is passing 
        ///  to the verification by 'blocks' 
        ///  (for instance large files).
        /// </summary>
        /// <param name="Param">Verification parameters</param>
        /// <param name="Data">Path to verified DER-encoded data</param>
        /// <param name="Icms">Path to attached DER-encoded Icms to verify</param>
        /// <param name="Ocms">Path to DER-encoded original CMS</param>
        /// <param name="VerifyResult">Verification results, 
        /// verification result may contain a kind result.
        /// 
        /// ***Example***: *VerifyResult.Certificate = null* - 
        /// the signer's certificate is not verified.
        ///Each member of the collection of categories of verification 
        ///of the VerifyResult results is LOCAL, CRL, and OCSS. Each category can have 
        ///the following values: 
        ///- 0 = unknown 
        ///- 1 = OK 
        ///- 2 = untrusted or > 2 - error code.
        ///</param>
        /// <returns>'true' if verification successfully completed</returns>
        public bool CmsStrDetVerifyFile(CmsVerifyParameters Param, 
            string Data, string Icms, string Ocms,
            out VerifyResultCollection VerifyResult)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }

            VcertInterop.verify_param_t Param_t 
                = new VcertInterop.verify_param_t();
            if (!Param._Fill(out Param_t))
            {
                throw new ArgumentException("Param");
            }

            VcertInterop.verify_result_t retCode 
                = new VcertInterop.verify_result_t();
            retCode.signNum = 0;
            VerifyResult = null;

            bool bResult = false;

            try
            {
                uint result =
                    obveza.Vcpia2.Interop.VcertInterop.VCERT_CmsStrDetVerifyFile(
                            this._contextHandle,
                            ref Param_t,
                            Data, Icms, Ocms,
                            out retCode);
                if (result == 0)
                {
                    bResult = true;
                }

                if (result != 0 && result != 0xE0700019)
                {
                    throw new VcertException(result);
                }

                VerifyResult = new VerifyResultCollection(ref retCode);
            }
            finally
            {
                if (retCode.signNum > 0)
                {
                    VcertInterop.VCERT_FreeVerifyResult(
                        this._contextHandle,
                        ref retCode);
                }
                CmsVerifyParameters._Free(ref Param_t);
            }
            return bResult;
        }
        #endregion


        #region Sign & Envelope attach
        /// <summary>
        /// Verifies DER-encoded Signed and enveloped data and returns
        /// signed data 
        /// </summary>
        /// <param name="Data">Signed and enveloped data</param>
        /// <param name="Icms">DER-encoded signature</param>
        /// <param name="flag">Not used (zero must be passed)</param>
        /// <returns>DER-encoded signed data</returns>
        public byte[] CmsBlkSignAttachMem(byte[] Data, byte[] Icms, SignAttachFlags flag)
        {
            checkInitialized();
            if (Data == null || Data.Length == 0)
            {
                throw new ArgumentNullException("Data");
            }
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }

            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();

            byte[] Result = null;
            try
            {
                // Both buffers have been checked to be non-empty, so both blocks are allocated and
                // freed here.
                MarshalToMemBlk(ref Data, ref Data_mem);
                MarshalToMemBlk(ref Icms, ref Icms_mem);

                uint retCode =
                    VcertInterop.VCERT_CmsBlkSignAttachMem(
                            this._contextHandle,
                            ref Data_mem,
                            ref Icms_mem,
                            out Result_mem,
                            (uint)flag);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                MarshalFromMemBlk(ref Result_mem, out Result);
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }
                if (Result_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
            }
            return Result;
        }

        /// <summary>
        /// Verifies DER-encoded signed and enveloped data and stores
        /// signed data into the specified file 
        /// </summary>
        /// <param name="Data">Signed and enveloped data</param>
        /// <param name="Icms">DER-encoded signature</param>
        /// <param name="Ocms">Path to the resulting CMS file</param>
        /// <param name="flag">Not used (zero must be passed)</param>
        public void CmsBlkSignAttachFile(string Data, 
            string Icms, 
            string Ocms,
            SignAttachFlags flag)
        {
            checkInitialized();
            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }

            uint retCode =
                VcertInterop.VCERT_CmsBlkSignAttachFile(
                    this._contextHandle,
                    Data, Icms, Ocms,
                    (uint)flag);

            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
        }
        #endregion

        #region Sign extracting
        
        /// <summary>
        /// Extracts the data and signature from the memory buffer containing signed and 
        /// enveloped data
        /// </summary>
        /// <param name="Icms">DER-encoded signed and enveloped data</param>
        /// <param name="Data">Enveloped content. DER-encoded attached data.</param>
        /// <param name="Ocms">DER-encoded received signature (of the data that were 'extracted').</param>
        /// <param name="flag">Not used (zero must be passed)</param>
        public void CmsBlkSignDetachMem(byte[] Icms,
            out byte[] Data, out byte[] Ocms,
            SignDetachFlags flag)
        {
            checkInitialized();
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Ocms_mem = new VcertInterop.mem_blk_t();

            Data = null;
            Ocms = null;
            try
            {
                MarshalToMemBlk(ref Icms, ref Icms_mem);
                
                uint retCode =
                    VcertInterop.VCERT_CmsBlkSignDetachMem(
                            this._contextHandle,
                            ref Icms_mem,
                            out Data_mem,
                            out Ocms_mem,
                            (uint)flag);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                // Both outputs are copied before their engine buffers are released in the finally
                // block.
                MarshalFromMemBlk(ref Data_mem, out Data);
                MarshalFromMemBlk(ref Ocms_mem, out Ocms);
                
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }
                if (Data_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Data_mem.data);
                }
                if (Ocms_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Ocms_mem.data);
                }
            }
        }

        /// <summary>
        /// Extracts the data and digital signature applied 
        /// to it from the received file containing signed and 
        /// enveloped data
        /// </summary>
        /// <param name="Icms">Path to the DER-encoded file 
        /// containing signed and enveloped data</param>
        /// <param name="Data">Path to the DER-encoded file 
        /// containing enveloped content</param>
        /// <param name="Ocms">Path to the DER-encoded file that
        /// will contain signature</param>
        /// <param name="flag">Not used (zero must be passed)</param>
        public void CmsBlkSignDetachFile(string Icms, string Data, string Ocms,
            SignDetachFlags flag) 
        {
            checkInitialized();
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }
            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }

            uint retCode =
                    VcertInterop.VCERT_CmsBlkSignDetachFile(
                    this._contextHandle,
                    Icms, Data, Ocms,
                    (uint)flag);

            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
        }

        /// <summary>
        /// Extracts the data and signature from the memory buffer containing signed and 
        /// enveloped data (passes the context to the repeated procedure).
        /// </summary>
        /// <param name="signDetachContext"> Detach stream context 
        /// (will be initialized at a first call)</param>
        /// <param name="Icms">Next block of source CMS</param>
        /// <param name="IsLast">Flag of last block</param>
        /// <param name="Data">Enveloped content. DER-encoded attached data.</param>
        /// <param name="Ocms">DER-encoded received signature </param>
        public void CmsStrSignDetachMem(CmsStrSignDetachCtx signDetachContext, 
            byte[] Icms, bool IsLast,
            out byte[] Data, out byte[] Ocms)
        {
            checkInitialized();
            // signDetachContext is used without a null check, so passing null throws
            // NullReferenceException at the hStr test below.
            if (Icms == null || Icms.Length == 0)
            {
                if (!IsLast)
                {
                    throw new ArgumentNullException("Icms");
                }
            }

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Ocms_mem = new VcertInterop.mem_blk_t();

            Data = null;
            Ocms = null;
            try
            {
                if (Icms != null)
                {
                    MarshalToMemBlk(ref Icms, ref Icms_mem);
                }

                // A zero hStr means the stream is started with the context's flag. Later calls
                // update it and may yield content.
                uint retCode =
                    signDetachContext.hStr != IntPtr.Zero
                    ? //update
                    VcertInterop.VCERT_CmsStrSignDetachUpdateMem(
                    this._contextHandle,
                    ref signDetachContext.hStr, // struct cms_s * context
                    ref Icms_mem,      // mem_blk_t icms
                    out Data_mem) // data to save
                    : 
                    VcertInterop.VCERT_CmsStrSignDetachInitMem(
                    this._contextHandle,
                    ref Icms_mem,      // mem_blk_t icms
                    out signDetachContext.hStr, // saved context (output)
                    signDetachContext.flag);         // empty flag

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                // The content from this call is returned through Data even when the call is not
                // the last.
                MarshalFromMemBlk(ref Data_mem, out Data);
                // Calls that are not last return here, so Ocms stays null until the final call.
                if (!IsLast)
                {
                    return;
                }
                
                // The final call writes into the same Data_mem variable that the update used.
                retCode =
                    VcertInterop.VCERT_CmsStrSignDetachFinalMem(
                    this._contextHandle,
                    ref signDetachContext.hStr, // struct cms_s * context
                    out Data_mem,   // DER-encoded original data
                    out Ocms_mem); // received signature

                if (retCode != 0)
                {
                    throw new VcertException(retCode); 
                }

                // On the last call only the signature is copied out, and Data keeps the content
                // from the update step.
                MarshalFromMemBlk(ref Ocms_mem, out Ocms);
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }
                if (Data_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Data_mem.data);
                }

                if (Ocms_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Ocms_mem.data);
                }
            }
        }

        /// <summary>
        /// Extracts the data and digital signature 
        /// applied to it from the received file containing 
        /// signed and enveloped data.
        /// </summary>
        /// <param name="Icms">Path to the DER-encoded file containing signed and 
        /// enveloped data</param>
        /// <param name="Data">Path to save DER-encoded file containing enveloped content</param>
        /// <param name="Ocms">Path to save DER-encoded file that will contain signature</param>
        /// <param name="flag">Not used (zero must be passed)</param>
        public void CmsStrSignDetachFile(string Icms, string Data, string Ocms,
            SignDetachFlags flag) 
        {
            checkInitialized();
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }
            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }

            uint retCode =
                    VcertInterop.VCERT_CmsStrSignDetachFile(
                    this._contextHandle,
                    Icms, Data, Ocms,
                    (uint)flag);

            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
        }
        
        #endregion

        #region Enveloping
        
       
        /// <summary>
        /// Encipher a memory buffer in CMS format received 
        /// from the other party 
        /// </summary>
        /// <param name="Param">Encryption parameters</param>
        /// <param name="Data">CMS ICMS format to be enveloped</param>
        /// <returns>DER-encoded CMS Enveloping Message</returns>
        public byte[] CmsBlkEncryptMem(CmsEncryptParameters Param, byte[] Data)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("CmsEncryptParameters");
            }
            if (Data == null || Data.Length == 0)
            {
                throw new ArgumentNullException("Data");
            }

            VcertInterop.encrypt_param_t EncryptParameters_t 
                = new VcertInterop.encrypt_param_t();
            try
            {
                // _Fill failures are rewrapped with the parameter name "EncryptParameters".
                Param._Fill(ref EncryptParameters_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid encryption parameters", 
                    "EncryptParameters", ex);
            }

            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();
            byte[] Result = null;
            try
            {
                MarshalToMemBlk(ref Data, ref Data_mem);

                uint retCode =
                    VcertInterop.VCERT_CmsBlkEncryptMem(
                            this._contextHandle,
                            ref EncryptParameters_t,
                            ref Data_mem,
                            out Result_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                MarshalFromMemBlk(ref Result_mem, out Result);
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }

                if (Result_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
                CmsEncryptParameters._Free(ref EncryptParameters_t);
            }
            return Result;
        }

        /// <summary>
        /// Encipher a file in CMS format received from the other party
        /// </summary>
        /// <param name="Param">Encryption parameters</param>
        /// <param name="Data">Path to file in CMS ICMS format to be 
        /// enveloped</param>
        /// <param name="Ocms">Path to the resulting DER-encoded CMS Enveloping Message</param>
        public void CmsBlkEncryptFile(CmsEncryptParameters Param, 
            string Data, string Ocms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("CmsEncryptParameters");
            }

            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }
            VcertInterop.encrypt_param_t EncryptParameters_t 
                = new VcertInterop.encrypt_param_t();
            try
            {
                Param._Fill(ref EncryptParameters_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid encryption parameters", 
                    "EncryptParameters", ex);
            }

            try
            {

                uint retCode =
                    VcertInterop.VCERT_CmsBlkEncryptFile(
                        this._contextHandle,
                        ref EncryptParameters_t,
                        Data,
                        Ocms);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                CmsEncryptParameters._Free(ref EncryptParameters_t);
            }
        }
        
        /// <summary>
        /// Encipher a memory buffer in CMS format received from the other party
        /// passing the context to the repeated procedure
        /// </summary>
        /// <param name="strEncryptContext">Stream context for repeated procedure</param>
        /// <param name="Data">The buffer of a memory in CMS ICMS format to be envelope</param>
        /// <param name="IsLast">Flag of last call</param>
        /// <returns>Output CMS Enveloping Message portion</returns>
        public byte[] CmsStrEncryptMem(CmsStrEncryptCtx strEncryptContext, 
            byte[] Data, bool IsLast)
        {
            checkInitialized();
            if (strEncryptContext == null)
            {
                throw new ArgumentNullException("CmsStrEncryptCtx");
            }
            // An empty Data is allowed only on the last call.
            if (Data == null || Data.Length == 0)
            {
                if (!IsLast)
                {
                    throw new ArgumentNullException("Data");
                }
            }

            VcertInterop.encrypt_param_t EncryptParameters_t 
                = new VcertInterop.encrypt_param_t();
            try
            {
                strEncryptContext.encryptParam._Fill(ref EncryptParameters_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid encryption parameters", 
                    "EncryptParameters", ex);
            }

            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Frame_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();
            
            byte[] Result = null;

            try
            {
                if (Data != null)
                {
                    MarshalToMemBlk(ref Data, ref Data_mem);
                }
                // A zero hStr means the envelope is started. Later calls return encrypted frames
                // that belong to the output in order.
                uint retCode =
                    strEncryptContext.hStr != IntPtr.Zero
                    ? //in the process
                        VcertInterop.VCERT_CmsStrEncryptUpdateMem(
                        this._contextHandle,
                        ref EncryptParameters_t,
                        ref strEncryptContext.hStr,
                        ref Data_mem, // input data
                        out Frame_mem) // message for sending
                    : //at the beginning 
                        VcertInterop.VCERT_CmsStrEncryptInitMem(
                        this._contextHandle,
                        ref EncryptParameters_t,
                        ref Data_mem,
                        out strEncryptContext.hStr);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                byte[] frame1 = null;
                byte[] frame2 = null;

                // A null frame1 means this call produced no output bytes.
                MarshalFromMemBlk(ref Frame_mem, out frame1);

                if (IsLast)
                {
                    retCode =
                        VcertInterop.VCERT_CmsStrEncryptFinalMem(
                        this._contextHandle,
                        ref EncryptParameters_t,
                        ref strEncryptContext.hStr,
                        out Result_mem);

                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }

                    MarshalFromMemBlk(ref Result_mem, out frame2);
                }

                //Merge frame1 and frame2
                if (frame1 != null && frame2 != null)
                {
                    Result = new byte[frame1.Length + frame2.Length];
                    Array.Copy(frame1, 0, Result, 0, frame1.Length);
                    Array.Copy(frame2, 0, Result, frame1.Length, frame2.Length);
                }
                else
                {
                    Result = (frame1 != null ? frame1 : frame2);
                }
            }
            finally
            {
                if (Data_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Data_mem.data);
                }

                if (Frame_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Frame_mem.data);
                }

                if (Result_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
                CmsEncryptParameters._Free(ref EncryptParameters_t);
            }

            return Result;
        }

        /// <summary>
        /// Encipher a file in CMS format received from the other party
        /// passing the context to the repeated procedure
        /// </summary>
        /// <param name="Param">Encryption parameters</param>
        /// <param name="Data">Path to a file in CMS ICMS format to be enveloped</param>
        /// <param name="Ocms">Path to save result CMS Enveloping Message</param>
        public void CmsStrEncryptFile(CmsEncryptParameters Param, 
            string Data, string Ocms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("CmsEncryptParameters");
            }

            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }

            VcertInterop.encrypt_param_t EncryptParameters_t 
                = new VcertInterop.encrypt_param_t();
            try
            {
                Param._Fill(ref EncryptParameters_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid encryption parameters", 
                    "EncryptParameters", ex);
            }

            try
            {

                uint retCode =
                    VcertInterop.VCERT_CmsStrEncryptFile(
                        this._contextHandle,
                        ref EncryptParameters_t,
                        Data,
                        Ocms);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                CmsEncryptParameters._Free(ref EncryptParameters_t);
            }

        }
        
        #endregion
      

        #region Deciphering
        
        /// <summary>
        /// Decipher a memory buffer in CMS format received from the other party
        /// </summary>
        /// <param name="Param">Decipher parameters</param>
        /// <param name="Icms">The buffer of a memory containing the ICMS CMS message received 
        /// from the other party</param>
        /// <returns>Original message, retrieved from Icms DER file, contain CEK+(Data)</returns>
        public byte[] CmsBlkDecryptMem(CmsDecryptParameters Param, byte[] Icms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();

            VcertInterop.decrypt_param_t Decrypt_t 
                = new VcertInterop.decrypt_param_t();

            // The return value of _Fill is not checked here, unlike the signing paths.
            Param._Fill(out Decrypt_t);

            byte[] Data = null;

            IntPtr decrypt_result_ptr = IntPtr.Zero;

            try
            {
                // The engine writes decrypt details into this block. After a successful call they
                // are released with VCERT_FreeDecryptResult before the block itself is freed.
                decrypt_result_ptr = Marshal.AllocHGlobal(
                    Marshal.SizeOf(
                        typeof(VcertInterop.decrypt_result_t)));
                MarshalToMemBlk(ref Icms, ref Icms_mem);

                uint retCode =
                    VcertInterop.VCERT_CmsBlkDecryptMem(
                            this._contextHandle,
                            ref Decrypt_t,
                            ref Icms_mem,
                            ref Data_mem,
                            decrypt_result_ptr);
                
                if (retCode != 0)
                {
                    Marshal.FreeHGlobal(decrypt_result_ptr);
                    decrypt_result_ptr = IntPtr.Zero;
                    throw new VcertException(retCode);
                }
                MarshalFromMemBlk(ref Data_mem, out Data);
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }

                if (Data_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Data_mem.data);
                }

                // The native fields are released first and the holding block second. Freeing the
                // block first would lose the pointers the engine needs.
                if (decrypt_result_ptr != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeDecryptResult(
                        this._contextHandle, 
                        decrypt_result_ptr);
                    Marshal.FreeHGlobal(decrypt_result_ptr);
                }

                CmsDecryptParameters._Free(ref Decrypt_t);
            }

            return Data;
        }

        /// <summary>
        /// Decipher a file in CMS format received from the other party
        /// </summary>
        /// <param name="Param">Decipher parameters</param>
        /// <param name="Icms">Path to CMS Enveloping Message 
        /// containing the ICMS CMS message received 
        /// from the other party</param>
        /// <param name="Data">Path to uncoded DER-encoded original message, 
        /// retrieved from Icms DER file, contain CEK+(Data)</param>
        public void CmsBlkDecryptFile(CmsDecryptParameters Param, 
            string Icms, string Data)

        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }

            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }

            VcertInterop.decrypt_param_t Decrypt_t 
                = new VcertInterop.decrypt_param_t();

            Param._Fill(out Decrypt_t);

            IntPtr decrypt_result_ptr = IntPtr.Zero;

            try
            {
                decrypt_result_ptr = Marshal.AllocHGlobal(
                    Marshal.SizeOf(
                        typeof(VcertInterop.decrypt_result_t)));

                uint retCode =
                    VcertInterop.VCERT_CmsBlkDecryptFile(
                            this._contextHandle,
                            ref Decrypt_t,
                            Icms,
                            Data,
                            decrypt_result_ptr);

                if (retCode != 0)
                {
                    Marshal.FreeHGlobal(decrypt_result_ptr);
                    decrypt_result_ptr = IntPtr.Zero;
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                if (decrypt_result_ptr != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeDecryptResult(
                        this._contextHandle,
                        decrypt_result_ptr);
                    Marshal.FreeHGlobal(decrypt_result_ptr);
                }

                CmsDecryptParameters._Free(ref Decrypt_t);
            }
        }

        /// <summary>
        /// Decipher a memory buffer in CMS format received from the other party,
        /// passing the context to the repeated procedure. 
        /// </summary>
        /// <param name="strDecryptCtx">Stream context for repeated procedure</param>
        /// <param name="Icms">The buffer of a memory containing 
        /// the ICMS CMS message received from the other party</param>
        /// <param name="IsLast">Flag of last call</param>
        /// <returns>Decrypted message</returns>
        public byte[] CmsStrDecryptMem(CmsStrDecryptCtx strDecryptCtx,
            byte[] Icms, bool IsLast)
        {
            checkInitialized();
            if (strDecryptCtx == null)
            {
                throw new ArgumentNullException("strDecryptCtx");
            }
            // An empty Icms is allowed only on the last call.
            if (Icms == null || Icms.Length == 0)
            {
                if (!IsLast)
                {
                    throw new ArgumentNullException("Icms");
                }
            }

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Frame_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Data_mem = new VcertInterop.mem_blk_t();

            VcertInterop.decrypt_param_t Decrypt_t 
                = new VcertInterop.decrypt_param_t();

            strDecryptCtx.decryptParam._Fill(out Decrypt_t);

            IntPtr decrypt_result_ptr = IntPtr.Zero;
            byte[] Data = null;

            try
            {

                if (Icms != null)
                {
                    MarshalToMemBlk(ref Icms, ref Icms_mem);
                }

                // A zero hStr starts decryption. Later calls return decrypted frames in order.
                uint retCode =
                    strDecryptCtx.hStr != IntPtr.Zero
                    ? //in progress
                        VcertInterop.VCERT_CmsStrDecryptUpdateMem(
                        this._contextHandle,
                        ref Decrypt_t,
                        ref strDecryptCtx.hStr,
                        ref Icms_mem, // message from the sender
                        out Frame_mem) // original data
                    : //at the beginning
                        VcertInterop.VCERT_CmsStrDecryptInitMem(
                        this._contextHandle,
                        ref Decrypt_t,
                        ref Icms_mem, // message from the sender
                        out strDecryptCtx.hStr);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                byte[] frame1 = null;
                byte[] frame2 = null;

                MarshalFromMemBlk(ref Frame_mem, out frame1);



                // The result block exists only for the final call, so the release in the finally
                // block is skipped on calls that are not last.
                if (IsLast)
                {
                    decrypt_result_ptr =
                        Marshal.AllocHGlobal(
                        Marshal.SizeOf(
                        typeof(VcertInterop.decrypt_result_t)));

                    retCode =
                        VcertInterop.VCERT_CmsStrDecryptFinalMem(
                        this._contextHandle,
                        ref Decrypt_t,
                        ref strDecryptCtx.hStr,
                        out Data_mem,
                        decrypt_result_ptr);

                    if (retCode != 0)
                    {
                        Marshal.FreeHGlobal(decrypt_result_ptr);
                        decrypt_result_ptr = IntPtr.Zero;
                        throw new VcertException(retCode);
                    }

                    MarshalFromMemBlk(ref Data_mem, out frame2);
                }

                //Merge frame1 and frame2
                if (frame1 != null && frame2 != null)
                {
                    Data = new byte[frame1.Length + frame2.Length];
                    Array.Copy(frame1, 0, Data, 0, frame1.Length);
                    Array.Copy(frame2, 0, Data, frame1.Length, frame2.Length);
                }
                else
                {
                    Data = (frame1 != null ? frame1 : frame2);
                }
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }
                if (Frame_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Frame_mem.data);
                }
                if (Data_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Data_mem.data);
                }

                if (decrypt_result_ptr != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeDecryptResult(
                        this._contextHandle,
                        decrypt_result_ptr);
                    Marshal.FreeHGlobal(decrypt_result_ptr);
                }

                CmsDecryptParameters._Free(ref Decrypt_t);
            }
            return Data;
        }

        /// <summary>
        /// Decipher a file in CMS format received from the other party
        ///  and save original message to the file passing the context to 
        ///  the repeated procedure.
        /// </summary>
        /// <param name="Param">Decipher parameters</param>
        /// <param name="Icms">Path to file containing the ICMS CMS message received from the other party</param>
        /// <param name="Data">Path to file where save original message</param>
        public void CmsStrDecryptFile(CmsDecryptParameters Param,
            string Icms, string Data)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }

            if (String.IsNullOrEmpty(Data))
            {
                throw new ArgumentNullException("Data");
            }

            VcertInterop.decrypt_param_t Decrypt_t 
                = new VcertInterop.decrypt_param_t();

            Param._Fill(out Decrypt_t);

            IntPtr decrypt_result_ptr = IntPtr.Zero;

            try
            {
                decrypt_result_ptr =
                    Marshal.AllocHGlobal(
                    Marshal.SizeOf(
                    typeof(VcertInterop.decrypt_result_t)));

                uint retCode =
                    VcertInterop.VCERT_CmsStrDecryptFile(
                        this._contextHandle,
                        ref Decrypt_t,
                        Icms,
                        Data,
                        decrypt_result_ptr);

                if (retCode != 0)
                {
                    Marshal.FreeHGlobal(decrypt_result_ptr);
                    decrypt_result_ptr = IntPtr.Zero;
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                if (decrypt_result_ptr != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeDecryptResult(
                        this._contextHandle,
                        decrypt_result_ptr);
                    Marshal.FreeHGlobal(decrypt_result_ptr);
                }

                CmsDecryptParameters._Free(ref Decrypt_t);
            }
        }
        #endregion

        #region Messages extracting
        /// <summary>
        /// Obtains Cms Message Information from memory
        /// </summary>
        /// <param name="Cms">DER-format Cms Message</param>
        /// <param name="Flag">Flags of Message Information reciving parameters</param>
        /// <returns>Cms Message Information</returns>
        public CmsMsgInfo CmsBlkMsgInfMem(byte[] Cms,
            MsgInfFlags Flag)
        {

            checkInitialized();
            if (Cms == null || Cms.Length == 0)
            {
                throw new ArgumentNullException("Cms");
            }

            VcertInterop.mem_blk_t Cms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.cms_msginf_t CmsMsgInf_t 
                = new VcertInterop.cms_msginf_t();

            try
            {
                MarshalToMemBlk(ref Cms, ref Cms_mem);

                uint retCode =
                    VcertInterop.VCERT_CmsBlkMsgInfMem(
                            this._contextHandle,
                            ref Cms_mem,
                            out CmsMsgInf_t,
                            (uint)Flag);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                // The managed info is built before VCERT_CmsFreeMsgInf runs in the finally block.
                return new CmsMsgInfo(ref CmsMsgInf_t);
            }
            finally
            {
                if (Cms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Cms_mem.data);
                }

                // The release runs even after an engine failure, which relies on CmsMsgInf_t being
                // zero-initialized until the engine fills it.
                VcertInterop.VCERT_CmsFreeMsgInf(this._contextHandle, 
                    ref CmsMsgInf_t);
            }
        }

        /// <summary>
        /// Obtains Cms Message Information from file
        /// </summary>
        /// <param name="Cms">Path to DER-format Cms Message</param>
        /// <param name="Flag">Flags of Message Information reciving parameters</param>
        /// <returns>Cms Message Information</returns>
        public CmsMsgInfo CmsBlkMsgInfFile(string Cms,
            MsgInfFlags Flag)
        {
            checkInitialized();
            if (String.IsNullOrEmpty(Cms))
            {
                throw new ArgumentNullException("Cms");
            }

            VcertInterop.cms_msginf_t CmsMsgInf_t 
                = new VcertInterop.cms_msginf_t();

            try
            {
                uint retCode =
                    VcertInterop.VCERT_CmsBlkMsgInfFile(
                            this._contextHandle,
                            Cms, out CmsMsgInf_t, (uint)Flag);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                return new CmsMsgInfo(ref CmsMsgInf_t);
            }
            finally
            {
                VcertInterop.VCERT_CmsFreeMsgInf(this._contextHandle, 
                    ref CmsMsgInf_t);
            }
        }
        

        /// <summary>
        /// Obtains Cms Message Information from memory
        /// while passing context to the repeated procedure
        /// </summary>
        /// <param name="strMsgInfoCtx">Stream context for repeated procedure</param>
        /// <param name="Cms">DER-format Cms Message</param>
        /// <param name="IsLast">Flag of last call</param>
        /// <returns>Cms Message Information(Will be returned only in case of
        /// last frame(IsLast = true))</returns>
        public CmsMsgInfo CmsStrMsgInfMem(CmsStrMsgInfoCtx strMsgInfoCtx, byte[] Cms,
            bool IsLast)
        {
           
            checkInitialized();
            if (strMsgInfoCtx == null)
            {
                throw new ArgumentNullException("strMsgInfoCtx");
            }
            // An empty Cms is allowed only on the last call.
            if (Cms == null || Cms.Length == 0)
            {
                if (!IsLast)
                {
                    throw new ArgumentNullException("Cms");
                }
            }

            VcertInterop.mem_blk_t Cms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.cms_msginf_t CmsMsgInf_t 
                = new VcertInterop.cms_msginf_t();

            CmsMsgInfo cmsInfo = null;
            try
            {
                if (Cms != null)
                {
                    MarshalToMemBlk(ref Cms, ref Cms_mem);
                }

                // A zero hStr starts parsing with the context's flag. Later calls only add bytes
                // and produce no info.
                uint retCode =
                    strMsgInfoCtx.hStr != IntPtr.Zero
                    ? //in progress
                        VcertInterop.VCERT_CmsStrMsgInfUpdateMem(
                        this._contextHandle,
                        ref strMsgInfoCtx.hStr,
                        ref Cms_mem)
                    : //at the beginning
                        VcertInterop.VCERT_CmsStrMsgInfInitMem(
                        this._contextHandle,
                        ref Cms_mem,
                        out strMsgInfoCtx.hStr,
                        strMsgInfoCtx.flag);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                // The information is produced only by the last call. Earlier calls return null.
                if (IsLast)
                {
                    retCode
                        = VcertInterop.VCERT_CmsStrMsgInfFinalMem(
                        this._contextHandle,
                        ref strMsgInfoCtx.hStr,
                        out CmsMsgInf_t);

                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }

                    cmsInfo = new CmsMsgInfo(ref CmsMsgInf_t);
                }
            }
            finally
            {
                if (Cms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Cms_mem.data);
                }
                // This release also runs on calls that are not last, when CmsMsgInf_t is still
                // zero-initialized.
                VcertInterop.VCERT_CmsFreeMsgInf(this._contextHandle, 
                    ref CmsMsgInf_t);
            }
            return cmsInfo;
        }

        /// <summary>
        /// Obtains Cms Message Information from file
        /// </summary>
        /// <param name="Cms">Path to DER-format Cms Message</param>
        /// <param name="Flag">Flags of Message Information reciving parameters</param>
        /// <returns>Cms Message Information</returns>
        public CmsMsgInfo CmsStrMsgInfFile(string Cms,
            MsgInfFlags Flag)
        {
           
            checkInitialized();
            if (String.IsNullOrEmpty(Cms))
            {
                throw new ArgumentNullException("Cms");
            }

            VcertInterop.cms_msginf_t CmsMsgInf_t 
                = new VcertInterop.cms_msginf_t();

            try
            {
                uint retCode =
                    VcertInterop.VCERT_CmsStrMsgInfFile(
                            this._contextHandle,
                            Cms, out CmsMsgInf_t, (uint)Flag);
                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                return new CmsMsgInfo(ref CmsMsgInf_t);
            }
            finally
            {
                VcertInterop.VCERT_CmsFreeMsgInf(this._contextHandle, 
                    ref CmsMsgInf_t);
            }
        }

        #endregion
        #region TSP

        /// <summary>
        /// Creates timestamp query as an argument a message in DER-format signed with 
        /// a client certificate.
        /// </summary>
        /// <param name="Param">TSP request parameters</param>
        /// <param name="Icms">ICMS request as a byte array in DER-encoding</param>
        /// <returns>TSP request ready for sending</returns>
        public byte[] TspBlkRequestFromCmsMem(TspRequestParameters Param,
            byte[] Icms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }
            VcertInterop.tsp_request_param_t Param_t 
                = new VcertInterop.tsp_request_param_t();
            try
            {
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid tsp request parameters", 
                    "Param", ex);
            }

            byte[] Result = null;

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();

            try
            {
                MarshalToMemBlk(ref Icms, ref Icms_mem);
                uint retCode =
                    VcertInterop.VCERT_TspBlkRequestFromCmsMem(
                            this._contextHandle,
                            ref Param_t,
                            ref Icms_mem,
                            out Result_mem);


                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                MarshalFromMemBlk(ref Result_mem, out Result);
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }

                if (Result_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
                TspRequestParameters._Free(ref Param_t);
            }
            return Result;
        }


        /// <summary>
        /// Creates timestamp query as an argument a message in DER-format signed with 
        /// a client certificate.
        /// </summary>
        /// <param name="Param">TSP request parameters</param>
        /// <param name="Icms">Path to ICMS request (data to stamp)</param>
        /// <returns>TSP request ready for sending</returns>
        public byte[] TspBlkRequestFromCmsFile(TspRequestParameters Param,
            string Icms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }
            VcertInterop.tsp_request_param_t Param_t 
                = new VcertInterop.tsp_request_param_t();
            try
            {
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid tsp request parameters", 
                    "Param", ex);
            }

            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();

            byte[] Result = null;

            try
            {
                uint retCode =
                    VcertInterop.VCERT_TspBlkRequestFromCmsFile(
                            this._contextHandle,
                            ref Param_t,
                            Icms,
                            out Result_mem);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                MarshalFromMemBlk(ref Result_mem, out Result);
            }
            finally
            {
                if (Result_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
                TspRequestParameters._Free(ref Param_t);
            }
            return Result;
        }


        /// <summary>
        /// One step stamping of the message with timestamp.
        /// </summary>
        /// <param name="Param">Options of TSP request</param>
        /// <param name="Url">Request Url (TSP server address)</param>
        /// <param name="Icms">ICMS request (data to stamp)</param>
        /// <returns>Stamped ICMS</returns>
        public byte[] TspBlkUrlStampCmsMem(TspRequestParameters Param,
            string Url, byte[] Icms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Url))
            {
                throw new ArgumentNullException("Url");
            }
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }

            VcertInterop.tsp_request_param_t Param_t 
                = new VcertInterop.tsp_request_param_t();
            try
            {
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid tsp request parameters", 
                    "Param", ex);
            }

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();
            byte[] Result = null;
            try
            {
                MarshalToMemBlk(ref Icms, ref Icms_mem);

                uint retCode =
                    VcertInterop.VCERT_TspBlkUrlStampCmsMem(
                            this._contextHandle,
                            ref Param_t,
                            Url, // TSP server Url
                            ref Icms_mem, // data to stamp
                            out Result_mem); // result - stamped data

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                MarshalFromMemBlk(ref Result_mem, out Result);
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }

                if (Result_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
                TspRequestParameters._Free(ref Param_t);
            }
            return Result;
        }

        /// <summary>
        /// One step stamping of the file with timestamp.
        /// </summary>
        /// <param name="Param">Options of TSP request</param>
        /// <param name="Url">TSP server address</param>
        /// <param name="Icms">Path to ICMS request (file to be stamped)</param>
        /// <param name="Ocms">Path to requested file with timestamp</param>
        public void TspBlkUrlStampCmsFile(TspRequestParameters Param,
            string Url, string Icms, string Ocms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Url))
            {
                throw new ArgumentNullException("Url");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }

            VcertInterop.tsp_request_param_t Param_t 
                = new VcertInterop.tsp_request_param_t();
            try
            {
                Param._Fill(ref Param_t);
            }
            catch (ArgumentException ex)
            {
                throw new System.ArgumentException("Invalid tsp request parameters", 
                    "Param", ex);
            }

            try
            {
                uint retCode =
                    VcertInterop.VCERT_TspBlkUrlStampCmsFile(
                            this._contextHandle,
                            ref Param_t,
                            Url, // TSP server Url
                            Icms, // Path to data to stamp
                            Ocms); // Path to the stamped data

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                TspRequestParameters._Free(ref Param_t);
            }
        }


        /// <summary>
        /// Verifies TSP response as argument in Cms Format and return original
        /// request and verification results
        /// </summary>
        /// <param name="Param">Verification parameters</param>
        /// <param name="Icms">ICMS TSP request, dercoded message, existing in memory</param>
        /// <returns>Verification result (TspVerifyResult)</returns>
        public TspVerifyResult TspBlkVerifyCmsMem(TspVerifyParameters Param, byte[] Icms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }
            VcertInterop.tsp_verify_param_t Param_t 
                = new VcertInterop.tsp_verify_param_t();
            // Here _Fill reports failure by returning false instead of throwing, so the check is
            // on its return value.
            if (!Param._Fill(ref Param_t))
            {
                throw new System.ArgumentException("Invalid tsp verify parameters", 
                        "TspVerifyParameters");
            }

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.tsp_verify_result_t Result 
                = new VcertInterop.tsp_verify_result_t();
            try
            {
                MarshalToMemBlk(ref Icms, ref Icms_mem);
                uint retCode =
                    VcertInterop.VCERT_TspBlkVerifyCmsMem(
                            this._contextHandle,
                            ref Param_t,
                            ref Icms_mem,
                            out Result);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                return new TspVerifyResult(Result);
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }

                VcertInterop.VCERT_TspFreeVerifyResult(this._contextHandle,
                    ref Result);
            }
        }

        /// <summary>
        /// Verifies TSP response with timestamp as argument in Cms Format and  
        /// returns original request and verification results
        /// </summary>
        /// <param name="Param">Verification params</param>
        /// <param name="Icms">Path to TSP request, (--data--) </param>
        /// <returns>Verification result (TspVerifyResult)</returns>
        public TspVerifyResult TspBlkVerifyCmsFile(TspVerifyParameters Param, string Icms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }
            VcertInterop.tsp_verify_param_t Param_t 
                = new VcertInterop.tsp_verify_param_t();
            VcertInterop.tsp_verify_result_t Result 
                = new VcertInterop.tsp_verify_result_t();

            if (!Param._Fill(ref Param_t))
            {
                throw new System.ArgumentException("Invalid tsp verify parameters", 
                        "TspVerifyParameters");
            }

            try
            {
                uint retCode =
                    VcertInterop.VCERT_TspBlkVerifyCmsFile(
                            this._contextHandle,
                            ref Param_t,
                            Icms,
                            out Result);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                return new TspVerifyResult(Result);
            }
            finally
            {

                    // The result is released on every path, including after failure, and relies on
                    // the structure being zero-initialized.
                    VcertInterop.VCERT_TspFreeVerifyResult(this._contextHandle,
                        ref Result);
            }
        }

        #region Streaming 
        /// <summary>
        /// Sends stamping requests of memory buffers (containing signed cms data)
        /// to Tsp service by portions and returns received buffers.
        /// </summary>
        /// <param name="StrUrlStampCtx">Stream context</param>
        /// <param name="Icms">Memory buffer in CMS format</param>
        /// <param name="IsLast">Flag of last portion</param>
        /// <returns>Stamped data(the last portion of stamped data will be returned only 
        /// in case of last portion of stamping data sending(IsLast = true)</returns>
        public byte[] TspStrUrlStampCmsMem(CmsStrUrlStampMemCtx StrUrlStampCtx, byte[] Icms,
            bool IsLast)
        {
            checkInitialized();
            if (StrUrlStampCtx == null)
            {
                throw new ArgumentNullException("StrUrlStampCtx");
            }
            if (StrUrlStampCtx.requestParam == null)
            {
                throw new ArgumentNullException("StrUrlStampCtx.requestParam");
            }
            // Unlike the other stream methods, this one rejects an empty Icms even on the last
            // call.
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }

            VcertInterop.tsp_request_param_t Param 
                = new VcertInterop.tsp_request_param_t();
            if (!StrUrlStampCtx.requestParam._Fill(ref Param))
            {
                throw new System.ArgumentException("Invalid tsp request parameters", 
                    "Param");
            }

            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Frame_mem = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t Result_mem = new VcertInterop.mem_blk_t();

            byte[] Result = null;

            try
            {

               
                byte[] frame1 = null;
                byte[] frame2 = null;

               
                if (Icms != null)
                {
                    MarshalToMemBlk(ref Icms, ref Icms_mem);
                }

                // A zero hStr opens the stamping stream with the URL from the context. Later calls
                // return stamped frames in order.
                uint retCode =
                    StrUrlStampCtx.hStr != IntPtr.Zero
                    ? //in progress
                        VcertInterop.VCERT_TspStrUrlStampCmsUpdateMem(
                        this._contextHandle,
                        ref Param,
                        StrUrlStampCtx._url, // TSP server Url
                        ref StrUrlStampCtx.hStr, // stream context
                        ref Icms_mem, // data to be stamped
                        out Frame_mem) // sending frame
                    : //at the beginning
                        VcertInterop.VCERT_TspStrUrlStampCmsInitMem(
                        this._contextHandle,
                        ref Param,
                        StrUrlStampCtx._url, // TSP server Url
                        ref Icms_mem,       // data to be stamped
                        out StrUrlStampCtx.hStr); // stream context

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                MarshalFromMemBlk(ref Frame_mem, out frame1);

                if (IsLast)
                {
                    retCode =
                        VcertInterop.VCERT_TspStrUrlStampCmsFinalMem(
                        this._contextHandle,
                        ref Param,
                        StrUrlStampCtx._url,
                        ref StrUrlStampCtx.hStr, // stream context
                        out Result_mem);

                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }



                    MarshalFromMemBlk(ref Result_mem, out frame2);
                }

                //Merge frame1 and frame2
                if (frame1 != null && frame2 != null)
                {
                    Result = new byte[frame1.Length + frame2.Length];
                    Array.Copy(frame1, 0, Result, 0, frame1.Length);
                    Array.Copy(frame2, 0, Result, frame1.Length, frame2.Length);
                }
                else
                {
                    Result = frame1 != null ? frame1 : frame2;
                }

            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }

                if (Frame_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Frame_mem.data);
                }

                if (Result_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        Result_mem.data);
                }
            }
            return Result;

        }

        /// <summary>
        /// Sends stamping requests of files (containing signed cms data)
        /// to Tsp service by portions 
        /// and saves received files with timestamp to files.
        /// </summary>
        /// <param name="Param">Options of the Tsp request</param>
        /// <param name="Url">Tsp service address</param>
        /// <param name="Icms">Path to file containing signed data</param>
        /// <param name="Ocms">Path to file with Stamp</param>

        public void TspStrUrlStampCmsFile(TspRequestParameters Param,
            string Url, string Icms, string Ocms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Url))
            {
                throw new ArgumentNullException("Url");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }
            if (String.IsNullOrEmpty(Ocms))
            {
                throw new ArgumentNullException("Ocms");
            }

            VcertInterop.tsp_request_param_t Param_t 
                = new VcertInterop.tsp_request_param_t();
            if (!Param._Fill(ref Param_t))
            {
                throw new System.ArgumentException("Invalid tsp request parameters", 
                    "Param");
            }

            try
            {
                uint retCode =
                    VcertInterop.VCERT_TspStrUrlStampCmsFile(
                            this._contextHandle,
                            ref Param_t,
                            Url, // TSP server Url
                            Icms, // Path to source data 
                            Ocms); // Path to data with timestamp

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
            }
            finally
            {
                TspRequestParameters._Free(ref Param_t);
            }
        }

        /// <summary>
        /// Verifies TSP response as argument in Cms Format and return original
        /// request and verification results
        /// </summary>
        /// <param name="strTspVerifyCtx">TSP verification memory based stream context</param>
        /// <param name="Icms">ICMS TSP memory buffer pointer with decoded message 
        /// existing in memory</param>
        /// <param name="IsLast">Flag of last call(portion)</param>
        /// <returns>Verification result (TspVerifyResult). (Will be returned 
        /// in case of last verify Icms buffer(IsLast = true))</returns>
        public TspVerifyResult TspStrVerifyCmsMem(CmsStrTspVerifyMemCtx strTspVerifyCtx,
            byte[] Icms, bool IsLast)
        {
            checkInitialized();
            if (strTspVerifyCtx == null)
            {
                throw new ArgumentNullException("strTspVerifyCtx");
            }
            if (strTspVerifyCtx.verifyParam == null)
            {
                throw new ArgumentNullException("strTspVerifyCtx.verifyParam");
            }
            // An empty Icms is rejected on every call, including the last.
            if (Icms == null || Icms.Length == 0)
            {
                throw new ArgumentNullException("Icms");
            }
            VcertInterop.mem_blk_t Icms_mem = new VcertInterop.mem_blk_t();
            VcertInterop.tsp_verify_param_t Param 
                = new VcertInterop.tsp_verify_param_t();
            VcertInterop.tsp_verify_result_t Result 
                = new VcertInterop.tsp_verify_result_t();
            if (!strTspVerifyCtx.verifyParam._Fill(ref Param))
            {
                throw new System.ArgumentException("Invalid tsp verify parameters", 
                        "TspVerifyParameters");
            }

            TspVerifyResult tspVerify = null;
            try
            {
                if (Icms != null)
                {
                MarshalToMemBlk(ref Icms, ref Icms_mem);
                }

                // A zero hStr opens verification. Updates only add data, and the result comes from
                // the final call.
                uint retCode =
                    strTspVerifyCtx.hStr != IntPtr.Zero
                    ? //in progress
                        VcertInterop.VCERT_TspStrVerifyCmsUpdateMem(
                        this._contextHandle,
                        ref Param,
                        ref strTspVerifyCtx.hStr, // stream verify context
                        ref Icms_mem) // cms-data
                    : //at the beginning
                        VcertInterop.VCERT_TspStrVerifyCmsInitMem(
                        this._contextHandle,
                        ref Param,
                        ref Icms_mem,       // tsp response
                        out strTspVerifyCtx.hStr); // stream verify context

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }
                if (IsLast)
                {
                    retCode =
                        VcertInterop.VCERT_TspStrVerifyCmsFinalMem(
                            this._contextHandle,
                            ref Param,
                            ref strTspVerifyCtx.hStr, // stream verify context
                            out Result);

                    if (retCode != 0)
                    {
                        throw new VcertException(retCode);
                    }

                    tspVerify = new TspVerifyResult(Result);
                }
            }
            finally
            {
                if (Icms_mem.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(Icms_mem.data);
                }

                    // This release also runs on calls that are not last, when Result is still
                    // zero-initialized.
                    VcertInterop.VCERT_TspFreeVerifyResult(this._contextHandle,
                        ref Result);
            }
            return tspVerify;
        }

        /// <summary>
        ///  Verifies TSP response file as argument in Cms Format and return original
        ///  request and verification results
        /// </summary>
        /// <param name="Param">Verification params</param>
        /// <param name="Icms">Path to TSP request, (--data--) </param>
        /// <returns>Verification result (TspVerifyResult)</returns>
        public TspVerifyResult TspStrVerifyCmsFile(TspVerifyParameters Param, string Icms)
        {
            checkInitialized();
            if (Param == null)
            {
                throw new ArgumentNullException("Param");
            }
            if (String.IsNullOrEmpty(Icms))
            {
                throw new ArgumentNullException("Icms");
            }
            VcertInterop.tsp_verify_param_t Param_t 
                = new VcertInterop.tsp_verify_param_t();
            VcertInterop.tsp_verify_result_t Result 
                = new VcertInterop.tsp_verify_result_t();

            if (!Param._Fill(ref Param_t))
            {
                throw new System.ArgumentException("Invalid tsp verify parameters", 
                        "TspVerifyParameters");
            }

            try
            {
                uint retCode =
                    VcertInterop.VCERT_TspStrVerifyCmsFile(
                            this._contextHandle,
                            ref Param_t,
                            Icms,
                            out Result);

                if (retCode != 0)
                {
                    throw new VcertException(retCode);
                }

                return new TspVerifyResult(Result);
            }
            finally
            {
                VcertInterop.VCERT_TspFreeVerifyResult(this._contextHandle,
                    ref Result);
            }
        }

        #endregion

        #endregion

        #region TLS

        /// <summary>
        /// Create new tls session with the remote server that has been specified.
        /// </summary>
        /// <param name="Server">Target hostname</param>
        /// <param name="Flags">Session settings flags</param>
        /// <returns>TLS session context object for the common session with the server</returns>
        public TlsSessionCtx TlsSessionCreate(String Server,
            TlsFlags Flags)
        {
            checkInitialized();
            TlsSessionCtx tlsSessionCtx = new TlsSessionCtx();
            uint retCode =
                VcertInterop.VCERT_TlsSessionCreate(this._contextHandle, Server,
                out tlsSessionCtx._hTls, (uint)Flags);

            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }

            // The session records this object's default handle, so the session relies on that
            // context staying open while it is used.
            tlsSessionCtx._contextHandle = this._contextHandle;



            return tlsSessionCtx;
        }
        #endregion

        #region STORE
        /// <summary>
        /// Enumerates next objects from selected local or LDAP catalogue 
        /// according to the search criteria passed to this method by EnumStoreCtx  
        /// (the context should be created with EnumStore_Ctx(). )
        /// </summary>
        /// <param name="enumStoreCtx">The pointer to store enumerator context</param>
        /// <param name="bClose">The last call of the stop flag</param>
        /// <returns>Available objects</returns>
       public byte[] EnumStoreObjects(EnumStoreCtx enumStoreCtx, bool bClose)
        {
            checkInitialized();
            if (enumStoreCtx == null)
            {
                throw new System.ArgumentNullException("enumStoreCtx");
            }
            
            // hFind is always zero, and enumeration state travels through enumStoreCtx._hEnu
            // instead.
            IntPtr hFind = IntPtr.Zero;

            VcertInterop.mem_blk_t store_obj_mem = new VcertInterop.mem_blk_t();
            byte[] ObjBuf = null;
            try
            {
                // Bit 0x00010000 is added only when bClose is true and marks the closing call. All
                // other bits come from the context's flag.
                uint flagNewCall = enumStoreCtx._flag
                    | (uint)(bClose == true ? 0x00010000 : 0);
                uint retCode
                    = VcertInterop.VCERT_EnumStoreObjects(this._contextHandle,
                    hFind,
                    out enumStoreCtx._hEnu,
                    out store_obj_mem,
                    flagNewCall);

                // Below are expected RetCodes
                // 0 - exited, found.
                // No more objects
                if (retCode != 0 && retCode != 0xE0700051)
                {
                    throw new VcertException(retCode);
                }

                MarshalFromMemBlk(ref store_obj_mem, out ObjBuf);
            }
            finally
            {
                if (store_obj_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(this._contextHandle,
                        store_obj_mem.data);
                }
            }
            return ObjBuf;
        }

        /// <summary>
        /// Enumerates next objects from file or LDAP catalogue 
        /// by their URI and their QRI (query) 
        /// </summary>
        /// <param name="enumStoreCtx">The pointer to store enumerator context (should be created 
        ///    by EnumStore_Ctx() method of the CERT_Context. </param>
        /// <param name="uri">Resource identificator</param>
        /// <param name="qri">Query identificator</param>
        /// <param name="bClose">The last call of the stop flag</param>
        /// <returns>Available objects</returns>
        public byte[] EnumStoreObjectsEx(EnumStoreCtx enumStoreCtx,
            string uri, string qri, bool bClose)
        {
            checkInitialized();
            if (enumStoreCtx == null)
            {
                throw new System.ArgumentNullException("enumStoreCtx");
            }
            
            IntPtr hFind = IntPtr.Zero;

            VcertInterop.mem_blk_t store_obj_mem = new VcertInterop.mem_blk_t();
            byte[] ObjBuf = null;
            try
            {
                uint flagNewCall =
                    enumStoreCtx._flag
                    | (uint)(bClose == true ? 0x00010000 : 0);
                // Bit 0x00000008 is added only when a URI is given. An empty URI leaves the
                // context flags unchanged.
                if (!String.IsNullOrEmpty(uri))
                {
                    flagNewCall |= 0x00000008;
                }

                uint retCode
                    = VcertInterop.VCERT_EnumStoreObjectsEx(this._contextHandle,
                    hFind, uri, qri,
                    out enumStoreCtx._hEnu,
                    out store_obj_mem,
                    flagNewCall);

                // Below are expected RetCodes
                // 0 - exited, found.
                // No more objects
                if (retCode != 0 && retCode != 0xE0700051)
                {
                    throw new VcertException(retCode);
                }

                MarshalFromMemBlk(ref store_obj_mem, out ObjBuf);

            }
            finally
            {
                if (store_obj_mem.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(this._contextHandle,
                        store_obj_mem.data);
                }
            }
            return ObjBuf;
        }
        #endregion
        #region RegistryProfiles
        /// <summary>
        /// Creates rdefault profile in the registry
        /// </summary>
        /// <param name="profile">Profile name. Can be "My"  for simple profile, a 'hardware device GUID' 
        /// (as BB45BB99-BA99-491A-AE9D-37F7CAF9CB06) or PKCS#11 module name (as rutokenp11)</param>
        /// <param name="storepath">Path into ***Windows Registry***</param>
        /// <param name="flags">Optional flags for profile creation</param>
        public bool CreateRegistryProfile(string profile,
            string storepath, ProfileFlags flags)
        {
            // Registry profile methods do not call checkInitialized and pass the default handle as
            // it stands.
            if (profile == null || profile.Length == 0)
            {
                throw new ArgumentNullException("profile");
            }
            // A null or empty storepath is rejected, while CreateRegistryProfileEx passes its
            // store names through without checks.
            if (storepath == null || storepath.Length == 0)
            {
                throw new ArgumentNullException("storepath");
            }

            uint retCode = VcertInterop.VCERT_CreateRegistryProfile(
                this._contextHandle,
                new StringIntPtr(profile).pnt,
                storepath,
                (uint)flags);

            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
            return true;
        }


        /// <summary>
        /// Creates extended profile in the registry
        /// </summary>
        /// <param name="profile">Profile name. Can be "My" for simple profile, a 'hardware device GUID' 
        /// (as BB45BB99-BA99-491A-AE9D-37F7CAF9CB06) or PKCS#11 module name (as rutokenp11)</param>
        /// <param name="psestore">PSE store name</param>
        /// <param name="localstore">Local store name</param>
        /// <param name="ldapstore">LDAP server name</param>
        /// <param name="flags">Optional flags for profile creation</param>
        public bool CreateRegistryProfileEx(string profile,
            string psestore, string localstore,
            string ldapstore, 
            ProfileFlags flags)
        {
            if (profile == null || profile.Length == 0)
            {
                throw new ArgumentNullException("profile");
            }
          
            uint retCode 
                = VcertInterop.VCERT_CreateRegistryProfileEx(
                this._contextHandle,
                new StringIntPtr(profile).pnt,
                psestore,
                localstore,
                ldapstore,
                (uint)flags);

            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
            return true;
        }
        
        /// <summary>
        /// Enumerates profiles, and returns name corresponded profile
        /// </summary>
        /// <param name="index">Index of profile record in registry</param>
        /// <returns>Name of the profile</returns>
        /// <remarks> Other profile values can be queried with
        /// QueryRegistryProfileEx()
        /// </remarks>
        public string QueryRegistryProfile(uint index)
        {
            // The capacity is fixed at 0x104, which is 260 characters, and the same number is
            // passed to the engine as the buffer limit.
            StringBuilder ProfBuf = new StringBuilder(
                0x00000104, 0x00000104);
            uint retCode =
                VcertInterop.VCERT_QueryRegistryProfile(
                this._contextHandle,
                ProfBuf, (uint)ProfBuf.Capacity, index);

            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
            return ProfBuf.ToString();
        }
        
        /// <summary>
        /// Enumerates profiles, and returns name and 
        /// addition information corresponded profile
        /// </summary>
        /// <param name="profile">Name of the profile.</param>
        /// <param name="psestore">PSE store name</param>
        /// <param name="localstore">Local store name</param>
        /// <param name="ldapstore">LDAP server name</param>
        /// <param name="index">Index of profile record in the registry</param>
        public void QueryRegistryProfileEx(
            out string profile,
            out string psestore,
            out string localstore,
            out string ldapstore,
            uint index)
        {
            VcertInterop.mem_blk_t ProfBuf = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t PseBuf = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t LckBuf = new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t LdaBuf = new VcertInterop.mem_blk_t();

            // retCode is checked only after the buffers are released, so the out strings are
            // assigned even when the engine reports an error.
            uint retCode = 0;

            try
            {
                retCode =
                    VcertInterop.VCERT_QueryRegistryProfileEx(
                    this._contextHandle,
                    ref ProfBuf,
                    ref PseBuf,
                    ref LckBuf,
                    ref LdaBuf,
                    index);
                if (ProfBuf.data != IntPtr.Zero)
                {
                    byte[] out_data;
                    VcertObject.MarshalFromMemBlk(ref ProfBuf, out out_data);
                    // The profile name is decoded with code page 1251. One trailing NUL byte is
                    // dropped, so a 6-byte block ending in 0 gives 5 characters.
                    if (out_data.Length == 0)
                    {
                        profile = String.Empty;
                    }
                    else if (out_data[out_data.Length - 1] == 0)
                    {
                        profile = Encoding.GetEncoding(1251).GetString(out_data, 0, 
                            out_data.Length - 1);
                    }
                    else
                    {
                        profile = Encoding.GetEncoding(1251).GetString(out_data);
                    }
                }
                else
                {
                    profile = String.Empty;
                }

                // These three strings are read as NUL-terminated ANSI text. A null pointer gives a
                // null string rather than an empty one.
                psestore = Marshal.PtrToStringAnsi(PseBuf.data);
                localstore = Marshal.PtrToStringAnsi(LckBuf.data);
                ldapstore = Marshal.PtrToStringAnsi(LdaBuf.data);
               
            }
            finally
            {

                if (ProfBuf.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        ProfBuf.data);
                }

                if (PseBuf.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        PseBuf.data);
                }

                if (LckBuf.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        LckBuf.data);
                }

                if (LdaBuf.data != IntPtr.Zero)
                {
                    VcertInterop.VCERT_FreeMem(
                        this._contextHandle,
                        LdaBuf.data);
                }
            }
            if (retCode != 0)
            {
                throw new VcertException(retCode);
            }
        }
        #endregion
        #region Errors

        /// <summary>
        /// Returns last error that was happened during 
        /// execution current thread
        /// </summary>
        /// <returns>Lates error</returns>
        public string GetErrorLineEx()
        {
            String ErrLin = String.Empty;

            VcertInterop.mem_blk_t pszFun =
                new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t pszFile =
                new VcertInterop.mem_blk_t();
            VcertInterop.mem_blk_t pszData =
                new VcertInterop.mem_blk_t();

            IntPtr pdwLine = IntPtr.Zero;

            try
            {
                // Each buffer is allocated once with 4096 bytes. pdwLine holds one 4-byte integer
                // for the line number.
                pszFun.data = Marshal.AllocHGlobal(4096);
                pszFile.data = Marshal.AllocHGlobal(4096);
                pszData.data = Marshal.AllocHGlobal(4096);
                pdwLine = Marshal.AllocHGlobal(0x00000004);
                // The loop reads error entries until the engine returns nonzero, and each entry is
                // appended as one text record.
                while (true)
                {
                    // The lengths are reset to full capacity before every call, because the engine
                    // may shrink them on the previous pass.
                    pszFun.len = 4096;
                    pszFile.len = 4096;
                    pszData.len = 4096;

                    if (0 != VcertInterop.VCERT_GetErrorLineEx(
                        this._contextHandle, ref pszFun,
                        ref pszFile, pdwLine, ref pszData))
                    {
                        break;
                    }
                    else
                    {
                        string fun =
                            Marshal.PtrToStringAnsi(pszFun.data);
                        string file =
                            Marshal.PtrToStringAnsi(pszFile.data);
                        string data =
                            Marshal.PtrToStringAnsi(pszData.data);
                        uint line =
                            (uint)Marshal.ReadInt32(pdwLine);
                        ErrLin += fun + "\n File: " +
                            file + "\n Line: " + line.ToString()
                            + "\n Data: " + data + ";\n";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading replaces all text collected so far with the exception
                // message, so this method never throws.
                ErrLin = "Inner exception: " + ex.Message;
            }
            finally
            {
                if (pszFun.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pszFun.data);
                }

                if (pszFile.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pszFile.data);
                }

                if (pszData.data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pszData.data);
                }

                if (pdwLine != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pdwLine);
                }
            }
            return ErrLin;
        }

        #endregion

        #region Additional methods
        private void checkInitialized()
        {
            if (!_initialized)
            {
                throw new System.ApplicationException("Context is not initialized");
            }
        }

        private void checkNotInitialized()
        {
            if (!_initialized)
            {
                throw new System.ApplicationException("Context is already initialized");
            }
        }


        #endregion

        /// <summary>
        /// Closes all the context handles: the secondary ones, 
        /// the default one opened by VcertObject::Initialize 
        /// and the minimal one opened by the Constructor.    
        /// </summary>
        public void UnInitialize()
        {
            // Secondary contexts are closed first, then the default one, then the minimal one.
            for (int i = 0; i < 3; i++)
            {
                if (_contextHandles[i] != IntPtr.Zero)
                {
                    VcertInterop.VCERT_Uninitialize(_contextHandles[i]);
                    _contextHandles[i] = IntPtr.Zero;
                }
            }
            // The default handle is closed only if it was marked initialized. If the engine fails
            // here, the exception leaves _contextMin open.
            if (_initialized && (_contextHandle != IntPtr.Zero))
            {
                uint retCode = VcertInterop.VCERT_Uninitialize(_contextHandle);
                if (retCode != 0)
                {
                    throw new obveza.Vcpia2.VcertException(retCode);
                }
                _contextHandle = IntPtr.Zero;
                _initialized = false;
            }
            if (_contextMin != IntPtr.Zero)
            {
                VcertInterop.VCERT_Uninitialize(_contextMin);
                _contextMin = IntPtr.Zero;
            }
        }

        /// <summary>
        /// The finalizer releases native handles that were never closed, and discards any
        /// VcertException so that finalization does not fail.
        /// </summary>
        ~VcertObject()
        {
            try
            {
                this.UnInitialize();
            }
            catch (VcertException ex)
            {
                ex.Message.ToString();
            }
        }
    
        /// <summary>
        /// Commands for VCERT_ControlEx
        /// </summary>
        public enum VcertCmd : uint
        {
            /// <summary>
            /// These values are sent unchanged as the command code to VCERT_ControlEx.
            /// UpdateCRLsCrit is the one command that ControlEx handles with its own output buffer.
            /// </summary>
            Ping = 1,
            UpdateCRLs = 2,
            SetAuthData = 3,
            UpdateCRLsCrit = 4,
            SetDefHwnd = 5, 
            KerberosFresh = 6,
            KerberosRenew = 7,
            SignWizard = 8,
            VerifyWizard = 9,
            XmlReqWizard = 10,
            ProfileWizard = 11,
            PrivateKeyWizard = 12,
            CarrierSetPin = 13,
            CarrierFormat = 14
        }

        /// <summary>
        /// Msg Information Flags
        /// </summary>
        [Flags]
        public enum MsgInfFlags : uint
        {
            NoFlag = 0,
        }

        /// <summary>
        /// Tls ession flags
        /// </summary>
        [Flags]
        public enum TlsFlags : uint
        {
            NoFlag = 0,
            CreateClientSession = 0x00000001,    
            NoPeerVerification = 0x00000002,      
            AcceptClientCerificate = 0x00000004,      
            RequireClientCertificate = 0x00000008,      
            NoRenegotiateResumption = 0x00000010,      
            EnableUnsafeRenegotiation = 0x00000020,      
            /// <summary>
            /// These flags are combined and passed unchanged to VCERT_TlsSessionCreate.
            /// </summary>
            ProtocolVersion1_2 = 0x00000040,      
        }

        /// <summary>
        /// Initialize flags
        /// </summary>
        [Flags]
        public enum InitializeFlags : int
        {
            /// <summary>
            /// No flags.
            /// </summary>
            NoFlag = 0,
            /// <summary>
            /// Do not initialize CRL caching.
            /// </summary>
            DisableCrlUpdate = 1,
            /// <summary>
            /// CRL and local CRS updating on context initialization (InitCheckExpired).
            /// </summary>
            ExpiringObjectUI = 2,
            /// <summary>
            /// Do not initialize LDAP polling (NoLdap).
            /// </summary>
            DisableLdapUsage = 4,
            /// <summary>
            /// Do not save certs and CRLs to disk after context destroyed (NoSaveCash).
            /// </summary>
            DisableCacheSave = 32,
            /// <summary>
            /// Initialize context only using registry strings (UseRegistry).
            /// </summary>
            CertStoreProfile = 64,
            /// <summary>
            /// Force prior caching on load certificates (ForceCacheCerts).
            /// </summary>
            ForceCertCaching = 128,
            /// <summary>
            /// Allow AIA end CRL Dist used for certificate chains builders.
            /// </summary>
            AllowAiaCdpUsage = 1024, //0x400
            /// <summary>
            /// Do not use auto-popup during silent load.
            /// </summary>
            UseSilentKeyLoad = 2048, //0x800
            /// <summary>
            /// Do a CSP load only
            /// </summary>
            UseVerifyContext = unchecked((int)0x80000000),
            /// <summary>
            /// Do not update CRLs (DisableCrlUpdate).
            /// </summary>
            NoCrlUpdate = 0x00000001,
            /// <summary>
            /// Check expired certificates and CRLs during context initialization.
            /// </summary>
            InitCheckExpired = 0x00000002,
            /// <summary>
            /// No polling of LDAP server.
            /// </summary>
            NoLdap = 0x00000004,
            /// <summary>
            /// Do not unload keys.
            /// </summary>
            NoKeyUnload = 0x00000008,
            /// <summary>
            /// Verify request time and end request date falls with in the 
            /// not before - not after date range for the certificate.             
            /// </summary>
            CheckExpiredReq = 0x00000010,
            /// <summary>
            /// Do not save certs and CRLs to disk after context destroyed.
            /// </summary>
            NoSaveCash = 0x00000020,
            /// <summary>
            /// Initialize context only using registry strings.
            /// </summary>
            UseRegistry = 0x00000040,
            /// <summary>
            /// Force prior caching on load certificates.
            /// </summary>
            ForceCacheCerts = 0x00000080,
            /// <summary>
            /// Allow use of root certificate for building the cert chain 
            /// when one or more of its certificate in the chain is not in 
            /// the cache.
            /// 
            /// You should specify this flag if you need to build certificate
            /// chain with the root certificate at the top of certs chain 
            /// (use VerifyParameters::RootCertificate to specify it).
            /// </summary>
            AllowRAinChain = 0x00000100,
            /// <summary>
            /// Initialize LDAP chain search in context 
            /// initialization stage.
            /// </summary>
            LdapChainSearch = 0x00000200,
            /// <summary>
            /// Use AIA and CdP for cert chain builders.
            /// </summary>
            UseAiaAndCdp = 0x00000400, //0x400
            /// <summary>
            /// Use silent for private key load.
            /// </summary>
            SilentKeyLoad = 0x00000800, // silent private key load
            /// <summary>
            /// Initialize context in verify only mode.
            /// </summary>
            InitVerifyCtx = unchecked((int)0x80000000),
            /// <summary>
            /// A windowed application: the library may show its notifications (ExpiringObjectUI).
            /// </summary>
            INITIALIZE_VISUAL_APPL = ExpiringObjectUI,
            /// <summary>
            /// The profile is opened read-only: nothing is saved back to it (DisableCacheSave).
            /// </summary>
            INITIALIZE_READONLY = DisableCacheSave,
        }

        /// <summary>
        /// Xml Request flags
        /// </summary>
        [Flags]
        public enum XmlRequestFlags : int
        {
            /// <summary>
            /// Not specified
            /// </summary>
            NoFlag = 0,
            /// <summary>
            /// Do not generate a key pair.
            /// </summary>
            DoNotGenerate = 4,
            /// <summary>
            /// Input template contains gost_r_34_10_12, key length = 256.
            /// </summary>
            GOST_R_34_10_12_256 = 32,
            /// <summary>
            /// Input template contains gost_r_34_10_12, key length = 512.
            /// </summary>
            GOST_R_34_10_12_512 = 64,
            /// <summary>
            /// Request to be generated for carrier generation.
            /// </summary>
            CarrierGeneration = 128,

        }


        /// <summary>
        /// Profile creation flags
        /// </summary>
        [Flags]
        public enum ProfileFlags : int
        {
            /// <summary>
            /// Not in use
            /// </summary>
            NoFlag = 0,
            /// <summary>
            /// Overwrite existing profile
            /// </summary>
            OverwriteExisting = 2,
            /// <summary>
            /// Overwrite existing profile
            /// </summary>
            CreateRegistryProfileOver = 2,
        }


        /// <summary>
        /// Export to store flags
        /// </summary>
        [Flags]
        public enum ExportToStoreFlags : int
        {
            /// <summary>
            /// Not in use
            /// </summary>
            NoFlag = 0,
            /// <summary>
            /// CRL and cert must be stored in local machine store.
            /// </summary>
            LocalMachineStore = 2, //CRYPT_LOCAL_MACHINE (0x00000002)
            /// <summary>
            /// Ignore errors in store. 
            /// </summary>
            IgnoreErrors = 4,
        }
        /// <summary>
        /// Control flags
        /// </summary>
        [Flags]
        public enum CtrlFlags : uint
        {
            /// <summary>
            /// Not in use
            /// </summary>
            NoFlag = 0,
            /// <summary>
            /// XML request for an encryption key.
            /// </summary>
            XmlReqForEncryption = 1,
            /// <summary>
            /// Input template contains gost_r_34_10_12, key length = 256.
            /// </summary>
            XmlReqGOST_R_34_10_12_256 = 2,
            /// <summary>
            /// Input template contains gost_r_34_10_12, key length = 512.
            /// </summary>
            XmlReqGOST_R_34_10_12_512 = 4,
            /// <summary>
            /// Carrier generation flag CarrierGeneration.
            /// </summary>
            XmlReqCarrierGeneration = 8,
            /// <summary>
            /// Prohibit profile modifications.
            /// </summary>
            ProfWizProhibitModifies = 16,
        }

        /// <summary>
        /// DeSign flags
        /// </summary>
        [Flags]
        public enum SignDetachFlags : uint
        {
            /// <summary>
            /// Zero is the only defined value, and it is passed unchanged to the engine.
            /// </summary>
            NoFlag = 0,
        }
        /// <summary>
        /// Sign Attachment flags
        /// </summary>
        [Flags]
        public enum SignAttachFlags : uint
        {
            /// <summary>
            /// Zero is the only defined value, and it is passed unchanged to the engine.
            /// </summary>
            NoFlag = 0,
        }
    }
}

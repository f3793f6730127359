/*
 * Declares a check taking data bytes and a signature.
 */
namespace beltatra.Gate.SAX
{
    public interface IAuthorizationCodeController
    {
        void checkKA(byte[] data, byte[] sign);
    }
}

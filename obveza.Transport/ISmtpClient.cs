/*
 * Sends mail asynchronously from a sender to a recipients string with a subject and body.
 */
using System.Threading.Tasks;

namespace obveza.Transport
{
    public interface ISmtpClient
    {
        Task Send(string from, string recipients, string subject, string body);
    }
}

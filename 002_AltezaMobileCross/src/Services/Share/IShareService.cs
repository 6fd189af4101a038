/*
 * Contract that shares an image byte array with a title and a message.
 */
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Share
{
    public interface IShareService
    {
        Task ShareImage(string title, string message, byte[] image);
    }
}

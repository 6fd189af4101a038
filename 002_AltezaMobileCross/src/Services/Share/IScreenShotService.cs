/*
 * Contract that captures the current screen and returns its bytes asynchronously.
 */
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Share
{
    public interface IScreenShotService
    {
        Task<byte[]> CaptureScreen();
    }
}

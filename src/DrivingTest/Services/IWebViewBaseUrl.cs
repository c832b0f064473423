/*
 * Platform service giving the base URL the web view converter resolves image names against.
 */
namespace DrivingTest.Services
{
    public interface IWebViewBaseUrl
    {
        string Get();
    }
}

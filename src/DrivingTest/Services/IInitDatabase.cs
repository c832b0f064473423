/*
 * Platform service that prepares the database for a version and maps file names to local paths.
 */
using System.Threading.Tasks;

namespace DrivingTest.Services
{
    public interface IInitDatabase
    {
        Task<bool> Init(double version);

        string GetLocalFilePath(string filename);
    }
}

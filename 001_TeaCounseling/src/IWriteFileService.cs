/*
 * Contract for writing and saving text, loading or clearing named files, and an asynchronous
 * initial data copy.
 */
using System.Threading.Tasks;

namespace TeaCounseling
{
    public interface IWriteFileService
    {
       
        void WriteFile(string content);

        void SaveData(string text);

        string LoadData(string filename);

        bool ClearData(string filename);

        Task<bool> InitializeDataCopy();
    }
}

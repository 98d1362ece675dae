/*
 * Contract for reading and writing named byte files, querying a Version, and restarting.
 */
using System;

namespace norlevio
{
    public interface IDataAccess
    {
        byte[] GetFile(string fileName);

        void SetFile(string fileName, byte[] data);

        Version GetVersion();

        void Restart();
    }
}

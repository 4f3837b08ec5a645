using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace cliente_async
{
    /// <summary>
    /// The writer that btnConnection.connector.readData reads: 350 doubles in the memory map
    /// "btnconnection" + i, under the mutex "btnconnectionmutex" + i.
    /// </summary>
    public class claseMemoria
    {
        // A named map lives only while a handle to it is open, so each one stays open while the
        // program runs, with its mutex.
        private static Dictionary<int, MemoryMappedFile> mapas = new Dictionary<int, MemoryMappedFile>();
        private static Dictionary<int, Mutex> mutexes = new Dictionary<int, Mutex>();

        public void writeData(int i, double[] vec)
        {
            if (!mapas.ContainsKey(i))
            {
                mapas[i] = MemoryMappedFile.CreateOrOpen("btnconnection" + i, 350 * 8);
                mutexes[i] = new Mutex(false, "btnconnectionmutex" + i);
            }
            byte[] allData = new byte[350 * 8];
            System.Buffer.BlockCopy(vec, 0, allData, 0, 350 * 8);

            // wait for exclusive access
            mutexes[i].WaitOne();
            try
            {
                using (var mvs = mapas[i].CreateViewStream(0, 350 * 8))
                {
                    mvs.Write(allData, 0, allData.Length);
                }
            }
            finally
            {
                // release the exclusive access
                mutexes[i].ReleaseMutex();
            }
        }
    }
}

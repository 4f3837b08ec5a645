/*
 * Reads 350 doubles from a shared memory-mapped file selected by index i, holding the matching
 * named mutex while copying; on any failure the caller still gets the array filled with the
 * sentinel value.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.IO;
using System.Threading;

namespace btnConnection
{
    public class connector
    {
        /// <summary>
        /// Marks slots that were not filled from shared memory.
        /// </summary>
        public static double emptyValue = -999.9651651;

        public static void readData(int i, out double[] vec)
        {
            // Pre-filling every slot means a failed open or read still returns a full array of
            // sentinels.
            vec = new double[350];
            for (int a = 0; a < 350; a++)
            {
                vec[a] = emptyValue;
            }

            try
            {
                // For example, i = 3 opens "btnconnection3" and "btnconnectionmutex3"; if either
                // is missing, OpenExisting throws into the catch.
                using (var mf = MemoryMappedFile.OpenExisting("btnconnection" + i))
                {
                    using (var mutex = Mutex.OpenExisting("btnconnectionmutex" + i))
                    {
                        // wait for exclusive access
                        mutex.WaitOne();

                        using (var mvs = mf.CreateViewStream(0, 0))
                        {
                            BinaryReader binRdr = new BinaryReader(mvs);
                            // 350 doubles of 8 bytes each is 2800 bytes, copied raw into the
                            // array.
                            Byte[] allData = binRdr.ReadBytes(350 * 8);
                            System.Buffer.BlockCopy(allData, 0, vec, 0, 350 * 8);
                        }
                        // release the exclusive access
                        mutex.ReleaseMutex();
                    }
                }
            }
            catch (Exception ex)
            {
                // if reading didn't happen properly, 
                // we release the mutex nonetheless
                try
                {
                    // Reopens the same names to release the mutex; any error here is swallowed.
                    using (var mf = MemoryMappedFile.OpenExisting("btnconnection" + i))
                    {
                        using (var mutex = Mutex.OpenExisting("btnconnectionmutex" + i))
                        {
                            mutex.ReleaseMutex();
                        }
                    }
                }
                catch (Exception exx)
                {
                }
            }
        }
    }
}

using System;
using System.IO.MemoryMappedFiles;
using System.Threading;
using btnConnection;
using Xunit;

public class BtnConnectionTests
{
    [Fact]
    public void ReadDataGivesWhatTheWriterSharedUnderItsMutex()
    {
        // 350 doubles, the number readData returns, or 2800 bytes.
        double[] written = new double[350];
        for (int a = 0; a < 350; a++) written[a] = a * 1.5;
        byte[] bytes = new byte[350 * 8];
        Buffer.BlockCopy(written, 0, bytes, 0, bytes.Length);

        // The map and mutex names are these prefixes followed by the number passed to readData.
        using (var map = MemoryMappedFile.CreateOrOpen("btnconnection" + 9101, bytes.Length))
        using (var mutex = new Mutex(false, "btnconnectionmutex" + 9101))
        {
            using (var view = map.CreateViewStream(0, bytes.Length)) view.Write(bytes, 0, bytes.Length);

            double[] read;
            connector.readData(9101, out read);

            Assert.Equal(written, read);
            // readData released the mutex, so the writer can take it again at once.
            Assert.True(mutex.WaitOne(0));
            mutex.ReleaseMutex();
        }
    }

    [Fact]
    public void ReadDataWithoutAMapGivesTheEmptyValueInEverySlot()
    {
        double[] read;
        // No map exists under 9102, so every slot falls back.
        connector.readData(9102, out read);

        Assert.Equal(350, read.Length);
        Assert.All(read, v => Assert.Equal(connector.emptyValue, v));
    }
}

using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;

namespace cliente_async
{
    /// <summary>
    /// Plays one sound at a time from memory. The state is static, so each call replaces the
    /// previous sound.
    /// </summary>
    class sonido
    {
        // http://msdn.microsoft.com/en-us/library/system.runtime.interopservices.gchandle.aspx
        // for information on the forms here
        [DllImport("winmm.dll", EntryPoint = "PlaySound", SetLastError = true)]
        public static extern bool PlaySound(byte[] ptrToSound, UIntPtr hmod, uint fdwSound);

        [DllImport("winmm.dll", EntryPoint = "PlaySound", SetLastError = true)]
        public static extern bool PlaySound(IntPtr ptrToSound, UIntPtr hmod, uint fdwSound);
        static GCHandle? gcHandle = null;
        static byte[] bytesToPlay = null;
        static byte[] BytesToPlay
        {
            get
            {
                return bytesToPlay;
            }
            // Setting a new buffer first releases the pin on the old one, which also stops its
            // playback.
            set
            {
                FreeHandle();              // release our hold on the memory
                bytesToPlay = value;
            }
        }

        public static void PlaySound(Stream stream)
        {
            PlaySound(stream, SoundFlags.SND_ASYNC | SoundFlags.SND_MEMORY);
        }

        /// <summary>
        /// SND_ASYNC and SND_MEMORY are always added, whatever flags the caller passes.
        /// </summary>
        public static void PlaySound(Stream stream, SoundFlags flags) // see MSDN link for using this method when using the default PlaySound here
        {
            LoadStream(stream);             // load strea

            flags |= SoundFlags.SND_ASYNC;                         // play async means the sound data must stay in memory even if the PlaySound returns            
            flags |= SoundFlags.SND_MEMORY;                        // play from memory

            // Play as a SND_MEMORY
            if (BytesToPlay != null)
            {
                // we need to keep these bytes in memory until we change them
                // because we are playing it async and the sound
                // data must stay in memory even after our method exits.
                gcHandle = GCHandle.Alloc(BytesToPlay, GCHandleType.Pinned);

                // The buffer is pinned because winmm keeps reading it after this call returns, and
                // the GC could otherwise move it mid-playback. The pin is released on the next
                // buffer change.
                PlaySound(gcHandle.Value.AddrOfPinnedObject(), UIntPtr.Zero, (uint)flags);   // play async   
            }
            else
            {
                // stops playing 
                PlaySound((byte[])null, UIntPtr.Zero, (uint)flags);
            }
        }

        /// <summary>
        /// Reads from the stream's current position. A null stream clears the buffer, which stops
        /// playback.
        /// </summary>
        private static void LoadStream(System.IO.Stream stream)
        {
            if (stream != null)
            {
                MemoryStream bytes = new MemoryStream();
                stream.CopyTo(bytes);
                BytesToPlay = bytes.ToArray();
            }
            else
            {
                BytesToPlay = null;		// stop playing
            }
        }

        private static void FreeHandle()
        {
            if (gcHandle != null)
            {
                // Playback must stop before the pin is released, or winmm would read memory the GC
                // may move or reuse.
                PlaySound((byte[])null, UIntPtr.Zero, 0u);      // force .net to stop playing on SND_ASYNC/SND_MEMORY 
                gcHandle.Value.Free();
                gcHandle = null;
            }
        }
    }

    /// <summary>
    /// The Win32 PlaySound flags that sonido uses.
    /// </summary>
    [Flags]
    public enum SoundFlags
    {
        SND_ASYNC = 0x0001,
        SND_MEMORY = 0x0004
    }
}

/*
 * Stand-in for Windows' winmm.dll, a sound device API that Linux does not have: the build compiles
 * it into libwinmm.so, which Mono loads for sonido's DllImport("winmm.dll"). Instead of playing,
 * PlaySound with SND_MEMORY writes the WAVE bytes it is given (the RIFF length plus 8) to the file
 * named by the environment variable WINMM_PLAYED (default played.wav); a null sound does nothing.
 */
#include <stdio.h>
#include <stdlib.h>

#define SND_MEMORY 0x0004

int PlaySound(const unsigned char *sound, void *module, unsigned int flags)
{
    const char *name = getenv("WINMM_PLAYED");
    unsigned long length;
    FILE *file;
    size_t written;

    (void)module;
    if (sound == NULL)
        return 1;
    if (!(flags & SND_MEMORY))
        return 0;
    length = (unsigned long)sound[4] | (unsigned long)sound[5] << 8 | (unsigned long)sound[6] << 16 | (unsigned long)sound[7] << 24;
    file = fopen(name != NULL ? name : "played.wav", "wb");
    if (file == NULL)
        return 0;
    written = fwrite(sound, 1, length + 8, file);
    fclose(file);
    return written == length + 8;
}

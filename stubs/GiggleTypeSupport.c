/* Stand-in for the native audio engine GiggleTypeSupport.dll, a driver's engine that cannot be had
 * here. It plays nothing: the bytes it is given are appended to the file named by the environment
 * variable GIGGLETYPESUPPORT_OUT when that is set. Exports LibWrap's entry points, cdecl, the
 * bools as 4-byte ints. */
#include <stdio.h>
#include <stdlib.h>

typedef void (*SFXEOFCallback)(void);
typedef struct { unsigned char bytes[16]; } Guid;

static int running;
static int playing;

static void append(const unsigned char *data, int size)
{
    const char *path = getenv("GIGGLETYPESUPPORT_OUT");
    FILE *f;
    if (path == NULL || data == NULL || size <= 0)
        return;
    f = fopen(path, "ab");
    if (f == NULL)
        return;
    fwrite(data, 1, (size_t)size, f);
    fclose(f);
}

void Start(void) { running = 1; }
void ShutDownEngine(void) { running = 0; playing = 0; }
int IsRunning(void) { return running; }

void PlaySoundEffect(const unsigned char *soundData, int bufferSize, SFXEOFCallback pFunc)
{
    append(soundData, bufferSize);
    if (pFunc != NULL)
        pFunc();
}

void StopSoundEffect(void) { }

void PlayBufferAsync(void *hwndMain, Guid playID, const unsigned char *soundData,
                     int bufferSize, double adjustVolume)
{
    append(soundData, bufferSize);
    playing = 1;
}

void StopAllAsync(void) { playing = 0; }
int IsPlayingAsync(void) { return playing; }

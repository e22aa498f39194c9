/* Stand-in for UploadAgent.exe, another program that SecureVision starts beside itself when
 * ServidorWeb answers. It says that it started, on its output and in UploadAgent.log beside it,
 * and keeps running until it is ended, so the next check finds it running. It is native because
 * Mono names a managed program's process "mono-sgen", and GetProcessesByName("UploadAgent")
 * would never find it. */
#include <libgen.h>
#include <stdio.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

int main(void)
{
    char ruta[4096] = "";
    if (readlink("/proc/self/exe", ruta, sizeof ruta - 32) < 0) return 1;
    strcat(dirname(ruta), "/UploadAgent.log");

    char linea[64];
    time_t ahora = time(NULL);
    strftime(linea, sizeof linea, "%Y-%m-%d %H:%M:%S UploadAgent iniciado", localtime(&ahora));
    printf("%s\n", linea);
    fflush(stdout);

    FILE *log = fopen(ruta, "a");
    if (log) {
        fprintf(log, "%s\n", linea);
        fclose(log);
    }
    for (;;) pause();
}

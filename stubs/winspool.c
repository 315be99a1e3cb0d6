/* Stand-in for the Windows print spooler (winspool.drv): a printer is a folder, named by its
   path, and a document is a file of the raw bytes. */
#include <errno.h>
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>
#include <uchar.h>

typedef struct { char path[4096]; FILE *doc; } Printer;
typedef struct { char16_t *pDocName, *pOutputFile; } DOCINFO;

static char *utf8(char16_t *s, char *out)
{
    char *end = out;
    size_t in = 0, left = 4095;
    while (s[in / 2]) in += 2;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    iconv(cd, (char **)&s, &in, &end, &left);
    iconv_close(cd);
    *end = 0;
    return out;
}

int OpenPrinter(char16_t *pPrinterName, Printer **phPrinter, int pDefault)
{
    struct stat st;
    *phPrinter = calloc(1, sizeof(Printer));
    if (stat(utf8(pPrinterName, (*phPrinter)->path), &st) == 0 && S_ISDIR(st.st_mode)) return 1;
    free(*phPrinter);
    return 0;
}

int StartDocPrinter(Printer *p, int Level, DOCINFO *info)
{
    char file[4096], name[4096];
    if (info->pOutputFile) utf8(info->pOutputFile, file);
    else snprintf(file, sizeof file, "%s/%s", p->path, utf8(info->pDocName, name));
    p->doc = fopen(file, "wb");
    return p->doc != NULL;
}

int StartPagePrinter(Printer *p) { return p->doc != NULL; }

int EndPagePrinter(Printer *p) { return p->doc != NULL; }

int WritePrinter(Printer *p, void *data, int count, int *written)
{
    if (!p->doc) {
        errno = 6; /* ERROR_INVALID_HANDLE */
        return 0;
    }
    *written = fwrite(data, 1, count, p->doc);
    return *written == count;
}

int EndDocPrinter(Printer *p)
{
    int ok = p->doc && fclose(p->doc) == 0;
    p->doc = NULL;
    return ok;
}

int ClosePrinter(Printer *p)
{
    free(p);
    return 1;
}

/* Stand-in for the TSC label printer's native library TSCLib.dll (BaseTSCPrint's entry points).
 * Instead of driving a printer it writes the label commands, one per line in the printer's
 * command language, to the file named by TSCLIB_OUT (default TSCLib.prn in the working folder).
 * Built as libTSCLib.so beside the tests, where Mono finds it for DllImport("TSCLib.dll"). */
#include <stdio.h>
#include <stdlib.h>

static FILE *out;

static FILE *port(void)
{
    if (!out) {
        const char *name = getenv("TSCLIB_OUT");
        out = fopen(name ? name : "TSCLib.prn", "a");
    }
    return out;
}

int openport(const char *p) { return fprintf(port(), "OPEN %s\n", p) > 0; }
int closeport(void) { if (out) { fclose(out); out = 0; } return 1; }
int about(void) { return 1; }
int setup(const char *w, const char *h, const char *speed, const char *density, const char *sensor, const char *vertical, const char *pchar)
{
    return fprintf(port(), "SIZE %s mm,%s mm\nSPEED %s\nDENSITY %s\nSET SENSOR %s\nGAP %s mm,%s mm\n", w, h, speed, density, sensor, vertical, pchar) > 0;
}
int clearbuffer(void) { return fprintf(port(), "CLS\n") > 0; }
int barcode(const char *x, const char *y, const char *type, const char *h, const char *readable, const char *rotation, const char *narrow, const char *wide, const char *code)
{
    return fprintf(port(), "BARCODE %s,%s,\"%s\",%s,%s,%s,%s,%s,\"%s\"\n", x, y, type, h, readable, rotation, narrow, wide, code) > 0;
}
int printerfont(const char *x, const char *y, const char *font, const char *rotation, const char *xmul, const char *ymul, const char *content)
{
    return fprintf(port(), "TEXT %s,%s,\"%s\",%s,%s,%s,\"%s\"\n", x, y, font, rotation, xmul, ymul, content) > 0;
}
int windowsfont(int x, int y, int height, int rotation, int style, int underline, const char *face, const char *content)
{
    return fprintf(port(), "WINDOWSFONT %d,%d,%d,%d,%d,%d,\"%s\",\"%s\"\n", x, y, height, rotation, style, underline, face, content) > 0;
}
int sendcommand(const char *command) { return fprintf(port(), "%s\n", command) > 0; }
int downloadpcx(const char *file, const char *name) { return fprintf(port(), "DOWNLOAD \"%s\",\"%s\"\n", file, name) > 0; }
int formfeed(void) { return fprintf(port(), "FORMFEED\n") > 0; }
int nobackfeed(void) { return fprintf(port(), "SET TEAR OFF\n") > 0; }
int printlabel(const char *sets, const char *copies) { return fprintf(port(), "PRINT %s,%s\n", sets, copies) > 0; }

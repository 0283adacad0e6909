/*
 * Stand-in for the Win32 calls that TG-RenreTra makes, for Mono on Linux, where kernel32 and
 * user32 do not exist. The program's TG-RenreTra.exe.config maps them here with <dllmap>.
 *
 * kernel32: GetPrivateProfileString and WritePrivateProfileString do the real work on ini files
 * (sections and keys without regard to case, values trimmed on reading as Windows does).
 * user32 is the desktop host and is not rebuilt: SetProcessDPIAware answers success, FindWindow
 * finds no window, SendMessage returns 0.
 * Strings arrive as UTF-8 (the DllImports use the default ANSI marshalling). Backslashes in file
 * names are read as '/'.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **line; int n; } lines_t;

static char *unixPath(const char *fn)
{
    char *p = strdup(fn), *c;
    for (c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* Reads the file into lines without their line ends; a missing file gives no lines. */
static lines_t readLines(const char *fn)
{
    lines_t l = { NULL, 0 };
    char *path = unixPath(fn), *buf = NULL;
    size_t cap = 0;
    ssize_t len;
    FILE *f = fopen(path, "r");
    free(path);
    if (!f) return l;
    while ((len = getline(&buf, &cap, f)) >= 0) {
        while (len > 0 && (buf[len - 1] == '\n' || buf[len - 1] == '\r')) buf[--len] = 0;
        l.line = realloc(l.line, (l.n + 1) * sizeof(char *));
        l.line[l.n++] = strdup(buf);
    }
    free(buf);
    fclose(f);
    return l;
}

static void freeLines(lines_t *l)
{
    for (int i = 0; i < l->n; i++) free(l->line[i]);
    free(l->line);
}

/* Start and end of s without surrounding blanks. */
static void trimmed(const char *s, const char **b, const char **e)
{
    while (*s && isspace((unsigned char)*s)) s++;
    *b = s;
    *e = s + strlen(s);
    while (*e > *b && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int sameText(const char *b, const char *e, const char *name)
{
    return (size_t)(e - b) == strlen(name) && strncasecmp(b, name, e - b) == 0;
}

/* Is the line the header "[section]" (any header for NULL)? */
static int isSection(const char *line, const char *section)
{
    const char *b, *e;
    trimmed(line, &b, &e);
    if (e - b < 2 || *b != '[' || e[-1] != ']') return 0;
    if (!section) return 1;
    for (b++, e--; b < e && isspace((unsigned char)*b); b++) ;
    while (e > b && isspace((unsigned char)e[-1])) e--;
    return sameText(b, e, section);
}

/* If the line is "key=value" for this key, returns the value (untrimmed), else NULL. */
static const char *keyValue(const char *line, const char *key)
{
    const char *eq = strchr(line, '='), *b, *e;
    if (!eq) return NULL;
    trimmed(line, &b, &e);
    if (*b == ';') return NULL;
    e = eq;
    while (e > b && isspace((unsigned char)e[-1])) e--;
    return sameText(b, e, key) ? eq + 1 : NULL;
}

/* Index of the section header, or -1; *end gets the index behind the section's last line. */
static int findSection(lines_t *l, const char *section, int *end)
{
    for (int i = 0; i < l->n; i++)
        if (isSection(l->line[i], section)) {
            int j = i + 1;
            while (j < l->n && !isSection(l->line[j], NULL)) j++;
            *end = j;
            return i;
        }
    return -1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retVal, int size, const char *filePath)
{
    lines_t l = readLines(filePath);
    const char *val = NULL, *b, *e;
    int end, s = (section && key) ? findSection(&l, section, &end) : -1;
    for (int i = s + 1; s >= 0 && i < end && !val; i++)
        val = keyValue(l.line[i], key);
    trimmed(val ? val : (def ? def : ""), &b, &e);
    int n = 0;
    if (size > 0) {
        n = (int)(e - b) < size - 1 ? (int)(e - b) : size - 1;
        memcpy(retVal, b, n);
        retVal[n] = 0;
    }
    freeLines(&l);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *filePath)
{
    if (!section) return 1;
    lines_t l = readLines(filePath);
    int end = l.n, s = findSection(&l, section, &end), k = -1;
    for (int i = s + 1; s >= 0 && key && i < end && k < 0; i++)
        if (keyValue(l.line[i], key)) k = i;
    /* A new key goes behind the section's last line that is not blank (or at the file's end). */
    int add = key && val && k < 0, ins = end;
    while (s >= 0 && ins > s + 1 && l.line[ins - 1][strspn(l.line[ins - 1], " \t")] == 0) ins--;

    char *path = unixPath(filePath);
    FILE *f = fopen(path, "w");
    free(path);
    if (!f) { freeLines(&l); return 0; }
    for (int i = 0; i < l.n; i++) {
        if (!key && s >= 0 && i >= s && i < end) continue;      /* null key: drop the section */
        if (add && i == ins) fprintf(f, "%s=%s\r\n", key, val);
        if (i == k) {                                            /* replace or, for null, drop */
            if (val) fprintf(f, "%s=%s\r\n", key, val);
            continue;
        }
        fprintf(f, "%s\r\n", l.line[i]);
    }
    if (add && s < 0) fprintf(f, "[%s]\r\n", section);
    if (add && ins == l.n) fprintf(f, "%s=%s\r\n", key, val);
    fclose(f);
    freeLines(&l);
    return 1;
}

int SetProcessDPIAware(void) { return 1; }

void *FindWindow(const char *className, const char *windowName) { return NULL; }

void *SendMessage(void *hWnd, int msg, void *wParam, void *lParam) { return NULL; }

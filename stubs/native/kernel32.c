/*
 * Stand-in for the two kernel32 calls that ZalraRia.IO.IniAccess makes (GetPrivateProfileString,
 * WritePrivateProfileString), which do not exist under Mono on Linux. It is mapped in by the
 * dllmap in ZalraRia.dll.config and does the real work with the Windows INI rules: sections and
 * keys match whatever their case, values are trimmed and lose surrounding quotes, lines starting
 * with ';' are comments, a missing file, section or key gives the default, and a write creates
 * the file, section or key and keeps every other line as it was.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **lines; int count; int crlf; } IniFile;

static char *trim(char *s)
{
    char *end;
    while (*s && isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

static void ini_load(const char *path, IniFile *ini)
{
    FILE *fp = fopen(path, "rb");
    char *data, *p;
    long size;
    ini->lines = NULL; ini->count = 0; ini->crlf = 1;
    if (!fp) return;
    fseek(fp, 0, SEEK_END); size = ftell(fp); fseek(fp, 0, SEEK_SET);
    data = malloc(size + 1);
    size = (long)fread(data, 1, size, fp);
    data[size] = '\0';
    fclose(fp);
    p = data;
    if ((unsigned char)p[0] == 0xEF && (unsigned char)p[1] == 0xBB && (unsigned char)p[2] == 0xBF) p += 3;
    ini->crlf = strstr(p, "\r\n") != NULL || strchr(p, '\n') == NULL;
    while (*p) {
        char *nl = strchr(p, '\n');
        size_t len = nl ? (size_t)(nl - p) : strlen(p);
        char *line = malloc(len + 1);
        memcpy(line, p, len); line[len] = '\0';
        if (len && line[len - 1] == '\r') line[len - 1] = '\0';
        ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
        ini->lines[ini->count++] = line;
        p = nl ? nl + 1 : p + len;
    }
    free(data);
}

static void ini_free(IniFile *ini)
{
    int i;
    for (i = 0; i < ini->count; i++) free(ini->lines[i]);
    free(ini->lines);
}

/* A trimmed copy of a line in buf. */
static char *copy_trimmed(char *buf, size_t size, const char *line)
{
    strncpy(buf, line, size - 1);
    buf[size - 1] = '\0';
    return trim(buf);
}

/* The section's name when the line is a section header, otherwise NULL (buf receives it). */
static const char *section_of(const char *line, char *buf, size_t size)
{
    char *s = copy_trimmed(buf, size, line), *close;
    if (*s != '[' || !(close = strchr(s, ']'))) return NULL;
    *close = '\0';
    return trim(s + 1);
}

/* The key of a "key=value" line (buf receives it) with *value pointing into buf, otherwise NULL. */
static const char *key_of(const char *line, char *buf, size_t size, char **value)
{
    char *s = copy_trimmed(buf, size, line), *eq;
    if (*s == ';' || *s == '[' || !(eq = strchr(s, '='))) return NULL;
    *eq = '\0';
    *value = trim(eq + 1);
    return trim(s);
}

/* Index of the section's header line, or -1; *end receives the line after its last line. */
static int find_section(IniFile *ini, const char *section, int *end)
{
    char buf[4096];
    int i, start = -1;
    for (i = 0; i < ini->count; i++) {
        const char *name = section_of(ini->lines[i], buf, sizeof buf);
        if (!name) continue;
        if (start >= 0) break;
        if (strcasecmp(name, section) == 0) start = i;
    }
    *end = i;
    return start;
}

static int find_key(IniFile *ini, int start, int end, const char *key, char **value, char *buf, size_t size)
{
    int i;
    for (i = start + 1; i < end; i++) {
        const char *name = key_of(ini->lines[i], buf, size, value);
        if (name && strcasecmp(name, key) == 0) return i;
    }
    return -1;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
                                     char *result, unsigned int size, const char *path)
{
    IniFile ini;
    char buf[4096];
    const char *found = def ? def : "";
    char *value = NULL;
    int start, end;
    size_t len;
    if (!result || size == 0) return 0;
    ini_load(path, &ini);
    if (section && key && (start = find_section(&ini, section, &end)) >= 0
        && find_key(&ini, start, end, key, &value, buf, sizeof buf) >= 0) {
        len = strlen(value);
        if (len >= 2 && (value[0] == '"' || value[0] == '\'') && value[len - 1] == value[0]) {
            value[len - 1] = '\0';
            value++;
        }
        found = value;
    }
    len = strlen(found);
    if (len > size - 1) len = size - 1;
    memcpy(result, found, len);
    result[len] = '\0';
    ini_free(&ini);
    return (unsigned int)len;
}

unsigned int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    IniFile ini;
    char buf[4096], *old;
    const char *nl;
    int i, start, end, at, ok = 1;
    FILE *fp;
    if (!section || !path) return 0;
    ini_load(path, &ini);
    start = find_section(&ini, section, &end);
    if (start < 0) {
        if (!key || !value) { ini_free(&ini); return 1; }
        ini.lines = realloc(ini.lines, sizeof(char *) * (ini.count + 1));
        snprintf(buf, sizeof buf, "[%s]", section);
        ini.lines[ini.count++] = strdup(buf);
        start = ini.count - 1;
        end = ini.count;
    }
    if (!key) {
        /* A null key removes the whole section. */
        for (i = start; i < end; i++) { free(ini.lines[i]); ini.lines[i] = NULL; }
    } else if ((at = find_key(&ini, start, end, key, &old, buf, sizeof buf)) >= 0) {
        free(ini.lines[at]);
        ini.lines[at] = NULL;
        if (value) {
            snprintf(buf, sizeof buf, "%s=%s", key, value);
            ini.lines[at] = strdup(buf);
        }
    } else if (value) {
        /* A new key goes after the section's last non-blank line. */
        while (end > start + 1 && *copy_trimmed(buf, sizeof buf, ini.lines[end - 1]) == '\0') end--;
        ini.lines = realloc(ini.lines, sizeof(char *) * (ini.count + 1));
        memmove(&ini.lines[end + 1], &ini.lines[end], sizeof(char *) * (ini.count - end));
        snprintf(buf, sizeof buf, "%s=%s", key, value);
        ini.lines[end] = strdup(buf);
        ini.count++;
    }
    nl = ini.crlf ? "\r\n" : "\n";
    fp = fopen(path, "wb");
    if (!fp) ok = 0;
    for (i = 0; fp && i < ini.count; i++) {
        if (ini.lines[i]) fprintf(fp, "%s%s", ini.lines[i], nl);
    }
    if (fp && fclose(fp) != 0) ok = 0;
    ini_free(&ini);
    return ok;
}

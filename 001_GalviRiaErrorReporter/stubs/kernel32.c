/* Replacement for KERNEL32.DLL's WritePrivateProfileStringW, which is not on this machine: only
 * that function, for the one use FormMain.cs makes of it. It writes KEY=VALUE under [SECTION] in
 * the given ini file: replacing the key's value where the key is there, adding the key or the
 * section where missing, creating the file where missing, keeping every other line. Sections and
 * keys match regardless of case, as on Windows. Returns nonzero on success, 0 when the file can't
 * be written. Built and loaded by stubs/run (LD_PRELOAD). */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* A zero-terminated UTF-16 string as a new UTF-8 string. */
static char *utf8(const uint16_t *s) {
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *o = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *o++ = c;
        } else if (c < 0x800) {
            *o++ = 0xC0 | c >> 6;
            *o++ = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            *o++ = 0xE0 | c >> 12;
            *o++ = 0x80 | (c >> 6 & 0x3F);
            *o++ = 0x80 | (c & 0x3F);
        } else {
            *o++ = 0xF0 | c >> 18;
            *o++ = 0x80 | (c >> 12 & 0x3F);
            *o++ = 0x80 | (c >> 6 & 0x3F);
            *o++ = 0x80 | (c & 0x3F);
        }
    }
    *o = 0;
    return out;
}

/* Whether text[a, b) is name, ignoring case. */
static int same(const char *text, size_t a, size_t b, const char *name) {
    return b - a == strlen(name) && strncasecmp(text + a, name, b - a) == 0;
}

int WritePrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *value, const uint16_t *file) {
    char *sec = utf8(section), *k = utf8(key), *v = utf8(value), *path = utf8(file), *old = calloc(1, 1);
    size_t len = 0;
    FILE *f = fopen(path, "rb");
    if (f) {
        fseek(f, 0, SEEK_END);
        len = ftell(f);
        rewind(f);
        old = realloc(old, len + 1);
        len = fread(old, 1, len, f);
        old[len] = 0;
        fclose(f);
    }
    const char *eol = strstr(old, "\r\n") ? "\r\n" : "\n";

    /* The new line goes at offset at, in place of skip bytes: the key's line where it is there,
     * else after the last non-blank line of the section, else at the end with a new section. */
    size_t at = len, skip = 0;
    int in = 0, found = 0;
    for (size_t p = 0; p < len;) {
        size_t e = p, a = p, b;
        while (e < len && old[e] != '\n') e++;
        size_t next = e < len ? e + 1 : len;
        for (b = e; b > a && isspace((unsigned char)old[b - 1]); b--);
        while (a < b && isspace((unsigned char)old[a])) a++;
        if (a < b && old[a] == '[') {
            if (in) break;
            in = old[b - 1] == ']' && same(old, a + 1, b - 1, sec);
            if (in) found = 1, at = next;
        } else if (in && a < b) {
            const char *eq = memchr(old + a, '=', b - a);
            size_t ke = eq ? (size_t)(eq - old) : a;
            while (ke > a && isspace((unsigned char)old[ke - 1])) ke--;
            at = next;
            if (eq && same(old, a, ke, k)) {
                at = p, skip = next - p;
                break;
            }
        }
        p = next;
    }

    int written = 0;
    f = fopen(path, "wb");
    if (f) {
        fwrite(old, 1, at, f);
        if (at == len && len > 0 && old[len - 1] != '\n') fputs(eol, f);
        if (!found) fprintf(f, "[%s]%s", sec, eol);
        fprintf(f, "%s=%s%s", k, v, eol);
        fwrite(old + at + skip, 1, len - at - skip, f);
        written = fclose(f) == 0;
    }
    free(sec), free(k), free(v), free(path), free(old);
    return written;
}

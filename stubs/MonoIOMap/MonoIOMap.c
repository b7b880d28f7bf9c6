/* Stand-in for Mono's MONO_IOMAP=all, which Mono 6 no longer has: loaded with LD_PRELOAD, and only while
 * MONO_IOMAP is set, it lets Windows-style paths of the parts work on Linux without rewriting them.
 * - A backslash in a path is a folder separator.
 * - When a path is not found as written, each of its parts is matched without regard to case (PosDB\PosDB.db
 *   finds PosDB/posDB.db); a part that does not exist yet keeps its name, so new files can still be created.
 * - mkdir of a path with a backslash creates the folders before it, as Directory.CreateDirectory does on Windows.
 * Only the calls the upgrade library's paths go through (in Mono, SQLite and SetupPackageTool) are wrapped: stat,
 * open, opendir, unlink, rename and mkdir; a path found as written, and every path while MONO_IOMAP is not set,
 * goes through unchanged. */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/types.h>

#define REAL(name) \
    static __typeof__(&name) real = NULL; \
    if (!real) \
        real = (__typeof__(&name))dlsym(RTLD_NEXT, #name)

static int enabled(void)
{
    static int on = -1;
    if (on < 0) {
        const char *value = getenv("MONO_IOMAP");
        on = value != NULL && *value != '\0';
    }
    return on;
}

/* The path to try first: path itself, or a copy with its backslashes turned into slashes. */
static const char *first(const char *path, char *buffer)
{
    if (!path || !enabled() || !strchr(path, '\\') || strlen(path) >= PATH_MAX)
        return path;
    size_t i = 0;
    for (; path[i]; i++)
        buffer[i] = path[i] == '\\' ? '/' : path[i];
    buffer[i] = '\0';
    return buffer;
}

static int exists(const char *path)
{
    struct stat st;
    return fstatat(AT_FDCWD, path, &st, AT_SYMLINK_NOFOLLOW) == 0;
}

/* After a call on path failed with ENOENT or ENOTDIR: the path with each part matched without regard to case,
 * or NULL when that gives nothing new. errno is kept. */
static const char *second(const char *path, char *buffer)
{
    int saved = errno;
    if (!path || !enabled() || (saved != ENOENT && saved != ENOTDIR) || strlen(path) >= PATH_MAX)
        return NULL;
    char copy[PATH_MAX];
    strcpy(copy, path);
    size_t length = 0;
    buffer[0] = '\0';
    if (copy[0] == '/') {
        strcpy(buffer, "/");
        length = 1;
    }
    char *rest = copy;
    char *part;
    int found = 1;
    while ((part = strsep(&rest, "/")) != NULL) {
        if (*part == '\0')
            continue;
        size_t add = strlen(part) + (length > 0 && buffer[length - 1] != '/' ? 1 : 0);
        if (length + add >= PATH_MAX) {
            errno = saved;
            return NULL;
        }
        if (length > 0 && buffer[length - 1] != '/')
            buffer[length++] = '/';
        strcpy(buffer + length, part);
        if (found && !exists(buffer)) {
            buffer[length] = '\0';
            DIR *dir = opendir(length ? buffer : ".");
            found = 0;
            if (dir) {
                struct dirent *entry;
                while ((entry = readdir(dir)) != NULL) {
                    if (strcasecmp(entry->d_name, part) == 0) {
                        part = entry->d_name;
                        found = 1;
                        break;
                    }
                }
                if (length + strlen(part) < PATH_MAX)
                    strcpy(buffer + length, part);
                closedir(dir);
            }
            if (!found)
                strcpy(buffer + length, part);
        }
        length += strlen(buffer + length);
    }
    errno = saved;
    return strcmp(buffer, path) == 0 ? NULL : buffer;
}

/* Runs call on the path as written (backslashes as slashes), and once more on the case-matched path when that
 * failed with ENOENT/ENOTDIR. failed is the call's failure test on result r. */
#define MAPPED(path, type, failed, call) \
    char first_buffer[PATH_MAX], second_buffer[PATH_MAX]; \
    const char *p = first(path, first_buffer); \
    type r = call; \
    if (failed && (p = second(p, second_buffer)) != NULL) \
        r = call; \
    return r

int stat(const char *path, struct stat *st) { REAL(stat); MAPPED(path, int, r != 0, real(p, st)); }
int unlink(const char *path) { REAL(unlink); MAPPED(path, int, r != 0, real(p)); }
DIR *opendir(const char *path) { REAL(opendir); MAPPED(path, DIR *, r == NULL, real(p)); }

static mode_t open_mode(int flags, va_list args)
{
    return (flags & O_CREAT) || (flags & O_TMPFILE) == O_TMPFILE ? (mode_t)va_arg(args, int) : 0;
}

int open(const char *path, int flags, ...)
{
    va_list args;
    va_start(args, flags);
    mode_t mode = open_mode(flags, args);
    va_end(args);
    REAL(open);
    MAPPED(path, int, r < 0, real(p, flags, mode));
}

int open64(const char *path, int flags, ...)
{
    va_list args;
    va_start(args, flags);
    mode_t mode = open_mode(flags, args);
    va_end(args);
    REAL(open64);
    MAPPED(path, int, r < 0, real(p, flags, mode));
}

/* rename: both paths as written, then both case-matched. */
#define MAPPED2(from, to, call) \
    char a1[PATH_MAX], a2[PATH_MAX], b1[PATH_MAX], b2[PATH_MAX]; \
    const char *p = first(from, a1), *q = first(to, b1); \
    int r = call; \
    if (r != 0) { \
        int saved = errno; \
        const char *p2 = second(p, a2), *q2 = (errno = saved, second(q, b2)); \
        errno = saved; \
        if (p2 || q2) { \
            p = p2 ? p2 : p; \
            q = q2 ? q2 : q; \
            r = call; \
        } \
    } \
    return r

int rename(const char *from, const char *to) { REAL(rename); MAPPED2(from, to, real(p, q)); }


int mkdir(const char *path, mode_t mode)
{
    REAL(mkdir);
    char first_buffer[PATH_MAX], second_buffer[PATH_MAX];
    const char *p = first(path, first_buffer);
    int r = real(p, mode);
    if (r != 0) {
        const char *q = second(p, second_buffer);
        if (q) {
            p = q;
            r = real(p, mode);
        }
        if (r != 0 && errno == ENOENT && p != path) {
            /* A backslash path: create the folders before it, then the folder itself. */
            char parent[PATH_MAX];
            strcpy(parent, p);
            for (char *slash = strchr(parent + 1, '/'); slash; slash = strchr(slash + 1, '/')) {
                *slash = '\0';
                if (real(parent, mode) != 0 && errno != EEXIST)
                    break;
                *slash = '/';
            }
            r = real(p, mode);
        }
    }
    return r;
}

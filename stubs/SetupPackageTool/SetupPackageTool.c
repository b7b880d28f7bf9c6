/* Stand-in for SetupPackageTool.dll, the installer maker's native helper, which cannot be had: the two functions
 * the upgrade library calls, for Linux. Mono loads this library (libSetupPackageTool.so beside PosUpdate.dll) for
 * [DllImport("SetupPackageTool.dll")]. Both return non-zero (TRUE) on success. */
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

static int copy_file(const char *from, const char *to, mode_t mode)
{
    char buffer[65536];
    ssize_t n = 0;
    int in = open(from, O_RDONLY);
    if (in < 0)
        return 0;
    int out = open(to, O_WRONLY | O_CREAT | O_TRUNC, mode & 0777);
    if (out < 0) {
        close(in);
        return 0;
    }
    while ((n = read(in, buffer, sizeof buffer)) > 0) {
        char *p = buffer;
        while (n > 0) {
            ssize_t written = write(out, p, (size_t)n);
            if (written < 0) {
                n = -1;
                break;
            }
            p += written;
            n -= written;
        }
        if (n < 0)
            break;
    }
    int ok = n == 0;
    close(in);
    return close(out) == 0 && ok;
}

/* Copies a file, or a folder with everything in it, to newPath; existing files are overwritten. */
static int copy_tree(const char *from, const char *to)
{
    struct stat st;
    if (stat(from, &st) != 0)
        return 0;
    if (!S_ISDIR(st.st_mode))
        return copy_file(from, to, st.st_mode);
    if (mkdir(to, st.st_mode & 0777) != 0 && errno != EEXIST)
        return 0;
    DIR *dir = opendir(from);
    if (!dir)
        return 0;
    int ok = 1;
    struct dirent *entry;
    while (ok && (entry = readdir(dir)) != NULL) {
        char a[PATH_MAX], b[PATH_MAX];
        if (strcmp(entry->d_name, ".") == 0 || strcmp(entry->d_name, "..") == 0)
            continue;
        if (snprintf(a, sizeof a, "%s/%s", from, entry->d_name) >= (int)sizeof a
            || snprintf(b, sizeof b, "%s/%s", to, entry->d_name) >= (int)sizeof b)
            ok = 0;
        else
            ok = copy_tree(a, b);
    }
    closedir(dir);
    return ok;
}

static int remove_tree(const char *path)
{
    struct stat st;
    if (lstat(path, &st) != 0)
        return 0;
    if (S_ISDIR(st.st_mode)) {
        DIR *dir = opendir(path);
        if (!dir)
            return 0;
        struct dirent *entry;
        while ((entry = readdir(dir)) != NULL) {
            char a[PATH_MAX];
            if (strcmp(entry->d_name, ".") == 0 || strcmp(entry->d_name, "..") == 0)
                continue;
            snprintf(a, sizeof a, "%s/%s", path, entry->d_name);
            remove_tree(a);
        }
        closedir(dir);
        return rmdir(path) == 0;
    }
    return unlink(path) == 0;
}

/* Moves (renames) a file or folder; across file systems it copies and then deletes the old one. */
int SetupRenameDirectory(const char *oldDirectory, const char *newDirectory)
{
    if (!oldDirectory || !newDirectory)
        return 0;
    if (rename(oldDirectory, newDirectory) == 0)
        return 1;
    if (errno != EXDEV)
        return 0;
    return copy_tree(oldDirectory, newDirectory) && remove_tree(oldDirectory);
}

/* Copies a file or a folder with everything in it. */
int SetupCopyDirectory(const char *oldDirectory, const char *newDirectory)
{
    if (!oldDirectory || !newDirectory)
        return 0;
    return copy_tree(oldDirectory, newDirectory);
}

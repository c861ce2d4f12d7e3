// Stand-in for the native "fypatch" library (unzip, bsdiff patching; decryption is not provided).
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <sys/stat.h>
#include <bzlib.h>
#include <minizip/unzip.h>

// Error codes as FYPatchDLL.cs lists them.
#define E_OPENFILE 1
#define E_MALLOCFAIL 2
#define E_READ 3
#define E_CHECKSUM 4
#define E_ENCRYPT 5

typedef void (*fy_progress_func)(int total, int single, const char *name);

static __thread char g_patch_err[512];
static __thread char g_unzip_err[512];

static int patch_fail(int code, const char *what, const char *path)
{
	snprintf(g_patch_err, sizeof g_patch_err, "%s: %s", what, path ? path : "");
	return code;
}

const char *geterror_msg(void) { return g_patch_err; }
const char *fy_unzip_get_errmsg(void) { return g_unzip_err; }

/* ---------- decryption: not provided ---------- */

static int no_decrypt(const char *entry)
{
	snprintf(g_patch_err, sizeof g_patch_err,
		"%s: decryption is not available in this fypatch stand-in (E_ENCRYPT=%d)", entry, E_ENCRYPT);
	return E_ENCRYPT;
}

int fy_decrypt(const char *key, unsigned char *in, int inLen, unsigned char *out, int *outLen)
{
	(void)key; (void)in; (void)inLen; (void)out;
	if (outLen) *outLen = 0;
	return no_decrypt("fy_decrypt");
}

void *fy_decrypt_file2mem(const char *key, const char *file, int *ret)
{
	(void)key; (void)file;
	int r = no_decrypt("fy_decrypt_file2mem");
	if (ret) *ret = r;
	return NULL;
}

void fy_decrypt_freemem(void *mem) { free(mem); }

int patch_encfile(const char *oldFile, const char *newFile, const char *patchFile, const char *key)
{
	(void)oldFile; (void)newFile; (void)patchFile; (void)key;
	return no_decrypt("patch_encfile");
}

/* ---------- bsdiff patch (BSDIFF40, bzip2 blocks) ---------- */

static long long offtin(const unsigned char *b)
{
	long long y = b[7] & 0x7F;
	for (int i = 6; i >= 0; i--) y = y * 256 + b[i];
	return (b[7] & 0x80) ? -y : y;
}

typedef struct { bz_stream s; int end; } bzreader;

static int bz_open(bzreader *r, unsigned char *data, long long len)
{
	memset(r, 0, sizeof *r);
	if (BZ2_bzDecompressInit(&r->s, 0, 0) != BZ_OK) return -1;
	r->s.next_in = (char *)data;
	r->s.avail_in = (unsigned)len;
	return 0;
}

// Reads exactly len bytes; 0 on success.
static int bz_read(bzreader *r, unsigned char *buf, long long len)
{
	while (len > 0) {
		if (r->end) return -1;
		unsigned n = len > 0x40000000 ? 0x40000000 : (unsigned)len;
		r->s.next_out = (char *)buf;
		r->s.avail_out = n;
		int rc = BZ2_bzDecompress(&r->s);
		if (rc == BZ_STREAM_END) r->end = 1;
		else if (rc != BZ_OK) return -1;
		unsigned got = n - r->s.avail_out;
		if (got == 0 && !r->end && r->s.avail_in == 0) return -1;
		buf += got;
		len -= got;
	}
	return 0;
}

static unsigned char *read_all(const char *path, long long *size)
{
	FILE *f = fopen(path, "rb");
	if (!f) return NULL;
	fseek(f, 0, SEEK_END);
	long long n = ftell(f);
	fseek(f, 0, SEEK_SET);
	unsigned char *p = malloc(n > 0 ? n : 1);
	if (p && n > 0 && fread(p, 1, n, f) != (size_t)n) { free(p); p = NULL; }
	fclose(f);
	*size = n;
	return p;
}

/* Applies PatchFile to OldFile and writes NewFile (they may be the same path).
 * A missing OldFile counts as empty: the "add" path deletes the target before patching it. */
int patch_file(const char *oldFile, const char *newFile, const char *patchFile)
{
	long long plen, oldsize = 0;
	unsigned char *patch = read_all(patchFile, &plen);
	if (!patch) return patch_fail(E_OPENFILE, "cannot read patch", patchFile);
	unsigned char *old = read_all(oldFile, &oldsize);
	if (!old) { if (errno != ENOENT) { free(patch); return patch_fail(E_OPENFILE, "cannot read old file", oldFile); } oldsize = 0; }
	int ret = 0;
	unsigned char *nw = NULL;
	bzreader ctrl, diff, extra;
	int opened = 0;
	if (plen < 32 || memcmp(patch, "BSDIFF40", 8) != 0) { ret = patch_fail(E_READ, "not a BSDIFF40 patch", patchFile); goto done; }
	long long ctrllen = offtin(patch + 8), datalen = offtin(patch + 16), newsize = offtin(patch + 24);
	if (ctrllen < 0 || datalen < 0 || newsize < 0 || 32 + ctrllen + datalen > plen) { ret = patch_fail(E_READ, "corrupt patch header", patchFile); goto done; }
	nw = malloc(newsize > 0 ? newsize : 1);
	if (!nw) { ret = patch_fail(E_MALLOCFAIL, "out of memory", patchFile); goto done; }
	bz_open(&ctrl, patch + 32, ctrllen);
	bz_open(&diff, patch + 32 + ctrllen, datalen);
	bz_open(&extra, patch + 32 + ctrllen + datalen, plen - 32 - ctrllen - datalen);
	opened = 1;
	long long newpos = 0, oldpos = 0;
	while (newpos < newsize) {
		unsigned char buf[24];
		long long c[3];
		if (bz_read(&ctrl, buf, 24)) { ret = patch_fail(E_READ, "corrupt patch control block", patchFile); goto done; }
		for (int i = 0; i < 3; i++) c[i] = offtin(buf + 8 * i);
		if (c[0] < 0 || c[1] < 0 || newpos + c[0] > newsize || bz_read(&diff, nw + newpos, c[0])) { ret = patch_fail(E_READ, "corrupt patch diff block", patchFile); goto done; }
		for (long long i = 0; i < c[0]; i++)
			if (oldpos + i >= 0 && oldpos + i < oldsize) nw[newpos + i] += old[oldpos + i];
		newpos += c[0];
		oldpos += c[0];
		if (newpos + c[1] > newsize || bz_read(&extra, nw + newpos, c[1])) { ret = patch_fail(E_READ, "corrupt patch extra block", patchFile); goto done; }
		newpos += c[1];
		oldpos += c[2];
	}
	FILE *f = fopen(newFile, "wb");
	if (!f) { ret = patch_fail(E_OPENFILE, "cannot write new file", newFile); goto done; }
	if (fwrite(nw, 1, newsize, f) != (size_t)newsize) ret = patch_fail(E_OPENFILE, "cannot write new file", newFile);
	if (fclose(f) != 0 && !ret) ret = patch_fail(E_OPENFILE, "cannot write new file", newFile);
done:
	if (opened) { BZ2_bzDecompressEnd(&ctrl.s); BZ2_bzDecompressEnd(&diff.s); BZ2_bzDecompressEnd(&extra.s); }
	free(nw); free(old); free(patch);
	return ret;
}

/* ---------- unzip ---------- */

typedef struct {
	unzFile uf;
	char dest[4096];
	char *pwd;
	char *buf;
	int bufsize;
	long count, done;
	int single; // set by fy_unzip_find: extract only that entry, under its base name
	int ended;
} fy_unzip;

static void mkdirs(char *path)
{
	for (char *p = path + 1; *p; p++)
		if (*p == '/') { *p = 0; mkdir(path, 0755); *p = '/'; }
}

static int unzip_fail(int code, const char *what, const char *name)
{
	snprintf(g_unzip_err, sizeof g_unzip_err, "%s: %s", what, name ? name : "");
	return code;
}

void *fy_unzip_init(const char *file, const char *destDir, const char *pwd, int bufSize)
{
	unzFile uf = unzOpen64(file);
	if (!uf) { unzip_fail(0, "cannot open zip", file); return NULL; }
	unz_global_info64 gi;
	fy_unzip *h = calloc(1, sizeof *h);
	if (!h) { unzClose(uf); unzip_fail(0, "out of memory", file); return NULL; }
	h->bufsize = bufSize > 0 ? bufSize : 65536;
	h->buf = malloc(h->bufsize);
	if (!h->buf || unzGetGlobalInfo64(uf, &gi) != UNZ_OK) {
		unzip_fail(0, "cannot read zip directory", file);
		unzClose(uf); free(h->buf); free(h);
		return NULL;
	}
	h->uf = uf;
	h->count = (long)gi.number_entry;
	h->pwd = (pwd && *pwd) ? strdup(pwd) : NULL;
	snprintf(h->dest, sizeof h->dest, "%s", destDir ? destDir : ".");
	size_t n = strlen(h->dest);
	if (n == 0 || h->dest[n - 1] != '/') snprintf(h->dest + n, sizeof h->dest - n, "/");
	h->ended = unzGoToFirstFile(uf) != UNZ_OK;
	return h;
}

/* Positions on the named entry; the next fy_unzip_next extracts it (as destDir/<base name>) and
 * then reports the end. 0 when found. */
int fy_unzip_find(void *p, const char *name, int caseSensitive)
{
	fy_unzip *h = p;
	if (!h) return -1;
	int rc = unzLocateFile(h->uf, name, caseSensitive ? 1 : 2);
	if (rc != UNZ_OK) return unzip_fail(rc == UNZ_END_OF_LIST_OF_FILE ? -1 : rc, "entry not found", name);
	h->single = 1;
	h->ended = 0;
	h->count = 1;
	h->done = 0;
	return 0;
}

/* Extracts the current entry. Returns 1 when an entry was handled, 0 when none is left, < 0 on error. */
int fy_unzip_next(void *p, fy_progress_func cb)
{
	fy_unzip *h = p;
	if (!h) return unzip_fail(-1, "no unzip handle", NULL);
	if (h->ended) return 0;
	char name[2048], path[8192];
	unz_file_info64 fi;
	if (unzGetCurrentFileInfo64(h->uf, &fi, name, sizeof name, NULL, 0, NULL, 0) != UNZ_OK)
		return unzip_fail(-2, "cannot read entry header", NULL);
	size_t n = strlen(name);
	if (name[0] == '/' || strcmp(name, "..") == 0 || strncmp(name, "../", 3) == 0 || strstr(name, "/../")
		|| (n >= 3 && strcmp(name + n - 3, "/..") == 0))
		return unzip_fail(-4, "entry path leaves the destination", name);
	const char *out = name;
	if (h->single) { const char *s = strrchr(name, '/'); if (s) out = s + 1; }
	snprintf(path, sizeof path, "%s%s", h->dest, out);
	mkdirs(path);
	if (n > 0 && name[n - 1] == '/') {
		mkdir(path, 0755);
	} else {
		if (unzOpenCurrentFilePassword(h->uf, h->pwd) != UNZ_OK) return unzip_fail(-1, "cannot open entry", name);
		FILE *f = fopen(path, "wb");
		if (!f) { unzCloseCurrentFile(h->uf); return unzip_fail(-3, "cannot create file", path); }
		long long got = 0;
		int r;
		while ((r = unzReadCurrentFile(h->uf, h->buf, h->bufsize)) > 0) {
			if (fwrite(h->buf, 1, r, f) != (size_t)r) { fclose(f); unzCloseCurrentFile(h->uf); return unzip_fail(-3, "cannot write file", path); }
			got += r;
			if (cb) {
				int single = fi.uncompressed_size ? (int)(got * 10000 / fi.uncompressed_size) : 10000;
				cb((int)((h->done * 10000 + single) / (h->count ? h->count : 1)), single, name);
			}
		}
		fclose(f);
		if (unzCloseCurrentFile(h->uf) != UNZ_OK || r < 0) return unzip_fail(-2, "corrupt entry data", name);
	}
	h->done++;
	if (cb) cb((int)(h->done * 10000 / (h->count ? h->count : 1)), 10000, name);
	if (h->single || unzGoToNextFile(h->uf) != UNZ_OK) h->ended = 1;
	return 1;
}

void fy_unzip_cleanup(void *p)
{
	fy_unzip *h = p;
	if (!h) return;
	unzClose(h->uf);
	free(h->buf);
	free(h->pwd);
	free(h);
}

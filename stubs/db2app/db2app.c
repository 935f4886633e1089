/*
 * Stand-in for the native driver library that the two providers import: db2app.dll
 * (IBM.Data.Prireria) and db2app64.dll (IBM.Data.DB2). The Makefile builds this one
 * source into both ELF shared objects. There is no database server here: the SQL the providers
 * send is handed on to SQLite, and the file named by database= (or dsn=) in the connection string
 * is the database. Every answer is computed from the SQL, the data or the caller's arguments.
 *
 * Written from the managed callers only (IBM.Data.Prireria/src, IBM.Data.DB2/src/DB2); the file
 * and line references below point at them. Layout notes:
 *   - The providers differ in their structs; the layout is told apart by the iSize fields they
 *     pass: SQLInitializeADONET 124 (IBM.Data.Prireria) or 136 (IBM.Data.DB2) bytes, ExecDirect parameters 96 or 88.
 *     The layout seen at initialization is kept in the environment and decides the DDHeader size
 *     (80 for IBM.Data.Prireria, 72 for IBM.Data.DB2) of every statement under it.
 *   - Strings the managed code passes as LPWStr or char* struct fields are UTF-16LE; plain String
 *     arguments arrive as UTF-8 under Mono.
 *   - Result rows travel in the format IfxDataBuffer decodes (0xFF 0x00 row prefix, a null byte
 *     before each nullable column, then the value); strings go as code page 1200 (UTF-16BE), which
 *     the managed code converts by itself.
 *   - The execute/prepare/parameter contract is the comment block in db2app.h.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <dirent.h>
#include <fcntl.h>
#include <unistd.h>
#include <sqlite3.h>

#include "db2app.h"

#define EXPORT __attribute__((visibility("default")))

/* Return codes (Ifx32.cs RETCODE). */
#define RC_SUCCESS 0
#define RC_SUCCESS_WITH_INFO 1
#define RC_ERROR (-1)
#define RC_INVALID_HANDLE (-2)
#define RC_NEED_DATA 99
#define RC_NO_DATA 100

/* Handle types (Ifx32.cs SQL_HANDLE). */
#define HT_ENV 1
#define HT_DBC 2
#define HT_STMT 3

/* Struct layouts of the two providers. */
#define LAYOUT_PRIRERIA 1   /* IBM.Data.Prireria, IfxSQLInitializeADONETParams: 124 bytes */
#define LAYOUT_DB2 2        /* IBM.Data.DB2, DB2SQLInitializeADONETParams: 136 bytes */

/* The level reported as negotiated by GetNegotiatedSQLAMADONET and written into DDHeader.sqlam:
 * no gateway stands between the provider and this library, so the level is the highest one the
 * managed code knows (IfxConnection.cs InternalOperation10 expects at most 10). */
#define SQLAM_LEVEL 10

/* Varying-length values carry a signed 2-byte length (IfxDataBuffer.cs GetInt16BE). */
#define MAX_VARLEN 32767

/* ------------------------------------------------------------------------------------------ */
/* UTF-16 / UTF-8                                                                              */
/* ------------------------------------------------------------------------------------------ */

static size_t wlen(const uint16_t *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

/* Converts n UTF-16LE units (n < 0: up to the NUL) to a malloc'd NUL-terminated UTF-8 string. */
static char *utf16_to_utf8(const uint16_t *s, long n)
{
    if (s == NULL)
        return NULL;
    if (n < 0)
        n = (long)wlen(s);
    char *out = malloc((size_t)n * 3 + 1), *p = out;
    if (out == NULL)
        return NULL;
    for (long i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c <= 0xDBFF && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] <= 0xDFFF) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | (c >> 6));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | (c >> 12));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | (c >> 18));
            *p++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return out;
}

/* Decodes one UTF-8 sequence at s (len bytes left); returns its length, 0 if malformed. */
static int utf8_decode(const unsigned char *s, size_t len, uint32_t *cp)
{
    if (len == 0)
        return 0;
    if (s[0] < 0x80) {
        *cp = s[0];
        return 1;
    }
    int n = (s[0] & 0xE0) == 0xC0 ? 2 : (s[0] & 0xF0) == 0xE0 ? 3 : (s[0] & 0xF8) == 0xF0 ? 4 : 0;
    if (n == 0 || (size_t)n > len)
        return 0;
    uint32_t c = s[0] & (0x7F >> n);
    for (int i = 1; i < n; i++) {
        if ((s[i] & 0xC0) != 0x80)
            return 0;
        c = (c << 6) | (s[i] & 0x3F);
    }
    *cp = c;
    return n;
}

/* Converts UTF-8 to malloc'd UTF-16LE (NUL-terminated); *units gets the length in units. */
static uint16_t *utf8_to_utf16(const char *s, size_t n, size_t *units)
{
    uint16_t *out = malloc((n + 1) * sizeof(uint16_t));
    size_t k = 0;
    if (out == NULL)
        return NULL;
    for (size_t i = 0; i < n;) {
        uint32_t c;
        int l = utf8_decode((const unsigned char *)s + i, n - i, &c);
        if (l == 0) {
            c = 0xFFFD;
            l = 1;
        }
        i += (size_t)l;
        if (c >= 0x10000) {
            c -= 0x10000;
            out[k++] = (uint16_t)(0xD800 + (c >> 10));
            out[k++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        } else {
            out[k++] = (uint16_t)c;
        }
    }
    out[k] = 0;
    if (units)
        *units = k;
    return out;
}

/* Copies a UTF-8 string into a caller's UTF-16 buffer of cap bytes, NUL-terminated and truncated
 * to fit; *bytes gets the full length in bytes (without the NUL). Returns 1 if truncated. */
static int put_wstr(void *buf, long cap, const char *s, long *bytes)
{
    size_t units = 0;
    uint16_t *w = utf8_to_utf16(s ? s : "", s ? strlen(s) : 0, &units);
    int trunc = 0;
    if (bytes)
        *bytes = (long)units * 2;
    if (buf != NULL && cap >= 2 && w != NULL) {
        size_t fit = (size_t)(cap / 2) - 1;
        if (units > fit) {
            units = fit;
            trunc = 1;
        }
        memcpy(buf, w, units * 2);
        ((uint16_t *)buf)[units] = 0;
    } else if (units > 0) {
        trunc = 1;
    }
    free(w);
    return trunc;
}

/* ------------------------------------------------------------------------------------------ */
/* Diagnostics: records kept per handle, cleared on the handle's next call                     */
/* ------------------------------------------------------------------------------------------ */

#define MAX_DIAG 8

typedef struct {
    char state[6];
    int native;
    char *msg;
    int row;     /* array input: the row (from 1) the record is about; 0 none */
} diag_rec;

typedef struct {
    int n;
    diag_rec r[MAX_DIAG];
} diag_list;

static void diag_clear(diag_list *d)
{
    for (int i = 0; i < d->n; i++)
        free(d->r[i].msg);
    d->n = 0;
}

static void diag_push(diag_list *d, const char *state, int native, const char *fmt, ...)
{
    char buf[1024];
    va_list ap;
    if (d->n >= MAX_DIAG)
        return;
    va_start(ap, fmt);
    vsnprintf(buf, sizeof buf, fmt, ap);
    va_end(ap);
    diag_rec *r = &d->r[d->n++];
    snprintf(r->state, sizeof r->state, "%s", state);
    r->native = native;
    r->msg = strdup(buf);
    r->row = 0;
}

/* SQLSTATE for an SQLite result code. Native codes are SQLite's extended result codes, negated
 * as the providers expect negative codes for errors. */
static const char *sqlite_state(int xrc, const char *msg)
{
    switch (xrc) {
    case SQLITE_CONSTRAINT_UNIQUE:
    case SQLITE_CONSTRAINT_PRIMARYKEY:
        return "23505";
    case SQLITE_CONSTRAINT_NOTNULL:
        return "23502";
    case SQLITE_CONSTRAINT_FOREIGNKEY:
        return "23503";
    case SQLITE_CONSTRAINT_CHECK:
        return "23513";
    }
    switch (xrc & 0xFF) {
    case SQLITE_CONSTRAINT:
        return "23000";
    case SQLITE_BUSY:
    case SQLITE_LOCKED:
        return "40001";
    case SQLITE_NOMEM:
        return "HY001";
    case SQLITE_INTERRUPT:
        return "HY008";
    case SQLITE_READONLY:
        return "25006";
    case SQLITE_CANTOPEN:
    case SQLITE_NOTADB:
    case SQLITE_AUTH:
    case SQLITE_PERM:
        return "08001";
    case SQLITE_TOOBIG:
        return "22001";
    case SQLITE_MISMATCH:
        return "22018";
    case SQLITE_RANGE:
        return "07009";
    case SQLITE_ERROR:
        if (msg && strstr(msg, "no such table"))
            return "42S02";
        if (msg && strstr(msg, "no such column"))
            return "42S22";
        if (msg && strstr(msg, "already exists"))
            return "42S01";
        return "42000";
    }
    return "HY000";
}

static void diag_sqlite(diag_list *d, sqlite3 *db, int rc)
{
    int xrc = db ? sqlite3_extended_errcode(db) : rc;
    const char *msg = db ? sqlite3_errmsg(db) : sqlite3_errstr(rc);
    if ((xrc & 0xFF) != (rc & 0xFF))
        xrc = rc;
    diag_push(d, sqlite_state(xrc, msg), -xrc, "[SQLite] %s", msg);
}

/* ------------------------------------------------------------------------------------------ */
/* Memory pool (nmpAllocMem / nmpFreeMem, SQLAllocMemPoolADONET, SQLValidateAllMemADONET)      */
/* ------------------------------------------------------------------------------------------ */

#define POOL_MAGIC 0x4C4F4F50u
#define BLK_GUARD 0xB10CB10Cu
#define TAIL_GUARD 0x7A117A11u

struct mem_pool;

typedef struct mem_blk {
    struct mem_blk *prev, *next;
    struct mem_pool *pool;
    size_t size;
    uint32_t guard;
} __attribute__((aligned(16))) mem_blk;

typedef struct mem_pool {
    uint32_t magic;
    pthread_mutex_t lock;
    mem_blk head;
    struct mem_pool *next_pool;
} mem_pool;

static pthread_mutex_t g_pools_lock = PTHREAD_MUTEX_INITIALIZER;
static mem_pool *g_pools;

static mem_pool *pool_new(void)
{
    mem_pool *p = calloc(1, sizeof *p);
    if (p == NULL)
        return NULL;
    p->magic = POOL_MAGIC;
    pthread_mutex_init(&p->lock, NULL);
    p->head.prev = p->head.next = &p->head;
    pthread_mutex_lock(&g_pools_lock);
    p->next_pool = g_pools;
    g_pools = p;
    pthread_mutex_unlock(&g_pools_lock);
    return p;
}

static void pool_free(mem_pool *p)
{
    pthread_mutex_lock(&g_pools_lock);
    for (mem_pool **pp = &g_pools; *pp; pp = &(*pp)->next_pool)
        if (*pp == p) {
            *pp = p->next_pool;
            break;
        }
    pthread_mutex_unlock(&g_pools_lock);
    pthread_mutex_lock(&p->lock);
    for (mem_blk *b = p->head.next; b != &p->head;) {
        mem_blk *n = b->next;
        free(b);
        b = n;
    }
    p->magic = 0;
    pthread_mutex_unlock(&p->lock);
    pthread_mutex_destroy(&p->lock);
    free(p);
}

/* nmpAllocMem(pool, size, ref ptr) (DBCWrapper.cs:158, 183, IfxCommand.cs:1468): 0 on success.
 * IBM.Data.DB2 passes a source file and line after these; they are not needed here. A NULL pool
 * (IfxDataWrapperCollection.GetParamInfoList) gives a block of no pool, freed only by
 * nmpFreeMem. */
EXPORT int nmpAllocMem(void *pPool, int iSize, void **ppBuffer)
{
    mem_pool *p = pPool;
    if (ppBuffer == NULL)
        return -1;
    *ppBuffer = NULL;
    if ((p != NULL && p->magic != POOL_MAGIC) || iSize < 0)
        return -1;
    mem_blk *b = calloc(1, sizeof(mem_blk) + (size_t)iSize + sizeof(uint32_t));
    if (b == NULL)
        return -1;
    b->pool = p;
    b->size = (size_t)iSize;
    b->guard = BLK_GUARD;
    uint32_t tail = TAIL_GUARD;
    memcpy((char *)(b + 1) + iSize, &tail, sizeof tail);
    if (p == NULL) {
        b->prev = b->next = b;
        *ppBuffer = b + 1;
        return 0;
    }
    pthread_mutex_lock(&p->lock);
    b->next = p->head.next;
    b->prev = &p->head;
    p->head.next->prev = b;
    p->head.next = b;
    pthread_mutex_unlock(&p->lock);
    *ppBuffer = b + 1;
    return 0;
}

EXPORT void nmpFreeMem(void *pBuffer)
{
    if (pBuffer == NULL)
        return;
    mem_blk *b = (mem_blk *)pBuffer - 1;
    if (b->guard != BLK_GUARD)
        return;
    mem_pool *p = b->pool;
    if (p == NULL) {
        b->guard = 0;
        free(b);
        return;
    }
    pthread_mutex_lock(&p->lock);
    b->prev->next = b->next;
    b->next->prev = b->prev;
    b->guard = 0;
    pthread_mutex_unlock(&p->lock);
    free(b);
}

EXPORT short SQLAllocMemPoolADONET(void **ppMemPool)
{
    if (ppMemPool == NULL)
        return RC_ERROR;
    *ppMemPool = pool_new();
    return *ppMemPool ? RC_SUCCESS : RC_ERROR;
}

EXPORT short SQLFreeMemPoolADONET(void *pMemPool)
{
    mem_pool *p = pMemPool;
    if (p == NULL || p->magic != POOL_MAGIC)
        return RC_INVALID_HANDLE;
    pool_free(p);
    return RC_SUCCESS;
}

/* Checks the guard words of every block of every pool; reports damage on stderr with msg. */
EXPORT short SQLValidateAllMemADONET(const char *msg)
{
    int bad = 0;
    pthread_mutex_lock(&g_pools_lock);
    for (mem_pool *p = g_pools; p; p = p->next_pool) {
        pthread_mutex_lock(&p->lock);
        for (mem_blk *b = p->head.next; b != &p->head; b = b->next) {
            uint32_t tail;
            memcpy(&tail, (char *)(b + 1) + b->size, sizeof tail);
            if (b->guard != BLK_GUARD || tail != TAIL_GUARD) {
                fprintf(stderr, "db2app: %s: damaged block %p (%zu bytes)\n", msg ? msg : "",
                        (void *)(b + 1), b->size);
                bad = 1;
            }
        }
        pthread_mutex_unlock(&p->lock);
    }
    pthread_mutex_unlock(&g_pools_lock);
    return bad ? RC_ERROR : RC_SUCCESS;
}

/* ------------------------------------------------------------------------------------------ */
/* Handles                                                                                     */
/* ------------------------------------------------------------------------------------------ */

#define MAGIC_ENV 0x31564E45u
#define MAGIC_DBC 0x31434244u
#define MAGIC_STMT 0x31544D53u

/* A connection attribute set by SQLSetConnectAttrW and not acted on here: kept and answered by
 * SQLGetConnectAttrW. Integer values (length -4..-8) or bytes (length >= 0, or -3 for a
 * NUL-terminated UTF-16 string). */
typedef struct conn_attr {
    int id;
    int is_int;
    intptr_t ival;
    unsigned char *bytes;
    int nbytes;
    struct conn_attr *next;
} conn_attr;

typedef struct env {
    uint32_t magic;
    int layout;
    diag_list diag;
    mem_pool *pool;
    pthread_mutex_t lock;
    struct dbc *dbcs;
} env_t;

typedef struct dbc {
    uint32_t magic;
    env_t *env;
    struct dbc *next;
    sqlite3 *db;
    int autocommit;
    int isolation;
    char dbms[32];
    char version[16];
    char *dbname;
    conn_attr *attrs;
    diag_list diag;
    int chain;               /* a chain is open: BEGIN COMPOUND ran, END COMPOUND not yet */
    int chain_rows;          /* rows affected by the chained statements */
    diag_list chain_diag;    /* the first error among them, held for END COMPOUND */
    pthread_mutex_t lock;
    struct stmt *stmts;
} dbc_t;

/* How a result column is described (DD type) and sent (row format). */
enum col_kind { K_INT2, K_INT4, K_INT8, K_FLT4, K_FLT8, K_DEC, K_DATE, K_TIME, K_TS, K_CHAR,
                K_VARCHAR, K_VARBIN, K_BLOB, K_CLOB, K_XML, K_DECFLT };

typedef struct {
    int kind;
    uint16_t ddtype;
    uint32_t ddlen;
    uint16_t cp;
    uint16_t extdta;   /* DDExtDtaLenSize: 9 for the LOB and XML kinds (flag byte, 8-byte length) */
    int prec, scale;   /* K_DEC; K_DECFLT: prec 16 or 34 */
    int chars;         /* K_CHAR: characters to pad to */
    int notnull;       /* from a table column declared NOT NULL (describe) */
    int autoinc;       /* ... or declared AUTOINCREMENT */
} col_t;

/* A value sent for a data-at-execution parameter (SQLPutData). */
typedef struct {
    unsigned char *bytes;
    size_t n;
    int is_null;
} dae_value;

/* A column bound with SQLBindCol, for the catalog results read with SQLFetch. */
typedef struct {
    short type;              /* -8 WCHAR, 1 CHAR, 5/-15 SHORT, 4/-16 LONG */
    void *buf;
    int len;
    int32_t *ind;            /* byte length written, -1 NULL */
} bound_col;

#define MAX_BOUND 16

/* A row of a scrollable cursor: its bytes in the row format, its base-table rowid (keyset). */
typedef struct srow {
    unsigned char *bytes;
    size_t len;
    sqlite3_int64 rowid;
    int deleted;             /* deleted through the cursor (SQLDeleteWcoADONET) */
} srow_t;

typedef struct stmt {
    uint32_t magic;
    dbc_t *dbc;
    struct stmt *next;
    char *sql;               /* the command text, rewritten; one or more statements */
    sqlite3_stmt *first;     /* its first statement, kept for the next execution */
    size_t first_tail;       /* where the text after the first statement starts */
    sqlite3_stmt *st;        /* the statement being run: first, or a later one (MoreResults) */
    size_t next_off;         /* where the text after st starts */
    int marker_base;         /* parameter markers of the text before st */
    int prepared;            /* the text came from SQLPrepareADONET */
    IfxParamInfo *params;    /* copy of the parameter records of the execution */
    int nparams;
    int array_rows;          /* iArrayBindCount when >= 2 */
    int atomic;              /* ... with EnableAtomicArrayInput: all rows or none */
    int need_data;           /* execution waits for data-at-execution values */
    int dae_next, dae_cur;   /* next record to ask for, record of the last token */
    dae_value *dae;          /* per record */
    int has_row;             /* st stands on a row not yet handed to the caller */
    int done;                /* st has run to its end */
    int open;                /* a result set is open on st (a cursor) */
    int ncols;
    col_t *cols;
    unsigned char *dd;       /* DD block: DDHeader + ncols DDValues */
    unsigned char *ext;      /* DD extension: header, offsets, per-column names */
    unsigned char *colinfo;  /* column-info DD: the second half of dd's block (build_dd) */
    unsigned char *work;     /* the fetch work areas handed out by SQLFetchADONET */
    unsigned char *row;      /* the row buffer handed out by the fetch calls */
    size_t rowcap;
    int rows_affected;
    int timeout;             /* command timeout (s): lock wait and run time of an execution */
    struct timespec deadline;   /* when the running execution times out (timeout > 0) */
    int max_rows;            /* rows handed out at most (0 = all) */
    int rows_sent;
    int behavior;            /* bfCommandBehavior of the execution (16 SequentialAccess) */
    int gd_col;              /* SQLGetData: column (1-based) being read piecewise, 0 none */
    long gd_off;             /* SQLGetData: bytes of that column already handed out */
    int bulk;                /* a bulk copy runs on the statement (SQLBulkCopyFirstRowADONET) */
    int bulk_txn;            /* ... in a transaction the driver began for it */
    int bulk_cancel;         /* SQLCancel came during the copy: the next row fails */
    int want_cursor;         /* cursor type the execution asked for (IfxCursorType) */
    int first_hidden;        /* `first` ends with a hidden rowid column (keyset cursor) */
    char *base_table;        /* ... the table those rowids belong to */
    int cursor;              /* cursor type opened: 0 forward-only, 1 keyset, 3 static */
    int updatable;           /* a keyset cursor whose rows carry their base-table rowid */
    struct srow *srows;      /* scrollable cursor: every row of the result, encoded */
    long nsrows, srowcap;
    long spos;               /* scrollable cursor: row a relative fetch counts from */
    unsigned char *sbuf;     /* scrollable cursor: the rowset handed out */
    size_t sbufcap;
    bound_col binds[MAX_BOUND];  /* SQLBindCol, columns 1..MAX_BOUND */
    diag_list diag;
    pthread_mutex_t latch;
} stmt_t;

static env_t *as_env(void *h)
{
    env_t *e = h;
    return (e != NULL && e->magic == MAGIC_ENV) ? e : NULL;
}

static dbc_t *as_dbc(void *h)
{
    dbc_t *d = h;
    return (d != NULL && d->magic == MAGIC_DBC) ? d : NULL;
}

static stmt_t *as_stmt(void *h)
{
    stmt_t *s = h;
    return (s != NULL && s->magic == MAGIC_STMT) ? s : NULL;
}

static diag_list *diag_of(short type, void *h)
{
    env_t *e;
    dbc_t *d;
    stmt_t *s;
    switch (type) {
    case HT_ENV:
        return (e = as_env(h)) ? &e->diag : NULL;
    case HT_DBC:
        return (d = as_dbc(h)) ? &d->diag : NULL;
    case HT_STMT:
        return (s = as_stmt(h)) ? &s->diag : NULL;
    }
    return NULL;
}

/* A statement's call needs an open connection. */
static int stmt_check_conn(stmt_t *s)
{
    if (s->dbc == NULL || s->dbc->db == NULL) {
        diag_push(&s->diag, "08003", -1, "[db2app] The connection is not open.");
        return 0;
    }
    return 1;
}

/* ------------------------------------------------------------------------------------------ */
/* Load and environment                                                                        */
/* ------------------------------------------------------------------------------------------ */

/* SQLGetInfo(NULL, 2567, ref int, 4, out short) is the first call after loading
 * (UnsafeNativeMethods.cs Init): the driver type. This library is a network-only client (2), so
 * the code-page and locale imports resolve to it as well. */
EXPORT short SQLGetInfo(void *hdbc, short fInfoType, int *rgbInfoValue, short cbInfoValueMax,
                        short *pcbInfoValue)
{
    dbc_t *d = as_dbc(hdbc);
    if (d)
        diag_clear(&d->diag);
    if (fInfoType == 2567) {
        if (rgbInfoValue == NULL || cbInfoValueMax < 4)
            return RC_ERROR;
        *rgbInfoValue = 2;
        if (pcbInfoValue)
            *pcbInfoValue = 4;
        return RC_SUCCESS;
    }
    if (d)
        diag_push(&d->diag, "HY096", -1, "[db2app] Information type %d is not supported.",
                  fInfoType);
    return RC_ERROR;
}

/* Trace switches: this library keeps no trace, so every switch reads off (IfxTrace.cs
 * CheckIfxTrace); the managed code then never calls the trace record entry points below. */
EXPORT int nmpTraceOn(void) { return 0; }
EXPORT int vsaiTraceOn(void) { return 0; }
EXPORT int entityTraceOn(void) { return 0; }
EXPORT short SQLStopTraceADONET(void) { return RC_SUCCESS; }

/* SQLInitializeADONET(out hEnv, out hMemPool, LPWStr info, int bytes, ref Params)
 * (IfxConnPool.Environment.cs:177; DB2ConnPool.Environment.cs:145). The parameter block is int32 fields: iSize,
 * 24 struct sizes, iEnableIfxEnv, then the version this library reports (checked by the caller:
 * 10.5 fix pack 1 for IBM.Data.Prireria, 11.5 mod level 9 fix pack 0 for IBM.Data.DB2), the build date and the CSC
 * flags. The struct sizes are left as passed (iSizeSqlocvcbx stays -1), so the caller skips its
 * optional size checks; isCscInitialized 0 keeps every CSC call unreachable. */
EXPORT short SQLInitializeADONET(void **phEnv, void **pMemPool, const uint16_t *wszInfo,
                                 int iInfoLen, int32_t *p)
{
    (void)wszInfo;
    (void)iInfoLen;
    if (phEnv == NULL || pMemPool == NULL || p == NULL)
        return RC_ERROR;
    *phEnv = NULL;
    *pMemPool = NULL;
    env_t *e = calloc(1, sizeof *e);
    if (e == NULL)
        return RC_ERROR;
    e->magic = MAGIC_ENV;
    pthread_mutex_init(&e->lock, NULL);
    *phEnv = e;
    if (p[0] == 124) {
        e->layout = LAYOUT_PRIRERIA;
        p[26] = 10;          /* iMajorVersion */
        p[27] = 5;           /* iMinorVersion */
        p[28] = 1;           /* iFixPackNum */
        p[29] = 20130916;    /* iBuildDate */
        p[30] = 0;           /* isCscInitialized */
    } else if (p[0] == 136) {
        e->layout = LAYOUT_DB2;
        p[26] = 11;
        p[27] = 5;
        p[28] = 0;
        p[29] = 20260820;
        p[30] = 0;
        p[31] = 0;           /* isOPMEIControllerSpecified */
        p[32] = 0;           /* isCscPushdownEnabled */
        p[33] = 9;           /* iModLevel */
    } else {
        diag_push(&e->diag, "HY000", -1,
                  "[db2app] Unknown initialization block of %d bytes (expected 124 or 136).", p[0]);
        return RC_ERROR;
    }
    e->pool = pool_new();
    *pMemPool = e->pool;
    return e->pool ? RC_SUCCESS : RC_ERROR;
}

/* SQLGetConnAttribsADONET fills a block of pointers to settings read from the driver's XML
 * configuration file (ConnSettingsFromXmlConfig.cs). This library reads no settings from that
 * file, so every pointer stays NULL and the caller keeps its own settings. */
EXPORT short SQLGetConnAttribsADONET(void *hEnv, const char *pszDbName, const char *pszServer,
                                     const char *pszPort, void *pParam)
{
    (void)pszDbName;
    (void)pszServer;
    (void)pszPort;
    (void)pParam;
    env_t *e = as_env(hEnv);
    if (e == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&e->diag);
    return RC_SUCCESS;
}

/* Nothing was allocated by SQLGetConnAttribsADONET, so there is nothing to free. */
EXPORT short SQLFreeConnAttribsADONET(void *pParam)
{
    (void)pParam;
    return RC_SUCCESS;
}

/* nmpCurrentInstall names the default installed copy; called only for a full client (driver
 * type other than 2), never with this library. */
EXPORT int nmpCurrentInstall(const char *szCurrentInstall)
{
    (void)szCurrentInstall;
    return 0;
}

EXPORT void nmp_md_DumpMsg(const char *pszMsg)
{
    fprintf(stderr, "%s\n", pszMsg ? pszMsg : "");
}

/* SQLGetCfgFileName: the name of the driver's db2dsdriver.cfg, which TestConn validates:
 * $DB2DSDRIVER_CFG_PATH when set, else <install root>/cfg/db2dsdriver.cfg, the install root
 * being the folder above this library's bin/ folder. The file need not exist. This library
 * reads its catalog of databases from it (dsn_catalog), no settings (SQLGetConnAttribsADONET). */
EXPORT short SQLGetCfgFileName(char *pszCfgFileName, int cbCfgFileName)
{
    char path[4096];
    const char *env = getenv("DB2DSDRIVER_CFG_PATH");
    Dl_info dli;
    if (pszCfgFileName == NULL || cbCfgFileName <= 0)
        return RC_ERROR;
    pszCfgFileName[0] = 0;
    if (env != NULL && env[0] != 0) {
        snprintf(path, sizeof path, "%s", env);
    } else {
        if (!dladdr((void *)SQLGetCfgFileName, &dli) || dli.dli_fname == NULL)
            return RC_ERROR;
        snprintf(path, sizeof path, "%s", dli.dli_fname);
        for (int up = 0; up < 2; up++) {     /* drop the file name, then bin */
            char *slash = strrchr(path, '/');
            if (slash == NULL)
                return RC_ERROR;
            *slash = 0;
        }
        size_t n = strlen(path);
        snprintf(path + n, sizeof path - n, "/cfg/db2dsdriver.cfg");
    }
    snprintf(pszCfgFileName, (size_t)cbCfgFileName, "%s", path);
    return strlen(path) < (size_t)cbCfgFileName ? RC_SUCCESS : RC_SUCCESS_WITH_INFO;
}

EXPORT short SQLGetEnvAttrW(void *hEnv, int Attribute, void *Value, int BufferLength,
                            int *StringLength)
{
    (void)Value;
    (void)BufferLength;
    env_t *e = as_env(hEnv);
    if (StringLength)
        *StringLength = 0;
    if (e == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&e->diag);
    diag_push(&e->diag, "HY092", -1, "[db2app] Environment attribute %d is not supported.",
              Attribute);
    return RC_ERROR;
}

/* ------------------------------------------------------------------------------------------ */
/* Connect, connection attributes, information, disconnect                                     */
/* ------------------------------------------------------------------------------------------ */

/* IfxSQLConnectADONETParams (IfxSQLConnectADONETParams.cs) and DB2SQLConnectADONETParams
 * (DB2SQLConnectADONETParams.cs): the same 168-byte layout; only the last field differs (an int in IBM.Data.Prireria,
 * pLibraryList in IBM.Data.DB2), and it is not read here. */
typedef struct {
    int32_t iSize;
    const uint16_t *pszConnStrIn;
    int32_t iTrace;              /* in -99999; out 0 = tracing stays off */
    int32_t iConnectTimeout;
    int32_t iServerCP;
    int32_t iIsolationLevel;
    int32_t iInXA;
    const char *pszDBMS;         /* out: ANSI DBMS name */
    const char *pCLISchema, *pSysSchema, *pDbName, *pTableType, *pSchemaList;
    int32_t iConvertToLong, iGraphic, iMapDate, iMapTime, iMapTimeStamp;
    uint8_t bConnStrPwdEncrypt;
    void *pARMCorrelator;
    int32_t iARMCorrelatorLength, iTrusted, iDB2Explain;
    const char *pszSessionTimeZone;
    uint8_t *pszPRDID;           /* out: 12-byte buffer */
    uint64_t iServerSupportBitMask1;
    intptr_t last;
} connect_params;
_Static_assert(offsetof(connect_params, pszDBMS) == 40, "pszDBMS");
_Static_assert(offsetof(connect_params, bConnStrPwdEncrypt) == 108, "bConnStrPwdEncrypt");
_Static_assert(offsetof(connect_params, pszPRDID) == 144, "pszPRDID");
_Static_assert(sizeof(connect_params) == 168, "connect params size");

/* IfxNmpSetiInfo / DB2NmpSetiInfo: client information, lengths in bytes of UTF-16. */
typedef struct {
    int32_t bitMask;
    int32_t ClientUserLen;
    const uint16_t *ClientUser;
    int32_t WkstnNameLen;
    const uint16_t *WkstnName;
    int32_t AccStrLen;
    const uint16_t *AccStr;
    int32_t ApplNameLen;
    const uint16_t *ApplName;
    int32_t PrgNameLen;
    const uint16_t *PrgName;
    int32_t PrgIdLen;
    const uint16_t *PrgId;
    int32_t ClientCorrelationTokenLen;
    const uint16_t *ClientCorrelationToken;
} seti_info;

/* Connection attribute numbers the code uses (Ifx32.cs SQL_ATTR, SQL_CLI). */
#define ATTR_AUTOCOMMIT 102
#define ATTR_TXN_ISOLATION 108
#define ATTR_ENLIST_IN_DTC 1207
#define ATTR_CONNECTION_DEAD 1209
#define ATTR_INFO_USERID 1281
#define ATTR_INFO_WRKSTNNAME 1282
#define ATTR_INFO_APPLNAME 1283
#define ATTR_INFO_ACCTSTR 1284
#define ATTR_INFO_PROGRAMID 2511
#define ATTR_INFO_PROGRAMNAME 2516
#define ATTR_INFO_CORRTOKEN 3024
#define ATTR_DECFLOAT_ROUNDING_MODE 2565

static conn_attr *attr_find(dbc_t *d, int id)
{
    for (conn_attr *a = d->attrs; a; a = a->next)
        if (a->id == id)
            return a;
    return NULL;
}

static conn_attr *attr_slot(dbc_t *d, int id)
{
    conn_attr *a = attr_find(d, id);
    if (a == NULL) {
        a = calloc(1, sizeof *a);
        if (a == NULL)
            return NULL;
        a->id = id;
        a->next = d->attrs;
        d->attrs = a;
    }
    free(a->bytes);
    a->bytes = NULL;
    a->nbytes = 0;
    a->is_int = 0;
    a->ival = 0;
    return a;
}

static void attr_set_bytes(dbc_t *d, int id, const void *p, int n)
{
    conn_attr *a = attr_slot(d, id);
    if (a == NULL || n < 0)
        return;
    a->bytes = malloc((size_t)n + 1);
    if (a->bytes == NULL)
        return;
    if (n > 0)
        memcpy(a->bytes, p, (size_t)n);
    a->nbytes = n;
}

static void store_seti(dbc_t *d, const seti_info *si)
{
    static const struct { size_t len, ptr; int id; } map[] = {
        { offsetof(seti_info, ClientUserLen), offsetof(seti_info, ClientUser), ATTR_INFO_USERID },
        { offsetof(seti_info, WkstnNameLen), offsetof(seti_info, WkstnName), ATTR_INFO_WRKSTNNAME },
        { offsetof(seti_info, AccStrLen), offsetof(seti_info, AccStr), ATTR_INFO_ACCTSTR },
        { offsetof(seti_info, ApplNameLen), offsetof(seti_info, ApplName), ATTR_INFO_APPLNAME },
        { offsetof(seti_info, PrgNameLen), offsetof(seti_info, PrgName), ATTR_INFO_PROGRAMNAME },
        { offsetof(seti_info, PrgIdLen), offsetof(seti_info, PrgId), ATTR_INFO_PROGRAMID },
        { offsetof(seti_info, ClientCorrelationTokenLen), offsetof(seti_info, ClientCorrelationToken),
          ATTR_INFO_CORRTOKEN },
    };
    for (size_t i = 0; i < sizeof map / sizeof map[0]; i++) {
        int32_t len = *(const int32_t *)((const char *)si + map[i].len);
        const void *ptr = *(const void *const *)((const char *)si + map[i].ptr);
        if (ptr != NULL && len >= 0)
            attr_set_bytes(d, map[i].id, ptr, len);
    }
}

/* Value of key (case-insensitive) in a "k=v;k=v" string, trimmed and unquoted; malloc'd. */
/* A server matches database names without regard to case, and the providers upper-case the name
 * they pass on; a SQLite file is found the same way: each part of the path that does not exist as
 * written is matched against its folder's entries ignoring case. Returns a malloc'ed path (the
 * one given when nothing matches, so that SQLite reports the missing file). */
static char *resolve_path_nocase(const char *given)
{
    if (access(given, F_OK) == 0)
        return strdup(given);
    size_t cap = strlen(given) + 2;
    char *out = calloc(1, cap), *copy = strdup(given), *save = NULL;
    if (out == NULL || copy == NULL) {
        free(out);
        free(copy);
        return strdup(given);
    }
    if (given[0] == '/')
        strcpy(out, "/");
    for (char *part = strtok_r(copy, "/", &save); part; part = strtok_r(NULL, "/", &save)) {
        size_t len = strlen(out);
        const char *dir = len ? out : ".";
        const char *found = part;
        DIR *dh = opendir(dir);
        struct dirent *ent = NULL;
        if (dh != NULL) {
            while ((ent = readdir(dh)) != NULL)
                if (strcmp(ent->d_name, part) == 0)
                    break;
            if (ent == NULL) {
                rewinddir(dh);
                while ((ent = readdir(dh)) != NULL)
                    if (strcasecmp(ent->d_name, part) == 0)
                        break;
            }
            if (ent != NULL)
                found = ent->d_name;
        }
        snprintf(out + len, cap - len, "%s%s", (len && out[len - 1] != '/') ? "/" : "", found);
        if (dh != NULL)
            closedir(dh);
    }
    free(copy);
    return out;
}

static char *connstr_value(const char *cs, const char *key)
{
    size_t klen = strlen(key);
    const char *p = cs;
    while (p && *p) {
        while (*p == ' ' || *p == ';')
            p++;
        const char *eq = strchr(p, '='), *end = strchr(p, ';');
        if (end == NULL)
            end = p + strlen(p);
        if (eq == NULL || eq > end) {
            p = end;
            continue;
        }
        const char *k = p, *ke = eq;
        while (ke > k && ke[-1] == ' ')
            ke--;
        if ((size_t)(ke - k) == klen && strncasecmp(k, key, klen) == 0) {
            const char *v = eq + 1, *ve = end;
            while (v < ve && *v == ' ')
                v++;
            while (ve > v && ve[-1] == ' ')
                ve--;
            if (ve - v >= 2 && (*v == '"' || *v == '\'') && ve[-1] == *v) {
                v++;
                ve--;
            }
            return strndup(v, (size_t)(ve - v));
        }
        p = end;
    }
    return NULL;
}

/* The catalog tables the programs select from (TestConn's ServerInfo.cs: SYSIBM.SYSTABLES for the
 * IBM.Data.DB2 server type, prireria.systables for the IBM.Data.Prireria one), and the table list behind CALL
 * SYSIBM.SQLTABLES: temporary views over sqlite_master. Two-part names with these schema names
 * are rewritten to the quoted one-part view names (see rewrite_sql). */
static const char *const catalog_views[] = {
    "CREATE TEMP VIEW IF NOT EXISTS \"SYSIBM.SYSTABLES\" AS SELECT name AS NAME, 'main' AS CREATOR,"
    " CASE type WHEN 'view' THEN 'V' ELSE 'T' END AS TYPE FROM main.sqlite_master"
    " WHERE type IN ('table','view')",
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSTABLES\" AS SELECT name AS tabname,"
    " 'main' AS owner, rowid AS tabid, CASE type WHEN 'view' THEN 'V' ELSE 'T' END AS tabtype"
    " FROM main.sqlite_master WHERE type IN ('table','view')",
    "CREATE TEMP VIEW IF NOT EXISTS \"SYSIBM.SQLTABLES\" AS SELECT CAST(NULL AS VARCHAR(128))"
    " AS TABLE_CAT, 'main' AS TABLE_SCHEM, name AS TABLE_NAME, CASE WHEN name LIKE 'sqlite!_%'"
    " ESCAPE '!' THEN 'SYSTEM TABLE' WHEN type = 'view' THEN 'VIEW' ELSE 'TABLE' END AS TABLE_TYPE,"
    " CAST(NULL AS VARCHAR(254)) AS REMARKS FROM main.sqlite_master WHERE type IN ('table','view')",
    /* The rest of the IBM.Data.Prireria catalog, behind IfxConnection.GetSchema (IfxMetaDataFactory.cs):
     * columns (coltype: the ODBC SQL type code of Ifx32.cs SQL_TYPE; collength: characters for
     * strings, precision for decimals, bytes otherwise; both from the declared type by the rules
     * of the result descriptors, catalog_functions); indexes with the column numbers of their
     * keys in part1..part16 (negative: descending); the rowid primary key (INTEGER PRIMARY KEY),
     * which SQLite keeps without an index, as the unique index <table>_pk; constraints P (primary
     * key) and U (unique), named as their index, and R (foreign key, <table>_fk<n>) with their
     * references (the primary key, or the unique key starting with the referenced column); the
     * database list of sysmaster:prireria.sysdatabases (an SQLite file is not an ANSI database).
     * SQLite keeps no privileges and has no procedures: those catalog tables have no rows. */
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSCOLUMNS\" AS SELECT m.rowid AS tabid, p.name AS"
    " colname, p.cid + 1 AS colno, db2app_coltype(p.type) AS coltype, db2app_collength(p.type) AS"
    " collength FROM main.sqlite_master m, pragma_table_info(m.name, 'main') p"
    " WHERE m.type IN ('table','view')",
#define IDX_PART(k, seq)                                                                         \
    ", (SELECT CASE x.\"desc\" WHEN 1 THEN -(x.cid + 1) ELSE x.cid + 1 END FROM"                  \
    " pragma_index_xinfo(il.name, 'main') x WHERE x.key = 1 AND x.cid >= 0 AND x.seqno = " #seq   \
    ") AS part" #k
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSINDEXES\" AS SELECT il.name AS idxname, m.rowid"
    " AS tabid, CASE il.\"unique\" WHEN 1 THEN 'U' ELSE 'D' END AS idxtype, il.origin AS origin,"
    " (SELECT i.rowid FROM main.sqlite_master i WHERE i.type = 'index' AND i.name = il.name) AS"
    " idxid" IDX_PART(1, 0) IDX_PART(2, 1) IDX_PART(3, 2) IDX_PART(4, 3) IDX_PART(5, 4)
    IDX_PART(6, 5) IDX_PART(7, 6) IDX_PART(8, 7) IDX_PART(9, 8) IDX_PART(10, 9) IDX_PART(11, 10)
    IDX_PART(12, 11) IDX_PART(13, 12) IDX_PART(14, 13) IDX_PART(15, 14) IDX_PART(16, 15)
    " FROM main.sqlite_master m, pragma_index_list(m.name, 'main') il WHERE m.type = 'table'"
    " UNION ALL SELECT m.name || '_pk', m.rowid, 'U', 'pk', -1000 * m.rowid, p.cid + 1, NULL, NULL,"
    " NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL"
    " FROM main.sqlite_master m, pragma_table_info(m.name, 'main') p WHERE m.type = 'table'"
    " AND p.pk = 1 AND NOT EXISTS (SELECT 1 FROM pragma_index_list(m.name, 'main')"
    " WHERE origin = 'pk')",
#undef IDX_PART
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSCONSTRAINTS\" AS SELECT i.idxid AS constrid,"
    " i.idxname AS constrname, i.tabid AS tabid, CASE i.origin WHEN 'pk' THEN 'P' ELSE 'U' END AS"
    " constrtype, i.idxname AS idxname FROM \"PRIRERIA.SYSINDEXES\" i WHERE i.origin IN ('pk', 'u')"
    " UNION ALL SELECT -(1000 * m.rowid + f.id + 1), m.name || '_fk' || (f.id + 1), m.rowid, 'R',"
    " NULL FROM main.sqlite_master m, pragma_foreign_key_list(m.name, 'main') f"
    " WHERE m.type = 'table' AND f.seq = 0",
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSREFERENCES\" AS SELECT -(1000 * m.rowid + f.id"
    " + 1) AS constrid, (SELECT k.constrid FROM \"PRIRERIA.SYSCONSTRAINTS\" k,"
    " \"PRIRERIA.SYSINDEXES\" i, main.sqlite_master pm WHERE pm.type = 'table' AND pm.name ="
    " f.\"table\" COLLATE NOCASE AND k.tabid = pm.rowid AND i.idxname = k.idxname AND"
    " (f.\"to\" IS NULL AND k.constrtype = 'P' OR i.part1 = (SELECT c.cid + 1 FROM"
    " pragma_table_info(pm.name, 'main') c WHERE c.name = f.\"to\" COLLATE NOCASE))"
    " ORDER BY k.constrtype LIMIT 1) AS \"primary\", (SELECT pm.rowid FROM main.sqlite_master pm"
    " WHERE pm.type = 'table' AND pm.name = f.\"table\" COLLATE NOCASE) AS ptabid"
    " FROM main.sqlite_master m, pragma_foreign_key_list(m.name, 'main') f"
    " WHERE m.type = 'table' AND f.seq = 0",
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSDATABASES\" AS SELECT file AS name, 0 AS is_ansi"
    " FROM pragma_database_list WHERE name <> 'temp'",
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSPROCEDURES\" AS SELECT NULL AS procid, NULL AS"
    " procname, NULL AS owner WHERE 0",
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSPROCCOLUMNS\" AS SELECT NULL AS procid, NULL AS"
    " paramname, NULL AS paramid, NULL AS paramtype, NULL AS paramlen WHERE 0",
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSTABAUTH\" AS SELECT NULL AS tabid, NULL AS"
    " grantor, NULL AS grantee, NULL AS tabauth WHERE 0",
    "CREATE TEMP VIEW IF NOT EXISTS \"PRIRERIA.SYSCOLAUTH\" AS SELECT NULL AS tabid, NULL AS colno,"
    " NULL AS grantor, NULL AS grantee, NULL AS colauth WHERE 0",
};

static int catalog_functions(sqlite3 *db);
static char *dsn_lookup(const char *alias);

/* SQLConnectADONET(hEnv, out hDbc, SetiInfo* or NULL, out pXADone, ref Params)
 * (IfxConnPool.Wrappers.cs:175-270). On failure the handle is still returned with its diagnostics; the
 * caller reads them and frees it. */
EXPORT short SQLConnectADONET(void *hEnv, void **phDbc, const seti_info *pSetiInfo,
                              void **pXADone, connect_params *P)
{
    env_t *e = as_env(hEnv);
    if (phDbc)
        *phDbc = NULL;
    if (pXADone)
        *pXADone = NULL;   /* no XA: the caller checks the pointer for zero */
    if (e == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&e->diag);
    if (phDbc == NULL || P == NULL) {
        diag_push(&e->diag, "HY009", -1, "[db2app] Invalid use of a null pointer.");
        return RC_ERROR;
    }
    dbc_t *d = calloc(1, sizeof *d);
    if (d == NULL) {
        diag_push(&e->diag, "HY001", -1, "[db2app] Memory allocation error.");
        return RC_ERROR;
    }
    d->magic = MAGIC_DBC;
    d->env = e;
    d->autocommit = 1;
    pthread_mutex_init(&d->lock, NULL);
    pthread_mutex_lock(&e->lock);
    d->next = e->dbcs;
    e->dbcs = d;
    pthread_mutex_unlock(&e->lock);
    *phDbc = d;

    P->iTrace = 0;
    char *cs = utf16_to_utf8(P->pszConnStrIn, -1);
    char *path = cs ? connstr_value(cs, "database") : NULL;
    if (path == NULL && cs)
        path = connstr_value(cs, "dsn");
    /* The connect timeout in effect: the one the provider put in the string (IfxConnPool.ConnectionString.cs
     * ConnectTimeout=), else the one passed in, else none (0). It is copied back into the pool
     * settings on success. */
    char *ct = cs ? connstr_value(cs, "ConnectTimeout") : NULL;
    if (ct != NULL)
        P->iConnectTimeout = (int32_t)atof(ct);
    else if (P->iConnectTimeout < 0)
        P->iConnectTimeout = 0;
    free(ct);
    /* An attachment to the server with no database (ATTACH=TRUE: IfxConnPool.Diagnostics.cs,
     * DB2ConnPool.Diagnostics.cs CreateDatabase / DropDatabase) opens an in-memory database. */
    ct = cs ? connstr_value(cs, "ATTACH") : NULL;
    int attach = ct != NULL && strcasecmp(ct, "TRUE") == 0 && (path == NULL || path[0] == 0);
    free(ct);
    free(cs);
    if (attach) {
        free(path);
        path = strdup(":memory:");
    }
    if (path == NULL || path[0] == 0) {
        free(path);
        diag_push(&d->diag, "08001", -1,
                  "[db2app] The connection string names no database (database=<SQLite file>).");
        return RC_ERROR;
    }
    char *entry = attach ? NULL : dsn_lookup(path);   /* a catalogued alias opens its database */
    char *found = attach ? strdup(path) : resolve_path_nocase(entry ? entry : path);
    free(entry);
    free(path);
    path = found;
    int rc = sqlite3_open_v2(path, &d->db,
                             SQLITE_OPEN_READWRITE | SQLITE_OPEN_FULLMUTEX, NULL);
    if (rc == SQLITE_OK)
        rc = catalog_functions(d->db);
    for (size_t i = 0; rc == SQLITE_OK && i < sizeof catalog_views / sizeof catalog_views[0]; i++)
        rc = sqlite3_exec(d->db, catalog_views[i], NULL, NULL, NULL);
    if (rc != SQLITE_OK) {
        diag_push(&d->diag, "08001", -(d->db ? sqlite3_extended_errcode(d->db) : rc),
                  "[SQLite] Cannot open database \"%s\": %s", path,
                  d->db ? sqlite3_errmsg(d->db) : sqlite3_errstr(rc));
        sqlite3_close_v2(d->db);
        d->db = NULL;
        free(path);
        return RC_ERROR;
    }
    d->dbname = path;

    /* The server code page is the database's text encoding. */
    sqlite3_stmt *st = NULL;
    P->iServerCP = 1208;
    if (sqlite3_prepare_v2(d->db, "PRAGMA encoding", -1, &st, NULL) == SQLITE_OK &&
        sqlite3_step(st) == SQLITE_ROW) {
        const char *enc = (const char *)sqlite3_column_text(st, 0);
        if (enc && strcasecmp(enc, "UTF-16le") == 0)
            P->iServerCP = 1202;
        else if (enc && strcasecmp(enc, "UTF-16be") == 0)
            P->iServerCP = 1200;
    }
    sqlite3_finalize(st);

    /* SQLite transactions are serializable (8); a level the caller asks for is kept and reported
     * back, since serializable satisfies each of them. */
    int iso = P->iIsolationLevel;
    d->isolation = (iso == 1 || iso == 2 || iso == 4 || iso == 8) ? iso : 8;
    P->iIsolationLevel = d->isolation;

    /* DBMS name: one the managed code maps to a server type it knows (IfxConnPool.Wrappers.cs
     * SetEServerType): "IDS..." for IBM.Data.Prireria, anything else is the UW type for IBM.Data.DB2. The version is
     * SQLite's, shaped "MM.mm.rrrr" as ServerMajorVersion/ServerMinorVersion parse it; it is also
     * the product id, which the provider keeps as the server version (GetPrdID). */
    int v = sqlite3_libversion_number();
    snprintf(d->dbms, sizeof d->dbms, "%s", e->layout == LAYOUT_PRIRERIA ? "IDS/SQLite" : "SQLite");
    snprintf(d->version, sizeof d->version, "%02d.%02d.%04d", (v / 1000000) % 100,
             (v / 1000) % 1000, v % 1000);
    P->pszDBMS = d->dbms;
    if (P->pszPRDID != NULL)
        snprintf((char *)P->pszPRDID, 12, "%.11s", d->version);
    P->iServerSupportBitMask1 = 1ull << 18;   /* CHAINING (IfxServerFeatures, DB2ServerFeatures) */
    if (pSetiInfo != NULL)
        store_seti(d, pSetiInfo);
    /* DECFLOAT values round half to even (dfp_round; DecimalFloatRoundingMode 0) from the start. */
    conn_attr *rm = attr_slot(d, ATTR_DECFLOAT_ROUNDING_MODE);
    if (rm)
        rm->is_int = 1;
    return RC_SUCCESS;
}

EXPORT short nmpSetSetiInfo(void *hDbc, const seti_info *pSetiInfo)
{
    dbc_t *d = as_dbc(hDbc);
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    if (pSetiInfo != NULL)
        store_seti(d, pSetiInfo);
    return RC_SUCCESS;
}

static int run_sql(dbc_t *d, diag_list *diag, const char *sql)
{
    int rc = sqlite3_exec(d->db, sql, NULL, NULL, NULL);
    if (rc != SQLITE_OK) {
        diag_sqlite(diag, d->db, rc);
        return RC_ERROR;
    }
    return RC_SUCCESS;
}

/* Ends the open transaction, if any (SQLEndTran; autocommit switched back on). */
static short end_tran(dbc_t *d, diag_list *diag, int rollback)
{
    if (d->db == NULL) {
        diag_push(diag, "08003", -1, "[db2app] The connection is not open.");
        return RC_ERROR;
    }
    if (sqlite3_get_autocommit(d->db))
        return RC_SUCCESS;
    return (short)run_sql(d, diag, rollback ? "ROLLBACK" : "COMMIT");
}

EXPORT short SQLSetConnectAttrW(void *hDbc, int Attribute, void *Value, int StringLength)
{
    dbc_t *d = as_dbc(hDbc);
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    intptr_t iv = (intptr_t)Value;
    switch (Attribute) {
    case ATTR_AUTOCOMMIT:
        /* Off: the next statement opens a transaction. On: an open one is committed. */
        if (iv != 0 && !d->autocommit && d->db != NULL && end_tran(d, &d->diag, 0) != RC_SUCCESS)
            return RC_ERROR;
        d->autocommit = iv != 0;
        return RC_SUCCESS;
    case ATTR_TXN_ISOLATION:
        if (iv != 1 && iv != 2 && iv != 4 && iv != 8) {
            diag_push(&d->diag, "HYC00", -1,
                      "[db2app] Isolation level %ld is not supported by SQLite.", (long)iv);
            return RC_ERROR;
        }
        d->isolation = (int)iv;
        return RC_SUCCESS;
    case ATTR_ENLIST_IN_DTC:
        if (Value != NULL) {
            diag_push(&d->diag, "HYC00", -1,
                      "[db2app] Distributed transactions are not supported.");
            return RC_ERROR;
        }
        return RC_SUCCESS;
    }
    if (StringLength <= -4) {
        conn_attr *a = attr_slot(d, Attribute);
        if (a) {
            a->is_int = 1;
            a->ival = iv;
        }
    } else if (StringLength == -3) {
        attr_set_bytes(d, Attribute, Value, Value ? (int)wlen(Value) * 2 : 0);
    } else {
        attr_set_bytes(d, Attribute, Value, Value ? StringLength : 0);
    }
    return RC_SUCCESS;
}

static short put_int_attr(void *Value, int BufferLength, int *StringLength, int v)
{
    (void)BufferLength;
    if (Value)
        *(int32_t *)Value = v;
    if (StringLength)
        *StringLength = 4;
    return RC_SUCCESS;
}

EXPORT short SQLGetConnectAttrW(void *hDbc, int Attribute, void *Value, int BufferLength,
                                int *StringLength)
{
    dbc_t *d = as_dbc(hDbc);
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    switch (Attribute) {
    case ATTR_AUTOCOMMIT:
        return put_int_attr(Value, BufferLength, StringLength, d->autocommit);
    case ATTR_TXN_ISOLATION:
        return put_int_attr(Value, BufferLength, StringLength, d->isolation);
    case ATTR_CONNECTION_DEAD:
        return put_int_attr(Value, BufferLength, StringLength, d->db == NULL);
    }
    conn_attr *a = attr_find(d, Attribute);
    if (a == NULL) {
        diag_push(&d->diag, "HY092", -1,
                  "[db2app] Connection attribute %d is not set and not supported.", Attribute);
        return RC_ERROR;
    }
    if (a->is_int)
        return put_int_attr(Value, BufferLength, StringLength, (int)a->ival);
    if (StringLength)
        *StringLength = a->nbytes;
    int n = a->nbytes, trunc = 0;
    if (Value != NULL && BufferLength >= 2) {
        if (n > BufferLength - 2) {
            n = (BufferLength - 2) & ~1;
            trunc = 1;
        }
        memcpy(Value, a->bytes, (size_t)n);
        memset((char *)Value + n, 0, 2);
    }
    if (trunc)
        diag_push(&d->diag, "01004", 0, "[db2app] String data, right truncated.");
    return trunc ? RC_SUCCESS_WITH_INFO : RC_SUCCESS;
}

/* SQLGetInfoW for a connection (IfxConnection.cs GetInfo): UTF-16 strings, length in bytes. */
EXPORT short SQLGetInfoW(void *hdbc, short fInfoType, void *rgbInfoValue, short cbInfoValueMax,
                         short *pcbInfoValue)
{
    dbc_t *d = as_dbc(hdbc);
    const char *s = NULL;
    Dl_info dli;
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    if (d->db == NULL) {
        diag_push(&d->diag, "08003", -1, "[db2app] The connection is not open.");
        return RC_ERROR;
    }
    switch (fInfoType) {
    case 2:   /* DATA_SOURCE_NAME */
    case 16:  /* DATABASE_NAME */
        s = d->dbname;
        break;
    case 6:   /* DRIVER_NAME: this library's file name */
        if (dladdr((void *)SQLGetInfoW, &dli) && dli.dli_fname) {
            s = strrchr(dli.dli_fname, '/');
            s = s ? s + 1 : dli.dli_fname;
        }
        break;
    case 17:  /* DBMS_NAME */
        s = d->dbms;
        break;
    case 18:  /* DBMS_VER */
        s = d->version;
        break;
    case 203: /* DBMS_FUNCTIONLVL: the SQLite library's own version */
        s = sqlite3_libversion();
        break;
    }
    if (s == NULL) {
        diag_push(&d->diag, "HY096", -1, "[db2app] Information type %d is not supported.",
                  fInfoType);
        return RC_ERROR;
    }
    long bytes = 0;
    int trunc = put_wstr(rgbInfoValue, cbInfoValueMax, s, &bytes);
    if (pcbInfoValue)
        *pcbInfoValue = (short)bytes;
    if (trunc) {
        diag_push(&d->diag, "01004", 0, "[db2app] String data, right truncated.");
        return RC_SUCCESS_WITH_INFO;
    }
    return RC_SUCCESS;
}

/* No gateway stands between the provider and the database: the level is this library's own,
 * and the gateway version is empty (IfxConnection.cs InternalOperation10/11). */
EXPORT short GetNegotiatedSQLAMADONET(void *hDbc, int *pSQLAMLevel)
{
    dbc_t *d = as_dbc(hDbc);
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    if (pSQLAMLevel)
        *pSQLAMLevel = SQLAM_LEVEL;
    return RC_SUCCESS;
}

EXPORT short GetGatewayVersionADONET(void *hDbc, char *pszGatewayVersion, int cbGatewayVersion)
{
    dbc_t *d = as_dbc(hDbc);
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    if (pszGatewayVersion != NULL && cbGatewayVersion > 0)
        pszGatewayVersion[0] = 0;
    return RC_SUCCESS;
}

static void stmt_release(stmt_t *s);

EXPORT short SQLDisconnect(void *hDbc)
{
    dbc_t *d = as_dbc(hDbc);
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    if (d->db == NULL) {
        diag_push(&d->diag, "08003", -1, "[db2app] The connection is not open.");
        return RC_ERROR;
    }
    pthread_mutex_lock(&d->lock);
    for (stmt_t *s = d->stmts; s; s = s->next)
        stmt_release(s);
    pthread_mutex_unlock(&d->lock);
    sqlite3_close_v2(d->db);   /* rolls back an open transaction */
    d->db = NULL;
    return RC_SUCCESS;
}

EXPORT short SQLEndTran(short HandleType, void *Handle, short CompletionType)
{
    if (HandleType == HT_DBC) {
        dbc_t *d = as_dbc(Handle);
        if (d == NULL)
            return RC_INVALID_HANDLE;
        diag_clear(&d->diag);
        return end_tran(d, &d->diag, CompletionType != 0);
    }
    if (HandleType == HT_ENV) {
        env_t *e = as_env(Handle);
        short rc = RC_SUCCESS;
        if (e == NULL)
            return RC_INVALID_HANDLE;
        diag_clear(&e->diag);
        pthread_mutex_lock(&e->lock);
        for (dbc_t *d = e->dbcs; d; d = d->next)
            if (d->db != NULL && end_tran(d, &e->diag, CompletionType != 0) != RC_SUCCESS)
                rc = RC_ERROR;
        pthread_mutex_unlock(&e->lock);
        return rc;
    }
    return RC_INVALID_HANDLE;
}

static void stmt_free(stmt_t *s);

EXPORT short SQLFreeHandle(short HandleType, void *Handle)
{
    if (HandleType == HT_STMT) {
        stmt_t *s = as_stmt(Handle);
        if (s == NULL)
            return RC_INVALID_HANDLE;
        stmt_free(s);
        return RC_SUCCESS;
    }
    if (HandleType == HT_DBC) {
        dbc_t *d = as_dbc(Handle);
        if (d == NULL)
            return RC_INVALID_HANDLE;
        if (d->db != NULL)
            SQLDisconnect(d);
        /* Statements the caller has not freed yet stay valid handles without a connection
         * (their SQLite statements went with the disconnect). */
        while (d->stmts) {
            stmt_t *s = d->stmts;
            d->stmts = s->next;
            s->next = NULL;
            s->dbc = NULL;
        }
        pthread_mutex_lock(&d->env->lock);
        for (dbc_t **pp = &d->env->dbcs; *pp; pp = &(*pp)->next)
            if (*pp == d) {
                *pp = d->next;
                break;
            }
        pthread_mutex_unlock(&d->env->lock);
        while (d->attrs) {
            conn_attr *a = d->attrs;
            d->attrs = a->next;
            free(a->bytes);
            free(a);
        }
        diag_clear(&d->diag);
        free(d->dbname);
        pthread_mutex_destroy(&d->lock);
        d->magic = 0;
        free(d);
        return RC_SUCCESS;
    }
    if (HandleType == HT_ENV) {
        env_t *e = as_env(Handle);
        if (e == NULL)
            return RC_INVALID_HANDLE;
        diag_clear(&e->diag);
        if (e->dbcs != NULL) {
            diag_push(&e->diag, "HY010", -1,
                      "[db2app] Function sequence error: connections of the environment are not freed.");
            return RC_ERROR;
        }
        pthread_mutex_destroy(&e->lock);
        e->magic = 0;
        free(e);
        return RC_SUCCESS;
    }
    return RC_INVALID_HANDLE;
}

/* ------------------------------------------------------------------------------------------ */
/* Diagnostics                                                                                 */
/* ------------------------------------------------------------------------------------------ */

/* SQLGetDiagRecADONET (Ifx32.cs:783-815): state buffer 12 bytes (5 UTF-16 characters + NUL),
 * message buffer msgChars UTF-16 characters; records 1..n, then NO_DATA. */
EXPORT short SQLGetDiagRecADONET(short HandleType, void *Handle, short RecNumber, uint16_t *szState,
                                 int *NativeError, uint16_t *MessageText, short BufferLength,
                                 short *TextLength, int *RowNumber)
{
    diag_list *dl = diag_of(HandleType, Handle);
    if (dl == NULL)
        return RC_INVALID_HANDLE;
    if (RecNumber < 1)
        return RC_ERROR;
    if (RecNumber > dl->n)
        return RC_NO_DATA;
    diag_rec *r = &dl->r[RecNumber - 1];
    if (szState) {
        for (int i = 0; i < 5; i++)
            szState[i] = (uint16_t)(unsigned char)r->state[i];
        szState[5] = 0;
    }
    if (NativeError)
        *NativeError = r->native;
    if (RowNumber)
        *RowNumber = r->row > 0 ? r->row : -1;
    long bytes = 0;
    int trunc = put_wstr(MessageText, (long)BufferLength * 2, r->msg, &bytes);
    if (TextLength)
        *TextLength = (short)(bytes / 2);
    return trunc ? RC_SUCCESS_WITH_INFO : RC_SUCCESS;
}

/* SQLGetDiagFieldW: the SQLCA (record 0, field 3037; DB2Connection.GetCAInfo) from the
 * first diagnostic record the handle keeps, or a clean one (SQLCODE 0, SQLSTATE 00000) when its
 * last call left none; the 136-byte layout of DB2SQLConnectADONETParams.cs sqlca as Mono marshals it
 * (CharSet.Auto: one byte a character). The connection-routing fields (CLIENT_SYSPLEX*,
 * DB232.cs GetDiagField) stay NO_DATA: no record carries them. */
EXPORT short SQLGetDiagFieldW(short fHandleType, void *hHandle, short iRecNumber,
                              short fDiagIdentifier, void *pDiagInfo, int cbDiagInfoMax,
                              int *pcbDiagInfo)
{
    diag_list *dl = diag_of(fHandleType, hHandle);
    if (pcbDiagInfo)
        *pcbDiagInfo = 0;
    if (dl == NULL)
        return RC_INVALID_HANDLE;
    if (fDiagIdentifier != 3037 || iRecNumber != 0 || pDiagInfo == NULL || cbDiagInfoMax < 136)
        return RC_NO_DATA;
    unsigned char *ca = pDiagInfo;
    const diag_rec *r = dl->n > 0 ? &dl->r[0] : NULL;
    int32_t size = 136, code = r ? r->native : 0;
    int16_t ml = r ? (int16_t)(strlen(r->msg) < 70 ? strlen(r->msg) : 70) : 0;
    memset(ca, 0, 136);
    memcpy(ca, "SQLCA   ", 8);                 /* sqlcaid */
    memcpy(ca + 8, &size, 4);                  /* sqlcabc */
    memcpy(ca + 12, &code, 4);                 /* sqlcode */
    memcpy(ca + 16, &ml, 2);                   /* sqlerrml, then sqlerrmc[70] */
    if (r)
        memcpy(ca + 18, r->msg, (size_t)ml);
    memcpy(ca + 131, r ? r->state : "00000", 5);   /* sqlstate */
    if (pcbDiagInfo)
        *pcbDiagInfo = 136;
    return RC_SUCCESS;
}

/* ------------------------------------------------------------------------------------------ */
/* The server's side of the SQL: rewrites for the forms SQLite lacks                           */
/* ------------------------------------------------------------------------------------------ */

typedef struct {
    char *p;
    size_t n, cap;
} sbuf;

static void sb_add(sbuf *b, const char *s, size_t n)
{
    if (b->n + n + 1 > b->cap) {
        size_t cap = (b->n + n + 1) * 2;
        char *p = realloc(b->p, cap);
        if (p == NULL)
            return;
        b->p = p;
        b->cap = cap;
    }
    memcpy(b->p + b->n, s, n);
    b->n += n;
    b->p[b->n] = 0;
}

static void sb_str(sbuf *b, const char *s) { sb_add(b, s, strlen(s)); }

enum tok_type { T_WORD, T_NUM, T_STR, T_QID, T_PUNCT, T_SPACE };

typedef struct {
    int type;
    size_t b, e;
} token;

static int word_char(int c)
{
    return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_' ||
           c == '$' || c == '#' || c == '@' || c >= 0x80;
}

/* Splits SQL into tokens; comments count as space. Returns the number of tokens. */
static size_t tokenize(const char *s, token **out)
{
    size_t n = 0, cap = 64, i = 0, len = strlen(s);
    token *t = malloc(cap * sizeof *t);
    while (t != NULL && i < len) {
        size_t b = i;
        int type;
        char c = s[i];
        if (c == ' ' || c == '\t' || c == '\r' || c == '\n' || c == '\f') {
            while (i < len && strchr(" \t\r\n\f", s[i]))
                i++;
            type = T_SPACE;
        } else if (c == '-' && s[i + 1] == '-') {
            while (i < len && s[i] != '\n')
                i++;
            type = T_SPACE;
        } else if (c == '/' && s[i + 1] == '*') {
            const char *e = strstr(s + i + 2, "*/");
            i = e ? (size_t)(e - s) + 2 : len;
            type = T_SPACE;
        } else if (c == '\'' || c == '"' || c == '`' || c == '[') {
            char close = c == '[' ? ']' : c;
            i++;
            while (i < len) {
                if (s[i] == close) {
                    if (close != ']' && s[i + 1] == close) {
                        i += 2;
                        continue;
                    }
                    i++;
                    break;
                }
                i++;
            }
            type = c == '\'' ? T_STR : T_QID;
        } else if ((c >= '0' && c <= '9') || (c == '.' && s[i + 1] >= '0' && s[i + 1] <= '9')) {
            while (i < len && (word_char((unsigned char)s[i]) || s[i] == '.'))
                i++;
            type = T_NUM;
        } else if (word_char((unsigned char)c)) {
            while (i < len && word_char((unsigned char)s[i]))
                i++;
            type = T_WORD;
        } else {
            i++;
            type = T_PUNCT;
        }
        if (n == cap) {
            token *nt = realloc(t, (cap *= 2) * sizeof *t);
            if (nt == NULL) {
                free(t);
                return *out = NULL, 0;
            }
            t = nt;
        }
        t[n].type = type;
        t[n].b = b;
        t[n].e = i;
        n++;
    }
    *out = t;
    return t ? n : 0;
}

static int tok_is(const char *s, const token *t, const char *word)
{
    size_t l = strlen(word);
    return t->type == T_WORD && t->e - t->b == l && strncasecmp(s + t->b, word, l) == 0;
}

static int tok_punct(const char *s, const token *t, char c)
{
    return t->type == T_PUNCT && s[t->b] == c;
}

/* Index of the next non-space token at or after i (n if none). */
static size_t next_sig(const token *t, size_t n, size_t i)
{
    while (i < n && t[i].type == T_SPACE)
        i++;
    return i;
}

/* The schema names of the catalog tables; a two-part name with one of them becomes the quoted
 * name of a temporary view made on connect (catalog_views), or stays unknown to SQLite. */
static int catalog_schema(const char *s, const token *t)
{
    return tok_is(s, t, "SYSIBM") || tok_is(s, t, "SYSCAT") || tok_is(s, t, "PRIRERIA") ||
           tok_is(s, t, "QSYS2");
}

static void sb_upper(sbuf *b, const char *s, size_t n)
{
    for (size_t i = 0; i < n; i++) {
        char c = s[i];
        if (c >= 'a' && c <= 'z')
            c = (char)(c - 'a' + 'A');
        sb_add(b, &c, 1);
    }
}

/* The catalog procedures behind IBM.Data.DB2's GetSchema (DB2MetaDataFactory.cs) and TestConn: CALL
 * SYSIBM.<procedure>(arguments) becomes a query with the result columns of the CLI catalog
 * function of that name, over the SYSIBM.SQLTABLES view and SQLite's pragmas. $k in a query is
 * argument k (see rewrite_sqltables). Schema, table and column arguments of SQLTABLES and
 * SQLCOLUMNS are LIKE patterns, the others names matched without regard to case (as SQLite
 * matches names); NULL matches all; catalog and options arguments are accepted and not applied
 * (a database is its only catalog). Names SQLite does not keep (primary and foreign key names,
 * remarks) are NULL; the rowid key of an INTEGER PRIMARY KEY has no index, so SQLSTATISTICS
 * does not list it. SQLite keeps no privileges and has no procedures: SQLCOLPRIVILEGES,
 * SQLTABLEPRIVILEGES, SQLPROCEDURES and SQLPROCEDURECOLS answer with their columns and no rows. */
#define CATALOG_TYPE_NAME(t)                                                                     \
    "CASE db2app_coltype(" t ") WHEN 5 THEN 'SMALLINT' WHEN 4 THEN 'INTEGER' WHEN -5 THEN"          \
    " 'BIGINT' WHEN 7 THEN 'REAL' WHEN 8 THEN 'DOUBLE' WHEN 3 THEN 'DECIMAL' WHEN 91 THEN 'DATE'"    \
    " WHEN 92 THEN 'TIME' WHEN 93 THEN 'TIMESTAMP' WHEN 1 THEN 'CHAR' WHEN 12 THEN 'VARCHAR'"       \
    " WHEN -3 THEN 'VARBINARY' WHEN -98 THEN 'BLOB' WHEN -99 THEN 'CLOB' WHEN -370 THEN 'XML'"      \
    " WHEN -360 THEN 'DECFLOAT' END"
/* The result columns of a procedure's parameters (SQLPROCEDURECOLS, SQLProcedureColumnsW). */
#define PROCEDURE_COLUMNS(schema, name)                                                          \
    "SELECT NULL AS PROCEDURE_CAT, " #schema " AS PROCEDURE_SCHEM, " #name " AS PROCEDURE_NAME,"   \
    " NULL AS COLUMN_NAME, NULL AS COLUMN_TYPE, NULL AS DATA_TYPE, NULL AS TYPE_NAME, NULL AS"     \
    " COLUMN_SIZE, NULL AS BUFFER_LENGTH, NULL AS DECIMAL_DIGITS, NULL AS NUM_PREC_RADIX, NULL AS" \
    " NULLABLE, NULL AS REMARKS, NULL AS COLUMN_DEF, NULL AS SQL_DATA_TYPE, NULL AS"               \
    " SQL_DATETIME_SUB, NULL AS CHAR_OCTET_LENGTH, NULL AS ORDINAL_POSITION, NULL AS IS_NULLABLE"
static const struct {
    const char *name;
    size_t nargs;
    const char *sql;
} catalog_procs[] = {
    { "SQLTABLES", 5,
      "SELECT TABLE_CAT, TABLE_SCHEM, TABLE_NAME, TABLE_TYPE, REMARKS FROM \"SYSIBM.SQLTABLES\""
      " WHERE ($2 IS NULL OR TABLE_SCHEM LIKE $2) AND ($3 IS NULL OR TABLE_NAME LIKE $3)"
      " AND ($4 IS NULL OR $4 = '' OR instr(',' || upper(replace(replace($4, '''', ''), ' ', ''))"
      " || ',', ',' || replace(TABLE_TYPE, ' ', '') || ',') > 0)"
      " AND coalesce($1, $5, 1) IS NOT NULL ORDER BY TABLE_TYPE, TABLE_SCHEM, TABLE_NAME" },
    /* COLUMN_SIZE: characters for strings and dates, precision for numbers (integers and
     * floats as IBM.Data.DB2's TypeMap sizes them), bytes for binary; BUFFER_LENGTH the bytes a value
     * travels in; strings travel as UTF-16 (CHAR_OCTET_LENGTH two bytes a character). */
    { "SQLCOLUMNS", 5,
      "SELECT CAST(NULL AS VARCHAR(128)) AS TABLE_CAT, 'main' AS TABLE_SCHEM, m.name AS TABLE_NAME,"
      " p.name AS COLUMN_NAME, db2app_coltype(p.type) AS DATA_TYPE, " CATALOG_TYPE_NAME("p.type")
      " AS TYPE_NAME, CASE db2app_coltype(p.type) WHEN 5 THEN 5 WHEN 4 THEN 10 WHEN -5 THEN 19"
      " WHEN 7 THEN 7 WHEN 8 THEN 15 ELSE db2app_collength(p.type) END AS COLUMN_SIZE,"
      " CASE WHEN db2app_coltype(p.type) IN"
      " (1, 12, -99) THEN 2 * db2app_collength(p.type) WHEN db2app_coltype(p.type) = 3 THEN"
      " db2app_collength(p.type) / 2 + 1 ELSE db2app_collength(p.type) END AS BUFFER_LENGTH,"
      " db2app_colscale(p.type) AS DECIMAL_DIGITS, CASE WHEN db2app_coltype(p.type) IN (5, 4, -5, 3)"
      " THEN 10 END AS NUM_PREC_RADIX, 1 - p.\"notnull\" AS NULLABLE, CAST(NULL AS VARCHAR(254)) AS"
      " REMARKS, p.dflt_value AS COLUMN_DEF, CASE WHEN db2app_coltype(p.type) IN (91, 92, 93) THEN 9"
      " ELSE db2app_coltype(p.type) END AS SQL_DATA_TYPE, CASE db2app_coltype(p.type) WHEN 91 THEN 1"
      " WHEN 92 THEN 2 WHEN 93 THEN 3 END AS SQL_DATETIME_SUB, CASE WHEN db2app_coltype(p.type) IN"
      " (1, 12, -99) THEN 2 * db2app_collength(p.type) WHEN db2app_coltype(p.type) IN (-3, -98) THEN"
      " db2app_collength(p.type) END AS CHAR_OCTET_LENGTH, p.cid + 1 AS ORDINAL_POSITION,"
      " CASE p.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE"
      " FROM main.sqlite_master m, pragma_table_info(m.name, 'main') p"
      " WHERE m.type IN ('table', 'view') AND ($2 IS NULL OR 'main' LIKE $2)"
      " AND ($3 IS NULL OR m.name LIKE $3) AND ($4 IS NULL OR p.name LIKE $4)"
      " AND coalesce($1, $5, 1) IS NOT NULL ORDER BY TABLE_SCHEM, TABLE_NAME, ORDINAL_POSITION" },
    { "SQLPRIMARYKEYS", 4,
      "SELECT CAST(NULL AS VARCHAR(128)) AS TABLE_CAT, 'main' AS TABLE_SCHEM, m.name AS TABLE_NAME,"
      " p.name AS COLUMN_NAME, p.pk AS KEY_SEQ, CAST(NULL AS VARCHAR(128)) AS PK_NAME"
      " FROM main.sqlite_master m, pragma_table_info(m.name, 'main') p"
      " WHERE m.type = 'table' AND p.pk > 0 AND ($2 IS NULL OR 'main' = $2 COLLATE NOCASE)"
      " AND ($3 IS NULL OR m.name = $3 COLLATE NOCASE) AND coalesce($1, $4, 1) IS NOT NULL"
      " ORDER BY TABLE_SCHEM, TABLE_NAME, KEY_SEQ" },
    /* Rules as the CLI codes them: 0 CASCADE, 1 RESTRICT, 2 SET NULL, 3 NO ACTION, 4 SET
     * DEFAULT; a reference without columns names the parent's primary key. */
    { "SQLFOREIGNKEYS", 7,
      "SELECT CAST(NULL AS VARCHAR(128)) AS PKTABLE_CAT, 'main' AS PKTABLE_SCHEM, f.\"table\" AS"
      " PKTABLE_NAME, coalesce(f.\"to\", (SELECT c.name FROM pragma_table_info(f.\"table\", 'main') c"
      " WHERE c.pk = f.seq + 1)) AS PKCOLUMN_NAME, CAST(NULL AS VARCHAR(128)) AS FKTABLE_CAT,"
      " 'main' AS FKTABLE_SCHEM, m.name AS FKTABLE_NAME, f.\"from\" AS FKCOLUMN_NAME, f.seq + 1 AS"
      " KEY_SEQ, CASE f.on_update WHEN 'CASCADE' THEN 0 WHEN 'RESTRICT' THEN 1 WHEN 'SET NULL' THEN 2"
      " WHEN 'NO ACTION' THEN 3 WHEN 'SET DEFAULT' THEN 4 END AS UPDATE_RULE, CASE f.on_delete WHEN"
      " 'CASCADE' THEN 0 WHEN 'RESTRICT' THEN 1 WHEN 'SET NULL' THEN 2 WHEN 'NO ACTION' THEN 3 WHEN"
      " 'SET DEFAULT' THEN 4 END AS DELETE_RULE, CAST(NULL AS VARCHAR(128)) AS FK_NAME,"
      " CAST(NULL AS VARCHAR(128)) AS PK_NAME FROM main.sqlite_master m,"
      " pragma_foreign_key_list(m.name, 'main') f WHERE m.type = 'table'"
      " AND ($2 IS NULL OR 'main' = $2 COLLATE NOCASE) AND ($3 IS NULL OR f.\"table\" = $3 COLLATE"
      " NOCASE) AND ($5 IS NULL OR 'main' = $5 COLLATE NOCASE) AND ($6 IS NULL OR m.name = $6"
      " COLLATE NOCASE) AND coalesce($1, $4, $7, 1) IS NOT NULL"
      " ORDER BY FKTABLE_SCHEM, FKTABLE_NAME, f.id, KEY_SEQ" },
    /* Argument 4: 0 unique indexes only, 1 all; argument 5 (quick or ensured statistics) is
     * accepted: SQLite keeps no statistics, so no statistics row and no cardinality. */
    { "SQLSTATISTICS", 6,
      "SELECT CAST(NULL AS VARCHAR(128)) AS TABLE_CAT, 'main' AS TABLE_SCHEM, m.name AS TABLE_NAME,"
      " 1 - il.\"unique\" AS NON_UNIQUE, CAST(NULL AS VARCHAR(128)) AS INDEX_QUALIFIER, il.name AS"
      " INDEX_NAME, 3 AS TYPE, x.seqno + 1 AS ORDINAL_POSITION, x.name AS COLUMN_NAME,"
      " CASE x.\"desc\" WHEN 1 THEN 'D' ELSE 'A' END AS ASC_OR_DESC, CAST(NULL AS INTEGER) AS"
      " CARDINALITY, CAST(NULL AS INTEGER) AS PAGES, CAST(NULL AS VARCHAR(128)) AS FILTER_CONDITION"
      " FROM main.sqlite_master m, pragma_index_list(m.name, 'main') il,"
      " pragma_index_xinfo(il.name, 'main') x WHERE m.type = 'table' AND x.key = 1"
      " AND ($2 IS NULL OR 'main' = $2 COLLATE NOCASE) AND ($3 IS NULL OR m.name = $3 COLLATE"
      " NOCASE) AND (coalesce($4, 1) <> 0 OR il.\"unique\" = 1) AND coalesce($1, $5, $6, 1) IS NOT"
      " NULL ORDER BY TABLE_SCHEM, TABLE_NAME, NON_UNIQUE, INDEX_NAME, ORDINAL_POSITION" },
    { "SQLPROCEDURES", 4,
      "SELECT NULL AS PROCEDURE_CAT, NULL AS PROCEDURE_SCHEM, NULL AS PROCEDURE_NAME, NULL AS"
      " NUM_INPUT_PARAMS, NULL AS NUM_OUTPUT_PARAMS, NULL AS NUM_RESULT_SETS, NULL AS REMARKS,"
      " NULL AS PROCEDURE_TYPE WHERE 0 AND coalesce($1, $2, $3, $4, 1) IS NOT NULL" },
    { "SQLPROCEDURECOLS", 5,
      PROCEDURE_COLUMNS(NULL, NULL) " WHERE 0 AND coalesce($1, $2, $3, $4, $5, 1) IS NOT NULL" },
    { "SQLTABLEPRIVILEGES", 4,
      "SELECT NULL AS TABLE_CAT, NULL AS TABLE_SCHEM, NULL AS TABLE_NAME, NULL AS GRANTOR, NULL AS"
      " GRANTEE, NULL AS PRIVILEGE, NULL AS IS_GRANTABLE WHERE 0"
      " AND coalesce($1, $2, $3, $4, 1) IS NOT NULL" },
    { "SQLCOLPRIVILEGES", 5,
      "SELECT NULL AS TABLE_CAT, NULL AS TABLE_SCHEM, NULL AS TABLE_NAME, NULL AS COLUMN_NAME, NULL"
      " AS GRANTOR, NULL AS GRANTEE, NULL AS PRIVILEGE, NULL AS IS_GRANTABLE WHERE 0"
      " AND coalesce($1, $2, $3, $4, $5, 1) IS NOT NULL" },
};
#undef CATALOG_TYPE_NAME

/* CALL SYSIBM.<procedure>(arguments) of catalog_procs: the query, with each $k replaced by
 * argument k as SQL text: NULL when empty, a ? marker as ?j (so it may be used more than once),
 * anything else in parentheses. Returns 0 if the text is not such a call. */
static int rewrite_sqltables(const char *s, const token *t, size_t n, sbuf *out)
{
    size_t i = next_sig(t, n, 0), args[9][2], na = 0, depth = 0, start, q = 0, p = 0;
    if (i >= n || !tok_is(s, &t[i], "CALL"))
        return 0;
    i = next_sig(t, n, i + 1);
    if (i >= n || !tok_is(s, &t[i], "SYSIBM"))
        return 0;
    i = next_sig(t, n, i + 1);
    if (i >= n || !tok_punct(s, &t[i], '.'))
        return 0;
    i = next_sig(t, n, i + 1);
    while (i < n && p < sizeof catalog_procs / sizeof catalog_procs[0] &&
           !tok_is(s, &t[i], catalog_procs[p].name))
        p++;
    if (i >= n || p == sizeof catalog_procs / sizeof catalog_procs[0])
        return 0;
    i = next_sig(t, n, i + 1);
    if (i >= n || !tok_punct(s, &t[i], '('))
        return 0;
    start = i + 1;
    for (i = start; i < n; i++) {
        if (tok_punct(s, &t[i], '('))
            depth++;
        else if (tok_punct(s, &t[i], ')') && depth > 0)
            depth--;
        else if ((tok_punct(s, &t[i], ',') || tok_punct(s, &t[i], ')')) && depth == 0) {
            if (na == catalog_procs[p].nargs)
                return 0;
            args[na][0] = start;
            args[na][1] = i;
            na++;
            start = i + 1;
            if (tok_punct(s, &t[i], ')'))
                break;
        }
    }
    if (na != catalog_procs[p].nargs || i >= n || next_sig(t, n, i + 1) < n)
        return 0;
    /* Each argument as SQL text; a ? marker becomes ?k so it may be used more than once. */
    char *a[9];
    for (size_t k = 0; k < na; k++) {
        sbuf ab = {0};
        size_t f = next_sig(t, n, args[k][0]);
        if (f >= args[k][1]) {
            sb_str(&ab, "NULL");
        } else if (tok_punct(s, &t[f], '?') && next_sig(t, n, f + 1) >= args[k][1]) {
            char num[16];
            snprintf(num, sizeof num, "?%zu", ++q);
            sb_str(&ab, num);
        } else {
            sb_str(&ab, "(");
            sb_add(&ab, s + t[args[k][0]].b, t[args[k][1] - 1].e - t[args[k][0]].b);
            sb_str(&ab, ")");
        }
        a[k] = ab.p;
    }
    for (const char *c = catalog_procs[p].sql; *c; c++) {
        if (*c == '$' && c[1] >= '1' && (size_t)(c[1] - '1') < na)
            sb_str(out, a[*++c - '1']);
        else
            sb_add(out, c, 1);
    }
    for (size_t k = 0; k < na; k++)
        free(a[k]);
    return 1;
}

/* SAVEPOINT name [UNIQUE] [ON ROLLBACK RETAIN CURSORS] [ON ROLLBACK RETAIN LOCKS] (SetSavepoint)
 * -> SAVEPOINT name: SQLite has neither clause (it keeps its locks to the end of the transaction)
 * and does not check UNIQUE. Returns 0 for any other text. */
static int rewrite_savepoint(const char *s, const token *t, size_t n, sbuf *out)
{
    static const char *const opt[] = { "UNIQUE", "ON", "ROLLBACK", "RETAIN", "CURSORS", "LOCKS" };
    size_t i = next_sig(t, n, 0), j = next_sig(t, n, i + 1), k, o;
    if (j >= n || !tok_is(s, &t[i], "SAVEPOINT"))
        return 0;
    for (k = next_sig(t, n, j + 1); k < n; k = next_sig(t, n, k + 1)) {
        for (o = 0; o < 6 && !tok_is(s, &t[k], opt[o]); o++)
            ;
        if (o == 6)
            return 0;
    }
    sb_add(out, s + t[i].b, t[j].e - t[i].b);
    return 1;
}

/* LOCK TABLE t IN SHARE|EXCLUSIVE MODE (IfxBulkCopyOptions.TableLock) -> DELETE FROM t WHERE 0:
 * SQLite locks the whole database, and a change takes its write lock (other connections wait to
 * write, not to read) to the end of the transaction, in autocommit the end of the statement.
 * Returns 0 for any other text. */
static int rewrite_lock_table(const char *s, const token *t, size_t n, sbuf *out)
{
    size_t i = next_sig(t, n, 0), j = next_sig(t, n, i + 1), k = j + 1, m;
    if (j >= n || !tok_is(s, &t[i], "LOCK") || !tok_is(s, &t[j], "TABLE"))
        return 0;
    while (k < n && !tok_is(s, &t[k], "IN"))
        k++;
    m = next_sig(t, n, k + 1);
    if (m >= n || (!tok_is(s, &t[m], "SHARE") && !tok_is(s, &t[m], "EXCLUSIVE")))
        return 0;
    m = next_sig(t, n, m + 1);
    if (m >= n || !tok_is(s, &t[m], "MODE") || next_sig(t, n, m + 1) < n)
        return 0;
    sb_str(out, "DELETE FROM ");
    sb_add(out, s + t[j + 1].b, t[k].b - t[j + 1].b);
    sb_str(out, " WHERE 0");
    return 1;
}

/* Rewrites the providers' SQL for SQLite; returns malloc'd UTF-8. The forms rewritten:
 *   FETCH FIRST [n] ROW|ROWS ONLY (also FETCH NEXT)   ->  LIMIT n   (TestConn's catalog query)
 *   SYSIBM.X, SYSCAT.X, PRIRERIA.X, QSYS2.X            ->  "SCHEMA.X" (temporary catalog views)
 *   CALL SYSIBM.SQLTABLES(...), SQLCOLUMNS(...) ...    ->  catalog queries (catalog_procs)
 *   SAVEPOINT s [UNIQUE] [ON ROLLBACK RETAIN ...]      ->  SAVEPOINT s (rewrite_savepoint)
 *   LOCK TABLE t IN SHARE|EXCLUSIVE MODE               ->  DELETE FROM t WHERE 0 (its write lock)
 *   db:PRIRERIA.X (another database's catalog)         ->  "PRIRERIA.X" (the connection's own)
 *   alias.keyword (a column named like a keyword)      ->  alias."keyword"
 * Strings, quoted identifiers and comments are left alone. */
static char *rewrite_sql(const char *s)
{
    token *t = NULL;
    size_t n = tokenize(s, &t);
    sbuf out = {0};
    sb_str(&out, "");
    if (t == NULL || rewrite_sqltables(s, t, n, &out) || rewrite_savepoint(s, t, n, &out) ||
        rewrite_lock_table(s, t, n, &out)) {
        free(t);
        return out.p;
    }
    for (size_t i = 0; i < n; i++) {
        if (tok_is(s, &t[i], "FETCH")) {
            size_t j = next_sig(t, n, i + 1), num = n;
            if (j < n && (tok_is(s, &t[j], "FIRST") || tok_is(s, &t[j], "NEXT"))) {
                j = next_sig(t, n, j + 1);
                if (j < n && t[j].type == T_NUM) {
                    num = j;
                    j = next_sig(t, n, j + 1);
                }
                if (j < n && (tok_is(s, &t[j], "ROW") || tok_is(s, &t[j], "ROWS"))) {
                    j = next_sig(t, n, j + 1);
                    if (j < n && tok_is(s, &t[j], "ONLY")) {
                        sb_str(&out, "LIMIT ");
                        if (num < n)
                            sb_add(&out, s + t[num].b, t[num].e - t[num].b);
                        else
                            sb_str(&out, "1");
                        i = j;
                        continue;
                    }
                }
            }
        }
        if (t[i].type == T_WORD && i + 2 < n && tok_punct(s, &t[i + 1], ':') &&
            catalog_schema(s, &t[i + 2])) {
            i++;   /* sysmaster:prireria.sysdatabases: the one database answers */
            continue;
        }
        if (t[i].type == T_WORD && i > 0 && tok_punct(s, &t[i - 1], '.') &&
            sqlite3_keyword_check(s + t[i].b, (int)(t[i].e - t[i].b))) {
            sb_str(&out, "\"");   /* r.primary (sysreferences) */
            sb_add(&out, s + t[i].b, t[i].e - t[i].b);
            sb_str(&out, "\"");
            continue;
        }
        if (catalog_schema(s, &t[i]) && (i == 0 || !tok_punct(s, &t[i - 1], '.'))) {
            size_t j = next_sig(t, n, i + 1);
            size_t k = j < n && tok_punct(s, &t[j], '.') ? next_sig(t, n, j + 1) : n;
            if (k < n && t[k].type == T_WORD) {
                sb_str(&out, "\"");
                sb_upper(&out, s + t[i].b, t[i].e - t[i].b);
                sb_str(&out, ".");
                sb_upper(&out, s + t[k].b, t[k].e - t[k].b);
                sb_str(&out, "\"");
                i = k;
                continue;
            }
        }
        sb_add(&out, s + t[i].b, t[i].e - t[i].b);
    }
    free(t);
    return out.p;
}

/* First keyword of a statement, upper-cased into buf. */
static void first_word(const char *s, char *buf, size_t cap)
{
    size_t k = 0;
    while (*s) {
        if (*s == '-' && s[1] == '-') {
            while (*s && *s != '\n')
                s++;
        } else if (*s == '/' && s[1] == '*') {
            const char *e = strstr(s + 2, "*/");
            s = e ? e + 2 : s + strlen(s);
        } else if (*s == '(' || strchr(" \t\r\n\f", *s)) {
            s++;
        } else {
            break;
        }
    }
    while (*s && word_char((unsigned char)*s) && k + 1 < cap) {
        char c = *s++;
        buf[k++] = (c >= 'a' && c <= 'z') ? (char)(c - 'a' + 'A') : c;
    }
    buf[k] = 0;
}

/* ------------------------------------------------------------------------------------------ */
/* Result description: DDHeader, DDValue, extension with the column names                      */
/* ------------------------------------------------------------------------------------------ */

/* DD type codes (DDTypes.cs); odd codes are the nullable forms, which every column of the output
 * DD uses (a NULL can come where the table says NOT NULL: outer joins); the column-info DD tells
 * NOT NULL (build_dd). */
#define DD_NINT4_LE 5
#define DD_NINT2_LE 9
#define DD_NFLT8_IEEE_LE 25
#define DD_NFLT4_IEEE_LE 31
#define DD_NDECIMAL 33
#define DD_NINT8_LE 47
#define DD_NDATE 57
#define DD_NTIME 59
#define DD_NTIMESTAMP 61
#define DD_NVBYTES 65
#define DD_NFCMIXED 85
#define DD_NVCMIXED 87
#define DD_NLOBBYTES 103
#define DD_NLOBCMIXED 109
#define DD_NXMLSTR_EXTENC 115
#define DD_NDECFLOAT 117

#define DRDA_TYPDEFNAM_INTEL 2   /* dates and times travel as ASCII (IfxDataBuffer.cs ReadDate) */

/* Extension mask bits (IfxDataDescriptor.cs SQLDDEXT_MASK1_*). */
#define EXT_NAME (1u << 0)
#define EXT_BASECOLUMNNAME (1u << 7)
#define EXT_BASETABLEORPROCNAME (1u << 9)
#define EXT_SCHEMA (1u << 10)
#define EXT_GENERATEDCOLUMN (1u << 12)
#define EXT_UPDATABLE (1u << 15)

static int has(const char *u, const char *w) { return strstr(u, w) != NULL; }

/* Chooses the DD type of a result column from its declared type, or, for an expression (no
 * declared type), from the storage class of its value in the first row. */
static void describe_col(col_t *c, const char *decl, int vtype, sqlite3_int64 ival)
{
    char u[96], unit = 0;
    int a = -1, b = -1;
    size_t k = 0;
    memset(c, 0, sizeof *c);
    c->kind = -1;
    if (decl != NULL) {
        for (; decl[k] && k + 1 < sizeof u; k++)
            u[k] = (decl[k] >= 'a' && decl[k] <= 'z') ? (char)(decl[k] - 'a' + 'A') : decl[k];
        u[k] = 0;
        const char *paren = strchr(u, '(');
        if (paren && sscanf(paren, "( %d , %d", &a, &b) < 2)
            sscanf(paren, "( %*d %c", &unit);   /* a LOB size may end in K, M or G */
        if (has(u, "DECFLOAT")) {
            c->kind = K_DECFLT;
            c->prec = a == 16 ? 16 : 34;
        } else if (has(u, "CLOB"))
            c->kind = K_CLOB;
        else if (has(u, "BLOB"))
            c->kind = K_BLOB;
        else if (has(u, "XML"))
            c->kind = K_XML;
        else if (has(u, "BIGINT") || has(u, "INT8"))
            c->kind = K_INT8;
        else if (has(u, "SMALLINT") || has(u, "TINYINT") || has(u, "INT2") || has(u, "BOOL"))
            c->kind = K_INT2;
        else if (has(u, "INT"))
            c->kind = K_INT4;
        else if ((has(u, "DEC") || has(u, "NUMERIC")) && a > 0) {
            c->kind = K_DEC;
            c->prec = a > 31 ? 31 : a;
            c->scale = b >= 0 ? (b > c->prec ? c->prec : b) : 0;
        } else if (has(u, "DEC") || has(u, "NUMERIC"))
            c->kind = -1;   /* no declared precision: typed from the value, as an expression */
        else if (has(u, "DOUBLE") || has(u, "FLOAT"))
            c->kind = K_FLT8;
        else if (has(u, "REAL"))
            c->kind = K_FLT4;
        else if (has(u, "TIMESTAMP") || has(u, "DATETIME"))
            c->kind = K_TS;
        else if (has(u, "DATE"))
            c->kind = K_DATE;
        else if (has(u, "TIME"))
            c->kind = K_TIME;
        else if (has(u, "BLOB") || has(u, "BINARY") || has(u, "BYTEA") || has(u, "BIT DATA"))
            c->kind = K_VARBIN;
        else if (has(u, "VARCHAR") || has(u, "VARYING") || has(u, "TEXT") || has(u, "CLOB") ||
                 has(u, "STRING") || has(u, "VARGRAPHIC"))
            c->kind = K_VARCHAR;
        else if (has(u, "CHAR") || has(u, "GRAPHIC")) {
            c->kind = K_CHAR;
            c->chars = a > 0 ? a : 1;
        }
    }
    if (c->kind < 0) {
        if (vtype == SQLITE_INTEGER)
            c->kind = (ival >= INT32_MIN && ival <= INT32_MAX) ? K_INT4 : K_INT8;
        else if (vtype == SQLITE_FLOAT)
            c->kind = K_FLT8;
        else if (vtype == SQLITE_BLOB)
            c->kind = K_VARBIN;
        else
            c->kind = K_VARCHAR;
    }
    switch (c->kind) {
    case K_INT2: c->ddtype = DD_NINT2_LE; c->ddlen = 2; break;
    case K_INT4: c->ddtype = DD_NINT4_LE; c->ddlen = 4; break;
    case K_INT8: c->ddtype = DD_NINT8_LE; c->ddlen = 8; break;
    case K_FLT4: c->ddtype = DD_NFLT4_IEEE_LE; c->ddlen = 4; break;
    case K_FLT8: c->ddtype = DD_NFLT8_IEEE_LE; c->ddlen = 8; break;
    case K_DEC:
        /* Precision and scale in bytes 2 and 3 (IfxDataDescriptor.cs GetPrecisionAndScale). */
        c->ddtype = DD_NDECIMAL;
        c->ddlen = ((uint32_t)c->prec << 16) | ((uint32_t)c->scale << 24);
        break;
    case K_DATE: c->ddtype = DD_NDATE; c->ddlen = 10; c->cp = 1208; break;
    case K_TIME: c->ddtype = DD_NTIME; c->ddlen = 8; c->cp = 1208; break;
    case K_TS: c->ddtype = DD_NTIMESTAMP; c->ddlen = 26; c->cp = 1208; break;
    case K_CHAR:
        if (c->chars > MAX_VARLEN / 2)
            c->chars = MAX_VARLEN / 2;
        c->ddtype = DD_NFCMIXED;
        c->ddlen = (uint32_t)c->chars * 2;
        c->cp = 1200;
        break;
    case K_VARCHAR:
        c->ddtype = DD_NVCMIXED;
        c->ddlen = (a > 0 && a <= MAX_VARLEN / 2) ? (uint32_t)a * 2 : MAX_VARLEN - 1;
        c->cp = 1200;
        break;
    case K_VARBIN:
        c->ddtype = DD_NVBYTES;
        c->ddlen = (a > 0 && a <= MAX_VARLEN) ? (uint32_t)a : MAX_VARLEN;
        break;
    case K_BLOB:
    case K_CLOB:
    case K_XML: {
        /* Values travel after a flag byte and an 8-byte big-endian length (IfxDataBuffer.cs
         * ReadLobOrXml): inline, or as a reference read later with SQLGetData. DDlen is the
         * declared size in bytes (CLOB: UTF-16 code units), at most 2 GB - 1. */
        double max = a > 0 ? (double)a * (unit == 'K' ? 1024.0 : unit == 'M' ? 1048576.0
                                           : unit == 'G' ? 1073741824.0 : 1.0) : 2147483647.0;
        if (c->kind == K_CLOB)
            max *= 2;
        c->ddtype = c->kind == K_BLOB ? DD_NLOBBYTES : c->kind == K_CLOB ? DD_NLOBCMIXED
                                                                         : DD_NXMLSTR_EXTENC;
        c->ddlen = max < 2147483647.0 ? (uint32_t)max : 2147483647u;
        c->cp = c->kind == K_CLOB ? 1200 : c->kind == K_XML ? 1208 : 0;
        c->extdta = 9;
        break;
    }
    case K_DECFLT:
        /* IEEE 754-2008 decimal64 / decimal128, densely packed, most significant byte first. */
        c->ddtype = DD_NDECFLOAT;
        c->ddlen = c->prec == 16 ? 8 : 16;
        break;
    }
}

/* db2app_coltype(declared type) and db2app_collength(declared type), for the catalog views: the
 * ODBC SQL type code (Ifx32.cs SQL_TYPE) and the length of a column described by describe_col. */
static void catalog_coltype(sqlite3_context *ctx, int argc, sqlite3_value **argv)
{
    static const int sql_type[] = { [K_INT2] = 5, [K_INT4] = 4, [K_INT8] = -5, [K_FLT4] = 7,
        [K_FLT8] = 8, [K_DEC] = 3, [K_DATE] = 91, [K_TIME] = 92, [K_TS] = 93, [K_CHAR] = 1,
        [K_VARCHAR] = 12, [K_VARBIN] = -3, [K_BLOB] = -98, [K_CLOB] = -99, [K_XML] = -370,
        [K_DECFLT] = -360 };
    col_t c;
    (void)argc;
    describe_col(&c, (const char *)sqlite3_value_text(argv[0]), SQLITE_TEXT, 0);
    if (sqlite3_user_data(ctx) == NULL)
        sqlite3_result_int(ctx, sql_type[c.kind]);
    else if (c.kind == K_DEC || c.kind == K_DECFLT)
        sqlite3_result_int(ctx, c.prec);
    else if (c.kind == K_CHAR)
        sqlite3_result_int(ctx, c.chars);
    else if (c.kind == K_VARCHAR || c.kind == K_CLOB)
        sqlite3_result_int64(ctx, c.ddlen / 2);
    else
        sqlite3_result_int64(ctx, c.ddlen);
}

/* db2app_colscale(declared type), for CALL SYSIBM.SQLCOLUMNS: the scale of a decimal, 0 for the
 * integers, NULL for the other kinds. */
static void catalog_colscale(sqlite3_context *ctx, int argc, sqlite3_value **argv)
{
    col_t c;
    (void)argc;
    describe_col(&c, (const char *)sqlite3_value_text(argv[0]), SQLITE_TEXT, 0);
    if (c.kind == K_DEC || c.kind == K_INT2 || c.kind == K_INT4 || c.kind == K_INT8)
        sqlite3_result_int(ctx, c.scale);
    else
        sqlite3_result_null(ctx);
}

static int catalog_functions(sqlite3 *db)
{
    static int length = 1;
    int rc = sqlite3_create_function(db, "db2app_coltype", 1, SQLITE_UTF8 | SQLITE_DETERMINISTIC,
                                     NULL, catalog_coltype, NULL, NULL);
    if (rc == SQLITE_OK)
        rc = sqlite3_create_function(db, "db2app_collength", 1, SQLITE_UTF8 | SQLITE_DETERMINISTIC,
                                     &length, catalog_coltype, NULL, NULL);
    if (rc == SQLITE_OK)
        rc = sqlite3_create_function(db, "db2app_colscale", 1, SQLITE_UTF8 | SQLITE_DETERMINISTIC,
                                     NULL, catalog_colscale, NULL, NULL);
    return rc;
}

/* Bytes a column can take in a row: null byte, length prefix, data. */
static size_t col_max_bytes(const col_t *c)
{
    switch (c->kind) {
    case K_DEC:
        return 1 + (size_t)c->prec / 2 + 1;
    case K_VARCHAR:
    case K_VARBIN:
        return 1 + 2 + c->ddlen;
    case K_BLOB:
    case K_CLOB:
    case K_XML:
        return 1 + 9 + 8;   /* flag, length, reference; inline data is reserved as it comes */
    }
    return 1 + c->ddlen;
}

static void put16(unsigned char *p, uint16_t v) { memcpy(p, &v, 2); }
static void put32(unsigned char *p, uint32_t v) { memcpy(p, &v, 4); }
static void put64(unsigned char *p, uint64_t v) { memcpy(p, &v, 8); }

/* Appends a string field of the extension data area: u16 byte length, UTF-16BE bytes (at most
 * 128 characters, the managed reader's 256-byte scratch). */
static size_t ext_put_name(unsigned char *p, const char *utf8)
{
    size_t units = 0;
    uint16_t *w = utf8_to_utf16(utf8, strlen(utf8), &units);
    if (w == NULL)
        units = 0;
    if (units > 128)
        units = 128;
    if (p) {
        put16(p, (uint16_t)(units * 2));
        for (size_t i = 0; i < units; i++) {
            p[2 + 2 * i] = (unsigned char)(w[i] >> 8);
            p[3 + 2 * i] = (unsigned char)(w[i] & 0xFF);
        }
    }
    free(w);
    return 2 + units * 2;
}

/* The column's extension entry; with p NULL only its size. Name always; base column, table and
 * schema (and the updatable flag) when SQLite knows the column's origin; an AUTOINCREMENT column
 * as generated by default (IfxDataDescriptor.cs SQLDDEXT_GENERATED_IDENTITY_DFT: auto-increment,
 * still writable). */
static size_t ext_col(unsigned char *p, sqlite3_stmt *st, int i, const col_t *c)
{
    const char *name = sqlite3_column_name(st, i);
    const char *bcol = sqlite3_column_origin_name(st, i);
    const char *btab = sqlite3_column_table_name(st, i);
    const char *bdb = sqlite3_column_database_name(st, i);
    uint32_t mask = EXT_NAME;
    size_t n = 4;
    n += ext_put_name(p ? p + n : NULL, name ? name : "");
    if (c->autoinc) {
        mask |= EXT_GENERATEDCOLUMN;
        if (p)
            put16(p + n, 4);
        n += 2;
    }
    if (bcol && btab && bdb) {
        mask |= EXT_BASECOLUMNNAME | EXT_BASETABLEORPROCNAME | EXT_SCHEMA | EXT_UPDATABLE;
        n += ext_put_name(p ? p + n : NULL, bcol);
        n += ext_put_name(p ? p + n : NULL, btab);
        n += ext_put_name(p ? p + n : NULL, bdb);
    }
    if (p)
        put32(p, mask);
    return (n + 3) & ~(size_t)3;
}

/* Builds the statement's DD block and extension (IfxDataDescriptor.cs FillDDInfo):
 *   DDHeader: 80 bytes (IBM.Data.Prireria, with pad1 at +16) or 72 (IBM.Data.DB2), then ncols DDValues of 24 bytes.
 *   Extension (DDExtHeader): +0 pDataArea, +8 keyType 0, +12 describeCP 1200, +16 reserved,
 *   +20 int offset[ncols] (the managed reader takes the array at SizeOf(DDExtHeader) - 4, with
 *   SizeOf 24), then the data area with one 4-byte aligned entry per column.
 *   The column-info DD follows the output DD in the same block, alike but for the nullable bit:
 *   clear for a NOT NULL column. The rows keep the null indicator of the output DD's types. */
static int build_dd(stmt_t *s)
{
    int layout = s->dbc->env->layout;
    size_t hs = layout == LAYOUT_DB2 ? 72 : 80, f = layout == LAYOUT_DB2 ? 16 : 24;
    size_t area = 0, maxrow = 2;
    free(s->dd);
    free(s->ext);
    s->dd = NULL;
    s->ext = NULL;
    for (int i = 0; i < s->ncols; i++) {
        area += ext_col(NULL, s->st, i, &s->cols[i]);
        maxrow += col_max_bytes(&s->cols[i]);
    }
    size_t exthead = 20 + 4 * (size_t)s->ncols;
    exthead = (exthead + 7) & ~(size_t)7;
    s->dd = calloc(2, hs + 24 * (size_t)s->ncols);
    s->ext = calloc(1, exthead + area);
    if (s->dd == NULL || s->ext == NULL)
        return -1;
    unsigned char *dd = s->dd, *ext = s->ext, *data = ext + exthead;
    memcpy(dd, "SQLDDHDR", 8);
    memcpy(dd + 8, &s->ext, sizeof(void *));
    put64(dd + f, maxrow);                      /* maxRowSize */
    put32(dd + f + 8, (uint32_t)s->ncols);      /* numAllocVals */
    put32(dd + f + 12, (uint32_t)s->ncols);     /* numVals */
    put32(dd + f + 32, SQLAM_LEVEL);            /* sqlam */
    put32(dd + f + 40, DRDA_TYPDEFNAM_INTEL);   /* typDefNam */
    put16(dd + f + 48, 1200);                   /* codepage */
    put16(dd + f + 50, 1208);                   /* singleByteCP */
    put16(dd + f + 52, 1200);                   /* doubleByteCP */
    put16(dd + f + 54, 1208);                   /* xmlCP */
    memcpy(ext, &data, sizeof(void *));
    put32(ext + 8, 0);                          /* keyType: no key columns */
    put32(ext + 12, 1200);                      /* describeCP */
    size_t off = 0;
    for (int i = 0; i < s->ncols; i++) {
        unsigned char *v = dd + hs + 24 * (size_t)i;
        put32(v + 4, s->cols[i].ddlen);
        put16(v + 8, s->cols[i].ddtype);
        put16(v + 10, s->cols[i].cp);
        put16(v + 12, s->cols[i].extdta);
        put32(ext + 20 + 4 * (size_t)i, (uint32_t)off);
        off += ext_col(data + off, s->st, i, &s->cols[i]);
    }
    s->colinfo = dd + hs + 24 * (size_t)s->ncols;
    memcpy(s->colinfo, dd, hs + 24 * (size_t)s->ncols);
    for (int i = 0; i < s->ncols; i++)
        if (s->cols[i].notnull)
            put16(s->colinfo + hs + 24 * (size_t)i + 8, s->cols[i].ddtype & ~1);
    return 0;
}

/* Whether each row of st is read from table rows as they are: a program with one ResultRow and
 * no outer join, aggregate, subroutine (a scalar subquery) or co-routine. SQLite names a column's
 * table in those forms too, where the column can be NULL though declared NOT NULL. */
static int plain_read(sqlite3_stmt *st)
{
    static const char *const ops[] = { "NullRow", "IfNullRow", "AggStep", "AggStep1", "AggValue",
                                       "BeginSubrtn", "Gosub", "Yield", "OpenEphemeral" };
    sqlite3_stmt *e = NULL;
    int results = 0, other = 0;
    char *sql = sqlite3_mprintf("EXPLAIN %s", sqlite3_sql(st));
    if (sql && sqlite3_prepare_v2(sqlite3_db_handle(st), sql, -1, &e, NULL) == SQLITE_OK)
        while (!other && sqlite3_step(e) == SQLITE_ROW) {
            const char *op = (const char *)sqlite3_column_text(e, 1);
            results += op && strcmp(op, "ResultRow") == 0;
            for (size_t k = 0; op && k < sizeof ops / sizeof ops[0]; k++)
                other |= strcmp(op, ops[k]) == 0;
        }
    sqlite3_finalize(e);
    sqlite3_free(sql);
    return results == 1 && !other;
}

/* Describes the current result of s->st: its columns (from the first row when s->has_row) and
 * the DD block. */
static int describe(stmt_t *s)
{
    /* a keyset cursor's statement ends with the hidden rowid column (scroll_keyset) */
    s->ncols = sqlite3_column_count(s->st) - (s->st == s->first ? s->first_hidden : 0);
    free(s->cols);
    s->cols = calloc((size_t)(s->ncols ? s->ncols : 1), sizeof(col_t));
    if (s->cols == NULL)
        return -1;
    for (int i = 0; i < s->ncols; i++)
        describe_col(&s->cols[i], sqlite3_column_decltype(s->st, i),
                     s->has_row ? sqlite3_column_type(s->st, i) : SQLITE_NULL,
                     s->has_row ? sqlite3_column_int64(s->st, i) : 0);
    /* NOT NULL and AUTOINCREMENT of the columns read from a table as they are */
    for (int i = 0, plain = -1; i < s->ncols; i++) {
        const char *tab = sqlite3_column_table_name(s->st, i);
        int nn = 0, pk = 0, ai = 0;
        if (tab && sqlite3_table_column_metadata(sqlite3_db_handle(s->st),
                                                 sqlite3_column_database_name(s->st, i), tab,
                                                 sqlite3_column_origin_name(s->st, i), NULL, NULL,
                                                 &nn, &pk, &ai) == SQLITE_OK &&
            (nn || ai) && (plain < 0 ? (plain = plain_read(s->st)) : plain)) {
            s->cols[i].notnull = 1;   /* AUTOINCREMENT: the rowid, never NULL */
            s->cols[i].autoinc = ai;
        }
    }
    if (s->ncols == 0) {
        free(s->dd);
        free(s->ext);
        s->dd = s->ext = NULL;
        return 0;
    }
    return build_dd(s);
}

/* SQLLatchStmtAndGetDDsADONET(hStmt, flags, out pStmtInfo, out pOutputDD, out pColInfoDD,
 * out pParamInfoDD, out cursorName) (IfxDataReader.cs SetDataDescriptors, IfxDataBuffer.cs
 * Fetch, IfxCommandBuilder.cs:359). Everything, names included, is in the output descriptor; a
 * COLINFO request (flag 2) gets the column-info descriptor (build_dd: NOT NULL told), which the
 * readers' schema and the command builder (IfxCommand.ReaderColumnDDInfo) read; the
 * parameter-info slot stays NULL. The
 * statement stays latched until SQLUnlatchStmtADONET(pStmtInfo). */
EXPORT short SQLLatchStmtAndGetDDsADONET(void *hStmt, int flags, void **pStmtInfo,
                                         void **pOutputDD, void **pColInfoDD,
                                         void **pParamInfoDD, char **ppszCursorName)
{
    stmt_t *s = as_stmt(hStmt);
    if (pStmtInfo)
        *pStmtInfo = NULL;
    if (pOutputDD)
        *pOutputDD = NULL;
    if (pColInfoDD)
        *pColInfoDD = NULL;
    if (pParamInfoDD)
        *pParamInfoDD = NULL;
    if (ppszCursorName)
        *ppszCursorName = NULL;
    if (s == NULL)
        return RC_INVALID_HANDLE;
    pthread_mutex_lock(&s->latch);
    if (pStmtInfo)
        *pStmtInfo = s;
    if ((flags & 1) && pOutputDD && s->ncols > 0)
        *pOutputDD = s->dd;
    if ((flags & 2) && pColInfoDD && s->ncols > 0)
        *pColInfoDD = s->colinfo;   /* COLINFO (the command builder reads it too) */
    return RC_SUCCESS;
}

EXPORT short SQLUnlatchStmtADONET(void *pStmtInfo)
{
    stmt_t *s = as_stmt(pStmtInfo);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    pthread_mutex_unlock(&s->latch);
    return RC_SUCCESS;
}

/* ------------------------------------------------------------------------------------------ */
/* Rows in the format IfxDataBuffer decodes                                                    */
/* ------------------------------------------------------------------------------------------ */

/* Date and time text as SQLite keeps it ("YYYY-MM-DD", "YYYY-MM-DD HH:MM:SS.fff", "HH:MM:SS")
 * or in the ISO/IBM forms ("YYYY-MM-DD-HH.MM.SS.ffffff", "HH.MM.SS"). Returns a bit set: 1 date,
 * 2 time; 0 if the text is no date or time. frac gets six digits. */
static int parse_dt(const char *s, int *Y, int *M, int *D, int *h, int *m, int *sec, char frac[7])
{
    int got = 0, n = 0;
    *Y = *M = *D = 1;
    *h = *m = *sec = 0;
    memcpy(frac, "000000", 7);
    while (*s == ' ')
        s++;
    if (sscanf(s, "%4d-%2d-%2d%n", Y, M, D, &n) == 3 && n == 10) {
        if (*M < 1 || *M > 12 || *D < 1 || *D > 31)
            return 0;
        got |= 1;
        s += 10;
        if (*s == ' ' || *s == 'T' || *s == '-')
            s++;
        else if (*s == 0)
            return got;
        else
            return 0;
    }
    n = 0;
    if (sscanf(s, "%2d%*[:.]%2d%n", h, m, &n) == 2 && n == 5) {
        s += 5;
        if ((*s == ':' || *s == '.') && s[1] >= '0' && s[1] <= '9' && s[2] >= '0' && s[2] <= '9') {
            *sec = (s[1] - '0') * 10 + (s[2] - '0');
            s += 3;
            if (*s == '.' || *s == ',') {
                s++;
                for (int k = 0; k < 6 && *s >= '0' && *s <= '9'; k++)
                    frac[k] = *s++;
                while (*s >= '0' && *s <= '9')
                    s++;
            }
        }
        if (*h > 24 || *m > 59 || *sec > 60)
            return 0;
        while (*s == ' ')
            s++;
        if (*s != 0 && *s != 'Z' && *s != '+' && *s != '-')
            return 0;
        got |= 2;
    } else if (*s != 0) {
        return 0;
    }
    return got;
}

/* Decimal digits of a value for DECIMAL(p,s): exactly p digits (p-s integer, s fraction), no
 * point; fraction digits beyond s are cut off as on assignment. Returns 0, or an SQLSTATE. */
static const char *dec_digits(sqlite3_stmt *st, int i, int p, int sc, char *digits, int *neg)
{
    char txt[512];
    const char *v;
    int t = sqlite3_column_type(st, i);
    if (t == SQLITE_FLOAT) {
        snprintf(txt, sizeof txt, "%.*f", sc, sqlite3_column_double(st, i));
        v = txt;
    } else if (t == SQLITE_INTEGER) {
        snprintf(txt, sizeof txt, "%lld", (long long)sqlite3_column_int64(st, i));
        v = txt;
    } else if (t == SQLITE_TEXT) {
        v = (const char *)sqlite3_column_text(st, i);
        if (strpbrk(v, "eE")) {
            char *end;
            double d = strtod(v, &end);
            if (end == v)
                return "22018";
            snprintf(txt, sizeof txt, "%.*f", sc, d);
            v = txt;
        }
    } else {
        return "22018";
    }
    while (*v == ' ')
        v++;
    *neg = 0;
    if (*v == '-' || *v == '+')
        *neg = *v++ == '-';
    const char *ib = v;
    while (*v >= '0' && *v <= '9')
        v++;
    const char *ie = v, *fb = v, *fe = v;
    if (*v == '.') {
        fb = ++v;
        while (*v >= '0' && *v <= '9')
            v++;
        fe = v;
    }
    while (*v == ' ')
        v++;
    if (*v != 0 || (ie == ib && fe == fb))
        return "22018";
    while (ib < ie && *ib == '0')
        ib++;
    if (ie - ib > p - sc)
        return "22003";
    int k = 0;
    for (int z = 0; z < (p - sc) - (int)(ie - ib); z++)
        digits[k++] = '0';
    for (const char *c = ib; c < ie; c++)
        digits[k++] = *c;
    for (int f = 0; f < sc; f++)
        digits[k++] = (fb + f < fe) ? fb[f] : '0';
    digits[k] = 0;
    if (strspn(digits, "0") == (size_t)k)
        *neg = 0;
    return NULL;
}

static void swap16(unsigned char *dst, const unsigned char *src, size_t n)
{
    for (size_t i = 0; i + 1 < n; i += 2) {
        dst[i] = src[i + 1];
        dst[i + 1] = src[i];
    }
}

/* ---- Decimal floating point: IEEE 754-2008 decimal64 / decimal128 interchange formats ----
 * (DECFLOAT columns and the DECIMAL64/128 C types). Bytes most significant first: sign bit,
 * 5-bit combination field, exponent continuation (8 / 12 bits), then the trailing digits in
 * 10-bit densely packed declets (5 / 11 of them); 16 / 34 coefficient digits, bias 398 / 6176. */
typedef struct {
    int neg;
    int special;        /* 0 finite, 1 Infinity, 2 NaN, 3 sNaN */
    char digits[400];   /* ASCII coefficient digits, most significant first, "0" for zero */
    int exp;            /* value = digits * 10^exp */
} decflt;

static void dfp_format(int bytes, int *digits, int *ebits, int *bias)
{
    *digits = bytes == 8 ? 16 : 34;
    *ebits = bytes == 8 ? 8 : 12;
    *bias = bytes == 8 ? 398 : 6176;
}

static unsigned get_bits(const unsigned char *b, int start, int count)
{
    unsigned v = 0;
    for (int i = start; i < start + count; i++)
        v = (v << 1) | ((b[i / 8] >> (7 - i % 8)) & 1u);
    return v;
}

static void set_bits(unsigned char *b, int start, int count, unsigned v)
{
    for (int i = start + count - 1; i >= start; i--, v >>= 1)
        b[i / 8] = (unsigned char)((b[i / 8] & ~(0x80 >> (i % 8))) | ((v & 1u) << (7 - i % 8)));
}

/* Three digits to a declet (bits p q r s t u v w x y, p the most significant). */
static unsigned dpd_encode3(unsigned a, unsigned b, unsigned c)
{
    unsigned big = (a > 7) << 2 | (b > 7) << 1 | (c > 7);
    unsigned y = c & 1, u = b & 1, r = a & 1;
    switch (big) {
    case 0: return a << 7 | b << 4 | c;
    case 1: return a << 7 | b << 4 | 0x8 | y;
    case 2: return a << 7 | (c >> 1) << 5 | u << 4 | 0xA | y;
    case 3: return a << 7 | 2 << 5 | u << 4 | 0xE | y;
    case 4: return (c >> 1) << 8 | r << 7 | b << 4 | 0xC | y;
    case 5: return (b >> 1) << 8 | r << 7 | 1 << 5 | u << 4 | 0xE | y;
    case 6: return (c >> 1) << 8 | r << 7 | u << 4 | 0xE | y;
    }
    return r << 7 | 3 << 5 | u << 4 | 0xE | y;
}

static void dpd_decode3(unsigned d, char *out)
{
    unsigned pqr = d >> 7, pq = d >> 8, r = (d >> 7) & 1, st = (d >> 5) & 3, stu = (d >> 4) & 7;
    unsigned u = (d >> 4) & 1, v = (d >> 3) & 1, wx = (d >> 1) & 3, y = d & 1;
    unsigned a, b, c;
    if (!v) {
        a = pqr; b = stu; c = d & 7;
    } else if (wx == 0) {
        a = pqr; b = stu; c = 8 + y;
    } else if (wx == 1) {
        a = pqr; b = 8 + u; c = st << 1 | y;
    } else if (wx == 2) {
        a = 8 + r; b = stu; c = pq << 1 | y;
    } else if (st == 0) {
        a = 8 + r; b = 8 + u; c = pq << 1 | y;
    } else if (st == 1) {
        a = 8 + r; b = pq << 1 | u; c = 8 + y;
    } else if (st == 2) {
        a = pqr; b = 8 + u; c = 8 + y;
    } else {
        a = 8 + r; b = 8 + u; c = 8 + y;
    }
    out[0] = (char)('0' + a);
    out[1] = (char)('0' + b);
    out[2] = (char)('0' + c);
}

static void dfp_strip(decflt *v)
{
    size_t z = strspn(v->digits, "0"), n = strlen(v->digits);
    if (z == n)
        z = n - 1;
    memmove(v->digits, v->digits + z, n - z + 1);
}

/* Rounds the coefficient to at most `digits` digits, half to even. */
static void dfp_round(decflt *v, int digits)
{
    int n = (int)strlen(v->digits);
    if (n <= digits)
        return;
    int drop = n - digits, up;
    char first = v->digits[digits];
    int rest = strspn(v->digits + digits + 1, "0") < (size_t)(drop - 1);
    up = first > '5' || (first == '5' && (rest || (v->digits[digits - 1] - '0') % 2 == 1));
    v->digits[digits] = 0;
    v->exp += drop;
    for (int i = digits - 1; up && i >= 0; i--) {
        if (v->digits[i] == '9') {
            v->digits[i] = '0';
        } else {
            v->digits[i]++;
            up = 0;
        }
    }
    if (up) {   /* 99..9 became 00..0: one more digit, dropped again */
        memmove(v->digits + 1, v->digits, (size_t)digits);
        v->digits[0] = '1';
        v->digits[digits] = 0;
        v->exp++;
    }
}

/* Text to a decimal float: [sign] digits [. digits] [E [sign] digits], or Inf / Infinity, NaN,
 * sNaN in any case. Returns 0, or -1 if the text is no number. */
static int dfp_parse(const char *s, decflt *v)
{
    int n = 0, point = 0, frac = 0, any = 0;
    memset(v, 0, sizeof *v);
    while (*s == ' ')
        s++;
    if (*s == '-' || *s == '+')
        v->neg = *s++ == '-';
    if (strcasecmp(s, "inf") == 0 || strcasecmp(s, "infinity") == 0) {
        v->special = 1;
        strcpy(v->digits, "0");
        return 0;
    }
    if (strcasecmp(s, "nan") == 0 || strcasecmp(s, "snan") == 0) {
        v->special = (*s == 's' || *s == 'S') ? 3 : 2;
        strcpy(v->digits, "0");
        return 0;
    }
    char buf[400];
    for (; (*s >= '0' && *s <= '9') || (*s == '.' && !point); s++) {
        if (*s == '.') {
            point = 1;
            continue;
        }
        any = 1;
        if (n == 0 && *s == '0') {   /* leading zeros count only in the fraction */
            frac += point;
            continue;
        }
        if (n + 1 >= (int)sizeof buf)
            return -1;
        buf[n++] = *s;
        frac += point;
    }
    if (!any)
        return -1;
    long e = 0;
    if (*s == 'e' || *s == 'E') {
        char *end;
        e = strtol(s + 1, &end, 10);
        if (end == s + 1)
            return -1;
        s = end;
    }
    while (*s == ' ')
        s++;
    if (*s)
        return -1;
    if (n == 0)
        buf[n++] = '0';
    buf[n] = 0;
    if (n >= (int)sizeof v->digits || e > 100000 || e < -100000)
        return -1;
    v->exp = (int)(e - frac);
    memcpy(v->digits, buf, (size_t)n + 1);
    dfp_strip(v);
    return 0;
}

/* Packs v into 8 or 16 bytes (most significant first), rounding it to the format. Returns 0, or
 * -1 when the exponent is too large for the format (overflow). */
static int dfp_encode(decflt v, int bytes, unsigned char *out)
{
    int digits, ebits, bias;
    dfp_format(bytes, &digits, &ebits, &bias);
    memset(out, 0, (size_t)bytes);
    set_bits(out, 0, 1, (unsigned)v.neg);
    if (v.special) {
        set_bits(out, 1, 5, v.special == 1 ? 0x1E : 0x1F);
        set_bits(out, 6, 1, v.special == 3);
        return 0;
    }
    int emax = 3 * (1 << ebits) - 1;
    dfp_round(&v, digits);
    while (v.exp + bias < 0 && strcmp(v.digits, "0") != 0) {
        /* below the smallest exponent: drop digits (rounded), down to zero */
        int n = (int)strlen(v.digits);
        if (n == 1) {
            int up = v.digits[0] > '5';
            strcpy(v.digits, up ? "1" : "0");
            v.exp++;
            if (!up)
                break;
            continue;
        }
        dfp_round(&v, n - 1);
    }
    if (v.exp + bias < 0)
        v.exp = -bias;
    while (v.exp + bias > emax && (int)strlen(v.digits) < digits && strcmp(v.digits, "0") != 0) {
        strcat(v.digits, "0");
        v.exp--;
    }
    if (v.exp + bias > emax) {
        if (strcmp(v.digits, "0") != 0)
            return -1;
        v.exp = emax - bias;
    }
    char c[40];
    int n = (int)strlen(v.digits);
    memset(c, '0', (size_t)(digits - n));
    memcpy(c + digits - n, v.digits, (size_t)n);
    unsigned be = (unsigned)(v.exp + bias), lead = (unsigned)(c[0] - '0'), top = be >> ebits;
    set_bits(out, 1, 5, lead < 8 ? top << 3 | lead : 0x18 | top << 1 | (lead & 1));
    set_bits(out, 6, ebits, be & ((1u << ebits) - 1));
    for (int i = 0; i < (digits - 1) / 3; i++)
        set_bits(out, 6 + ebits + 10 * i, 10,
                 dpd_encode3((unsigned)(c[1 + 3 * i] - '0'), (unsigned)(c[2 + 3 * i] - '0'),
                             (unsigned)(c[3 + 3 * i] - '0')));
    return 0;
}

static void dfp_decode(const unsigned char *in, int bytes, decflt *v)
{
    int digits, ebits, bias;
    dfp_format(bytes, &digits, &ebits, &bias);
    memset(v, 0, sizeof *v);
    v->neg = (int)get_bits(in, 0, 1);
    unsigned comb = get_bits(in, 1, 5);
    if ((comb & 0x1E) == 0x1E) {
        v->special = (comb & 1) == 0 ? 1 : get_bits(in, 6, 1) ? 3 : 2;
        strcpy(v->digits, "0");
        return;
    }
    unsigned top = (comb & 0x18) == 0x18 ? (comb >> 1) & 3 : comb >> 3;
    v->digits[0] = (char)('0' + ((comb & 0x18) == 0x18 ? 8 | (comb & 1) : comb & 7));
    for (int i = 0; i < (digits - 1) / 3; i++)
        dpd_decode3(get_bits(in, 6 + ebits + 10 * i, 10), v->digits + 1 + 3 * i);
    v->digits[digits] = 0;
    v->exp = (int)((top << ebits) | get_bits(in, 6, ebits)) - bias;
    dfp_strip(v);
}

/* Text SQLite takes as a number (or the name of the special value). */
static void dfp_text(const decflt *v, char *out)
{
    int n = (int)strlen(v->digits), k = 0;
    if (v->neg)
        out[k++] = '-';
    if (v->special) {
        strcpy(out + k, v->special == 1 ? "Infinity" : v->special == 2 ? "NaN" : "sNaN");
        return;
    }
    if (v->exp > 0 || v->exp < -(n + 20))
        sprintf(out + k, "%sE%d", v->digits, v->exp);
    else if (v->exp == 0)
        strcpy(out + k, v->digits);
    else if (-v->exp >= n) {
        out[k++] = '0';
        out[k++] = '.';
        for (int z = 0; z < -v->exp - n; z++)
            out[k++] = '0';
        strcpy(out + k, v->digits);
    } else
        sprintf(out + k, "%.*s.%s", n + v->exp, v->digits, v->digits + n + v->exp);
}

static int row_reserve(stmt_t *s, size_t need)
{
    if (need <= s->rowcap)
        return 0;
    size_t cap = need < 4096 ? 4096 : need * 2;
    unsigned char *p = realloc(s->row, cap);
    if (p == NULL)
        return -1;
    s->row = p;
    s->rowcap = cap;
    return 0;
}

/* Encodes the current row of s->st: 0xFF (no SQLCA), 0x00 (row present), then for each column
 * its null byte (0x00 value, 0xFF NULL) and the value. Returns the length, or -1 with a
 * diagnostic when a value does not fit its column. */
static long encode_row(stmt_t *s)
{
    size_t need = 2;
    for (int i = 0; i < s->ncols; i++)
        need += col_max_bytes(&s->cols[i]) + 8;
    if (row_reserve(s, need) < 0) {
        diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
        return -1;
    }
    unsigned char *p = s->row;
    *p++ = 0xFF;
    *p++ = 0x00;
    for (int i = 0; i < s->ncols; i++) {
        const col_t *c = &s->cols[i];
        sqlite3_stmt *st = s->st;
        const char *bad = NULL;
        if (sqlite3_column_type(st, i) == SQLITE_NULL) {
            *p++ = 0xFF;
            continue;
        }
        *p++ = 0x00;
        sqlite3_int64 iv;
        switch (c->kind) {
        case K_INT2:
        case K_INT4:
        case K_INT8:
            if (sqlite3_column_type(st, i) == SQLITE_TEXT || sqlite3_column_type(st, i) == SQLITE_BLOB) {
                const char *tv = (const char *)sqlite3_column_text(st, i);
                char *end;
                errno = 0;
                iv = strtoll(tv, &end, 10);
                while (*end == ' ')
                    end++;
                if (end == tv || *end || errno) {
                    bad = "22018";
                    break;
                }
            } else if (sqlite3_column_type(st, i) == SQLITE_FLOAT) {
                double d = sqlite3_column_double(st, i);
                if (!(d >= -9223372036854775808.0 && d < 9223372036854775808.0)) {
                    bad = "22003";
                    break;
                }
                iv = (sqlite3_int64)d;
            } else {
                iv = sqlite3_column_int64(st, i);
            }
            if (c->kind == K_INT2) {
                if (iv < INT16_MIN || iv > INT16_MAX) {
                    bad = "22003";
                    break;
                }
                put16(p, (uint16_t)(int16_t)iv);
                p += 2;
            } else if (c->kind == K_INT4) {
                if (iv < INT32_MIN || iv > INT32_MAX) {
                    bad = "22003";
                    break;
                }
                put32(p, (uint32_t)(int32_t)iv);
                p += 4;
            } else {
                put64(p, (uint64_t)iv);
                p += 8;
            }
            break;
        case K_FLT4: {
            float f = (float)sqlite3_column_double(st, i);
            memcpy(p, &f, 4);
            p += 4;
            break;
        }
        case K_FLT8: {
            double d = sqlite3_column_double(st, i);
            memcpy(p, &d, 8);
            p += 8;
            break;
        }
        case K_DEC: {
            /* Packed decimal: p/2+1 bytes, an odd number of digit nibbles (a leading 0 when p is
             * even), then the sign nibble 0xC or 0xD (IfxDataBuffer.cs ReadPackedDecimal). */
            char digits[40], nib[42];
            int neg = 0, nd = (c->prec / 2) * 2 + 1, k = 0;
            bad = dec_digits(st, i, c->prec, c->scale, digits, &neg);
            if (bad)
                break;
            for (int z = 0; z < nd - c->prec; z++)
                nib[k++] = 0;
            for (int z = 0; z < c->prec; z++)
                nib[k++] = (char)(digits[z] - '0');
            nib[k++] = neg ? 0xD : 0xC;
            for (int z = 0; z < k; z += 2)
                *p++ = (unsigned char)((nib[z] << 4) | nib[z + 1]);
            break;
        }
        case K_DATE:
        case K_TIME:
        case K_TS: {
            int Y = 1, M = 1, D = 1, h = 0, m = 0, sec = 0, got = 0;
            char frac[7], out[32];
            if (sqlite3_column_type(st, i) == SQLITE_TEXT)
                got = parse_dt((const char *)sqlite3_column_text(st, i), &Y, &M, &D, &h, &m, &sec, frac);
            if ((c->kind == K_DATE && !(got & 1)) || (c->kind == K_TIME && !(got & 2)) ||
                (c->kind == K_TS && !(got & 1))) {
                bad = "22007";
                break;
            }
            if (c->kind == K_DATE)
                snprintf(out, sizeof out, "%04d-%02d-%02d", Y, M, D);
            else if (c->kind == K_TIME)
                snprintf(out, sizeof out, "%02d:%02d:%02d", h, m, sec);
            else
                snprintf(out, sizeof out, "%04d-%02d-%02d-%02d.%02d.%02d.%s", Y, M, D, h, m, sec, frac);
            memcpy(p, out, c->ddlen);
            p += c->ddlen;
            break;
        }
        case K_CHAR:
        case K_VARCHAR: {
            /* Native (little-endian) UTF-16 from SQLite, swapped to code page 1200. */
            const unsigned char *w = sqlite3_column_text16(st, i);
            int nb = sqlite3_column_bytes16(st, i);
            if (c->kind == K_CHAR) {
                if ((uint32_t)nb > c->ddlen) {
                    bad = "22001";
                    break;
                }
                swap16(p, w, (size_t)nb);
                for (uint32_t z = (uint32_t)nb; z < c->ddlen; z += 2) {
                    p[z] = 0x00;
                    p[z + 1] = 0x20;
                }
                p += c->ddlen;
            } else {
                if (nb > MAX_VARLEN - 1) {
                    bad = "22001";
                    break;
                }
                size_t at = (size_t)(p - s->row);
                if (row_reserve(s, at + 2 + (size_t)nb + need) < 0) {
                    bad = "HY001";
                    break;
                }
                p = s->row + at;
                *p++ = (unsigned char)(nb >> 8);
                *p++ = (unsigned char)(nb & 0xFF);
                swap16(p, w, (size_t)nb);
                p += nb;
            }
            break;
        }
        case K_VARBIN: {
            const void *bv = sqlite3_column_blob(st, i);
            int nb = sqlite3_column_bytes(st, i);
            if (nb > MAX_VARLEN) {
                bad = "22001";
                break;
            }
            size_t at = (size_t)(p - s->row);
            if (row_reserve(s, at + 2 + (size_t)nb + need) < 0) {
                bad = "HY001";
                break;
            }
            p = s->row + at;
            *p++ = (unsigned char)(nb >> 8);
            *p++ = (unsigned char)(nb & 0xFF);
            memcpy(p, bv, (size_t)nb);
            p += nb;
            break;
        }
        case K_BLOB:
        case K_CLOB:
        case K_XML: {
            /* Flag byte, 8-byte big-endian byte length, then the value (flag 1: BLOB bytes, CLOB
             * UTF-16BE, XML UTF-8) or, under SequentialAccess, flag 3 and an 8-byte reference
             * (row, column): the value stays here and is read with SQLGetData. */
            const unsigned char *lv = c->kind == K_CLOB ? sqlite3_column_text16(st, i)
                                                        : sqlite3_column_blob(st, i);
            size_t nb = (size_t)(c->kind == K_CLOB ? sqlite3_column_bytes16(st, i)
                                                   : sqlite3_column_bytes(st, i));
            int inline_value = !(s->behavior & 16);
            size_t at = (size_t)(p - s->row);
            if (row_reserve(s, at + 17 + (inline_value ? nb : 0) + need) < 0) {
                bad = "HY001";
                break;
            }
            p = s->row + at;
            *p++ = inline_value ? 1 : 3;
            for (int z = 7; z >= 0; z--)
                *p++ = (unsigned char)((uint64_t)nb >> (8 * z));
            if (!inline_value) {
                put32(p, (uint32_t)s->rows_sent + 1);
                put32(p + 4, (uint32_t)i + 1);
                p += 8;
            } else if (c->kind == K_CLOB) {
                swap16(p, lv, nb);
                p += nb;
            } else {
                if (nb)
                    memcpy(p, lv, nb);
                p += nb;
            }
            break;
        }
        case K_DECFLT: {
            /* The value as SQLite keeps it (REAL: its shortest round-trip text), packed. */
            char txt[512];
            decflt v;
            int t = sqlite3_column_type(st, i);
            if (t == SQLITE_INTEGER) {
                snprintf(txt, sizeof txt, "%lld", (long long)sqlite3_column_int64(st, i));
            } else if (t == SQLITE_FLOAT) {
                double d = sqlite3_column_double(st, i);
                for (int prec = 15; prec <= 17; prec++) {
                    snprintf(txt, sizeof txt, "%.*g", prec, d);
                    if (strtod(txt, NULL) == d)
                        break;
                }
            } else if (t == SQLITE_TEXT) {
                snprintf(txt, sizeof txt, "%s", (const char *)sqlite3_column_text(st, i));
            } else {
                bad = "22018";
                break;
            }
            if (dfp_parse(txt, &v) != 0) {
                bad = "22018";
                break;
            }
            if (dfp_encode(v, (int)c->ddlen, p) != 0) {
                bad = "22003";
                break;
            }
            p += c->ddlen;
            break;
        }
        }
        if (bad) {
            const char *what = strcmp(bad, "22003") == 0 ? "Numeric value out of range"
                             : strcmp(bad, "22001") == 0 ? "String data, right truncation"
                             : strcmp(bad, "22007") == 0 ? "Invalid datetime format"
                             : strcmp(bad, "HY001") == 0 ? "Memory allocation error"
                                                         : "Invalid character value for cast";
            diag_push(&s->diag, bad, -1, "[db2app] %s: column %d (%s) value does not fit its type.",
                      what, i + 1, sqlite3_column_name(st, i));
            return -1;
        }
    }
    return (long)(p - s->row);
}

/* ------------------------------------------------------------------------------------------ */
/* Statements: allocation, cursor close, free                                                  */
/* ------------------------------------------------------------------------------------------ */

/* SQLAllocStmtADONET(hDbc, fInternal, out hStmt, out flags) (IfxCommand.cs:1434-1461); flags bit
 * 0 would turn managed tracing on, bit 2 would enable host-variable parameters: both stay off. */
EXPORT short SQLAllocStmtADONET(void *hDbc, int fInternal, void **phStmt, int *pbfFlags)
{
    (void)fInternal;
    dbc_t *d = as_dbc(hDbc);
    if (phStmt)
        *phStmt = NULL;
    if (pbfFlags)
        *pbfFlags = 0;
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    if (d->db == NULL) {
        diag_push(&d->diag, "08003", -1, "[db2app] The connection is not open.");
        return RC_ERROR;
    }
    stmt_t *s = calloc(1, sizeof *s);
    if (s == NULL || phStmt == NULL) {
        free(s);
        diag_push(&d->diag, "HY001", -1, "[db2app] Memory allocation error.");
        return RC_ERROR;
    }
    pthread_mutexattr_t ma;
    pthread_mutexattr_init(&ma);
    pthread_mutexattr_settype(&ma, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&s->latch, &ma);
    pthread_mutexattr_destroy(&ma);
    s->magic = MAGIC_STMT;
    s->dbc = d;
    s->rows_affected = -1;
    s->dae_cur = -1;
    pthread_mutex_lock(&d->lock);
    s->next = d->stmts;
    d->stmts = s;
    pthread_mutex_unlock(&d->lock);
    *phStmt = s;
    return RC_SUCCESS;
}

static void dae_clear(stmt_t *s)
{
    for (int i = 0; s->dae && i < s->nparams; i++)
        free(s->dae[i].bytes);
    free(s->dae);
    s->dae = NULL;
    s->need_data = 0;
    s->dae_cur = -1;
    s->dae_next = 0;
}

/* ---- Scrollable and updatable cursors (IfxResultSet / DB2ResultSet, through the readers'
 * Fetch and IfxDataBuffer.FetchScroll) ----
 * A scrollable cursor (static; keyset for an updatable result, also when a dynamic one is asked
 * for) holds every row of its result, encoded when the statement runs, and hands out a rowset
 * from any position (SQLFetchScrollADONET). A keyset cursor's query gets its base table's rowid
 * as a hidden last column, so SQLDeleteWcoADONET can delete the row a handle names; rows deleted
 * through the cursor stay as holes (row flag 0xFF, IfxDataBuffer.cs GetRowData). Rows inserted
 * through it (SQLExecResultSetADONET) are not added to it. */
static void scroll_clear(stmt_t *s)
{
    for (long i = 0; i < s->nsrows; i++)
        free(s->srows[i].bytes);
    free(s->srows);
    s->srows = NULL;
    s->nsrows = s->srowcap = 0;
    s->spos = 0;
    s->cursor = 0;
    s->updatable = 0;
}

/* Adds the base table's rowid as a hidden last column to the first statement, when it is a
 * query of one table (no DISTINCT, grouping, set operation or join); otherwise the cursor stays
 * read-only. */
static void scroll_keyset(stmt_t *s)
{
    const char *sql = sqlite3_sql(s->first);
    token *t = NULL;
    size_t n = tokenize(sql, &t), i = next_sig(t, n, 0), from = 0;
    int depth = 0, in_from = 0, ok = i < n && tok_is(sql, &t[i], "SELECT");
    static const char *const stop[] = { "DISTINCT", "GROUP", "UNION", "INTERSECT", "EXCEPT",
                                        "JOIN", "VALUES" };
    for (; ok && i < n; i++) {
        if (tok_punct(sql, &t[i], '(')) {
            depth++;
        } else if (tok_punct(sql, &t[i], ')')) {
            depth--;
        } else if (depth == 0) {
            for (size_t k = 0; k < sizeof stop / sizeof stop[0]; k++)
                ok &= !tok_is(sql, &t[i], stop[k]);
            if (!from && tok_is(sql, &t[i], "FROM"))
                from = t[i].b, in_from = 1;
            else if (tok_is(sql, &t[i], "WHERE") || tok_is(sql, &t[i], "ORDER") ||
                     tok_is(sql, &t[i], "LIMIT") || tok_is(sql, &t[i], "HAVING"))
                in_from = 0;
            else if (in_from && tok_punct(sql, &t[i], ','))
                ok = 0;
        }
    }
    free(t);
    if (!ok || !from)
        return;
    size_t len = strlen(sql);
    char *text = malloc(len + 16);
    sqlite3_stmt *nst = NULL;
    if (text == NULL)
        return;
    memcpy(text, sql, from);
    strcpy(text + from, ", rowid ");
    strcat(text, sql + from);
    int rc = sqlite3_prepare_v2(s->dbc->db, text, -1, &nst, NULL);
    free(text);
    if (rc != SQLITE_OK || nst == NULL)
        return;
    int count = sqlite3_column_count(nst);
    const char *tab = count > 1 ? sqlite3_column_table_name(nst, 0) : NULL;
    for (int c = 0; tab && c < count - 1; c++) {
        const char *tc = sqlite3_column_table_name(nst, c);
        if (tc == NULL || strcmp(tc, tab) != 0)
            tab = NULL;
    }
    char *copy = tab ? strdup(tab) : NULL;
    if (copy == NULL) {
        sqlite3_finalize(nst);
        return;
    }
    sqlite3_finalize(s->first);
    s->first = s->st = nst;
    s->first_hidden = 1;
    free(s->base_table);
    s->base_table = copy;
}

/* Runs the query to its end and keeps its rows (LOB values inline, whatever the behavior). */
static int scroll_fill(stmt_t *s)
{
    int behavior = s->behavior, rc = 0;
    s->behavior &= ~16;
    for (;;) {
        if (s->max_rows > 0 && s->nsrows >= s->max_rows)
            break;
        if (!s->has_row) {
            int step = sqlite3_step(s->st);
            if (step == SQLITE_DONE)
                break;
            if (step != SQLITE_ROW) {
                diag_sqlite(&s->diag, s->dbc->db, step);
                rc = -1;
                break;
            }
        }
        s->has_row = 0;
        long len = encode_row(s);
        if (len < 0) {
            rc = -1;
            break;
        }
        if (s->nsrows == s->srowcap) {
            long cap = s->srowcap ? s->srowcap * 2 : 64;
            srow_t *nr = realloc(s->srows, (size_t)cap * sizeof *nr);
            if (nr == NULL) {
                diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
                rc = -1;
                break;
            }
            s->srows = nr;
            s->srowcap = cap;
        }
        srow_t *r = &s->srows[s->nsrows];
        r->bytes = malloc((size_t)len);
        if (r->bytes == NULL) {
            diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
            rc = -1;
            break;
        }
        memcpy(r->bytes, s->row, (size_t)len);
        r->len = (size_t)len;
        r->rowid = s->first_hidden ? sqlite3_column_int64(s->st, s->ncols) : 0;
        r->deleted = 0;
        s->nsrows++;
    }
    s->behavior = behavior;
    sqlite3_reset(s->st);
    s->has_row = 0;
    s->done = 1;
    if (rc != 0) {
        scroll_clear(s);
        return rc;
    }
    s->cursor = s->want_cursor == 3 ? 3 : 1;
    s->updatable = s->cursor == 1 && s->first_hidden && s->st == s->first;
    s->spos = 0;
    return 0;
}

/* Rows start .. start+k-1 in one buffer; a row deleted through the cursor as 0xFF 0xFF. */
static short scroll_rowset(stmt_t *s, long start, long k, int *size, unsigned char **buf)
{
    size_t need = 0, at = 0;
    for (long i = start; i < start + k; i++)
        need += s->srows[i].deleted ? 2 : s->srows[i].len;
    if (need > s->sbufcap) {
        unsigned char *nb = realloc(s->sbuf, need);
        if (nb == NULL) {
            diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
            return RC_ERROR;
        }
        s->sbuf = nb;
        s->sbufcap = need;
    }
    for (long i = start; i < start + k; i++) {
        if (s->srows[i].deleted) {
            s->sbuf[at++] = 0xFF;
            s->sbuf[at++] = 0xFF;
        } else {
            memcpy(s->sbuf + at, s->srows[i].bytes, s->srows[i].len);
            at += s->srows[i].len;
        }
    }
    *size = (int)need;
    *buf = s->sbuf;
    return RC_SUCCESS;
}

/* A forward fetch (SQLFetchADONET, SQLGetNextDataBufferADONET) on a scrollable cursor. */
static short scroll_next(stmt_t *s, int *size, unsigned char **buf)
{
    if (s->spos >= s->nsrows)
        return RC_NO_DATA;
    short rc = scroll_rowset(s, s->spos, 1, size, buf);
    if (rc == RC_SUCCESS)
        s->spos++;
    return rc;
}

/* Closes the open cursor; the statements stay compiled and the description stays until the
 * next execution (the readers re-read it). */
static void stmt_close_cursor(stmt_t *s)
{
    if (s->st != NULL)
        sqlite3_reset(s->st);
    s->has_row = 0;
    s->done = 0;
    s->open = 0;
    scroll_clear(s);
}

/* Drops the compiled text (a new text, disconnect, free). */
static void stmt_release(stmt_t *s)
{
    if (s->st != s->first)
        sqlite3_finalize(s->st);
    sqlite3_finalize(s->first);
    s->st = s->first = NULL;
    free(s->sql);
    s->sql = NULL;
    s->prepared = 0;
    s->has_row = s->done = s->open = 0;
    s->first_hidden = 0;
    free(s->base_table);
    s->base_table = NULL;
    scroll_clear(s);
    dae_clear(s);
}

static void stmt_free(stmt_t *s)
{
    dbc_t *d = s->dbc;
    if (d != NULL) {
        pthread_mutex_lock(&d->lock);
        for (stmt_t **pp = &d->stmts; *pp; pp = &(*pp)->next)
            if (*pp == s) {
                *pp = s->next;
                break;
            }
        pthread_mutex_unlock(&d->lock);
    }
    stmt_release(s);
    diag_clear(&s->diag);
    free(s->params);
    free(s->cols);
    free(s->dd);
    free(s->ext);
    free(s->work);
    free(s->row);
    free(s->sbuf);
    pthread_mutex_destroy(&s->latch);
    s->magic = 0;
    free(s);
}

/* SQLFreeStmt(stmt, option): 0 CLOSE, 1 DROP, 2 UNBIND, 3 RESET_PARAMS (Ifx32.cs:661-667). */
EXPORT short SQLFreeStmt(void *hStmt, short Option)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    switch (Option) {
    case 0:
        stmt_close_cursor(s);
        return RC_SUCCESS;
    case 1:
        stmt_free(s);
        return RC_SUCCESS;
    case 2:
        memset(s->binds, 0, sizeof s->binds);   /* UNBIND */
        return RC_SUCCESS;
    case 3:
        dae_clear(s);
        s->nparams = 0;
        if (s->st)
            sqlite3_clear_bindings(s->st);
        return RC_SUCCESS;
    }
    diag_push(&s->diag, "HY092", -1, "[db2app] SQLFreeStmt option %d is not valid.", Option);
    return RC_ERROR;
}

EXPORT short SQLCloseCursor(void *hStmt)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (!s->open) {
        diag_push(&s->diag, "24000", -1, "[db2app] Invalid cursor state: no cursor is open.");
        return RC_ERROR;
    }
    stmt_close_cursor(s);
    return RC_SUCCESS;
}

/* SQLCancel comes from another thread while the statement runs, or after it ended: it leaves the
 * statement's records alone (the execution's HY008 is still to be read). */
EXPORT short SQLCancel(void *hStmt)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    if (s->bulk)
        s->bulk_cancel = 1;
    if (s->dbc != NULL && s->dbc->db != NULL)
        sqlite3_interrupt(s->dbc->db);
    return RC_SUCCESS;
}

EXPORT short SQLRowCount(void *hStmt, int *RowCount)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (RowCount)
        *RowCount = s->rows_affected;
    return RC_SUCCESS;
}

/* SQLNextResult(hStmt1, hStmt2) (DB2Command.cs:1752): would move the next result of hStmt1
 * to hStmt2. NO_DATA when hStmt1's text has no statement left; moving one is not supported. */
EXPORT short SQLNextResult(void *hStmt1, void *hStmt2)
{
    stmt_t *s = as_stmt(hStmt1);
    if (s == NULL || as_stmt(hStmt2) == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (s->sql != NULL) {
        token *t = NULL;
        const char *rest = s->sql + s->next_off;
        size_t n = tokenize(rest, &t), i = 0;
        while (i < n && (t[i].type == T_SPACE || tok_punct(rest, &t[i], ';')))
            i++;
        free(t);
        if (i < n) {
            diag_push(&s->diag, "HYC00", -1,
                      "[db2app] Optional feature not implemented: moving a result to another statement.");
            return RC_ERROR;
        }
    }
    return RC_NO_DATA;
}

/* ------------------------------------------------------------------------------------------ */
/* Fetching                                                                                    */
/* ------------------------------------------------------------------------------------------ */

/* The per-statement work areas the managed buffer writes into (IfxDataBuffer.cs Fetch):
 * CLI_GETDATAINFO, CLIENT_LOCATOR_INFO, CLI_COLUMNMASK, db2UCDataInfoList, Sqlocvcbx (512 zeroed
 * bytes each, more than any of them takes), a scratch buffer and the 64 KiB conversion buffer. */
#define WORK_PART 512
#define WORK_SCRATCH 4096
#define WORK_BIG 65536

static short step_row(stmt_t *s, int *size, unsigned char **buf)
{
    *size = 0;
    *buf = NULL;
    s->gd_col = 0;
    if (s->cursor)
        return scroll_next(s, size, buf);
    if (s->max_rows > 0 && s->rows_sent >= s->max_rows)
        return RC_NO_DATA;
    if (!s->has_row) {
        if (s->done)
            return RC_NO_DATA;
        int rc = sqlite3_step(s->st);
        if (rc == SQLITE_DONE) {
            s->done = 1;
            return RC_NO_DATA;
        }
        if (rc != SQLITE_ROW) {
            diag_sqlite(&s->diag, s->dbc->db, rc);
            s->done = 1;
            return RC_ERROR;
        }
    }
    s->has_row = 0;
    long n = encode_row(s);
    if (n < 0)
        return RC_ERROR;
    *size = (int)n;
    *buf = s->row;
    s->rows_sent++;
    return RC_SUCCESS;
}

/* SQLFetchADONET (IfxDataBuffer.cs:258): hands out the work areas and the first row buffer.
 * Each buffer holds one whole row; NO_DATA when the result has no (more) rows. */
EXPORT short SQLFetchADONET(void *hStmt, void **pGetDataInfo, void **pLocatorInfo,
                            void **pGetDataColMask, void **pDataInfoList, void **pConvCB,
                            unsigned char **pScratchBuffer, unsigned char **pBigScratchBuffer,
                            int *iDataBufferSize, unsigned char **pDataBuffer, int iBlockForNRows)
{
    (void)iBlockForNRows;
    stmt_t *s = as_stmt(hStmt);
    int size = 0;
    unsigned char *buf = NULL;
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (s->work == NULL)
        s->work = calloc(1, 5 * WORK_PART + WORK_SCRATCH + WORK_BIG);
    if (s->work == NULL) {
        diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
        return RC_ERROR;
    }
    if (pGetDataInfo)
        *pGetDataInfo = s->work;
    if (pLocatorInfo)
        *pLocatorInfo = s->work + WORK_PART;
    if (pGetDataColMask)
        *pGetDataColMask = s->work + 2 * WORK_PART;
    if (pDataInfoList)
        *pDataInfoList = s->work + 3 * WORK_PART;
    if (pConvCB)
        *pConvCB = s->work + 4 * WORK_PART;
    if (pScratchBuffer)
        *pScratchBuffer = s->work + 5 * WORK_PART;
    if (pBigScratchBuffer)
        *pBigScratchBuffer = s->work + 5 * WORK_PART + WORK_SCRATCH;
    if (!s->open) {
        diag_push(&s->diag, "24000", -1, "[db2app] Invalid cursor state: no result set is open.");
        return RC_ERROR;
    }
    short rc = step_row(s, &size, &buf);
    if (iDataBufferSize)
        *iDataBufferSize = size;
    if (pDataBuffer)
        *pDataBuffer = buf;
    return rc;
}

/* SQLGetNextDataBufferADONET (IfxDataBuffer.cs:1047-1078): the next row, or NO_DATA. */
EXPORT short SQLGetNextDataBufferADONET(void *hStmt, int siRowsetSize, int *iDataBufferSize,
                                        unsigned char **pDataBuffer, unsigned int uiRowSetEXTDTAs)
{
    (void)siRowsetSize;
    (void)uiRowSetEXTDTAs;
    stmt_t *s = as_stmt(hStmt);
    int size = 0;
    unsigned char *buf = NULL;
    if (iDataBufferSize)
        *iDataBufferSize = 0;
    if (pDataBuffer)
        *pDataBuffer = NULL;
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (!s->open) {
        diag_push(&s->diag, "24000", -1, "[db2app] Invalid cursor state: no result set is open.");
        return RC_ERROR;
    }
    short rc = step_row(s, &size, &buf);
    if (iDataBufferSize)
        *iDataBufferSize = size;
    if (pDataBuffer)
        *pDataBuffer = buf;
    return rc;
}

/* Rows here never carry an SQLCA (their first byte is 0xFF), so the managed code has no reason
 * to call this (IfxDataBuffer.cs:2313-2320). */
EXPORT short SQLParseSqlcaADONET(void *hStmt, int *iDataBufferSize, unsigned char **pDataBuffer,
                                 unsigned int uiRowSetEXTDTAs, int IsEOF)
{
    (void)iDataBufferSize;
    (void)pDataBuffer;
    (void)uiRowSetEXTDTAs;
    (void)IsEOF;
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    diag_push(&s->diag, "HY000", -1, "[db2app] The row buffer holds no SQLCA.");
    return RC_ERROR;
}

/* ------------------------------------------------------------------------------------------ */
/* Code pages and locale (reached through IfxSys / IfxLocale for driver type 2)                 */
/* ------------------------------------------------------------------------------------------ */

/* Sqlocvcbx (Sqlocvcbx.cs): the output pointer at +8, its capacity at +16. */
typedef struct {
    uint8_t dng_str[8];
    uint8_t *data_out;
    uint32_t out_len;
} conv_cb;

#define SQLO_CONV_TOO_SMALL ((int)0x870F00BC)   /* IfxConvUtil.cs: -2029059908 */

static int cp_known(uint32_t cp)
{
    return cp == 1200 || cp == 13488 || cp == 1202 || cp == 1208;
}

/* sqlocpcv(&in, inLen, srcCP, dstCP, method, convCB, &subst) (IfxConvUtil.cs:132-160): converts
 * between UTF-16BE (1200, 13488), UTF-16LE (1202) and UTF-8 (1208), writing at cb->data_out and
 * advancing *in and cb->data_out over what was converted. */
EXPORT int sqlocpcv(uint8_t **ppucInput, uint32_t uInputLen, uint32_t uSourceCP, uint32_t uTargetCP,
                    uint32_t uConvMethod, conv_cb *cb, uint32_t *pfSubstitute)
{
    (void)uConvMethod;
    if (ppucInput == NULL || *ppucInput == NULL || cb == NULL)
        return -1;
    if (!cp_known(uSourceCP) || !cp_known(uTargetCP))
        return -1;
    int sbe = uSourceCP == 1200 || uSourceCP == 13488, s8 = uSourceCP == 1208;
    int tbe = uTargetCP == 1200 || uTargetCP == 13488, t8 = uTargetCP == 1208;
    const uint8_t *in = *ppucInput, *end = in + uInputLen;
    uint8_t *out = cb->data_out, *oend = out + cb->out_len;
    uint32_t subst = 0;
    int rc = 0;
    while (in < end) {
        uint32_t c;
        int used;
        if (s8) {
            used = utf8_decode(in, (size_t)(end - in), &c);
            if (used == 0) {
                c = 0xFFFD;
                used = 1;
                subst++;
            }
        } else {
            if (end - in < 2)
                break;
            c = sbe ? (uint32_t)(in[0] << 8 | in[1]) : (uint32_t)(in[1] << 8 | in[0]);
            used = 2;
            if (c >= 0xD800 && c <= 0xDBFF && end - in >= 4) {
                uint32_t lo = sbe ? (uint32_t)(in[2] << 8 | in[3]) : (uint32_t)(in[3] << 8 | in[2]);
                if (lo >= 0xDC00 && lo <= 0xDFFF) {
                    c = 0x10000 + ((c - 0xD800) << 10) + (lo - 0xDC00);
                    used = 4;
                }
            }
        }
        uint8_t tmp[4];
        int n = 0;
        if (t8) {
            if (c < 0x80) {
                tmp[n++] = (uint8_t)c;
            } else if (c < 0x800) {
                tmp[n++] = (uint8_t)(0xC0 | (c >> 6));
                tmp[n++] = (uint8_t)(0x80 | (c & 0x3F));
            } else if (c < 0x10000) {
                tmp[n++] = (uint8_t)(0xE0 | (c >> 12));
                tmp[n++] = (uint8_t)(0x80 | ((c >> 6) & 0x3F));
                tmp[n++] = (uint8_t)(0x80 | (c & 0x3F));
            } else {
                tmp[n++] = (uint8_t)(0xF0 | (c >> 18));
                tmp[n++] = (uint8_t)(0x80 | ((c >> 12) & 0x3F));
                tmp[n++] = (uint8_t)(0x80 | ((c >> 6) & 0x3F));
                tmp[n++] = (uint8_t)(0x80 | (c & 0x3F));
            }
        } else {
            uint16_t u[2];
            int k = 0;
            if (c >= 0x10000) {
                u[k++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
                u[k++] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF));
            } else {
                u[k++] = (uint16_t)c;
            }
            for (int j = 0; j < k; j++) {
                tmp[n++] = (uint8_t)(tbe ? u[j] >> 8 : u[j] & 0xFF);
                tmp[n++] = (uint8_t)(tbe ? u[j] & 0xFF : u[j] >> 8);
            }
        }
        if (oend - out < n) {
            rc = SQLO_CONV_TOO_SMALL;
            break;
        }
        memcpy(out, tmp, (size_t)n);
        out += n;
        in += used;
    }
    *ppucInput = (uint8_t *)in;
    cb->data_out = out;
    if (pfSubstitute)
        *pfSubstitute = subst ? 1 : 0;
    return rc;
}

/* sqloGetNormalizedLangFromLangId(lcid): the name of the message folder for a Windows language id
 * (IfxResource.cs:200-210 loads msg/<name>/db2vsnls.xml); languages without a folder name here
 * fall back to en_US. */
EXPORT const char *sqloGetNormalizedLangFromLangId(short lcid)
{
    static const struct { int id; const char *name; } langs[] = {
        { 0x0409, "en_US" }, { 0x0407, "de_DE" }, { 0x040C, "fr_FR" }, { 0x0410, "it_IT" },
        { 0x0C0A, "es_ES" }, { 0x040A, "es_ES" }, { 0x0411, "ja_JP" }, { 0x0412, "ko_KR" },
        { 0x0804, "zh_CN" }, { 0x0404, "zh_TW" }, { 0x0416, "pt_BR" },
    };
    for (size_t i = 0; i < sizeof langs / sizeof langs[0]; i++)
        if (langs[i].id == (unsigned short)lcid)
            return langs[i].name;
    return "en_US";
}

/* ------------------------------------------------------------------------------------------ */
/* Password encryption (DB2ConnPool.Utilities.cs EncryptString / DecryptString)                 */
/* ------------------------------------------------------------------------------------------ */

/* AES-128 in counter mode under a key drawn at random once per process: the provider encrypts
 * the password it keeps in its pooled connection string and hands it back to SQLConnectADONET in
 * this same process (SQLite itself takes no password), or decrypts it to switch the user of a
 * trusted context (DB2ConnPool.TrustedContext.cs SwitchUser). Cipher text = 8 random bytes (the counter
 * block's first half; its second half counts from 0) + the encrypted bytes, as hexadecimal
 * digits, at most 255 (the provider's length byte): the provider carries it through an ASCII
 * string and back as an ANSI string, which keep text only. The ASCII string keeps a length byte
 * of up to 127, so only a value of up to 55 bytes comes back whole. */
static const uint8_t aes_sbox[256] = {
    0x63,0x7c,0x77,0x7b,0xf2,0x6b,0x6f,0xc5,0x30,0x01,0x67,0x2b,0xfe,0xd7,0xab,0x76,
    0xca,0x82,0xc9,0x7d,0xfa,0x59,0x47,0xf0,0xad,0xd4,0xa2,0xaf,0x9c,0xa4,0x72,0xc0,
    0xb7,0xfd,0x93,0x26,0x36,0x3f,0xf7,0xcc,0x34,0xa5,0xe5,0xf1,0x71,0xd8,0x31,0x15,
    0x04,0xc7,0x23,0xc3,0x18,0x96,0x05,0x9a,0x07,0x12,0x80,0xe2,0xeb,0x27,0xb2,0x75,
    0x09,0x83,0x2c,0x1a,0x1b,0x6e,0x5a,0xa0,0x52,0x3b,0xd6,0xb3,0x29,0xe3,0x2f,0x84,
    0x53,0xd1,0x00,0xed,0x20,0xfc,0xb1,0x5b,0x6a,0xcb,0xbe,0x39,0x4a,0x4c,0x58,0xcf,
    0xd0,0xef,0xaa,0xfb,0x43,0x4d,0x33,0x85,0x45,0xf9,0x02,0x7f,0x50,0x3c,0x9f,0xa8,
    0x51,0xa3,0x40,0x8f,0x92,0x9d,0x38,0xf5,0xbc,0xb6,0xda,0x21,0x10,0xff,0xf3,0xd2,
    0xcd,0x0c,0x13,0xec,0x5f,0x97,0x44,0x17,0xc4,0xa7,0x7e,0x3d,0x64,0x5d,0x19,0x73,
    0x60,0x81,0x4f,0xdc,0x22,0x2a,0x90,0x88,0x46,0xee,0xb8,0x14,0xde,0x5e,0x0b,0xdb,
    0xe0,0x32,0x3a,0x0a,0x49,0x06,0x24,0x5c,0xc2,0xd3,0xac,0x62,0x91,0x95,0xe4,0x79,
    0xe7,0xc8,0x37,0x6d,0x8d,0xd5,0x4e,0xa9,0x6c,0x56,0xf4,0xea,0x65,0x7a,0xae,0x08,
    0xba,0x78,0x25,0x2e,0x1c,0xa6,0xb4,0xc6,0xe8,0xdd,0x74,0x1f,0x4b,0xbd,0x8b,0x8a,
    0x70,0x3e,0xb5,0x66,0x48,0x03,0xf6,0x0e,0x61,0x35,0x57,0xb9,0x86,0xc1,0x1d,0x9e,
    0xe1,0xf8,0x98,0x11,0x69,0xd9,0x8e,0x94,0x9b,0x1e,0x87,0xe9,0xce,0x55,0x28,0xdf,
    0x8c,0xa1,0x89,0x0d,0xbf,0xe6,0x42,0x68,0x41,0x99,0x2d,0x0f,0xb0,0x54,0xbb,0x16,
};

static uint8_t aes_xtime(uint8_t x) { return (uint8_t)((x << 1) ^ ((x >> 7) * 0x1b)); }

static void aes128_expand(const uint8_t key[16], uint8_t rk[176])
{
    uint8_t rcon = 1;
    memcpy(rk, key, 16);
    for (int i = 16; i < 176; i += 4) {
        uint8_t t[4];
        memcpy(t, rk + i - 4, 4);
        if (i % 16 == 0) {
            uint8_t u = t[0];
            t[0] = (uint8_t)(aes_sbox[t[1]] ^ rcon);
            t[1] = aes_sbox[t[2]];
            t[2] = aes_sbox[t[3]];
            t[3] = aes_sbox[u];
            rcon = aes_xtime(rcon);
        }
        for (int j = 0; j < 4; j++)
            rk[i + j] = rk[i + j - 16] ^ t[j];
    }
}

static void aes128_block(const uint8_t rk[176], const uint8_t in[16], uint8_t out[16])
{
    uint8_t s[16];
    for (int i = 0; i < 16; i++)
        s[i] = in[i] ^ rk[i];
    for (int r = 1; r <= 10; r++) {
        uint8_t t[16];
        for (int i = 0; i < 16; i++)   /* SubBytes + ShiftRows (column-major state) */
            t[i] = aes_sbox[s[(i + 4 * (i % 4)) % 16]];
        if (r < 10)
            for (int c = 0; c < 4; c++) {   /* MixColumns */
                uint8_t *p = t + 4 * c, a0 = p[0], a1 = p[1], a2 = p[2], a3 = p[3];
                uint8_t x = a0 ^ a1 ^ a2 ^ a3;
                p[0] ^= x ^ aes_xtime(a0 ^ a1);
                p[1] ^= x ^ aes_xtime(a1 ^ a2);
                p[2] ^= x ^ aes_xtime(a2 ^ a3);
                p[3] ^= x ^ aes_xtime(a3 ^ a0);
            }
        for (int i = 0; i < 16; i++)
            s[i] = t[i] ^ rk[16 * r + i];
    }
    memcpy(out, s, 16);
}

static pthread_once_t aes_once = PTHREAD_ONCE_INIT;
static uint8_t aes_rk[176];
static int aes_ready;

static int random_bytes(uint8_t *p, size_t n)
{
    FILE *f = fopen("/dev/urandom", "rb");
    size_t got = f ? fread(p, 1, n, f) : 0;
    if (f)
        fclose(f);
    return got == n ? 0 : -1;
}

static void aes_init(void)
{
    uint8_t key[16];
    if (random_bytes(key, sizeof key) == 0) {
        aes128_expand(key, aes_rk);
        aes_ready = 1;
    }
    memset(key, 0, sizeof key);
}

static void aes_ctr(const uint8_t ctr0[16], const uint8_t *in, uint8_t *out, size_t n)
{
    uint8_t ctr[16], ks[16];
    memcpy(ctr, ctr0, 16);
    for (size_t i = 0; i < n; i++) {
        if (i % 16 == 0) {
            aes128_block(aes_rk, ctr, ks);
            for (int j = 15; j >= 0 && ++ctr[j] == 0; j--)
                ;
        }
        out[i] = in[i] ^ ks[i % 16];
    }
}

/* AESEncryptADONET(value, out, ref len) (DB2ConnPool.Utilities.cs:68): len in = characters of the
 * value; out: the cipher text (hexadecimal digits, NUL-terminated), len = its characters. */
EXPORT short AESEncryptADONET(const char *value, uint8_t *out, int *len)
{
    pthread_once(&aes_once, aes_init);
    if (value == NULL || out == NULL || len == NULL || !aes_ready)
        return RC_ERROR;
    size_t n = strlen(value);
    uint8_t ctr[16] = {0}, c[127];
    if (2 * (8 + n) > 255 || random_bytes(ctr, 8) != 0)
        return RC_ERROR;
    memcpy(c, ctr, 8);
    aes_ctr(ctr, (const uint8_t *)value, c + 8, n);
    for (size_t i = 0; i < 8 + n; i++)
        sprintf((char *)out + 2 * i, "%02X", c[i]);
    *len = (int)(2 * (8 + n));
    return RC_SUCCESS;
}

/* AESDecryptADONET(cipher, out, ref len) (DB2ConnPool.Utilities.cs:143): len in = characters of the
 * cipher text, out = the value's bytes, len = their number. */
EXPORT short AESDecryptADONET(const char *cipher, uint8_t *out, int *len)
{
    pthread_once(&aes_once, aes_init);
    if (cipher == NULL || out == NULL || len == NULL || *len < 16 || *len > 255 || *len % 2 ||
        strspn(cipher, "0123456789ABCDEFabcdef") < (size_t)*len || !aes_ready)
        return RC_ERROR;
    uint8_t ctr[16] = {0}, c[127];
    size_t n = (size_t)*len / 2 - 8;
    for (size_t i = 0; i < 8 + n; i++)
        sscanf(cipher + 2 * i, "%2hhx", &c[i]);
    memcpy(ctr, c, 8);
    aes_ctr(ctr, c + 8, out, n);
    out[n] = 0;
    *len = (int)n;
    return RC_SUCCESS;
}

/* ------------------------------------------------------------------------------------------ */
/* Features SQLite (or this library) does not have: each answers with an error and its          */
/* diagnostic on the handle concerned, as the managed callers expect of an absent feature.      */
/* ------------------------------------------------------------------------------------------ */

static short stmt_unsupported(void *hStmt, const char *what)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    diag_push(&s->diag, "HYC00", -1, "[db2app] Optional feature not implemented: %s.", what);
    return RC_ERROR;
}

static short dbc_unsupported(void *hDbc, const char *what)
{
    dbc_t *d = as_dbc(hDbc);
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    diag_push(&d->diag, "HYC00", -1, "[db2app] Optional feature not implemented: %s.", what);
    return RC_ERROR;
}

/* The statement handle inside a parameter block, at the given offset. */
static void *param_stmt(const void *p, size_t off)
{
    void *h = NULL;
    if (p != NULL)
        memcpy(&h, (const char *)p + off, sizeof h);
    return h;
}

/* Catalog functions behind KeyInfo, the command builder and DeriveParameters. */

/* Opens a catalog result on hStmt: a query over SQLite's pragmas with the schema (?1) and table
 * (?2) names bound as text (lengths in characters, -3 NUL-terminated; a NULL schema matches every
 * database). The rows are read with SQLBindCol / SQLFetch (IfxDataReader.cs RetrieveKeyInfo). */
static short catalog_open(void *hStmt, const char *sql, const uint16_t *schema, short n2,
                          const uint16_t *table, short n3)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    stmt_close_cursor(s);
    stmt_release(s);
    if (!stmt_check_conn(s))
        return RC_ERROR;
    if (table == NULL) {
        diag_push(&s->diag, "HY009", -1, "[db2app] The table name is missing.");
        return RC_ERROR;
    }
    s->sql = strdup(sql);
    int rc = s->sql ? sqlite3_prepare_v2(s->dbc->db, s->sql, -1, &s->first, NULL) : SQLITE_NOMEM;
    if (rc != SQLITE_OK) {
        diag_sqlite(&s->diag, s->dbc->db, rc);
        stmt_release(s);
        return RC_ERROR;
    }
    s->st = s->first;
    s->next_off = s->first_tail = strlen(s->sql);
    s->marker_base = 0;
    char *v = schema ? utf16_to_utf8(schema, n2 >= 0 ? n2 : -1) : NULL;
    if (v)
        sqlite3_bind_text(s->st, 1, v, -1, free);
    v = utf16_to_utf8(table, n3 >= 0 ? n3 : -1);
    if (v)
        sqlite3_bind_text(s->st, 2, v, -1, free);
    s->open = 1;
    return RC_SUCCESS;
}

/* SQLPrimaryKeysW: TABLE_CAT, TABLE_SCHEM, TABLE_NAME, COLUMN_NAME, KEY_SEQ, PK_NAME (NULL: SQLite
 * does not name primary keys), from the pk positions of pragma table_info. */
EXPORT short SQLPrimaryKeysW(void *hStmt, const uint16_t *c, short n1, const uint16_t *s,
                             short n2, const uint16_t *t, short n3)
{
    (void)c; (void)n1;
    return catalog_open(hStmt,
        "SELECT NULL AS TABLE_CAT, coalesce(?1, 'main') AS TABLE_SCHEM, ?2 AS TABLE_NAME, p.name AS"
        " COLUMN_NAME, p.pk AS KEY_SEQ, NULL AS PK_NAME FROM pragma_table_info(?2, ?1) p"
        " WHERE p.pk > 0 ORDER BY p.pk",
        s, n2, t, n3);
}

/* SQLSpecialColumnsW, asked for the row-version columns (type 2; IfxDataReader.cs,
 * DB2DataReader.cs KeyInfo): SCOPE, COLUMN_NAME, DATA_TYPE, TYPE_NAME, COLUMN_SIZE, BUFFER_LENGTH,
 * DECIMAL_DIGITS, PSEUDO_COLUMN. SQLite changes no column by itself when a row is updated, so no
 * column of the table is one. */
EXPORT short SQLSpecialColumnsW(void *hStmt, short type, const uint16_t *c, short n1,
                                const uint16_t *s, short n2, const uint16_t *t, short n3,
                                short scope, short nullable)
{
    (void)type; (void)c; (void)n1; (void)scope; (void)nullable;
    return catalog_open(hStmt,
        "SELECT NULL AS SCOPE, p.name AS COLUMN_NAME, db2app_coltype(p.type) AS DATA_TYPE, p.type"
        " AS TYPE_NAME, NULL AS COLUMN_SIZE, NULL AS BUFFER_LENGTH, NULL AS DECIMAL_DIGITS, NULL AS"
        " PSEUDO_COLUMN FROM pragma_table_info(?2, ?1) p WHERE 0",
        s, n2, t, n3);
}

/* SQLStatisticsW: one row per key column of each index of the table (unique 0: unique indexes
 * only, 1: all): TABLE_CAT, TABLE_SCHEM, TABLE_NAME, NON_UNIQUE, INDEX_QUALIFIER, INDEX_NAME,
 * TYPE (3 other), ORDINAL_POSITION, COLUMN_NAME (NULL for an expression), ASC_OR_DESC,
 * CARDINALITY, PAGES, FILTER_CONDITION; no statistics row (SQLite keeps none by default). A NULL
 * schema finds the table as an unqualified name would. */
EXPORT short SQLStatisticsW(void *hStmt, const uint16_t *c, short n1, const uint16_t *s, short n2,
                            const uint16_t *t, short n3, short unique, short reserved)
{
    (void)c; (void)n1; (void)reserved;
#define STATISTICS_SQL(only_unique)                                                              \
        "SELECT NULL AS TABLE_CAT, coalesce(?1, 'main') AS TABLE_SCHEM, ?2 AS TABLE_NAME,"           \
        " 1 - il.\"unique\" AS NON_UNIQUE, NULL AS INDEX_QUALIFIER, il.name AS INDEX_NAME, 3 AS TYPE,"\
        " x.seqno + 1 AS ORDINAL_POSITION, x.name AS COLUMN_NAME, CASE x.\"desc\" WHEN 1 THEN 'D'"   \
        " ELSE 'A' END AS ASC_OR_DESC, NULL AS CARDINALITY, NULL AS PAGES, NULL AS FILTER_CONDITION"\
        " FROM pragma_index_list(?2, ?1) il, pragma_index_xinfo(il.name, ?1) x WHERE x.key = 1"     \
        only_unique " ORDER BY NON_UNIQUE, INDEX_NAME, ORDINAL_POSITION"
    return catalog_open(hStmt, unique == 0 ? STATISTICS_SQL(" AND il.\"unique\" = 1")
                                           : STATISTICS_SQL(""), s, n2, t, n3);
#undef STATISTICS_SQL
}

/* SQLProcedureColumnsW (DeriveParameters, IfxCommandBuilder.cs; DB2CommandBuilder.cs): the
 * parameters of the procedure, read through a data reader on the result description. SQLite has
 * no procedures: the columns, no rows. */
EXPORT short SQLProcedureColumnsW(void *hStmt, const uint16_t *c, short n1, const uint16_t *s,
                                  short n2, const uint16_t *p, short n3, const uint16_t *col,
                                  short n4)
{
    (void)c; (void)n1; (void)col; (void)n4;
    short rc = catalog_open(hStmt, PROCEDURE_COLUMNS(?1, ?2) " WHERE 0", s, n2, p, n3);
    if (rc == RC_SUCCESS && describe(as_stmt(hStmt)) != 0)
        return RC_ERROR;
    return rc;
}

EXPORT short SQLExtendedProcedureColumnsW(void *hStmt, const uint16_t *c, short n1,
                                          const uint16_t *s, short n2, const uint16_t *p,
                                          short n3, const uint16_t *col, short n4,
                                          const uint16_t *m, short n5)
{
    (void)c; (void)n1; (void)s; (void)n2; (void)p; (void)n3; (void)col; (void)n4; (void)m;
    (void)n5;
    return stmt_unsupported(hStmt, "stored procedures (SQLExtendedProcedureColumnsW)");
}

/* IBM.Data.DB2's DeriveParameters reads the current function path first; SQLite has none, so the answer
   is no path (NULL) and the caller goes on to SQLProcedureColumnsW. */
EXPORT short SQLGetCurrentFunctionPathADONET(void *hStmt, void **ppPath)
{
    if (ppPath)
        *ppPath = NULL;
    return as_stmt(hStmt) ? RC_SUCCESS : RC_INVALID_HANDLE;
}

/* Column-bound access (SQLBindCol/SQLFetch/SQLGetData), used after the catalog functions above. */
/* SQLBindCol(hStmt, col (1-based), cType, buf, bufLen, int32 *ind): SQLFetch writes the column
 * there (WCHAR: UTF-16LE NUL-terminated, CHAR: NUL-terminated bytes, ind = byte length without
 * the NUL; SHORT/LONG: the integer); buf and ind NULL unbind the column. */
EXPORT short SQLBindCol(void *hStmt, short col, short type, void *value, int len, void *ind)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (col < 1 || col > MAX_BOUND) {
        diag_push(&s->diag, "07009", -1, "[db2app] Invalid descriptor index %d.", col);
        return RC_ERROR;
    }
    if (type != -8 && type != 1 && type != 5 && type != -15 && type != 4 && type != -16) {
        diag_push(&s->diag, "HY003", -1, "[db2app] Program type %d is not supported.", type);
        return RC_ERROR;
    }
    bound_col *b = &s->binds[col - 1];
    b->type = type;
    b->buf = value;
    b->len = len;
    b->ind = ind;
    return RC_SUCCESS;
}

/* SQLFetch: the next row of the result open on hStmt into the bound columns; 0, 1 (01004 when a
 * string was cut to its buffer), 100 at the end. */
EXPORT short SQLFetch(void *hStmt)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (!s->open || s->st == NULL) {
        diag_push(&s->diag, "24000", -1, "[db2app] Invalid cursor state: no result is open.");
        return RC_ERROR;
    }
    if (s->done)
        return RC_NO_DATA;
    int rc = sqlite3_step(s->st);
    if (rc == SQLITE_DONE) {
        s->done = 1;
        return RC_NO_DATA;
    }
    if (rc != SQLITE_ROW) {
        diag_sqlite(&s->diag, s->dbc->db, rc);
        s->done = 1;
        return RC_ERROR;
    }
    int trunc = 0, ncols = sqlite3_column_count(s->st);
    for (int i = 0; i < MAX_BOUND; i++) {
        bound_col *b = &s->binds[i];
        long bytes = 0;
        if (b->buf == NULL && b->ind == NULL)
            continue;
        if (i >= ncols || sqlite3_column_type(s->st, i) == SQLITE_NULL) {
            if (b->ind)
                *b->ind = -1;
            continue;
        }
        const char *text = (const char *)sqlite3_column_text(s->st, i);
        if (b->type == -8) {
            trunc |= put_wstr(b->buf, b->len, text, &bytes);
        } else if (b->type == 1) {
            bytes = (long)strlen(text);
            if (b->buf != NULL && b->len > 0) {
                long fit = bytes < b->len - 1 ? bytes : b->len - 1;
                memcpy(b->buf, text, (size_t)fit);
                ((char *)b->buf)[fit] = 0;
                trunc |= fit < bytes;
            }
        } else if (b->type == 5 || b->type == -15) {
            int16_t v = (int16_t)sqlite3_column_int(s->st, i);
            if (b->buf)
                memcpy(b->buf, &v, sizeof v);
            bytes = sizeof v;
        } else {
            int32_t v = sqlite3_column_int(s->st, i);
            if (b->buf)
                memcpy(b->buf, &v, sizeof v);
            bytes = sizeof v;
        }
        if (b->ind)
            *b->ind = (int32_t)bytes;
    }
    if (trunc) {
        diag_push(&s->diag, "01004", 0, "[db2app] String data, right truncated.");
        return RC_SUCCESS_WITH_INFO;
    }
    return RC_SUCCESS;
}

/* SQLGetData(hStmt, col, cType, buf, bufLen, out ind) (db2app.h; IfxDataStream.Read): the value
 * of column col of the row last handed out, piece by piece: -2 BINARY and -363 BINARYXML as the
 * value's bytes (text as UTF-8), -8 WCHAR as UTF-16LE with a 2-byte NUL after each piece. */
EXPORT short SQLGetData(void *hStmt, short col, short type, void *value, int len, int *ind)
{
    stmt_t *s = as_stmt(hStmt);
    if (ind)
        *ind = 0;
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (!s->open || s->st == NULL || s->rows_sent == 0 || s->has_row || s->done) {
        diag_push(&s->diag, "24000", -1, "[db2app] Invalid cursor state: no current row.");
        return RC_ERROR;
    }
    if (col < 1 || col > s->ncols) {
        diag_push(&s->diag, "07009", -1, "[db2app] Invalid descriptor index %d.", col);
        return RC_ERROR;
    }
    if (type != -2 && type != -363 && type != -8) {
        diag_push(&s->diag, "HY003", -1, "[db2app] Program type %d out of range.", type);
        return RC_ERROR;
    }
    if (s->gd_col != col) {
        s->gd_col = col;
        s->gd_off = 0;
    } else if (s->gd_off < 0) {
        return RC_NO_DATA;
    }
    if (sqlite3_column_type(s->st, col - 1) == SQLITE_NULL) {
        if (ind)
            *ind = DB2APP_IND_NULL;
        s->gd_off = -1;
        return RC_SUCCESS;
    }
    const unsigned char *v = type == -8 ? sqlite3_column_text16(s->st, col - 1)
                                        : sqlite3_column_blob(s->st, col - 1);
    long total = type == -8 ? sqlite3_column_bytes16(s->st, col - 1)
                            : sqlite3_column_bytes(s->st, col - 1);
    long left = total - s->gd_off;
    if (left <= 0 && s->gd_off > 0)
        return RC_NO_DATA;
    int term = type == -8 ? 2 : 0;
    long room = len - term;
    if (type == -8)
        room &= ~1L;
    if (room < 0 || value == NULL)
        room = 0;
    long piece = left < room ? left : room;
    if (piece > 0)
        memcpy(value, v + s->gd_off, (size_t)piece);
    if (term && len >= piece + term && value != NULL)
        memset((unsigned char *)value + piece, 0, 2);
    if (ind)
        *ind = (int)left;
    s->gd_off += piece;
    if (piece < left) {
        diag_push(&s->diag, "01004", 0, "[db2app] String data, right truncation.");
        return RC_SUCCESS_WITH_INFO;
    }
    s->gd_off = -1;
    return RC_SUCCESS;
}

EXPORT short SQLColAttributeW(void *hStmt, short col, short field, void *cattr, short len,
                              short *outlen, int *nattr)
{
    (void)col; (void)field; (void)cattr; (void)len;
    if (outlen)
        *outlen = 0;
    if (nattr)
        *nattr = 0;
    return stmt_unsupported(hStmt, "SQLColAttributeW");
}

EXPORT short SQLGetStmtAttrW(void *hStmt, int attr, void *value, int len, int *outlen)
{
    (void)value; (void)len;
    if (outlen)
        *outlen = 0;
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    diag_push(&s->diag, "HY092", -1, "[db2app] Statement attribute %d is not supported.", attr);
    return RC_ERROR;
}

/* Scrollable and updatable cursors, LOB streaming, result-set objects, bulk copy. */
/* SQLFetchScrollADONET(IfxFetchScrollParameters*) (IfxDataBuffer.cs FetchScroll): a rowset of
 * iRowsToFetch rows of a scrollable cursor. sFetchType 2 First, 3 Last, 5 Absolute (lRowsOffset
 * 0-based), 6 Relative (lRowsOffset from the row after the last rowset handed out). Out:
 * pDataBuffer / iDataBufferSize (the rows, in the row format), hRow (the handle of the rowset's
 * first row, for SQLDeleteWcoADONET), fetchInfo.uiRowsFetched / uiRowsObtained (rows in the
 * rowset), bfRowStatus 0. NO_DATA before the first or after the last row. Layout (x86-64):
 * 104 bytes (iDataBufferSize 8 bytes at +16; IBM.Data.Prireria's FetchParameters.cs, and IBM.Data.DB2), or
 * 96 (the repeat IBM.Data.Prireria/src/Repeats/IfxFetchScrollParameters.cs: 4 bytes at +12), told apart by iSize. */
EXPORT short SQLFetchScrollADONET(void *pParam)
{
    unsigned char *p = pParam;
    int32_t size = 0, want = 0;
    int16_t type = 0;
    int64_t off = 0;
    if (p == NULL)
        return RC_ERROR;
    memcpy(&size, p, 4);
    int wide = size == 104, o_stmt = wide ? 24 : 16, o_info = wide ? 56 : 48;
    stmt_t *s = as_stmt(param_stmt(p, (size_t)o_stmt));
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    memcpy(&type, p + 6, 2);
    memcpy(&want, p + 8, 4);
    memcpy(&off, p + o_stmt + 24, 8);
    void *none = NULL;
    int32_t zero = 0;
    memset(p + (wide ? 16 : 12), 0, wide ? 8 : 4);
    memcpy(p + o_stmt + 8, &none, sizeof none);
    memcpy(p + o_stmt + 16, &none, sizeof none);
    memcpy(p + o_info + 12, &zero, 4);
    memcpy(p + o_info + 40, &zero, 4);
    memcpy(p + o_info + 44, &zero, 4);
    if (!s->open || !s->cursor) {
        diag_push(&s->diag, "HY106", -1, "[db2app] Fetch type out of range: the cursor is not scrollable.");
        return RC_ERROR;
    }
    long k = want > 0 ? want : 1, start;
    switch (type) {
    case 2: start = 0; break;
    case 3: start = s->nsrows - k < 0 ? 0 : s->nsrows - k; break;
    case 5: start = (long)off; break;
    case 6: start = s->spos + (long)off; break;
    default:
        diag_push(&s->diag, "HY106", -1, "[db2app] Fetch type %d out of range.", type);
        return RC_ERROR;
    }
    if (start < 0 || start >= s->nsrows) {
        s->spos = start < 0 ? 0 : s->nsrows;
        return RC_NO_DATA;
    }
    if (start + k > s->nsrows)
        k = s->nsrows - start;
    int len = 0;
    unsigned char *buf = NULL;
    if (scroll_rowset(s, start, k, &len, &buf) != RC_SUCCESS)
        return RC_ERROR;
    uint64_t blen = (uint64_t)len;
    uint32_t blen32 = (uint32_t)len;
    int32_t got = (int32_t)k;
    void *hrow = (void *)(intptr_t)(start + 1);
    if (wide)
        memcpy(p + 16, &blen, 8);
    else
        memcpy(p + 12, &blen32, 4);
    memcpy(p + o_stmt + 8, &buf, sizeof buf);
    memcpy(p + o_stmt + 16, &hrow, sizeof hrow);
    memcpy(p + o_info + 12, &got, 4);
    memcpy(p + o_info + 40, &got, 4);
    s->spos = start + k;
    return RC_SUCCESS;
}

/* SQLGetWorkingDataSetADONET(IfxGetWorkingDataSetParameters*), after a scroll fetch: +0 iSize,
 * +8 hStmt; out +16 pStmtInfoOut (NULL: nothing stays latched), +24 pOutputDD, +32 cursor name
 * (NULL), +40 .. +88 the work areas SQLFetchADONET hands out, in its order. */
EXPORT short SQLGetWorkingDataSetADONET(void *pParam)
{
    unsigned char *p = pParam;
    stmt_t *s = as_stmt(param_stmt(p, 8));
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (s->work == NULL)
        s->work = calloc(1, 5 * WORK_PART + WORK_SCRATCH + WORK_BIG);
    if (s->work == NULL) {
        diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
        return RC_ERROR;
    }
    void *v[10] = { NULL, s->open && s->ncols > 0 ? s->dd : NULL, NULL, s->work,
                    s->work + WORK_PART, s->work + 2 * WORK_PART, s->work + 3 * WORK_PART,
                    s->work + 4 * WORK_PART, s->work + 5 * WORK_PART,
                    s->work + 5 * WORK_PART + WORK_SCRATCH };
    memcpy(p + 16, v, sizeof v);
    return RC_SUCCESS;
}

/* Asked only for rows added through the cursor (fetchInfo.bfRowStatus 1), which is never. */
EXPORT short SQLGetFlowDDsADONET(void *hStmt, void *pFlowDDs)
{
    (void)pFlowDDs;
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    diag_push(&s->diag, "HY010", -1, "[db2app] Function sequence error: the cursor has no added rows.");
    return RC_ERROR;
}

static short bind_value(stmt_t *s, int idx, const IfxParamInfo *p, const unsigned char *v,
                        int32_t len, int32_t ind);

/* Runs a statement of its own beside the cursor (positioned delete, insert or delete through the
 * cursor) in the connection's transaction, waiting for locks up to timeout seconds. */
static short side_run(stmt_t *s, sqlite3_stmt *st, int timeout, int *changes)
{
    dbc_t *d = s->dbc;
    if (!stmt_check_conn(s))
        return RC_ERROR;
    if (!d->autocommit && sqlite3_get_autocommit(d->db) && run_sql(d, &s->diag, "BEGIN") != RC_SUCCESS)
        return RC_ERROR;
    sqlite3_busy_timeout(d->db, (timeout > 0 && timeout < INT32_MAX / 1000) ? timeout * 1000 : INT32_MAX);
    int rc = sqlite3_step(st);
    if (rc != SQLITE_DONE && rc != SQLITE_ROW) {
        diag_sqlite(&s->diag, d->db, rc);
        return RC_ERROR;
    }
    *changes = sqlite3_changes(d->db);
    return RC_SUCCESS;
}

/* SQLDeleteWcoADONET(IfxDeleteWcoParameters*) (IfxResultSet.Delete): +0 iSize (32), +4
 * fRebuildStmt, +8 iCommandTimeout, +16 hStmt, +24 hRow (a handle SQLFetchScrollADONET gave):
 * deletes that row of an updatable cursor from its base table, by its rowid. 24512 when the row
 * is gone already (changed by another statement: a concurrency violation to the caller). */
EXPORT short SQLDeleteWcoADONET(void *pParam)
{
    unsigned char *p = pParam;
    int32_t timeout = 0;
    void *hrow = NULL;
    stmt_t *s = as_stmt(param_stmt(p, 16));
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    memcpy(&timeout, p + 8, 4);
    memcpy(&hrow, p + 24, sizeof hrow);
    long r = (long)(intptr_t)hrow - 1;
    if (!s->open || !s->updatable || s->base_table == NULL) {
        diag_push(&s->diag, "HY092", -1, "[db2app] The cursor is not updatable.");
        return RC_ERROR;
    }
    if (r < 0 || r >= s->nsrows || s->srows[r].deleted) {
        diag_push(&s->diag, "HY109", -1, "[db2app] Invalid cursor position: no row to delete.");
        return RC_ERROR;
    }
    char *sql = sqlite3_mprintf("DELETE FROM \"%w\" WHERE rowid = ?", s->base_table);
    sqlite3_stmt *st = NULL;
    int changes = 0;
    short rc = RC_ERROR;
    if (sql == NULL || sqlite3_prepare_v2(s->dbc->db, sql, -1, &st, NULL) != SQLITE_OK) {
        diag_sqlite(&s->diag, s->dbc->db, sqlite3_errcode(s->dbc->db));
    } else {
        sqlite3_bind_int64(st, 1, s->srows[r].rowid);
        rc = side_run(s, st, timeout, &changes);
    }
    sqlite3_finalize(st);
    sqlite3_free(sql);
    if (rc == RC_SUCCESS && changes == 0) {
        diag_push(&s->diag, "24512", -1, "[db2app] The row was deleted or changed by another statement.");
        return RC_ERROR;
    }
    if (rc == RC_SUCCESS)
        s->srows[r].deleted = 1;
    return rc;
}

/* SQLExecResultSetADONET(IfxExecResultSetParameters*) (IfxResultSet.Insert / Delete): +0 iSize
 * (56), +4 sStmtType (15 INSERT, 8 DELETE), +8 iCommandTimeout, +12 iNumParams, out +16
 * iRowsAffected, +20 bfCommandBehavior, +24 hStmt, +32 hRow, +40 pszSqlStrIn (UTF-16), +48
 * rgParamInfo (record i binds marker i + 1). Runs the text beside the cursor, which stays as it
 * is; a DELETE that finds no row answers NO_DATA. */
EXPORT short SQLExecResultSetADONET(void *pParam)
{
    unsigned char *p = pParam;
    int16_t type = 0;
    int32_t timeout = 0, n = 0, rows = 0;
    const uint16_t *text = NULL;
    const unsigned char *recs = NULL;
    stmt_t *s = as_stmt(param_stmt(p, 24));
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    memcpy(&type, p + 4, 2);
    memcpy(&timeout, p + 8, 4);
    memcpy(&n, p + 12, 4);
    memcpy(&text, p + 40, sizeof text);
    memcpy(&recs, p + 48, sizeof recs);
    memcpy(p + 16, &rows, 4);
    if (!s->open || !s->updatable) {
        diag_push(&s->diag, "HY092", -1, "[db2app] The cursor is not updatable.");
        return RC_ERROR;
    }
    char *u8 = text ? utf16_to_utf8(text, -1) : NULL;
    char *sql = u8 ? rewrite_sql(u8) : NULL;
    free(u8);
    sqlite3_stmt *st = NULL, *cursor_st = s->st;
    short rc = RC_ERROR;
    if (sql == NULL) {
        diag_push(&s->diag, "HY009", -1, "[db2app] No statement text.");
    } else if (sqlite3_prepare_v2(s->dbc->db, sql, -1, &st, NULL) != SQLITE_OK || st == NULL) {
        diag_sqlite(&s->diag, s->dbc->db, sqlite3_errcode(s->dbc->db));
    } else {
        rc = RC_SUCCESS;
        s->st = st;   /* bind_value binds on s->st */
        for (int i = 0; i < n && recs && rc == RC_SUCCESS; i++) {
            IfxParamInfo r;
            memcpy(&r, recs, sizeof r);
            recs += r.iDb2ParamInfoSize > 0 ? r.iDb2ParamInfoSize : (int)sizeof r;
            rc = bind_value(s, i + 1, &r, r.pData, r.piDataLength ? *r.piDataLength : 0,
                            r.piIndicator ? *r.piIndicator : 0);
        }
        s->st = cursor_st;
        if (rc == RC_SUCCESS)
            rc = side_run(s, st, timeout, &rows);
    }
    sqlite3_finalize(st);
    free(sql);
    if (rc != RC_SUCCESS)
        return rc;
    memcpy(p + 16, &rows, 4);
    return (type == 8 && rows == 0) ? RC_NO_DATA : RC_SUCCESS;
}

EXPORT short SQLFetchLobsADONET(void *hStmt, unsigned int uiRowSetEXTDTAs)
{
    (void)uiRowSetEXTDTAs;
    return stmt_unsupported(hStmt, "LOB values");
}

/* No LOB data or locators are ever handed out, so there is nothing to clear or free. */
EXPORT short SQLClearDataInfoListADONET(void *hStmt)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    return RC_SUCCESS;
}

EXPORT short SQLFreeLOBLocatorsADONET(void *hStmt)
{
    return SQLClearDataInfoListADONET(hStmt);
}

/* Bulk copy (db2app.h "Bulk copy"; IfxBulkCopy.WriteToServer.cs WriteToServer): the INSERT is compiled once
 * by the first row, each row binds its records to it and runs it. */
static short stmt_compile(stmt_t *s, const uint16_t *text);
static void exec_restart(stmt_t *s);
static short run_current(stmt_t *s);

static short bulk_row(stmt_t *s, int n, const IfxParamInfo *recs)
{
    if (s->bulk_cancel) {
        diag_push(&s->diag, "HY008", -1, "[db2app] Operation canceled.");
        return RC_ERROR;
    }
    exec_restart(s);
    free(s->params);
    s->params = NULL;
    s->nparams = 0;
    s->array_rows = 0;
    if (n > 0 && recs != NULL) {
        s->params = calloc((size_t)n, sizeof(IfxParamInfo));
        if (s->params == NULL) {
            diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
            return RC_ERROR;
        }
        const unsigned char *p = (const unsigned char *)recs;
        for (int i = 0; i < n; i++) {
            memcpy(&s->params[i], p, sizeof(IfxParamInfo));
            p += s->params[i].iDb2ParamInfoSize > 0 ? s->params[i].iDb2ParamInfoSize
                                                    : (int)sizeof(IfxParamInfo);
        }
        s->nparams = n;
    }
    if (run_current(s) != RC_SUCCESS)
        return RC_ERROR;
    if (s->open) {
        stmt_close_cursor(s);
        diag_push(&s->diag, "42601", -1, "[db2app] The bulk copy statement returned a result set.");
        return RC_ERROR;
    }
    return RC_SUCCESS;
}

EXPORT short SQLBulkCopyFirstRowADONET(void *pParam)
{
    IfxBulkCopyFirstRowParameters *x = pParam;
    if (x == NULL || x->iSize != (int32_t)sizeof(IfxBulkCopyFirstRowParameters))
        return RC_ERROR;
    stmt_t *s = as_stmt(x->hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (s->bulk) {
        diag_push(&s->diag, "HY010", -1, "[db2app] Function sequence error: a bulk copy is running.");
        return RC_ERROR;
    }
    if (stmt_compile(s, x->pInsertStmt) != RC_SUCCESS)
        return RC_ERROR;
    s->prepared = 1;
    s->timeout = x->bDisableTimeout ? 0 : x->iOrgCommandTimeout;
    s->behavior = 0;
    s->want_cursor = 0;
    s->max_rows = 0;
    s->bulk_cancel = 0;
    s->bulk_txn = 0;
    if (s->dbc->autocommit && sqlite3_get_autocommit(s->dbc->db)) {
        if (run_sql(s->dbc, &s->diag, "BEGIN") != RC_SUCCESS)
            return RC_ERROR;
        s->bulk_txn = 1;
    }
    s->bulk = 1;
    return bulk_row(s, x->iNumParams, x->prgParamInfo);
}

EXPORT short SQLBulkCopyOneRowADONET(void *pParam)
{
    IfxBulkCopyOneRowParameters *x = pParam;
    if (x == NULL || x->iSize != (int32_t)sizeof(IfxBulkCopyOneRowParameters))
        return RC_ERROR;
    stmt_t *s = as_stmt(x->hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (!s->bulk) {
        diag_push(&s->diag, "HY010", -1, "[db2app] Function sequence error: no bulk copy is running.");
        return RC_ERROR;
    }
    return bulk_row(s, x->iNumParams, x->prgParamInfo);
}

EXPORT short SQLStopBulkCopyADONET(void *hStmt, int iCommandTimeout, int bWantCommit)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (!s->bulk) {
        diag_push(&s->diag, "HY010", -1, "[db2app] Function sequence error: no bulk copy is running.");
        return RC_ERROR;
    }
    short rc = RC_SUCCESS;
    if (s->bulk_txn && !sqlite3_get_autocommit(s->dbc->db))
        rc = (short)run_sql(s->dbc, &s->diag, bWantCommit ? "COMMIT" : "ROLLBACK");
    s->bulk = s->bulk_txn = s->bulk_cancel = 0;
    s->timeout = iCommandTimeout;
    return rc;
}

/* Database and package administration (TestConn -bind and the create/drop calls). */

/* SQLCreateDb / SQLDropDb on an attachment (IfxConnPool.Diagnostics.cs, DB2ConnPool.Diagnostics.cs CreateDatabase,
 * DropDatabase): a database is a SQLite file, so creating one makes an empty file (an empty file
 * is an empty database; an existing file is an existing database) and dropping one deletes it,
 * found as connect finds it. The name is the NUL-terminated string (the length passed counts
 * characters); code set and mode have no meaning for SQLite. */
static short db_file(void *hDbc, const char *dsn, int drop)
{
    dbc_t *d = as_dbc(hDbc);
    if (d == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&d->diag);
    if (dsn == NULL || dsn[0] == 0) {
        diag_push(&d->diag, "HY009", -1, "[db2app] No database name.");
        return RC_ERROR;
    }
    char *path = drop ? resolve_path_nocase(dsn) : strdup(dsn);
    int fd = drop || path == NULL ? -1 : open(path, O_WRONLY | O_CREAT | O_EXCL, 0666);
    int rc = drop ? (path ? unlink(path) : -1) : (fd < 0 ? -1 : close(fd));
    if (rc != 0)
        diag_push(&d->diag, errno == EEXIST ? "42710" : "HY000", -errno,
                  "[db2app] Cannot %s database \"%s\": %s.", drop ? "drop" : "create", dsn,
                  errno == EEXIST ? "it already exists" : strerror(errno));
    free(path);
    return rc == 0 ? RC_SUCCESS : RC_ERROR;
}

EXPORT short SQLCreateDb(void *hDbc, const char *dsn, int n1, const char *codeset, int n2,
                         const char *mode, int n3)
{
    (void)n1; (void)codeset; (void)n2; (void)mode; (void)n3;
    return db_file(hDbc, dsn, 0);
}

EXPORT short SQLDropDb(void *hDbc, const char *dsn, int n1)
{
    (void)n1;
    return db_file(hDbc, dsn, 1);
}

EXPORT short SQLCreatePkg(void *hDbc, const char *file, int n1, const char *opts, int n2)
{
    (void)file; (void)n1; (void)opts; (void)n2;
    return dbc_unsupported(hDbc, "packages (SQLCreatePkg)");
}

/* The local database catalog: the <dsn alias=".." name=".." host=".." port=".."/> entries of the
 * <dsncollection> of the driver's db2dsdriver.cfg (SQLGetCfgFileName), in file order, as the
 * records the enumerators read (IfxDataSourceEnumerator.cs, DB2DataSourceEnumerator.cs):
 * next record, then alias, name, server (host), service (port) and instance name, each an ANSI
 * string or NULL. An entry without a host is a database of this machine; none has an instance. */
typedef struct dsn_rec {
    struct dsn_rec *next;
    char *alias, *name, *host, *port, *instance;
} dsn_rec;

/* The value of attribute key in the tag text [p, end), the five predefined XML entities decoded;
 * malloc'd, NULL when the tag has no such attribute or it is empty. */
static char *xml_attr(const char *p, const char *end, const char *key)
{
    static const char *const ent[][2] = { { "&amp;", "&" }, { "&lt;", "<" }, { "&gt;", ">" },
                                          { "&quot;", "\"" }, { "&apos;", "'" } };
    while (p < end) {
        p += strspn(p, " \t\r\n");
        const char *k = p;
        p += strcspn(p, " \t\r\n=/>");
        size_t kl = (size_t)(p - k);
        p += strspn(p, " \t\r\n");
        if (kl == 0 || p >= end || *p != '=')
            return NULL;
        p += 1 + strspn(p + 1, " \t\r\n");
        const char *v = p + 1;
        const char *ve = (*p == '"' || *p == '\'') ? memchr(v, *p, (size_t)(end - v)) : NULL;
        if (ve == NULL)
            return NULL;
        p = ve + 1;
        if (kl != strlen(key) || strncmp(k, key, kl) != 0)
            continue;
        if (ve == v)
            return NULL;
        char *out = malloc((size_t)(ve - v) + 1), *o = out;
        while (out != NULL && v < ve) {
            size_t e = 0;
            while (e < 5 && strncmp(v, ent[e][0], strlen(ent[e][0])) != 0)
                e++;
            *o++ = e < 5 ? ent[e][1][0] : *v;
            v += e < 5 ? strlen(ent[e][0]) : 1;
        }
        if (out != NULL)
            *o = 0;
        return out;
    }
    return NULL;
}

static void dsn_free(dsn_rec *r)
{
    while (r != NULL) {
        dsn_rec *next = r->next;
        free(r->alias);
        free(r->name);
        free(r->host);
        free(r->port);
        free(r);
        r = next;
    }
}

/* The entries of the file; NULL when there is no file or it has none. Comments hold none. */
static dsn_rec *dsn_catalog(void)
{
    char path[4096], chunk[4096];
    dsn_rec *first = NULL, **tail = &first;
    sbuf b = {0};
    size_t n;
    FILE *f = SQLGetCfgFileName(path, sizeof path) == RC_SUCCESS ? fopen(path, "rb") : NULL;
    if (f == NULL)
        return NULL;
    while ((n = fread(chunk, 1, sizeof chunk, f)) > 0)
        sb_add(&b, chunk, n);
    fclose(f);
    for (char *c = b.p ? strstr(b.p, "<!--") : NULL; c; c = strstr(c, "<!--")) {
        char *e = strstr(c, "-->");
        e = e ? e + 3 : c + strlen(c);
        memset(c, ' ', (size_t)(e - c));
    }
    char *coll = b.p ? strstr(b.p, "<dsncollection") : NULL;
    char *cend = coll ? strstr(coll, "</dsncollection") : NULL;
    for (char *t = coll ? strstr(coll + 1, "<dsn") : NULL; t && (!cend || t < cend);
         t = strstr(t + 1, "<dsn")) {
        char *end = strchr(t, '>');
        dsn_rec *r = end && t[4] && strchr(" \t\r\n/", t[4]) ? calloc(1, sizeof *r) : NULL;
        if (r == NULL)
            continue;
        r->alias = xml_attr(t + 4, end, "alias");
        r->name = xml_attr(t + 4, end, "name");
        r->host = xml_attr(t + 4, end, "host");
        r->port = xml_attr(t + 4, end, "port");
        *tail = r;
        tail = &r->next;
    }
    free(b.p);
    return first;
}

/* The name (the SQLite file) of the entry whose alias is db, matched without regard to case as
 * database names are; NULL when db is no catalogued alias. */
static char *dsn_lookup(const char *db)
{
    char *name = NULL;
    dsn_rec *all = dsn_catalog();
    for (dsn_rec *r = all; r != NULL && name == NULL; r = r->next)
        if (r->alias != NULL && r->name != NULL && strcasecmp(r->alias, db) == 0)
            name = strdup(r->name);
    dsn_free(all);
    return name;
}

/* SQLEnumerateLocalCatalogADONET: the first record, freed with SQLEnumerateCleanupADONET; an
 * empty catalog is NO_DATA. */
EXPORT short SQLEnumerateLocalCatalogADONET(void *hEnv, void **ppDbRecord)
{
    env_t *e = as_env(hEnv);
    if (ppDbRecord)
        *ppDbRecord = NULL;
    if (e == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&e->diag);
    dsn_rec *first = dsn_catalog();
    if (ppDbRecord)
        *ppDbRecord = first;
    else
        dsn_free(first);
    return first ? RC_SUCCESS : RC_NO_DATA;
}

EXPORT short SQLEnumerateCleanupADONET(void *pDbRecords)
{
    dsn_free(pDbRecords);
    return RC_SUCCESS;
}

/* The licence check (IfxConnPool.Diagnostics.cs InternalOperation23) always refuses here. */
EXPORT short CLI_CheckLicense(const char *szLicenseFileName, void *pDbcInfoIn)
{
    (void)szLicenseFileName;
    (void)pDbcInfoIn;
    return RC_ERROR;
}

/* Client-side statistics (IBM.Data.DB2): unreachable while SQLInitializeADONET reports isCscInitialized 0. */
EXPORT void CSCSendLogStatisticsADONET(void) {}

static short csc_absent(int *a, int *b, int *c)
{
    if (a)
        *a = 0;
    if (b)
        *b = 0;
    if (c)
        *c = 0;
    return RC_ERROR;
}

EXPORT short CSCStartTxnTimerADONET(void *h, int *status) { (void)h; return csc_absent(status, 0, 0); }
EXPORT short CSCEndTxnTimerADONET(void *h, int *status) { (void)h; return csc_absent(status, 0, 0); }
EXPORT short CSCStartStmtTimerADONET(void *h, short a, int b, int *status)
{
    (void)h; (void)a; (void)b;
    return csc_absent(status, 0, 0);
}
EXPORT short CSCEndStmtTimerADONET(void *h, short a, int b, int c, int *status)
{
    (void)h; (void)a; (void)b; (void)c;
    return csc_absent(status, 0, 0);
}
EXPORT short CSCDoPreConnectADONET(void *h, short a, short b, int *o1, int *o2, void *data)
{
    (void)h; (void)a; (void)b; (void)data;
    return csc_absent(o1, o2, 0);
}
EXPORT short CSCDoPostConnectADONET(void *h, void *h2, const char *s1, short a, short b, int *o1,
                                    int *o2, int *o3, void *data, const char *s2)
{
    (void)h; (void)h2; (void)s1; (void)a; (void)b; (void)data; (void)s2;
    return csc_absent(o1, o2, o3);
}
EXPORT short CSCBeginValidateInfoADONET(void *h, void *p, int n)
{
    (void)h; (void)p; (void)n;
    return RC_ERROR;
}
EXPORT short CSCEndValidateInfoADONET(void *h, short a, short b, void *p, int n)
{
    (void)h; (void)a; (void)b; (void)p; (void)n;
    return RC_ERROR;
}
EXPORT short SendApplicationErrorsToDSMADONET(void *hEnv, void *hDbc, int token)
{
    (void)hEnv; (void)token;
    return dbc_unsupported(hDbc, "client-side statistics");
}

/* ------------------------------------------------------------------------------------------ */
/* Trace records (IfxTrace.cs, DB2Trace.cs): reached only while nmpTraceOn reports tracing       */
/* on, which it never does here; this library keeps no trace, so the records go nowhere.        */
/* ------------------------------------------------------------------------------------------ */

#define TRACE_SINK(name) EXPORT void name() {}
TRACE_SINK(nmpPDEntry) TRACE_SINK(nmpPDEntry1) TRACE_SINK(nmpPDEntry2) TRACE_SINK(nmpPDEntry3)
TRACE_SINK(nmpPDEntry4) TRACE_SINK(nmpPDEntry5) TRACE_SINK(nmpPDEntry6) TRACE_SINK(nmpPDEntry7)
TRACE_SINK(nmpPDMarker) TRACE_SINK(nmpPDMarker1) TRACE_SINK(nmpPDData1) TRACE_SINK(nmpPDData2)
TRACE_SINK(nmpPDData3) TRACE_SINK(nmpPDData4) TRACE_SINK(nmpPDData5) TRACE_SINK(nmpPDData6)
TRACE_SINK(nmpPDData7) TRACE_SINK(nmpPDExit) TRACE_SINK(nmpPDExit1) TRACE_SINK(nmpPDExit2)
TRACE_SINK(nmpPDExit3) TRACE_SINK(nmpApiEntry) TRACE_SINK(nmpApiRetcode) TRACE_SINK(nmpApiDataInt)
TRACE_SINK(nmpApiDataStr) TRACE_SINK(nmpFncEntry) TRACE_SINK(nmpFncRetcode) TRACE_SINK(nmpFncDataInt)
TRACE_SINK(nmpFncDataInt2) TRACE_SINK(nmpFncDataStr) TRACE_SINK(nmpFncDataStr2)
TRACE_SINK(nmpFncDataByte) TRACE_SINK(nmpFncEntryAlt) TRACE_SINK(nmpFncRetcodeAlt)
TRACE_SINK(nmpFncDataAltInt) TRACE_SINK(nmpFncDataAltInt2) TRACE_SINK(nmpFncDataAltStr)
TRACE_SINK(nmpFncDataAltByte)

/* ------------------------------------------------------------------------------------------ */
/* Statements: prepare, parameters, execution (the contract in db2app.h)                       */
/* ------------------------------------------------------------------------------------------ */

/* Statements that must not be wrapped in the transaction opened for autocommit off (a SAVEPOINT
 * is wrapped: it nests in that transaction, so releasing it commits nothing). */
static int txn_control(const char *kw)
{
    static const char *const k[] = { "BEGIN", "COMMIT", "END", "ROLLBACK", "RELEASE",
                                     "VACUUM", "ATTACH", "DETACH" };
    for (size_t i = 0; i < sizeof k / sizeof k[0]; i++)
        if (strcmp(kw, k[i]) == 0)
            return 1;
    return 0;
}

/* Compiles the next statement of s->sql from offset off (empty statements skipped); *st is NULL
 * at the end of the text. *tail gets the offset after the statement. */
static short compile_next(stmt_t *s, size_t off, sqlite3_stmt **st, size_t *tail)
{
    const char *p = s->sql + off, *t = NULL;
    *st = NULL;
    *tail = strlen(s->sql);
    while (*p) {
        int rc = sqlite3_prepare_v2(s->dbc->db, p, -1, st, &t);
        if (rc != SQLITE_OK) {
            diag_sqlite(&s->diag, s->dbc->db, rc);
            return RC_ERROR;
        }
        if (*st != NULL) {
            *tail = (size_t)(t - s->sql);
            return RC_SUCCESS;
        }
        if (t == NULL || t == p)
            break;
        p = t;
    }
    return RC_SUCCESS;
}

/* Compiles a new command text (UTF-16) on s after rewriting it (rewrite_sql); its first statement
 * is compiled now, the others when SQLMoreResultsADONET reaches them. */
static short stmt_compile(stmt_t *s, const uint16_t *text)
{
    stmt_close_cursor(s);
    stmt_release(s);
    if (!stmt_check_conn(s))
        return RC_ERROR;
    if (text == NULL) {
        diag_push(&s->diag, "HY009", -1, "[db2app] No statement text.");
        return RC_ERROR;
    }
    char *u8 = utf16_to_utf8(text, -1);
    s->sql = u8 ? rewrite_sql(u8) : NULL;
    free(u8);
    if (s->sql == NULL) {
        diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
        return RC_ERROR;
    }
    /* A routine call (CommandType.StoredProcedure builds "{CALL p(?)}" or "{?=CALL p(?)}"):
     * SQLite has no stored procedures. */
    const char *c = s->sql + strspn(s->sql, " \t\r\n");
    if (*c == '{')
        c += 1 + strspn(c + 1, " \t\r\n");
    if (*c == '?') {
        c += 1 + strspn(c + 1, " \t\r\n");
        if (*c == '=')
            c += 1 + strspn(c + 1, " \t\r\n");
    }
    if (strncasecmp(c, "CALL", 4) == 0 && !word_char((unsigned char)c[4])) {
        c += 4 + strspn(c + 4, " \t\r\n");
        diag_push(&s->diag, "HYC00", -1, "[db2app] Optional feature not implemented: stored procedures"
                  " (CALL %.*s): SQLite has none.", (int)strcspn(c, " \t\r\n(}"), c);
        stmt_release(s);
        return RC_ERROR;
    }
    if (compile_next(s, 0, &s->first, &s->first_tail) != RC_SUCCESS || s->first == NULL) {
        if (s->first == NULL && s->diag.n == 0)
            diag_push(&s->diag, "42617", -1, "[db2app] The statement text is empty.");
        stmt_release(s);
        return RC_ERROR;
    }
    s->st = s->first;
    s->next_off = s->first_tail;
    s->marker_base = 0;
    return RC_SUCCESS;
}

/* Back to the first statement of the compiled text, for a new execution. */
static void exec_restart(stmt_t *s)
{
    stmt_close_cursor(s);
    if (s->st != s->first)
        sqlite3_finalize(s->st);
    s->st = s->first;
    s->next_off = s->first_tail;
    s->marker_base = 0;
    dae_clear(s);
}

/* The decimal digits of the unsigned 96-bit integer w[0] (high) .. w[2] (low). */
static void u96_to_text(uint32_t w[3], char *out)
{
    char rev[40];
    int n = 0;
    do {
        uint64_t rem = 0;
        for (int i = 0; i < 3; i++) {
            uint64_t cur = (rem << 32) | w[i];
            w[i] = (uint32_t)(cur / 10);
            rem = cur % 10;
        }
        rev[n++] = (char)('0' + rem);
    } while (w[0] || w[1] || w[2]);
    for (int i = 0; i < n; i++)
        out[i] = rev[n - 1 - i];
    out[n] = 0;
}

/* Places a decimal point scale digits from the right of an unsigned digit string. */
static void scaled_text(const char *digits, int scale, int neg, char *out)
{
    int n = (int)strlen(digits), k = 0;
    if (neg)
        out[k++] = '-';
    if (scale <= 0) {
        strcpy(out + k, digits);
        return;
    }
    if (n <= scale) {
        out[k++] = '0';
        out[k++] = '.';
        for (int i = 0; i < scale - n; i++)
            out[k++] = '0';
        strcpy(out + k, digits);
        return;
    }
    memcpy(out + k, digits, (size_t)(n - scale));
    k += n - scale;
    out[k++] = '.';
    strcpy(out + k, digits + n - scale);
}

/* C types (CTypes.cs) the contract sends, with the size of the fixed-size ones. */
#define C_CHAR 1
#define C_BINARY 2
#define C_WCHAR 3
#define C_SHORT 5
#define C_USHORT 6
#define C_LONG 7
#define C_ULONG 8
#define C_BIGINT 9
#define C_UBIGINT 10
#define C_FLOAT 14
#define C_DOUBLE 15
#define C_TYPE_DATE 17
#define C_TYPE_TIME 18
#define C_TYPE_TIMESTAMP 19
#define C_DECIMAL_IBM 20
#define C_DECIMAL_OLEDB 26
#define C_DECIMAL64 33
#define C_DECIMAL128 34
#define C_TYPE_TIMESTAMP_EXT 35
#define C_TYPE_TIMESTAMP_EXT_TZ 37

static int ctype_size(int ctype)
{
    switch (ctype) {
    case C_SHORT: case C_USHORT: return 2;
    case C_LONG: case C_ULONG: case C_FLOAT: return 4;
    case C_BIGINT: case C_UBIGINT: case C_DOUBLE: case C_DECIMAL64: return 8;
    case C_DECIMAL128: return 16;
    case C_TYPE_DATE: case C_TYPE_TIME: return 6;
    case C_TYPE_TIMESTAMP: case C_DECIMAL_OLEDB: return 16;
    case C_TYPE_TIMESTAMP_EXT: return 20;
    case C_TYPE_TIMESTAMP_EXT_TZ: return 24;
    }
    return 0;   /* variable length: CHAR, BINARY, WCHAR, DECIMAL_IBM text */
}

/* Binds one value at marker idx of s->st: the layout of cType at v (db2app.h "Value layouts"),
 * len the byte length for the variable-length types (-3 NUL-terminated), ind the indicator. */
static short bind_value(stmt_t *s, int idx, const IfxParamInfo *p, const unsigned char *v,
                        int32_t len, int32_t ind)
{
    sqlite3_stmt *st = s->st;
    char txt[96];
    int rc;
    if (ind == DB2APP_IND_DEFAULT || ind == DB2APP_IND_UNASSIGNED) {
        diag_push(&s->diag, "HYC00", -1,
                  "[db2app] Optional feature not implemented: extended indicators (parameter %d).",
                  p->iCol + 1);
        return RC_ERROR;
    }
    if (ind == DB2APP_IND_NULL || v == NULL) {
        rc = sqlite3_bind_null(st, idx);
    } else if (ctype_size(p->cType) > 0 && len >= 0 && len < ctype_size(p->cType) &&
               p->piIndicator && *p->piIndicator == DB2APP_IND_DATA_AT_EXEC) {
        diag_push(&s->diag, "22018", -1, "[db2app] Parameter %d: %d bytes sent, %d needed.",
                  p->iCol + 1, len, ctype_size(p->cType));
        return RC_ERROR;
    } else {
        switch (p->cType) {
        case C_CHAR:
        case C_DECIMAL_IBM:
            rc = sqlite3_bind_text(st, idx, (const char *)v, len == DB2APP_LEN_NTS ? -1 : len,
                                   SQLITE_TRANSIENT);
            break;
        case C_WCHAR:
            rc = sqlite3_bind_text16(st, idx, v, len == DB2APP_LEN_NTS ? -1 : len, SQLITE_TRANSIENT);
            break;
        case C_BINARY:
            rc = sqlite3_bind_blob(st, idx, v, len > 0 ? len : 0, SQLITE_TRANSIENT);
            break;
        case C_SHORT: { int16_t x; memcpy(&x, v, 2); rc = sqlite3_bind_int64(st, idx, x); break; }
        case C_USHORT: { uint16_t x; memcpy(&x, v, 2); rc = sqlite3_bind_int64(st, idx, x); break; }
        case C_LONG: { int32_t x; memcpy(&x, v, 4); rc = sqlite3_bind_int64(st, idx, x); break; }
        case C_ULONG: { uint32_t x; memcpy(&x, v, 4); rc = sqlite3_bind_int64(st, idx, x); break; }
        case C_BIGINT: { int64_t x; memcpy(&x, v, 8); rc = sqlite3_bind_int64(st, idx, x); break; }
        case C_UBIGINT: {
            uint64_t x;
            memcpy(&x, v, 8);
            if (x <= INT64_MAX) {
                rc = sqlite3_bind_int64(st, idx, (int64_t)x);
            } else {
                snprintf(txt, sizeof txt, "%llu", (unsigned long long)x);
                rc = sqlite3_bind_text(st, idx, txt, -1, SQLITE_TRANSIENT);
            }
            break;
        }
        case C_FLOAT: { float x; memcpy(&x, v, 4); rc = sqlite3_bind_double(st, idx, x); break; }
        case C_DOUBLE: { double x; memcpy(&x, v, 8); rc = sqlite3_bind_double(st, idx, x); break; }
        case C_TYPE_DATE: {
            int16_t d[3];
            memcpy(d, v, 6);
            snprintf(txt, sizeof txt, "%04d-%02d-%02d", d[0], d[1], d[2]);
            rc = sqlite3_bind_text(st, idx, txt, -1, SQLITE_TRANSIENT);
            break;
        }
        case C_TYPE_TIME: {
            int16_t t[3];
            memcpy(t, v, 6);
            snprintf(txt, sizeof txt, "%02d:%02d:%02d", t[0], t[1], t[2]);
            rc = sqlite3_bind_text(st, idx, txt, -1, SQLITE_TRANSIENT);
            break;
        }
        case C_TYPE_TIMESTAMP:
        case C_TYPE_TIMESTAMP_EXT:
        case C_TYPE_TIMESTAMP_EXT_TZ: {
            /* Six shorts, nanoseconds at +12 (and picoseconds at +16 for the extended forms; the
             * iScale of the one without zone gives the fraction digits); text as SQLite keeps
             * timestamps. */
            int16_t d[6];
            uint32_t ns, ps = 0;
            char frac[16];
            int digits;
            memcpy(d, v, 12);
            memcpy(&ns, v + 12, 4);
            if (p->cType == C_TYPE_TIMESTAMP_EXT) {
                memcpy(&ps, v + 16, 4);
                digits = p->iScale > 12 ? 12 : p->iScale;
            } else if (p->cType == C_TYPE_TIMESTAMP_EXT_TZ) {
                memcpy(&ps, v + 16, 4);
                digits = ps % 1000u ? 12 : ns % 1000 ? 9 : 6;
            } else {
                digits = ns % 1000 ? 9 : 6;
            }
            snprintf(frac, sizeof frac, "%09u%03u", ns % 1000000000u, ps % 1000u);
            frac[digits] = 0;
            snprintf(txt, sizeof txt, "%04d-%02d-%02d %02d:%02d:%02d%s%s", d[0], d[1], d[2], d[3],
                     d[4], d[5], digits ? "." : "", frac);
            if (p->cType == C_TYPE_TIMESTAMP_EXT_TZ) {
                /* The offset's hours at +20 and minutes at +22 (both negative west of UTC), as
                 * the +HH:MM suffix SQLite's date functions read. */
                int16_t tz[2];
                memcpy(tz, v + 20, 4);
                int minutes = tz[0] * 60 + tz[1];
                size_t used = strlen(txt);
                snprintf(txt + used, sizeof txt - used, "%c%02d:%02d", minutes < 0 ? '-' : '+',
                         abs(minutes) / 60, abs(minutes) % 60);
            }
            rc = sqlite3_bind_text(st, idx, txt, -1, SQLITE_TRANSIENT);
            break;
        }
        case C_DECIMAL_OLEDB: {
            /* System.Decimal: byte 2 scale, byte 3 sign (0x80), uint32 high at +4, uint64 low at +8. */
            uint32_t w[3];
            uint64_t lo;
            char digits[40];
            memcpy(&w[0], v + 4, 4);
            memcpy(&lo, v + 8, 8);
            w[1] = (uint32_t)(lo >> 32);
            w[2] = (uint32_t)lo;
            u96_to_text(w, digits);
            scaled_text(digits, v[2], (v[3] & 0x80) != 0, txt);
            rc = sqlite3_bind_text(st, idx, txt, -1, SQLITE_TRANSIENT);
            break;
        }
        case C_DECIMAL64:
        case C_DECIMAL128: {
            /* IEEE decimal64/128, byte order reversed (least significant byte first): as text. */
            unsigned char be[16];
            char dtxt[512];
            int nb = p->cType == C_DECIMAL64 ? 8 : 16;
            decflt dv;
            for (int z = 0; z < nb; z++)
                be[z] = v[nb - 1 - z];
            dfp_decode(be, nb, &dv);
            dfp_text(&dv, dtxt);
            /* A DECFLOAT column has REAL affinity in SQLite (its name holds "FLOA"): a value a
             * double holds to its 15 digits goes as that double, correctly rounded (SQLite's own
             * text conversion is not for large exponents); others as text. */
            int nd = (int)strlen(dv.digits);
            if (!dv.special && nd <= 15 && dv.exp + nd > -307 && dv.exp + nd <= 308)
                rc = sqlite3_bind_double(st, idx, strtod(dtxt, NULL));
            else
                rc = sqlite3_bind_text(st, idx, dtxt, -1, SQLITE_TRANSIENT);
            break;
        }
        default:
            diag_push(&s->diag, "HYC00", -1,
                      "[db2app] Optional feature not implemented: C type %d (parameter %d).",
                      p->cType, p->iCol + 1);
            return RC_ERROR;
        }
    }
    if (rc != SQLITE_OK) {
        diag_sqlite(&s->diag, s->dbc->db, rc);
        return RC_ERROR;
    }
    return RC_SUCCESS;
}

/* Binds the records whose markers fall in the current statement (record marker iCol + 1 counts
 * over the whole text; the statement's own markers start after marker_base), with the values of
 * array row `row`. Output records are refused: SQLite has no procedures to fill them. */
static short bind_row(stmt_t *s, int row)
{
    int count = sqlite3_bind_parameter_count(s->st), bound = 0;
    sqlite3_clear_bindings(s->st);
    for (int i = 0; i < s->nparams; i++) {
        const IfxParamInfo *p = &s->params[i];
        int idx = p->iCol + 1 - s->marker_base;
        if (idx < 1 || idx > count)
            continue;
        bound++;
        if (p->iDirection != 1) {
            diag_push(&s->diag, "HYC00", -1,
                      "[db2app] Optional feature not implemented: output parameters (parameter %d).",
                      p->iCol + 1);
            return RC_ERROR;
        }
        const unsigned char *v = p->pData;
        int32_t ind, len;
        if (s->array_rows >= 2) {
            v = v ? v + (size_t)row * (size_t)p->iBufferSize : NULL;
            ind = p->piIndicator ? p->piIndicator[row] : 0;
            len = (ctype_size(p->cType) == 0 && p->piDataLength) ? p->piDataLength[row] : 0;
        } else {
            ind = p->piIndicator ? *p->piIndicator : 0;
            len = p->piDataLength ? *p->piDataLength : 0;
        }
        if (ind == DB2APP_IND_DATA_AT_EXEC && s->array_rows < 2) {
            const dae_value *dv = s->dae ? &s->dae[i] : NULL;
            if (dv == NULL) {
                diag_push(&s->diag, "HY010", -1,
                          "[db2app] Function sequence error: parameter %d has no data.", p->iCol + 1);
                return RC_ERROR;
            }
            ind = dv->is_null ? DB2APP_IND_NULL : 0;
            v = dv->bytes ? dv->bytes : (const unsigned char *)"";
            len = (int32_t)dv->n;
            if (ctype_size(p->cType) > 0 && !dv->is_null && len < ctype_size(p->cType)) {
                diag_push(&s->diag, "22018", -1, "[db2app] Parameter %d: %d bytes sent, %d needed.",
                          p->iCol + 1, len, ctype_size(p->cType));
                return RC_ERROR;
            }
        }
        if (bind_value(s, idx, p, v, len, ind) != RC_SUCCESS)
            return RC_ERROR;
    }
    /* a marker left without a value (a describe, SchemaOnly, needs none) */
    if (bound < count && !(s->behavior & 2)) {
        diag_push(&s->diag, "07002", -1, "[db2app] Wrong number of parameters: the statement has %d"
                  " markers, %d of them bound.", count, bound);
        return RC_ERROR;
    }
    return RC_SUCCESS;
}

/* Progress handler of an execution with a command timeout: non-zero once the deadline is past,
 * which interrupts the statement (stmt_run reports HYT00). */
static int past_deadline(void *arg)
{
    const stmt_t *s = arg;
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return now.tv_sec > s->deadline.tv_sec ||
           (now.tv_sec == s->deadline.tv_sec && now.tv_nsec >= s->deadline.tv_nsec);
}

/* Runs s->st up to its first row (a query) or to its end: opens the transaction for autocommit
 * off, waits for locks and runs up to the command timeout, describes the result. Rows affected:
 * SQLite's change count for INSERT, UPDATE and DELETE, -1 otherwise. A query plan that built an
 * automatic index (SQLite's SQLITE_WARNING_AUTOINDEX) leaves a 01000 warning on the statement. */
static short stmt_run(stmt_t *s)
{
    dbc_t *d = s->dbc;
    char kw[16];
    if (!stmt_check_conn(s))
        return RC_ERROR;
    first_word(sqlite3_sql(s->st), kw, sizeof kw);
    if (!d->autocommit && sqlite3_get_autocommit(d->db) && !txn_control(kw) &&
        run_sql(d, &s->diag, "BEGIN") != RC_SUCCESS)
        return RC_ERROR;
    /* A command timeout of 0 means none: wait for locks without limit. */
    sqlite3_busy_timeout(d->db, (s->timeout > 0 && s->timeout < INT32_MAX / 1000) ? s->timeout * 1000
                                                                                  : INT32_MAX);
    s->has_row = s->done = s->open = 0;
    s->rows_affected = -1;
    s->rows_sent = 0;
    scroll_clear(s);
    if (s->timeout > 0) {
        clock_gettime(CLOCK_MONOTONIC, &s->deadline);
        s->deadline.tv_sec += s->timeout;
        sqlite3_progress_handler(d->db, 1000, past_deadline, s);
    }
    int rc = sqlite3_step(s->st);
    sqlite3_progress_handler(d->db, 0, NULL, NULL);
    if (rc == SQLITE_ROW) {
        s->has_row = 1;
    } else if (rc == SQLITE_DONE) {
        s->done = 1;
    } else if (rc == SQLITE_INTERRUPT && s->timeout > 0 && past_deadline(s)) {
        diag_push(&s->diag, "HYT00", -rc, "[db2app] Timeout expired: the statement ran longer than"
                  " the command timeout of %d s.", s->timeout);
        sqlite3_reset(s->st);
        return RC_ERROR;
    } else {
        diag_sqlite(&s->diag, d->db, rc);
        sqlite3_reset(s->st);
        return RC_ERROR;
    }
    int autoindex = sqlite3_stmt_status(s->st, SQLITE_STMTSTATUS_AUTOINDEX, 1);
    if (autoindex > 0)
        diag_push(&s->diag, "01000", SQLITE_WARNING_AUTOINDEX,
                  "[SQLite] The query plan built an automatic index (rows: %d).", autoindex);
    if (describe(s) != 0) {
        diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
        return RC_ERROR;
    }
    if (s->ncols > 0) {
        s->open = 1;
        /* a scrollable cursor asked for (the first statement of the text only) */
        if (s->want_cursor && s->st == s->first && scroll_fill(s) != 0)
            return RC_ERROR;
    } else {
        if (strcmp(kw, "INSERT") == 0 || strcmp(kw, "UPDATE") == 0 || strcmp(kw, "DELETE") == 0 ||
            strcmp(kw, "REPLACE") == 0 || (strcmp(kw, "WITH") == 0 && !sqlite3_stmt_readonly(s->st)))
            s->rows_affected = sqlite3_changes(d->db);
        sqlite3_reset(s->st);
    }
    return RC_SUCCESS;
}

/* Binds and runs the current statement: once, or once per array row (rows affected summed). */
static short run_current(stmt_t *s)
{
    if (s->array_rows < 2) {
        if (bind_row(s, 0) != RC_SUCCESS)
            return RC_ERROR;
        return stmt_run(s);
    }
    if (sqlite3_column_count(s->st) > 0) {
        diag_push(&s->diag, "HYC00", -1,
                  "[db2app] Optional feature not implemented: array input for a statement with a result.");
        return RC_ERROR;
    }
    /* Atomic: the rows run inside a savepoint (within the transaction of autocommit off), rolled
     * back to at the first failing row. Otherwise every row runs; each failing row leaves its
     * records (numbered with the row) and the execution ends with an error. */
    dbc_t *d = s->dbc;
    if (s->atomic && ((!d->autocommit && sqlite3_get_autocommit(d->db) &&
                       run_sql(d, &s->diag, "BEGIN") != RC_SUCCESS) ||
                      run_sql(d, &s->diag, "SAVEPOINT db2app_array") != RC_SUCCESS))
        return RC_ERROR;
    int total = -1, failed = 0;
    for (int r = 0; r < s->array_rows; r++) {
        int first = s->diag.n;
        if (bind_row(s, r) != RC_SUCCESS || stmt_run(s) != RC_SUCCESS) {
            for (int k = first; k < s->diag.n; k++)
                s->diag.r[k].row = r + 1;
            failed = 1;
            if (s->atomic) {
                run_sql(d, &s->diag, "ROLLBACK TO db2app_array");
                break;
            }
            continue;
        }
        if (s->rows_affected >= 0)
            total = (total < 0 ? 0 : total) + s->rows_affected;
    }
    if (s->atomic)
        run_sql(d, &s->diag, "RELEASE db2app_array");
    s->rows_affected = total;
    return failed ? RC_ERROR : RC_SUCCESS;
}

static void exec_outputs(stmt_t *s, int32_t *rows, int32_t *cursorType, int32_t *flags)
{
    if (rows)
        *rows = s->rows_affected;
    if (cursorType)
        *cursorType = s->cursor;   /* forward-only unless a scrollable cursor opened */
    if (flags)
        *flags = (s->open ? DB2APP_XF_RESULTSET : 0) | (s->updatable ? DB2APP_XF_UPDATABLE : 0);
}

/* The ExecDirect block of either layout (told apart by iSize: 96 for IBM.Data.Prireria, 88 for IBM.Data.DB2). */
typedef struct {
    void *hStmt;
    const uint16_t *text;
    const IfxParamInfo *params;
    int32_t numParams, timeout, maxRows, dataAtExec, arrayCount;
    int32_t *rows, *cursorType, *flags, *cursorOut;
    int32_t behavior;
} exec_args;

static int exec_args_read(void *p, exec_args *a)
{
    int32_t size;
    memcpy(&size, p, 4);
    if (size == (int32_t)sizeof(IfxExecDirectParameters)) {
        IfxExecDirectParameters *x = p;
        *a = (exec_args){ x->hStmt, x->pszStatementText, x->pParamInfo, x->iNumParams,
                          x->commandTimeoutValue, x->iMaxRows, x->iDataAtExecParams,
                          x->iArrayBindCount, &x->iRowsAffected, &x->cursorType, &x->bfFlags,
                          &x->iNumCursorOutputParams, x->bfCommandBehavior };
        return 0;
    }
    if (size == (int32_t)sizeof(DB2ExecDirectParameters)) {
        DB2ExecDirectParameters *x = p;
        *a = (exec_args){ x->hStmt, x->pszStatementText, x->pParamInfo, x->iNumParams,
                          x->commandTimeoutValue, x->iMaxRows, x->iDataAtExecParams,
                          x->iArrayBindCount, &x->iRowsAffected, &x->cursorType, &x->bfFlags,
                          &x->iNumCursorOutputParams, x->bfCommandBehavior };
        return 0;
    }
    return -1;
}

/* bfCmdProperties of either ExecDirect layout. */
static int32_t exec_props(const void *p)
{
    int32_t size;
    memcpy(&size, p, 4);
    return size == (int32_t)sizeof(IfxExecDirectParameters)
               ? ((const IfxExecDirectParameters *)p)->bfCmdProperties
               : ((const DB2ExecDirectParameters *)p)->bfCmdProperties;
}

static int is_dae(const IfxParamInfo *p)
{
    return p->piIndicator != NULL && *p->piIndicator == DB2APP_IND_DATA_AT_EXEC;
}

/* Chaining (IfxConnection / DB2Connection BeginChain, EndChain; the command sets of batched
 * adapter updates): "BEGIN COMPOUND NOT ATOMIC STATIC" opens a chain on the connection, the
 * statements executed while it is open run at once, and "END COMPOUND" closes it, answering with
 * the rows they affected in all, or with the first error among them (held back till then: not
 * atomic, so the statements after it still ran). Returns 1 when text was one of the two. */
static int chain_control(stmt_t *s, const uint16_t *text, short *rc, int32_t *rows)
{
    dbc_t *d = s->dbc;
    char *u = utf16_to_utf8(text, -1), w[5][16], more;
    int n = u ? sscanf(u, "%15s %15s %15s %15s %15s %c", w[0], w[1], w[2], w[3], w[4], &more) : 0;
    free(u);
    if (d == NULL || n < 2 || strcasecmp(w[1], "COMPOUND") != 0)
        return 0;
    if (n == 5 && !strcasecmp(w[0], "BEGIN") && !strcasecmp(w[2], "NOT") &&
        !strcasecmp(w[3], "ATOMIC") && !strcasecmp(w[4], "STATIC")) {
        d->chain = 1;
        d->chain_rows = 0;
        diag_clear(&d->chain_diag);
        *rc = RC_SUCCESS;
        return 1;
    }
    if (n != 2 || strcasecmp(w[0], "END") != 0)
        return 0;
    d->chain = 0;
    *rows = d->chain_rows;
    s->diag = d->chain_diag;   /* the held error, if any, moves to the statement */
    d->chain_diag.n = 0;
    *rc = s->diag.n > 0 ? RC_ERROR : RC_SUCCESS;
    return 1;
}

/* The answer of a statement run while a chain is open: its rows count toward END COMPOUND's, and
 * its error is held for END COMPOUND (the statement answers success). */
static short chain_result(stmt_t *s, short rc)
{
    dbc_t *d = s->dbc;
    if (d == NULL || !d->chain)
        return rc;
    if (rc != RC_ERROR) {
        d->chain_rows += s->rows_affected > 0 ? s->rows_affected : 0;
        return rc;
    }
    if (d->chain_diag.n == 0) {
        d->chain_diag = s->diag;
        s->diag.n = 0;
    }
    diag_clear(&s->diag);
    return RC_SUCCESS;
}

/* SQLExecDirectADONET(params) (db2app.h): compiles and runs pszStatementText (NULL: the text of
 * the last SQLPrepareADONET) with the parameter records; NEED_DATA when some record's value is
 * to come by SQLParamDataADONET / SQLPutData. */
EXPORT short SQLExecDirectADONET(void *pParam)
{
    exec_args a;
    if (pParam == NULL || exec_args_read(pParam, &a) != 0)
        return RC_ERROR;
    stmt_t *s = as_stmt(a.hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    s->want_cursor = *a.cursorType;
    *a.rows = -1;
    *a.cursorType = 0;
    *a.flags = 0;
    *a.cursorOut = 0;
    short chain_rc;
    if (a.text != NULL && chain_control(s, a.text, &chain_rc, a.rows))
        return chain_rc;
    if (a.text != NULL) {
        if (stmt_compile(s, a.text) != RC_SUCCESS)
            return chain_result(s, RC_ERROR);
    } else {
        if (s->first == NULL || !s->prepared) {
            diag_push(&s->diag, "HY010", -1, "[db2app] Function sequence error: nothing is prepared.");
            return RC_ERROR;
        }
        exec_restart(s);
    }
    s->timeout = a.timeout;
    s->behavior = a.behavior;
    s->max_rows = a.maxRows > 0 ? a.maxRows : 0;
    s->array_rows = a.arrayCount >= 2 ? a.arrayCount : 0;
    s->atomic = (exec_props(pParam) & 8192) != 0;   /* IfxCmdProperty.EnableAtomicArrayInput */
    free(s->params);
    s->params = NULL;
    s->nparams = 0;
    if (a.numParams > 0 && a.params != NULL) {
        s->params = calloc((size_t)a.numParams, sizeof(IfxParamInfo));
        if (s->params == NULL) {
            diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
            return RC_ERROR;
        }
        const unsigned char *p = (const unsigned char *)a.params;
        for (int i = 0; i < a.numParams; i++) {
            memcpy(&s->params[i], p, sizeof(IfxParamInfo));
            p += s->params[i].iDb2ParamInfoSize > 0 ? s->params[i].iDb2ParamInfoSize
                                                    : (int)sizeof(IfxParamInfo);
        }
        s->nparams = a.numParams;
    }
    /* an updatable (keyset) cursor asked for: its rows need their base-table rowid */
    if ((s->want_cursor == 1 || s->want_cursor == 2) && s->array_rows < 2 && s->st == s->first &&
        !s->first_hidden)
        scroll_keyset(s);
    int dae = a.dataAtExec > 0;
    for (int i = 0; i < s->nparams && s->array_rows < 2; i++)
        dae |= is_dae(&s->params[i]);
    if (dae) {
        if (s->array_rows >= 2) {
            diag_push(&s->diag, "HYC00", -1,
                      "[db2app] Optional feature not implemented: data at execution with array input.");
            return RC_ERROR;
        }
        s->dae = calloc((size_t)(s->nparams ? s->nparams : 1), sizeof(dae_value));
        if (s->dae == NULL) {
            diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
            return RC_ERROR;
        }
        s->need_data = 1;
        return RC_NEED_DATA;
    }
    if (run_current(s) != RC_SUCCESS)
        return chain_result(s, RC_ERROR);
    exec_outputs(s, a.rows, a.cursorType, a.flags);
    /* warnings (stmt_run) */
    return chain_result(s, s->diag.n > 0 ? RC_SUCCESS_WITH_INFO : RC_SUCCESS);
}

/* SQLParamDataADONET(hStmt, out token, out rows, out cursorType, out flags): NEED_DATA with the
 * pData of the next data-at-execution record, until every one has had its turn; then runs the
 * statement and answers as ExecDirect. */
EXPORT short SQLParamDataADONET(void *hStmt, void **rgbValue, int *iRowsAffected, int *pCursorType,
                                int *pbfOutFlags)
{
    stmt_t *s = as_stmt(hStmt);
    if (rgbValue)
        *rgbValue = NULL;
    if (iRowsAffected)
        *iRowsAffected = -1;
    if (pCursorType)
        *pCursorType = 0;
    if (pbfOutFlags)
        *pbfOutFlags = 0;
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (!s->need_data) {
        diag_push(&s->diag, "HY010", -1, "[db2app] Function sequence error: no parameter awaits data.");
        return RC_ERROR;
    }
    for (int k = s->dae_next; k < s->nparams; k++)
        if (is_dae(&s->params[k])) {
            if (rgbValue)
                *rgbValue = s->params[k].pData;
            s->dae_cur = k;
            s->dae_next = k + 1;
            return RC_NEED_DATA;
        }
    s->need_data = 0;
    s->dae_cur = -1;
    if (run_current(s) != RC_SUCCESS)
        return RC_ERROR;
    exec_outputs(s, iRowsAffected, pCursorType, pbfOutFlags);
    return RC_SUCCESS;
}

EXPORT short SQLParamData(void *hStmt, void **rgbValue)
{
    int rows, type, flags;
    return SQLParamDataADONET(hStmt, rgbValue, &rows, &type, &flags);
}

/* SQLPutData(hStmt, data, cb): appends to the value of the record named by the last token;
 * cb -1 makes it NULL, -3 means NUL-terminated. */
EXPORT short SQLPutData(void *hStmt, void *rgbValue, int cbValue)
{
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (!s->need_data || s->dae_cur < 0) {
        diag_push(&s->diag, "HY010", -1, "[db2app] Function sequence error: no parameter awaits data.");
        return RC_ERROR;
    }
    dae_value *dv = &s->dae[s->dae_cur];
    if (cbValue == DB2APP_IND_NULL) {
        dv->is_null = 1;
        return RC_SUCCESS;
    }
    if (cbValue == DB2APP_LEN_NTS)
        cbValue = rgbValue == NULL ? 0
                  : s->params[s->dae_cur].cType == C_WCHAR ? (int)wlen(rgbValue) * 2
                                                           : (int)strlen(rgbValue);
    if (cbValue < 0 || (cbValue > 0 && rgbValue == NULL)) {
        diag_push(&s->diag, "HY090", -1, "[db2app] Invalid string or buffer length %d.", cbValue);
        return RC_ERROR;
    }
    unsigned char *nb = realloc(dv->bytes, dv->n + (size_t)cbValue + 1);
    if (nb == NULL) {
        diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
        return RC_ERROR;
    }
    if (cbValue > 0)
        memcpy(nb + dv->n, rgbValue, (size_t)cbValue);
    dv->bytes = nb;
    dv->n += (size_t)cbValue;
    dv->is_null = 0;
    return RC_SUCCESS;
}

/* SQLPrepareADONET(hStmt, text, fOptions, timeout): compiles the text for later executions
 * (SQLExecuteADONET, or SQLExecDirectADONET with no text); does not execute. */
EXPORT short SQLPrepareADONET(void *hStmt, const uint16_t *StatementText, int bfCommandBehavior,
                              int commandTimeoutValue)
{
    (void)bfCommandBehavior;
    stmt_t *s = as_stmt(hStmt);
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (stmt_compile(s, StatementText) != RC_SUCCESS)
        return RC_ERROR;
    s->prepared = 1;
    s->timeout = commandTimeoutValue;
    s->nparams = 0;
    return RC_SUCCESS;
}

/* SQLExecuteADONET(hStmt, out rowsAffected): runs the prepared text with no parameters. */
EXPORT short SQLExecuteADONET(void *hStmt, int *iRowsAffected)
{
    stmt_t *s = as_stmt(hStmt);
    if (iRowsAffected)
        *iRowsAffected = -1;
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (s->first == NULL || !s->prepared) {
        diag_push(&s->diag, "HY010", -1, "[db2app] Function sequence error: nothing is prepared.");
        return RC_ERROR;
    }
    exec_restart(s);
    s->nparams = 0;
    s->array_rows = 0;
    s->max_rows = 0;
    s->behavior = 0;
    s->want_cursor = 0;
    if (run_current(s) != RC_SUCCESS)
        return RC_ERROR;
    if (iRowsAffected)
        *iRowsAffected = s->rows_affected;
    return RC_SUCCESS;
}

/* SQLMoreResultsADONET(hStmt, behavior, maxRows, out rows, out cursorType, out flags)
 * (IfxDataReader.cs NextResult): closes the current result and runs the next statement of the
 * text with the same parameter records; NO_DATA when no statement is left. */
EXPORT short SQLMoreResultsADONET(void *hStmt, int bfCommandBehavior, int iMaxRows,
                                  int *iRowsAffected, int *pCursorType, int *pbfOutFlags)
{
    stmt_t *s = as_stmt(hStmt);
    if (iRowsAffected)
        *iRowsAffected = -1;
    if (pCursorType)
        *pCursorType = 0;
    if (pbfOutFlags)
        *pbfOutFlags = 0;
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    stmt_close_cursor(s);
    if (s->sql == NULL || s->st == NULL || s->need_data)
        return RC_NO_DATA;
    sqlite3_stmt *nx = NULL;
    size_t tail;
    if (compile_next(s, s->next_off, &nx, &tail) != RC_SUCCESS) {
        s->next_off = strlen(s->sql);
        return RC_ERROR;
    }
    s->next_off = tail;
    if (nx == NULL)
        return RC_NO_DATA;
    s->marker_base += sqlite3_bind_parameter_count(s->st);
    if (s->st != s->first)
        sqlite3_finalize(s->st);
    s->st = nx;
    s->behavior = bfCommandBehavior;
    s->max_rows = iMaxRows > 0 ? iMaxRows : 0;
    if (run_current(s) != RC_SUCCESS)
        return RC_ERROR;
    exec_outputs(s, iRowsAffected, pCursorType, pbfOutFlags);
    return RC_SUCCESS;
}

EXPORT short SQLMoreResults(void *hStmt)
{
    int rows, type, flags;
    return SQLMoreResultsADONET(hStmt, 0, 0, &rows, &type, &flags);
}

/* The result description of the prepared statement, from its declared column types
 * (IfxCommandBuilder.cs:718, DeriveParameters). */
EXPORT short SQLGetDataDescriptorADONET(void *hStmt, void **pOutputDD, void **pColInfoDD)
{
    stmt_t *s = as_stmt(hStmt);
    if (pOutputDD)
        *pOutputDD = NULL;
    if (pColInfoDD)
        *pColInfoDD = NULL;
    if (s == NULL)
        return RC_INVALID_HANDLE;
    diag_clear(&s->diag);
    if (s->st == NULL) {
        diag_push(&s->diag, "HY010", -1, "[db2app] Function sequence error: nothing is prepared.");
        return RC_ERROR;
    }
    if (!s->open && describe(s) != 0) {
        diag_push(&s->diag, "HY001", -1, "[db2app] Memory allocation error.");
        return RC_ERROR;
    }
    if (pOutputDD && s->ncols > 0)
        *pOutputDD = s->dd;
    return RC_SUCCESS;
}

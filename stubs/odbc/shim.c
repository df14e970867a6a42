/*
 * Stand-in for the Microsoft Access ODBC driver ("Microsoft Access Driver (*.mdb, *.accdb)").
 *
 * On Linux the candidate's database is a SQLite file, and the driver that does the work is
 * Debian's SQLite ODBC driver (libsqlite3odbc.so), which this library is linked against: every
 * ODBC function not defined here is that driver's own. That driver is ANSI only, and unixODBC's
 * own UTF-16 <-> ANSI conversion mangles Chinese table and column names, so this file defines the
 * wide (W) functions System.Data.Odbc calls and converts UTF-16 <-> UTF-8 around the driver's
 * narrow ones. SQLDriverConnectW also turns the connection string's Dbq= into the driver's
 * Database= and appends NoCreat=1, so that opening a missing file fails, as with Access, instead
 * of creating it.
 *
 * Lengths: SQLDriverConnectW, SQLExecDirectW and SQLGetDiagRecW count SQLWCHARs; SQLColAttributeW,
 * SQLGetInfoW, SQLGetDiagFieldW and the attribute setters count bytes (the ODBC rule for
 * functions whose buffer may hold a string or a number). The narrow functions count bytes.
 * SQLSetConnectAttrW, SQLSetStmtAttrW and SQLGetConnectAttrW (System.Data.Odbc asks it whether the
 * connection is dead after an error) pass straight through: only numeric attributes are used.
 */
#include <dlfcn.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sql.h>
#include <sqlext.h>
#include <sqlucode.h>

/* The driver's narrow functions, looked up in the driver itself: a plain call could bind to the
   driver manager's function of the same name when the manager is loaded globally. install.sh
   passes the driver's full path as SQLITE_ODBC. */
#ifndef SQLITE_ODBC
#define SQLITE_ODBC "libsqlite3odbc.so"
#endif
#define STRMAX 32767                    /* the longest string a SQLSMALLINT length can describe */
static void *fn(const char *name)
{
    static void *drv;
    if (!drv) drv = dlopen(SQLITE_ODBC, RTLD_LAZY);
    return drv ? dlsym(drv, name) : NULL;
}
#define NARROW(f) static __typeof__(f) *p; if (!p && !(p = (__typeof__(f) *)fn(#f))) return SQL_ERROR

/* UTF-16 (len units, or SQL_NTS) to a new NUL-terminated UTF-8 string. */
static char *to_utf8(const SQLWCHAR *w, SQLINTEGER len)
{
    if (!w) return NULL;
    if (len == SQL_NTS) for (len = 0; w[len]; len++) ;
    if (len < 0) len = 0;
    char *s = malloc((size_t)len * 3 + 1), *o = s;
    if (!s) return NULL;
    for (SQLINTEGER i = 0; i < len; i++) {
        unsigned long c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < len && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        else if (c >= 0xD800 && c < 0xE000)
            c = 0xFFFD;
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = (char)(0xC0 | c >> 6); *o++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) {
            *o++ = (char)(0xE0 | c >> 12); *o++ = (char)(0x80 | (c >> 6 & 0x3F));
            *o++ = (char)(0x80 | (c & 0x3F));
        } else {
            *o++ = (char)(0xF0 | c >> 18); *o++ = (char)(0x80 | (c >> 12 & 0x3F));
            *o++ = (char)(0x80 | (c >> 6 & 0x3F)); *o++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *o = 0;
    return s;
}

/* UTF-8 (len bytes) into w (cap units; NUL-terminated when cap > 0; cut before the first
   character that does not fit). Returns the number of units the whole string needs, less the NUL. */
static SQLLEN to_utf16(const char *s, SQLLEN len, SQLWCHAR *w, SQLLEN cap)
{
    const unsigned char *u = (const unsigned char *)s;
    SQLLEN n = 0, filled = 0, i = 0;
    int full = !w;
    while (i < len) {
        unsigned long c = u[i];
        int k = c < 0x80 ? 0 : c >= 0xF0 && c < 0xF5 ? 3 : c >= 0xE0 && c < 0xF0 ? 2 : c >= 0xC2 && c < 0xE0 ? 1 : -1;
        int j = 1;
        if (k > 0) c &= 0x3F >> k;
        for (; k > 0 && j <= k && i + j < len && (u[i + j] & 0xC0) == 0x80; j++) c = c << 6 | (u[i + j] & 0x3F);
        if (k < 0 || j <= k || (k == 2 && c < 0x800) || (k == 3 && (c < 0x10000 || c > 0x10FFFF))
            || (c >= 0xD800 && c < 0xE000))
            c = 0xFFFD, j = 1;                         /* malformed byte */
        i += j;
        int units = c >= 0x10000 ? 2 : 1;
        if (!full && n + units < cap) {
            if (units == 2) {
                w[n] = (SQLWCHAR)(0xD800 + ((c - 0x10000) >> 10));
                w[n + 1] = (SQLWCHAR)(0xDC00 + (c & 0x3FF));
            } else
                w[n] = (SQLWCHAR)c;
            filled = n + units;
        } else
            full = 1;
        n += units;
    }
    if (w && cap > 0) w[filled] = 0;
    return n;
}

/* Narrow string result s (len bytes) to a wide buffer; truncation gives SQL_SUCCESS_WITH_INFO. */
static SQLRETURN put_wide(SQLRETURN rc, const char *s, SQLLEN len, SQLWCHAR *w, SQLLEN cap, SQLLEN *need)
{
    if (!SQL_SUCCEEDED(rc)) return rc;
    if (len < 0) len = 0;
    *need = to_utf16(s, len, w, cap);
    return w && *need >= cap ? SQL_SUCCESS_WITH_INFO : rc;
}

SQLRETURN SQL_API SQLDriverConnectW(SQLHDBC hdbc, SQLHWND hwnd, SQLWCHAR *in, SQLSMALLINT inlen,
                                    SQLWCHAR *out, SQLSMALLINT outmax, SQLSMALLINT *outlen,
                                    SQLUSMALLINT completion)
{
    NARROW(SQLDriverConnect);
    char *cs = to_utf8(in, inlen);
    if (!cs) return SQL_ERROR;
    size_t n = strlen(cs);
    char *cs2 = malloc(n * 2 + 32), *o = cs2;        /* each Dbq= (4 chars) grows to Database= (9) */
    if (!cs2) { free(cs); return SQL_ERROR; }
    for (char *c = cs; *c;) {                         /* items key=value;  a value may be {braced} */
        while (*c == ' ') c++;
        if (!strncasecmp(c, "dbq", 3)) {
            char *q = c + 3;
            while (*q == ' ') q++;
            if (*q == '=') { memcpy(o, "Database", 8); o += 8; c = q; }
        }
        int brace = 0;
        for (; *c && (brace || *c != ';'); c++) {
            if (*c == '{') brace = 1; else if (*c == '}') brace = 0;
            *o++ = *c;
        }
        if (*c == ';') *o++ = *c++;
    }
    if (o > cs2 && o[-1] != ';') *o++ = ';';
    strcpy(o, "NoCreat=1;");
    free(cs);
    SQLSMALLINT cap = outmax > 0 ? outmax : 0, len = 0;
    char *buf = malloc((size_t)cap * 3 + 1024);
    SQLRETURN rc = buf ? p(hdbc, hwnd, (SQLCHAR *)cs2, SQL_NTS, (SQLCHAR *)buf, (SQLSMALLINT)(cap * 3 + 1023), &len, completion) : SQL_ERROR;
    SQLLEN need = 0;
    rc = put_wide(rc, buf, len, out, cap, &need);
    if (SQL_SUCCEEDED(rc) && outlen) *outlen = (SQLSMALLINT)need;
    free(buf);
    free(cs2);
    return rc;
}

SQLRETURN SQL_API SQLExecDirectW(SQLHSTMT hstmt, SQLWCHAR *text, SQLINTEGER len)
{
    NARROW(SQLExecDirect);
    char *s = to_utf8(text, len);
    SQLRETURN rc = s ? p(hstmt, (SQLCHAR *)s, SQL_NTS) : SQL_ERROR;
    free(s);
    return rc;
}

static int is_string_col_attr(SQLUSMALLINT f)
{
    static const SQLUSMALLINT ids[] = { SQL_COLUMN_NAME, SQL_DESC_NAME, SQL_DESC_LABEL, SQL_DESC_TYPE_NAME,
        SQL_DESC_LOCAL_TYPE_NAME, SQL_DESC_TABLE_NAME, SQL_DESC_BASE_TABLE_NAME, SQL_DESC_BASE_COLUMN_NAME,
        SQL_DESC_SCHEMA_NAME, SQL_DESC_CATALOG_NAME, SQL_DESC_LITERAL_PREFIX, SQL_DESC_LITERAL_SUFFIX };
    for (size_t i = 0; i < sizeof ids / sizeof *ids; i++) if (ids[i] == f) return 1;
    return 0;
}

SQLRETURN SQL_API SQLColAttributeW(SQLHSTMT hstmt, SQLUSMALLINT col, SQLUSMALLINT field, SQLPOINTER chr,
                                   SQLSMALLINT bytes, SQLSMALLINT *outbytes, SQLLEN *num)
{
    NARROW(SQLColAttribute);
    if (!is_string_col_attr(field)) return p(hstmt, col, field, chr, bytes, outbytes, num);
    SQLSMALLINT len = 0;
    char *buf = malloc(STRMAX);
    if (!buf) return SQL_ERROR;
    SQLRETURN rc = p(hstmt, col, field, buf, STRMAX, &len, num);
    SQLLEN need = 0;
    rc = put_wide(rc, buf, len < STRMAX ? len : STRMAX - 1, chr, bytes > 0 ? bytes / 2 : 0, &need);
    if (SQL_SUCCEEDED(rc) && outbytes) *outbytes = (SQLSMALLINT)(need * 2);
    free(buf);
    return rc;
}

static int is_string_info(SQLUSMALLINT t)
{
    static const SQLUSMALLINT ids[] = { SQL_ACCESSIBLE_PROCEDURES, SQL_ACCESSIBLE_TABLES, SQL_CATALOG_NAME,
        SQL_CATALOG_NAME_SEPARATOR, SQL_CATALOG_TERM, SQL_COLLATION_SEQ, SQL_COLUMN_ALIAS, SQL_DATA_SOURCE_NAME,
        SQL_DATA_SOURCE_READ_ONLY, SQL_DATABASE_NAME, SQL_DBMS_NAME, SQL_DBMS_VER, SQL_DESCRIBE_PARAMETER,
        SQL_DM_VER, SQL_DRIVER_NAME, SQL_DRIVER_ODBC_VER, SQL_DRIVER_VER, SQL_EXPRESSIONS_IN_ORDERBY,
        SQL_IDENTIFIER_QUOTE_CHAR, SQL_INTEGRITY, SQL_KEYWORDS, SQL_LIKE_ESCAPE_CLAUSE,
        SQL_MAX_ROW_SIZE_INCLUDES_LONG, SQL_MULT_RESULT_SETS, SQL_MULTIPLE_ACTIVE_TXN, SQL_NEED_LONG_DATA_LEN,
        SQL_ODBC_VER, SQL_ORDER_BY_COLUMNS_IN_SELECT, SQL_OUTER_JOINS, SQL_PROCEDURE_TERM, SQL_PROCEDURES,
        SQL_ROW_UPDATES, SQL_SCHEMA_TERM, SQL_SEARCH_PATTERN_ESCAPE, SQL_SERVER_NAME, SQL_SPECIAL_CHARACTERS,
        SQL_TABLE_TERM, SQL_USER_NAME, SQL_XOPEN_CLI_YEAR };
    for (size_t i = 0; i < sizeof ids / sizeof *ids; i++) if (ids[i] == t) return 1;
    return 0;
}

SQLRETURN SQL_API SQLGetInfoW(SQLHDBC hdbc, SQLUSMALLINT type, SQLPOINTER value, SQLSMALLINT bytes,
                              SQLSMALLINT *outbytes)
{
    NARROW(SQLGetInfo);
    if (!is_string_info(type)) return p(hdbc, type, value, bytes, outbytes);
    SQLSMALLINT len = 0;
    char *buf = malloc(STRMAX);
    if (!buf) return SQL_ERROR;
    SQLRETURN rc = p(hdbc, type, buf, STRMAX, &len);
    SQLLEN need = 0;
    rc = put_wide(rc, buf, len < STRMAX ? len : STRMAX - 1, value, bytes > 0 ? bytes / 2 : 0, &need);
    if (SQL_SUCCEEDED(rc) && outbytes) *outbytes = (SQLSMALLINT)(need * 2);
    free(buf);
    return rc;
}

/* Diagnostics. The SQLite driver keeps one record per handle and forgets its message and native
   code once they have been read (by SQLGetDiagRec or SQLGetDiagField), while unixODBC reads record 1
   right after a failing call and again when the application asks. So the last record read for each
   handle is kept here and given again while the driver has none; unixODBC asks the driver only when
   the handle's last call left diagnostics, and that call's first read replaces the kept record. */
struct diag { SQLHANDLE h; SQLCHAR state[6]; SQLINTEGER native; char msg[2048]; SQLSMALLINT len; };
static struct diag diags[16];
static unsigned diag_next;
static pthread_mutex_t diag_lock = PTHREAD_MUTEX_INITIALIZER;

static SQLRETURN diag_rec1(SQLSMALLINT htype, SQLHANDLE h, struct diag *d)
{
    NARROW(SQLGetDiagRec);
    memset(d, 0, sizeof *d);
    d->h = h;
    SQLRETURN rc = p(htype, h, 1, d->state, &d->native, (SQLCHAR *)d->msg, sizeof d->msg, &d->len);
    if (d->len < 0 || d->len >= (SQLSMALLINT)sizeof d->msg) d->len = (SQLSMALLINT)strlen(d->msg);
    pthread_mutex_lock(&diag_lock);
    struct diag *kept = NULL;
    for (size_t i = 0; i < sizeof diags / sizeof *diags; i++) if (diags[i].h == h) kept = &diags[i];
    if (SQL_SUCCEEDED(rc)) {
        *(kept ? kept : &diags[diag_next++ % (sizeof diags / sizeof *diags)]) = *d;
        rc = SQL_SUCCESS;
    } else if (rc == SQL_NO_DATA && kept) {
        *d = *kept;
        rc = SQL_SUCCESS;
    }
    pthread_mutex_unlock(&diag_lock);
    return rc;
}

SQLRETURN SQL_API SQLGetDiagRecW(SQLSMALLINT htype, SQLHANDLE h, SQLSMALLINT rec, SQLWCHAR *state,
                                 SQLINTEGER *native, SQLWCHAR *msg, SQLSMALLINT chars, SQLSMALLINT *outchars)
{
    struct diag d;
    if (rec > 1) return SQL_NO_DATA;                   /* the driver never has more than one */
    SQLRETURN rc = diag_rec1(htype, h, &d);
    if (!SQL_SUCCEEDED(rc)) return rc;
    if (state) to_utf16((char *)d.state, (SQLLEN)strlen((char *)d.state), state, 6);
    if (native) *native = d.native;
    SQLLEN need = 0;
    rc = put_wide(rc, d.msg, d.len, msg, chars > 0 ? chars : 0, &need);
    if (outchars) *outchars = (SQLSMALLINT)need;
    return rc;
}

SQLRETURN SQL_API SQLGetDiagFieldW(SQLSMALLINT htype, SQLHANDLE h, SQLSMALLINT rec, SQLSMALLINT id,
                                   SQLPOINTER value, SQLSMALLINT bytes, SQLSMALLINT *outbytes)
{
    NARROW(SQLGetDiagField);
    if (rec > 1) return SQL_NO_DATA;
    SQLLEN cap = bytes > 0 ? bytes / 2 : 0, need = 0;
    if (rec == 1 && (id == SQL_DIAG_SQLSTATE || id == SQL_DIAG_MESSAGE_TEXT || id == SQL_DIAG_NATIVE)) {
        struct diag d;
        SQLRETURN rc = diag_rec1(htype, h, &d);
        if (!SQL_SUCCEEDED(rc)) return rc;
        if (id == SQL_DIAG_NATIVE) { if (value) *(SQLINTEGER *)value = d.native; return rc; }
        rc = id == SQL_DIAG_SQLSTATE ? put_wide(rc, (char *)d.state, (SQLLEN)strlen((char *)d.state), value, cap, &need)
                                     : put_wide(rc, d.msg, d.len, value, cap, &need);
        if (outbytes) *outbytes = (SQLSMALLINT)(need * 2);
        return rc;
    }
    if (id != SQL_DIAG_CLASS_ORIGIN && id != SQL_DIAG_SUBCLASS_ORIGIN && id != SQL_DIAG_CONNECTION_NAME
        && id != SQL_DIAG_SERVER_NAME && id != SQL_DIAG_DYNAMIC_FUNCTION)
        return p(htype, h, rec, id, value, bytes, outbytes);
    SQLSMALLINT len = 0;
    char *buf = malloc(STRMAX);
    if (!buf) return SQL_ERROR;
    SQLRETURN rc = p(htype, h, rec, id, buf, STRMAX, &len);
    rc = put_wide(rc, buf, len < STRMAX ? len : STRMAX - 1, value, cap, &need);
    if (SQL_SUCCEEDED(rc) && outbytes) *outbytes = (SQLSMALLINT)(need * 2);
    free(buf);
    return rc;
}

SQLRETURN SQL_API SQLSetConnectAttrW(SQLHDBC hdbc, SQLINTEGER attr, SQLPOINTER value, SQLINTEGER len)
{
    NARROW(SQLSetConnectAttr);
    return p(hdbc, attr, value, len);
}

SQLRETURN SQL_API SQLGetConnectAttrW(SQLHDBC hdbc, SQLINTEGER attr, SQLPOINTER value, SQLINTEGER len,
                                     SQLINTEGER *outlen)
{
    NARROW(SQLGetConnectAttr);
    return p(hdbc, attr, value, len, outlen);
}

SQLRETURN SQL_API SQLSetStmtAttrW(SQLHSTMT hstmt, SQLINTEGER attr, SQLPOINTER value, SQLINTEGER len)
{
    NARROW(SQLSetStmtAttr);
    return p(hstmt, attr, value, len);
}

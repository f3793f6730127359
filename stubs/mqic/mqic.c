/*
 * Stand-in for the IBM MQ client library mqic.dll and the queue manager behind it (libmqic.so).
 * Only the calls obveza.MqTransport makes: MQCONNX, MQDISC, MQOPEN, MQCLOSE, MQGET, MQPUT, with
 * the structures laid out as its MqConnectionOptions, MqChannelDefinition, MqSecurityParameters,
 * MqObjectDescriptor, MqMessageDescriptor, MqGetMessageOptions and MqPutMessageOptions marshal them.
 *
 * Queues are folders, no network is used:
 *   client connection (MQCD given):  $MQIC_ROOT/<connection name "host(port)">/<queue manager>/<queue>/
 *   local binding (no MQCD):         $MQIC_ROOT/<queue manager>/<queue>/
 * ($MQIC_ROOT defaults to /tmp/mqic). A missing server folder gives 2538 (host not available), a
 * missing queue manager 2058, a missing queue 2085. A queue manager folder may hold a file "users"
 * with lines "user password"; then MQCONNX needs matching MQCSP credentials, else 2035.
 * A message is one file "<sequence>.msg" holding the 364-byte MQMD followed by the data.
 * Get removes the message, browse (first/next) moves a cursor; a short buffer gives 2080 unless
 * truncation is accepted (then the get completes with 2079); an empty queue gives 2033.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef int32_t i32;

typedef struct { char StrucId[4]; i32 Version, Options, ClientConnOffset; void *ClientConnPtr;
    char ConnTag[128]; void *SSLConfigPtr; i32 SSLConfigOffset; char ConnectionId[24];
    i32 SecurityParmsOffset; void *SecurityParmsPtr; } cno_t;
typedef struct { char ChannelName[20]; i32 Version, ChannelType, TransportType; char r1[808];
    i32 SeqNumberWrap, MaxMsgLength, PutAuthority, DataConversion; char r2[164]; i32 MCAType;
    char ConnectionName[264]; char r3[24]; } cd_t;
typedef struct { char StrucId[4]; i32 Version, AuthenticationType; char r1[4]; char *UserIdPtr;
    i32 UserIdOffset, UserIdLength; char r2[8]; char *PasswordPtr; i32 PasswordOffset, PasswordLength; } csp_t;
typedef struct { char StrucId[4]; i32 Version, ObjectType; char ObjectName[48], ObjectQMgrName[48],
    DynamicQName[48], AlternateUserId[12]; } od_t;
typedef struct { char StrucId[4]; i32 Version, Report, MsgType, Expiry, Feedback, Encoding, CodedCharSetId;
    char Format[8]; i32 Priority, Persistence; unsigned char MsgId[24], CorrelId[24]; i32 BackoutCount;
    char ReplyToQ[48], ReplyToQMgr[48], UserIdentifier[12], AccountingToken[32], ApplIdentityData[32];
    i32 PutApplType; char PutApplName[28], PutDate[8], PutTime[8], ApplOriginData[4];
    unsigned char GroupId[24]; i32 MsgSeqNumber, Offset, MsgFlags, OriginalLength; } md_t;
typedef struct { char StrucId[4]; i32 Version, Options, WaitInterval, Signal1, Signal2; char ResolvedQName[48]; } gmo_t;

_Static_assert(sizeof(cd_t) == 1312, "MQCD");
_Static_assert(sizeof(od_t) == 168, "MQOD");
_Static_assert(sizeof(md_t) == 364, "MQMD");
#define MD_V1 324

enum { OK = 0, WARNING = 1, FAILED = 2 };
enum { RC_HCONN = 2018, RC_HOBJ = 2019, RC_NO_MSG = 2033, RC_NOT_AUTHORIZED = 2035, RC_NOT_BROWSE = 2036,
    RC_NOT_INPUT = 2037, RC_NOT_OUTPUT = 2039, RC_QMGR_NAME = 2058, RC_TRUNC_ACCEPTED = 2079,
    RC_TRUNC_FAILED = 2080, RC_UNKNOWN_OBJECT = 2085, RC_RESOURCE = 2102, RC_HOST = 2538 };
enum { OO_INPUT = 1 | 2 | 4, OO_BROWSE = 8, OO_OUTPUT = 16, OT_Q_MGR = 5,
    GMO_BROWSE_FIRST = 16, GMO_BROWSE_NEXT = 32, GMO_ACCEPT_TRUNCATED = 64 };

#define MAX_CONN 64
#define MAX_OBJ 256
static struct { int used; char qmgr[48]; char path[4096]; } conns[MAX_CONN];
static struct { int used, conn, options; char path[4096]; char cursor[256]; } objs[MAX_OBJ];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static unsigned counter;

/* An MQCHAR field as a C string: up to its length, without trailing blanks. */
static void text(char *out, const char *field, size_t len)
{
    size_t n = strnlen(field, len);
    while (n > 0 && field[n - 1] == ' ') n--;
    memcpy(out, field, n);
    out[n] = 0;
}

static int is_dir(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

static int plain_name(const char *name)
{
    return name[0] && name[0] != '.' && !strchr(name, '/');
}

/* Credentials are needed when the queue manager folder has a "users" file. */
static int authorized(const char *qmgr_path, const csp_t *csp)
{
    char file[4200], line[512], user[256] = "", password[256] = "";
    snprintf(file, sizeof file, "%s/users", qmgr_path);
    FILE *f = fopen(file, "r");
    if (!f) return 1;
    if (csp && csp->AuthenticationType == 1 && csp->UserIdPtr && csp->PasswordPtr &&
        csp->UserIdLength < 256 && csp->PasswordLength < 256) {
        memcpy(user, csp->UserIdPtr, csp->UserIdLength); user[csp->UserIdLength] = 0;
        memcpy(password, csp->PasswordPtr, csp->PasswordLength); password[csp->PasswordLength] = 0;
    }
    int ok = 0;
    while (!ok && user[0] && fgets(line, sizeof line, f)) {
        char u[256], p[256];
        ok = sscanf(line, "%255s %255s", u, p) == 2 && !strcmp(u, user) && !strcmp(p, password);
    }
    fclose(f);
    return ok;
}

void MQCONNX(const char *qmgr_name, cno_t *cno, i32 *hconn, i32 *cc, i32 *rc)
{
    const char *root = getenv("MQIC_ROOT");
    char qmgr[49], server[4096], conname[265];
    const cd_t *cd = cno && cno->Version >= 2 ? cno->ClientConnPtr : NULL;
    const csp_t *csp = cno && cno->Version >= 5 ? cno->SecurityParmsPtr : NULL;
    *hconn = -1; *cc = FAILED;
    text(qmgr, qmgr_name ? qmgr_name : "", 48);
    if (!root || !*root) root = "/tmp/mqic";
    snprintf(server, sizeof server, "%s", root);
    if (cd) {
        text(conname, cd->ConnectionName, 264);
        snprintf(server, sizeof server, "%s/%s", root, conname);
        if (!plain_name(conname) || !is_dir(server)) { *rc = RC_HOST; return; }
    }
    pthread_mutex_lock(&lock);
    int i = 0;
    while (i < MAX_CONN && conns[i].used) i++;
    if (i == MAX_CONN) *rc = RC_RESOURCE;
    else {
        snprintf(conns[i].path, sizeof conns[i].path, "%s/%s", server, qmgr);
        if (!plain_name(qmgr) || !is_dir(conns[i].path)) *rc = RC_QMGR_NAME;
        else if (!authorized(conns[i].path, csp)) *rc = RC_NOT_AUTHORIZED;
        else {
            conns[i].used = 1;
            strcpy(conns[i].qmgr, qmgr);
            *hconn = i + 1; *cc = OK; *rc = 0;
        }
    }
    pthread_mutex_unlock(&lock);
}

static int conn_index(i32 hconn)
{
    return hconn >= 1 && hconn <= MAX_CONN && conns[hconn - 1].used ? hconn - 1 : -1;
}

static int obj_index(int conn, i32 hobj)
{
    return hobj >= 1 && hobj <= MAX_OBJ && objs[hobj - 1].used && objs[hobj - 1].conn == conn ? hobj - 1 : -1;
}

void MQDISC(i32 *hconn, i32 *cc, i32 *rc)
{
    pthread_mutex_lock(&lock);
    int c = conn_index(*hconn);
    if (c < 0) { *cc = FAILED; *rc = RC_HCONN; }
    else {
        for (int i = 0; i < MAX_OBJ; i++)
            if (objs[i].conn == c) objs[i].used = 0;
        conns[c].used = 0;
        *hconn = -1; *cc = OK; *rc = 0;
    }
    pthread_mutex_unlock(&lock);
}

void MQOPEN(i32 hconn, od_t *od, i32 options, i32 *hobj, i32 *cc, i32 *rc)
{
    char name[49];
    *hobj = -1; *cc = FAILED;
    pthread_mutex_lock(&lock);
    int c = conn_index(hconn), i = 0;
    text(name, od->ObjectName, 48);
    while (i < MAX_OBJ && objs[i].used) i++;
    if (c < 0) *rc = RC_HCONN;
    else if (i == MAX_OBJ) *rc = RC_RESOURCE;
    else {
        if (od->ObjectType == OT_Q_MGR)
            snprintf(objs[i].path, sizeof objs[i].path, "%s", conns[c].path);
        else
            snprintf(objs[i].path, sizeof objs[i].path, "%s/%s", conns[c].path, name);
        if (od->ObjectType != OT_Q_MGR && (!plain_name(name) || !is_dir(objs[i].path))) *rc = RC_UNKNOWN_OBJECT;
        else {
            objs[i].used = 1; objs[i].conn = c; objs[i].options = options; objs[i].cursor[0] = 0;
            memset(od->ObjectQMgrName, ' ', 48);
            memcpy(od->ObjectQMgrName, conns[c].qmgr, strlen(conns[c].qmgr));
            *hobj = i + 1; *cc = OK; *rc = 0;
        }
    }
    pthread_mutex_unlock(&lock);
}

void MQCLOSE(i32 hconn, i32 *hobj, i32 options, i32 *cc, i32 *rc)
{
    pthread_mutex_lock(&lock);
    int c = conn_index(hconn), o = c < 0 ? -1 : obj_index(c, *hobj);
    if (c < 0) { *cc = FAILED; *rc = RC_HCONN; }
    else if (o < 0) { *cc = FAILED; *rc = RC_HOBJ; }
    else { objs[o].used = 0; *hobj = -1; *cc = OK; *rc = 0; }
    pthread_mutex_unlock(&lock);
}

static int by_name(const struct dirent **a, const struct dirent **b)
{
    return strcmp((*a)->d_name, (*b)->d_name);
}

static int is_message(const struct dirent *e)
{
    size_t n = strlen(e->d_name);
    return e->d_name[0] != '.' && n > 4 && !strcmp(e->d_name + n - 4, ".msg");
}

static int zero(const unsigned char *b, size_t n)
{
    while (n--) if (*b++) return 0;
    return 1;
}

/* Reads a whole message file; *len gets the data length. */
static unsigned char *read_message(const char *file, long *len)
{
    FILE *f = fopen(file, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    unsigned char *m = size >= (long)sizeof(md_t) ? malloc(size) : NULL;
    if (m && fread(m, 1, size, f) != (size_t)size) { free(m); m = NULL; }
    fclose(f);
    *len = size - (long)sizeof(md_t);
    return m;
}

void MQGET(i32 hconn, i32 hobj, md_t *md, gmo_t *gmo, i32 buflen, unsigned char *buf, i32 *datalen, i32 *cc, i32 *rc)
{
    *datalen = 0; *cc = FAILED;
    pthread_mutex_lock(&lock);
    int c = conn_index(hconn), o = c < 0 ? -1 : obj_index(c, hobj);
    int browse = gmo->Options & (GMO_BROWSE_FIRST | GMO_BROWSE_NEXT);
    struct dirent **list = NULL;
    int n = 0, found = 0;
    if (c < 0) *rc = RC_HCONN;
    else if (o < 0) *rc = RC_HOBJ;
    else if (browse && !(objs[o].options & OO_BROWSE)) *rc = RC_NOT_BROWSE;
    else if (!browse && !(objs[o].options & OO_INPUT)) *rc = RC_NOT_INPUT;
    else if ((n = scandir(objs[o].path, &list, is_message, by_name)) < 0) *rc = RC_UNKNOWN_OBJECT;
    else {
        *rc = RC_NO_MSG;
        for (int i = 0; i < n && !found; i++) {
            const char *name = list[i]->d_name;
            if ((gmo->Options & GMO_BROWSE_NEXT) && strcmp(name, objs[o].cursor) <= 0) continue;
            char file[4200];
            long len;
            snprintf(file, sizeof file, "%s/%s", objs[o].path, name);
            unsigned char *m = read_message(file, &len);
            md_t *stored = (md_t *)m;
            if (!m || (!zero(md->MsgId, 24) && memcmp(md->MsgId, stored->MsgId, 24)) ||
                (!zero(md->CorrelId, 24) && memcmp(md->CorrelId, stored->CorrelId, 24))) { free(m); continue; }
            int truncated = len > buflen;
            if (truncated && !(gmo->Options & GMO_ACCEPT_TRUNCATED)) {
                found = 1; *cc = WARNING; *rc = RC_TRUNC_FAILED;
            } else if (browse || unlink(file) == 0) {
                found = 1; *cc = truncated ? WARNING : OK; *rc = truncated ? RC_TRUNC_ACCEPTED : 0;
                if (browse) snprintf(objs[o].cursor, sizeof objs[o].cursor, "%s", name);
            }
            if (found) {
                /* The caller's descriptor gets the stored one, in the caller's version. */
                memcpy((char *)md + 8, (char *)stored + 8, (md->Version >= 2 ? sizeof(md_t) : MD_V1) - 8);
                if (buf) memcpy(buf, m + sizeof(md_t), len < buflen ? len : buflen);
                *datalen = (i32)len;
            }
            free(m);
        }
    }
    for (int i = 0; i < n; i++) free(list[i]);
    free(list);
    pthread_mutex_unlock(&lock);
}

void MQPUT(i32 hconn, i32 hobj, md_t *md, void *pmo, i32 buflen, const unsigned char *buf, i32 *cc, i32 *rc)
{
    *cc = FAILED;
    pthread_mutex_lock(&lock);
    int c = conn_index(hconn), o = c < 0 ? -1 : obj_index(c, hobj);
    if (c < 0) *rc = RC_HCONN;
    else if (o < 0) *rc = RC_HOBJ;
    else if (!(objs[o].options & OO_OUTPUT)) *rc = RC_NOT_OUTPUT;
    else {
        md_t stored;
        memset(&stored, 0, sizeof stored);
        memcpy(&stored, md, md->Version >= 2 ? sizeof(md_t) : MD_V1);
        char tmp[4200], file[4200];
        snprintf(tmp, sizeof tmp, "%s/.%d.%u.tmp", objs[o].path, (int)getpid(), counter++);
        struct timespec ts;
        clock_gettime(CLOCK_REALTIME, &ts);
        uint64_t seq = (uint64_t)ts.tv_sec * 1000000000u + ts.tv_nsec;
        FILE *f = fopen(tmp, "wb");
        *rc = RC_RESOURCE;
        if (f) {
            for (;; seq++) {
                /* A new MsgId: "AMQ ", the queue manager name, the sequence that also names the file. */
                if (zero(md->MsgId, 24)) {
                    memcpy(stored.MsgId, "AMQ             ", 16);
                    memcpy(stored.MsgId + 4, conns[c].qmgr, strnlen(conns[c].qmgr, 12));
                    for (int i = 0; i < 8; i++) stored.MsgId[16 + i] = (unsigned char)(seq >> (56 - 8 * i));
                }
                snprintf(file, sizeof file, "%s/%016llx.msg", objs[o].path, (unsigned long long)seq);
                if (access(file, F_OK) != 0) break;
            }
            int ok = fwrite(&stored, sizeof stored, 1, f) == 1 && (buflen == 0 || fwrite(buf, buflen, 1, f) == 1);
            ok = fclose(f) == 0 && ok && link(tmp, file) == 0;
            unlink(tmp);
            if (ok) { memcpy(md->MsgId, stored.MsgId, 24); *cc = OK; *rc = 0; }
        }
    }
    pthread_mutex_unlock(&lock);
}

/*
 * Stand-in for spki1.dll, the native crypto provider that obveza.Vcpia2 (part 024) wraps.
 * Built as libspki1.so by build.sh; Mono finds it through obveza.Vcpia2.dll.config.
 * Only the entry points that obveza.Sign reaches are here.
 *
 * - Hashing is real GOST R 34.11-2012 (Streebog-256) through libgcrypt.
 * - Keys, certificates and CMS are a plain stand-in for the provider and its key device.
 *   Profiles are the folders ~/.Validata/<profile> of the user's home (as SignProxy names them).
 *   local.pse holds the user's own certificate with its key (and a PIN if the key asks for one);
 *   local.gdbm holds other parties' certificates. Both are text: records of "name=value" lines
 *   (subject, issuer, serial, keyid, organization, notbefore, notafter, notbeforeprivate,
 *   notafterprivate as YYYY-MM-DD, keyusage, eku, policy, key as 64 hex digits, pin),
 *   separated by blank lines.
 * - A detached signature is "SPKI1SIG", the signing time, the signer's key id and
 *   Streebog-256(key | Streebog-256(data) | time | key id): any changed byte of the data or of
 *   the signature fails verification.
 * - Encryption is "SPKI1ENV", per recipient its key id and the content key masked with
 *   Streebog-256(recipient key | nonce), the nonce and the data under GOST 28147-89 CFB with
 *   the content key. A recipient key stands for the public and the private key alike.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <gcrypt.h>
#include <iconv.h>
#include <pwd.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define E_INVALID_PARAMETER   0xE0700002u
#define E_CERT_FIND_PRIVATE   0xE0700009u
#define E_VERIFY              0xE0700019u
#define E_CMS_INVALID_TYPE    0xE0700022u
#define E_CMS_NOT_RECIPIENT   0xE0700026u
#define E_OPEN_PSESTORE       0xE070002Du
#define E_INVALID_SIGNATURE   0xE0700042u
#define E_CERT_NOT_FOUND      0xE0700046u
#define E_CMS_NOT_ENCRYPTED   0xE0700083u
#define E_OPEN_INFILE         0xE070008Bu
#define E_OPEN_OUTFILE        0xE070008Cu
#define E_LOAD_PRIVATE_KEY    0xE070009Du
#define E_NO_MORE_PROFILES    0xE0D5001Au

#define FLAG_FIND_CERTWITHPRIVATE 0x1u
#define FLAG_FIND_NOTIMECHECK     0x10u
#define FIELD_EXTKEYUSAGE         0x400u
#define FIELD_KEYID               0x8000u
#define HASH_OID "1.2.643.7.1.1.2.2"
#define MAXN 16

/* Native layouts of the structures in VcertInterop (x86-64). */
typedef struct { int len; unsigned char *data; } mem_blk_t;
typedef struct { char *s[14]; } altname_t; /* organizationName is s[4] */
typedef struct { char *oid, *orgName; int not_num; char *text; } policy_t;
typedef struct { char *oid; } extkeyusage_t;
typedef struct {
    unsigned fields; char *issuer, *serialNumber, *subject, *algorithm;
    unsigned notBefore, notAfter; char *issuerUID, *subjectUID;
    unsigned keyUsage, notBeforePrivate, notAfterPrivate;
    altname_t issuerAltName, subjectAltName;
    char *keyId; int policyNum; policy_t *policies; int extkeyusageNum; extkeyusage_t *extKeyUsage;
    int extensionNum; void *extensions; mem_blk_t certEncoded, certHash;
} certificate_t;
typedef struct { unsigned flag; void *mycert; certificate_t certTemplate; unsigned info; } find_param_t;
typedef struct { unsigned num; certificate_t *certs; } find_result_t;
typedef struct { unsigned status, time; certificate_t *cert; } sign_status_t;
typedef struct { int signNum; sign_status_t *signs; } verify_result_t;
typedef struct { unsigned flag; void *mycert; int receiverNum; certificate_t *receivers; } encrypt_param_t;
typedef struct { size_t size; unsigned flag; char *pse, *localstore, *ldap, *pincode; } local_param_t;

/* One certificate of a profile. */
typedef struct {
    char *subject, *issuer, *serial, *keyid, *org, *pin;
    unsigned nb, na, nbp, nap, keyusage;
    char *eku[MAXN]; int neku; char *pol[MAXN]; int npol;
    unsigned char key[32]; int priv;
} rec_t;

typedef struct { rec_t *recs; int n; } ctx_t;

static void init_gcrypt(void)
{
    if (!gcry_control(GCRYCTL_INITIALIZATION_FINISHED_P)) {
        gcry_check_version(NULL);
        gcry_control(GCRYCTL_INITIALIZATION_FINISHED, 0);
    }
}

static void streebog(unsigned char out[32], const void *a, size_t alen, const void *b, size_t blen,
                     const void *c, size_t clen)
{
    gcry_md_hd_t h;
    gcry_md_open(&h, GCRY_MD_STRIBOG256, 0);
    gcry_md_write(h, a, alen);
    gcry_md_write(h, b, blen);
    gcry_md_write(h, c, clen);
    memcpy(out, gcry_md_read(h, 0), 32);
    gcry_md_close(h);
}

static char *recode(const char *s, const char *to, const char *from, size_t minsize)
{
    size_t inl = strlen(s), outl = inl * 4 + 1 > minsize ? inl * 4 + 1 : minsize;
    char *out = calloc(1, outl), *in = (char *)s, *o = out;
    size_t left = outl - 1;
    iconv_t cd = iconv_open(to, from);
    if (cd == (iconv_t)-1 || iconv(cd, &in, &inl, &o, &left) == (size_t)-1)
        strncpy(out, s, outl - 1);
    if (cd != (iconv_t)-1)
        iconv_close(cd);
    return out;
}

static char *profiles_dir(void)
{
    struct passwd *pw = getpwuid(getuid());
    char *d;
    if (asprintf(&d, "%s/.Validata", pw && pw->pw_dir ? pw->pw_dir : "") < 0)
        return NULL;
    return d;
}

static unsigned parse_date(const char *v)
{
    struct tm tm = {0};
    if (!strptime(v, "%Y-%m-%d", &tm))
        return 0;
    return (unsigned)timegm(&tm);
}

/* Appends the records of a store file; own marks the private store. */
static int load_store(ctx_t *c, const char *path, int own)
{
    FILE *f = fopen(path, "r");
    char line[2048];
    rec_t *r = NULL;
    if (!f)
        return -1;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *eq = strchr(line, '=');
        if (!eq) {
            r = NULL;
            continue;
        }
        if (!r) {
            c->recs = realloc(c->recs, (c->n + 1) * sizeof(rec_t));
            r = &c->recs[c->n++];
            memset(r, 0, sizeof *r);
            r->priv = own;
        }
        *eq = 0;
        const char *k = line, *v = eq + 1;
        if (!strcmp(k, "subject")) r->subject = strdup(v);
        else if (!strcmp(k, "issuer")) r->issuer = strdup(v);
        else if (!strcmp(k, "serial")) r->serial = strdup(v);
        else if (!strcmp(k, "keyid")) r->keyid = strdup(v);
        else if (!strcmp(k, "organization")) r->org = strdup(v);
        else if (!strcmp(k, "pin")) r->pin = strdup(v);
        else if (!strcmp(k, "notbefore")) r->nb = parse_date(v);
        else if (!strcmp(k, "notafter")) r->na = parse_date(v);
        else if (!strcmp(k, "notbeforeprivate")) r->nbp = parse_date(v);
        else if (!strcmp(k, "notafterprivate")) r->nap = parse_date(v);
        else if (!strcmp(k, "keyusage")) r->keyusage = (unsigned)strtoul(v, NULL, 0);
        else if (!strcmp(k, "eku") && r->neku < MAXN) r->eku[r->neku++] = strdup(v);
        else if (!strcmp(k, "policy") && r->npol < MAXN) r->pol[r->npol++] = strdup(v);
        else if (!strcmp(k, "key"))
            for (int i = 0; i < 32 && v[2 * i] && v[2 * i + 1]; i++)
                sscanf(v + 2 * i, "%2hhx", &r->key[i]);
    }
    fclose(f);
    return 0;
}

/* Opens a profile from its two store files; pin is NULL when none was given. */
static unsigned open_profile(const char *pse, const char *local, const char *pin, void **out)
{
    ctx_t *c = calloc(1, sizeof *c);
    *out = NULL;
    if (load_store(c, pse, 1) != 0 || c->n == 0) {
        free(c);
        return E_OPEN_PSESTORE;
    }
    for (int i = 0; i < c->n; i++)
        if (c->recs[i].pin && (!pin || strcmp(pin, c->recs[i].pin) != 0)) {
            free(c);
            return E_LOAD_PRIVATE_KEY;
        }
    load_store(c, local, 0);
    *out = c;
    return 0;
}

static void dup_cert(const rec_t *r, certificate_t *ct)
{
    memset(ct, 0, sizeof *ct);
    ct->fields = 0x0000ECE7u; /* serial, issuer, subject, dates, key usage, EKU, policy, key id */
    ct->issuer = strdup(r->issuer ? r->issuer : "");
    ct->serialNumber = strdup(r->serial ? r->serial : "");
    ct->subject = strdup(r->subject ? r->subject : "");
    ct->keyId = strdup(r->keyid ? r->keyid : "");
    ct->notBefore = r->nb; ct->notAfter = r->na;
    ct->notBeforePrivate = r->nbp; ct->notAfterPrivate = r->nap;
    ct->keyUsage = r->keyusage;
    /* The managed side reads 1000 bytes of this field and decodes them as windows-1251. */
    if (r->org) {
        ct->fields |= 0x200u;
        ct->subjectAltName.s[4] = recode(r->org, "CP1251", "UTF-8", 1000);
    }
    ct->extkeyusageNum = r->neku;
    ct->extKeyUsage = calloc(r->neku + 1, sizeof(extkeyusage_t));
    for (int i = 0; i < r->neku; i++)
        ct->extKeyUsage[i].oid = strdup(r->eku[i]);
    ct->policyNum = r->npol;
    ct->policies = calloc(r->npol + 1, sizeof(policy_t));
    for (int i = 0; i < r->npol; i++)
        ct->policies[i].oid = strdup(r->pol[i]);
}

static void free_cert(certificate_t *ct)
{
    free(ct->issuer); free(ct->serialNumber); free(ct->subject); free(ct->keyId);
    free(ct->subjectAltName.s[4]);
    for (int i = 0; i < ct->extkeyusageNum; i++)
        free(ct->extKeyUsage[i].oid);
    for (int i = 0; i < ct->policyNum; i++)
        free(ct->policies[i].oid);
    free(ct->extKeyUsage); free(ct->policies);
}

static rec_t *find_keyid(ctx_t *c, const char *keyid, int priv)
{
    for (int i = 0; c && keyid && i < c->n; i++)
        if (c->recs[i].keyid && !strcmp(c->recs[i].keyid, keyid) && (!priv || c->recs[i].priv))
            return &c->recs[i];
    return NULL;
}

static rec_t *own(ctx_t *c)
{
    return c && c->n > 0 && c->recs[0].priv ? &c->recs[0] : NULL;
}

static int read_file(const char *path, unsigned char **data, size_t *len)
{
    FILE *f = fopen(path, "rb");
    if (!f)
        return -1;
    fseek(f, 0, SEEK_END);
    *len = (size_t)ftell(f);
    fseek(f, 0, SEEK_SET);
    *data = malloc(*len + 1);
    size_t n = fread(*data, 1, *len, f);
    fclose(f);
    return n == *len ? 0 : -1;
}

static int write_file(const char *path, const unsigned char *data, size_t len)
{
    FILE *f = fopen(path, "wb");
    if (!f)
        return -1;
    size_t n = fwrite(data, 1, len, f);
    return fclose(f) == 0 && n == len ? 0 : -1;
}

/* ---- context ---- */

unsigned VCERT_InitMinimal(void **ctx)
{
    init_gcrypt();
    *ctx = calloc(1, sizeof(ctx_t));
    return 0;
}

unsigned VCERT_Initialize(const char *profile, unsigned flag, void **ctx)
{
    char *dir = profiles_dir(), *name = recode(profile ? profile : "My", "UTF-8", "CP1251", 0), *pse, *local;
    init_gcrypt();
    unsigned rc = E_OPEN_PSESTORE;
    if (asprintf(&pse, "%s/%s/local.pse", dir, name) >= 0 && asprintf(&local, "%s/%s/local.gdbm", dir, name) >= 0) {
        rc = open_profile(pse, local, NULL, ctx);
        free(pse); free(local);
    }
    free(dir); free(name);
    return rc;
}

unsigned VCERT_InitializeEx(int prov, local_param_t *p, void **ctx)
{
    const char *pse = p->pse ? p->pse : "", *local = p->localstore ? p->localstore : "";
    int haspin = p->size >= sizeof(local_param_t);
    init_gcrypt();
    if (!strncmp(pse, "pse://signed/", 13)) pse += 13;
    if (!strncmp(local, "file://", 7)) local += 7;
    return open_profile(pse, local, haspin ? p->pincode : NULL, ctx);
}

unsigned VCERT_Uninitialize(void *ctx)
{
    ctx_t *c = ctx;
    if (c) {
        for (int i = 0; i < c->n; i++) {
            rec_t *r = &c->recs[i];
            free(r->subject); free(r->issuer); free(r->serial); free(r->keyid); free(r->org); free(r->pin);
            for (int j = 0; j < r->neku; j++) free(r->eku[j]);
            for (int j = 0; j < r->npol; j++) free(r->pol[j]);
        }
        free(c->recs);
        free(c);
    }
    return 0;
}

static void set_blk(mem_blk_t *b, const char *s, int cp1251)
{
    b->data = (unsigned char *)(cp1251 ? recode(s, "CP1251", "UTF-8", 0) : strdup(s));
    b->len = (int)strlen((char *)b->data) + 1;
}

/* The profiles are the folders of ~/.Validata that hold a local.pse, in name order. */
unsigned VCERT_QueryRegistryProfileEx(void *ctx, mem_blk_t *profile, mem_blk_t *pse, mem_blk_t *local,
                                      mem_blk_t *ldap, unsigned index)
{
    char *dir = profiles_dir(), *p;
    struct dirent **list;
    int n = scandir(dir, &list, NULL, alphasort), k = 0;
    unsigned rc = E_NO_MORE_PROFILES;
    for (int i = 0; i < n; i++) {
        if (asprintf(&p, "%s/%s/local.pse", dir, list[i]->d_name) < 0)
            break;
        int ok = list[i]->d_name[0] != '.' && access(p, R_OK) == 0;
        free(p);
        if (ok && k++ == (int)index) {
            set_blk(profile, list[i]->d_name, 1);
            if (asprintf(&p, "pse://signed/%s/%s/local.pse", dir, list[i]->d_name) >= 0) { set_blk(pse, p, 0); free(p); }
            if (asprintf(&p, "file://%s/%s/local.gdbm", dir, list[i]->d_name) >= 0) { set_blk(local, p, 0); free(p); }
            ldap->len = 0; ldap->data = NULL;
            rc = 0;
        }
        free(list[i]);
    }
    if (n >= 0)
        free(list);
    free(dir);
    return rc;
}

/* ---- certificates ---- */

unsigned VCERT_FindCert(void *ctx, find_param_t *fp, find_result_t *res)
{
    ctx_t *c = ctx;
    const certificate_t *t = &fp->certTemplate;
    unsigned now = (unsigned)time(NULL);
    res->num = 0;
    res->certs = calloc(c ? c->n + 1 : 1, sizeof(certificate_t));
    for (int i = 0; c && i < c->n; i++) {
        rec_t *r = &c->recs[i];
        int ok = !(fp->flag & FLAG_FIND_CERTWITHPRIVATE) || r->priv;
        if (!(fp->flag & FLAG_FIND_NOTIMECHECK))
            ok = ok && now > r->nb && now <= r->na;
        if ((t->fields & FIELD_KEYID) && t->keyId)
            ok = ok && r->keyid && !strcmp(t->keyId, r->keyid);
        for (int e = 0; ok && (t->fields & FIELD_EXTKEYUSAGE) && e < t->extkeyusageNum; e++) {
            int has = 0;
            for (int j = 0; j < r->neku; j++)
                has |= !strcmp(r->eku[j], t->extKeyUsage[e].oid);
            ok = has;
        }
        if (ok)
            dup_cert(r, &res->certs[res->num++]);
    }
    if (res->num == 0) {
        free(res->certs);
        res->certs = NULL;
        return E_CERT_NOT_FOUND;
    }
    return 0;
}

void VCERT_FreeFindResult(void *ctx, find_result_t *res)
{
    for (unsigned i = 0; i < res->num; i++)
        free_cert(&res->certs[i]);
    free(res->certs);
    res->certs = NULL;
    res->num = 0;
}

/* ---- hashing ---- */

unsigned VCERT_StrHashInitMem(void *ctx, const char *alg, void **h)
{
    if (!alg || strcmp(alg, HASH_OID) != 0)
        return E_INVALID_PARAMETER;
    init_gcrypt();
    return gcry_md_open((gcry_md_hd_t *)h, GCRY_MD_STRIBOG256, 0) ? E_INVALID_PARAMETER : 0;
}

unsigned VCERT_StrHashUpdateMem(void *ctx, void **h, mem_blk_t *data)
{
    if (!*h)
        return E_INVALID_PARAMETER;
    if (data->len > 0)
        gcry_md_write(*h, data->data, (size_t)data->len);
    return 0;
}

/* Closes the session: the caller's handle is zeroed, so its next hash starts a new one. */
unsigned VCERT_StrHashFinalMem(void *ctx, void **h, mem_blk_t *hash)
{
    if (!*h)
        return E_INVALID_PARAMETER;
    hash->data = malloc(32);
    hash->len = 32;
    memcpy(hash->data, gcry_md_read(*h, 0), 32);
    gcry_md_close(*h);
    *h = NULL;
    return 0;
}

unsigned VCERT_StrHashFile(void *ctx, const char *alg, const char *path, mem_blk_t *hash)
{
    unsigned char *data;
    size_t len;
    if (!alg || strcmp(alg, HASH_OID) != 0)
        return E_INVALID_PARAMETER;
    if (read_file(path, &data, &len) != 0)
        return E_OPEN_INFILE;
    init_gcrypt();
    hash->data = malloc(32);
    hash->len = 32;
    gcry_md_hash_buffer(GCRY_MD_STRIBOG256, hash->data, data, len);
    free(data);
    return 0;
}

/* ---- detached signatures ---- */

static void sig_mac(unsigned char mac[32], const rec_t *r, const unsigned char *data, size_t len,
                    const unsigned char tk[4])
{
    unsigned char h[32], m[36];
    gcry_md_hash_buffer(GCRY_MD_STRIBOG256, h, data, len);
    memcpy(m, h, 32);
    memcpy(m + 32, tk, 4);
    streebog(mac, r->key, 32, m, 36, r->keyid, strlen(r->keyid));
}

static unsigned do_sign(ctx_t *c, const unsigned char *data, size_t len, unsigned char **out, size_t *outlen)
{
    rec_t *r = own(c);
    if (!r || !r->keyid)
        return E_CERT_FIND_PRIVATE;
    size_t kl = strlen(r->keyid);
    uint32_t t = (uint32_t)time(NULL);
    unsigned char *s = malloc(8 + 4 + 2 + kl + 32);
    memcpy(s, "SPKI1SIG", 8);
    for (int i = 0; i < 4; i++) s[8 + i] = (unsigned char)(t >> (8 * i));
    s[12] = (unsigned char)kl; s[13] = (unsigned char)(kl >> 8);
    memcpy(s + 14, r->keyid, kl);
    sig_mac(s + 14 + kl, r, data, len, s + 8);
    *out = s;
    *outlen = 14 + kl + 32;
    return 0;
}

static unsigned do_verify(ctx_t *c, const unsigned char *data, size_t len, const unsigned char *s, size_t slen,
                       verify_result_t *vr)
{
    vr->signNum = 0;
    vr->signs = NULL;
    if (slen < 14 || memcmp(s, "SPKI1SIG", 8) != 0)
        return E_INVALID_SIGNATURE;
    size_t kl = s[12] | (s[13] << 8);
    if (slen != 14 + kl + 32)
        return E_INVALID_SIGNATURE;
    char *keyid = strndup((const char *)s + 14, kl);
    rec_t *r = find_keyid(c, keyid, 0);
    free(keyid);
    sign_status_t *st = calloc(1, sizeof *st);
    vr->signNum = 1;
    vr->signs = st;
    st->time = s[8] | (s[9] << 8) | (s[10] << 16) | ((unsigned)s[11] << 24);
    if (!r) {
        st->status = E_CERT_NOT_FOUND;
        return E_VERIFY;
    }
    unsigned char mac[32];
    sig_mac(mac, r, data, len, s + 8);
    st->cert = malloc(sizeof(certificate_t));
    dup_cert(r, st->cert);
    st->status = memcmp(mac, s + 14 + kl, 32) ? E_INVALID_SIGNATURE : 0;
    return st->status ? E_VERIFY : 0;
}

unsigned VCERT_CmsBlkDetSignMem(void *ctx, void *param, mem_blk_t *data, mem_blk_t *icms, mem_blk_t *ocms)
{
    size_t n = 0;
    unsigned rc = do_sign(ctx, data->data, (size_t)data->len, &ocms->data, &n);
    ocms->len = (int)n;
    return rc;
}

unsigned VCERT_CmsBlkDetSignFile(void *ctx, void *param, const char *data, const char *icms, const char *ocms)
{
    unsigned char *d, *s = NULL;
    size_t len, slen;
    if (read_file(data, &d, &len) != 0)
        return E_OPEN_INFILE;
    unsigned rc = do_sign(ctx, d, len, &s, &slen);
    if (rc == 0 && write_file(ocms, s, slen) != 0)
        rc = E_OPEN_OUTFILE;
    free(d); free(s);
    return rc;
}

unsigned VCERT_CmsBlkDetVerifyMem(void *ctx, void *param, mem_blk_t *data, mem_blk_t *icms, mem_blk_t *ocms,
                                  verify_result_t *vr)
{
    ocms->len = 0;
    ocms->data = NULL;
    return do_verify(ctx, data->data, (size_t)data->len, icms->data, (size_t)icms->len, vr);
}

unsigned VCERT_CmsBlkDetVerifyFile(void *ctx, void *param, const char *data, const char *icms, const char *ocms,
                                   verify_result_t *vr)
{
    unsigned char *d, *s;
    size_t len, slen;
    vr->signNum = 0;
    vr->signs = NULL;
    if (read_file(data, &d, &len) != 0)
        return E_OPEN_INFILE;
    if (read_file(icms, &s, &slen) != 0) {
        free(d);
        return E_OPEN_INFILE;
    }
    unsigned rc = do_verify(ctx, d, len, s, slen, vr);
    free(d); free(s);
    return rc;
}

void VCERT_FreeVerifyResult(void *ctx, verify_result_t *vr)
{
    for (int i = 0; i < vr->signNum; i++)
        if (vr->signs[i].cert) {
            free_cert(vr->signs[i].cert);
            free(vr->signs[i].cert);
        }
    free(vr->signs);
    vr->signs = NULL;
    vr->signNum = 0;
}

/* ---- encryption ---- */

static void cfb(const unsigned char cek[32], const unsigned char nonce[16], unsigned char *buf, size_t len, int enc)
{
    gcry_cipher_hd_t h;
    gcry_cipher_open(&h, GCRY_CIPHER_GOST28147, GCRY_CIPHER_MODE_CFB, 0);
    gcry_cipher_setkey(h, cek, 32);
    gcry_cipher_setiv(h, nonce, 8);
    if (enc)
        gcry_cipher_encrypt(h, buf, len, NULL, 0);
    else
        gcry_cipher_decrypt(h, buf, len, NULL, 0);
    gcry_cipher_close(h);
}

static unsigned do_encrypt(ctx_t *c, encrypt_param_t *p, const unsigned char *data, size_t len, unsigned char **out,
                        size_t *outlen)
{
    unsigned char cek[32], nonce[16], mask[32];
    size_t size = 8 + 2 + 16 + len, o = 10;
    if (p->receiverNum <= 0)
        return E_INVALID_PARAMETER;
    for (int i = 0; i < p->receiverNum; i++) {
        if (!find_keyid(c, p->receivers[i].keyId, 0))
            return E_CERT_NOT_FOUND;
        size += 2 + strlen(p->receivers[i].keyId) + 32;
    }
    gcry_randomize(cek, 32, GCRY_STRONG_RANDOM);
    gcry_randomize(nonce, 16, GCRY_STRONG_RANDOM);
    unsigned char *e = malloc(size);
    memcpy(e, "SPKI1ENV", 8);
    e[8] = (unsigned char)p->receiverNum; e[9] = (unsigned char)(p->receiverNum >> 8);
    for (int i = 0; i < p->receiverNum; i++) {
        rec_t *r = find_keyid(c, p->receivers[i].keyId, 0);
        size_t kl = strlen(r->keyid);
        e[o] = (unsigned char)kl; e[o + 1] = (unsigned char)(kl >> 8);
        memcpy(e + o + 2, r->keyid, kl);
        streebog(mask, r->key, 32, nonce, 16, "", 0);
        for (int j = 0; j < 32; j++)
            e[o + 2 + kl + j] = cek[j] ^ mask[j];
        o += 2 + kl + 32;
    }
    memcpy(e + o, nonce, 16);
    memcpy(e + o + 16, data, len);
    cfb(cek, nonce, e + o + 16, len, 1);
    *out = e;
    *outlen = size;
    return 0;
}

static unsigned do_decrypt(ctx_t *c, const unsigned char *e, size_t len, unsigned char **out, size_t *outlen)
{
    unsigned char cek[32], mask[32];
    const unsigned char *mine = NULL;
    rec_t *me = NULL;
    if (len < 10 || memcmp(e, "SPKI1ENV", 8) != 0)
        return E_CMS_NOT_ENCRYPTED;
    size_t n = e[8] | (e[9] << 8), o = 10;
    for (size_t i = 0; i < n; i++) {
        if (o + 2 > len)
            return E_CMS_INVALID_TYPE;
        size_t kl = e[o] | (e[o + 1] << 8);
        if (o + 2 + kl + 32 > len)
            return E_CMS_INVALID_TYPE;
        char *keyid = strndup((const char *)e + o + 2, kl);
        rec_t *r = find_keyid(c, keyid, 1);
        free(keyid);
        if (r && !me) {
            me = r;
            mine = e + o + 2 + kl;
        }
        o += 2 + kl + 32;
    }
    if (o + 16 > len)
        return E_CMS_INVALID_TYPE;
    if (!me)
        return E_CMS_NOT_RECIPIENT;
    streebog(mask, me->key, 32, e + o, 16, "", 0);
    for (int j = 0; j < 32; j++)
        cek[j] = mine[j] ^ mask[j];
    *outlen = len - o - 16;
    *out = malloc(*outlen + 1);
    memcpy(*out, e + o + 16, *outlen);
    cfb(cek, e + o, *out, *outlen, 0);
    return 0;
}

unsigned VCERT_CmsBlkEncryptMem(void *ctx, encrypt_param_t *p, mem_blk_t *data, mem_blk_t *ocms)
{
    size_t n = 0;
    ocms->data = NULL;
    unsigned rc = do_encrypt(ctx, p, data->data, (size_t)data->len, &ocms->data, &n);
    ocms->len = (int)n;
    return rc;
}

unsigned VCERT_CmsBlkEncryptFile(void *ctx, encrypt_param_t *p, const char *data, const char *ocms)
{
    unsigned char *d, *e = NULL;
    size_t len, elen;
    if (read_file(data, &d, &len) != 0)
        return E_OPEN_INFILE;
    unsigned rc = do_encrypt(ctx, p, d, len, &e, &elen);
    if (rc == 0 && write_file(ocms, e, elen) != 0)
        rc = E_OPEN_OUTFILE;
    free(d); free(e);
    return rc;
}

/* The decrypt result (the sender's certificate) is left empty: nothing reads it. */
unsigned VCERT_CmsBlkDecryptMem(void *ctx, void *param, mem_blk_t *icms, mem_blk_t *data, void *result)
{
    size_t n = 0;
    memset(result, 0, sizeof(certificate_t));
    data->data = NULL;
    unsigned rc = do_decrypt(ctx, icms->data, (size_t)icms->len, &data->data, &n);
    data->len = (int)n;
    return rc;
}

unsigned VCERT_CmsBlkDecryptFile(void *ctx, void *param, const char *icms, const char *data, void *result)
{
    unsigned char *e, *d = NULL;
    size_t len, dlen;
    memset(result, 0, sizeof(certificate_t));
    if (read_file(icms, &e, &len) != 0)
        return E_OPEN_INFILE;
    unsigned rc = do_decrypt(ctx, e, len, &d, &dlen);
    if (rc == 0 && write_file(data, d, dlen) != 0)
        rc = E_OPEN_OUTFILE;
    free(e); free(d);
    return rc;
}

void VCERT_FreeDecryptResult(void *ctx, void *result)
{
}

/* ---- memory and errors ---- */

void VCERT_FreeMem(void *ctx, void *p)
{
    free(p);
}

char *VCERT_GetErrorText(unsigned err, char *buf, unsigned len)
{
    static const struct { unsigned code; const char *text; } texts[] = {
        {0, "OK"},
        {E_INVALID_PARAMETER, "Invalid parameter"},
        {E_CERT_FIND_PRIVATE, "Private key not found"},
        {E_VERIFY, "Verification error"},
        {E_CMS_INVALID_TYPE, "Invalid CMS message"},
        {E_CMS_NOT_RECIPIENT, "Not a recipient of the message"},
        {E_OPEN_PSESTORE, "Cannot open the profile's key store"},
        {E_INVALID_SIGNATURE, "Invalid signature"},
        {E_CERT_NOT_FOUND, "Certificate not found"},
        {E_CMS_NOT_ENCRYPTED, "Not an encrypted message"},
        {E_OPEN_INFILE, "Cannot open the input file"},
        {E_OPEN_OUTFILE, "Cannot write the output file"},
        {E_LOAD_PRIVATE_KEY, "Cannot load the private key: wrong or missing PIN"},
        {E_NO_MORE_PROFILES, "No more profiles"},
    };
    const char *t = "Error";
    for (size_t i = 0; i < sizeof texts / sizeof texts[0]; i++)
        if (texts[i].code == err)
            t = texts[i].text;
    if (buf && len > 0)
        snprintf(buf, len, "%s", t);
    return buf;
}

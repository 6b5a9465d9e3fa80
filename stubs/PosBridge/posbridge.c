/*
 * Stand-in for the card terminal and its bridge library PosBridge.dll (a device that can't be had
 * here). A simulated terminal: one card with available funds, a journal under storage_path that
 * keeps STAN, funds and the day's transactions across processes, results delivered from the
 * terminal's own thread after the call has returned.
 * Built twice: PB_API=1 gives the form that 003's PBWrapper declares, PB_API=2 the newer form
 * that 001's PosBridgeApi declares (other codes, more entry points, a longer record).
 * POSBRIDGE_CARD_DELAY_MS sets how long a card transaction takes (default 200 ms; other requests 100 ms).
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

#ifndef PB_API
#define PB_API 2
#endif

typedef uint16_t wchar16;

#if PB_API == 1
enum { FR_OK = 0, FR_TIMEOUT = 1, FR_INCORRECT_PARAMS = 4, FR_RESOURCES_ERROR = 8, FR_ERROR = 9, FR_NOINIT = 10 };
enum { TS_OK = 0, TS_REJECTED_INCORRECT_DATA = 0x11, TS_UNSUFFICIENT_FUNDS = 0x18, TS_OK_REPORT_DATA = 0,
       TS_TRANSACTION_NOT_FOUND = 0x11 };
enum { APP_PAYOPT = 1 };
#else
enum { FR_OK = 0, FR_TIMEOUT = 1, FR_INCORRECT_PARAMS = 4, FR_RESOURCES_ERROR = 5, FR_ERROR = 6, FR_NOINIT = 7 };
enum { TS_OK = 0, TS_OK_REPORT_DATA = 3, TS_REJECTED_INCORRECT_DATA = 5, TS_UNSUFFICIENT_FUNDS = 12,
       TS_TRANSACTION_NOT_FOUND = 24 };
enum { APP_PAYOPT = 0 };
#endif
enum { TRX_SELL = 1, TRX_REVERSAL = 2, TRX_REFUND = 3, TRX_EOD_REPORT = 70 };

#define CARD_FUNDS 100000u /* grosze available on the simulated card when its journal starts */
#define MAX_RECORDS 4096

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

typedef struct {
    uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

typedef struct {
    int32_t trx_type;
    uint32_t amount;
    uint32_t STAN;
    wchar16 authorization_code[13];
    int32_t operator_code;
    wchar16 tid[9];
    SYSTEMTIME trx_datetime;
    wchar16 masked_pan_number[20];
    uint32_t amount_cb;
    wchar16 card_name[33];
    int32_t card_holder_auth_method;
    int32_t card_holder_input_method;
    int32_t card_holder_auth_entity;
    int32_t auth_mode;
    int32_t additional_data_count;
    void *additional_data;
#if PB_API >= 2
    wchar16 outlet_Id[16];
    GUID external_ref_id;
#endif
} PB_PAYAPP_TRXEND;

typedef void (*FnAppsProcessInfo)(uint32_t application, uint32_t phase_id, const wchar16 *phase_description);
typedef void (*FnPayAppTrxEnd)(uint32_t trx_status, PB_PAYAPP_TRXEND *trx_details);

/* One journal line: a transaction the terminal approved. */
typedef struct {
    uint32_t stan, type, amount, day, reversed;
    int32_t operator_code;
    struct tm when;
    GUID ext;
} Record;

static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;
static int initialized, busy;
static unsigned session;
static char journal_path[4200], copy_path[4200], tid8[9];
static FnAppsProcessInfo info_cb;
static FnPayAppTrxEnd last_trx_cb; /* where a receipt copy reports: the callback of the last request */
static GUID pending_ext;
static uint32_t next_stan = 1, funds = CARD_FUNDS, day = 1;
static Record records[MAX_RECORDS];
static int record_count;

static void to_utf8(const wchar16 *s, char *out, size_t size)
{
    size_t n = 0;
    for (; s && *s && n + 4 < size; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | c >> 6); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) {
            out[n++] = (char)(0xE0 | c >> 12); out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[n++] = (char)(0xF0 | c >> 18); out[n++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
}

static void to_utf16(const char *s, wchar16 *out, size_t size)
{
    size_t n = 0;
    for (; *s && n + 1 < size; s++) out[n++] = (unsigned char)*s;
    out[n] = 0;
}

static void progress(FnAppsProcessInfo cb, uint32_t phase, const char *text)
{
    wchar16 w[128];
    if (!cb) return;
    to_utf16(text, w, 128);
    cb(APP_PAYOPT, phase, w);
}

static int mkdirs(const char *path)
{
    char tmp[4096];
    snprintf(tmp, sizeof tmp, "%s", path);
    for (char *p = tmp + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(tmp, 0777); *p = '/'; }
    return mkdir(tmp, 0777) == 0 || errno == EEXIST ? 0 : -1;
}

static void load_journal(void)
{
    char line[512];
    FILE *f = fopen(journal_path, "r");
    next_stan = 1; funds = CARD_FUNDS; day = 1; record_count = 0;
    if (!f) return;
    while (fgets(line, sizeof line, f)) {
        Record r; memset(&r, 0, sizeof r);
        unsigned b[8];
        if (sscanf(line, "STATE %u %u %u", &next_stan, &funds, &day) == 3) continue;
        if (record_count < MAX_RECORDS &&
            sscanf(line, "TRX %u %u %u %u %u %d %d-%d-%d %d:%d:%d %x-%hx-%hx-%2x%2x%2x%2x%2x%2x%2x%2x",
                   &r.stan, &r.type, &r.amount, &r.day, &r.reversed, &r.operator_code,
                   &r.when.tm_year, &r.when.tm_mon, &r.when.tm_mday, &r.when.tm_hour, &r.when.tm_min,
                   &r.when.tm_sec, &r.ext.d1, &r.ext.d2, &r.ext.d3,
                   &b[0], &b[1], &b[2], &b[3], &b[4], &b[5], &b[6], &b[7]) == 23) {
            for (int i = 0; i < 8; i++) r.ext.d4[i] = (uint8_t)b[i];
            records[record_count++] = r;
        }
    }
    fclose(f);
}

static int save_journal(void)
{
    char tmp[4300];
    snprintf(tmp, sizeof tmp, "%s.tmp", journal_path);
    FILE *f = fopen(tmp, "w");
    if (!f) return -1;
    fprintf(f, "STATE %u %u %u\n", next_stan, funds, day);
    for (int i = 0; i < record_count; i++) {
        Record *r = &records[i];
        fprintf(f, "TRX %u %u %u %u %u %d %04d-%02d-%02d %02d:%02d:%02d %08x-%04hx-%04hx-",
                r->stan, r->type, r->amount, r->day, r->reversed, r->operator_code, r->when.tm_year,
                r->when.tm_mon, r->when.tm_mday, r->when.tm_hour, r->when.tm_min, r->when.tm_sec,
                r->ext.d1, r->ext.d2, r->ext.d3);
        for (int j = 0; j < 8; j++) fprintf(f, "%02x", r->ext.d4[j]);
        fputc('\n', f);
    }
    fclose(f);
    return rename(tmp, journal_path);
}

static void fill_details(const Record *r, PB_PAYAPP_TRXEND *d)
{
    char buf[40];
    memset(d, 0, sizeof *d);
    d->trx_type = (int32_t)r->type;
    d->amount = r->amount;
    d->STAN = r->stan;
    snprintf(buf, sizeof buf, "%06u", (r->stan * 7919u + r->amount) % 1000000u);
    if (r->stan) to_utf16(buf, d->authorization_code, 13);
    d->operator_code = r->operator_code;
    to_utf16(tid8, d->tid, 9);
    d->trx_datetime.wYear = (uint16_t)r->when.tm_year;
    d->trx_datetime.wMonth = (uint16_t)r->when.tm_mon;
    d->trx_datetime.wDay = (uint16_t)r->when.tm_mday;
    d->trx_datetime.wHour = (uint16_t)r->when.tm_hour;
    d->trx_datetime.wMinute = (uint16_t)r->when.tm_min;
    d->trx_datetime.wSecond = (uint16_t)r->when.tm_sec;
    to_utf16("************4242", d->masked_pan_number, 20);
    to_utf16("VISA", d->card_name, 33);
    d->card_holder_auth_method = 1;  /* PIN */
    d->card_holder_input_method = 5; /* chip */
    d->card_holder_auth_entity = 1;  /* chip */
    d->auth_mode = 1;                /* online */
#if PB_API >= 2
    snprintf(buf, sizeof buf, "M%s", tid8);
    to_utf16(buf, d->outlet_Id, 16);
    d->external_ref_id = r->ext;
#endif
}

static void now_tm(struct tm *out)
{
    time_t t = time(NULL);
    localtime_r(&t, out);
    out->tm_year += 1900;
    out->tm_mon += 1;
}

static void write_copy(const Record *r)
{
    FILE *f = fopen(copy_path, "w");
    if (!f) return;
    fprintf(f, "KOPIA\nTID: %s\nSTAN: %u\nTYP: %u\nKWOTA: %u.%02u\nDATA: %04d-%02d-%02d %02d:%02d:%02d\n",
            tid8, r->stan, r->type, r->amount / 100, r->amount % 100, r->when.tm_year, r->when.tm_mon,
            r->when.tm_mday, r->when.tm_hour, r->when.tm_min, r->when.tm_sec);
    fclose(f);
}

/* A request the terminal works on in its own thread. */
enum { JOB_SELL, JOB_REVERSAL, JOB_REFUND, JOB_REPORT, JOB_EOD, JOB_LAST, JOB_COPY };
typedef struct {
    int kind;
    unsigned session;
    FnPayAppTrxEnd cb;
    FnAppsProcessInfo info;
    uint32_t amount, stan, report_day;
    int32_t operator_code;
    GUID ext;
} Job;

/* False once the host closed the bridge: the terminal's answer then goes nowhere. */
static int current(const Job *j)
{
    int yes;
    pthread_mutex_lock(&mtx);
    yes = initialized && j->session == session;
    pthread_mutex_unlock(&mtx);
    return yes;
}

static void deliver(const Job *j, uint32_t status, const Record *r)
{
    PB_PAYAPP_TRXEND d;
    if (!current(j) || !j->cb) return;
    if (r) fill_details(r, &d);
    j->cb(status, r ? &d : NULL);
}

/* The host process's signals (the runtime's among them) may wake the thread early: sleep on. */
static void wait_ms(long ms)
{
    struct timespec left = { ms > 0 ? ms / 1000 : 0, ms > 0 ? ms % 1000 * 1000000L : 0 };
    while (nanosleep(&left, &left) == -1 && errno == EINTR)
        ;
}

static void *work(void *arg)
{
    Job *j = arg;
    const char *env = getenv("POSBRIDGE_CARD_DELAY_MS");
    long delay = j->kind > JOB_REFUND ? 100 : env ? atol(env) : 200;
    Record rec, report[MAX_RECORDS];
    uint32_t status = TS_OK;
    int have = 0, n = 0;

    if (j->kind <= JOB_REFUND) progress(j->info, 1, "Prosze wlozyc karte");
    wait_ms(delay);

    pthread_mutex_lock(&mtx);
    memset(&rec, 0, sizeof rec);
    rec.operator_code = j->operator_code;
    now_tm(&rec.when);
    rec.day = day;
    rec.ext = j->ext;
    rec.amount = j->amount;
    rec.type = j->kind == JOB_SELL ? TRX_SELL : j->kind == JOB_REVERSAL ? TRX_REVERSAL : TRX_REFUND;
    switch (j->kind) {
    case JOB_SELL:
        if (j->amount > funds) { status = TS_UNSUFFICIENT_FUNDS; break; }
        funds -= j->amount;
        have = 1;
        break;
    case JOB_REVERSAL: {
        Record *orig = NULL;
        for (int i = 0; i < record_count; i++)
            if (records[i].stan == j->stan && records[i].type == TRX_SELL) orig = &records[i];
        if (!orig || orig->reversed || j->amount > orig->amount) { status = TS_REJECTED_INCORRECT_DATA; break; }
        orig->reversed = 1;
        funds += j->amount;
        have = 1;
        break;
    }
    case JOB_REFUND:
        funds += j->amount;
        have = 1;
        break;
    case JOB_REPORT:
        for (int i = 0; i < record_count; i++)
            if (records[i].day == j->report_day) report[n++] = records[i];
        break;
    case JOB_EOD:
        rec.amount = 0;
        for (int i = 0; i < record_count; i++)
            if (records[i].day == day) rec.amount += records[i].type == TRX_SELL ? records[i].amount : 0;
        rec.type = TRX_EOD_REPORT;
        day++;
        break;
    case JOB_LAST:
        if (record_count) rec = records[record_count - 1];
        else status = TS_TRANSACTION_NOT_FOUND;
        break;
    case JOB_COPY:
        rec = records[record_count - 1];
        write_copy(&rec);
        break;
    }
    if (have) {
        rec.stan = next_stan++;
        if (record_count < MAX_RECORDS) records[record_count++] = rec;
    }
    if (have || j->kind == JOB_EOD) save_journal();
    busy = 0;
    pthread_mutex_unlock(&mtx);

    if (j->kind <= JOB_REFUND && current(j))
        progress(j->info, 2, status == TS_OK ? "Transakcja zaakceptowana"
                             : status == TS_UNSUFFICIENT_FUNDS ? "Odmowa: brak srodkow na karcie"
                                                               : "Odmowa: transakcja nie znaleziona");
    if (j->kind == JOB_REPORT)
        for (int i = 0; i < n; i++) deliver(j, TS_OK_REPORT_DATA, &report[i]);
    else
        deliver(j, status, status == TS_OK || j->kind != JOB_LAST ? &rec : NULL);
    free(j);
    return NULL;
}

/* Checks, then hands the job to the terminal's thread; the result comes later through cb. */
static uint32_t start(int kind, FnPayAppTrxEnd cb, uint32_t amount, uint32_t stan, int32_t operator_code,
                      uint32_t report_day)
{
    pthread_t th;
    Job *j;
    pthread_mutex_lock(&mtx);
    if (!initialized) { pthread_mutex_unlock(&mtx); return FR_NOINIT; }
    if (busy) { pthread_mutex_unlock(&mtx); return FR_TIMEOUT; }
    if (kind == JOB_COPY) {
        if (!record_count || !last_trx_cb) { pthread_mutex_unlock(&mtx); return FR_ERROR; }
        cb = last_trx_cb;
    }
    if (!cb || (kind <= JOB_REFUND && amount == 0) || (kind == JOB_REVERSAL && stan == 0)) {
        pthread_mutex_unlock(&mtx);
        return FR_INCORRECT_PARAMS;
    }
    last_trx_cb = cb;
    j = calloc(1, sizeof *j);
    j->kind = kind; j->session = session; j->cb = cb; j->info = info_cb;
    j->amount = amount; j->stan = stan; j->operator_code = operator_code; j->report_day = report_day;
    if (kind <= JOB_REFUND) { j->ext = pending_ext; memset(&pending_ext, 0, sizeof pending_ext); }
    busy = 1;
    pthread_mutex_unlock(&mtx);
    if (pthread_create(&th, NULL, work, j) != 0) {
        free(j);
        pthread_mutex_lock(&mtx); busy = 0; pthread_mutex_unlock(&mtx);
        return FR_RESOURCES_ERROR;
    }
    pthread_detach(th);
    return FR_OK;
}

uint32_t Initialization(const wchar16 *storage_path, const wchar16 *connection_params, const wchar16 *tid,
                        FnAppsProcessInfo process_info, uint32_t transmission_timeout, int32_t logging_to_file,
                        uint32_t report_data_cleaning_depth)
{
    char dir[4096], conn[256], id[64];
    (void)logging_to_file; (void)report_data_cleaning_depth;
    to_utf8(storage_path, dir, sizeof dir);
    to_utf8(connection_params, conn, sizeof conn);
    to_utf8(tid, id, sizeof id);
    if (!dir[0] || !conn[0] || !id[0] || strlen(id) > 8 || transmission_timeout == 0)
        return FR_INCORRECT_PARAMS;
    if (mkdirs(dir) != 0) return FR_RESOURCES_ERROR;
    pthread_mutex_lock(&mtx);
    strcpy(tid8, id);
    snprintf(journal_path, sizeof journal_path, "%s/PosBridge_%s.journal", dir, tid8);
    snprintf(copy_path, sizeof copy_path, "%s/PosBridge_%s_copy.txt", dir, tid8);
    if (!busy) load_journal();
    info_cb = process_info;
    memset(&pending_ext, 0, sizeof pending_ext);
    initialized = 1;
    session++;
    pthread_mutex_unlock(&mtx);
    return FR_OK;
}

uint32_t Close(void)
{
    uint32_t res;
    pthread_mutex_lock(&mtx);
    res = initialized ? FR_OK : FR_NOINIT;
    initialized = 0;
    session++;
    pthread_mutex_unlock(&mtx);
    return res;
}

uint32_t Synchronize(void)
{
    uint32_t res;
    pthread_mutex_lock(&mtx);
    res = !initialized ? FR_NOINIT : busy ? FR_TIMEOUT : FR_OK;
    pthread_mutex_unlock(&mtx);
    if (res == FR_OK) progress(info_cb, 0, "Synchronizacja z terminalem");
    return res;
}

/* The title is UTF-16 in the first form and 8-bit in the second; the terminal does not show it. */
uint32_t PayAppSell(FnPayAppTrxEnd cb, uint32_t amount, uint32_t cb_amount, const void *payment_title,
                    uint32_t flags, int32_t operator_code)
{
    (void)payment_title; (void)flags;
    if (cb_amount) return FR_INCORRECT_PARAMS;
    return start(JOB_SELL, cb, amount, 0, operator_code, 0);
}

uint32_t PayAppReversal(FnPayAppTrxEnd cb, uint32_t amount, uint32_t stan, uint32_t flags, int32_t operator_code)
{
    (void)flags;
    return start(JOB_REVERSAL, cb, amount, stan, operator_code, 0);
}

#if PB_API == 1
/* The terminal writes its TID into the caller's 8-character buffer (a by-ref VB string, 8-bit). */
uint32_t ConnectionTest(uint32_t application, char *tid)
{
    if (!initialized) return FR_NOINIT;
    if (application != APP_PAYOPT) return FR_INCORRECT_PARAMS;
    if (tid) { memset(tid, ' ', 8); memcpy(tid, tid8, strlen(tid8)); }
    return FR_OK;
}

uint32_t PayAppRefund(FnPayAppTrxEnd cb, uint32_t amount, uint32_t flags, int32_t operator_code)
{
    (void)flags;
    return start(JOB_REFUND, cb, amount, 0, operator_code, 0);
}

uint32_t PayAppEodReportRequest(FnPayAppTrxEnd cb, int32_t operator_code)
{
    return start(JOB_EOD, cb, 0, 0, operator_code, 0);
}
#else
uint32_t ConnectionTest(uint32_t application, const wchar16 *tid)
{
    char want[16];
    if (!initialized) return FR_NOINIT;
    if (application != APP_PAYOPT) return FR_INCORRECT_PARAMS;
    to_utf8(tid, want, sizeof want);
    return !tid || strcmp(want, tid8) == 0 ? FR_OK : FR_INCORRECT_PARAMS;
}

uint32_t SetExternalRefNr(GUID ext)
{
    if (!initialized) return FR_NOINIT;
    pthread_mutex_lock(&mtx);
    pending_ext = ext;
    pthread_mutex_unlock(&mtx);
    return FR_OK;
}

uint32_t FreeReportData(void *ptr)
{
    return ptr ? FR_OK : FR_INCORRECT_PARAMS;
}

uint32_t PayAppPrintReceiptCopy(void)
{
    return start(JOB_COPY, NULL, 0, 0, -1, 0);
}

/* Counts the records of the open day (or of the last closed one) now; delivers them later. */
uint32_t PayAppPosReportRequest(FnPayAppTrxEnd cb, int32_t eod_report, uint32_t *records_count, int32_t operator_code)
{
    uint32_t n = 0, res, report_day;
    if (!records_count) return FR_INCORRECT_PARAMS;
    *records_count = 0;
    pthread_mutex_lock(&mtx);
    res = !initialized ? FR_NOINIT : busy ? FR_TIMEOUT : !cb ? FR_INCORRECT_PARAMS : FR_OK;
    report_day = eod_report ? day - 1 : day;
    for (int i = 0; i < record_count; i++) n += records[i].day == report_day;
    pthread_mutex_unlock(&mtx);
    if (res != FR_OK || n == 0) return res; /* nothing to deliver */
    res = start(JOB_REPORT, cb, 0, 0, operator_code, report_day);
    *records_count = res == FR_OK ? n : 0;
    return res;
}

uint32_t PayAppEodRequest(FnPayAppTrxEnd cb, int32_t operator_code)
{
    return start(JOB_EOD, cb, 0, 0, operator_code, 0);
}

uint32_t PayAppLastTrxPosReportRequest(FnPayAppTrxEnd cb, int32_t operator_code, uint32_t flags)
{
    (void)flags;
    return start(JOB_LAST, cb, 0, 0, operator_code, 0);
}

/* Mono maps kernel32.dll here (see the plug-in's dll.config); there is nothing to preload. */
void *LoadLibraryW(const wchar16 *name) { (void)name; return NULL; }
#endif

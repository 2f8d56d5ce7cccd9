/*
 * Stands in for the Windows functions that ActController2.Calveto.MmTimer imports:
 *   winmm.dll    timeSetEvent, timeKillEvent, timeBeginPeriod, timeEndPeriod
 *   kernel32.dll InitializeCriticalSection, EnterCriticalSection, LeaveCriticalSection
 * Mono maps both DLL names to this library with <dllmap> entries in the assembly's .config.
 *
 * Timer events are kept in one table served by one thread: a one-shot event (TIME_ONESHOT)
 * calls its callback once after the delay, a periodic one (TIME_PERIODIC) every delay
 * milliseconds until timeKillEvent. The callback gets (id, 0, pointer to a copy of the user
 * value, 0, 0), as MmTimer's TimerEventHandler(uint id, uint msg, ref uint userCtx, uint rsv1,
 * uint rsv2) declares. Each call runs on a short thread of its own, because Mono waits at exit
 * for a live thread that has once run managed code; as on Windows, an event does not fire again
 * while its callback runs. Ids are never reused; a callback already running when its event is
 * killed finishes.
 *
 * The critical section is a recursive lock kept in the CRITICAL_SECTION memory the caller
 * passes (MmTimer's struct: DebugInfo, LockCount, RecursionCount, OwningThread, ...), so its
 * size does not depend on the platform's pthread_mutex_t.
 *
 * Build: gcc -shared -fPIC -O2 -o libwinmm.so winmm.c -lpthread
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <sched.h>
#include <stdint.h>
#include <stdlib.h>
#include <sys/syscall.h>
#include <time.h>
#include <unistd.h>

#define TIMERR_NOERROR 0
#define TIMERR_NOCANDO 97
#define MMSYSERR_INVALPARAM 11
#define TIME_PERIODIC 1

typedef void (*TimerCallback)(uint32_t id, uint32_t msg, uint32_t *user, uint32_t rsv1, uint32_t rsv2);

struct timer_event {
	struct timer_event *next;
	uint32_t id;
	uint32_t delay;
	uint32_t periodic;
	uint32_t user;
	int running;
	struct timespec due;
	TimerCallback callback;
};

static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t table_changed;
static struct timer_event *events;
static uint32_t last_id;
static int started;

static void add_ms(struct timespec *t, uint32_t ms)
{
	t->tv_sec += ms / 1000;
	t->tv_nsec += (long)(ms % 1000) * 1000000L;
	if (t->tv_nsec >= 1000000000L) {
		t->tv_sec++;
		t->tv_nsec -= 1000000000L;
	}
}

static int before(const struct timespec *a, const struct timespec *b)
{
	return a->tv_sec < b->tv_sec || (a->tv_sec == b->tv_sec && a->tv_nsec < b->tv_nsec);
}

struct timer_call {
	TimerCallback callback;
	uint32_t id;
	uint32_t user;
};

static void *run_callback(void *arg)
{
	struct timer_call *call = arg;
	struct timer_event *e;
	call->callback(call->id, 0, &call->user, 0, 0);
	pthread_mutex_lock(&table_lock);
	for (e = events; e; e = e->next)
		if (e->id == call->id)
			e->running = 0;
	pthread_cond_signal(&table_changed);
	pthread_mutex_unlock(&table_lock);
	free(call);
	return NULL;
}

/* Waits for the earliest event, starts its callback, and re-arms or frees it. */
static void *serve_events(void *unused)
{
	pthread_attr_t detached;
	(void)unused;
	pthread_attr_init(&detached);
	pthread_attr_setdetachstate(&detached, PTHREAD_CREATE_DETACHED);
	pthread_mutex_lock(&table_lock);
	for (;;) {
		struct timer_event *first = NULL, *e, **link;
		struct timespec now;
		for (e = events; e; e = e->next)
			if (!e->running && (!first || before(&e->due, &first->due)))
				first = e;
		if (!first) {
			pthread_cond_wait(&table_changed, &table_lock);
			continue;
		}
		clock_gettime(CLOCK_MONOTONIC, &now);
		if (before(&now, &first->due)) {
			pthread_cond_timedwait(&table_changed, &table_lock, &first->due);
			continue;
		}
		struct timer_call *call = malloc(sizeof *call);
		pthread_t thread;
		if (call) {
			call->callback = first->callback;
			call->id = first->id;
			call->user = first->user;
			if (pthread_create(&thread, &detached, run_callback, call) != 0) {
				free(call);
				call = NULL;
			}
		}
		if (first->periodic) {
			first->running = call != NULL;
			first->due = now;
			add_ms(&first->due, first->delay);
		} else {
			for (link = &events; *link != first; link = &(*link)->next)
				;
			*link = first->next;
			free(first);
		}
	}
	return NULL;
}

uint32_t timeSetEvent(uint32_t delay, uint32_t resolution, TimerCallback callback, uint32_t *user, uint32_t type)
{
	(void)resolution;
	struct timer_event *e;
	if (delay == 0 || !callback || !(e = calloc(1, sizeof *e)))
		return 0;
	e->delay = delay;
	e->periodic = type & TIME_PERIODIC;
	e->user = user ? *user : 0;
	e->callback = callback;
	clock_gettime(CLOCK_MONOTONIC, &e->due);
	add_ms(&e->due, delay);
	pthread_mutex_lock(&table_lock);
	if (!started) {
		pthread_condattr_t attr;
		pthread_t thread;
		pthread_condattr_init(&attr);
		pthread_condattr_setclock(&attr, CLOCK_MONOTONIC);
		pthread_cond_init(&table_changed, &attr);
		if (pthread_create(&thread, NULL, serve_events, NULL) != 0) {
			pthread_mutex_unlock(&table_lock);
			free(e);
			return 0;
		}
		pthread_detach(thread);
		started = 1;
	}
	if (++last_id == 0)
		++last_id;
	e->id = last_id;
	e->next = events;
	events = e;
	pthread_cond_signal(&table_changed);
	pthread_mutex_unlock(&table_lock);
	return e->id;
}

uint32_t timeKillEvent(uint32_t id)
{
	struct timer_event *e, **link;
	uint32_t result = MMSYSERR_INVALPARAM;
	pthread_mutex_lock(&table_lock);
	for (link = &events; (e = *link); link = &e->next) {
		if (e->id == id) {
			*link = e->next;
			free(e);
			result = TIMERR_NOERROR;
			break;
		}
	}
	pthread_mutex_unlock(&table_lock);
	return result;
}

/* Linux timers already have millisecond resolution: any period of 1 ms or more is granted. */
uint32_t timeBeginPeriod(uint32_t period)
{
	return period >= 1 ? TIMERR_NOERROR : TIMERR_NOCANDO;
}

uint32_t timeEndPeriod(uint32_t period)
{
	return period >= 1 ? TIMERR_NOERROR : TIMERR_NOCANDO;
}

/* The layout of MmTimer.CRITICAL_SECTION. */
typedef struct {
	void *DebugInfo;
	int64_t LockCount;
	int64_t RecursionCount;
	uint32_t OwningThread;
	uint32_t LockSemaphore;
	int32_t Reserved;
} CRITICAL_SECTION;

void InitializeCriticalSection(CRITICAL_SECTION *cs)
{
	cs->DebugInfo = NULL;
	cs->LockCount = -1;
	cs->RecursionCount = 0;
	__atomic_store_n(&cs->OwningThread, 0, __ATOMIC_RELEASE);
	cs->LockSemaphore = 0;
	cs->Reserved = 0;
}

void EnterCriticalSection(CRITICAL_SECTION *cs)
{
	uint32_t self = (uint32_t)syscall(SYS_gettid), free_owner;
	if (__atomic_load_n(&cs->OwningThread, __ATOMIC_ACQUIRE) == self) {
		cs->RecursionCount++;
		return;
	}
	__atomic_add_fetch(&cs->LockCount, 1, __ATOMIC_ACQ_REL);
	for (;;) {
		free_owner = 0;
		if (__atomic_compare_exchange_n(&cs->OwningThread, &free_owner, self, 0, __ATOMIC_ACQUIRE, __ATOMIC_RELAXED))
			break;
		sched_yield();
	}
	cs->RecursionCount = 1;
}

void LeaveCriticalSection(CRITICAL_SECTION *cs)
{
	if (--cs->RecursionCount > 0)
		return;
	__atomic_sub_fetch(&cs->LockCount, 1, __ATOMIC_ACQ_REL);
	__atomic_store_n(&cs->OwningThread, 0, __ATOMIC_RELEASE);
}

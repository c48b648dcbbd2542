/* Stand-in for the VISA library (visa32.dll) that ArbConnect's ArbVisa.cs and VISA.cs import.
   Each instrument session is carried over TCP to a simulated instrument (stubs/SimInstrument).

   Setting, read at find and open time:
     VISA_STUB_ADDR="[resource=]host:port[;...]"  one item per instrument; without "resource="
                     the n-th item is "GPIB0::n::INSTR". Unset: no instrument is found.
   A raw socket resource, "TCPIP0::host::port::SOCKET" (the LAN instrument CArbEther), opens
   host:port itself, whatever VISA_STUB_ADDR says.

   Framing to the instrument: u32 length (big-endian), u8 kind, data.
     'W' part of a message (VI_ATTR_SEND_END_EN off), 'E' last part of a message (END),
     'R' read request: the instrument answers u32 length + its next reply (0 = none queued),
     'C' device clear. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <errno.h>
#include <unistd.h>
#include <poll.h>
#include <pthread.h>
#include <arpa/inet.h>
#include <sys/socket.h>

typedef uint32_t ViStatus;
typedef uint32_t ViSession;

#define VI_SUCCESS              0
#define VI_SUCCESS_TERM_CHAR    0x3FFF0005u
#define VI_SUCCESS_MAX_CNT      0x3FFF0006u
#define VI_ERROR_INV_OBJECT     0xBFFF000Eu
#define VI_ERROR_RSRC_NFOUND    0xBFFF0011u
#define VI_ERROR_TMO            0xBFFF0015u
#define VI_ERROR_NSUP_ATTR      0xBFFF001Du
#define VI_ERROR_CONN_LOST      0xBFFF00A6u

#define ATTR_SEND_END_EN        0x3FFF0016u
#define ATTR_TERMCHAR           0x3FFF0018u
#define ATTR_TMO_VALUE          0x3FFF001Au
#define ATTR_TERMCHAR_EN        0x3FFF0038u
#define ATTR_GPIB_PRIMARY_ADDR  0x3FFF0172u
#define ATTR_INTF_INST_NAME     0xBFFF00E9u
#define ATTR_TCPIP_ADDR         0xBFFF0195u

#define MAX_SESSIONS 64
#define MAX_FINDS 8

/* An open instrument session: its socket, attributes and the unread rest of the last reply. */
typedef struct
{
	ViSession id;
	int fd;
	char rsrc[256], host[128];
	uint32_t tmo, termchar, termchar_en, send_end;
	unsigned char *in;
	uint32_t in_len, in_pos;
} Session;

/* A find list: the expression and the next item of VISA_STUB_ADDR to look at. */
typedef struct
{
	ViSession id;
	char expr[64];
	int next;
} FindList;

static Session g_sessions[MAX_SESSIONS];
static FindList g_finds[MAX_FINDS];
static ViSession g_nextId = 1000;
/* The scan thread and the window may call at the same time; every call holds this lock. */
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;

static Session *find_session(ViSession vi)
{
	for (int i = 0; i < MAX_SESSIONS; i++)
		if (g_sessions[i].fd > 0 && g_sessions[i].id == vi)
			return &g_sessions[i];
	return NULL;
}

/* Gives the resource name and host:port of the n-th instrument that VISA_STUB_ADDR names. */
static int instrument(int n, char *rsrc, char *addr)
{
	const char *p = getenv("VISA_STUB_ADDR");
	for (int i = 0; p && *p; i++)
	{
		size_t len = strcspn(p, ";");
		if (i == n)
		{
			char item[384];
			snprintf(item, sizeof item, "%.*s", (int)len, p);
			char *eq = strchr(item, '=');
			if (eq)
			{
				*eq = 0;
				snprintf(rsrc, 256, "%s", item);
				snprintf(addr, 128, "%s", eq + 1);
			}
			else
			{
				snprintf(rsrc, 256, "GPIB0::%d::INSTR", n + 1);
				snprintf(addr, 128, "%s", item);
			}
			return 1;
		}
		p += len;
		if (*p)
			p++;
	}
	return 0;
}

/* VISA find expressions as the program uses them: '?' one character, '*' any run. */
static int match(const char *pat, const char *s)
{
	if (*pat == '*')
		return match(pat + 1, s) || (*s && match(pat, s + 1));
	if (!*pat)
		return !*s;
	return *s && (*pat == '?' || toupper((unsigned char)*pat) == toupper((unsigned char)*s)) && match(pat + 1, s + 1);
}

/* The scan passes the resource name without a terminating NUL: the name ends where a resource
   name cannot go on. */
static int same_rsrc(const char *rsrc, const char *name)
{
	size_t n = strlen(rsrc);
	return strncasecmp(rsrc, name, n) == 0 && !isalnum((unsigned char)name[n]) && name[n] != ':';
}

static int send_all(int fd, const void *p, uint32_t n)
{
	const char *c = p;
	while (n)
	{
		ssize_t k = send(fd, c, n, MSG_NOSIGNAL);
		if (k < 0 && errno == EINTR)
			continue;
		if (k <= 0)
			return -1;
		c += k;
		n -= (uint32_t)k;
	}
	return 0;
}

static int recv_all(int fd, void *p, uint32_t n, uint32_t tmo)
{
	char *c = p;
	while (n)
	{
		/* the runtime's signals (garbage collection) interrupt the wait: wait again */
		struct pollfd pf = { fd, POLLIN, 0 };
		int r = poll(&pf, 1, (int)tmo);
		if (r < 0 && errno == EINTR)
			continue;
		if (r <= 0)
			return -1;
		ssize_t k = recv(fd, c, n, 0);
		if (k < 0 && errno == EINTR)
			continue;
		if (k <= 0)
			return -1;
		c += k;
		n -= (uint32_t)k;
	}
	return 0;
}

static int send_frame(int fd, char kind, const void *p, uint32_t n)
{
	uint32_t be = htonl(n);
	return send_all(fd, &be, 4) || send_all(fd, &kind, 1) || send_all(fd, p, n);
}

ViStatus viOpenDefaultRM(ViSession *rm)
{
	pthread_mutex_lock(&g_lock);
	*rm = g_nextId++;
	pthread_mutex_unlock(&g_lock);
	return VI_SUCCESS;
}

ViStatus viFindRsrc(ViSession rm, const char *expr, ViSession *list, uint32_t *cnt, char *desc)
{
	char rsrc[256], addr[128];
	FindList *f;
	(void)rm;
	pthread_mutex_lock(&g_lock);
	f = &g_finds[g_nextId % MAX_FINDS];
	f->id = g_nextId++;
	snprintf(f->expr, sizeof f->expr, "%s", expr);
	f->next = 0;
	*list = f->id;
	*cnt = 0;
	for (int i = 0; instrument(i, rsrc, addr); i++)
		if (match(expr, rsrc))
		{
			if (*cnt == 0)
			{
				strcpy(desc, rsrc);
				f->next = i + 1;
			}
			(*cnt)++;
		}
	pthread_mutex_unlock(&g_lock);
	return *cnt ? VI_SUCCESS : VI_ERROR_RSRC_NFOUND;
}

ViStatus viFindNext(ViSession list, char *desc)
{
	char rsrc[256], addr[128];
	ViStatus st = VI_ERROR_RSRC_NFOUND;
	pthread_mutex_lock(&g_lock);
	FindList *f = &g_finds[list % MAX_FINDS];
	if (f->id == list)
		for (int i = f->next; instrument(i, rsrc, addr); i++)
			if (match(f->expr, rsrc))
			{
				strcpy(desc, rsrc);
				f->next = i + 1;
				st = VI_SUCCESS;
				break;
			}
	pthread_mutex_unlock(&g_lock);
	return st;
}

ViStatus viOpen(ViSession rm, const char *name, uint32_t mode, uint32_t tmo, ViSession *vi)
{
	char rsrc[256], addr[128], host[128], sock[8];
	int port = 0, i, fd, found = 0;
	ViStatus st = VI_ERROR_RSRC_NFOUND;
	(void)rm; (void)mode; (void)tmo;
	pthread_mutex_lock(&g_lock);
	for (i = 0; !found && instrument(i, rsrc, addr); i++)
		found = same_rsrc(rsrc, name);
	if (!found && sscanf(name, "TCPIP%*d::%127[^:]::%d::%7s", host, &port, sock) == 3 && strcasecmp(sock, "SOCKET") == 0)
	{
		snprintf(rsrc, sizeof rsrc, "TCPIP0::%s::%d::SOCKET", host, port);
		snprintf(addr, sizeof addr, "%s:%d", host, port);
		found = 1;
	}
	if (found && sscanf(addr, "%127[^:]:%d", host, &port) == 2)
	{
		struct sockaddr_in sa;
		memset(&sa, 0, sizeof sa);
		sa.sin_family = AF_INET;
		sa.sin_port = htons((uint16_t)port);
		inet_pton(AF_INET, host, &sa.sin_addr);
		fd = socket(AF_INET, SOCK_STREAM, 0);
		if (fd > 0 && connect(fd, (struct sockaddr *)&sa, sizeof sa) == 0)
		{
			for (i = 0; i < MAX_SESSIONS && g_sessions[i].fd > 0; i++)
				;
			if (i < MAX_SESSIONS)
			{
				Session *s = &g_sessions[i];
				memset(s, 0, sizeof *s);
				s->id = g_nextId++;
				s->fd = fd;
				s->tmo = 2000;
				s->termchar = '\n';
				s->send_end = 1;
				snprintf(s->rsrc, sizeof s->rsrc, "%s", rsrc);
				snprintf(s->host, sizeof s->host, "%s", host);
				*vi = s->id;
				st = VI_SUCCESS;
			}
		}
		if (st != VI_SUCCESS && fd > 0)
			close(fd);
	}
	pthread_mutex_unlock(&g_lock);
	return st;
}

ViStatus viClose(ViSession vi)
{
	pthread_mutex_lock(&g_lock);
	Session *s = find_session(vi);
	if (s)
	{
		close(s->fd);
		free(s->in);
		memset(s, 0, sizeof *s);
	}
	pthread_mutex_unlock(&g_lock);
	return VI_SUCCESS;
}

/* One call is one message, or a part of one while VI_ATTR_SEND_END_EN is off. */
ViStatus viWrite(ViSession vi, const unsigned char *buf, uint32_t n, uint32_t *ret)
{
	ViStatus st = VI_ERROR_INV_OBJECT;
	pthread_mutex_lock(&g_lock);
	Session *s = find_session(vi);
	if (s)
	{
		s->in_pos = s->in_len;   /* a new command discards the unread reply */
		st = send_frame(s->fd, s->send_end ? 'E' : 'W', buf, n) ? VI_ERROR_CONN_LOST : VI_SUCCESS;
		if (ret)
			*ret = st == VI_SUCCESS ? n : 0;
	}
	pthread_mutex_unlock(&g_lock);
	return st;
}

/* Reads until the reply message ends, the count is reached or (when enabled) the term character. */
ViStatus viRead(ViSession vi, unsigned char *buf, uint32_t n, uint32_t *ret)
{
	ViStatus st = VI_ERROR_INV_OBJECT;
	uint32_t k = 0;
	pthread_mutex_lock(&g_lock);
	Session *s = find_session(vi);
	if (s)
	{
		st = VI_SUCCESS;
		if (s->in_pos >= s->in_len)
		{
			uint32_t be;
			free(s->in);
			s->in = NULL;
			s->in_len = s->in_pos = 0;
			if (send_frame(s->fd, 'R', "", 0) || recv_all(s->fd, &be, 4, s->tmo))
				st = VI_ERROR_CONN_LOST;
			else if ((s->in_len = ntohl(be)) == 0)
				st = VI_ERROR_TMO;
			else if (!(s->in = malloc(s->in_len)) || recv_all(s->fd, s->in, s->in_len, s->tmo))
			{
				s->in_len = 0;
				st = VI_ERROR_CONN_LOST;
			}
		}
		while (st == VI_SUCCESS && k < n && s->in_pos < s->in_len)
		{
			unsigned char c = s->in[s->in_pos++];
			buf[k++] = c;
			if (s->termchar_en && c == (unsigned char)s->termchar && s->in_pos < s->in_len)
				st = VI_SUCCESS_TERM_CHAR;
		}
		if (st == VI_SUCCESS && s->in_pos < s->in_len)
			st = VI_SUCCESS_MAX_CNT;
	}
	if (ret)
		*ret = k;
	pthread_mutex_unlock(&g_lock);
	return st;
}

ViStatus viClear(ViSession vi)
{
	pthread_mutex_lock(&g_lock);
	Session *s = find_session(vi);
	if (s)
	{
		s->in_pos = s->in_len;
		send_frame(s->fd, 'C', "", 0);
	}
	pthread_mutex_unlock(&g_lock);
	return VI_SUCCESS;
}

/* The callers pass bool, int or Int64 values; all arrive in one register, of which 32 bits count. */
ViStatus viSetAttribute(ViSession vi, uint32_t attr, uint64_t value)
{
	uint32_t v = (uint32_t)value;
	pthread_mutex_lock(&g_lock);
	Session *s = find_session(vi);
	if (s)
		switch (attr)
		{
		case ATTR_SEND_END_EN: s->send_end = v & 0xFF; break;
		case ATTR_TERMCHAR: s->termchar = v & 0xFF; break;
		case ATTR_TERMCHAR_EN: s->termchar_en = v & 0xFF; break;
		case ATTR_TMO_VALUE: s->tmo = v; break;
		}
	pthread_mutex_unlock(&g_lock);
	return VI_SUCCESS;
}

ViStatus viGetAttribute(ViSession vi, uint32_t attr, void *out)
{
	ViStatus st = VI_SUCCESS;
	pthread_mutex_lock(&g_lock);
	Session *s = find_session(vi);
	if (!s)
		st = VI_ERROR_INV_OBJECT;
	else if (attr == ATTR_INTF_INST_NAME)
	{
		/* "GPIB0::1::INSTR" is on interface "GPIB0"; TCPIP resources are on "LAN". */
		if (strncasecmp(s->rsrc, "TCPIP", 5) == 0)
			strcpy(out, "LAN");
		else
			snprintf(out, 64, "%.*s", (int)strcspn(s->rsrc, ":"), s->rsrc);
	}
	else if (attr == ATTR_TCPIP_ADDR)
		snprintf(out, 64, "%s", s->host);
	else if (attr == ATTR_GPIB_PRIMARY_ADDR)
	{
		const char *p = strstr(s->rsrc, "::");
		*(uint16_t *)out = (uint16_t)(p ? atoi(p + 2) : 0);
	}
	else if (attr == ATTR_TMO_VALUE)
		*(uint32_t *)out = s->tmo;
	else
		st = VI_ERROR_NSUP_ATTR;
	pthread_mutex_unlock(&g_lock);
	return st;
}

/* VISA.cs locks around each query and takes the event handler off when it closes; one program
   holds each session here, so there is nothing to lock or take off. */
static ViStatus check_session(ViSession vi)
{
	pthread_mutex_lock(&g_lock);
	ViStatus st = find_session(vi) ? VI_SUCCESS : VI_ERROR_INV_OBJECT;
	pthread_mutex_unlock(&g_lock);
	return st;
}

ViStatus viLock(ViSession vi, uint32_t mode, uint32_t tmo, const char *key, char *accessKey)
{
	(void)mode; (void)tmo; (void)key;
	if (accessKey)
		*accessKey = 0;
	return check_session(vi);
}

ViStatus viUnlock(ViSession vi)
{
	return check_session(vi);
}

ViStatus viDisableEvent(ViSession vi, uint32_t type, uint16_t mechanism)
{
	(void)vi; (void)type; (void)mechanism;
	return VI_SUCCESS;
}

ViStatus viUninstallHandler(ViSession vi, uint32_t type, void *handler, uint32_t userHandle)
{
	(void)vi; (void)type; (void)handler; (void)userHandle;
	return VI_SUCCESS;
}

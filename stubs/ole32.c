/*
 * Stand-in for Windows' COM runtime (CoCreateInstance) and for the native skin component
 * registered under CLSID {61190B0A-C711-4167-9338-E4C4E769D158}. Mono loads it for ole32.dll
 * (LD_LIBRARY_PATH=stubs). It keeps the component's state and draws nothing: no skin file is
 * read, no window is touched.
 *
 * The object's vtable is IUnknown, IDispatch (E_NOTIMPL) and then ISkinPPDotNet's methods in
 * declaration order; each returns an HRESULT and takes this, the arguments and a pointer for
 * the return value. Strings are BSTRs (UTF-16 with a 4-byte byte length before them), bools
 * VARIANT_BOOLs, colours OLE_COLOR 0x00BBGGRR. The object is also the connection point container
 * of its event interface, whose connection point keeps the sinks advised on it.
 */
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int HRESULT;
typedef short VARIANT_BOOL;
typedef unsigned short OLECHAR;
typedef OLECHAR *BSTR;
typedef struct { unsigned int d1; unsigned short d2, d3; unsigned char d4[8]; } GUID;

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define CONNECT_E_NOCONNECTION ((HRESULT)0x80040200)
#define VTRUE ((VARIANT_BOOL)-1)
#define VFALSE ((VARIANT_BOOL)0)
#define VB(x) ((x) ? VTRUE : VFALSE)
#define HOOKAPISTYLE_ALL ((int)0xF0000000)

static const GUID CLSID_SkinPPDotNet = { 0x61190B0A, 0xC711, 0x4167, { 0x93, 0x38, 0xE4, 0xC4, 0xE7, 0x69, 0xD1, 0x58 } };
static const GUID IID_ISkinPPDotNet = { 0xCE0ACA00, 0xC12C, 0x41F5, { 0x86, 0x56, 0x51, 0xD4, 0xFA, 0x4F, 0x93, 0x30 } };
static const GUID IID__ISkinPPDotNetEvents = { 0x30678928, 0xE96F, 0x4410, { 0xB4, 0x8C, 0x75, 0x0F, 0xD9, 0x46, 0x1D, 0xA2 } };
static const GUID IID_IConnectionPointContainer = { 0xB196B284, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static const GUID IID_IConnectionPoint = { 0xB196B286, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static const GUID IID_IUnknown = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IDispatch = { 0x00020400, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };

/* A table of window handles and the resource IDs given to them. */
typedef struct { int count; int (*pairs)[2]; } ResTable;

/* Any COM object: its vtable starts with QueryInterface, AddRef and Release. */
typedef struct { unsigned int (**vtbl)(); } Unknown;

/* The connection point of the event interface; a cookie is a sink's index plus one. */
typedef struct {
	void **vtbl;
	int refs;
	int count;
	Unknown **sinks;
} ConnectionPoint;

typedef struct {
	void **vtbl;
	void **containerVtbl;
	ConnectionPoint *events;
	int refs;
	int skinLoaded;
	int hookApi;
	int hookApiStyle;
	int hookMessage, hookStyle;
	int tinted;
	unsigned int tint;
	float blend;
	ResTable resIds, freeResIds;
} SkinObject;

#pragma pack(push, 4)
typedef struct {
	int hdc, left, top, right, bottom;
	BSTR bstrPictureName;
	short bStretchAll;
	int nLeftWidth, nRightWidth, nTopHeight, nBottomHeight;
	unsigned int clrTrans;
	short bTrans;
} DrawImage;
#pragma pack(pop)

#define RGB(r, g, b) ((unsigned int)(r) | ((unsigned int)(g) << 8) | ((unsigned int)(b) << 16))

/* Windows' classic default colours by COLOR_ index; 25 has none. */
static const unsigned int defaultColors[] = {
	RGB(212, 208, 200), RGB(58, 110, 165), RGB(10, 36, 106), RGB(128, 128, 128),
	RGB(212, 208, 200), RGB(255, 255, 255), RGB(0, 0, 0), RGB(0, 0, 0),
	RGB(0, 0, 0), RGB(255, 255, 255), RGB(212, 208, 200), RGB(212, 208, 200),
	RGB(128, 128, 128), RGB(10, 36, 106), RGB(255, 255, 255), RGB(212, 208, 200),
	RGB(128, 128, 128), RGB(128, 128, 128), RGB(0, 0, 0), RGB(212, 208, 200),
	RGB(255, 255, 255), RGB(64, 64, 64), RGB(212, 208, 200), RGB(0, 0, 0),
	RGB(255, 255, 225), 0, RGB(0, 0, 128), RGB(166, 202, 240), RGB(192, 192, 192),
};

/* Windows' defaults at 96 DPI for the SM_ indexes a skin draws: scroll bars, caption,
 * borders, frames, menu bar and caption buttons. */
static const int defaultMetrics[][2] = {
	{ 2, 16 }, { 3, 16 }, { 4, 19 }, { 5, 1 }, { 6, 1 }, { 7, 3 }, { 8, 3 }, { 9, 16 },
	{ 10, 16 }, { 15, 19 }, { 20, 16 }, { 21, 16 }, { 30, 18 }, { 31, 18 }, { 32, 4 },
	{ 33, 4 }, { 45, 2 }, { 46, 2 }, { 51, 15 }, { 52, 12 }, { 53, 14 }, { 54, 18 }, { 55, 18 },
};

static unsigned int bstrLength(BSTR s)
{
	return s ? ((unsigned int *)s)[-1] / sizeof(OLECHAR) : 0;
}

/* UTF-16 to UTF-8, for fopen; the caller frees the result. */
static char *bstrToUtf8(BSTR s)
{
	unsigned int n = bstrLength(s), i;
	char *out = malloc(n * 3 + 1), *p = out;
	if (!out)
		return NULL;
	for (i = 0; i < n; i++) {
		unsigned int c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) {
			*p++ = (char)c;
		} else if (c < 0x800) {
			*p++ = (char)(0xC0 | c >> 6);
			*p++ = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			*p++ = (char)(0xE0 | c >> 12);
			*p++ = (char)(0x80 | ((c >> 6) & 0x3F));
			*p++ = (char)(0x80 | (c & 0x3F));
		} else {
			*p++ = (char)(0xF0 | c >> 18);
			*p++ = (char)(0x80 | ((c >> 12) & 0x3F));
			*p++ = (char)(0x80 | ((c >> 6) & 0x3F));
			*p++ = (char)(0x80 | (c & 0x3F));
		}
	}
	*p = 0;
	return out;
}

static int *resFind(ResTable *t, int hWnd)
{
	int i;
	for (i = 0; i < t->count; i++)
		if (t->pairs[i][0] == hWnd)
			return &t->pairs[i][1];
	return NULL;
}

/* Stores id for hWnd and gives the one stored before, 0 if none. */
static HRESULT resSet(ResTable *t, int hWnd, int id, int *ret)
{
	int *slot = resFind(t, hWnd);
	if (!slot) {
		void *pairs = realloc(t->pairs, (t->count + 1) * sizeof *t->pairs);
		if (!pairs)
			return E_OUTOFMEMORY;
		t->pairs = pairs;
		t->pairs[t->count][0] = hWnd;
		t->pairs[t->count][1] = 0;
		slot = &t->pairs[t->count++][1];
	}
	*ret = *slot;
	*slot = id;
	return S_OK;
}

static HRESULT resGet(ResTable *t, int hWnd, int *ret)
{
	int *slot = resFind(t, hWnd);
	*ret = slot ? *slot : 0;
	return S_OK;
}

static void reset(SkinObject *o)
{
	free(o->resIds.pairs);
	free(o->freeResIds.pairs);
	memset(&o->skinLoaded, 0, sizeof *o - offsetof(SkinObject, skinLoaded));
	o->hookApi = 1;
	o->hookApiStyle = HOOKAPISTYLE_ALL;
}

static unsigned int PointRelease(ConnectionPoint *p);

static int sameGuid(const GUID *a, const GUID *b)
{
	return !memcmp(a, b, sizeof *a);
}

static HRESULT QueryInterface(SkinObject *o, const GUID *iid, void **out)
{
	if (!out)
		return E_POINTER;
	if (sameGuid(iid, &IID_IConnectionPointContainer)) {
		*out = &o->containerVtbl;
	} else if (sameGuid(iid, &IID_IUnknown) || sameGuid(iid, &IID_IDispatch) || sameGuid(iid, &IID_ISkinPPDotNet)) {
		*out = o;
	} else {
		*out = NULL;
		return E_NOINTERFACE;
	}
	o->refs++;
	return S_OK;
}

static unsigned int AddRef(SkinObject *o)
{
	return ++o->refs;
}

static unsigned int Release(SkinObject *o)
{
	unsigned int refs = --o->refs;
	if (!refs) {
		if (o->events)
			PointRelease(o->events);
		reset(o);
		free(o);
	}
	return refs;
}

static HRESULT NotImplemented(void)
{
	return E_NOTIMPL;
}

static HRESULT LoadSkin(SkinObject *o, BSTR name, VARIANT_BOOL withoutHook, VARIANT_BOOL *ret)
{
	char *path = bstrToUtf8(name);
	FILE *f = path && *path ? fopen(path, "rb") : NULL;
	free(path);
	*ret = VB(f);
	if (f) {
		fclose(f);
		o->skinLoaded = 1;
		o->hookApi = !withoutHook;
	}
	return S_OK;
}

static HRESULT ExitSkin(SkinObject *o, VARIANT_BOOL *ret)
{
	reset(o);
	*ret = VTRUE;
	return S_OK;
}

static unsigned int defaultColor(int index)
{
	return index >= 0 && index < (int)(sizeof defaultColors / sizeof *defaultColors) ? defaultColors[index] : 0;
}

static HRESULT GetSkinSysColor(SkinObject *o, int index, unsigned int *ret)
{
	unsigned int c = defaultColor(index), out = 0;
	int shift;
	if (!o->skinLoaded || !o->tinted) {
		*ret = c;
		return S_OK;
	}
	for (shift = 0; shift < 24; shift += 8) {
		float from = (float)((c >> shift) & 0xFF), to = (float)((o->tint >> shift) & 0xFF);
		out |= (unsigned int)(from + (to - from) * o->blend + 0.5f) << shift;
	}
	*ret = out;
	return S_OK;
}

static HRESULT GetDefSysColor(SkinObject *o, int index, unsigned int *ret)
{
	*ret = defaultColor(index);
	return S_OK;
}

static HRESULT RemoveSkin(SkinObject *o, VARIANT_BOOL *ret)
{
	*ret = VB(o->skinLoaded);
	o->skinLoaded = 0;
	return S_OK;
}

/* The per-window calls: FALSE for no window, TRUE otherwise. */
static HRESULT WindowCall(SkinObject *o, int hWnd, VARIANT_BOOL flag, VARIANT_BOOL *ret)
{
	*ret = VB(hWnd);
	return S_OK;
}

static HRESULT SetHookMessage(SkinObject *o, VARIANT_BOOL hook, int style, VARIANT_BOOL *ret)
{
	o->hookMessage = hook != 0;
	o->hookStyle = style;
	*ret = VTRUE;
	return S_OK;
}

static HRESULT SetWindowResID(SkinObject *o, int hWnd, int id, int *ret)
{
	return resSet(&o->resIds, hWnd, id, ret);
}

static HRESULT GetWindowResID(SkinObject *o, int hWnd, int *ret)
{
	return resGet(&o->resIds, hWnd, ret);
}

static HRESULT SetFreeWindowResID(SkinObject *o, int hWnd, int id, int *ret)
{
	return resSet(&o->freeResIds, hWnd, id, ret);
}

static HRESULT GetFreeWindowResID(SkinObject *o, int hWnd, int *ret)
{
	return resGet(&o->freeResIds, hWnd, ret);
}

static HRESULT DrawSkinImage(SkinObject *o, DrawImage *image, VARIANT_BOOL *ret)
{
	*ret = VB(o->skinLoaded && bstrLength(image->bstrPictureName)
		&& image->right > image->left && image->bottom > image->top);
	return S_OK;
}

static HRESULT SkinWindow(SkinObject *o, int hWnd, BSTR className, VARIANT_BOOL skinChildren, VARIANT_BOOL *ret)
{
	*ret = VB(hWnd && o->skinLoaded);
	return S_OK;
}

static HRESULT GetSystemMetrics(SkinObject *o, int hWnd, int index, int *ret)
{
	unsigned int i;
	*ret = 0;
	for (i = 0; i < sizeof defaultMetrics / sizeof *defaultMetrics; i++)
		if (defaultMetrics[i][0] == index)
			*ret = defaultMetrics[i][1];
	return S_OK;
}

/* The custom caption buttons come from the skin. */
static HRESULT CustSysBtnCall(SkinObject *o, int resId, VARIANT_BOOL flag, VARIANT_BOOL *ret)
{
	*ret = VB(o->skinLoaded);
	return S_OK;
}

static HRESULT ModifyHookAPIStyle(SkinObject *o, int remove, int add, int *ret)
{
	*ret = o->hookApiStyle;
	o->hookApiStyle = (o->hookApiStyle & ~remove) | add;
	return S_OK;
}

static HRESULT GetHookAPIStyle(SkinObject *o, int *ret)
{
	*ret = o->hookApiStyle;
	return S_OK;
}

static HRESULT SetHookAPI(SkinObject *o, VARIANT_BOOL hookApi, VARIANT_BOOL *ret)
{
	o->hookApi = hookApi != 0;
	*ret = VTRUE;
	return S_OK;
}

static HRESULT GetHookAPI(SkinObject *o, VARIANT_BOOL *ret)
{
	*ret = VB(o->hookApi);
	return S_OK;
}

static HRESULT SetDialogBkClipRgn(SkinObject *o, int hWnd, VARIANT_BOOL clip, VARIANT_BOOL allChild, VARIANT_BOOL *ret)
{
	*ret = VB(hWnd);
	return S_OK;
}

static HRESULT SkinColorize(SkinObject *o, unsigned int clr, float blend, VARIANT_BOOL showDialog, VARIANT_BOOL *ret)
{
	*ret = VB(o->skinLoaded);
	if (o->skinLoaded) {
		o->tinted = 1;
		o->tint = clr;
		o->blend = blend;
	}
	return S_OK;
}

/* There is no dialog here: as when a person cancels it. */
static HRESULT SelectSkin(SkinObject *o, VARIANT_BOOL *ret)
{
	*ret = VFALSE;
	return S_OK;
}

static void *skinVtbl[] = {
	QueryInterface, AddRef, Release,
	NotImplemented, NotImplemented, NotImplemented, NotImplemented,
	LoadSkin, ExitSkin, GetSkinSysColor, GetDefSysColor, RemoveSkin,
	WindowCall /* SetNoSkinWindow */, SetHookMessage,
	SetWindowResID, GetWindowResID, SetFreeWindowResID, GetFreeWindowResID,
	DrawSkinImage, SkinWindow,
	WindowCall /* SetDialogEraseBkgnd */, WindowCall /* SetCustomDraw */, WindowCall /* SetRgnEnable */,
	GetSystemMetrics,
	CustSysBtnCall /* SetCustSysBtnStatus */, CustSysBtnCall /* SetCustSysBtnVisible */,
	ModifyHookAPIStyle, GetHookAPIStyle, SetHookAPI, GetHookAPI,
	SetDialogBkClipRgn, SkinColorize, SelectSkin,
	WindowCall /* SetRedraw */,
};

static HRESULT PointQueryInterface(ConnectionPoint *p, const GUID *iid, void **out)
{
	if (!sameGuid(iid, &IID_IUnknown) && !sameGuid(iid, &IID_IConnectionPoint)) {
		*out = NULL;
		return E_NOINTERFACE;
	}
	p->refs++;
	*out = p;
	return S_OK;
}

static unsigned int PointAddRef(ConnectionPoint *p)
{
	return ++p->refs;
}

static unsigned int PointRelease(ConnectionPoint *p)
{
	unsigned int refs = --p->refs;
	int i;
	if (!refs) {
		for (i = 0; i < p->count; i++)
			if (p->sinks[i])
				p->sinks[i]->vtbl[2](p->sinks[i]);
		free(p->sinks);
		free(p);
	}
	return refs;
}

static HRESULT GetConnectionInterface(ConnectionPoint *p, GUID *iid)
{
	*iid = IID__ISkinPPDotNetEvents;
	return S_OK;
}

static HRESULT Advise(ConnectionPoint *p, Unknown *sink, unsigned int *cookie)
{
	Unknown **sinks = realloc(p->sinks, (p->count + 1) * sizeof *sinks);
	if (!sinks)
		return E_OUTOFMEMORY;
	sink->vtbl[1](sink);
	p->sinks = sinks;
	p->sinks[p->count++] = sink;
	*cookie = p->count;
	return S_OK;
}

static HRESULT Unadvise(ConnectionPoint *p, unsigned int cookie)
{
	Unknown *sink = cookie >= 1 && cookie <= (unsigned int)p->count ? p->sinks[cookie - 1] : NULL;
	if (!sink)
		return CONNECT_E_NOCONNECTION;
	p->sinks[cookie - 1] = NULL;
	sink->vtbl[2](sink);
	return S_OK;
}

static void *pointVtbl[] = {
	PointQueryInterface, PointAddRef, PointRelease,
	GetConnectionInterface, NotImplemented /* GetConnectionPointContainer */,
	Advise, Unadvise, NotImplemented /* EnumConnections */,
};

#define CONTAINER_OBJECT(self) ((SkinObject *)((char *)(self) - offsetof(SkinObject, containerVtbl)))

static HRESULT ContainerQueryInterface(void *self, const GUID *iid, void **out)
{
	return QueryInterface(CONTAINER_OBJECT(self), iid, out);
}

static unsigned int ContainerAddRef(void *self)
{
	return AddRef(CONTAINER_OBJECT(self));
}

static unsigned int ContainerRelease(void *self)
{
	return Release(CONTAINER_OBJECT(self));
}

/* The event interface is the only one with a connection point; the object keeps it. */
static HRESULT FindConnectionPoint(void *self, const GUID *iid, ConnectionPoint **out)
{
	SkinObject *o = CONTAINER_OBJECT(self);
	*out = NULL;
	if (!sameGuid(iid, &IID__ISkinPPDotNetEvents))
		return CONNECT_E_NOCONNECTION;
	if (!o->events) {
		o->events = calloc(1, sizeof *o->events);
		if (!o->events)
			return E_OUTOFMEMORY;
		o->events->vtbl = pointVtbl;
		o->events->refs = 1;
	}
	*out = o->events;
	PointAddRef(o->events);
	return S_OK;
}

static void *containerVtbl[] = {
	ContainerQueryInterface, ContainerAddRef, ContainerRelease,
	NotImplemented /* EnumConnectionPoints */, FindConnectionPoint,
};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, unsigned int context, const GUID *iid, void **out)
{
	SkinObject *o;
	HRESULT hr;
	if (!out)
		return E_POINTER;
	*out = NULL;
	if (!sameGuid(clsid, &CLSID_SkinPPDotNet))
		return REGDB_E_CLASSNOTREG;
	o = calloc(1, sizeof *o);
	if (!o)
		return E_OUTOFMEMORY;
	o->vtbl = skinVtbl;
	o->containerVtbl = containerVtbl;
	reset(o);
	o->refs = 1;
	hr = QueryInterface(o, iid, out);
	Release(o);
	return hr;
}

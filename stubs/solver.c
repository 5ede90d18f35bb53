/* Part of the stand-in for the native optimizer library "mosekxx8_1": the solver half.
   sdp_optimize (solver.h) writes the task's conic problem in CSDP's block form, calls easy_sdp
   (libsdp-dev) with stdout captured into the log hook, maps X, y back to primal and dual values,
   and runs a depth-first branch and bound over the relaxation for integer variables.

   CSDP form: max tr(C X) s.t. tr(A_k X) = a_k, X = diag(blocks) psd. Our mapping:
   - block per cone (MATRIX), per PSD variable (MATRIX), and one DIAG block (last) of slacks;
   - every scalar x_j is an affine expression in X entries ("repr"):
       not in a cone: by its bound key  lo: l+s, up: u-s, ra: l+s (s+t = u-l), fx: l, fr: s1-s2;
       quad member of (x0; xbar), block [[x0, xbar'], [xbar, W]] with tr W = x0 (m >= 1):
         x0 = X11, xbar_i = X(1,i+1);  (Schur: x0*tr W >= |xbar|^2  <=>  x0 >= |xbar|)
       rquad member of (x0, x1; xbar), block [[2 x0, xbar'], [xbar, W]]:
         x0 = X11/2, x1 = tr W, xbar_i = X(1,i+1);  (x1 >= |xbar|^2 / (2 x0); W 1x1 if no xbar)
     a cone member with a bound gets a constraint x_j - w = 0, w written by its key as above;
   - each non-free row: sum_j a_ij x_j + <barA_i, barX> - w_i = 0, w_i by the row's key;
   - minimization is maximization of the negated objective; constants go to constant_offset. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <time.h>
#include <unistd.h>
#include <fcntl.h>
#include <pthread.h>
#include <csdp/declarations.h>
#include "solver.h"

#define ERR_SPACE 1051
#define DIAGB (-1)                   /* placeholder block number of the DIAG block while building */

typedef struct { int blk, i, j; double v; } term;            /* v * X_blk(i,j), 1-based, i <= j */
typedef struct { int con, blk, i, j; double v; } trip;        /* con 0 is the objective */

typedef struct {                      /* the CSDP model under construction */
  trip *t; size_t nt, ct;
  term *pool; size_t np, cp;
  int ncon, ndiag, nblk, oom;
  double *rhs; int crhs;
} build;

typedef struct {                      /* what maps the CSDP solution back */
  int nblk;                           /* blocks before the DIAG block */
  double *vcst; size_t *vt0; int *vnt; /* repr of x_j: vcst + pool[vt0 .. vt0+vnt) */
  int *rowcon, *bndcon;               /* CSDP constraint of row i / of the bound of cone member j, or 0 */
  int *cone;                          /* x_j is a cone member */
  int *bblk;                          /* block of barvar j */
} map;

typedef struct {                      /* solve state */
  const sdp_hooks *h; sdp_result *r; int32_t *trmcode;
  int stopped; double t0;
  /* branch and bound */
  sdp_result node; int have, uncertain; double inc; double *incx, *incbarx;
} state;

static double now(void) { struct timespec ts; clock_gettime(CLOCK_MONOTONIC, &ts); return ts.tv_sec + 1e-9 * ts.tv_nsec; }
static int isfin(double v) { return fabs(v) < INF_BOUND; }

int sdp_effkey(int32_t bk, double bl, double bu, double *lo, double *up)
{
  *lo = (bk == BK_LO || bk == BK_RA || bk == BK_FX) && isfin(bl) ? bl : -INFINITY;
  *up = (bk == BK_UP || bk == BK_RA) && isfin(bu) ? bu : bk == BK_FX && isfin(bl) ? bl : INFINITY;
  if (isfinite(*lo) && isfinite(*up)) return *lo == *up ? BK_FX : BK_RA;
  return isfinite(*lo) ? BK_LO : isfinite(*up) ? BK_UP : BK_FR;
}

static int grow(void **p, size_t *cap, size_t need, size_t sz)
{
  if (need <= *cap) return 1;
  size_t c = *cap ? *cap : 64;
  while (c < need) c *= 2;
  void *q = realloc(*p, c * sz);
  if (!q) return 0;
  *p = q; *cap = c; return 1;
}

static void add(build *b, int con, int blk, int i, int j, double v)
{
  if (v == 0) return;
  if (i > j) { int s = i; i = j; j = s; }
  if (!grow((void **)&b->t, &b->ct, b->nt + 1, sizeof(trip))) { b->oom = 1; return; }
  b->t[b->nt++] = (trip){con, blk, i, j, v};
}

static int newcon(build *b, double rhs)
{
  if (b->ncon + 2 > b->crhs) {
    int c = b->crhs ? 2 * b->crhs : 64;
    double *q = realloc(b->rhs, c * sizeof(double));
    if (!q) { b->oom = 1; return 0; }
    b->rhs = q; b->crhs = c;
  }
  b->rhs[++b->ncon] = rhs;
  return b->ncon;
}

static int newslack(build *b) { return ++b->ndiag; }

static void addterm(build *b, int blk, int i, int j, double v)
{
  if (!grow((void **)&b->pool, &b->cp, b->np + 1, sizeof(term))) { b->oom = 1; return; }
  b->pool[b->np++] = (term){blk, i, j, v};
}

/* Writes w by key into the pool (returns its constant; terms from *t0, *nt of them);
   ranged ones get their constraint s + t = u - l. */
static double keyrepr(build *b, int key, double lo, double up, size_t *t0, int *nt)
{
  *t0 = b->np;
  double cst = 0;
  int s;
  switch (key) {
  case BK_LO: s = newslack(b); addterm(b, DIAGB, s, s, 1); cst = lo; break;
  case BK_UP: s = newslack(b); addterm(b, DIAGB, s, s, -1); cst = up; break;
  case BK_RA: {
    s = newslack(b); int t = newslack(b), k = newcon(b, up - lo);
    addterm(b, DIAGB, s, s, 1); cst = lo;
    add(b, k, DIAGB, s, s, 1); add(b, k, DIAGB, t, t, 1);
    break; }
  case BK_FX: cst = lo; break;
  default: s = newslack(b); addterm(b, DIAGB, s, s, 1); s = newslack(b); addterm(b, DIAGB, s, s, -1);
  }
  *nt = (int)(b->np - *t0);
  return cst;
}

/* Adds f * (cst + terms) to the left of constraint con (the constant moves to the right-hand side). */
static void addexpr(build *b, int con, double f, double cst, size_t t0, int nt)
{
  for (int q = 0; q < nt; q++) { term *t = &b->pool[t0 + q]; add(b, con, t->blk, t->i, t->j, f * t->v); }
  b->rhs[con] -= f * cst;
}

static int cmptrip(const void *x, const void *y)
{
  const trip *a = x, *b = y;
  if (a->con != b->con) return a->con < b->con ? -1 : 1;
  if (a->blk != b->blk) return a->blk < b->blk ? -1 : 1;
  if (a->j != b->j) return a->j < b->j ? -1 : 1;
  return a->i < b->i ? -1 : a->i > b->i;
}

static void *xcalloc(size_t n, size_t sz) { return calloc(n ? n : 1, sz); }

/* Writes p in CSDP form. Returns 0, ERR_SPACE, or -1 when a constraint reads 0 = a != 0. */
static int32_t tocsdp(const sdp_problem *p, map *m, build *b, int *pn, int *pk, struct blockmatrix *C,
                      double **pa, struct constraintmatrix **pcons, double *offset)
{
  int nv = p->numvar, nc = p->numcon, sg = p->maximize ? -1 : 1;
  int32_t rc = ERR_SPACE;
  memset(b, 0, sizeof *b);
  int *cone = m->cone = xcalloc(nv, sizeof(int)), *used = xcalloc(nv, sizeof(int));
  m->vcst = xcalloc(nv, sizeof(double)); m->vt0 = xcalloc(nv, sizeof(size_t)); m->vnt = xcalloc(nv, sizeof(int));
  m->rowcon = xcalloc(nc, sizeof(int)); m->bndcon = xcalloc(nv, sizeof(int));
  m->bblk = xcalloc(p->numbarvar, sizeof(int));
  int *bsz = xcalloc(p->numcone + p->numbarvar, sizeof(int));
  if (!cone || !used || !m->vcst || !m->vt0 || !m->vnt || !m->rowcon || !m->bndcon || !m->bblk || !bsz) goto out;
  if (!newcon(b, 0)) goto out;                             /* allocates rhs; constraint 1 is taken back */
  b->ncon = 0;
  double lo, up;
  for (int i = 0; i < nc; i++)
    if (sdp_effkey(p->bkc[i], p->blc[i], p->buc[i], &lo, &up) != BK_FR)
      for (int64_t e = p->aptr[i]; e < p->aptr[i + 1]; e++) if (p->aval[e] != 0) used[p->asub[e]] = 1;
  /* cone blocks and their members */
  for (int k = 0; k < p->numcone; k++) {
    int n = (int)(p->coneptr[k + 1] - p->coneptr[k]), rq = p->conetype[k] == CT_RQUAD && n >= 2;
    if (n == 0) continue;
    int blk = ++b->nblk, sz = rq ? (n > 2 ? n - 1 : 2) : n;
    bsz[blk - 1] = sz;
    for (int q = 0; q < n; q++) {
      int j = p->conesub[p->coneptr[k] + q];
      cone[j] = 1; m->vt0[j] = b->np;
      if (q == 0) addterm(b, blk, 1, 1, rq ? 0.5 : 1);
      else if (rq && q == 1) for (int d = 2; d <= sz; d++) addterm(b, blk, d, d, 1);
      else addterm(b, blk, 1, rq ? q : q + 1, 1);
      m->vnt[j] = (int)(b->np - m->vt0[j]);
    }
    if (!rq && n >= 2) {                                    /* tr W = x0 */
      int c = newcon(b, 0);
      add(b, c, blk, 1, 1, -1);
      for (int d = 2; d <= n; d++) add(b, c, blk, d, d, 1);
    }
  }
  for (int j = 0; j < p->numbarvar; j++) { m->bblk[j] = ++b->nblk; bsz[b->nblk - 1] = p->bardim[j]; }
  m->nblk = b->nblk;
  /* scalar variables */
  for (int j = 0; j < nv; j++) {
    int key = sdp_effkey(p->bkx[j], p->blx[j], p->bux[j], &lo, &up);
    size_t t0; int nt;
    if (cone[j]) {
      if (key == BK_FR) continue;
      int c = m->bndcon[j] = newcon(b, 0);
      if (b->oom) goto out;
      addexpr(b, c, 1, 0, m->vt0[j], m->vnt[j]);
      double w = keyrepr(b, key, lo, up, &t0, &nt);
      if (b->oom) goto out;
      addexpr(b, c, -1, w, t0, nt);
    } else if (!used[j] && !(lo > up)) {                    /* in no row: place it by its cost */
      double cm = sg * p->c[j];
      if (cm > 0 && isfinite(lo)) m->vcst[j] = lo;
      else if (cm < 0 && isfinite(up)) m->vcst[j] = up;
      else if (cm == 0) m->vcst[j] = isfinite(lo) ? lo : isfinite(up) ? up : 0;
      else m->vcst[j] = keyrepr(b, key, lo, up, &m->vt0[j], &m->vnt[j]);
    } else m->vcst[j] = keyrepr(b, key, lo, up, &m->vt0[j], &m->vnt[j]);
    if (b->oom) goto out;
  }
  /* rows */
  for (int i = 0; i < nc; i++) {
    int key = sdp_effkey(p->bkc[i], p->blc[i], p->buc[i], &lo, &up);
    if (key == BK_FR) continue;
    int c = m->rowcon[i] = newcon(b, 0);
    if (b->oom) goto out;
    for (int64_t e = p->aptr[i]; e < p->aptr[i + 1]; e++) {
      int j = p->asub[e];
      addexpr(b, c, p->aval[e], m->vcst[j], m->vt0[j], m->vnt[j]);
    }
    size_t t0; int nt;
    double w = keyrepr(b, key, lo, up, &t0, &nt);
    if (b->oom) goto out;
    addexpr(b, c, -1, w, t0, nt);
  }
  for (int64_t e = 0; e < p->nbara; e++) {
    int c = m->rowcon[p->bara_i[e]], k = p->bara_k[e], l = p->bara_l[e];
    if (c) add(b, c, m->bblk[p->bara_j[e]], l + 1, k + 1, k == l ? p->bara_v[e] : 2 * p->bara_v[e]);
  }
  /* objective (max of -sg * obj) */
  *offset = -sg * p->cfix;
  for (int j = 0; j < nv; j++) {
    double f = -sg * p->c[j];
    for (int q = 0; q < m->vnt[j]; q++) { term *t = &b->pool[m->vt0[j] + q]; add(b, 0, t->blk, t->i, t->j, f * t->v); }
    *offset += f * m->vcst[j];
  }
  for (int64_t e = 0; e < p->nbarc; e++) {
    int k = p->barc_k[e], l = p->barc_l[e];
    add(b, 0, m->bblk[p->barc_j[e]], l + 1, k + 1, -sg * (k == l ? p->barc_v[e] : 2 * p->barc_v[e]));
  }
  if (b->oom) goto out;
  /* merge duplicates; drop empty constraints (infeasible if their right-hand side is not 0) */
  for (size_t e = 0; e < b->nt; e++) if (b->t[e].blk == DIAGB) b->t[e].blk = b->nblk + 1;
  qsort(b->t, b->nt, sizeof(trip), cmptrip);
  size_t nt = 0;
  for (size_t e = 0; e < b->nt; e++) {
    if (nt && !cmptrip(&b->t[nt - 1], &b->t[e])) b->t[nt - 1].v += b->t[e].v;
    else { if (nt && b->t[nt - 1].v == 0) nt--; b->t[nt++] = b->t[e]; }
  }
  if (nt && b->t[nt - 1].v == 0) nt--;
  int *newk = xcalloc(b->ncon + 1, sizeof(int)), *has = xcalloc(b->ncon + 1, sizeof(int)), k = 0;
  if (!newk || !has) { free(newk); free(has); goto out; }
  for (size_t e = 0; e < nt; e++) has[b->t[e].con] = 1;
  int infeas = 0;
  for (int c = 1; c <= b->ncon; c++) {
    if (has[c]) { newk[c] = ++k; b->rhs[k] = b->rhs[c]; }
    else if (fabs(b->rhs[c]) > 1e-9) infeas = 1;
  }
  for (int i = 0; i < nc; i++) m->rowcon[i] = newk[m->rowcon[i]];
  for (int j = 0; j < nv; j++) m->bndcon[j] = newk[m->bndcon[j]];
  for (size_t e = 0; e < nt; e++) b->t[e].con = newk[b->t[e].con];
  free(newk); free(has);
  if (k == 0) {                                             /* CSDP needs a constraint: s = 1 */
    int s = newslack(b);
    k = 1; b->rhs[1] = 1;
    if (!grow((void **)&b->t, &b->ct, nt + 1, sizeof(trip))) { rc = ERR_SPACE; goto out; }
    b->t[nt++] = (trip){1, b->nblk + 1, s, s, 1};
  }
  /* CSDP structures, all from malloc so that free_prob releases them */
  int nblocks = b->nblk + (b->ndiag > 0), n = 0;
  *pk = k;
  C->blocks = calloc(nblocks + 1, sizeof(struct blockrec));
  if (C->blocks) C->nblocks = nblocks;
  double *a = *pa = malloc((k + 1) * sizeof(double));
  struct constraintmatrix *cons = *pcons = calloc(k + 1, sizeof(struct constraintmatrix));
  rc = ERR_SPACE;
  if (!C->blocks || !a || !cons) goto out;
  for (int q = 1; q <= nblocks; q++) {
    int d = q <= b->nblk ? bsz[q - 1] : b->ndiag;
    n += d;
    C->blocks[q].blocksize = d;
    C->blocks[q].blockcategory = q <= b->nblk ? MATRIX : DIAG;
    C->blocks[q].data.vec = calloc(q <= b->nblk ? (size_t)d * d : (size_t)d + 1, sizeof(double));
    if (!C->blocks[q].data.vec) goto out;
  }
  for (int c = 1; c <= k; c++) a[c] = b->rhs[c];
  struct sparseblock **tail = malloc((k + 1) * sizeof(*tail));
  if (!tail) goto out;
  for (int c = 0; c <= k; c++) tail[c] = NULL;
  for (size_t e = 0; e < nt; ) {
    size_t f = e;
    while (f < nt && b->t[f].con == b->t[e].con && b->t[f].blk == b->t[e].blk) f++;
    trip *t = &b->t[e];
    struct blockrec *B = &C->blocks[t->blk];
    if (t->con == 0) {                                      /* objective into C */
      for (; e < f; e++, t++) {
        if (B->blockcategory == DIAG) B->data.vec[t->i] += t->v;
        else if (t->i == t->j) B->data.mat[ijtok(t->i, t->i, B->blocksize)] += t->v;
        else { B->data.mat[ijtok(t->i, t->j, B->blocksize)] += t->v / 2; B->data.mat[ijtok(t->j, t->i, B->blocksize)] += t->v / 2; }
      }
      continue;
    }
    struct sparseblock *sb = calloc(1, sizeof *sb);
    int ne = (int)(f - e);
    if (!sb) { free(tail); goto out; }
    sb->blocknum = t->blk; sb->blocksize = B->blocksize; sb->constraintnum = t->con; sb->numentries = ne;
    sb->entries = malloc((ne + 1) * sizeof(double));
    sb->iindices = malloc((ne + 1) * sizeof(int)); sb->jindices = malloc((ne + 1) * sizeof(int));
    if (tail[t->con]) tail[t->con]->next = sb; else cons[t->con].blocks = sb;
    tail[t->con] = sb;
    if (!sb->entries || !sb->iindices || !sb->jindices) { free(tail); goto out; }
    for (int q = 1; e < f; e++, t++, q++) {
      sb->iindices[q] = t->i; sb->jindices[q] = t->j;
      sb->entries[q] = t->i == t->j ? t->v : t->v / 2;
    }
  }
  free(tail);
  *pn = n;
  rc = infeas ? -1 : 0;
out:
  free(used); free(bsz);
  return b->oom ? ERR_SPACE : rc;
}

static void freemap(map *m, build *b)
{
  free(m->cone); free(m->vcst); free(m->vt0); free(m->vnt); free(m->rowcon); free(m->bndcon); free(m->bblk);
  free(b->t); free(b->pool); free(b->rhs);
}

static size_t nbarx(const sdp_problem *p)
{
  size_t s = 0;
  for (int j = 0; j < p->numbarvar; j++) s += (size_t)p->bardim[j] * (p->bardim[j] + 1) / 2;
  return s;
}

static size_t pk(int d, int r, int c) { return (size_t)c * d + r - (size_t)c * (c + 1) / 2; }

/* Offsets of the packed matrices barx_j (malloc'd; NULL only when out of memory). */
static size_t *offsets(const sdp_problem *p)
{
  size_t *off = xcalloc(p->numbarvar, sizeof(size_t)), s = 0;
  for (int j = 0; off && j < p->numbarvar; j++) { off[j] = s; s += (size_t)p->bardim[j] * (p->bardim[j] + 1) / 2; }
  return off;
}

/* Row activities and primal objective from x and barx. */
static void activities(const sdp_problem *p, const double *x, const double *barx, double *xc, double *pobj)
{
  size_t *off = offsets(p);
  for (int i = 0; i < p->numcon; i++) {
    double v = 0;
    for (int64_t e = p->aptr[i]; e < p->aptr[i + 1]; e++) v += p->aval[e] * x[p->asub[e]];
    xc[i] = v;
  }
  double o = p->cfix;
  for (int j = 0; j < p->numvar; j++) o += p->c[j] * x[j];
  if (off) {
    for (int64_t e = 0; e < p->nbara; e++) {
      int j = p->bara_j[e], k = p->bara_k[e], l = p->bara_l[e];
      xc[p->bara_i[e]] += (k == l ? 1 : 2) * p->bara_v[e] * barx[off[j] + pk(p->bardim[j], k, l)];
    }
    for (int64_t e = 0; e < p->nbarc; e++) {
      int j = p->barc_j[e], k = p->barc_k[e], l = p->barc_l[e];
      o += (k == l ? 1 : 2) * p->barc_v[e] * barx[off[j] + pk(p->bardim[j], k, l)];
    }
  }
  free(off);
  *pobj = o;
}

/* Splits a dual value v by bound key into lower/upper parts (signs per sg = +1 min, -1 max). */
static void split(int key, double v, int sg, double *sl, double *su)
{
  double w = sg * v;
  *sl = *su = 0;
  if (key == BK_LO || key == BK_RA || key == BK_FX) *sl = sg * fmax(w, 0);
  if (key == BK_UP || key == BK_RA || key == BK_FX) *su = sg * fmax(-w, 0);
}

static double xval(const struct blockmatrix *X, const map *m, const build *b, int j)
{
  double v = m->vcst[j];
  for (int q = 0; q < m->vnt[j]; q++) {
    const term *t = &b->pool[m->vt0[j] + q];
    int blk = t->blk == DIAGB ? m->nblk + 1 : t->blk;
    struct blockrec *B = &X->blocks[blk];
    v += t->v * (B->blockcategory == DIAG ? B->data.vec[t->i] : B->data.mat[ijtok(t->i, t->j, B->blocksize)]);
  }
  return v;
}

/* Primal and dual values of p from CSDP's X, y into r; a certificate (code 1) has c, cfix, barC 0, a ray (code 2) no constants. */
static void extract(const sdp_problem *p, const map *m, const build *b, struct blockmatrix X, const double *y, int code, sdp_result *r)
{
  int nv = p->numvar, nc = p->numcon, sg = p->maximize ? -1 : 1;
  double lo, up, f = code != 1;
  for (int j = 0; j < nv; j++) r->xx[j] = xval(&X, m, b, j) - (code == 2 ? m->vcst[j] : 0);
  size_t s = 0;
  for (int j = 0; j < p->numbarvar; j++) {
    struct blockrec *B = &X.blocks[m->bblk[j]];
    int d = p->bardim[j];
    for (int c = 0; c < d; c++) for (int q = c; q < d; q++) r->barx[s++] = B->data.mat[ijtok(q + 1, c + 1, d)];
  }
  activities(p, r->xx, r->barx, r->xc, &r->pobj);
  double dobj = f * p->cfix;
  for (int j = 0; j < nv; j++) r->snx[j] = f * p->c[j];           /* r = c - A'y, collected in snx */
  for (int i = 0; i < nc; i++) {
    int key = sdp_effkey(p->bkc[i], p->blc[i], p->buc[i], &lo, &up);
    r->y[i] = m->rowcon[i] ? -sg * y[m->rowcon[i]] : 0;
    split(key, r->y[i], sg, &r->slc[i], &r->suc[i]);
    if (isfinite(lo)) dobj += lo * r->slc[i];
    if (isfinite(up)) dobj -= up * r->suc[i];
    for (int64_t e = p->aptr[i]; e < p->aptr[i + 1]; e++) r->snx[p->asub[e]] -= p->aval[e] * r->y[i];
  }
  for (int j = 0; j < nv; j++) {
    int key = sdp_effkey(p->bkx[j], p->blx[j], p->bux[j], &lo, &up);
    double rj = r->snx[j];
    if (m->bndcon[j]) { split(key, -sg * y[m->bndcon[j]], sg, &r->slx[j], &r->sux[j]); r->snx[j] = rj - r->slx[j] + r->sux[j]; }
    else if (m->cone[j]) { r->slx[j] = r->sux[j] = 0; }
    else { split(key, rj, sg, &r->slx[j], &r->sux[j]); r->snx[j] = 0; }
    if (isfinite(lo)) dobj += lo * r->slx[j];
    if (isfinite(up)) dobj -= up * r->sux[j];
  }
  r->dobj = dobj;
  /* barS_j = barC_j - sum_i y_i barA_ij */
  size_t *off = offsets(p);
  memset(r->bars, 0, nbarx(p) * sizeof(double));
  if (!off) return;
  for (int64_t e = 0; e < p->nbarc; e++) { int j = p->barc_j[e]; r->bars[off[j] + pk(p->bardim[j], p->barc_k[e], p->barc_l[e])] += f * p->barc_v[e]; }
  for (int64_t e = 0; e < p->nbara; e++) { int j = p->bara_j[e]; r->bars[off[j] + pk(p->bardim[j], p->bara_k[e], p->bara_l[e])] -= r->y[p->bara_i[e]] * p->bara_v[e]; }
  free(off);
}

/* Calls easy_sdp with stdout captured; the text goes to the log hook. stdout is the whole process's:
   one lock holds the redirect, the solve and the restore, and no callback runs inside it. */
static pthread_mutex_t stdout_lock = PTHREAD_MUTEX_INITIALIZER;
static int run_csdp(state *S, int n, int k, struct blockmatrix C, double *a, struct constraintmatrix *cons,
                    double offset, struct blockmatrix *X, double **y, struct blockmatrix *Z)
{
  double pobj, dobj;
  pthread_mutex_lock(&stdout_lock);
  fflush(stdout);
  FILE *tf = tmpfile();
  int fd = tf ? fileno(tf) : open("/dev/null", O_WRONLY), saved = fd >= 0 ? dup(1) : -1;
  if (saved >= 0) dup2(fd, 1);
  int ret = easy_sdp(n, k, C, a, cons, offset, X, y, Z, &pobj, &dobj);
  fflush(stdout);
  if (saved >= 0) { dup2(saved, 1); close(saved); }
  pthread_mutex_unlock(&stdout_lock);
  if (!tf) { if (fd >= 0) close(fd); return ret; }
  long len = (fseek(tf, 0, SEEK_END), ftell(tf));
  char *text = len >= 0 ? malloc(len + 1) : NULL;
  if (text) {
    rewind(tf);
    text[fread(text, 1, len, tf)] = 0;
    int it = 0;                                             /* lines "Iter: 0" .. "Iter: n" */
    for (char *q = text; (q = strstr(q, "Iter:")); q += 5) it++;
    S->r->iterations += it > 0 ? it - 1 : 0;
    if (S->h && S->h->log && *text) S->h->log(S->h->ctx, text);
    free(text);
  }
  fclose(tf);
  return ret;
}

/* Solves the continuous relaxation of p into r; returns CSDP's code, or a negative rescode. */
static int relax(state *S, const sdp_problem *p, sdp_result *r)
{
  map m; build b;
  struct blockmatrix C = {0, NULL}, X = {0, NULL}, Z = {0, NULL};
  double *a = NULL, *y = NULL, offset = 0, t = now();
  struct constraintmatrix *cons = NULL;
  int n = 0, k = 0;
  memset(&m, 0, sizeof m);
  int32_t rc = tocsdp(p, &m, &b, &n, &k, &C, &a, &cons, &offset);
  int code;
  if (rc > 0) code = -rc;
  else if (rc < 0) code = 1;                      /* a constraint without variables reads 0 = a != 0 */
  else {
    initsoln(n, k, C, a, cons, &X, &y, &Z);
    code = run_csdp(S, n, k, C, a, cons, offset, &X, &y, &Z);
    extract(p, &m, &b, X, y, code, r);
  }
  free_prob(n, k, C, a, cons, X, y, Z);
  freemap(&m, &b);
  S->r->intpnt_time += now() - t;
  static const int pro[] = {PROSTA_PRIM_AND_DUAL_FEAS, PROSTA_PRIM_INFEAS, PROSTA_DUAL_INFEAS, PROSTA_NEAR_PRIM_AND_DUAL_FEAS};
  static const int sol[] = {SOLSTA_OPTIMAL, SOLSTA_PRIM_INFEAS_CER, SOLSTA_DUAL_INFEAS_CER, SOLSTA_NEAR_OPTIMAL};
  r->prosta = code >= 0 && code <= 3 ? pro[code] : PROSTA_UNKNOWN;
  r->solsta = code >= 0 && code <= 3 ? sol[code] : SOLSTA_UNKNOWN;
  return code;
}

/* Calls the progress hook; returns non-zero once the solve is to stop. */
static int hook(state *S, int32_t code)
{
  if (S->stopped) return 1;
  S->r->optimizer_time = now() - S->t0;
  if (S->h && S->h->progress && S->h->progress(S->h->ctx, code, S->r)) { S->stopped = 1; *S->trmcode = TRM_USER_CALLBACK; }
  return S->stopped;
}

/* Sets the bounds of integer variable j to [lo, up] in the private copies; 0 when empty. */
static int setbounds(int32_t *bk, double *bl, double *bu, int j, double lo, double up)
{
  if (lo > up) return 0;
  bl[j] = isfinite(lo) ? lo : -INF_BOUND; bu[j] = isfinite(up) ? up : INF_BOUND;
  bk[j] = isfinite(lo) ? (isfinite(up) ? (lo == up ? BK_FX : BK_RA) : BK_LO) : isfinite(up) ? BK_UP : BK_FR;
  return 1;
}

/* Depth-first branch and bound on the node given by the current bounds. Returns a negative rescode on failure. */
static int dfs(state *S, const sdp_problem *q, int32_t *bk, double *bl, double *bu)
{
  sdp_result *r = S->r, *nd = &S->node;
  int sg = q->maximize ? -1 : 1;
  if (hook(S, CB_IM_MIO) || hook(S, CB_BEGIN_INTPNT)) return 0;
  int code = relax(S, q, nd);
  if (code < 0) return code;
  r->mio_num_relax++;
  r->pobj = nd->pobj; r->dobj = nd->dobj; r->prosta = nd->prosta; r->solsta = nd->solsta;
  if (r->mio_num_relax == 1 && (code == 0 || code == 3)) r->mio_obj_bound = nd->pobj;
  if (code != 0 && code != 3 && code != 1) S->uncertain = 1;      /* pruned without proof */
  if (hook(S, CB_END_INTPNT) || (code != 0 && code != 3)) return 0;
  double obj = sg * nd->pobj;
  if (S->have && obj >= S->inc - 1e-6 * fmax(1, fabs(S->inc))) return 0;
  int br = -1; double fr = 0;
  for (int j = 0; j < q->numvar; j++) {
    double v = nd->xx[j], f = fabs(v - round(v));
    if (q->vartype[j] == 1 && f > 1e-6 * fmax(1, fabs(v)) && f > fr) { fr = f; br = j; }
  }
  if (br < 0) {                                   /* integral: new incumbent */
    for (int j = 0; j < q->numvar; j++) if (q->vartype[j] == 1) nd->xx[j] = round(nd->xx[j]);
    double pobj;
    activities(q, nd->xx, nd->barx, nd->xc, &pobj);
    if (S->have && sg * pobj >= S->inc) return 0;
    memcpy(S->incx, nd->xx, q->numvar * sizeof(double));
    memcpy(S->incbarx, nd->barx, nbarx(q) * sizeof(double));
    S->have = 1; S->inc = sg * pobj;
    r->mio_obj_int = pobj; r->mio_num_int_solutions++;
    hook(S, CB_NEW_INT_MIO);
    return 0;
  }
  r->mio_num_branch++;
  double v = nd->xx[br], lo, up, ob = bl[br], ou = bu[br];
  int32_t ok = bk[br];
  sdp_effkey(ok, ob, ou, &lo, &up);
  for (int side = 0; side < 2 && !S->stopped; side++) {
    int down = (side == 0) == (v - floor(v) < 0.5);
    int rc = 0;
    if (down ? setbounds(bk, bl, bu, br, lo, floor(v)) : setbounds(bk, bl, bu, br, ceil(v), up)) rc = dfs(S, q, bk, bl, bu);
    bk[br] = ok; bl[br] = ob; bu[br] = ou;
    if (rc < 0) return rc;
  }
  return 0;
}

int32_t sdp_optimize(const sdp_problem *p, sdp_result *r, const sdp_hooks *h, int32_t *trmcode)
{
  size_t nv = p->numvar, nc = p->numcon, nb = nbarx(p);
  state S;
  memset(&S, 0, sizeof S);
  S.h = h; S.r = r; S.trmcode = trmcode; S.t0 = now();
  *trmcode = 0;
  double **v[] = {&r->xx, &r->slx, &r->sux, &r->snx, &r->xc, &r->y, &r->slc, &r->suc, &r->barx, &r->bars};
  for (int q = 0; q < 10; q++) if (*v[q]) memset(*v[q], 0, (q < 4 ? nv : q < 8 ? nc : nb) * sizeof(double));
  r->integer = 0; r->defined = 0;
  r->prosta = PROSTA_UNKNOWN; r->solsta = SOLSTA_UNKNOWN; r->pobj = r->dobj = 0;
  r->optimizer_time = r->intpnt_time = 0; r->iterations = 0;
  r->mio_num_branch = r->mio_num_relax = r->mio_num_int_solutions = 0; r->mio_obj_int = r->mio_obj_bound = 0;
  for (size_t j = 0; p->vartype && j < nv; j++) if (p->vartype[j] == 1) r->integer = 1;
  int rc = 0;
  if (!r->integer) {
    if (hook(&S, CB_BEGIN_OPTIMIZER) || hook(&S, CB_BEGIN_INTPNT)) return 0;
    rc = relax(&S, p, r);
    if (rc < 0) return -rc;
    r->defined = 1;
    if (!hook(&S, CB_END_INTPNT)) hook(&S, CB_END_OPTIMIZER);
    r->optimizer_time = now() - S.t0;
    return 0;
  }
  /* branch and bound on private bounds; the node relaxations go to S.node */
  sdp_problem q = *p;
  int32_t *bk = xcalloc(nv, sizeof(int32_t));
  double *bl = xcalloc(nv, sizeof(double)), *bu = xcalloc(nv, sizeof(double));
  sdp_result *nd = &S.node;
  double **w[] = {&nd->xx, &nd->slx, &nd->sux, &nd->snx, &nd->xc, &nd->y, &nd->slc, &nd->suc, &nd->barx, &nd->bars, &S.incx, &S.incbarx};
  int ok = bk && bl && bu;
  for (int t = 0; t < 12; t++) ok &= (*w[t] = xcalloc(t < 4 || t == 10 ? nv : t < 8 ? nc : nb, sizeof(double))) != NULL;
  if (ok) {
    memcpy(bk, p->bkx, nv * sizeof(int32_t)); memcpy(bl, p->blx, nv * sizeof(double)); memcpy(bu, p->bux, nv * sizeof(double));
    q.bkx = bk; q.blx = bl; q.bux = bu;
    if (!hook(&S, CB_BEGIN_OPTIMIZER) && !hook(&S, CB_BEGIN_MIO)) rc = dfs(&S, &q, bk, bl, bu);
    if (S.have) {                                 /* the incumbent, without duals */
      memcpy(r->xx, S.incx, nv * sizeof(double)); memcpy(r->barx, S.incbarx, nb * sizeof(double));
      activities(p, r->xx, r->barx, r->xc, &r->pobj);
      r->mio_obj_int = r->pobj;
      if (!S.stopped) r->mio_obj_bound = r->pobj;
      r->dobj = r->mio_obj_bound;
    } else r->pobj = r->dobj = 0;
    r->defined = S.have || !S.stopped;
    r->solsta = S.have ? (S.stopped ? SOLSTA_PRIM_FEAS : SOLSTA_INTEGER_OPTIMAL) : SOLSTA_UNKNOWN;
    r->prosta = S.have ? PROSTA_PRIM_FEAS : S.stopped || S.uncertain ? PROSTA_UNKNOWN : PROSTA_PRIM_INFEAS;
    if (!hook(&S, CB_END_MIO)) hook(&S, CB_END_OPTIMIZER);
  }
  free(bk); free(bl); free(bu);
  for (int t = 0; t < 12; t++) free(*w[t]);
  r->optimizer_time = now() - S.t0;
  return !ok ? ERR_SPACE : rc < 0 ? -rc : 0;
}

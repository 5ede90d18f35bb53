/* Stand-in for the native optimizer library "mosekxx8_1" (see stubs/task.c).
   The solver half: the problem as the task stores it, handed to CSDP (libsdp-dev),
   with a depth-first branch and bound for integer variables. */
#ifndef STUB_SOLVER_H
#define STUB_SOLVER_H
#include <stdint.h>

/* Enum values shared with the C# side (src/evnerel/Enums.cs, src/evnerel/ResultEnums.cs). */
enum { BK_LO = 0, BK_UP = 1, BK_FX = 2, BK_FR = 3, BK_RA = 4 };
enum { CT_QUAD = 0, CT_RQUAD = 1 };
enum { PROSTA_UNKNOWN = 0, PROSTA_PRIM_AND_DUAL_FEAS = 1, PROSTA_PRIM_FEAS = 2, PROSTA_PRIM_INFEAS = 4,
       PROSTA_DUAL_INFEAS = 5, PROSTA_NEAR_PRIM_AND_DUAL_FEAS = 8 };
enum { SOLSTA_UNKNOWN = 0, SOLSTA_OPTIMAL = 1, SOLSTA_PRIM_FEAS = 2, SOLSTA_PRIM_INFEAS_CER = 5,
       SOLSTA_DUAL_INFEAS_CER = 6, SOLSTA_NEAR_OPTIMAL = 7, SOLSTA_INTEGER_OPTIMAL = 15 };
enum { CB_BEGIN_INTPNT = 9, CB_BEGIN_MIO = 11, CB_BEGIN_OPTIMIZER = 12, CB_END_INTPNT = 38, CB_END_MIO = 40,
       CB_END_OPTIMIZER = 41, CB_IM_MIO = 65, CB_NEW_INT_MIO = 80 };
#define TRM_USER_CALLBACK 10007
#define INF_BOUND 1.0e30   /* |v| >= this is infinite */

/* The problem, read-only for the solver. Bounds are read by key (lo: [bl,inf), up: (-inf,bu],
   fx: [bl,bl], fr: free, ra: [bl,bu]). */
typedef struct {
  int32_t numvar, numcon, numcone, numbarvar;
  int maximize;                       /* objsense: 0 minimize, 1 maximize */
  const double *c; double cfix;       /* c[numvar] */
  const int64_t *aptr;                /* A by rows: row i = asub/aval[aptr[i]..aptr[i+1]) */
  const int32_t *asub; const double *aval;
  const int32_t *bkc; const double *blc, *buc;   /* [numcon] */
  const int32_t *bkx; const double *blx, *bux;   /* [numvar] */
  const int32_t *vartype;             /* [numvar]: 0 continuous, 1 integer */
  const int32_t *conetype;            /* [numcone] CT_QUAD / CT_RQUAD */
  const int64_t *coneptr;             /* members of cone k: conesub[coneptr[k]..coneptr[k+1]) */
  const int32_t *conesub;
  const int32_t *bardim;              /* [numbarvar] */
  /* barC and barA summed into lower-triangle triplets (k >= l), duplicates allowed (they add up);
     an off-diagonal (k,l) stands for both (k,l) and (l,k). */
  int64_t nbarc; const int32_t *barc_j, *barc_k, *barc_l; const double *barc_v;
  int64_t nbara; const int32_t *bara_i, *bara_j, *bara_k, *bara_l; const double *bara_v;
} sdp_problem;

/* The result; the caller allocates every array: xx, slx, sux, snx [numvar]; xc, y, slc, suc [numcon];
   barx, bars: sum over j of d_j(d_j+1)/2, each matrix packed as its lower triangle by columns
   ((r,c), r >= c, at c*d + r - c(c+1)/2), matrix j after matrix j-1. */
typedef struct {
  int integer;        /* 1: the problem has integer variables, the result is the integer solution (itg) */
  int defined;        /* 0: no solution (integer problem stopped without incumbent) */
  int prosta, solsta;
  double pobj, dobj;  /* objective values, cfix included */
  double *xx, *xc, *y, *slc, *suc, *slx, *sux, *snx, *barx, *bars;
  /* information items, also up to date while a progress hook runs */
  double optimizer_time, intpnt_time;
  int32_t iterations;                 /* CSDP iterations, summed */
  int32_t mio_num_branch, mio_num_relax, mio_num_int_solutions;
  double mio_obj_int, mio_obj_bound;
} sdp_result;

typedef struct {
  void *ctx;
  /* called with the CB_* codes above; non-zero asks the solve to stop */
  int (*progress)(void *ctx, int32_t code, const sdp_result *r);
  /* receives the text CSDP printed (captured from stdout), never NULL text */
  void (*log)(void *ctx, const char *text);
} sdp_hooks;

/* Solves p into r. *trmcode = 0, or TRM_USER_CALLBACK when a progress hook returned non-zero.
   Returns 0, or a non-zero rescode (err_*) on a real failure (such as out of memory). */
int32_t sdp_optimize(const sdp_problem *p, sdp_result *r, const sdp_hooks *h, int32_t *trmcode);

/* Bounds (bk, bl, bu) read by key into [*lo, *up] (infinite sides +-INFINITY); returns the effective key:
   infinite sides dropped, equal ranged bounds fixed. */
int sdp_effkey(int32_t bk, double bl, double bu, double *lo, double *up);

#endif

using System; namespace evnerel.fusion{ 
/// <summary>
/// <para>A constraint that a bound set of expression is contained in a semidefinite cone.</para>
/// <para>The domain of the constraint is a set of semidefinite cones.</para>
/// 
/// </summary>
public  class LinearPSDConstraint : ModelConstraint  { 
private int Psdvardim ; // Dimension of each PSD variable

private bool Names_flushed = false; // Flag to indicate if names where written to task

private int Numcones ; /// Number of cones
private int Conesize ; /// Size pr cone
private int Coneidx ; /// Index of first cone

/// <summary>
/// Internal copy method.
/// </summary>
/// 
/// <param name="c">Constraint to clone</param>
/// <param name="m">The model that owns the clone</param>
protected internal LinearPSDConstraint(LinearPSDConstraint c, Model m) :
base(c, m)
{
this.Coneidx = c.Coneidx; this.Conesize = c.Conesize; this.Psdvardim = c.Psdvardim; this.Numcones = c.Numcones; this.Names_flushed = c.Names_flushed;
}



protected internal LinearPSDConstraint( Model model_,string name_,Set shape_, int[] nativeidxs_, int conesize_,int firstcone_,int numcone_, long[] ptrb,int[] subj,double[] cof,double[] bfix, int[] barsubi_, int[] barsubj_, int[] barsymmatidx_) : base( model_ , name_ , shape_ , nativeidxs_ , ptrb , subj , cof , bfix , barsubi_ , barsubj_ , barsymmatidx_) 
{

Coneidx = firstcone_; Conesize = conesize_ ; Numcones = numcone_ ;

int _n = Shape_p.Dim(0) ; 
int _d = (int)((evnerel.fusion.Utils.Tools.Sqrt(1+8*_n) - 1.0) / 2.0) ; 
if (_d * (_d+1) / 2 != _n) 
{
throw new evnerel.fusion.DimensionError("Invalid size for semidefinite constraint") ;
}
else 
{
Psdvardim = _d ;
Names_flushed = false ;
 
}
}



/// <summary>
/// Print domain of a constraint specified by linear index.
/// </summary>
/// 
/// <param name="i">Constraint index</param>
/// <param name="sb">StringBuffer to output on.</param>
protected internal override  void DomainToString(long i, evnerel.fusion.Utils.StringBuffer sb) {
               
int[] _key = Shape_p.Idxtokey(i) ; 
sb.A(" : element (").A(_key[0]) ;
for (int _j = 1; _j < _key.Length; _j++)
{
sb.A(",").A(_key[_j]) ; 
}
sb.A(") in a positive semi-definite cone of size (").A(Shape_p.Dim(0)) ;
for (int _j = 1; _j < _key.Length; _j++)
{
sb.A(",").A(Shape_p.Dim(_j)) ; 
}
sb.A(")") ;
}


/// <summary>
/// Convert the constraint to a string.
/// </summary>
/// 
/// <returns>String representation of the constraint.</returns>
public override  string ToString() {
evnerel.fusion.Utils.StringBuffer _out; {
long _n = Shape_p.Size ;
string[] _result = new string[_n] ;
long[] _idxs = evnerel.fusion.Utils.Tools.Arange(0L, _n);
ToStringArray(_idxs, 0 , _result, false) ;
_out = (new evnerel.fusion.Utils.StringBuffer()).A("LinearPSDConstraint( (").A(Shape_p.Dim(0)) ;
for (int _i = 1; _i < Shape_p.Nd; _i++) 
{
_out.A(",").A(Shape_p.Dim(_i)) ;
}
_out . A("),").Lf() . A("  ") . A(_result[0]) ; 
for (int _i = 1; _i < _result.Length; _i++)
{
_out . A(",").Lf() . A("  ").A(_result[_i]) ;
}
_out . A(" )") ;
}
return _out.ToString() ;
}

/// <summary>
/// Convert the constraint to an array of strings (single entry).
/// </summary>
/// 
/// <param name="subi">Indexes to include</param>
/// <param name="dstidx">First index to write in result array.</param>
/// <param name="result">Resulting strings describing the constraint instances.</param>
protected internal  override void ToStringArray(long[] subi , long dstidx ,string[] result) 
{
ToStringArray(subi,dstidx,result,true);
}

/// <summary>
/// Convert the constraint to an array of strings (single entry).
/// </summary>
/// 
/// <param name="subi">Indexes to include</param>
/// <param name="dstidx">First index to write in result array.</param>
/// <param name="result">Resulting strings describing the constraint instances.</param>
/// <param name="dom">True if domain is included in string</param>
protected internal virtual  void ToStringArray(long[] subi , long dstidx ,string[] result,bool dom) {
for (int _i = 0; _i < subi.Length; _i++)
{
if ((subi[_i] < 0L || subi[_i] >= Shape_p.Size)) 
{
throw new evnerel.fusion.IndexError("Constraint index out of bounds") ;
}
}
if (subi.Length + dstidx > result.Length) 
{
throw new evnerel.fusion.LengthError("Result array is too small to hold the result") ;
}

evnerel.fusion.Utils.StringBuffer _buf = new evnerel.fusion.Utils.StringBuffer() ;
long _nbarent = Cache.Order_barentries() ;
for (int _k = 0; _k < subi.Length; _k++) {
long _ii = subi[_k] ; /// key         
long _pidx = _ii % Numcones ;
long _eidx = _ii / Numcones ; 
long _tidx = _ii ; /// row in the cache

_buf.Clear().A(Name).A("[").A((double )_pidx).A(",").A((double )_eidx).A("] : ") ;
int _nzrow = Nativeindexes[(int)_ii] ;

/// Width of constraint

int _nzbeg = 0 ;
for (; _nzbeg < Cache.Subi.Length && Cache.Subi[_nzbeg] < _tidx ; _nzbeg++) 
;
int _nzend = _nzbeg ; 

for (; _nzbeg < Cache.Subi.Length && Cache.Subi[_nzbeg] == _tidx; _nzbeg++) 
;



/// Outputs program


/// X part

int _barptrb = 0 ;
for ( ; _barptrb < _nbarent && Cache.Barsubi[_barptrb] < _tidx ; _barptrb++) 
;
int _barptre = _barptrb ;
for ( ; _barptrb < _nbarent && Cache.Barsubi[_barptrb] == _tidx; _barptrb++) 
;
for (int _t = _nzend; _t < _nzbeg; _t++) {
double _v = Cache.Cof[_t] ;
if (_v > 0.0) {
_buf.A(" + ").A(_v).A(" ") ;
}
else if (_v < 0.0) {
_buf.A(" - ").A(- _v).A(" ") ;
}
else 
{
_buf.A(" + 0.0 ") ;
}
Model.NativeVarToStr(Cache.Subj[_t] ,_buf) ;

}

/// Barvec part
int _barptrTo = _barptrb ;
for ( _barptrb = _barptre ; _barptrb < _barptrTo && Cache.Barsubi[_barptrb] == _tidx ; ) {
int _i = _barptrb;
int _j = Cache.Barsubj[_barptrb];
_barptrb ++ ; 
for ( ; _barptrb < _barptrTo && Cache.Barsubj[_barptrb] == _j ; _barptrb ++ ) ;
_buf.A("").A(Cache.Barmatidx[_i]) ;
for (int _u = _i + 1; _u < _barptrb; _u++) 
_buf.A(" + M").A(Cache.Barmatidx[_u]) ;
_buf.A(" ; ").A(Model.Vars[Model.Natbarvarmap_Var[Cache.Barsubj[_i]]].Name.Length > 0 ? Model.Vars[Model.Natbarvarmap_Var[Cache.Barsubj[_i]]].Name : "_") . A(" >") ;
}

/// Cohead part
if (Cache_bfix != null) 
{
if (Cache_bfix[(int)_tidx] > 0.0) 
{
_buf.A(" + ").A(Cache_bfix[(int)_tidx]) ;
}
else if (Cache_bfix[(int)_tidx] < 0.0) 
{
_buf.A(" + ").A(Cache_bfix[(int)_tidx]) ;
}
}
/// End of program part


/// Domain

if (dom) {
_buf.A(" ") ;
DomainToString(_ii,_buf) ;
}

result[(int)(_k + dstidx)] = _buf.ToString() ;
}
}

/// <summary>
/// Write names of the constraint instances into task, if any.
/// </summary>
protected internal override  void FlushNames() {
if ((!Names_flushed && Name.Length > 0)) {
    evnerel.fusion.Utils.StringBuffer _buf = new evnerel.fusion.Utils.StringBuffer() ;

    if (Numcones > 1)
    {
        for (int _i = 0; _i < Numcones; _i++)
        {
            for (int _j = 0; _j < Conesize; _j++)
            {
                Model.Task_con_name(Nativeindexes[ _j * Numcones + _i ] , _buf.Clear().A(Name).A("[").A(_i).A(",").A(_j).A("]").ToString() ) ;
            }
        }
    }
    else 
    {
        int _nidx = 0 ;
        for (int _j = 0; _j < Conesize; _j++)
        {
            Model.Task_con_name(Nativeindexes[ _nidx ], _buf.Clear().A(Name).A("[").A(_j).A("]").ToString() ) ;
            _nidx ++ ;
        }
    }

    for (int _i = 0; _i < Numcones; _i++)
    {
        Model.Task_barvar_name(Coneidx + _i , _buf.Clear().A(Name).A("[").A(_i).A("].coneslack").ToString() ) ;
    }
    Names_flushed = true;
    
}
}

protected internal override  void Add_fx(long[] subi , double[] bfix , long subibase , int srcoffset , int num) 
{
    double[] _bfix = new double[num] ;
    int[] _subi = new int[num] ;

    for (int _i = 0; _i < num; _i++)
    {
        _subi[ _i ] = Nativeindexes[(int)( subi[srcoffset + _i] - subibase )] ;
    }
    for (int _i = 0; _i < _bfix.Length; _i++)
    {
        _bfix[ _i ] = - bfix[(int)( subi[srcoffset + _i] - subibase )] ;
    }
    Model.Task_con_putboundlist_fx(_subi , _bfix) ;
}

protected internal override  void Dual_values(long start 
, int[] nsize 
, long[] strides 
, int offset 
, double[] target) {
IndexCounter _ic = new IndexCounter(start, nsize, strides) ;
long _cc = 1 ;
for (int _i = 0; _i < nsize.Length; _i++) 
_cc *= nsize[_i] ;
double[][] _barx = Model.GetSolution_bars(SolutionType.Default);
for (int _i = 0; _i < (int)_cc; _i++) 
{
long _p = _ic.Get() % Numcones ;
long _e = _ic.Get() / Numcones ; 
target[offset + _i] = _barx[Coneidx + _p][(int)_e] ; 
_ic.Inc() ;
}
}

protected internal override  void Dual_values(long[] idxs 
, int offset 
, double[] target) {
double[][] _barx = Model.GetSolution_bars(SolutionType.Default);
for (int _i = 0; _i < idxs.Length; _i++) 
{
long _p = idxs[_i] % Numcones + Coneidx; 
long _e = idxs[_i] / Numcones ; 
target[offset + _i] = _barx[(int)_p][(int)_e] ; 
}
}

protected internal override  void Level_values(long start 
, int[] nsize 
, long[] strides 
, int offset 
, double[] target) {
IndexCounter _ic = new IndexCounter(start, nsize, strides) ;
long _cc = 1 ;
for (int _i = 0; _i < nsize.Length; _i++) 
_cc *= nsize[_i] ;
double[][] _barx = Model.GetSolution_barx(SolutionType.Default);
for (int _i = 0; _i < (int)_cc; _i++) 
{
long _p = _ic.Get() % Numcones ;
long _e = _ic.Get() / Numcones ; 
target[offset + _i] = _barx[Coneidx + _p][(int)_e] ; 
_ic.Inc() ;
}
}

protected internal override  void Level_values(long[] idxs 
, int offset 
, double[] target) {
double[][] _barx = Model.GetSolution_barx(SolutionType.Default);
for (int _i = 0; _i < idxs.Length; _i++) 
{
long _p = idxs[_i] % Numcones + Coneidx; 
long _e = idxs[_i] / Numcones ; 
target[offset + _i] = _barx[(int)_p][(int)_e] ; 
}
}
/// <summary>
/// Clone a constraint.
/// </summary>
/// 
/// <param name="m">Model that the clone will belong to.</param>
protected internal override ModelConstraint Clone(Model m)  {
return new LinearPSDConstraint(this, m) ; }
}} 

// A small linear model: maximize 3x + 5y
//   subject to  2y <= 12,  0 <= 3x + 2y <= 18 (ranged),  0 <= x <= 4,  y >= 0.
using System;
using System.Globalization;
using evnerel.fusion;

class Lo1
{
    /// <summary>
    /// Formats each element with at most four decimals and the invariant culture, so the decimal
    /// mark is always '.'; for example {2, 6.0} prints as "2, 6".
    /// </summary>
    static string F(double[] v) { return string.Join(", ", Array.ConvertAll(v, d => d.ToString("0.####", CultureInfo.InvariantCulture))); }

    static void Main()
    {
        // The using block disposes the model even when Solve or one of the prints throws.
        using (Model M = new Model("lo1"))
        {
            Variable x = M.Variable("x", Domain.InRange(0.0, 4.0));
            Variable y = M.Variable("y", Domain.GreaterThan(0.0));
            // Upper bound only: 2y ≤ 12 gives y ≤ 6.
            Constraint c1 = M.Constraint("c1", Expr.Mul(2.0, y), Domain.LessThan(12.0));
            // InRange makes a two-sided row; once y = 6, it leaves 3x ≤ 18 - 12 = 6, so x ≤ 2.
            Constraint c2 = M.Constraint("c2", Expr.Add(Expr.Mul(3.0, x), Expr.Mul(2.0, y)), Domain.InRange(0.0, 18.0));
            M.Objective("obj", ObjectiveSense.Maximize, Expr.Add(Expr.Mul(3.0, x), Expr.Mul(5.0, y)));
            M.Solve();

            Console.WriteLine("Problem status: " + M.GetProblemStatus(SolutionType.Default));
            Console.WriteLine("Primal status: " + M.GetPrimalSolutionStatus() + ", dual status: " + M.GetDualSolutionStatus());
            // For this data the optimum is x = 2 and y = 6, with objective 3·2 + 5·6 = 36. Both c1
            // and c2 hold with equality there.
            Console.WriteLine("x = " + F(x.Level()) + ", y = " + F(y.Level()));
            Console.WriteLine("Duals: c1 = " + F(c1.Dual()) + ", c2 = " + F(c2.Dual()));
            Console.WriteLine("Objective: " + M.PrimalObjValue().ToString("0.####", CultureInfo.InvariantCulture));
        }
    }
}

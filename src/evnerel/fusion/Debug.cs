/*
 * Writes values to the console and returns the same instance from every method, so calls can be
 * chained, as in Debug.O().P(x).Lf(). Instances hold no state, so any instance behaves the same.
 */
using evnerel.fusion;
using System;



namespace evnerel
{
  namespace fusion
  {
    public class Debug
    {
      /// <summary>
      /// Each call builds a new instance. Since there are no fields, this is equivalent to reusing
      /// one.
      /// </summary>
      public static Debug O()
      {
        return new Debug();
      }

      public Debug P(String val)
      {
        Console.Write("{0}",(Object)val);
        return this;
      }

      public Debug P(int val)
      {
        Console.Write("{0}",val);
        return this;
      }

      public Debug P(long val)
      {
        Console.Write("{0}",val);
        return this;
      }

      public Debug P(double val)
      {
        // The "{0}" formatting follows the console's current culture, so the decimal separator can
        // differ between machines.
        Console.Write("{0}",(Object)val);
        return this;
      }

      public Debug P(bool val)
      {
        // Writes lowercase "true"/"false" instead of the "True"/"False" that Console.Write gives
        // for a bool.
        Console.Write((bool)(val) ? (String)("true") : (String)("false"));
        return this;
      }

      public Debug Lf()
      {
        Console.WriteLine((String)(""));
        return this;
      }

      public Debug P(double[] val)
      {
        // A null array prints "<null>" instead of throwing.
        if ((object)(val) == (object)(null))
        {
          Console.Write((String)("<null>"));
        }
        else
        if (((double[])(val)).Length >0)
        {
          // Writing the first element along with the bracket lets the loop start at 1 and put a
          // comma before each later element. For example, {1,2,3} prints "[ 1,2,3 ]".
          Console.Write("[ {0}",(Object)((double[])(val))[0]);
          {
            int i;
            for (i = 1; (bool)(((int)(i)<((double[])(val)).Length)); ++i)
            {
              Console.Write(",{0}",(Object)((double[])(val))[i]);
            }
          }

          Console.Write(" ]");
        }
        else
        {
          // An empty array prints "[]" with no inner spaces, unlike the padded form used for
          // arrays that have elements.
          Console.Write("[]");
        }

        return this;
      }

      public Debug P(int[] val)
      {
        if ((object)(val) == (object)(null))
        {
          Console.Write((String)("<null>"));
        }
        else
        if (((int[])(val)).Length >0)
        {
          Console.Write("[ {0}",(Object)((int[])(val))[0]);
          {
            int i;
            for (i = 1; (bool)(((int)(i)<((int[])(val)).Length)); ++i)
            {
              Console.Write(",{0}",(Object)((int[])(val))[i]);
            }
          }

          Console.Write(" ]");
        }
        else
        {
          Console.Write("[]");
        }

        return this;
      }

      public Debug P(long[] val)
      {
        if ((object)(val) == (object)(null))
        {
          Console.Write((String)("<null>"));
        }
        else
        if (((long[])(val)).Length >0)
        {
          Console.Write("[ {0}",(Object)((long[])(val))[0]);
          {
            int i;
            for (i = 1; (bool)(((int)(i)<((long[])(val)).Length)); ++i)
            {
              Console.Write(",{0}",(Object)((long[])(val))[i]);
            }
          }

          Console.Write(" ]");
        }
        else
        {
          Console.Write("[]");
        }

        return this;
      }


    }

  }
}

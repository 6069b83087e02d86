// Stand-in for the part of the Dafny C# runtime that src/ calls: Dafny.Sequence<T>, Dafny.Helpers.QuantInt,
// and the Set<T> that the Set alias in src/__default.cs names. Written from those callers alone.
using System;
using System.Numerics;
namespace Dafny {
  public class Set<T> {
  }
  public class Sequence<T> {
    readonly T[] elmts;
    Sequence(T[] ee) {
      elmts = ee;
    }
    public static Sequence<T> Empty {
      get {
        return new Sequence<T>(new T[0]);
      }
    }
    public static Sequence<T> FromElements(params T[] values) {
      return new Sequence<T>((T[])values.Clone());
    }
    public static Sequence<char> FromString(string s) {
      return new Sequence<char>(s.ToCharArray());
    }
    public override bool Equals(object other) {
      var oth = other as Sequence<T>;
      return oth != null && System.Linq.Enumerable.SequenceEqual(this.elmts, oth.elmts);
    }
    public override int GetHashCode() {
      ulong hash = 5381;
      foreach (T t in this.elmts) {
        hash = ((hash << 5) + hash) + ((ulong)t.GetHashCode());
      }
      return (int) hash;
    }
    public override string ToString() {
      // A char sequence prints as its text; any other prints its elements, e.g. [1, 0, 1, 1].
      if (this.elmts is char[] chars) {
        return new string(chars);
      }
      return "[" + string.Join(", ", this.elmts) + "]";
    }
  }
  public class Helpers {
    public static bool QuantInt(BigInteger lo, BigInteger hi, bool frall, System.Predicate<BigInteger> pred) {
      // With frall, whether pred holds for every lo <= i < hi; else whether it holds for some.
      for (BigInteger i = lo; i < hi; i++) {
        if (pred(i) != frall) {
          return !frall;
        }
      }
      return frall;
    }
  }
} // end of namespace Dafny

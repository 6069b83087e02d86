/*
 * Provides arbitrary-precision helpers (array creation, an unreduced rational number), a two-field
 * tuple, and a grid of rectangles that is built from a list and then shrunk by merging neighbours.
 * Couverture.__ctor must run before optimize, dump or merge, because the parameterless constructor
 * leaves rects null. optimize calls improve repeatedly. improve walks root cells with
 * nextRectangle, tests each successive pair with canMerge and rewrites two cells of the shared
 * rects grid through merge. Rectangle and __tuple_h2 are value wrappers that reach an immutable
 * payload object through _D, which falls back to a shared default when the wrapper was never given
 * one.
 */
using System;
using System.Numerics;
namespace Dafny {
  internal class ArrayHelpers {
    /// <summary>
    /// The BigInteger size goes through an explicit int conversion, so a size outside the int range
    /// throws OverflowException before any array is allocated. Element types other than BigInteger
    /// are left at default(T).
    /// </summary>
    public static T[] InitNewArray1<T>(BigInteger size0) {
      int s0 = (int)size0;
      T[] a = new T[s0];
      // The `as` cast gives a non-null array only when T is BigInteger, so only that element type
      // gets the explicit zero-filling loop.
      BigInteger[] bia = a as BigInteger[];
      if (bia != null) {
        BigInteger zero = new BigInteger(0);
        for (int i = 0; i < s0; i++)
          bia[i] = zero;
      }
      return a;
    }
    /// <summary>
    /// Works like InitNewArray1 for a two-dimensional array, filling every [i,j] cell with zero
    /// when T is BigInteger. Both sizes go through the same int conversion.
    /// </summary>
    public static T[,] InitNewArray2<T>(BigInteger size0, BigInteger size1) {
      int s0 = (int)size0, s1 = (int)size1;
      T[,] a = new T[s0,s1];
      BigInteger[,] bia = a as BigInteger[,];
      if (bia != null) {
        BigInteger zero = new BigInteger(0);
        for (int i = 0; i < s0; i++) {
          for (int j = 0; j < s1; j++)
            bia[i,j] = zero;
        }
      }
      return a;
    }
  }
} // end of namespace Dafny
namespace Dafny {
  /// <summary>
  /// Stores a numerator and denominator exactly as given and never reduces them, so 2/4 and 1/2 are
  /// held differently. Equality and hashing still treat them as one value.
  /// </summary>
  public struct BigRational {
    public static readonly BigRational ZERO = new BigRational(0);
    BigInteger num, den;
    public BigRational(int n) {
      num = new BigInteger(n); den = BigInteger.One;
    }
    public BigRational(BigInteger n, BigInteger d) {
      num = n; den = d;
    }
    /// <summary>
    /// Prints the unreduced pair as a division of two decimal literals, so 2/4 prints as "(2.0 /
    /// 4.0)".
    /// </summary>
    public override string ToString() {
      return string.Format("({0}.0 / {1}.0)", num, den);
    }
    /// <summary>
    /// Rounds toward negative infinity for a positive denominator. BigInteger division truncates
    /// toward zero, so a negative numerator is shifted first. Example: -7/2 gives (-7 - 2 + 1) / 2
    /// = -8 / 2 = -4, which is floor(-3.5), while plain -7/2 would give -3.
    /// </summary>
    public BigInteger ToBigInteger() {
      if (0 <= num) {
        return num / den;
      } else {
        return (num - den + BigInteger.One) / den;
      }
    }
    /// <summary>
    /// Rewrites both fractions over the least common multiple of their denominators. Example: 1/4
    /// and 1/6 have gcd 2, so ad = 2 and bd = 3. That gives aa = 3, bb = 2 and dd = 12, meaning
    /// 3/12 and 2/12.
    /// </summary>
    static void Normalize(BigRational a, BigRational b, out BigInteger aa, out BigInteger bb, out BigInteger dd) {
      var gcd = BigInteger.GreatestCommonDivisor(a.den, b.den);
      var ad = a.den / gcd;
      var bd = b.den / gcd;
      aa = a.num * bd;
      bb = b.num * ad;
      dd = a.den * bd;
    }
    /// <summary>
    /// The four sign tests settle every case where the signs differ, or where one value is zero and
    /// the other is not, without any multiplication. Example: -1/2 against 0/1 has asign = -1 and
    /// bsign = 0, so the first test returns -1. Only same-sign pairs, including two zeros, reach
    /// Normalize.
    /// </summary>
    public int CompareTo(BigRational that) {
      // simple things first
      int asign = num.Sign;
      int bsign = that.num.Sign;
      if (asign < 0 && 0 <= bsign) { return -1; }
      if (asign <= 0 && 0 < bsign) { return -1; }
      if (bsign < 0 && 0 <= asign) { return 1; }
      if (bsign <= 0 && 0 < asign) { return 1; }
      // invoke the heavy-weight operation
      BigInteger aa, bb, dd;
      // Comparing aa with bb orders the values correctly only when both denominators are positive,
      // because both share dd. The division operator keeps the reciprocal's denominator positive
      // for that reason.
      Normalize(this, that, out aa, out bb, out dd);
      return aa.CompareTo(bb);
    }
    public override int GetHashCode() {
      // Hashes the reduced form, so values that compare equal, like 1/2 and 2/4, hash alike.
      var gcd = BigInteger.Max(BigInteger.One, BigInteger.GreatestCommonDivisor(num, den));
      return (num / gcd).GetHashCode() + 29 * (den / gcd).GetHashCode();
    } 
    public override bool Equals(object obj) {
      if (obj is BigRational)
        return this == (BigRational)obj;
      else
        return false;
    }
    /// <summary>
    /// Equality goes through CompareTo, so values with different stored pairs, such as 1/2 and 2/4,
    /// are equal. This agrees with GetHashCode, which hashes the reduced form.
    /// </summary>
    public static bool operator ==(BigRational a, BigRational b) {
      return a.CompareTo(b) == 0;
    }
    public static bool operator !=(BigRational a, BigRational b) {
      return a.CompareTo(b) != 0;
    }
    public static bool operator >(BigRational a, BigRational b) {
      return 0 < a.CompareTo(b);
    }
    public static bool operator >=(BigRational a, BigRational b) {
      return 0 <= a.CompareTo(b);
    }
    public static bool operator <(BigRational a, BigRational b) {
      return a.CompareTo(b) < 0;
    }
    public static bool operator <=(BigRational a, BigRational b) {
      return a.CompareTo(b) <= 0;
    }
    /// <summary>
    /// The sum is left over the common denominator and not reduced. For example, 1/4 + 1/6 becomes
    /// 5/12.
    /// </summary>
    public static BigRational operator +(BigRational a, BigRational b) {
      BigInteger aa, bb, dd;
      Normalize(a, b, out aa, out bb, out dd);
      return new BigRational(aa + bb, dd);
    }
    public static BigRational operator -(BigRational a, BigRational b) {
      BigInteger aa, bb, dd;
      Normalize(a, b, out aa, out bb, out dd);
      return new BigRational(aa - bb, dd);
    }
    public static BigRational operator -(BigRational a) {
      return new BigRational(-a.num, a.den);
    }
    /// <summary>
    /// Numerators and denominators are multiplied directly without reduction, so repeated products
    /// keep growing in size.
    /// </summary>
    public static BigRational operator *(BigRational a, BigRational b) {
      return new BigRational(a.num * b.num, a.den * b.den);
    }
    public static BigRational operator /(BigRational a, BigRational b) {
      // When b is not positive, both parts of the reciprocal are negated so its denominator stays
      // positive. Example: (1/2) / (-3/4) uses the reciprocal (-4)/3 and gives -4/6.
      BigRational recip_b = 0 < b.num ? new BigRational(b.den, b.num) : new BigRational(-b.den, -b.num);
      return a * recip_b;
    }
  }
} // end of namespace Dafny
namespace _System {
  /// <summary>
  /// Wraps a reference to a payload object. The default value of the struct has a null _d, which _D
  /// replaces with the shared Default.
  /// </summary>
  public struct __tuple_h2<T0,T1> {
    Base___tuple_h2<T0,T1> _d;
    public __tuple_h2(Base___tuple_h2<T0,T1> d) {
      _d = d;
    }
    /// <summary>
    /// This lazily fills _d, so a default-constructed tuple behaves like a pair of default(T0) and
    /// default(T1).
    /// </summary>
    public Base___tuple_h2<T0,T1> _D {
      get {
        if (_d == null) {
          _d = Default;
        }
        return _d;
      }
    }
    private static Base___tuple_h2<T0,T1> theDefault;
    /// <summary>
    /// A single default payload is created on first use and shared by every tuple instance of the
    /// same T0,T1.
    /// </summary>
    public static Base___tuple_h2<T0,T1> Default {
      get {
        if (theDefault == null) {
          theDefault = new __tuple_h2____hMake2<T0,T1>(default(T0), default(T1));
        }
        return theDefault;
      }
    }
    public override bool Equals(object other) {
      return other is _System.__tuple_h2<T0,T1> && this._D.Equals(((_System.__tuple_h2<T0,T1>)other)._D);
    }
    public override int GetHashCode() {
      return this._D.GetHashCode();
    }
    public override string ToString() {
      return this._D.ToString();
    }
    public bool is____hMake2 {
      get {
        return this._D is __tuple_h2____hMake2<T0,T1>;
      }
    }
    /// <summary>
    /// This casts the payload to the one concrete case. A payload of any other Base___tuple_h2
    /// subtype would throw InvalidCastException.
    /// </summary>
    public T0 dtor__0 {
      get {
        var d = this._D;
        return ((__tuple_h2____hMake2<T0,T1>)d)._0;
      }
    }
    public T1 dtor__1 {
      get {
        var d = this._D;
        return ((__tuple_h2____hMake2<T0,T1>)d)._1;
      }
    }
  }
  public abstract class Base___tuple_h2<T0,T1> {
    protected Base___tuple_h2() {
    }
  }
  public class __tuple_h2____hMake2<T0,T1> : Base___tuple_h2<T0,T1> {
    public readonly T0 _0;
    public readonly T1 _1;
    public __tuple_h2____hMake2(T0 _0, T1 _1) : base() {
      this._0 = _0;
      this._1 = _1;
    }
    public override bool Equals(object other) {
      var oth = other as _System.__tuple_h2____hMake2<T0,T1>;
      return oth != null && this._0.Equals(oth._0) && this._1.Equals(oth._1);
    }
    /// <summary>
    /// Each step multiplies the running hash by 33 through a shift-and-add, then adds the next
    /// field's hash. Overflow wraps in ulong, and the final cast keeps the low bits.
    /// </summary>
    public override int GetHashCode() {
      ulong hash = 5381;
      hash = ((hash << 5) + hash) + 0;
      hash = ((hash << 5) + hash) + ((ulong)this._0.GetHashCode());
      hash = ((hash << 5) + hash) + ((ulong)this._1.GetHashCode());
      return (int) hash;
    }
    public override string ToString() {
      string s = "";
      s += "(";
      s += this._0.ToString();
      s += ", ";
      s += this._1.ToString();
      s += ")";
      return s;
    }
  }
} // end of namespace _System
namespace __default {
  /// <summary>
  /// Holds a grid indexed by [x, y], where each cell stores a Rectangle whose origin is that cell.
  /// Cells with isRoot true are live rectangles that may span several cells, and cells with isRoot
  /// false have been absorbed by a merge.
  /// </summary>
  public class Couverture {
    public Rectangle[,] rects;
    public Couverture () {
    }
    /// <summary>
    /// Checks only that the rectangle's origin lies inside the grid. Its width and height are not
    /// compared with the grid size.
    /// </summary>
    public bool rectInCover(Rectangle[,] cover, Rectangle r)
    {
      return (0) <= r.dtor_x && r.dtor_x < cover.GetLength(0) && (0) <= r.dtor_y && r.dtor_y < cover.GetLength(1);
    }
    public bool okRects(Rectangle[,] cover)
    {
      // The outer quantifier walks every column x and the inner one walks every row y, applying
      // __default.okRect to each cell. The `!(range) ||` guard turns each body into an implication
      // over the quantified range. Because of operator precedence, the check on cover[x,0] is
      // joined by && to the inner quantifier.
      return Dafny.Helpers.QuantInt(0, cover.GetLength(0), true, new System.Predicate<System.Numerics.BigInteger>((_123_x) => {
        return !(0 <= _123_x && _123_x < cover.GetLength(0)) || (__default.okRect(cover[(int)((_123_x)), (int)((0))])) && (Dafny.Helpers.QuantInt(0, cover.GetLength(1), true, new System.Predicate<System.Numerics.BigInteger>((_124_y) => {
          return !(0 <= _124_y && _124_y < cover.GetLength(1)) || (__default.okRect(cover[(int)((_123_x)), (int)((_124_y))]));
        })));
      }));
    }
    /// <summary>
    /// Uses the same nested-quantifier shape as okRects, requiring rectInCover to hold for the
    /// rectangle stored in every cell.
    /// </summary>
    public bool rectsInCover(Rectangle[,] cover)
    {
      return Dafny.Helpers.QuantInt(0, cover.GetLength(0), true, new System.Predicate<System.Numerics.BigInteger>((_125_x) => {
        return !(0 <= _125_x && _125_x < cover.GetLength(0)) || (rectInCover(cover, cover[(int)((_125_x)), (int)((0))])) && (Dafny.Helpers.QuantInt(0, cover.GetLength(1), true, new System.Predicate<System.Numerics.BigInteger>((_126_y) => {
          return !(0 <= _126_y && _126_y < cover.GetLength(1)) || (rectInCover(cover, cover[(int)((_125_x)), (int)((_126_y))]));
        })));
      }));
    }
    /// <summary>
    /// Sizes the grid from the furthest right and bottom edges of the inputs. It fills every cell
    /// with a 1x1 non-root placeholder and then stores each input at its own origin. Example: the
    /// inputs (0,0,w2,h1) and (2,0,w1,h1) give maxX = 3 and maxY = 1, which is a 3x1 grid.
    /// </summary>
    public void __ctor(Rectangle[] r)
    {
      Couverture _this = this;
      System.Numerics.BigInteger _7_maxX = System.Numerics.BigInteger.Zero;
      System.Numerics.BigInteger _8_maxY = System.Numerics.BigInteger.Zero;
      // Both maxima start at 1, so an empty input still yields a 1x1 grid.
      _7_maxX = (1);
      _8_maxY = (1);
      System.Numerics.BigInteger _9_i = System.Numerics.BigInteger.Zero;
      _9_i = 0;
      while ((_9_i) < (new BigInteger((r).Length))) {
        if (((((r)[(int)((_9_i))]).dtor_x) + (((r)[(int)((_9_i))]).dtor_w)) > (_7_maxX)) {
          _7_maxX = (((r)[(int)((_9_i))]).dtor_x) + (((r)[(int)((_9_i))]).dtor_w);
        }
        if (((((r)[(int)((_9_i))]).dtor_y) + (((r)[(int)((_9_i))]).dtor_h)) > (_8_maxY)) {
          _8_maxY = (((r)[(int)((_9_i))]).dtor_y) + (((r)[(int)((_9_i))]).dtor_h);
        }
        _9_i = (_9_i) + (1);
      }
      Rectangle[,] _10_newRects = null;
      // The maxima are cast to int for allocation, so extents beyond the int range throw here.
      _10_newRects = new Rectangle[(int)((_7_maxX)), (int)((_8_maxY))];
      System.Numerics.BigInteger _11_s = System.Numerics.BigInteger.Zero;
      _11_s = (0);
      _9_i = (0);
      while ((_9_i) < (_7_maxX)) {
        _11_s = (0);
        // Every cell first gets its own placeholder whose x and y equal its indices, so
        // rectInCover holds for each placeholder.
        while ((_11_s) < (_8_maxY)) {
          (_10_newRects)[(int)((_9_i)), (int)((_11_s))] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("placeholder"), _9_i, _11_s, (1), (1), false));
          _11_s = (_11_s) + (1);
        }
        _9_i = (_9_i) + (1);
      }
      _9_i = (0);
      // Inputs are placed by origin only, and a later input with the same origin overwrites an
      // earlier one. An input whose origin lies outside the grid, for example one with a negative
      // coordinate, makes the index throw.
      while ((_9_i) < (new BigInteger((r).Length))) {
        (_10_newRects)[(int)(((r)[(int)((_9_i))]).dtor_x), (int)(((r)[(int)((_9_i))]).dtor_y)] = (r)[(int)((_9_i))];
        _9_i = (_9_i) + (1);
      }
      _9_i = (0);
      // Writes one line per cell in x-major order: the rectangle's fields, then the okRect result
      // and the rectInCover result, separated by commas.
      while ((_9_i) < (_7_maxX)) {
        _11_s = (0);
        while ((_11_s) < (_8_maxY)) {
          Rectangle _12_r = new Rectangle();
          _12_r = (_10_newRects)[(int)((_9_i)), (int)((_11_s))];
          bool _13_ok = false;
          _13_ok = __default.okRect(_12_r);
          bool _14_rectIn = false;
          _14_rectIn = _this.rectInCover(_10_newRects, _12_r);
          _this.toString(_12_r);
          System.Console.Write((object)(Dafny.Sequence<char>.FromString(",")));
          System.Console.Write((object)(_13_ok));
          System.Console.Write((object)(Dafny.Sequence<char>.FromString(",")));
          System.Console.Write((object)(_14_rectIn));
          System.Console.Write((object)(Dafny.Sequence<char>.FromString("\n")));
          _11_s = (_11_s) + (1);
        }
        _9_i = (_9_i) + (1);
      }
      // rects is assigned only after the grid is fully built and printed.
      _this.rects = _10_newRects;
    }
    /// <summary>
    /// Runs up to two passes of improve, first in the direction of the longer grid side and then in
    /// the other. Each pass is capped at width × height calls and stops early once improve reports
    /// that no merge was made.
    /// </summary>
    public void optimize()
    {
      Couverture _this = this;
      bool _15_horizImprove = false;
      // Ties go to the horizontal direction first. A 3x2 grid starts horizontally with a cap of 6
      // calls, and a 2x3 grid starts vertically.
      if (((new BigInteger(((_this.rects).GetLength(0)))) >= (new BigInteger(((_this.rects).GetLength(1)))))) {
        _15_horizImprove = true;
      } else {
        _15_horizImprove = false;
      }
      System.Numerics.BigInteger _16_maxIter = System.Numerics.BigInteger.Zero;
      _16_maxIter = (new BigInteger(((_this.rects).GetLength(0)))) * (new BigInteger(((_this.rects).GetLength(1))));
      bool _17_done = false;
      _17_done = false;
      // The cap ends the pass even if improve keeps reporting merges.
      while (((!(_17_done)) && ((_16_maxIter) > (0)))) {
        bool _out0;
        _this.improve(_15_horizImprove, out _out0);
        _17_done = _out0;
        _16_maxIter = (_16_maxIter) - (1);
      }
      _17_done = false;
      // done is reset so that the second pass always starts, even if the first pass ended early.
      _15_horizImprove = !(_15_horizImprove);
      _16_maxIter = (new BigInteger(((_this.rects).GetLength(0)))) * (new BigInteger(((_this.rects).GetLength(1))));
      while (((!(_17_done)) && ((_16_maxIter) > (0)))) {
        bool _out1;
        _this.improve(_15_horizImprove, out _out1);
        _17_done = _out1;
        _16_maxIter = (_16_maxIter) - (1);
      }
    }
    /// <summary>
    /// Two rectangles can merge when one sits directly right of the other with the same y and
    /// height, or directly below it with the same x and width. Example: a = (x0, y0, w2, h1) and b
    /// = (x2, y0, w1, h1) pass, because 0 + 2 == 2 and the heights and y values match.
    /// </summary>
    public void canMerge(Rectangle a, Rectangle b, out bool ret)
    {
      ret = false;
      Couverture _this = this;
      bool _18_horizSep = false;
      // object.Equals boxes the BigInteger values and compares them by value, not by reference.
      _18_horizSep = (object.Equals((a.dtor_x) + (a.dtor_w), b.dtor_x)) && ((object.Equals(a.dtor_h, b.dtor_h)) && (object.Equals(a.dtor_y, b.dtor_y)));
      bool _19_vertSep = false;
      _19_vertSep = (object.Equals(a.dtor_x, b.dtor_x)) && ((object.Equals(a.dtor_w, b.dtor_w)) && (object.Equals((a.dtor_y) + (a.dtor_h), b.dtor_y)));
      if ((_18_horizSep) || (_19_vertSep)) {
        ret = true;
        return ;
      }
      // The same tests run again with a and b swapped, so the order of the arguments does not
      // matter.
      _18_horizSep = (object.Equals((b.dtor_x) + (b.dtor_w), a.dtor_x)) && ((object.Equals(b.dtor_h, a.dtor_h)) && (object.Equals(b.dtor_y, a.dtor_y)));
      _19_vertSep = (object.Equals(b.dtor_x, a.dtor_x)) && ((object.Equals(b.dtor_w, a.dtor_w)) && (object.Equals((b.dtor_y) + (b.dtor_h), a.dtor_y)));
      if ((_18_horizSep) || (_19_vertSep)) {
        ret = true;
        return ;
      }
      ret = false;
      return ;
    }
    /// <summary>
    /// Overwrites two grid cells. The rectangle nearer the origin along the chosen axis becomes a
    /// root whose width or height is the sum of both. The other is rewritten with isRoot false so
    /// later scans skip it. ret is the grown rectangle read back from the grid.
    /// </summary>
    public void merge(Rectangle a, Rectangle b, bool horizImprove, out Rectangle ret)
    {
      ret = new Rectangle();
      Couverture _this = this;
      // If either origin is outside the grid, nothing is written and ret stays the default
      // Rectangle: empty label, all zeros, isRoot false.
      if (((((((((a.dtor_x) < (new BigInteger(((_this.rects).GetLength(0))))) && ((b.dtor_x) < (new BigInteger(((_this.rects).GetLength(0)))))) && ((a.dtor_y) < (new BigInteger(((_this.rects).GetLength(1)))))) && ((b.dtor_y) < (new BigInteger(((_this.rects).GetLength(1)))))) && ((0) <= (a.dtor_x))) && ((0) <= (a.dtor_y))) && ((0) <= (b.dtor_x))) && ((0) <= (b.dtor_y))) {
        if (horizImprove) {
          // Horizontally, the left rectangle keeps its origin and height, and its width grows by
          // the right one's width.
          if ((a.dtor_x) < (b.dtor_x)) {
            (_this.rects)[(int)((a.dtor_x)), (int)((a.dtor_y))] = new Rectangle(new Rectangle_Rectangle((a).dtor_labe, a.dtor_x, a.dtor_y, (((a).dtor_w) + ((b).dtor_w)), (a.dtor_h), true));
            (_this.rects)[(int)((b.dtor_x)), (int)((b.dtor_y))] = new Rectangle(new Rectangle_Rectangle((b).dtor_labe, b.dtor_x, b.dtor_y, (b.dtor_w), (b.dtor_h), false));
            ret = (_this.rects)[(int)((a.dtor_x)), (int)((a.dtor_y))];
          } else {
            (_this.rects)[(int)((b.dtor_x)), (int)((b.dtor_y))] = new Rectangle(new Rectangle_Rectangle((b).dtor_labe, b.dtor_x, b.dtor_y, (((a).dtor_w) + ((b).dtor_w)), (b.dtor_h), true));
            (_this.rects)[(int)((a.dtor_x)), (int)((a.dtor_y))] = new Rectangle(new Rectangle_Rectangle((a).dtor_labe, a.dtor_x, a.dtor_y, (a.dtor_w), (a.dtor_h), false));
            ret = (_this.rects)[(int)((b.dtor_x)), (int)((b.dtor_y))];
          }
        } else {
          // Vertically, the upper rectangle keeps its origin and width, and its height grows by
          // the lower one's height. In the else branch the lower-indexed rectangle is b, so b's
          // cell receives the sum.
          if ((a.dtor_y) < (b.dtor_y)) {
            (_this.rects)[(int)((b.dtor_x)), (int)((b.dtor_y))] = new Rectangle(new Rectangle_Rectangle((b).dtor_labe, b.dtor_x, b.dtor_y, (b.dtor_w), (b.dtor_h), false));
            (_this.rects)[(int)((a.dtor_x)), (int)((a.dtor_y))] = new Rectangle(new Rectangle_Rectangle((a).dtor_labe, a.dtor_x, a.dtor_y, (a.dtor_w), (((a).dtor_h) + ((b).dtor_h)), true));
            ret = (_this.rects)[(int)((a.dtor_x)), (int)((a.dtor_y))];
          } else {
            (_this.rects)[(int)((b.dtor_x)), (int)((b.dtor_y))] = new Rectangle(new Rectangle_Rectangle((b).dtor_labe, b.dtor_x, b.dtor_y, (a.dtor_w), (((b).dtor_h) + ((a).dtor_h)), true));
            (_this.rects)[(int)((a.dtor_x)), (int)((a.dtor_y))] = new Rectangle(new Rectangle_Rectangle((a).dtor_labe, a.dtor_x, a.dtor_y, (a.dtor_w), (a.dtor_h), false));
            ret = (_this.rects)[(int)((b.dtor_x)), (int)((b.dtor_y))];
          }
        }
      }
    }
    /// <summary>
    /// Performs at most one merge per call. optimized is false after a merge and true when the walk
    /// ran out of root rectangles without merging.
    /// </summary>
    public void improve(bool horizImprove, out bool optimized)
    {
      optimized = false;
      Couverture _this = this;
      System.Numerics.BigInteger _20_x = new System.Numerics.BigInteger();
      System.Numerics.BigInteger _21_y = System.Numerics.BigInteger.Zero;
      System.Numerics.BigInteger _22_i = System.Numerics.BigInteger.Zero;
      _20_x = (0);
      _21_y = (0);
      // The walk is limited to width × height steps.
      _22_i = (new BigInteger(((_this.rects).GetLength(0)))) * (new BigInteger(((_this.rects).GetLength(1))));
      Rectangle _23_r = new Rectangle();
      // The walk starts at cell (0,0) or, if that cell has been absorbed, at the first root after
      // it in the scan order.
      if ((((_this.rects)[(int)((_20_x)), (int)((_21_y))]).dtor_isRoot)) {
        _23_r = (_this.rects)[(int)((_20_x)), (int)((_21_y))];
      } else {
        Rectangle _out2;
        _this.nextRectangle((_this.rects)[(int)((_20_x)), (int)((_21_y))], horizImprove, out _out2);
        _23_r = _out2;
      }
      Rectangle _24_next;
      _24_next = new Rectangle();
      Rectangle _out3;
      _this.nextRectangle(_23_r, horizImprove, out _out3);
      _24_next = _out3;
      bool _25_mergeable = false;
      bool _out4;
      _this.canMerge(_23_r, _24_next, out _out4);
      _25_mergeable = _out4;
      // The walk advances through consecutive roots until a pair can merge, the successor is a
      // non-root sentinel, or the step limit is spent.
      while (((((!(_25_mergeable)) && ((_24_next).dtor_isRoot)) && ((_22_i) > (0))))) {
        _23_r = _24_next;
        Rectangle _out5;
        _this.nextRectangle(_23_r, horizImprove, out _out5);
        _24_next = _out5;
        bool _out6;
        _this.canMerge(_23_r, _24_next, out _out6);
        _25_mergeable = _out6;
        _22_i = (_22_i) - (1);
      }
      // The sentinels that nextRectangle returns are never roots, so a root successor here means
      // the loop stopped on a real pair.
      if ((_24_next).dtor_isRoot) {
        Rectangle _26_unused = new Rectangle();
        Rectangle _out7;
        // The pair may touch across a row or column end, so it merges along the side it shares.
        _this.merge(_23_r, _24_next, object.Equals(_23_r.dtor_y, _24_next.dtor_y), out _out7);
        _26_unused = _out7;
        optimized = false;
      } else {
        optimized = true;
      }
    }
    /// <summary>
    /// Finds the next root cell after r, using r's origin as the starting point. Horizontally it
    /// scans x within row y and then continues into the following rows. Vertically it scans y
    /// within column x and then continues into the following columns. When nothing is found it
    /// returns a labelled non-root sentinel at (0,0).
    /// </summary>
    public void nextRectangle(Rectangle r, bool horizImprove, out Rectangle ret)
    {
      ret = new Rectangle();
      Couverture _this = this;
      // An origin outside the grid skips the scan and yields the "rxyOutOfBounds" sentinel.
      if ((((((0) <= (r.dtor_y)) && ((r.dtor_y) < (new BigInteger(((_this.rects).GetLength(1)))))) && ((0) <= (r.dtor_x))) && ((r.dtor_x) < (new BigInteger(((_this.rects).GetLength(0))))))) {
        if (horizImprove) {
          System.Numerics.BigInteger _27_i = System.Numerics.BigInteger.Zero;
          // Example in a 3x2 grid with r at (2,0): i starts at 3, so row 0 is skipped. i is then
          // reset to 0 and the scan checks (0,1), (1,1) and (2,1) in that order.
          _27_i = (r.dtor_x) + (1);
          System.Numerics.BigInteger _28_j = System.Numerics.BigInteger.Zero;
          _28_j = r.dtor_y;
          bool _29_found = false;
          _29_found = false;
          while ((((_28_j) < (new BigInteger(((_this.rects).GetLength(1))))) && (!(_29_found)))) {
            while ((((_27_i) < (new BigInteger(((_this.rects).GetLength(0))))) && (!(_29_found)))) {
              if ((((_this.rects)[(int)((_27_i)), (int)((_28_j))]).dtor_isRoot)) {
                _29_found = true;
                ret = (_this.rects)[(int)((_27_i)), (int)((_28_j))];
              }
              _27_i = (_27_i) + (1);
            }
            // Only the first row is scanned from r.x + 1. Every later row starts from x = 0.
            _27_i = 0;
            _28_j = (_28_j) + (1);
          }
          // The "endOfCouv" sentinel has isRoot false, which is what ends the walk in improve.
          if (!(_29_found)) {
            Rectangle _30_endRect = new Rectangle();
            _30_endRect = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("endOfCouv"), 0, 0, (1), (1), false));
            ret = _30_endRect;
          }
        } else {
          System.Numerics.BigInteger _31_i = System.Numerics.BigInteger.Zero;
          _31_i = r.dtor_x;
          System.Numerics.BigInteger _32_j = System.Numerics.BigInteger.Zero;
          // This mirrors the horizontal scan with the axes swapped: only the first column starts
          // from r.y + 1, and later columns start from y = 0.
          _32_j = (r.dtor_y) + (1);
          bool _33_found = false;
          _33_found = false;
          while ((((_31_i) < (new BigInteger(((_this.rects).GetLength(0))))) && (!(_33_found)))) {
            while ((((_32_j) < (new BigInteger(((_this.rects).GetLength(1))))) && (!(_33_found)))) {
              if ((((_this.rects)[(int)((_31_i)), (int)((_32_j))]).dtor_isRoot)) {
                _33_found = true;
                ret = (_this.rects)[(int)((_31_i)), (int)((_32_j))];
              }
              _32_j = (_32_j) + (1);
            }
            _32_j = 0;
            _31_i = (_31_i) + (1);
          }
          if (!(_33_found)) {
            Rectangle _34_endRect = new Rectangle();
            _34_endRect = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("endOfCouv"), 0, 0, (1), (1), false));
            ret = _34_endRect;
          }
        }
      } else {
        Rectangle _35_outOfCouv = new Rectangle();
        _35_outOfCouv = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("rxyOutOfBounds"), 0, 0, (1), (1), false));
        ret = _35_outOfCouv;
      }
    }
    /// <summary>
    /// Writes x, y, w, h, label and isRoot separated by commas with no trailing newline, so callers
    /// add their own separators.
    /// </summary>
    public void toString(Rectangle r)
    {
      Couverture _this = this;
      System.Console.Write((object)(r.dtor_x));
      System.Console.Write((object)(Dafny.Sequence<char>.FromString(",")));
      System.Console.Write((object)(r.dtor_y));
      System.Console.Write((object)(Dafny.Sequence<char>.FromString(",")));
      System.Console.Write((object)(r.dtor_w));
      System.Console.Write((object)(Dafny.Sequence<char>.FromString(",")));
      System.Console.Write((object)(r.dtor_h));
      System.Console.Write((object)(Dafny.Sequence<char>.FromString(",")));
      System.Console.Write((object)((r).dtor_labe));
      System.Console.Write((object)(Dafny.Sequence<char>.FromString(",")));
      System.Console.Write((object)(r.dtor_isRoot));
    }
    /// <summary>
    /// Prints one line per row y. Each line lists the cells in x order, separated by spaces, and
    /// includes both root and absorbed cells.
    /// </summary>
    public void dump()
    {
      Couverture _this = this;
      System.Console.Write((object)(Dafny.Sequence<char>.FromString("\n")));
      System.Numerics.BigInteger _36_j = System.Numerics.BigInteger.Zero;
      _36_j = 0;
      while ((_36_j) < (new BigInteger(((_this.rects).GetLength(1))))) {
        System.Numerics.BigInteger _37_i = System.Numerics.BigInteger.Zero;
        _37_i = 0;
        while ((_37_i) < (new BigInteger(((_this.rects).GetLength(0))))) {
          if ((_37_i) > (0)) {
            System.Console.Write((object)(Dafny.Sequence<char>.FromString(" ")));
          }
          _this.toString((_this.rects)[(int)((_37_i)), (int)((_36_j))]);
          _37_i = (_37_i) + (1);
        }
        System.Console.Write((object)(Dafny.Sequence<char>.FromString("\n")));
        _36_j = (_36_j) + (1);
      }
    }
  }
  public abstract class Base_Rectangle {
    protected Base_Rectangle() {
    }
  }
  /// <summary>
  /// This is the single payload case of Rectangle and is immutable. Changing a rectangle means
  /// storing a new instance in its grid cell.
  /// </summary>
  public class Rectangle_Rectangle : Base_Rectangle {
    public readonly Dafny.Sequence<char> labe;
    public readonly System.Numerics.BigInteger x;
    public readonly System.Numerics.BigInteger y;
    public readonly System.Numerics.BigInteger w;
    public readonly System.Numerics.BigInteger h;
    public readonly bool isRoot;
    public Rectangle_Rectangle(Dafny.Sequence<char> labe, System.Numerics.BigInteger x, System.Numerics.BigInteger y, System.Numerics.BigInteger w, System.Numerics.BigInteger h, bool isRoot) : base() {
      this.labe = labe;
      this.x = x;
      this.y = y;
      this.w = w;
      this.h = h;
      this.isRoot = isRoot;
    }
    /// <summary>
    /// Two payloads are equal only when all six fields match, including the label and isRoot.
    /// </summary>
    public override bool Equals(object other) {
      var oth = other as global::__default.Rectangle_Rectangle;
      return oth != null && this.labe.Equals(oth.labe) && this.x.Equals(oth.x) && this.y.Equals(oth.y) && this.w.Equals(oth.w) && this.h.Equals(oth.h) && this.isRoot.Equals(oth.isRoot);
    }
    /// <summary>
    /// Uses the same multiply-by-33 mixing as the tuple payload across all six fields, so any
    /// change in a field, including isRoot, normally changes the hash.
    /// </summary>
    public override int GetHashCode() {
      ulong hash = 5381;
      hash = ((hash << 5) + hash) + 0;
      hash = ((hash << 5) + hash) + ((ulong)this.labe.GetHashCode());
      hash = ((hash << 5) + hash) + ((ulong)this.x.GetHashCode());
      hash = ((hash << 5) + hash) + ((ulong)this.y.GetHashCode());
      hash = ((hash << 5) + hash) + ((ulong)this.w.GetHashCode());
      hash = ((hash << 5) + hash) + ((ulong)this.h.GetHashCode());
      hash = ((hash << 5) + hash) + ((ulong)this.isRoot.GetHashCode());
      return (int) hash;
    }
    public override string ToString() {
      string s = "Rectangle.Rectangle";
      s += "(";
      s += this.labe.ToString();
      s += ", ";
      s += this.x.ToString();
      s += ", ";
      s += this.y.ToString();
      s += ", ";
      s += this.w.ToString();
      s += ", ";
      s += this.h.ToString();
      s += ", ";
      s += this.isRoot.ToString();
      s += ")";
      return s;
    }
  }

  /// <summary>
  /// A default Rectangle, such as one made with new Rectangle(), has a null _d and reads as the
  /// shared Default payload: empty label, zero coordinates and size, and isRoot false.
  /// </summary>
  public struct Rectangle {
    Base_Rectangle _d;
    public Rectangle(Base_Rectangle d) {
      _d = d;
    }
    /// <summary>
    /// _d is filled lazily on first access.
    /// </summary>
    public Base_Rectangle _D {
      get {
        if (_d == null) {
          _d = Default;
        }
        return _d;
      }
    }
    private static global::__default.Base_Rectangle theDefault;
    public static global::__default.Base_Rectangle Default {
      get {
        if (theDefault == null) {
          theDefault = new global::__default.Rectangle_Rectangle(Dafny.Sequence<char>.Empty, BigInteger.Zero, BigInteger.Zero, BigInteger.Zero, BigInteger.Zero, false);
        }
        return theDefault;
      }
    }
    public override bool Equals(object other) {
      return other is global::__default.Rectangle && this._D.Equals(((global::__default.Rectangle)other)._D);
    }
    public override int GetHashCode() {
      return this._D.GetHashCode();
    }
    public override string ToString() {
      return this._D.ToString();
    }
    public bool is_Rectangle { get {
      return this._D is Rectangle_Rectangle;
    } }
    /// <summary>
    /// Every dtor_ accessor casts _D to Rectangle_Rectangle. That cast succeeds for every Rectangle
    /// built in this code, including default ones.
    /// </summary>
    public Dafny.Sequence<char> dtor_labe {
      get {
        var d = this._D;
        return ((global::__default.Rectangle_Rectangle)d).labe;
      }
    }
    public BigInteger dtor_x {
      get {
        var d = this._D;
        return ((global::__default.Rectangle_Rectangle)d).x;
      }
    }
    public BigInteger dtor_y {
      get {
        var d = this._D;
        return ((global::__default.Rectangle_Rectangle)d).y;
      }
    }
    public BigInteger dtor_w {
      get {
        var d = this._D;
        return ((global::__default.Rectangle_Rectangle)d).w;
      }
    }
    public BigInteger dtor_h {
      get {
        var d = this._D;
        return ((global::__default.Rectangle_Rectangle)d).h;
      }
    }
    public bool dtor_isRoot {
      get {
        var d = this._D;
        return ((global::__default.Rectangle_Rectangle)d).isRoot;
      }
    }
  }
} // end of namespace __default

/*
 * Builds four small arrays of unit rectangles, wraps each in a Couverture and passes it to Test,
 * which calls optimize on it. A newline is written after each of the first three cases. Each case
 * must be set up in a fixed order: create the object, call __ctor with the array, then run Test.
 * The helpers okRect and absRect check a rectangle's numbers and turn them into a sequence.
 */
using System;
using System.Numerics;
namespace Dafny {
  using Set = Set<object>;
  using Seq = Sequence<object>;
}

namespace __default {
  public class __default
  {
    /// <summary>
    /// True only when both corner coordinates are at least 0 and both sides are at least 1. For
    /// example, x=0, y=1, w=1, h=1 gives true, while w=0 gives false.
    /// </summary>
    public static bool okRect(Rectangle r) {
      return ((((new BigInteger(0)) <= ((r).dtor_x)) && ((new BigInteger(0)) <= ((r).dtor_y))) && ((new BigInteger(1)) <= ((r).dtor_w))) && ((new BigInteger(1)) <= ((r).dtor_h));
    }
    /// <summary>
    /// Lists the fields in the order x, y, w, h. For example, rectangle "two" of the first case
    /// becomes [0, 1, 1, 1].
    /// </summary>
    public static Dafny.Sequence<BigInteger> absRect(Rectangle r) {
      return Dafny.Sequence<BigInteger>.FromElements((r).dtor_x, (r).dtor_y, (r).dtor_w, (r).dtor_h);
    }
    /// <summary>
    /// Only c is used here. Any output comes from optimize.
    /// </summary>
    public static void Test(Couverture c, Rectangle[] g)
      {
        c.optimize();
      }
    public static void Main()
    {
      // The four unit cells (0,0), (0,1), (1,0) and (1,1) make a 2 by 2 square. They are listed by
      // column: x stays fixed while y goes up.
      Rectangle[] square = new Rectangle[4];
      square[0] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("one"), new BigInteger(0), new BigInteger(0), new BigInteger(1), new BigInteger(1), true));
      square[1] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("two"), new BigInteger(0), new BigInteger(1), new BigInteger(1), new BigInteger(1), true));
      square[2] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("three"), new BigInteger(1), new BigInteger(0), new BigInteger(1), new BigInteger(1), true));
      square[3] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("four"), new BigInteger(1), new BigInteger(1), new BigInteger(1), new BigInteger(1), true));
      // __ctor runs on the fresh object before Test, so optimize works on a cover built from this
      // array.
      Couverture squareCover = new Couverture();
      squareCover.__ctor(square);
      Test(squareCover, square);
      System.Console.Write(Dafny.Sequence<char>.FromString("\n"));

      // The same four cells as the square, but listed by row: y stays fixed while x goes up. The
      // cover is therefore fed the same area in a different order.
      Rectangle[] rowFirst = new Rectangle[4];
      rowFirst[0] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("one"), new BigInteger(0), new BigInteger(0), new BigInteger(1), new BigInteger(1), true));
      rowFirst[1] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("two"), new BigInteger(1), new BigInteger(0), new BigInteger(1), new BigInteger(1), true));
      rowFirst[2] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("tree"), new BigInteger(0), new BigInteger(1), new BigInteger(1), new BigInteger(1), true));
      rowFirst[3] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("four"), new BigInteger(1), new BigInteger(1), new BigInteger(1), new BigInteger(1), true));
      Couverture rowFirstCover = new Couverture();
      rowFirstCover.__ctor(rowFirst);
      Test(rowFirstCover, rowFirst);
      System.Console.Write(Dafny.Sequence<char>.FromString("\n"));

      // The eight unit cells of a 3 by 3 grid, laid out row by row, with (2,2) left out. The
      // covered area is therefore not a full rectangle.
      Rectangle[] grid = new Rectangle[8];
      grid[0] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("one"), new BigInteger(0), new BigInteger(0), new BigInteger(1), new BigInteger(1), true));
      grid[1] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("two"), new BigInteger(1), new BigInteger(0), new BigInteger(1), new BigInteger(1), true));
      grid[2] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("tree"), new BigInteger(2), new BigInteger(0), new BigInteger(1), new BigInteger(1), true));
      grid[3] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("four"), new BigInteger(0), new BigInteger(1), new BigInteger(1), new BigInteger(1), true));
      grid[4] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("five"), new BigInteger(1), new BigInteger(1), new BigInteger(1), new BigInteger(1), true));
      grid[5] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("six"), new BigInteger(2), new BigInteger(1), new BigInteger(1), new BigInteger(1), true));
      grid[6] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("seven"), new BigInteger(0), new BigInteger(2), new BigInteger(1), new BigInteger(1), true));
      grid[7] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("eight"), new BigInteger(1), new BigInteger(2), new BigInteger(1), new BigInteger(1), true));
      Couverture gridCover = new Couverture();
      gridCover.__ctor(grid);
      Test(gridCover, grid);
      System.Console.Write(Dafny.Sequence<char>.FromString("\n"));

      // Two unit cells, (0,0) and (1,1), that touch only at a corner and share no side.
      Rectangle[] diagonal = new Rectangle[2];
      diagonal[0] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("one"), new BigInteger(0), new BigInteger(0), new BigInteger(1), new BigInteger(1), true));
      diagonal[1] = new Rectangle(new Rectangle_Rectangle(Dafny.Sequence<char>.FromString("four"), new BigInteger(1), new BigInteger(1), new BigInteger(1), new BigInteger(1), true));
      Couverture diagonalCover = new Couverture();
      diagonalCover.__ctor(diagonal);
      Test(diagonalCover, diagonal);
    }
  }
} // end of namespace __default

/*
 * Exercises a grid cover of rectangles. A Couverture constructor places each rectangle at its
 * origin cell, fills the other cells with non-root placeholders and prints every cell; optimize
 * then merges neighbouring roots into larger ones. Separate tests cover the single-rectangle and
 * whole-grid checks, Rectangle value equality, BigRational arithmetic and generic pairs. Several
 * tests swap the process-wide Console.Out through Cells.Capture, which is why parallel runs are
 * turned off.
 */
using System;
using System.IO;
using System.Numerics;
using Dafny;
using Xunit;
using _System;
using __default;

// Building a cover writes to the console, so tests that capture it must not run beside others.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rasterization.Tests {
  static class Cells {
    /// <summary>
    /// Input rectangles default to isRoot true; expected placeholders and absorbed cells pass
    /// false, because equality compares that flag too.
    /// </summary>
    public static Rectangle R(string labe, int x, int y, int w, int h, bool isRoot = true) {
      return new Rectangle(new Rectangle_Rectangle(Sequence<char>.FromString(labe), x, y, w, h, isRoot));
    }
    /// <summary>
    /// The finally restores the saved writer even when run throws, so a failing test cannot leave
    /// later tests writing into its StringWriter.
    /// </summary>
    public static string Capture(Action run) {
      var saved = Console.Out;
      var writer = new StringWriter();
      Console.SetOut(writer);
      try {
        run();
      } finally {
        Console.SetOut(saved);
      }
      return writer.ToString();
    }
    /// <summary>
    /// The grid is built by __ctor rather than by new, and its printed cells are discarded here.
    /// </summary>
    public static Couverture Cover(params Rectangle[] r) {
      var c = new Couverture();
      Capture(() => c.__ctor(r));
      return c;
    }
  }

  public class ProgramTests {
    [Fact]
    public void MainPrintsTheFourCoversCellByCell() {
      // Main prints four covers separated by blank lines, one line per cell, so the counts 4, 4, 9
      // and 4 are cells per cover.
      string output = Cells.Capture(() => global::__default.__default.Main());
      // Trimming the final newline stops the last block from gaining an empty line.
      string[] blocks = output.TrimEnd('\n').Split("\n\n");
      Assert.Equal(new[] { 4, 4, 9, 4 }, Array.ConvertAll(blocks, b => b.Split('\n').Length));
      Assert.StartsWith("0,0,1,1,one,True,True,True\n", output);
      Assert.Contains("2,2,1,1,placeholder,False,True,True", blocks[2].Split('\n'));
    }
  }

  public class CoverTests {
    [Fact]
    public void BuildSizesTheGridToFarEdgesAndFillsPlaceholders() {
      // The grid is sized to the far edges: width is 2 + 1 = 3 from dot, height is 1 + 1 = 2, so 6
      // cells.
      Rectangle wide = Cells.R("wide", 0, 0, 2, 1), dot = Cells.R("dot", 2, 1, 1, 1);
      var c = new Couverture();
      string output = Cells.Capture(() => c.__ctor(new[] { wide, dot }));
      Assert.Equal(3, c.rects.GetLength(0));
      Assert.Equal(2, c.rects.GetLength(1));
      Assert.Equal(wide, c.rects[0, 0]);
      Assert.Equal(dot, c.rects[2, 1]);
      // Only the origin cell holds wide; the cell it spans still receives a placeholder.
      Assert.Equal(Cells.R("placeholder", 1, 0, 1, 1, false), c.rects[1, 0]);
      Assert.Equal(6, output.TrimEnd('\n').Split('\n').Length);
      Assert.Contains("0,0,2,1,wide,True,True,True\n", output);
    }

    [Fact]
    public void AnEmptyInputGivesAOneByOneGrid() {
      var c = Cells.Cover();
      Assert.Equal(1, c.rects.GetLength(0));
      Assert.Equal(1, c.rects.GetLength(1));
    }

    [Fact]
    public void DumpPrintsOneLinePerGridRow() {
      var c = Cells.Cover(Cells.R("wide", 0, 0, 2, 1), Cells.R("dot", 2, 1, 1, 1));
      // Each grid row is printed on one line with its cells separated by spaces, and the split
      // yields empty first and last entries, so the output both starts and ends with a newline.
      string[] lines = Cells.Capture(c.dump).Split('\n');
      Assert.Equal(new[] { "", "0,0,2,1,wide,True 1,0,1,1,placeholder,False 2,0,1,1,placeholder,False",
        "0,1,1,1,placeholder,False 1,1,1,1,placeholder,False 2,1,1,1,dot,True", "" }, lines);
    }
  }

  public class OptimizeTests {
    [Fact]
    public void ThreeSquaresInARowBecomeOneRoot() {
      // The merged root keeps a's label and origin and grows to width 3; the absorbed cells keep
      // their own coordinates but stop being roots.
      var c = Cells.Cover(Cells.R("a", 0, 0, 1, 1), Cells.R("b", 1, 0, 1, 1), Cells.R("c", 2, 0, 1, 1));
      c.optimize();
      Assert.Equal(Cells.R("a", 0, 0, 3, 1), c.rects[0, 0]);
      Assert.Equal(Cells.R("b", 1, 0, 1, 1, false), c.rects[1, 0]);
      Assert.Equal(Cells.R("c", 2, 0, 1, 1, false), c.rects[2, 0]);
    }

    [Fact]
    public void TheSquareFromMainBecomesOneRootTwoByTwo() {
      // The expected values mean rows merge first: one and three form a 2 by 1 root, two and four
      // do the same, and then one absorbs the widened two.
      var c = Cells.Cover(Cells.R("one", 0, 0, 1, 1), Cells.R("two", 0, 1, 1, 1), Cells.R("three", 1, 0, 1, 1), Cells.R("four", 1, 1, 1, 1));
      c.optimize();
      Assert.Equal(Cells.R("one", 0, 0, 2, 2), c.rects[0, 0]);
      Assert.Equal(Cells.R("two", 0, 1, 2, 1, false), c.rects[0, 1]);
    }

    [Fact]
    public void SquaresTouchingAtACornerStayTwoRoots() {
      // The two squares share only a corner, so neither changes.
      Rectangle one = Cells.R("one", 0, 0, 1, 1), four = Cells.R("four", 1, 1, 1, 1);
      var c = Cells.Cover(one, four);
      c.optimize();
      Assert.Equal(one, c.rects[0, 0]);
      Assert.Equal(four, c.rects[1, 1]);
    }

    [Fact]
    public void CanMergeTakesSharedEdgesInEitherOrderButNotCorners() {
      // canMerge reads only its arguments, so an empty cover is enough to call it.
      var c = Cells.Cover();
      Rectangle a = Cells.R("a", 0, 0, 2, 1);
      bool ret;
      // Merging needs a full shared edge: right sits at x = 2 with a's height of 1, and below sits
      // at y = 1 with a's width of 2.
      c.canMerge(a, Cells.R("right", 2, 0, 1, 1), out ret);
      Assert.True(ret);
      c.canMerge(a, Cells.R("below", 0, 1, 2, 3), out ret);
      Assert.True(ret);
      c.canMerge(Cells.R("b", 1, 5, 1, 1), Cells.R("left", 0, 5, 1, 1), out ret);
      Assert.True(ret);
      c.canMerge(Cells.R("below", 0, 1, 2, 3), a, out ret);
      Assert.True(ret);
      // The corner shares only a point with a, and narrower has width 1 against a's 2, so neither
      // merges.
      c.canMerge(a, Cells.R("corner", 2, 1, 1, 1), out ret);
      Assert.False(ret);
      c.canMerge(a, Cells.R("narrower", 0, 1, 1, 1), out ret);
      Assert.False(ret);
    }

    [Fact]
    public void NextRectangleEndsWithSentinels() {
      // From the first root, both walk directions reach the only other root at (1,1), since the
      // remaining cells hold placeholders.
      var c = Cells.Cover(Cells.R("a", 0, 0, 1, 1), Cells.R("b", 1, 1, 1, 1));
      Rectangle ret;
      c.nextRectangle(c.rects[0, 0], true, out ret);
      Assert.Equal(c.rects[1, 1], ret);
      c.nextRectangle(c.rects[0, 0], false, out ret);
      Assert.Equal(c.rects[1, 1], ret);
      // Walking past the last root returns a non-root endOfCouv rectangle, and a start outside the
      // grid returns rxyOutOfBounds.
      c.nextRectangle(c.rects[1, 1], true, out ret);
      Assert.Equal(Cells.R("endOfCouv", 0, 0, 1, 1, false), ret);
      c.nextRectangle(Cells.R("far", 2, 0, 1, 1), false, out ret);
      Assert.Equal(Cells.R("rxyOutOfBounds", 0, 0, 1, 1, false), ret);
    }

    [Fact]
    public void MergeWithAnOriginOutsideTheGridWritesNothing() {
      Rectangle a = Cells.R("a", 0, 0, 1, 1), b = Cells.R("b", 1, 0, 1, 1);
      var c = Cells.Cover(a, b);
      Rectangle ret;
      // Origins at x = 2 on a width-2 grid, or at x = -1, return the default Rectangle and leave
      // both cells untouched.
      c.merge(a, Cells.R("out", 2, 0, 1, 1), true, out ret);
      Assert.Equal(new Rectangle(), ret);
      c.merge(Cells.R("neg", -1, 0, 1, 1), b, true, out ret);
      Assert.Equal(new Rectangle(), ret);
      Assert.Equal(a, c.rects[0, 0]);
      Assert.Equal(b, c.rects[1, 0]);
    }
  }

  public class CheckTests {
    [Fact]
    public void OkRectRejectsAZeroWidth() {
      Assert.True(global::__default.__default.okRect(Cells.R("unit", 0, 0, 1, 1)));
      Assert.False(global::__default.__default.okRect(Cells.R("thin", 0, 0, 0, 1)));
    }

    [Fact]
    public void RectInCoverLooksAtTheOriginOnly() {
      var c = Cells.Cover();
      // The array of default entries supplies only the bounds 2 by 2.
      var cover = new Rectangle[2, 2];
      // Only the origin is tested against the bounds, so a 5 by 5 rectangle at (1,1) passes while
      // (2,0) and (0,-1) fail.
      Assert.True(c.rectInCover(cover, Cells.R("spills", 1, 1, 5, 5)));
      Assert.False(c.rectInCover(cover, Cells.R("past", 2, 0, 1, 1)));
      Assert.False(c.rectInCover(cover, Cells.R("before", 0, -1, 1, 1)));
    }

    [Fact]
    public void OkRectsChecksEveryCell() {
      // flat has height 0, so one bad cell makes the whole grid fail.
      var flat = Cells.Cover(Cells.R("big", 0, 0, 2, 2), Cells.R("flat", 1, 1, 1, 0));
      Assert.False(flat.okRects(flat.rects));
      var good = Cells.Cover(Cells.R("big", 0, 0, 2, 2));
      Assert.True(good.okRects(good.rects));
    }

    [Fact]
    public void RectsInCoverChecksEveryCell() {
      var c = Cells.Cover(Cells.R("a", 0, 0, 1, 1), Cells.R("b", 1, 1, 1, 1));
      Assert.True(c.rectsInCover(c.rects));
      // Replacing a cell with a rectangle whose origin lies outside the grid fails the check.
      c.rects[1, 1] = Cells.R("far", 5, 5, 1, 1);
      Assert.False(c.rectsInCover(c.rects));
    }
  }

  public class RectangleValueTests {
    [Fact]
    public void AbsRectDropsTheLabel() {
      // absRect keeps only x, y, w and h as a sequence, so label and isRoot no longer affect
      // equality.
      Assert.Equal(global::__default.__default.absRect(Cells.R("one", 1, 0, 1, 1)), global::__default.__default.absRect(Cells.R("two", 1, 0, 1, 1, false)));
      Assert.Equal("[1, 0, 1, 1]", global::__default.__default.absRect(Cells.R("one", 1, 0, 1, 1)).ToString());
    }

    [Fact]
    public void EqualityCoversLabelAndIsRoot() {
      Rectangle r = Cells.R("a", 1, 0, 1, 1);
      Assert.Equal(Cells.R("a", 1, 0, 1, 1), r);
      Assert.Equal(Cells.R("a", 1, 0, 1, 1).GetHashCode(), r.GetHashCode());
      Assert.NotEqual(Cells.R("b", 1, 0, 1, 1), r);
      Assert.NotEqual(Cells.R("a", 1, 0, 1, 1, false), r);
      Assert.Equal("Rectangle.Rectangle(a, 1, 0, 1, 1, True)", r.ToString());
    }
  }

  public class BigRationalTests {
    /// <summary>
    /// Builds n/d as a BigRational.
    /// </summary>
    static BigRational Q(int n, int d) {
      return new BigRational(n, d);
    }

    [Fact]
    public void ArithmeticAndComparisonGoByValue() {
      // 1/4 + 1/6 = 3/12 + 2/12 = 5/12. Equality and hashing go by value, so 1/2 and 2/4 also
      // match.
      Assert.True(Q(1, 4) + Q(1, 6) == Q(5, 12));
      Assert.True(Q(1, 2) == Q(2, 4));
      Assert.True(Q(1, 2).Equals(Q(2, 4)));
      Assert.Equal(Q(1, 2).GetHashCode(), Q(2, 4).GetHashCode());
      Assert.True(Q(1, 3) - Q(1, 2) < BigRational.ZERO);
      Assert.True(Q(2, 3) * Q(3, 4) == Q(1, 2));
      Assert.True(Q(2, 3) > Q(3, 5));
    }

    [Fact]
    public void DividingByANegativeKeepsTheSign() {
      // 1/2 divided by -1/4 is -2, so the sign must come out negative.
      BigRational q = Q(1, 2) / Q(-1, 4);
      Assert.True(q == new BigRational(-2));
      Assert.True(q < BigRational.ZERO);
    }

    [Fact]
    public void ToBigIntegerIsTheFloor() {
      // The conversion floors: -7/2 = -3.5 gives -4, not the truncated -3.
      Assert.Equal(new BigInteger(-4), Q(-7, 2).ToBigInteger());
      Assert.Equal(new BigInteger(3), Q(7, 2).ToBigInteger());
      Assert.Equal("(3.0 / 4.0)", Q(3, 4).ToString());
    }
  }

  public class PairTests {
    [Fact]
    public void PairsCompareAndPrintByValue() {
      // Pairs compare, hash and print by their two components.
      var p = new __tuple_h2<int, string>(new __tuple_h2____hMake2<int, string>(1, "a"));
      Assert.Equal(new __tuple_h2<int, string>(new __tuple_h2____hMake2<int, string>(1, "a")), p);
      Assert.NotEqual(new __tuple_h2<int, string>(new __tuple_h2____hMake2<int, string>(1, "b")), p);
      Assert.Equal(new __tuple_h2<int, string>(new __tuple_h2____hMake2<int, string>(1, "a")).GetHashCode(), p.GetHashCode());
      Assert.Equal("(1, a)", p.ToString());
    }

    [Fact]
    public void TheDefaultPairIsSharedAndHoldsDefaults() {
      // A default-valued pair resolves to the shared Default instance, whose components are the
      // type defaults.
      var d = default(__tuple_h2<int, int>);
      Assert.Same(__tuple_h2<int, int>.Default, d._D);
      Assert.Equal(0, d.dtor__0);
      Assert.Equal("(0, 0)", d.ToString());
    }
  }
}

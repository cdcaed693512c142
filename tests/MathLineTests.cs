/*
 * Tests for grouping recognised ink symbols into lines. Box makes one diagonal stroke whose
 * bounding box is the given rectangle. Rec wraps that stroke in a Recognition, and Sym wraps the
 * Recognition in a NoModSym. Each fact feeds symbols to Line.Uses or to a symbol's parts, then
 * checks acceptance, Print output, bounds, or a Reparse1Exception. xUnit builds a new class
 * instance per fact, so the Ink and detector are fresh each time.
 */
using System.Drawing;
using aldeTec.CharRecognizer;
using aldeTec.MathRecognizer;
using Microsoft.Ink;
using Xunit;

public class MathLineTests
{
    /// <summary>
    /// Every stroke in these tests is created by this Ink.
    /// </summary>
    readonly Ink ink = new Ink();
    readonly FeaturePointDetector detector = new FeaturePointDetector();

    Strokes Box(int left, int top, int right, int bottom)
    {
        Strokes strokes = ink.CreateStrokes();
        strokes.Add(ink.CreateStroke(new[] { new Point(left, top), new Point(right, bottom) }));
        return strokes;
    }
    // The x-height is the top of the strokes and the baseline their bottom.
    Recognition Rec(string alt, int left, int top, int right, int bottom)
    {
        // Recognition takes the baseline before the x-height, hence bottom is passed before top.
        return new Recognition(Box(left, top, right, bottom), alt, bottom, top, false);
    }
    NoModSym Sym(string alt, int left, int top, int right, int bottom)
    {
        return new NoModSym(detector, Rec(alt, left, top, right, bottom));
    }

    [Fact]
    public void LevelSymbolsFormOneLine()
    {
        Line line = new Line();
        Assert.True(line.Uses(Sym("x", 0, 0, 10, 10), false, true));
        Assert.True(line.Uses(Sym("y", 15, 0, 25, 10), false, true));
        // z lies about 100 units below x and y, so the line rejects it.
        Assert.False(line.Uses(Sym("z", 30, 100, 40, 110), false, true));
        Assert.Equal("xy", line.Print());
    }

    [Fact]
    public void RootTakesASymbolUnderItButNotOneStickingOut()
    {
        Line line = new Line();
        line.Uses(new RootSym(detector, Rec("\u221a", 0, 0, 50, 40)), false, true);
        // x at 10..30 fits inside the root's box of 0..50 by 0..40, so it goes under the root.
        Assert.True(line.Uses(Sym("x", 10, 10, 30, 30), false, true));
        Assert.Equal("sqrt[x]", line.Print());

        Line other = new Line();
        other.Uses(new RootSym(detector, Rec("\u221a", 0, 0, 50, 40)), false, true);
        // z spans 40..60 and so sticks past the root's right edge at 50; it follows the empty root
        // instead.
        Assert.True(other.Uses(Sym("z", 40, 10, 60, 30), false, true));
        Assert.Equal("sqrt[]z", other.Print());
    }

    [Fact]
    public void LevelMinusAndPlusAreReadAgainAsPlusMinus()
    {
        Line line = new Line();
        // The minus lies just below the plus and overlaps it horizontally.
        NoModSym minus = Sym("\u2212", 0, 22, 20, 24), plus = Sym("+", 2, 0, 18, 20);
        line.Uses(minus, false, true);
        // Adding the plus makes the line ask for a reparse instead of accepting it.
        Assert.Throws<Reparse1Exception>(() => line.Uses(plus, false, true));

        Recognition rec = detector.Classification(plus.r.strokes[0]);
        // After the reparse, both strokes map to one shared Recognition holding two strokes.
        Assert.Same(rec, detector.Classification(minus.r.strokes[0]));
        Assert.Equal(2, rec.strokes.Count);
        Line again = new Line();
        Assert.True(again.Uses(new NoModSym(detector, rec), false, true));
        Assert.Equal("+/-", again.Print());
    }

    [Fact]
    public void EntryAndBaseLineBounds()
    {
        Line paren = new Line();
        paren.Uses(Sym("(", 0, 0, 10, 50), false, true);
        // The paren covers x 0..10, but its entry area spans x -15..25 over the same height.
        Assert.Equal(new Rectangle(-15, 0, 40, 50), paren.EntryBounds());

        Line wide = new Line();
        wide.Uses(Sym("a", 0, 0, 30, 20), false, true);
        wide.Uses(Sym("b", 35, 0, 65, 20), false, true);
        // With no paren, the entry bounds are just the line's bounds.
        Assert.Equal(wide.Bounds(), wide.EntryBounds());

        Line dots = new Line();
        // The ellipsis strokes sit at y 18..20, but its x-height is 5.
        dots.Uses(new NoModSym(detector, new Recognition(Box(0, 18, 20, 20), "\u2026", 20, 5, false)), false, true);
        dots.Uses(Sym("x", 25, 10, 35, 20), false, true);
        // The top comes from the ellipsis x-height of 5, not from its stroke top of 18.
        Assert.Equal(Rectangle.FromLTRB(0, 5, 35, 20), dots.BaseLineBounds());
    }

    [Fact]
    public void SymbolsPrintTheirParts()
    {
        DivSym div = new DivSym(detector, Rec("\u2212", 0, 20, 40, 22));
        div.Super.Uses(Sym("x", 10, 0, 20, 15), false, true);
        div.Sub.Uses(Sym("2", 10, 25, 20, 40), false, true);
        Assert.Equal("[x]DIV[2]", div.Print());

        ParenSym paren = new ParenSym(detector, Rec("(", 0, 0, 10, 50));
        Line entry = new Line();
        entry.Uses(Sym("y", 15, 10, 25, 30), false, true);
        paren.rows.Add(new System.Collections.Generic.List<Line> { entry });
        Assert.Equal("([0,0]:y ", paren.Print());

        IntSym integral = new IntSym(detector, Rec("\u222b", 0, 0, 10, 50));
        integral.Super.Uses(Sym("1", 12, 0, 16, 8), false, true);
        integral.Sub.Uses(Sym("0", 2, 52, 6, 60), false, true);
        integral.Integrand.Uses(Sym("x", 20, 20, 30, 30), false, true);
        Assert.Equal("\u222b^[1]_[0]x", integral.Print());

        NoModSym letter = Sym("x", 0, 10, 10, 20);
        letter.Super.Uses(Sym("2", 11, 0, 15, 8), false, true);
        letter.Sub.Uses(Sym("i", 11, 18, 15, 26), false, true);
        // The superscript prints as "^ ( ... )" and the subscript as "_[...]".
        Assert.Equal("x ^ ( 2 ) _[i]", letter.Print());
    }

    [Fact]
    public void OffsetMovesStrokesWithTheSuperscript()
    {
        NoModSym letter = Sym("x", 0, 10, 10, 20), power = Sym("2", 11, 0, 15, 8);
        letter.Super.Uses(power, false, true);
        // The letter moves from 0,10,10,20 to 5,17,15,27, and the superscript from 11,0,15,8 to
        // 16,7,20,15, so Offset carries the parts along.
        letter.Offset(5, 7);
        Assert.Equal(Rectangle.FromLTRB(5, 17, 15, 27), letter.r.strokes.GetBoundingBox());
        Assert.Equal(letter.r.strokes.GetBoundingBox(), letter.StrokeBounds);
        Assert.Equal(Rectangle.FromLTRB(16, 7, 20, 15), power.r.strokes.GetBoundingBox());
    }
}

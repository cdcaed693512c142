/*
 * Tests for the expression layer. The helpers build ExprFS trees from letters, integers and
 * composites headed by a well-known operator. Each fact checks one ExprTransform or ExprFS
 * behaviour against trees built the same way. Simplification is exercised by converting to Expr
 * with toexpr, running Engine.Simplify, and converting back with fromexpr. The facts share only
 * the static letter fields.
 */
using System;
using aldeTec.MathExpr;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Math;
using Xunit;

public class ExprTransformTests
{
    static readonly ExprFS x = L('x'), y = L('y'), a = L('a'), b = L('b'), c = L('c');

    static ExprFS L(char letter) { return ExprFS.LetterSymFS(letter, false); }
    static ExprFS N(int n) { return ExprFS.IntegerNumberFS(n, false); }
    /// <summary>
    /// Builds a composite with the operator as head and args as an F# list; kept is the grouping
    /// flag, which affects both equality and flattening.
    /// </summary>
    static ExprFS Op(WKSID op, bool kept, params ExprFS[] args)
    {
        return ExprFS.CompositeExprFS(ExprFS.WellKnownSymFS(op), ListModule.OfArray(args), kept);
    }
    static FSharpList<ExprFS> List(params ExprFS[] terms) { return ListModule.OfArray(terms); }

    [Fact]
    public void CompareToEqualsAndHashAgree()
    {
        // kept differs from sum only in its grouping flag.
        ExprFS sum = Op(WKSID.plus, false, x, N(2)), same = Op(WKSID.plus, false, x, N(2));
        ExprFS other = Op(WKSID.plus, false, x, N(3)), kept = Op(WKSID.plus, true, x, N(2));
        Assert.Equal(0, sum.CompareTo(same));
        Assert.True(sum.Equals(same));
        Assert.Equal(sum.GetHashCode(), same.GetHashCode());
        // The two sums differ only in their last integer, so the comparison must report opposite
        // signs in each direction.
        Assert.True(sum.CompareTo(other) < 0 && other.CompareTo(sum) > 0);
        Assert.False(sum.Equals(other));
        Assert.False(sum.Equals(kept));
        Assert.True(N(7).Equals(N(7)));
        Assert.Equal(N(7).GetHashCode(), N(7).GetHashCode());
        Assert.True(N(7).CompareTo(N(8)) < 0);
        // Cases sort by tag: composite, double, integer, rational, ..., letter.
        Assert.True(sum.CompareTo(ExprFS.DoubleNumberFS(0, false)) < 0);
        // A double 9 sorts before an integer 1, so the case tag outranks the numeric value.
        Assert.True(ExprFS.DoubleNumberFS(9, false).CompareTo(N(1)) < 0);
        Assert.True(N(9).CompareTo(ExprFS.RationalNumberFS(new BigRat(1, 2), false)) < 0);
        Assert.True(N(9).CompareTo(a) < 0);
    }

    [Fact]
    public void FlatSplicesNestedTermsButKeepsGroupedOnes()
    {
        // (a+b)+c with neither sum kept splices to the flat list [a, b, c].
        Assert.Equal(new[] { a, b, c }, ExprTransform.flat(List(Op(WKSID.plus, false, Op(WKSID.plus, false, a, b), c))));
        ExprFS grouped = Op(WKSID.plus, true, a, b);
        // A kept inner sum is not spliced and stays as one term.
        Assert.Equal(new[] { grouped, c }, ExprTransform.flat(List(Op(WKSID.plus, false, grouped, c))));
    }

    [Fact]
    public void DeepContainmentFindsNestedTermsAndTopLevelDoesNot()
    {
        // e is x/2 + 1, so x sits only inside the quotient.
        ExprFS e = Op(WKSID.plus, false, ExprTransform.divide(x, N(2)), N(1));
        Assert.True(ExprTransform.containsDeep(e, x));
        Assert.False(ExprTransform.containsAtTop(e, x));
        // An unkept nested sum is looked through, so x in (x+1)+2 counts as top level.
        Assert.True(ExprTransform.containsAtTop(Op(WKSID.plus, false, Op(WKSID.plus, false, x, N(1)), N(2)), x));
        Assert.False(ExprTransform.containsDeep(e, y));
    }

    [Fact]
    public void TermsContainingKeepsTheTermsThatHoldX()
    {
        ExprFS twoX = Op(WKSID.times, false, N(2), x);
        // Input order is preserved: 2x and x hold x, while y and 4 are dropped.
        Assert.Equal(new[] { twoX, x }, ExprTransform.termsContaining(List(twoX, y, x, N(4)), x));
    }

    [Fact]
    public void DividingTermsByAFactorSimplifies()
    {
        var divided = ExprTransform.divideTerms(List(Op(WKSID.times, false, N(6), x), Op(WKSID.times, false, N(3), y), N(9)), N(3));
        // 6x/3 gives 2x, 3y/3 drops the unit coefficient to give y, and 9/3 gives 3.
        Assert.Equal(new[] { Op(WKSID.times, false, N(2), x), y, N(3) }, divided);
        // An integer quotient that does not divide evenly becomes the rational 1/2.
        Assert.Equal(new[] { ExprFS.RationalNumberFS(new BigRat(1, 2), false) }, ExprTransform.divideTerms(List(N(3)), N(6)));
        Assert.Equal(new[] { y }, ExprTransform.divideTerms(List(Op(WKSID.times, false, x, y)), x));
    }

    [Fact]
    public void SimplifyFoldsNumbersAndDropsIdentities()
    {
        Func<ExprFS, ExprFS> simplify = e => ExprTransform.fromexpr(Engine.Simplify(ExprTransform.toexpr(e)));
        Assert.Equal(N(0), simplify(Op(WKSID.times, false, N(0), x)));
        // The nested sum is spliced, 0 is dropped, and 1 and 2 fold into a trailing 3.
        Assert.Equal(Op(WKSID.plus, false, x, y, N(3)), simplify(Op(WKSID.plus, false, N(1), x, N(0), Op(WKSID.plus, false, y, N(2)))));
        // A double times an integer folds to the double 3.
        Assert.Equal(ExprFS.DoubleNumberFS(3, false), simplify(Op(WKSID.times, false, ExprFS.DoubleNumberFS(1.5, false), N(2))));
        Assert.Equal(N(1), simplify(ExprTransform.divide(x, x)));
        Assert.Equal(x, simplify(ExprTransform.divide(x, N(1))));
        Assert.Equal(ExprTransform.divide(x, y), simplify(ExprTransform.divide(x, y)));
        // Integer division by zero is not folded and raises instead.
        Assert.Throws<DivideByZeroException>(() => simplify(ExprTransform.divide(N(1), N(0))));
    }

    [Fact]
    public void RemoveFirstLeavesLaterEqualItems()
    {
        // Only the first x is removed, so [a, x, b, x] becomes [a, b, x].
        Assert.Equal(new[] { a, b, x }, ExprTransform.removeFirst(List(a, x, b, x), x));
    }

    [Fact]
    public void ExprRoundTripGivesBackEqualTrees()
    {
        // The kept flag, a subscript and a word symbol must all survive the round trip.
        ExprFS composite = Op(WKSID.times, true, N(2), ExprFS.SubscriptFS(x, N(1)), ExprFS.WordSymFS("sin", false));
        Assert.Equal(composite, ExprTransform.fromexpr(ExprTransform.toexpr(composite)));
        ExprFS matrix = ExprFS.ArrayExprFS(new[] { new[] { a, b }, new[] { c, N(4) } });
        Expr converted = ExprTransform.toexpr(matrix);
        // Elts is indexed [row, column], so [1, 0] is c, the first entry of the second row.
        Assert.Equal(c, ExprTransform.fromexpr(((ArrayExpr)converted).Elts[1, 0]));
        Assert.Equal(matrix, ExprTransform.fromexpr(converted));
    }
}

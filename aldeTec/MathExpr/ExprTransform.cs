using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static App.Rewrite.ExprRewriteHelpers;

namespace aldeTec.MathExpr {
    /// <summary>
    /// Converts between ExprFS and Expr, and joins the helpers of ExprRewriteHelpers into the
    /// rewrites: flattening, containment, and division of terms by a factor.
    /// </summary>
    public static class ExprTransform {
        /// <summary>
        /// Some (head, arguments, flag) for a composite, None for every other case.
        /// </summary>
        public static FSharpOption<Tuple<ExprFS, FSharpList<ExprFS>, bool>> nAryOp(ExprFS e) {
            if (!e.IsCompositeExprFS()) return null;
            return FSharpOption<Tuple<ExprFS, FSharpList<ExprFS>, bool>>.Some(Tuple.Create(e.CompositeExprFS1, e.CompositeExprFS2, e.CompositeExprFS3));
        }
        /// <summary>
        /// Some () when the head is one of the n-ary operators plus and times.
        /// </summary>
        public static FSharpOption<Unit> nAry(ExprFS head) {
            bool nary = head.IsWellKnownSymFS() && (head.WellKnownSymFS1 == WKSID.plus || head.WellKnownSymFS1 == WKSID.times);
            return nary ? FSharpOption<Unit>.Some(null) : null;
        }
        public static ExprFS divide(ExprFS a, ExprFS b) {
            return ExprFS.CompositeExprFS(ExprFS.WellKnownSymFS(WKSID.divide), ListModule.OfArray(new ExprFS[] { a, b }), false);
        }
        /// <summary>
        /// The terms with every nested sum or product that is not kept whole spliced in.
        /// </summary>
        public static FSharpList<ExprFS> flat(FSharpList<ExprFS> terms) {
            return ListModule.Fold(new AppendTermsFolder(), FSharpList<ExprFS>.Empty, terms);
        }
        public static bool containsTop<T>(FSharpList<T> list, T x) { return ListModule.Exists(new EqualityPredicate<T>(x), list); }
        /// <summary>
        /// True when e is x or holds it at any depth.
        /// </summary>
        public static bool containsDeep(ExprFS e, ExprFS x) { return new ContainsSubtermCheck().Invoke(Tuple.Create(e, x)); }
        /// <summary>
        /// True when e is x or x is one of the flattened terms of the sum or product e.
        /// </summary>
        public static bool containsAtTop(ExprFS e, ExprFS x) { return new TopLevelContainsCheck().Invoke(Tuple.Create(e, x)); }
        public static FSharpList<ExprFS> termsContaining(FSharpList<ExprFS> terms, ExprFS x) {
            return ListModule.Filter(new ContainsExprPredicate(x, new ContainsSubtermCheck()), terms);
        }
        /// <summary>
        /// Each term divided by the factor and simplified.
        /// </summary>
        public static FSharpList<ExprFS> divideTerms(FSharpList<ExprFS> terms, ExprFS factor) {
            return ListModule.Map(new DivideByFactor(factor), terms);
        }
        public static FSharpList<T> removeFirst<T>(FSharpList<T> list, T x) {
            return ListModule.Filter(new FoundEqualityPredicate<T>(x, new FSharpRef<bool>(false)), list);
        }

        public static Expr toexpr(ExprFS e) {
            Expr r;
            bool flag = false;
            switch (e.Tag) {
                case ExprFS.tag_CompositeExprFS:
                    r = new CompositeExpr(toexpr(e.CompositeExprFS1), ArrayModule.Map(new ToExprConverter(), ListModule.ToArray(e.CompositeExprFS2)));
                    flag = e.CompositeExprFS3;
                    break;
                case ExprFS.tag_DoubleNumberFS: r = new DoubleNumber(e.DoubleNumberFS1); flag = e.DoubleNumberFS2; break;
                case ExprFS.tag_IntegerNumberFS: r = new IntegerNumber(e.IntegerNumberFS1); flag = e.IntegerNumberFS2; break;
                case ExprFS.tag_RationalNumberFS: r = new RationalNumber(e.RationalNumberFS1); flag = e.RationalNumberFS2; break;
                case ExprFS.tag_ArrayExprFS:
                    ExprFS[][] a = e.ArrayExprFS1;
                    // As wide as the longest row; a shorter row throws when its missing cells are read.
                    int cols = a.Length == 0 ? 0 : ArrayModule.Max(ArrayModule.Map(new ArrayLengthFunc(), a));
                    r = new ArrayExpr(Array2DModule.Initialize(a.Length, cols, new ExprGrid(a)));
                    break;
                case ExprFS.tag_LetterSymFS: r = new LetterSym(e.LetterSymFS1); flag = e.LetterSymFS2; break;
                case ExprFS.tag_WordSymFS: r = new WordSym(e.WordSymFS1); flag = e.WordSymFS2; break;
                case ExprFS.tag_WellKnownSymFS: r = new WellKnownSym(e.WellKnownSymFS1); break;
                case ExprFS.tag_SubscriptFS: r = new SubscriptExpr(toexpr(e.SubscriptFS1), toexpr(e.SubscriptFS2)); break;
                default: r = new ErrorMsgExpr(e.ErrorMsgExprFS1); break;
            }
            r.Parenthesized = flag;
            return r;
        }

        public static ExprFS fromexpr(Expr e) {
            bool p = e.Parenthesized;
            if (e is CompositeExpr c) return ExprFS.CompositeExprFS(fromexpr(c.Head), ListModule.OfArray(ArrayModule.Map(new FromExprConverter(), c.Args)), p);
            if (e is DoubleNumber d) return ExprFS.DoubleNumberFS(d.Num, p);
            if (e is IntegerNumber i) return ExprFS.IntegerNumberFS(i.Num, p);
            if (e is RationalNumber q) return ExprFS.RationalNumberFS(q.Num, p);
            if (e is LetterSym l) return ExprFS.LetterSymFS(l.Letter, p);
            if (e is WordSym w) return ExprFS.WordSymFS(w.Word, p);
            if (e is WellKnownSym k) return ExprFS.WellKnownSymFS(k.ID);
            if (e is SubscriptExpr s) return ExprFS.SubscriptFS(fromexpr(s.Base), fromexpr(s.Subscript));
            if (e is ArrayExpr a) {
                ExprFS[][] rows = new ExprFS[a.Elts.GetLength(0)][];
                for (int row = 0; row < rows.Length; row++) {
                    rows[row] = new ExprFS[a.Elts.GetLength(1)];
                    for (int col = 0; col < rows[row].Length; col++)
                        rows[row][col] = fromexpr(a.Elts[row, col]);
                }
                return ExprFS.ArrayExprFS(rows);
            }
            return ExprFS.ErrorMsgExprFS(((ErrorMsgExpr)e).Msg);
        }
    }
}

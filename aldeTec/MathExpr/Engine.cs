using System;
using System.Collections.Generic;

namespace aldeTec.MathExpr {
    /// <summary>
    /// Simplifies expressions, such as what dividing a term by a factor gives. Integers and
    /// rationals stay exact; any double in a fold makes the result a double.
    /// </summary>
    public static class Engine {
        public static Expr Simplify(Expr e) {
            CompositeExpr c = e as CompositeExpr;
            if (c == null) return e;
            Expr[] args = Array.ConvertAll(c.Args, Simplify);
            Expr r;
            if (HeadIs(c, WKSID.plus) || HeadIs(c, WKSID.times))
                r = Fold(((WellKnownSym)c.Head).ID, args);
            else if (HeadIs(c, WKSID.divide) && args.Length == 2)
                r = Divide(args[0], args[1]);
            else
                r = new CompositeExpr(c.Head, args);
            r.Parenthesized |= c.Parenthesized;
            return r;
        }

        static bool HeadIs(Expr e, WKSID op) {
            CompositeExpr c = e as CompositeExpr;
            return c != null && c.Head is WellKnownSym && ((WellKnownSym)c.Head).ID == op;
        }

        /// <summary>
        /// A sum or product: nested ones that are not kept whole are spliced in, the numbers are
        /// folded into one, 0 terms and 1 factors are dropped, and a 0 factor makes the product 0.
        /// The number goes first in a product and last in a sum.
        /// </summary>
        static Expr Fold(WKSID op, IEnumerable<Expr> args) {
            int identity = op == WKSID.plus ? 0 : 1;
            Expr number = new IntegerNumber(identity);
            List<Expr> items = new List<Expr>(args), terms = new List<Expr>();
            for (int i = 0; i < items.Count; i++) {
                Expr a = items[i];
                if (IsNumber(a))
                    number = Arith(op, number, a);
                else if (HeadIs(a, op) && !a.Parenthesized)
                    items.InsertRange(i + 1, ((CompositeExpr)a).Args);
                else
                    terms.Add(a);
            }
            if (op == WKSID.times && IsValue(number, 0)) return number;
            if (!IsValue(number, identity)) terms.Insert(op == WKSID.times ? 0 : terms.Count, number);
            if (terms.Count == 0) return number;
            return terms.Count == 1 ? terms[0] : new CompositeExpr(new WellKnownSym(op), terms.ToArray());
        }

        /// <summary>
        /// Cancels the factors that numerator and denominator share and divides the numeric
        /// coefficients; what is left of the denominator stays under the line.
        /// </summary>
        static Expr Divide(Expr num, Expr den) {
            List<Expr> top = Factors(num), bottom = Factors(den);
            Expr coefficient = new IntegerNumber(1);
            for (int i = bottom.Count - 1; i >= 0; i--) {
                if (IsNumber(bottom[i]))
                    coefficient = Arith(WKSID.divide, coefficient, bottom[i]);
                else {
                    ExprFS factor = ExprTransform.fromexpr(bottom[i]);
                    int j = top.FindIndex(t => ExprTransform.fromexpr(t).Equals(factor));
                    if (j < 0) continue;
                    top.RemoveAt(j);
                }
                bottom.RemoveAt(i);
            }
            top.Insert(0, coefficient);
            Expr numerator = Fold(WKSID.times, top);
            if (bottom.Count == 0) return numerator;
            return new CompositeExpr(new WellKnownSym(WKSID.divide), numerator, Fold(WKSID.times, bottom));
        }

        static List<Expr> Factors(Expr e) {
            return new List<Expr>(HeadIs(e, WKSID.times) && !e.Parenthesized ? ((CompositeExpr)e).Args : new Expr[] { e });
        }

        static bool IsNumber(Expr e) { return e is IntegerNumber || e is RationalNumber || e is DoubleNumber; }

        static bool IsValue(Expr n, int value) {
            return n is DoubleNumber ? ((DoubleNumber)n).Num == value : Rational(n).Equals(new BigRat(value, 1));
        }

        static BigRat Rational(Expr n) {
            return n is IntegerNumber ? new BigRat(((IntegerNumber)n).Num, 1) : ((RationalNumber)n).Num;
        }

        static Expr Arith(WKSID op, Expr a, Expr b) {
            if (a is DoubleNumber || b is DoubleNumber) {
                double x = a is DoubleNumber ? ((DoubleNumber)a).Num : (double)Rational(a);
                double y = b is DoubleNumber ? ((DoubleNumber)b).Num : (double)Rational(b);
                return new DoubleNumber(op == WKSID.plus ? x + y : op == WKSID.times ? x * y : x / y);
            }
            BigRat p = Rational(a), q = Rational(b);
            BigRat r = op == WKSID.plus ? p + q : op == WKSID.times ? p * q : p / q;
            return r.Denominator.IsOne ? (Expr)new IntegerNumber(r.Numerator) : new RationalNumber(r);
        }
    }
}

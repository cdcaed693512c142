namespace aldeTec.MathExpr {
    /// <summary>
    /// The C# expression tree that ExprTransform.toexpr and fromexpr convert to and from, one class
    /// per ExprFS case. Parenthesized is the flag that six ExprFS cases carry: the term is grouped
    /// in parentheses and kept whole, which is why flattening does not splice it.
    /// </summary>
    public abstract class Expr {
        public bool Parenthesized;
    }

    public class CompositeExpr : Expr {
        public Expr Head;
        public Expr[] Args;
        public CompositeExpr(Expr head, params Expr[] args) { Head = head; Args = args; }
    }

    public class DoubleNumber : Expr {
        public double Num;
        public DoubleNumber(double num) { Num = num; }
    }

    public class IntegerNumber : Expr {
        public BigInt Num;
        public IntegerNumber(BigInt num) { Num = num; }
    }

    public class RationalNumber : Expr {
        public BigRat Num;
        public RationalNumber(BigRat num) { Num = num; }
    }

    /// <summary>
    /// A 2-D array, indexed as row, column.
    /// </summary>
    public class ArrayExpr : Expr {
        public Expr[,] Elts;
        public ArrayExpr(Expr[,] elts) { Elts = elts; }
    }

    public class LetterSym : Expr {
        public char Letter;
        public LetterSym(char letter) { Letter = letter; }
    }

    public class WordSym : Expr {
        public string Word;
        public WordSym(string word) { Word = word; }
    }

    public class WellKnownSym : Expr {
        public WKSID ID;
        public WellKnownSym(WKSID id) { ID = id; }
    }

    public class SubscriptExpr : Expr {
        public Expr Base;
        public Expr Subscript;
        public SubscriptExpr(Expr bas, Expr subscript) { Base = bas; Subscript = subscript; }
    }

    public class ErrorMsgExpr : Expr {
        public string Msg;
        public ErrorMsgExpr(string msg) { Msg = msg; }
    }
}

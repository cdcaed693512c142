/*
 * Supplies F# function objects that the expression-rewriting code passes to FSharp list and array
 * functions over ExprFS trees. Two folders gather terms into one list, splicing in the operands of
 * qualifying n-ary operator terms. Several predicates fix the second argument of a tupled
 * containment or equality check so it can drive TryFind-style searches. ContainsSubtermCheck
 * recurses through composite children by handing itself to ExprMatchPredicate. The remaining
 * objects convert between ExprFS and Expr, read grid cells, take array lengths or return the first
 * item of a tuple.
 */
namespace App.Rewrite {
  using System;
  using Microsoft.FSharp.Core;
  using static Microsoft.FSharp.Core.OptimizedClosures;
  using Microsoft.FSharp.Collections;
  using aldeTec.MathExpr;

  internal static class ExprRewriteHelpers {
    [System.Serializable]
    internal class AppendTermsFolder : FSharpFunc<FSharpList<ExprFS>, ExprFS, FSharpList<ExprFS>> {
      internal AppendTermsFolder() {
      }
      /// <summary>
      /// The fold step adds one term to the accumulated list. It splices in the term's operands
      /// only when nAryOp matches, nAry accepts the operator and the third tuple item is false;
      /// otherwise the term is appended whole. Operands are folded by this same object from an
      /// empty list, so nested qualifying operators flatten at any depth. For example, with terms
      /// [a] and expr op(b, op(c, d)), where both ops qualify, the result is [a; b; c; d].
      /// </summary>
      public override FSharpList<ExprFS> Invoke(FSharpList<ExprFS> terms, ExprFS exprfs) {
        FSharpOption<Tuple<ExprFS, FSharpList<ExprFS>, bool>> naryOp = ExprTransform.nAryOp(exprfs);
        if (naryOp != null) {
          FSharpOption<Unit> nary = ExprTransform.nAry(naryOp.Value.Item1);
          if (nary != null && !naryOp.Value.Item3) {
            FSharpList<ExprFS> subterms = naryOp.Value.Item2;
            return ListModule.Append<ExprFS>(terms, ListModule.Fold<ExprFS, FSharpList<ExprFS>>(this, FSharpList<ExprFS>.Empty, subterms));
          }
        }
        return ListModule.Append<ExprFS>(terms, FSharpList<ExprFS>.Cons(exprfs, FSharpList<ExprFS>.Empty));
      }
    }

    [System.Serializable]
    internal class DivideByFactor : FSharpFunc<ExprFS, ExprFS> {
      public ExprFS factor;
      internal DivideByFactor(ExprFS factor) {
        this.factor = factor;
      }
      /// <summary>
      /// Builds the quotient by the captured factor, then converts it to Expr so Engine.Simplify
      /// can reduce it, and converts the simplified result back to ExprFS.
      /// </summary>
      public override ExprFS Invoke(ExprFS expr) {
        return ExprTransform.fromexpr(Engine.Simplify(ExprTransform.toexpr(ExprTransform.divide(expr, factor))));
      }
    }

    [System.Serializable]
    internal class ContainsExprPredicate : FSharpFunc<ExprFS, bool> {
      public ExprFS expr;
      public FSharpFunc<Tuple<ExprFS, ExprFS>, bool> contains;
      internal ContainsExprPredicate(ExprFS expr, FSharpFunc<Tuple<ExprFS, ExprFS>, bool> contains) {
        this.expr = expr;
        this.contains = contains;
      }
      /// <summary>
      /// The item goes first in the tuple and the captured expr second, so contains is asked
      /// whether the item contains expr.
      /// </summary>
      public override bool Invoke(ExprFS item) {
        return contains.Invoke(new Tuple<ExprFS, ExprFS>(item, expr));
      }
    }

    [System.Serializable]
    internal class ContainsSubtermCheck : FSharpFunc<Tuple<ExprFS, ExprFS>, bool> {
      internal ContainsSubtermCheck() {
      }
      /// <summary>
      /// Returns true if expr1 equals expr2. For a composite, it also returns true if any child in
      /// compositeExprFS2 contains expr2 at any depth; recursion runs through ExprMatchPredicate,
      /// which calls back into this object. An unequal non-composite gives false, and TryFind
      /// yields null when no child matches.
      /// </summary>
      public override bool Invoke(Tuple<ExprFS, ExprFS> tupledArg) {
        ExprFS expr1 = tupledArg.Item1;
        ExprFS expr2 = tupledArg.Item2;
        if (expr1.Equals(expr2)) {
          return true;
        }
        if (expr1.tag == ExprFS.tag_CompositeExprFS) {
          ExprFS._CompositeExprFS composite = (ExprFS._CompositeExprFS)expr1;
          return ListModule.TryFind<ExprFS>(new ExprMatchPredicate(this, expr2), composite.compositeExprFS2) != null;
        }
        return false;
      }
    }

    [System.Serializable]
    internal class ExprMatchPredicate : FSharpFunc<ExprFS, bool> {
      public FSharpFunc<Tuple<ExprFS, ExprFS>, bool> contains;
      public ExprFS expr;
      internal ExprMatchPredicate(FSharpFunc<Tuple<ExprFS, ExprFS>, bool> contains, ExprFS expr) {
        this.contains = contains;
        this.expr = expr;
      }
      public override bool Invoke(ExprFS item) {
        return contains.Invoke(new Tuple<ExprFS, ExprFS>(item, expr));
      }
    }

    [System.Serializable]
    internal class ExprContainsPredicate : FSharpFunc<ExprFS, bool> {
      public ExprFS expr;
      public FSharpFunc<Tuple<ExprFS, ExprFS>, bool> contains;
      internal ExprContainsPredicate(ExprFS expr, FSharpFunc<Tuple<ExprFS, ExprFS>, bool> contains) {
        this.expr = expr;
        this.contains = contains;
      }
      public override bool Invoke(ExprFS item) {
        return contains.Invoke(new Tuple<ExprFS, ExprFS>(item, expr));
      }
    }

    [System.Serializable]
    internal class TopLevelContainsCheck : FSharpFunc<Tuple<ExprFS, ExprFS>, bool> {
      internal TopLevelContainsCheck() {
      }
      /// <summary>
      /// Unlike ContainsSubtermCheck, this search goes only one flattened level deep. For a
      /// composite whose operator nAry accepts, the children are flattened with flat and
      /// containsTop looks for expr2 among them. Composites with other operators match only by
      /// equality.
      /// </summary>
      public override bool Invoke(Tuple<ExprFS, ExprFS> tupledArg) {
        ExprFS expr1 = tupledArg.Item1;
        ExprFS expr2 = tupledArg.Item2;
        if (expr1.Equals(expr2)) {
          return true;
        }
        if (expr1.tag == ExprFS.tag_CompositeExprFS) {
          ExprFS._CompositeExprFS composite = (ExprFS._CompositeExprFS)expr1;
          FSharpOption<Unit> nary = ExprTransform.nAry(composite.compositeExprFS1);
          if (nary != null) {
            FSharpList<ExprFS> exprfslist = ExprTransform.flat(composite.compositeExprFS2);
            if (ExprTransform.containsTop<ExprFS>(exprfslist, expr2)) {
              return true;
            }
          }
        }
        return false;
      }
    }

    [System.Serializable]
    internal class FoundEqualityPredicate<T> : FSharpFunc<T, bool> {
      public T expr;
      public FSharpRef<bool> found;
      internal FoundEqualityPredicate(T expr, FSharpRef<bool> found) {
        this.expr = expr;
        this.found = found;
      }
      /// <summary>
      /// Once the shared found flag is set, every later call returns true without comparing. Before
      /// that, the call returns false for the first item equal to expr. Used as a filter, it
      /// therefore drops only the first match: removing x from [x; y; x] gives [y; x]. The flag
      /// lives in a FSharpRef, so it persists across passes unless a fresh ref is supplied.
      /// </summary>
      public override bool Invoke(T item) {
        if (found.Value) {
          return true;
        }
        found.Value = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(item, expr);
        return !found.Value;
      }
    }

    [System.Serializable]
    internal class EqualityPredicate<T> : FSharpFunc<T, bool> {
      public T expr;
      internal EqualityPredicate(T expr) {
        this.expr = expr;
      }
      public override bool Invoke(T item) {
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(item, expr);
      }
    }

    [System.Serializable]
    internal class AppendTermsCollector : FSharpFunc<FSharpList<ExprFS>, ExprFS, FSharpList<ExprFS>> {
      internal AppendTermsCollector() {
      }
      /// <summary>
      /// Works like AppendTermsFolder, but splices the qualifying operands through
      /// ExprTransform.flat instead of refolding them with this object.
      /// </summary>
      public override FSharpList<ExprFS> Invoke(FSharpList<ExprFS> terms, ExprFS exprfs) {
        FSharpOption<Tuple<ExprFS, FSharpList<ExprFS>, bool>> naryOp = ExprTransform.nAryOp(exprfs);
        if (naryOp != null) {
          FSharpOption<Unit> nary = ExprTransform.nAry(naryOp.Value.Item1);
          if (nary != null && !naryOp.Value.Item3) {
            FSharpList<ExprFS> subterms = naryOp.Value.Item2;
            return ListModule.Append<ExprFS>(terms, ExprTransform.flat(subterms));
          }
        }
        return ListModule.Append<ExprFS>(terms, FSharpList<ExprFS>.Cons(exprfs, FSharpList<ExprFS>.Empty));
      }
    }

    internal class ExprGrid : FSharpFunc<int, int, Expr> {
      public ExprFS[][] arr;
      internal ExprGrid(ExprFS[][] arr) {
        this.arr = arr;
      }
      /// <summary>
      /// i selects the row and j the column of a possibly jagged array. An out-of-range index
      /// throws IndexOutOfRangeException.
      /// </summary>
      public override Expr Invoke(int i, int j) {
        return ExprTransform.toexpr(arr[i][j]);
      }
    }

    [System.Serializable]
    internal class ArrayLengthFunc : FSharpFunc<ExprFS[], int> {
      internal ArrayLengthFunc() {
      }
      public override int Invoke(ExprFS[] array) {
        return ArrayModule.Length<ExprFS>(array);
      }
    }

    [System.Serializable]
    internal class ToExprConverter : FSharpFunc<ExprFS, Expr> {
      internal ToExprConverter() {
      }
      public override Expr Invoke(ExprFS efs) {
        return ExprTransform.toexpr(efs);
      }
    }

    [System.Serializable]
    internal class TypeFuncSpecializer : FSharpTypeFunc {
      internal TypeFuncSpecializer() {
      }
      /// <summary>
      /// Returns a new ExprTupleFirst&lt;T&gt; for each requested T, so one generic value can serve
      /// any type of second tuple item.
      /// </summary>
      public override object Specialize<T>() {
        return new ExprTupleFirst<T>(this);
      }
    }

    [System.Serializable]
    internal class ExprTupleFirst<T> : FSharpFunc<Tuple<Expr, T>, Expr> {
      public FSharpTypeFunc Specializer;
      internal ExprTupleFirst(FSharpTypeFunc specializer) {
        Specializer = specializer;
      }
      /// <summary>
      /// The second tuple item is ignored.
      /// </summary>
      public override Expr Invoke(Tuple<Expr, T> tupledArg) {
        return tupledArg.Item1;
      }
    }

    [System.Serializable]
    internal class FromExprConverter : FSharpFunc<Expr, ExprFS> {
      internal FromExprConverter() {
      }
      public override ExprFS Invoke(Expr e) {
        return ExprTransform.fromexpr(e);
      }
    }
  }
}

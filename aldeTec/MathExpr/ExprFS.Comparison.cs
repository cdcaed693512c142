/*
 * Gives ExprFS a total ordering, structural equality and hashing. CompareTo(ExprFS) orders first
 * by tag, then compares the case's fields in declaration order, recursing into nested nodes and
 * handing lists, arrays and big numbers to the F# generic comparer. Equals is defined as CompareTo
 * returning 0. GetHashCode folds the fields into an int accumulator, starting from the tag. The
 * overloads taking object or an F# comparer or equality comparer cast and forward to these methods
 * without consulting the comparer they receive.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace aldeTec.MathExpr {
    public abstract partial class ExprFS {
        /// <summary>
        /// A null argument gives +1, so any node sorts after null. For different cases the raw tag
        /// difference is returned, for example DoubleNumberFS (1) against WordSymFS (6) gives -5,
        /// so callers should rely only on the sign.
        /// </summary>
        public int CompareTo(ExprFS obj) {
            if (obj == null) { return +1; }
            int c = this.tag - obj.tag;
            if (c != 0) { return c; }
            // F# generic comparer passed to list, array and big-number comparisons and to nested
            // ExprFS calls.
            System.Collections.IComparer comparer = LanguagePrimitives.GenericComparer;
            switch (this.tag) {
                // The default label shares this branch, so an unexpected tag also reaches the
                // _CompositeExprFS cast. Fields are compared as the first node, then the list,
                // then the bool, each step returning as soon as it finds a difference.
                case tag_CompositeExprFS:
                default: {
                        var thisx = (_CompositeExprFS)this;
                        var objx = (_CompositeExprFS)obj;
                        c = thisx.compositeExprFS1.CompareTo(objx.compositeExprFS1, comparer);
                        if (c != 0) return c;
                        // The F# list comparison walks both lists element by element, and each
                        // ExprFS element comes back through CompareTo.
                        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, thisx.compositeExprFS2, objx.compositeExprFS2);
                        if (c != 0) return c;
                        // bool.CompareTo orders false before true, the last tiebreak for every
                        // case that has a flag.
                        return thisx.compositeExprFS3.CompareTo(objx.compositeExprFS3);
                    }
                case tag_DoubleNumberFS: {
                        var thisx = (_DoubleNumberFS)this;
                        var objx = (_DoubleNumberFS)obj;
                        double x = thisx.doubleNumberFS1;
                        double y = objx.doubleNumberFS1;
                        // The three tests cover every ordinary double. Only when either value is
                        // NaN do all of them fail, leaving the F# generic comparer to decide.
                        if (x < y) c = -1;
                        else if (x > y) c = 1;
                        else if (x == y) c = 0;
                        else c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, x, y);
                        if (c != 0) return c;
                        return thisx.doubleNumberFS2.CompareTo(objx.doubleNumberFS2);
                    }
                case tag_IntegerNumberFS: {
                        var thisx = (_IntegerNumberFS)this;
                        var objx = (_IntegerNumberFS)obj;
                        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, thisx.integerNumberFS1, objx.integerNumberFS1);
                        if (c != 0) return c;
                        return thisx.integerNumberFS2.CompareTo(objx.integerNumberFS2);
                    }
                case tag_RationalNumberFS: {
                        var thisx = (_RationalNumberFS)this;
                        var objx = (_RationalNumberFS)obj;
                        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, thisx.rationalNumberFS1, objx.rationalNumberFS1);
                        if (c != 0) return c;
                        return thisx.rationalNumberFS2.CompareTo(objx.rationalNumberFS2);
                    }
                case tag_ArrayExprFS: {
                        var thisx = (_ArrayExprFS)this;
                        var objx = (_ArrayExprFS)obj;
                        // Arrays have no tiebreak flag, so the F# generic array comparison, which
                        // recurses into rows and then into nodes, gives the whole result.
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, thisx.arrayExprFS1, objx.arrayExprFS1);
                    }
                case tag_LetterSymFS: {
                        var thisx = (_LetterSymFS)this;
                        var objx = (_LetterSymFS)obj;
                        char x = thisx.letterSymFS1;
                        char y = objx.letterSymFS1;
                        // Compares raw char codes, an ordinal and culture-free order.
                        c = x < y ? -1 : (x > y ? 1 : 0);
                        if (c != 0) return c;
                        return thisx.letterSymFS2.CompareTo(objx.letterSymFS2);
                    }
                case tag_WordSymFS: {
                        var thisx = (_WordSymFS)this;
                        var objx = (_WordSymFS)obj;
                        // CompareOrdinal compares char codes, ignores culture and sorts null
                        // before any string.
                        c = string.CompareOrdinal(thisx.wordSymFS1, objx.wordSymFS1);
                        if (c != 0) return c;
                        return thisx.wordSymFS2.CompareTo(objx.wordSymFS2);
                    }
                case tag_WellKnownSymFS: {
                        var thisx = (_WellKnownSymFS)this;
                        var objx = (_WellKnownSymFS)obj;
                        WKSID x = thisx.wellKnownSymFS1;
                        WKSID y = objx.wellKnownSymFS1;
                        // No flag exists for this case, so the WKSID order alone decides.
                        return x < y ? -1 : (x > y ? 1 : 0);
                    }
                case tag_SubscriptFS: {
                        var thisx = (_SubscriptFS)this;
                        var objx = (_SubscriptFS)obj;
                        // Recurses into the first child, and only if it ties into the second; both
                        // children must be non-null.
                        c = thisx.subscriptFS1.CompareTo(objx.subscriptFS1, comparer);
                        if (c != 0) return c;
                        return thisx.subscriptFS2.CompareTo(objx.subscriptFS2, comparer);
                    }
                case tag_ErrorMsgExprFS: {
                        var thisx = (_ErrorMsgExprFS)this;
                        var objx = (_ErrorMsgExprFS)obj;
                        return string.CompareOrdinal(thisx.errorMsgExprFS1, objx.errorMsgExprFS1);
                    }
            }
        }
        /// <summary>
        /// A non-ExprFS argument throws InvalidCastException at the cast. A null argument casts
        /// fine and gives +1.
        /// </summary>
        public int CompareTo(object obj) { return CompareTo((ExprFS)obj); }
        /// <summary>
        /// For each case, acc starts at the tag and each step sets acc to (acc &lt;&lt; 6) + (acc
        /// &gt;&gt; 2) - 1640531527 + fieldHash, wrapping on overflow. Fields are folded last to
        /// first, so reordering steps changes every hash. Equal nodes hash alike, because each
        /// field hash follows the same values that CompareTo checks.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            int acc = 0;
            switch (this.tag) {
                case tag_CompositeExprFS:
                default: {
                        var thisx = (_CompositeExprFS)this;
                        acc = tag_CompositeExprFS;
                        // A bool contributes 1 for true and 0 for false.
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.compositeExprFS3 ? 1 : 0));
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, thisx.compositeExprFS2)));
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.compositeExprFS1.GetHashCode(comp)));
                        return acc;
                    }
                case tag_DoubleNumberFS: {
                        var thisx = (_DoubleNumberFS)this;
                        acc = tag_DoubleNumberFS;
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.doubleNumberFS2 ? 1 : 0));
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, thisx.doubleNumberFS1)));
                        return acc;
                    }
                case tag_IntegerNumberFS: {
                        var thisx = (_IntegerNumberFS)this;
                        acc = tag_IntegerNumberFS;
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.integerNumberFS2 ? 1 : 0));
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, thisx.integerNumberFS1)));
                        return acc;
                    }
                case tag_RationalNumberFS: {
                        var thisx = (_RationalNumberFS)this;
                        acc = tag_RationalNumberFS;
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.rationalNumberFS2 ? 1 : 0));
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, thisx.rationalNumberFS1)));
                        return acc;
                    }
                case tag_ArrayExprFS: {
                        var thisx = (_ArrayExprFS)this;
                        acc = tag_ArrayExprFS;
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, thisx.arrayExprFS1)));
                        return acc;
                    }
                case tag_LetterSymFS: {
                        var thisx = (_LetterSymFS)this;
                        acc = tag_LetterSymFS;
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.letterSymFS2 ? 1 : 0));
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, thisx.letterSymFS1)));
                        return acc;
                    }
                case tag_WordSymFS: {
                        var thisx = (_WordSymFS)this;
                        acc = tag_WordSymFS;
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.wordSymFS2 ? 1 : 0));
                        // A null word contributes 0. string.GetHashCode can differ between
                        // processes on runtimes with randomized string hashing, so these hashes
                        // should not be persisted.
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.wordSymFS1 != null ? thisx.wordSymFS1.GetHashCode() : 0));
                        return acc;
                    }
                case tag_WellKnownSymFS: {
                        var thisx = (_WellKnownSymFS)this;
                        acc = tag_WellKnownSymFS;
                        // Worked example: acc starts at 7, so 7 << 6 = 448 and 7 >> 2 = 1, giving
                        // 448 + 1 - 1640531527 = -1640531078, plus the WKSID converted to int.
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + ((int)thisx.wellKnownSymFS1));
                        return acc;
                    }
                case tag_SubscriptFS: {
                        var thisx = (_SubscriptFS)this;
                        acc = tag_SubscriptFS;
                        // The second child is folded before the first, and a null child throws
                        // here.
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.subscriptFS2.GetHashCode(comp)));
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.subscriptFS1.GetHashCode(comp)));
                        return acc;
                    }
                case tag_ErrorMsgExprFS: {
                        var thisx = (_ErrorMsgExprFS)this;
                        acc = tag_ErrorMsgExprFS;
                        acc = (((acc << 6) + (acc >> 2)) + -1640531527 + (thisx.errorMsgExprFS1 != null ? thisx.errorMsgExprFS1.GetHashCode() : 0));
                        return acc;
                    }
            }
        }

        /// <summary>
        /// Uses the F# generic equality comparer, so nested lists, arrays and big numbers are
        /// hashed structurally.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
        /// <summary>
        /// Returns false for null or any non-ExprFS argument, and otherwise relies on the
        /// CompareTo-based Equals(ExprFS).
        /// </summary>
        public sealed override bool Equals(object obj) { return obj is ExprFS && Equals((ExprFS)obj); }
        /// <summary>
        /// Structural: equal exactly when CompareTo gives 0, so equal values also hash alike.
        /// </summary>
        public bool Equals(ExprFS obj) { return obj != null && CompareTo(obj) == 0; }
        /// <summary>
        /// comp is never consulted, so the result always matches Equals(ExprFS).
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) { return obj is ExprFS && Equals((ExprFS)obj); }
        /// <summary>
        /// Nested values are compared by CompareTo(ExprFS), which passes its own F# comparer down.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) { return CompareTo((ExprFS)obj); }
    }
}

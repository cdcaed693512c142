/*
 * Defines a ten-case tagged union of expression nodes in the shape F# uses for discriminated
 * unions. An abstract base holds an integer tag, and one nested subclass per case stores that
 * case's readonly fields. Static factories build each case, while Is methods and accessors test
 * the tag or read the fields. Callers check Tag or an Is method before reading the matching
 * accessors, because each accessor casts this to its case class. CompilationMapping attributes
 * record case and field indices for F# reflection, and private view classes give the debugger a
 * per-case field listing.
 */
namespace aldeTec.MathExpr
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Text;

    /// <summary>
    /// Represents the core math expression language
    /// </summary>
    [Serializable, DebuggerDisplay("{__DebugDisplay()}")]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class ExprFS : IStructuralEquatable, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Single discriminator that every Is method, the comparison switch and the hash switch
        /// read. Only the base constructor assigns it, from the constant each case class passes.
        /// Because CompareTo subtracts tags, its value also fixes the order between different
        /// cases.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int tag;

        /// <summary>
        /// The tag constants double as the case indices in the CompilationMapping attributes and as
        /// the first sort key. A CompositeExprFS (0) sorts before every other case and an
        /// ErrorMsgExprFS (9) after all of them. Renumbering them changes both sort order and hash
        /// values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_CompositeExprFS = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_DoubleNumberFS = 1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_IntegerNumberFS = 2;

        /// <summary>
        /// Rational nodes (3) sort after integer nodes (2) whatever their values, because the tag
        /// is compared before any field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_RationalNumberFS = 3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_ArrayExprFS = 4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_LetterSymFS = 5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_WordSymFS = 6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_WellKnownSymFS = 7;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_SubscriptFS = 8;

        /// <summary>
        /// Highest tag, so error nodes sort after every other kind of expression.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int tag_ErrorMsgExprFS = 9;

        /// <summary>
        /// Backs the DebuggerDisplay attribute on the base and on every case class. The F# %A
        /// structured formatter, with the flags given in the format string, renders this node and
        /// its nested nodes as text. The text is wrapped in a StringBuilder, whose ToString the
        /// debugger shows.
        /// </summary>
        [SpecialName]
        internal object __DebugDisplay() {
            // A nested FSharpFunc formatter is built and then applied to this instance.
            return new StringBuilder(ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ExprFS, string>>(new PrintfFormat<FSharpFunc<ExprFS, string>, Unit, string, string>("%+0.8A")).Invoke(this));
        }

        /// <summary>
        /// Read-only view of the tag, so a caller can dispatch with one switch over the tag_
        /// constants instead of calling the Is methods in turn.
        /// </summary>
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag { [DebuggerNonUserCode] get { return this.tag; } }

        /// <summary>
        /// private protected lets only types derived from ExprFS inside this assembly call this, so
        /// outside code builds nodes through the factories or the public case constructors. Each
        /// case class passes its own fixed tag constant here.
        /// </summary>
        [DebuggerNonUserCode]
        private protected ExprFS(int tag) {
            this.tag = tag;
        }

        /// <summary>
        /// Like every Is method this only compares the tag and does no cast. It is the check to
        /// make before reading CompositeExprFS1 to CompositeExprFS3, which cast this to
        /// _CompositeExprFS and throw InvalidCastException on any other case.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsCompositeExprFS() { return this.tag == tag_CompositeExprFS; }
        /// <summary>
        /// Get the data for the 'CompositeExprFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
        public ExprFS CompositeExprFS1{[SpecialName, DebuggerNonUserCode] get {return ((_CompositeExprFS)this).compositeExprFS1;}}
        /// <summary>
        /// Get the data for the 'CompositeExprFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 1), DebuggerNonUserCode]
        public FSharpList<ExprFS> CompositeExprFS2{[SpecialName, DebuggerNonUserCode] get {return ((_CompositeExprFS)this).compositeExprFS2;}}
        /// <summary>
        /// Get the data for the 'CompositeExprFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 2), DebuggerNonUserCode]
        public bool CompositeExprFS3{[SpecialName, DebuggerNonUserCode] get {return ((_CompositeExprFS)this).compositeExprFS3;}}
        /// <summary>
        /// Factory for case 0. Each call allocates a new _CompositeExprFS holding the ExprFS, the
        /// FSharpList of ExprFS and the bool exactly as given; nothing is cached or shared. The
        /// first field must not be null, since comparing and hashing call methods on it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static ExprFS CompositeExprFS(ExprFS CompositeExprFS1, FSharpList<ExprFS> CompositeExprFS2, bool CompositeExprFS3) { return new _CompositeExprFS(CompositeExprFS1,CompositeExprFS2,CompositeExprFS3); }
        /// <summary>
        /// Guards the casts in DoubleNumberFS1 and DoubleNumberFS2, which throw
        /// InvalidCastException when this node is any other case.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsDoubleNumberFS() { return this.tag == tag_DoubleNumberFS; }
        /// <summary>
        /// Get the data for the 'DoubleNumberFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
        public double DoubleNumberFS1{[SpecialName, DebuggerNonUserCode] get {return ((_DoubleNumberFS)this).doubleNumberFS1;}}
        /// <summary>
        /// Get the data for the 'DoubleNumberFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 1), DebuggerNonUserCode]
        public bool DoubleNumberFS2{[SpecialName, DebuggerNonUserCode] get {return ((_DoubleNumberFS)this).doubleNumberFS2;}}
        /// <summary>
        /// The double is stored unchecked, so NaN and infinities are allowed. CompareTo treats NaN
        /// apart from ordinary values, because it fails every less, greater and equal test.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static ExprFS DoubleNumberFS(double DoubleNumberFS1, bool DoubleNumberFS2) { return new _DoubleNumberFS(DoubleNumberFS1,DoubleNumberFS2); }
        /// <summary>
        /// Only this tag test, or a check of Tag, protects the casts in IntegerNumberFS1 and
        /// IntegerNumberFS2.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsIntegerNumberFS() { return this.tag == tag_IntegerNumberFS; }
        /// <summary>
        /// Get the data for the 'IntegerNumberFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
        public BigInt IntegerNumberFS1{[SpecialName, DebuggerNonUserCode] get {return ((_IntegerNumberFS)this).integerNumberFS1;}}
        /// <summary>
        /// Get the data for the 'IntegerNumberFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 1), DebuggerNonUserCode]
        public bool IntegerNumberFS2{[SpecialName, DebuggerNonUserCode] get {return ((_IntegerNumberFS)this).integerNumberFS2;}}
        /// <summary>
        /// The BigInt value is stored as given. Two integer nodes are ordered by applying the F#
        /// generic comparer to their BigInt values, then by the bool.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static ExprFS IntegerNumberFS(BigInt IntegerNumberFS1, bool IntegerNumberFS2) { return new _IntegerNumberFS(IntegerNumberFS1,IntegerNumberFS2); }
        /// <summary>
        /// Guards the casts in RationalNumberFS1 and RationalNumberFS2.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsRationalNumberFS() { return this.tag == tag_RationalNumberFS; }
        /// <summary>
        /// Get the data for the 'RationalNumberFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
        public BigRat RationalNumberFS1{[SpecialName, DebuggerNonUserCode] get {return ((_RationalNumberFS)this).rationalNumberFS1;}}
        /// <summary>
        /// Get the data for the 'RationalNumberFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3, 1), DebuggerNonUserCode]
        public bool RationalNumberFS2{[SpecialName, DebuggerNonUserCode] get {return ((_RationalNumberFS)this).rationalNumberFS2;}}
        /// <summary>
        /// Numbers of different cases never compare by value. For example, 1 built as
        /// IntegerNumberFS and 1 built as RationalNumberFS differ in tag (2 against 3), so
        /// CompareTo gives -1 and Equals gives false.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static ExprFS RationalNumberFS(BigRat RationalNumberFS1, bool RationalNumberFS2) { return new _RationalNumberFS(RationalNumberFS1,RationalNumberFS2); }
        /// <summary>
        /// Guards the cast in ArrayExprFS1, the only accessor of this case.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsArrayExprFS() { return this.tag == tag_ArrayExprFS; }
        /// <summary>
        /// Get the data for the 'ArrayExprFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4, 0), DebuggerNonUserCode]
        public ExprFS[][] ArrayExprFS1{[SpecialName, DebuggerNonUserCode] get {return ((_ArrayExprFS)this).arrayExprFS1;}}
        /// <summary>
        /// The jagged array reference is stored without a copy, and nothing checks that rows have
        /// equal length. Writing into the array or its rows later changes this node's comparison
        /// and hash results.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static ExprFS ArrayExprFS(ExprFS[][] ArrayExprFS1) { return new _ArrayExprFS(ArrayExprFS1); }
        /// <summary>
        /// Guards the casts in LetterSymFS1 and LetterSymFS2.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsLetterSymFS() { return this.tag == tag_LetterSymFS; }
        /// <summary>
        /// Get the data for the 'LetterSymFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 5, 0), DebuggerNonUserCode]
        public char LetterSymFS1{[SpecialName, DebuggerNonUserCode] get {return ((_LetterSymFS)this).letterSymFS1;}}
        /// <summary>
        /// Get the data for the 'LetterSymFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 5, 1), DebuggerNonUserCode]
        public bool LetterSymFS2{[SpecialName, DebuggerNonUserCode] get {return ((_LetterSymFS)this).letterSymFS2;}}
        /// <summary>
        /// Holds one UTF-16 char plus a bool. Letters compare by char code, so 'B' (66) sorts
        /// before 'a' (97).
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        public static ExprFS LetterSymFS(char LetterSymFS1, bool LetterSymFS2) { return new _LetterSymFS(LetterSymFS1,LetterSymFS2); }
        /// <summary>
        /// Guards the casts in WordSymFS1 and WordSymFS2.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsWordSymFS() { return this.tag == tag_WordSymFS; }
        /// <summary>
        /// Get the data for the 'WordSymFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 6, 0), DebuggerNonUserCode]
        public string WordSymFS1{[SpecialName, DebuggerNonUserCode] get {return ((_WordSymFS)this).wordSymFS1;}}
        /// <summary>
        /// Get the data for the 'WordSymFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 6, 1), DebuggerNonUserCode]
        public bool WordSymFS2{[SpecialName, DebuggerNonUserCode] get {return ((_WordSymFS)this).wordSymFS2;}}
        /// <summary>
        /// The string is not checked. A null word sorts before any string under ordinal comparison
        /// and contributes 0 to the hash.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        public static ExprFS WordSymFS(string WordSymFS1, bool WordSymFS2) { return new _WordSymFS(WordSymFS1,WordSymFS2); }
        /// <summary>
        /// Guards the cast in WellKnownSymFS1.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsWellKnownSymFS() { return this.tag == tag_WellKnownSymFS; }
        /// <summary>
        /// Get the data for the 'WellKnownSymFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 7, 0), DebuggerNonUserCode]
        public WKSID WellKnownSymFS1{[SpecialName, DebuggerNonUserCode] get {return ((_WellKnownSymFS)this).wellKnownSymFS1;}}
        /// <summary>
        /// Unlike letter and word symbols this case has no bool, so two nodes with the same WKSID
        /// are equal.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        public static ExprFS WellKnownSymFS(WKSID WellKnownSymFS1) { return new _WellKnownSymFS(WellKnownSymFS1); }
        /// <summary>
        /// Guards the casts in SubscriptFS1 and SubscriptFS2.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsSubscriptFS() { return this.tag == tag_SubscriptFS; }
        /// <summary>
        /// Get the data for the 'SubscriptFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 8, 0), DebuggerNonUserCode]
        public ExprFS SubscriptFS1{[SpecialName, DebuggerNonUserCode] get {return ((_SubscriptFS)this).subscriptFS1;}}
        /// <summary>
        /// Get the data for the 'SubscriptFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 8, 1), DebuggerNonUserCode]
        public ExprFS SubscriptFS2{[SpecialName, DebuggerNonUserCode] get {return ((_SubscriptFS)this).subscriptFS2;}}
        /// <summary>
        /// Neither child is checked for null here, but comparing and hashing call methods on both
        /// children, so both must be non-null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        public static ExprFS SubscriptFS(ExprFS SubscriptFS1, ExprFS SubscriptFS2) { return new _SubscriptFS(SubscriptFS1,SubscriptFS2); }
        /// <summary>
        /// Guards the cast in ErrorMsgExprFS1.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        public bool IsErrorMsgExprFS() { return this.tag == tag_ErrorMsgExprFS; }
        /// <summary>
        /// Get the data for the 'ErrorMsgExprFS' case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 9, 0), DebuggerNonUserCode]
        public string ErrorMsgExprFS1{[SpecialName, DebuggerNonUserCode] get {return ((_ErrorMsgExprFS)this).errorMsgExprFS1;}}
        /// <summary>
        /// Carries only the message string, so two error nodes are equal exactly when their
        /// messages match ordinally.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
        public static ExprFS ErrorMsgExprFS(string ErrorMsgExprFS1) { return new _ErrorMsgExprFS(ErrorMsgExprFS1); }

        /// <summary>
        /// Each case class passes its tag constant to the base constructor, and the accessors'
        /// casts rely on that pairing. DebuggerTypeProxy makes the debugger show the view class's
        /// named properties instead of the hidden raw fields.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(CompositeExprFSDebugView))]
        public class _CompositeExprFS : ExprFS
        {
            /// <summary>
            /// All three fields are readonly and FSharpList is immutable, so a composite node
            /// cannot be changed after construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly ExprFS compositeExprFS1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly FSharpList<ExprFS> compositeExprFS2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly bool compositeExprFS3;
            /// <summary>
            /// Public, so a node can be built directly as well as through the CompositeExprFS
            /// factory; both give the same result.
            /// </summary>
            [DebuggerNonUserCode]
            public _CompositeExprFS(ExprFS compositeExprFS1, FSharpList<ExprFS> compositeExprFS2, bool compositeExprFS3) : base(tag_CompositeExprFS)
            {
                this.compositeExprFS1 = compositeExprFS1;
                this.compositeExprFS2 = compositeExprFS2;
                this.compositeExprFS3 = compositeExprFS3;
            }
        }
        
        /// <summary>
        /// Holds the double and its bool, both fixed at construction.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(DoubleNumberFSDebugView))]
        public class _DoubleNumberFS : ExprFS
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly double doubleNumberFS1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly bool doubleNumberFS2;
            [DebuggerNonUserCode]
            public _DoubleNumberFS(double doubleNumberFS1, bool doubleNumberFS2) : base(tag_DoubleNumberFS)
            {
                this.doubleNumberFS1 = doubleNumberFS1;
                this.doubleNumberFS2 = doubleNumberFS2;
            }
        }
        
        /// <summary>
        /// Holds the BigInt and its bool, both fixed at construction.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(IntegerNumberFSDebugView))]
        public class _IntegerNumberFS : ExprFS
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly BigInt integerNumberFS1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly bool integerNumberFS2;
            [DebuggerNonUserCode]
            public _IntegerNumberFS(BigInt integerNumberFS1, bool integerNumberFS2) : base(tag_IntegerNumberFS)
            {
                this.integerNumberFS1 = integerNumberFS1;
                this.integerNumberFS2 = integerNumberFS2;
            }
        }
        
        /// <summary>
        /// Holds the BigRat and its bool, both fixed at construction.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(RationalNumberFSDebugView))]
        public class _RationalNumberFS : ExprFS
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly BigRat rationalNumberFS1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly bool rationalNumberFS2;
            [DebuggerNonUserCode]
            public _RationalNumberFS(BigRat rationalNumberFS1, bool rationalNumberFS2) : base(tag_RationalNumberFS)
            {
                this.rationalNumberFS1 = rationalNumberFS1;
                this.rationalNumberFS2 = rationalNumberFS2;
            }
        }
        
        /// <summary>
        /// The only case whose payload can change after construction, because arrays are mutable.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(ArrayExprFSDebugView))]
        public class _ArrayExprFS : ExprFS
        {
            /// <summary>
            /// readonly stops the reference from being replaced but not writes into the outer or
            /// inner arrays.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly ExprFS[][] arrayExprFS1;
            [DebuggerNonUserCode]
            public _ArrayExprFS(ExprFS[][] arrayExprFS1) : base(tag_ArrayExprFS)
            {
                this.arrayExprFS1 = arrayExprFS1;
            }
        }
        
        /// <summary>
        /// Holds the char and its bool, both fixed at construction.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(LetterSymFSDebugView))]
        public class _LetterSymFS : ExprFS
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly char letterSymFS1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly bool letterSymFS2;
            [DebuggerNonUserCode]
            public _LetterSymFS(char letterSymFS1, bool letterSymFS2) : base(tag_LetterSymFS)
            {
                this.letterSymFS1 = letterSymFS1;
                this.letterSymFS2 = letterSymFS2;
            }
        }
        
        /// <summary>
        /// Holds the word string and its bool, both fixed at construction.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(WordSymFSDebugView))]
        public class _WordSymFS : ExprFS
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly string wordSymFS1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly bool wordSymFS2;
            [DebuggerNonUserCode]
            public _WordSymFS(string wordSymFS1, bool wordSymFS2) : base(tag_WordSymFS)
            {
                this.wordSymFS1 = wordSymFS1;
                this.wordSymFS2 = wordSymFS2;
            }
        }
        
        /// <summary>
        /// Holds a single WKSID value.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(WellKnownSymFSDebugView))]
        public class _WellKnownSymFS : ExprFS
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly WKSID wellKnownSymFS1;
            [DebuggerNonUserCode]
            public _WellKnownSymFS(WKSID wellKnownSymFS1) : base(tag_WellKnownSymFS)
            {
                this.wellKnownSymFS1 = wellKnownSymFS1;
            }
        }
        
        /// <summary>
        /// Holds the two child nodes, both fixed at construction.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(SubscriptFSDebugView))]
        public class _SubscriptFS : ExprFS
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly ExprFS subscriptFS1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly ExprFS subscriptFS2;
            [DebuggerNonUserCode]
            public _SubscriptFS(ExprFS subscriptFS1, ExprFS subscriptFS2) : base(tag_SubscriptFS)
            {
                this.subscriptFS1 = subscriptFS1;
                this.subscriptFS2 = subscriptFS2;
            }
        }
        
        /// <summary>
        /// Holds only the message string.
        /// </summary>
        [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay()}"), DebuggerTypeProxy(typeof(ErrorMsgExprFSDebugView))]
        public class _ErrorMsgExprFS : ExprFS
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly string errorMsgExprFS1;
            [DebuggerNonUserCode]
            public _ErrorMsgExprFS(string errorMsgExprFS1) : base(tag_ErrorMsgExprFS)
            {
                this.errorMsgExprFS1 = errorMsgExprFS1;
            }
        }

        /// <summary>
        /// The debugger constructs these views with the case object, following the
        /// DebuggerTypeProxy attributes. Each view exposes the case's fields as properties carrying
        /// the same CompilationMapping indices as the base accessors. Nothing in this code creates
        /// them except through that attribute.
        /// </summary>
        [SpecialName]
        private class CompositeExprFSDebugView
        {
            /// <summary>
            /// Hidden so the debugger lists only the named properties, not the wrapped object a
            /// second time.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _CompositeExprFS _obj;
            [DebuggerNonUserCode]
            public CompositeExprFSDebugView(_CompositeExprFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
            public ExprFS CompositeExprFS1{[DebuggerNonUserCode] get {return _obj.compositeExprFS1;}}
            [CompilationMapping(SourceConstructFlags.Field, 0, 1), DebuggerNonUserCode]
            public FSharpList<ExprFS> CompositeExprFS2{[DebuggerNonUserCode] get {return _obj.compositeExprFS2;}}
            [CompilationMapping(SourceConstructFlags.Field, 0, 2), DebuggerNonUserCode]
            public bool CompositeExprFS3{[DebuggerNonUserCode] get {return _obj.compositeExprFS3;}}
        }

        [SpecialName]
        private class DoubleNumberFSDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _DoubleNumberFS _obj;
            [DebuggerNonUserCode]
            public DoubleNumberFSDebugView(_DoubleNumberFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
            public double DoubleNumberFS1{[DebuggerNonUserCode] get {return _obj.doubleNumberFS1;}}
            [CompilationMapping(SourceConstructFlags.Field, 1, 1), DebuggerNonUserCode]
            public bool DoubleNumberFS2{[DebuggerNonUserCode] get {return _obj.doubleNumberFS2;}}
        }

        [SpecialName]
        private class IntegerNumberFSDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _IntegerNumberFS _obj;
            [DebuggerNonUserCode]
            public IntegerNumberFSDebugView(_IntegerNumberFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
            public BigInt IntegerNumberFS1{[DebuggerNonUserCode] get {return _obj.integerNumberFS1;}}
            [CompilationMapping(SourceConstructFlags.Field, 2, 1), DebuggerNonUserCode]
            public bool IntegerNumberFS2{[DebuggerNonUserCode] get {return _obj.integerNumberFS2;}}
        }

        [SpecialName]
        private class RationalNumberFSDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _RationalNumberFS _obj;
            [DebuggerNonUserCode]
            public RationalNumberFSDebugView(_RationalNumberFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
            public BigRat RationalNumberFS1{[DebuggerNonUserCode] get {return _obj.rationalNumberFS1;}}
            [CompilationMapping(SourceConstructFlags.Field, 3, 1), DebuggerNonUserCode]
            public bool RationalNumberFS2{[DebuggerNonUserCode] get {return _obj.rationalNumberFS2;}}
        }

        /// <summary>
        /// Shows the jagged array as stored, so the debugger expands rows and then nested nodes.
        /// </summary>
        [SpecialName]
        private class ArrayExprFSDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _ArrayExprFS _obj;
            [DebuggerNonUserCode]
            public ArrayExprFSDebugView(_ArrayExprFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 4, 0), DebuggerNonUserCode]
            public ExprFS[][] ArrayExprFS1{[DebuggerNonUserCode] get {return _obj.arrayExprFS1;}}
        }

        [SpecialName]
        private class LetterSymFSDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _LetterSymFS _obj;
            [DebuggerNonUserCode]
            public LetterSymFSDebugView(_LetterSymFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 5, 0), DebuggerNonUserCode]
            public char LetterSymFS1{[DebuggerNonUserCode] get {return _obj.letterSymFS1;}}
            [CompilationMapping(SourceConstructFlags.Field, 5, 1), DebuggerNonUserCode]
            public bool LetterSymFS2{[DebuggerNonUserCode] get {return _obj.letterSymFS2;}}
        }

        [SpecialName]
        private class WordSymFSDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _WordSymFS _obj;
            [DebuggerNonUserCode]
            public WordSymFSDebugView(_WordSymFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 6, 0), DebuggerNonUserCode]
            public string WordSymFS1{[DebuggerNonUserCode] get {return _obj.wordSymFS1;}}
            [CompilationMapping(SourceConstructFlags.Field, 6, 1), DebuggerNonUserCode]
            public bool WordSymFS2{[DebuggerNonUserCode] get {return _obj.wordSymFS2;}}
        }

        /// <summary>
        /// Exposes the WKSID without the int conversion used for hashing.
        /// </summary>
        [SpecialName]
        private class WellKnownSymFSDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _WellKnownSymFS _obj;
            [DebuggerNonUserCode]
            public WellKnownSymFSDebugView(_WellKnownSymFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 7, 0), DebuggerNonUserCode]
            public WKSID WellKnownSymFS1{[DebuggerNonUserCode] get {return _obj.wellKnownSymFS1;}}
        }

        [SpecialName]
        private class SubscriptFSDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _SubscriptFS _obj;
            [DebuggerNonUserCode]
            public SubscriptFSDebugView(_SubscriptFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 8, 0), DebuggerNonUserCode]
            public ExprFS SubscriptFS1{[DebuggerNonUserCode] get {return _obj.subscriptFS1;}}
            [CompilationMapping(SourceConstructFlags.Field, 8, 1), DebuggerNonUserCode]
            public ExprFS SubscriptFS2{[DebuggerNonUserCode] get {return _obj.subscriptFS2;}}
        }

        /// <summary>
        /// Exposes only the message, the case's single field.
        /// </summary>
        [SpecialName]
        private class ErrorMsgExprFSDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private _ErrorMsgExprFS _obj;
            [DebuggerNonUserCode]
            public ErrorMsgExprFSDebugView(_ErrorMsgExprFS obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 9, 0), DebuggerNonUserCode]
            public string ErrorMsgExprFS1{[DebuggerNonUserCode] get {return _obj.errorMsgExprFS1;}}
        }
    }
}

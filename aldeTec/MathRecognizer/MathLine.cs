/*
 * Builds a flat, baseline-oriented layout of recognized ink symbols. Each Line holds Symbols in
 * the order they were accepted, and Line.Uses offers a new symbol to the existing ones from last
 * to first. The receiving symbol's Uses override decides whether the newcomer follows it on the
 * same line (Sib), is absorbed into its own sub-lines such as a radicand (Used), or is left alone
 * (Unused). Subclasses supply these rules for fraction bars, roots, parentheses holding rows of
 * lines, and integrals with an integrand. Bounds are built bottom-up by unioning stroke boxes with
 * child lines, Offset moves a symbol, its children and its ink together, and Print gives a
 * bracketed text form for inspection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using aldeTec.CharRecognizer;
using aldeTec.MathExpr;
using aldeTec.MathRecognizer;

namespace aldeTec.MathRecognizer
{
    /// <summary>
    /// Thrown when a symbol's recognition was changed during parsing, as NoModSym does for a '+'
    /// and minus pair, so the parse must be redone; Expln keeps the bare reason while Message
    /// carries the prefixed text.
    /// </summary>
    public class Reparse1Exception : ApplicationException
    {
        public string Expln;
        public Reparse1Exception(string expln) : base("A 1st-level symbol parse error occurred: " + expln) { Expln = expln; }
    }
    /// <summary>
    /// Carries the strokes that need to be recognized again; its message uses the same prefix text
    /// as Reparse1Exception.
    /// </summary>
    public class RerecogException : ApplicationException
    {
        public Microsoft.Ink.Strokes Stks;
        public RerecogException(Microsoft.Ink.Strokes stks) : base("A 1st-level symbol parse error occurred: ") { Stks = stks; }
    }

    /// <summary>
    /// Line represents a list of chars/symbols which occur along a baseline.  Unlike a Expr.Sequence, though, it 
    /// just has a flat list of symbols, and doesn't build a recursive expression structure.  So, for example, you
    /// can assgign superscripts and subscripts as effects of the line, without another symbol to recieve them directly. 
    /// </summary>
    public class Line
    {
        /// <summary>
        /// Kept in acceptance order; Last and the backward scan in Uses depend on that order.
        /// </summary>
        public List<Symbol> _syms = new List<Symbol>();
        public Symbol Last { get { return Empty ? null : _syms[_syms.Count - 1]; } }
        public bool Empty { get { return _syms.Count == 0; } }

        public Line() { }

        /// <summary>
        /// Returns true if n was placed anywhere in this line's structure. An empty line takes any
        /// symbol that has a recognition result; otherwise a symbol with a null Sym is refused
        /// outright.
        /// </summary>
        public bool Uses(Symbol n, bool inside, bool allowSupers)
        {
            if (n.Sym == null)
                return false;
            else if (_syms.Count == 0)
            {
                _syms.Add(n);
                return true;
            }
            else
            {
                // Scanning from the end lets the most recent symbol claim n first. Each symbol
                // also receives its right-hand neighbour, which NoModSym and RootSym use to refuse
                // n whenever they are not the last symbol.
                for (int i = _syms.Count - 1; i >= 0; i--)
                {
                    Symbol.Res used = _syms[i].Uses(n, (i < _syms.Count - 1 ? _syms[i + 1] : null), Symbol.SymTest.TestAll, inside, allowSupers);
                    // Sib means n continues the line after the asker, so it goes at the end of
                    // this line; Used means the asker stored n in its own sub-line, and the line
                    // itself stays unchanged.
                    if (used == Symbol.Res.Sib)
                        _syms.Add(n);
                    if (used != Symbol.Res.Unused)
                        return true;
                }
                // No symbol claimed n, so it is not added and the caller has to place it some
                // other way.
                return false;
            }
        }

        /// <summary>
        /// Uses the nominal x-height-to-baseline box for ellipses, whose dots sit only on the
        /// baseline, and the actual stroke box for every other symbol. Super and sub lines are not
        /// included.
        /// </summary>
        public Rectangle BaseLineBounds()
        {
            if (Empty)
                return Rectangle.Empty;
            Rectangle r = _syms[0].Sym == Recognition.Result.Special.Ellipses ? _syms[0].Bounds : _syms[0].StrokeBounds;
            for (int i = 1; i < _syms.Count; i++)
                r = Rectangle.Union(_syms[i].Sym == Recognition.Result.Special.Ellipses ? _syms[i].Bounds : _syms[i].StrokeBounds, r);
            return r;
        }

        /// <summary>
        /// Widens a tall, narrow line into a box centred on the same middle. Example: a single
        /// symbol 10 wide and 50 tall is too narrow (10 &lt; 40), so the result starts 15 to the
        /// left (5 - 20) and is 40 wide, keeping the centre in place. Lines with more symbols are
        /// widened only when narrower than half their height.
        /// </summary>
        public Rectangle EntryBounds()
        {
            if (Empty)
                return Rectangle.Empty;
            else if (_syms.Count == 1) //need special case so that the 1) paren has a nice big 
            {
                if (Bounds().Width > .8 * Bounds().Height)
                    return Bounds();
                else
                    return new Rectangle(Bounds().X + (int)(Bounds().Width * .5 - Bounds().Height * .4), Bounds().Y, (int)(Bounds().Height * .8), Bounds().Height);
            }
            else if (((double)Bounds().Width) / Bounds().Height > .5)
                return Bounds();
            else
                return new Rectangle(Bounds().X + (int)(Bounds().Width * .5 - Bounds().Height * .25), Bounds().Y, (int)(Bounds().Height * .5), Bounds().Height);
        }

        /// <summary>
        /// Union of every symbol's TotalBounds, so it includes their superscripts, subscripts and
        /// nested lines.
        /// </summary>
        public Rectangle Bounds()
        {
            if (Empty)
                return Rectangle.Empty;
            Rectangle r = _syms[0].TotalBounds;
            for (int i = 1; i < _syms.Count; i++)
                r = Rectangle.Union(_syms[i].TotalBounds, r);
            return r;
        }

        public string Print()
        {
            string s = "";
            foreach (Symbol sym in _syms)
                s += sym.Print();
            return s;
        }
    }

    /// <summary>
    /// Symbol represents a single letter, or any other character in the character set for this recognizer, that
    /// occurs on a line.  It doesn't build a nested expression structure, but instead it's attachment is understood to
    /// be implicitly defined from the parse context in which it is constructed.  (See Line.Uses(Symbol n)).
    /// </summary>
    public class Symbol
    {
        public static bool ParseParensToMatrices = true;
        /// <summary>
        /// When set, single characters print the first entry of r.alts instead of the chosen
        /// alternative.
        /// </summary>
        public static bool PrintTopAlternate = false;

        public Line Super = new Line();
        public Line Sub = new Line();

        public Recognition r;
        public Expr expr = null;

        /// <summary>
        /// Vertical positions of the x-height and baseline, copied from the recognition in the
        /// constructor.
        /// </summary>
        int xht;
        int bas;

        /// <summary>
        /// Prints a single character, a word or the special result's char, then appends any
        /// superscript as " ^ ( ... ) " and any subscript as "_[...]".
        /// </summary>
        public virtual string Print()
        {
            string s;
            if (Sym.Character != 0)
                s = PrintTopAlternate ? r.alts[0].Character.ToString() : Sym.Character.ToString();
            else if (Sym.Word != null)
                s = Sym.Word;
            else
                s = Recognition.Result.ToChar(Sym.Other).ToString();
            if (!Super.Empty)
                s += " ^ ( " + Super.Print() + " ) ";
            if (!Sub.Empty)
                s += "_[" + Sub.Print() + "]";
            return s;
        }

        public virtual void Offset(int x, int y)
        {
            // Children, this symbol's own recognition and its strokes all get the full offset.
            foreach (Symbol s in Sub._syms) s.Offset(x, y);
            foreach (Symbol s in Super._syms) s.Offset(x, y);

            r.Offset(x, y);
            foreach (Microsoft.Ink.Stroke st in r.strokes)
                st.Move(x, y);
        }
        public int Xht { get { return xht; } set { xht = value; } }
        public int Base { get { return bas; } set { bas = value; } }
        public Recognition.Result Sym { get { return r.alt; } }
        /// <summary>
        /// Stroke bounding box, or Rectangle.Empty when the recognition has no strokes.
        /// </summary>
        public Rectangle StrokeBounds { get { return r.strokes != null ? r.bbox : Rectangle.Empty; } }

        private Rectangle bounds;
        /// <summary>
        /// Nominal character box set by the constructor; DivSym overrides it.
        /// </summary>
        public virtual Rectangle Bounds { get { return bounds; } set { bounds = value; } }

        /// <summary>
        /// Empty child bounds are skipped because Rectangle.Union with Rectangle.Empty would
        /// stretch the result to the origin.
        /// </summary>
        public virtual Rectangle TotalBounds
        {
            get
            {
                Rectangle r = StrokeBounds, 
                         sup = Super.Bounds(), 
                         sub = Sub.Bounds();
                if (sup != Rectangle.Empty)
                    r = Rectangle.Union(r, sup);
                if (sub != Rectangle.Empty)
                    r = Rectangle.Union(r, sub);              
                return r;
            }
        }

        protected FeaturePointDetector _charreco;
        public FeaturePointDetector Charreco { get { return _charreco; } }

        public Symbol(FeaturePointDetector charreco, Recognition rec)
        {
            _charreco = charreco;
            r = rec;
            Xht = r.xheight;
            bas = r.baseline;
            // The nominal box spans the stroke width between x-height and baseline. Example:
            // strokes at Left 40 and width 12, x-height 100 and baseline 130 give (40, 100, 12,
            // 30).
            bounds = new Rectangle(StrokeBounds.Left, Xht, StrokeBounds.Width, (Base - Xht));
        }

        public override string ToString()
        {
            return GetType().Name + " " + Sym.Label();
        }

        /// <summary>
        /// Yields superscript symbols first, then subscript symbols.
        /// </summary>
        public virtual IEnumerable<Symbol> ChildSyms
        {
            get
            {
                foreach (Symbol s in Super._syms) yield return s;
                foreach (Symbol s in Sub._syms) yield return s;
            }
        }

        /// <summary>
        /// TestMods asks a symbol only to attach modifiers such as scripts; NoModSym and RootSym
        /// decline anything that is not TestAll-style placement under it.
        /// </summary>
        public enum SymTest { TestAll, TestMods, TestStrict };
        /// <summary>
        /// Sib: n follows this symbol on the same line. Used: this symbol absorbed n. Unused: no
        /// claim.
        /// </summary>
        public enum Res { Sib, Used, Unused };

        /// <summary>
        /// A plain Symbol never claims anything, so Line.Uses keeps searching earlier symbols.
        /// </summary>
        public virtual Res Uses(Symbol n, Symbol sibling, SymTest test, bool inside, bool allowSupers)
        {
            return Res.Unused;
        }

    }

    /// <summary>
    /// Symbol that never takes scripts itself and only accepts vertically aligned followers as
    /// siblings.
    /// </summary>
    public class NoModSym : Symbol
    {
        public NoModSym(FeaturePointDetector charreco, Recognition rec) : base(charreco, rec) { }

        /// <summary>
        /// Only the last symbol on a line can claim n, and never under TestMods. n is a sibling
        /// when the vertical gap is under half the taller height, or when n's nominal box overlaps
        /// these strokes vertically. Example: this spans 100 to 140 (h 40) and n spans 150 to 170,
        /// so (170-100)/40 = 1.75 and (140-150)/40 = -0.25 are both above -0.5, giving Sib.
        /// </summary>
        public override Res Uses(Symbol n, Symbol sibling, SymTest test, bool inside, bool allowSupers)
        {
            if (sibling != null || test == SymTest.TestMods)
                return Res.Unused;
            else
            {
                if (((double)n.StrokeBounds.Bottom - StrokeBounds.Top) / Math.Max(n.StrokeBounds.Height, StrokeBounds.Height) > -.5 &&
                    ((double)StrokeBounds.Bottom - n.StrokeBounds.Top) / Math.Max(n.StrokeBounds.Height, StrokeBounds.Height) > -.5 ||
                    n.Bounds.Bottom > StrokeBounds.Top && n.Bounds.Top < StrokeBounds.Bottom)
                {
                    // A '+' and a character with code 8722 that overlap horizontally are merged
                    // into one stroke set and classified again as a "+/-" recognition.
                    if (n.Bounds.Left < Bounds.Right && ((Sym.Character == 8722 && n.Sym.Character == '+') ||
                        (n.Sym.Character == 8722 && Sym.Character == '+')))
                    {
                        Microsoft.Ink.Strokes s = r.strokes.Ink.CreateStrokes();
                        s.Add(r.strokes); s.Add(n.r.strokes);
                        Charreco.FullClassify(n.r.strokes[0], new Recognition(s, "+/-", s.GetBoundingBox().Bottom, (s.GetBoundingBox().Top + s.GetBoundingBox().Bottom) / 2, false));
                        // The parse is abandoned here so the caller can restart with the
                        // reclassified strokes.
                        throw new Reparse1Exception("reinterpret + - as +/-");
                    }
                    return Res.Sib;
                }
                else
                    return Res.Unused;
            }
        }
    }
    public class DivSym : NoModSym
    {
        public DivSym(FeaturePointDetector charreco, Recognition rec) : base(charreco, rec) { }
        public override string Print()
        {
            string s = "";
            if (!Super.Empty)
                s = "[" + Super.Print() + "]";
            s += "DIV";
            if (!Sub.Empty)
                s += "[" + Sub.Print() + "]";
            return s;
        }
        /// <summary>
        /// The bar's nominal bounds cover its strokes plus the lines printed above and below it;
        /// assignments are ignored.
        /// </summary>
        public override Rectangle Bounds { get { return TotalBounds; } set { } }
    }

    public class RootSym : NoModSym
    {
        public override string Print()
        {
            string s = "sqrt[";
            if (!Super.Empty)
                s += Super.Print();
            s += "]";
            return s;
        }
        /// <summary>
        /// Super holds the radicand. An existing radicand's last symbol is asked first, using
        /// TestAll only if n's strokes touch the root sign, so symbols that only follow beside the
        /// root are limited to modifier tests.
        /// </summary>
        public override Res Uses(Symbol n, Symbol sibling, SymTest test, bool inside, bool allowSupers)
        {
            if (sibling != null) return Res.Unused;

            if (!Super.Empty)
            {
                bool overlaps = n.StrokeBounds.IntersectsWith(StrokeBounds);
                Res c = Super.Last.Uses(n, null, overlaps ? SymTest.TestAll : SymTest.TestMods, false, true);
                // A sibling of the radicand stays inside only while it starts left of the root
                // sign's right edge.
                if (c == Res.Sib && n.StrokeBounds.Left < StrokeBounds.Right)
                {
                    Super._syms.Add(n); return Res.Used;
                }
                else if (c == Res.Used) return Res.Used;
            }
            // n must reach above the lowest quarter of the root sign, or its nominal box must
            // overlap the sign vertically.
            if (test == SymTest.TestAll && (n.StrokeBounds.Bottom > StrokeBounds.Top && ((double)StrokeBounds.Bottom - n.StrokeBounds.Top) / StrokeBounds.Height > .25
                || n.Bounds.Bottom > StrokeBounds.Top && n.Bounds.Top < StrokeBounds.Bottom))
            {
                // The first radicand symbol is accepted when less than 40% of its width extends
                // past the sign. Example: sign right at 200 and n from 170 to 210 (width 40) gives
                // 10/40 = 0.25, so Used; n from 195 to 235 gives 0.875, so Sib.
                if (Super.Empty && ((double)n.StrokeBounds.Right - StrokeBounds.Right) / n.StrokeBounds.Width < .4)
                {
                    Super._syms.Add(n); return Res.Used;
                }
                else return Res.Sib;
            }
            else
                return Res.Unused;
        }
        public RootSym(FeaturePointDetector charreco, Recognition rec) : base(charreco, rec) { }
    }

    public class ParenSym : Symbol
    {
        /// <summary>
        /// lines holds the content lines, curLine is the line being filled, and rows groups lines
        /// into matrix cells, which Print reads as [row,column].
        /// </summary>
        public List<Line> lines = new List<Line>();
        public Line curLine = new Line();
        public List<List<Line>> rows = new List<List<Line>>();

        private bool closed = false;
        public bool Closed { get { return closed; } set { closed = value; } }
        public int ArrowID = -1;
        public string matrixOp = null;

        private Symbol closing = null;
        public Symbol Closing { get { return closing; } set { closing = value; } }
        private Symbol parse2closing;
        public Symbol Parse2Closing { get { return parse2closing; } set { parse2closing = value;}}

        /// <summary>
        /// True when there are no rows or exactly one row with one cell.
        /// </summary>
        public bool OneRow { get { return (rows.Count == 1 && rows[0].Count == 1) || rows.Count == 0; } }
        /// <summary>
        /// Moves the contained lines before the parenthesis itself and its own scripts.
        /// </summary>
        public override void Offset(int x, int y)
        {
            foreach (Line l in lines)
            {
                foreach (Symbol ls in l._syms)
                    ls.Offset(x, y);
            }
            base.Offset(x, y);
        }

        public ParenSym(FeaturePointDetector charreco, Recognition rec) : base(charreco, rec) { }

        /// <summary>
        /// Extends the base bounds with every contained line.
        /// </summary>
        public override Rectangle TotalBounds
        {
            get
            {
                Rectangle r = base.TotalBounds;
                if (lines.Count != 0)
                {
                    foreach (Line l in lines)
                        r = Rectangle.Union(l.Bounds(), r);
                }
                return r;
            }
        }

        /// <summary>
        /// Prints the bracket character, then every cell as "[i,j]:" followed by its contents.
        /// </summary>
        public override string Print()
        {
            string s = Sym.Character.ToString();
            for (int i = 0; i < rows.Count; i++)
                for (int j = 0; j < rows[i].Count; j++)
                    s += "[" + i + "," + j + "]" + ":" + rows[i][j].Print() + " ";
            return s;
        }

        /// <summary>
        /// Yields the contained lines' symbols, then the closing symbol if set; Super and Sub
        /// symbols are not included.
        /// </summary>
        public override IEnumerable<Symbol> ChildSyms
        {
            get
            {
                foreach (Line line in lines)
                    foreach (Symbol s in line._syms)
                        yield return s;

                if (closing != null)
                    yield return closing;
            }
        }
    }

    public class IntSym : Symbol
    {
        /// <summary>
        /// Symbols integrated over; Print places them after the limits.
        /// </summary>
        public Line Integrand = new Line();
        /// <summary>
        /// Moves the integrand before the sign and its limits.
        /// </summary>
        public override void Offset(int x, int y)
        {
            foreach (Symbol s in Integrand._syms)
                s.Offset(x, y);
            base.Offset(x, y);
        }

        public IntSym(FeaturePointDetector charreco, Recognition rec) : base(charreco, rec) { }

        /// <summary>
        /// Adds the integrand to the base bounds only when it has symbols, avoiding a union with an
        /// empty rectangle.
        /// </summary>
        public override Rectangle TotalBounds
        {
            get
            {
                if (!Integrand.Empty)
                    return Rectangle.Union(Integrand.Bounds(), base.TotalBounds);
                else
                    return base.TotalBounds;
            }
        }

        /// <summary>
        /// Prints the sign, then "^[upper]" and "_[lower]" when present, then the integrand with no
        /// separator.
        /// </summary>
        public override string Print()
        {
            string s = Sym.Character.ToString();
            if (!Super.Empty)
                s += "^[" + Super.Print() + "]";
            if (!Sub.Empty)
                s += "_[" + Sub.Print() + "]";
            if (!Integrand.Empty)
                s += Integrand.Print();

            return s;
        }
        /// <summary>
        /// Yields the superscript, then the subscript, then the integrand symbols.
        /// </summary>
        public override IEnumerable<Symbol> ChildSyms
        {
            get
            {
                foreach (Symbol s in Super._syms) yield return s;
                foreach (Symbol s in Sub._syms) yield return s;
                foreach (Symbol s in Integrand._syms) yield return s;
            }
        }
    }
}

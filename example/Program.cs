/*
 * Drives the expression rewrites and the math recognizer from outside the library. A list of
 * ExprFS terms goes through ExprTransform.divideTerms and is printed. Hand-made ink strokes,
 * wrapped as symbols, are then attached to a Line, and its Print output is written.
 */
using System;
using System.Drawing;
using System.Linq;
using aldeTec.CharRecognizer;
using aldeTec.MathExpr;
using aldeTec.MathRecognizer;
using Microsoft.FSharp.Collections;
using Microsoft.Ink;

// 6x, 3y and 9, each divided by 3.
ExprFS x = ExprFS.LetterSymFS('x', false), y = ExprFS.LetterSymFS('y', false);
ExprFS Times(params ExprFS[] args) => ExprFS.CompositeExprFS(ExprFS.WellKnownSymFS(WKSID.times), ListModule.OfArray(args), false);
var terms = ListModule.OfArray(new[] { Times(ExprFS.IntegerNumberFS(6, false), x), Times(ExprFS.IntegerNumberFS(3, false), y), ExprFS.IntegerNumberFS(9, false) });
// Prints a composite as its arguments joined by *, leaving out its head; letters and integers
// print as they are, and any other case is read as a rational.
string Show(ExprFS e) => e.IsCompositeExprFS() ? string.Join("*", e.CompositeExprFS2.Select(Show))
    : e.IsLetterSymFS() ? e.LetterSymFS1.ToString() : e.IsIntegerNumberFS() ? e.IntegerNumberFS1.ToString() : e.RationalNumberFS1.ToString();
Console.WriteLine("(6*x, 3*y, 9) / 3 = (" + string.Join(", ", ExprTransform.divideTerms(terms, ExprFS.IntegerNumberFS(3, false)).Select(Show)) + ")");

// Strokes for x, a superscript 2 and a y, laid out into one line.
Ink ink = new Ink();
FeaturePointDetector detector = new FeaturePointDetector();
Symbol Stroke(string alt, int left, int top, int right, int bottom)
{
    Strokes strokes = ink.CreateStrokes();
    // One straight segment from corner to corner, so the stroke's bounding box is exactly the
    // given rectangle.
    strokes.Add(ink.CreateStroke(new[] { new Point(left, top), new Point(right, bottom) }));
    return new NoModSym(detector, new Recognition(strokes, alt, bottom, top, false));
}
Line line = new Line();
Symbol letter = Stroke("x", 0, 10, 10, 20);
line.Uses(letter, false, true);
// The 2 spans y 0 to 8, wholly above the x's 10 to 20, and hangs from the letter's Super slot, not
// from the line.
letter.Super.Uses(Stroke("2", 11, 0, 15, 8), false, true);
line.Uses(Stroke("y", 20, 10, 30, 20), false, true);
Console.WriteLine("line: " + line.Print());

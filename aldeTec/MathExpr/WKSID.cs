namespace aldeTec.MathExpr {
    /// <summary>
    /// Well-known symbols, the heads of the operators that the rewrites recognise.
    /// </summary>
    public enum WKSID {
        plus,
        times,
        divide
    }
}

// The encoded strings of this class were not shipped: they are declared here with no text.
internal static class CharString
{
    public static readonly string bh;
    public static readonly string bi;
    public static readonly string bj;
    public static readonly string bk;
    public static readonly string bl;
    public static readonly string bm;
    public static readonly string bn;
    public static readonly string bo;
    public static readonly string bp;
    public static readonly string bq;
    public static readonly string br;
    public static readonly string bs;
    public static readonly string ca;
    public static readonly string cc;
    public static readonly string gx;
    public static readonly string gz;
    public static readonly string x;
}

namespace BribeDor
{
    /// <summary>
    /// Weighted link carrying a key and a weight.
    /// </summary>
    public class Link
    {
        static int kIncrementIdentifier = 0;

        static double kMaxFoundWeight = 0;
        int _hnKey;
        public double LinkWeight;

        #region properties

        public int GetKey { get { return _hnKey; } }
        
        #endregion
    }

}

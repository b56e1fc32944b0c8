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

        /// <summary>
        /// A link to the node at pKey of the next layer.
        /// </summary>
        public Link(int pKey, double pLinkWeight)
        {
            _hnKey = pKey;
            LinkWeight = pLinkWeight;
        }

        #region properties

        public int GetKey { get { return _hnKey; } }
        
        #endregion
    }

}

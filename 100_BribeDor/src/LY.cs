/*
 * Holds a layer's nodes in an untyped ArrayList, which callers read or replace as a whole through
 * NodeList.
 */
using System.Collections;

namespace BribeDor
{
    public class Layer
    {
        int _hnYIdentifier;
        ArrayList _pnvtNodeList;
        #region properties

        public ArrayList NodeList
        {
            get { return _pnvtNodeList; }
            set { _pnvtNodeList = value; }
        }
        #endregion
    }
}

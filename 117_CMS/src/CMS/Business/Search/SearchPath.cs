/*
 * Holds an ordered list of path parts and renders them as a backslash-separated display path.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.Search
{
    [Serializable]
    public class SearchPath : ISearchPath
    {
        public SearchPath(List<ISearchPathPart> pathOids)
        {
            _parts = pathOids;
        }

        List<ISearchPathPart> _parts = null;
        public List<ISearchPathPart> Parts
        {
            get
            {
                return _parts;
            }
            set
            {
                _parts = value;
            }
        }

        public string DisplayPath
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Null parts are skipped and every other part is followed by a backslash, so parts
                // Client and Case give Client\Case\ ending in a backslash; Parts must not be null.
                foreach (ISearchPathPart oid in _parts)
                {
                    if (oid == null)
                    {
                        continue;
                    }
                    sb.Append(oid.PartDisplayName);

                    sb.Append("\\");
                }

                return sb.ToString();
            }
        }
    }
}

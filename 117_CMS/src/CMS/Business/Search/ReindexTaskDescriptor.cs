/*
 * Pairs a name with a model id; both are set once in the constructor and are read-only outside it.
 */
using System;

namespace CMS.Business.Search
{
    [Serializable]
    public class ReindexTaskDescriptor
    {
        public ReindexTaskDescriptor(string name, string modelId)
        {
            Name = name;
            ModelId = modelId;
        }

        public string Name { get; private set; }
        public string ModelId { get; private set; }
    }
}

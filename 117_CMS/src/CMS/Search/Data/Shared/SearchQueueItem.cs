using CMS.Business.Archive.Util;
using System;

namespace CMS.Search.Data.Shared
{
    /// <summary>
    /// A search queue item.
    /// </summary>
    [Serializable]
    public class SearchQueueItem : ISearchQueueItem
    {
        /// <summary>
        /// Delegates to the byte[] overload and then overrides the default priority of 1.
        /// </summary>
        public SearchQueueItem(long id, string name, int objectId, string modelId, string eventType, int attempts, int priority, byte[] serialisedObject)
            : this( id, name, objectId, modelId, eventType, attempts, serialisedObject)
        {
            Priority = priority;
        }
        public SearchQueueItem(long id, string name, int objectId, string modelId, string eventType, int attempts, object obj)
            : this(id, name, objectId, modelId, eventType, attempts, null)
        {
            this.obj = obj;
        }

        #region private variables
        private object obj = null;
        private byte[] compressed = null;
        private long _id = -1;
        private string _name = string.Empty;
        private int _objectId = -1;
        private string _modelId = string.Empty;
        private string _eventType = string.Empty;
        private int _attempts = 0;
        /// <summary>
        /// Items built without an explicit priority keep 1.
        /// </summary>
        private int _priority = 1;
        #endregion

        #region public variables
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">the id.</param>
        /// <param name="name">the name.</param>
        /// <param name="objectId">the object id.</param>
        /// <param name="modelId">the model id.</param>
        /// <param name="eventType">the event type.</param>
        /// <param name="attempts">the number of attempts.</param>
        /// <param name="serialisedObject">the ondemand serialsied data.</param>
        public SearchQueueItem(long id, string name, int objectId, string modelId, string eventType, int attempts, byte[] serialisedObject)
        {
            this.ID = id;
            this.Name = name;
            this.ObjectId = objectId;
            this.Modeld = modelId;
            this.EventType = eventType;
            this.Attempts = attempts;
            this.SerialisedObject = serialisedObject;
        }

        /// <summary>
        /// The serach queue item identifier.
        /// </summary>
        public long ID { get { return _id; } private set { _id = value; } }

        /// <summary>
        /// The name of the element being indexed.
        /// </summary>
        public string Name { get { return _name; } private set { _name = value; } }

        /// <summary>
        /// The object identifier of the item being indexed.
        /// </summary>
        public int ObjectId { get { return _objectId; } private set { _objectId = value; } }

        /// <summary>
        /// The model identifier of the item being indexed.
        /// </summary>
        public string Modeld { get { return _modelId; } private set { _modelId = value; } }

        /// <summary>
        /// The type of event being performed on the data item.
        /// </summary>
        public string EventType { get { return _eventType; } private set { _eventType = value; } }

        /// <summary>
        /// The number of attempts to index the item.
        /// </summary>
        public int Attempts { get { return _attempts; } set { _attempts = value; } }

        /// <summary>
        /// The item's priority.
        /// </summary>
        public int Priority { get { return _priority; } private set { _priority = value; } }

        /// <summary>
        /// The item's serialisation of data.
        /// </summary>
        public byte[] SerialisedObject
        {
            get
            {
                // Compresses lazily on first read and then drops obj. After that the Object
                // property returns null, so read Object before SerialisedObject if both are
                // needed.
                if (compressed == null && obj != null)
                {
                    compressed = ZipUtil.SerialiseAndCompressToBytes(obj);
                    obj = null;
                }

                return compressed;
            }
            private set
            {
                compressed = value;
            }
        }

        /// <summary>
        /// The item's object data.
        /// </summary>
        public object Object { get { return obj; } }
        #endregion
    }
}

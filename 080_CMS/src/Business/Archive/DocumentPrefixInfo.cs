/*
 * Serializable value object for one document prefix: a name held by InfoBase plus a description,
 * tagged for the model layer with a fixed ModelId string.
 */
using System;

using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Business.Archive
{
    [Serializable]
    public class DocumentPrefixInfo : InfoBase
    {
        #region Fields

        private string description = null;

        #endregion Fields

        #region Properties

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        #endregion Properties

        #region CTOR

        /// <summary>
        /// Passes 0 and an empty string to InfoBase and leaves Description null, so ToString
        /// returns null until Description is set.
        /// </summary>
        public DocumentPrefixInfo() : base(0, "")
        {
        }

        public DocumentPrefixInfo(string name, string description)
            : base(0, name)
        {
            this.Description = description;
        }

        #endregion CTOR

        #region Overrides

        public override string ModelId
        {
            get { return "oe.documentprefixinfo"; }
        }

        public override string ToString()
        {
            return this.Description;
        }

        #endregion Overrides
    }
}

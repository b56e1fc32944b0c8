#region Using Directives

using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Diary;

#endregion

namespace CMS.Tag
{
	/// <summary>
	/// Information object for wrapping Info and Tag information, in lieu of a temporary table
	/// </summary>
	[Serializable]
	public class InfoTagsWrapper : InfoBase
	{
        #region Private Members

        /// <summary>
        /// Pairs one record's descriptor with its tags. GetInfoTags builds one per matching
        /// document.
        /// </summary>
        List<ITag> _tags = new List<ITag>();
        IDDInfoDescriptor _infoDes = null;

        #endregion

        #region Constructor
		
		public InfoTagsWrapper()
		{
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="infoDescriptor"></param>
        public InfoTagsWrapper(List<ITag> tags, IDDInfoDescriptor infoDescriptor)
            : base()
        {
            _tags = tags;
            _infoDes = infoDescriptor;
        }

        /// <summary>
        /// Gets the ID
        /// </summary>
        public override int ID
        {
            // Read from the descriptor, so InfoDescriptor must be set first. The parameterless
            // constructor leaves it null.
            get
            {
                return _infoDes.ID;
            }
            set
            {
                // Writes the base ID, which the getter above does not read.
                base.ID = value;
            }
        }

		/// <summary>
		/// Gets the attached tags
		/// </summary>
        public List<ITag> Tags
		{
			get
			{
				return _tags;
			}
			set
            {
                _tags = value;
            }
		}

        /// <summary>
        /// Gets the attached InfoDescriptor
        /// </summary>
        public IDDInfoDescriptor InfoDescriptor
        {
            get
            {
                return _infoDes;
            }
            set
            {
                _infoDes = value;
            }
        }

        /// <summary>
        /// Gets the model ID
        /// </summary>
        public override string ModelId
        {
            get
            {
                // Fixed for this type. It differs from the "oe.doc" model id stored on tag rows.
                return "oe.infotags";
            }
        }

        #endregion
    }
}

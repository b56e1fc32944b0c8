/*
 * Carries one document through booklet arrangement: an id, a name, a section id, an order
 * position, the document's info and a tag, all settable without checks. Order starts at
 * UNINITIALISED_INDEX, which BriefDocumentComparer reads as having no explicit position.
 */
using CMS.Business.Doc;
using System;

namespace CMS.Data.Doc.Booklet
{
	internal class BookletDocument
	{
		private int _id = -1;
		private string _name = String.Empty;
		private int _sectionId = -1;
		/// <summary>
		/// Static field initialisers run before any instance is built, so this reads -1 even though
		/// the field is declared further down.
		/// </summary>
		private int _order = UNINITIALISED_INDEX;
		private IDocumentInfo documentInfo = null;
        private string _tag = String.Empty;
		
		public BookletDocument()
		{
		}

		/// <summary>
		/// Reserved value.
		/// </summary>
		public static int UNINITIALISED_INDEX = -1;
		
		public virtual int ID
		{
			get 
			{
				return this._id; 
			}
			set 
			{
				this._id = value; 
			}
		}
		public virtual string Name
		{
			get 
			{
				return this._name; 
			}
			set 
			{
				this._name = value; 
			}
		}
		public virtual int SectionId
		{
			get 
			{
				return this._sectionId; 
			}
			set 
			{
				this._sectionId = value; 
			}
		}
		public int Order
		{
			get 
			{
				return this._order; 
			}
			set 
			{
				this._order = value; 
			}
		}
		public IDocumentInfo Document
		{
			get 
			{
				return this.documentInfo; 
			}
			set 
			{
				this.documentInfo = value; 
			}
		}

        public string Tag
        {
            get
            {
                return this._tag;
            }
            set
            {
                this._tag = value;
            }
        }
    }
}

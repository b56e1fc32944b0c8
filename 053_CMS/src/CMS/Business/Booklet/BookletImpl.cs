/*
 * Models a booklet definition whose properties carry component-model attributes (category,
 * description, size) for display in a property editor. ApplyCaseProfile reads the profile paths of
 * the case's data-driven model and turns them into a flat, ordered list of section entries, one
 * for each backslash-separated path segment. It also records the case's info id on the booklet. A
 * configuration flag decides whether profiles named after the model's booklet title are kept.
 */
using System;
using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Booklet;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Util;

namespace CMS.Business.Booklet
{
	/// <summary>
	/// Booklet Implementation
	/// </summary>
	[ Serializable( ) ]
	public class BookletImpl : IBooklet
	{
		/// <summary>
		/// Stays -1 until assigned. Sections built by ApplyCaseProfile copy this value as their
		/// BookletId.
		/// </summary>
		private int id = -1;
		private string name = string.Empty;
        private int infoId = -1;
        private string des = string.Empty;
        private int seperatorSheetId = -1;
        private bool inculudeEmptySections = false;

        #region Properties

		[ System.ComponentModel.Browsable( false ) ]
		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// The 200-character limit is declared only by attribute; this setter stores whatever value
		/// it is given.
		/// </summary>
		[ System.ComponentModel.Category( "General" ) ]
		[ System.ComponentModel.Description( "The name of the template." ) ]
		[ MaxSizeAttribute( 200 ) ]
		[ System.ComponentModel.TypeConverter( typeof(PropertySize) ) ]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

        [System.ComponentModel.Browsable(false)] 
        public int InfoId
        {
            get { return infoId; }
            set { infoId = value; }
        }

		[ System.ComponentModel.Category( "General" ) ]
		[ System.ComponentModel.Description( "A description of the template." ) ]
		[ MaxSizeAttribute( 500 ) ]
        [System.ComponentModel.TypeConverter(typeof(PropertySize))]
		public string Description
		{
			get { return des; }
			set { des = value; }
		}

        [System.ComponentModel.Browsable(false)]
        public int SeperatorSheetId
        {
            get { return seperatorSheetId; }
            set { seperatorSheetId = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IncludeEmptySections
        {
            get { return inculudeEmptySections; }
            set { inculudeEmptySections = value; }
        }
		#endregion

		/// <summary>
		/// Applies the documents case profile to this booklet
		/// </summary>
		/// <param name="infoDes">The info descriptor of the case</param>
        public List<IBookletContent> ApplyCaseProfile(IDDInfoDescriptor infoDes)
		{
            // A model lookup that returns null makes the later model.Profile access throw.
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(infoDes.ModelId);

            List<string> profiles = new List<string>();
            // The flag defaults to false. In that case a profile is dropped when it equals the
            // booklet title, or the title plus "s", ignoring case. With title "Exhibit", "exhibit"
            // and "Exhibits" are dropped, while "Exhibits\Part A" is kept because the whole string
            // is compared.
            bool folderEnabled = CMSConfigurationSettings.GetConfigBoolean("cms.template.booklet.folder.enabled", false);
            if (folderEnabled)
            {
                profiles.AddRange(model.Profile);
            }
            else
            {
                foreach (string profile in model.Profile)
                {
                    if (!profile.ToLower().Equals(model.BookletTitle.ToLower()) && !profile.ToLower().Equals(model.BookletTitle.ToLower() + "s"))
                    {
                        profiles.Add(profile);
                    }
                }
            }

            // This changes the booklet itself, not only the returned list.
            InfoId = infoDes.ID;

            List<IBookletContent> list = new List<IBookletContent>();
            int order = 1;
            foreach (string profile in profiles)
            {
                // "A\B" produces section A at level 1 and section B at level 2.
                string[] levels = profile.Split('\\');
                for (int i = 0; i < levels.Length; i++)
                {
                    IBookletContent section = new BookletContentImpl(BookletContentType.Section);
                    section.Name = levels[i];
                    section.Level = i + 1;
                    // The counter advances for every segment, including duplicates that are later
                    // discarded. For "A\B" then "A\C", the orders are A=1, B=2, C=4.
                    section.Order = order++;
                    section.BookletId = ID;

                    bool dup = false;
                    foreach (IBookletContent sec in list)
                    {
                        // Duplicates are matched by level and case-insensitive name across the
                        // whole list, not under the same parent. For "A\X" then "B\X", only the
                        // first X at level 2 is kept.
                        if (sec.Level == section.Level && string.Compare(sec.Name, section.Name, true) == 0)
                        {
                            dup = true;
                        }
                    }
                    if (!dup)
                    {
                        list.Add(section);
                    }
                }
            }
            return list;
		}
	}
}

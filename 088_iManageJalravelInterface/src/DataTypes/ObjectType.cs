using System;
using System.ComponentModel;

namespace iManage.Jalravel.Interface.DataTypes
{
    /// <summary>
    /// Common Enumeration that defines a set of Object Types supported by Jalravel
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// A Jalravel Folder
        /// </summary>
        [DescriptionAttribute("Folder")]
        Folder = 0,
        /// <summary>
        /// A Jalravel Docment
        /// </summary>
        [DescriptionAttribute("Document")]
        Document = 1,
        /// <summary>
        /// A Jalravel Data driven Object
        /// </summary>
        [DescriptionAttribute("DataDriven Object")]
        DDObject = 2,
        /// <summary>
        /// A Jalravel User
        /// </summary>
        [DescriptionAttribute("User")]
        User = 3,
        /// <summary>
        /// A Jalravel Matter
        /// </summary>
        [DescriptionAttribute("Matter")]
        Matter = 4,
        /// <summary>
        /// A Jalravel Client
        /// </summary>
        [DescriptionAttribute("Client")]
        Client = 5,
        /// <summary>
        /// A Jalravel Email
        /// </summary>
        [DescriptionAttribute("Email")]
        Email = 6,
        /// <summary>
        /// A Jalravel Entity
        /// </summary>
        [DescriptionAttribute("Entity")]
        Entity = 7,

        /// <summary>
        /// A Jalravel Prospect
        /// </summary>
        [DescriptionAttribute("Prospect")]
        Prospect = 8,

        /// <summary>
        /// A Jalravel Conflict Check
        /// </summary>
        [DescriptionAttribute("Conflict Check")]
        ConflictCheck = 9,

        /// <summary>
        /// A Jalravel Document or an Email
        /// </summary>
        [DescriptionAttribute("Document Or Email")]
        DocOrEmail = 100,

        DOCUMENT = Document,
        CLIENT = Client,
        MATTER = Matter,
        PROSPECT = Prospect,
        CONFLICTCHECK = ConflictCheck,
        ENTITY = Entity
    }
}

/*
 * Holds a saved cube layout: a named record whose layout is stored as raw bytes in LayoutData,
 * along with audit fields, a soft-delete flag and an access-control link. The constructor and the
 * deserialization hook both call Initialise, which currently does nothing. Any defaults added
 * there reach both new and deserialized objects. The resource name shown for access control comes
 * from CubeLayoutID.
 */
namespace LANBEREX.Infrastructure.Domain
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.Entity.Spatial;
	using System.Runtime.Serialization;
	


    /// <summary>
    /// Summary description for CubeLayout.
    /// </summary>
    [DataContractAttribute]
    public class CubeLayout : EntityBase, IAccessControlledResource
    {
        #region IAccessControlledResource

        /// <summary>
        /// An id of 0 marks an unsaved layout, giving "CubeLayout (New)"; id 17 gives "CubeLayout
        /// (17)".
        /// </summary>
        String IAccessControlledResource.ResourceName {
            get { return "CubeLayout (" + (CubeLayoutID == 0 ? "New" : CubeLayoutID.ToString ()) + ")"; }
        }
        #endregion

        #region Construction

		/// <summary>
		/// Constructs a CubeLayout object
		/// </summary>
		public CubeLayout() {
			// Runs the shared set-up, which is empty at present, so a new object keeps language
			// defaults for every property.
			Initialise();
		}

		#region [ Deserialisation ] 

        /// <summary>
        /// The data-contract serializer skips constructors, so this hook calls the same set-up
        /// before member values are read into the object.
        /// </summary>
        [OnDeserializing]
		private void OnDeserializing(StreamingContext sc) {
			Initialise();
		}
		#endregion // Deserialisation
		/// <summary>
		/// Kept empty, because this type has no collections to create. Anything placed here runs
		/// for both constructed and deserialized objects.
		/// </summary>
		private void Initialise() {
		}
		#endregion // Construction

		#region [ Properties ]

			#region CubeLayoutID	
			/// <summary>
			/// CubeLayoutID
			/// </summary>
			[DataMemberAttribute()]
			public long CubeLayoutID { get; set; }
			#endregion // CubeLayoutID

			#region CubeName	
			/// <summary>
			/// CubeName
			/// </summary>
			[DataMemberAttribute()]
			public String CubeName { get; set; }
			#endregion // CubeName

			#region Name	
			/// <summary>
			/// Name
			/// </summary>
			[DataMemberAttribute()]
			public String Name { get; set; }
			#endregion // Name

			#region Description	
			/// <summary>
			/// Description
			/// </summary>
			[DataMemberAttribute()]
			public String Description { get; set; }
			#endregion // Description

			#region CreatedOn	
			/// <summary>
			/// CreatedOn
			/// </summary>
			[DataMemberAttribute()]
			public DateTime CreatedOn { get; set; }
			#endregion // CreatedOn

			#region CreatedBy	
			/// <summary>
			/// CreatedBy
			/// </summary>
			[DataMemberAttribute()]
			public String CreatedBy { get; set; }
			#endregion // CreatedBy

			#region LastUpdatedOn	
			/// <summary>
			/// LastUpdatedOn
			/// </summary>
			[DataMemberAttribute()]
			public DateTime LastUpdatedOn { get; set; }
			#endregion // LastUpdatedOn

			#region LastUpdatedBy	
			/// <summary>
			/// LastUpdatedBy
			/// </summary>
			[DataMemberAttribute()]
			public String LastUpdatedBy { get; set; }
			#endregion // LastUpdatedBy

			#region Timestamp	
			/// <summary>
			/// Timestamp
			/// </summary>
			[DataMemberAttribute()]
			public Byte[] Timestamp { get; set; }
			#endregion // Timestamp

			#region ACLGuid	
			/// <summary>
			/// ACLGuid
			/// </summary>
			[DataMemberAttribute()]
			public Guid? ACLGuid { get; set; }
			#endregion // ACLGuid

			#region IsDeleted	
			/// <summary>
			/// IsDeleted
			/// </summary>
			[DataMemberAttribute()]
			public bool IsDeleted { get; set; }
			#endregion // IsDeleted

			#region UniqueID	
			/// <summary>
			/// UniqueID
			/// </summary>
			[DataMemberAttribute()]
			public Guid UniqueID { get; set; }
			#endregion // UniqueID

			#region LayoutData	
			/// <summary>
			/// LayoutData
			/// </summary>
			[DataMemberAttribute()]
			public Byte[] LayoutData { get; set; }
			#endregion // LayoutData

		#region Complex Properties

			#region ACL	
			/// <summary>
			/// Gets or sets the ACL
			/// </summary>
			public virtual ResourceACL ACL  { get; set; }
			#endregion //  ACL


		#endregion // Complex Properties

		#endregion // Properties


	}//CubeLayout
} // LANBEREX.Infrastructure.Domain

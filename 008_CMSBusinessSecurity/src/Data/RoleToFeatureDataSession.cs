/*
 * Stores, reads and deletes rows of the role_feature table, each linking an integer role ID to a
 * feature GUID with a one-byte CRUD permission mask. Create and update turn the four permission
 * checks on an IRoleToFeature into a BitArray and then a single byte. Every read path hands its
 * data reader to MakeRolesToFeatures, which turns the byte back into permission names. Every
 * method opens its own connection and disposes it before returning, so no state is shared between
 * calls. GetUserRoles reads the separate userrole table into a name-to-ID map.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Data;

namespace CMS.Business.Security.Data
{
    /// <summary>
    /// The DataSession for the role and feature map.
    /// </summary>
    public class RoleToFeatureDataSession : ASqlDataTier
    {
        private const string TABLE_NAME = "role_feature";
        /// <summary>
        /// The composite primary key on role and feature allows at most one mask per pair, and with
        /// IGNORE_DUP_KEY off a second insert for the same pair fails with an error rather than
        /// being skipped.
        /// </summary>
        private const string CREATE_SQL = @"CREATE TABLE [dbo].[role_feature](
	        [role_id_fk] [int] NOT NULL,
	        [feature_id_fk] [uniqueidentifier] NOT NULL,
	        [crud_bitmask] [binary](1) NOT NULL,
         CONSTRAINT [PK_role_feature] PRIMARY KEY CLUSTERED 
        (
	        [role_id_fk] ASC,
	        [feature_id_fk] ASC
        )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
        ) ON [PRIMARY]";

        public RoleToFeatureDataSession()
        {

        }

        public IRoleToFeature CreateRoleToFeature(IRoleToFeature roleToFeature)
        {
            //Convert the feature permissions to the BitMask
            var create = roleToFeature.HasPermission(new[] { "CREATE" });
            var read = roleToFeature.HasPermission(new[] { "READ" });
            var update = roleToFeature.HasPermission(new[] { "UPDATE" });
            var delete = roleToFeature.HasPermission(new[] { "DELETE" });

            // Bit order matters: index 0 is CREATE, 1 READ, 2 UPDATE and 3 DELETE, matching the
            // Get(0) to Get(3) checks in MakeRolesToFeatures. Changing one side without the other
            // swaps permissions.
            var permissions = new BitArray(new[] {create, read, update, delete});
            // For a role with only READ and UPDATE, bits 1 and 2 are set and the byte stored is 6.
            var binary = ConvertBitArrayToBinary(permissions);
            //Write to DB
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // Inserts a new row. A second insert for an existing role and feature pair is
                // rejected by the primary key with an exception.
                using (var cmd = new SqlCommand(@"INSERT INTO [dbo].[role_feature] ([role_id_fk],[feature_id_fk] ,[crud_bitmask]) VALUES
                    (@roleIdFk ,@featureIdFk ,@crudBitmask)", conn))
                {
                    cmd.Parameters.AddWithValue(@"@roleIdFk", roleToFeature.RoleId);
                    cmd.Parameters.AddWithValue(@"@featureIdFk", roleToFeature.FeatureId);
                    cmd.Parameters.AddWithValue(@"@crudBitmask", binary);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            // Returns the same object it was given; nothing is read back from the database.
            return roleToFeature;
        }

        public IRoleToFeature UpdateRoleToFeature(IRoleToFeature roleToFeature)
        {
            //Convert the feature permissions to the BitMask
            var create = roleToFeature.HasPermission(new[] { "CREATE" });
            var read = roleToFeature.HasPermission(new[] { "READ" });
            var update = roleToFeature.HasPermission(new[] { "UPDATE" });
            var delete = roleToFeature.HasPermission(new[] { "DELETE" });

            var permissions = new BitArray(new[] { create, read, update, delete });
            var binary = ConvertBitArrayToBinary(permissions);
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // Only the mask is rewritten; role and feature identify the row and are not
                // changed. If no row matches, nothing is updated and no error is raised, because
                // the row count from ExecuteNonQuery is not checked.
                using (var cmd = new SqlCommand(@"UPDATE [dbo].[role_feature] SET [crud_bitmask]=@crudBitmask " +
                                                "WHERE [role_id_fk]=@roleIdFk AND [feature_id_fk]=@featureIdFk", conn))
                {
                    cmd.Parameters.AddWithValue(@"@roleIdFk", roleToFeature.RoleId);
                    cmd.Parameters.AddWithValue(@"@featureIdFk", roleToFeature.FeatureId);
                    cmd.Parameters.AddWithValue(@"@crudBitmask", binary);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            return roleToFeature;
        }

        public IRoleToFeature GetRoleToFeature(System.Guid featureId, int roleId)
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var cmd = new SqlCommand(@"SELECT * FROM [dbo].[role_feature] WHERE [feature_id_fk]=@featureIdFk " +
                                                "AND [role_id_fk]=@roleIdFk", conn))
                {
                    cmd.Parameters.AddWithValue(@"@roleIdFk", roleId);
                    cmd.Parameters.AddWithValue(@"@featureIdFk", featureId);
                    cmd.Connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        var roles = MakeRolesToFeatures(reader);
                        // The primary key allows at most one matching row, so the first element is
                        // the only one. Null means the pair has no mapping.
                        return roles.Count > 0 ? roles[0] : null;
                    }
                }
            }
        }

        /// <summary>
        /// All features mapped to one role; an empty list when the role has none.
        /// </summary>
        public List<IRoleToFeature> GetRolesToFeatures(int roleId)
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var cmd = new SqlCommand(@"SELECT * FROM [dbo].[role_feature] WHERE [role_id_fk]=@roleIdFk", conn))
                {
                    cmd.Parameters.AddWithValue(@"@roleIdFk", roleId);
                    cmd.Connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        return MakeRolesToFeatures(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Every row in the table, unfiltered.
        /// </summary>
        public List<IRoleToFeature> GetRolesToFeatures()
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var cmd = new SqlCommand(@"SELECT * FROM [dbo].[role_feature]", conn))
                {
                    cmd.Connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        return MakeRolesToFeatures(reader);
                    }
                }
            }
        }

        /// <summary>
        /// All roles mapped to one feature; an empty list when there are none.
        /// </summary>
        public List<IRoleToFeature> GetRolesToFeatures(System.Guid featureId)
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var cmd = new SqlCommand(@"SELECT * FROM [dbo].[role_feature] WHERE [feature_id_fk]=@featureIdFk", conn))
                {
                    cmd.Parameters.AddWithValue(@"@featureIdFk", featureId);
                    cmd.Connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        return MakeRolesToFeatures(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Deleting a pair that is not present affects no rows and raises no error.
        /// </summary>
        public void DeleteRoleToFeature(System.Guid featureId, int roleId)
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var cmd = new SqlCommand(@"DELETE FROM [dbo].[role_feature] WHERE [feature_id_fk]=@featureIdFk " +
                                                "AND [role_id_fk]=@roleIdFk", conn))
                {
                    cmd.Parameters.AddWithValue(@"@featureIdFk", featureId);
                    cmd.Parameters.AddWithValue(@"@roleIdFk", roleId);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
        
        public Dictionary<string,int> GetUserRoles()
        {
            // Keys compare ignoring case under the invariant culture, so lookups work with any
            // casing even though names are stored upper-cased.
            var roles = new Dictionary<string,int>(System.StringComparer.InvariantCultureIgnoreCase);
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                var sql = @"select [id],[name] from [userrole]";
                using (var cmd = new SqlCommand(sql,conn))
                {
                    conn.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        var name = ((string)reader["name"]).ToUpper();
                        // When two roles share a name up to case, the one the reader returns first
                        // keeps its ID and later ones are skipped.
                        if (!roles.ContainsKey(name))
                        {
                            roles.Add(name, (int)reader["id"]);
                        }
                    }
                }
            }
            return roles;
        }

        /// <summary>
        /// Makes role features from the db reader.
        /// </summary>
        private List<IRoleToFeature> MakeRolesToFeatures(SqlDataReader reader)
        {
            var roles = new List<IRoleToFeature>();
            // Reads the reader to the end; callers get nothing more from it afterwards.
            while (reader.Read())
            {
                //Convert the bitmask to permissions
                var permissions = ConvertBinaryToBitArray((byte[])reader["crud_bitmask"]);

                IList<string> permissionNames = new List<string>();
                if (permissions.Get(0))
                    permissionNames.Add("CREATE");
                if (permissions.Get(1))
                    permissionNames.Add("READ");
                if (permissions.Get(2))
                    permissionNames.Add("UPDATE");
                if (permissions.Get(3))
                    permissionNames.Add("DELETE");

                // Names are added in CREATE, READ, UPDATE, DELETE order, so a stored byte of 6
                // yields READ and UPDATE.
                roles.Add(new RoleToFeature((int)reader["role_id_fk"], (System.Guid)reader["feature_id_fk"],
                          permissionNames));
            }
            return roles;
        }

        private BitArray ConvertBinaryToBitArray(byte[] binary)
        {
            // A BitArray built from one byte has eight bits with bit 0 the least significant, so
            // byte 6 gives bits 1 and 2 set.
            var array = new BitArray(new[] {binary.ToArray()[0]});
            return array;
        }

        private byte[] ConvertBitArrayToBinary(BitArray bitArray)
        {
            // With the four-bit array built by the create and update methods, 4 / 4 gives a
            // one-byte buffer. CopyTo packs bit 0 into the lowest bit of that byte.
            var binary = new byte[bitArray.Length / 4];
            bitArray.CopyTo(binary, 0);
            // Returns a new one-element array holding just the first byte.
            return new[] {binary[0]};
        }

        protected override List<TableDescriptor> GetTableDescriptors()
        {
            // Describes the single table this session owns, with an empty column list and a null
            // final argument.
            var table = new TableDescriptor(TABLE_NAME, CREATE_SQL, new List<TableDescriptor.ColumnDescriptor>(), null);
            return new List<TableDescriptor> { table };
        }
    }
}

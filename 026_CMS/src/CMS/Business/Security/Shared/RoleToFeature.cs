/*
 * Holds one role's grant on one feature as a list of permission strings plus four flags, one each
 * for CREATE, READ, UPDATE and DELETE. The constructor sets the flags once, comparing without
 * case. HasPermission and HasAllPermissions answer from the flags only, while Permissions exposes
 * the original strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CMS.Business.Security.Shared
{
  [Serializable]
  public class RoleToFeature : IRoleToFeature
  {
    IList<string> _permissions = null;
    /// <summary>
    /// Four ints give 128 bits, all false at first. Only bits 0 to 3 are used, in the order CREATE,
    /// READ, UPDATE, DELETE.
    /// </summary>
    private BitArray _bits = new BitArray(new int[4]);

    #region Constructors

    public RoleToFeature(int roleId, Guid featureId,
      IList<string> crudType)
    {
      RoleId = roleId;
      FeatureId = featureId;
      // The list is kept, not copied. Strings other than the four CRUD names stay in it but set no
      // flag.
      _permissions = crudType;

      // set the bits for each operation type
      foreach (string oper in _permissions)
      {
        if (string.Compare(oper, "CREATE", true) == 0)
        {
          _bits.Set(0, true);
        }
        else if (string.Compare(oper, "READ", true) == 0)
        {
          _bits.Set(1, true);
        }
        else if (string.Compare(oper, "UPDATE", true) == 0)
        {
          _bits.Set(2, true);
        }
        else if (string.Compare(oper, "DELETE", true) == 0)
        {
          _bits.Set(3, true);
        }
      }
    }
    #endregion

    public bool HasAllPermissions
    {
      get
      {
        return _bits.Get(0) && _bits.Get(1) && _bits.Get(2) && _bits.Get(3);
      }
    }

    #region IRoleToFeature Interface

    public int RoleId { get; private set; }
    public Guid FeatureId { get; private set; }


    /// <summary>
    /// Every listed type must be granted: an unknown type or an unset flag returns false at once,
    /// and an empty list returns true. For example, with only READ granted, ["read"] gives true,
    /// while ["READ","UPDATE"] stops at UPDATE and gives false.
    /// </summary>
    public bool HasPermission(IList<string> crudTypes)
    {
      bool bIsAuthorized = true;
      foreach (string crudType in crudTypes)
      {
        if (string.Compare(crudType, "CREATE", true) == 0)
        {
          bIsAuthorized = _bits.Get(0);
        }
        else if (string.Compare(crudType, "READ", true) == 0)
        {
          bIsAuthorized = _bits.Get(1);
        }
        else if (string.Compare(crudType, "UPDATE", true) == 0)
        {
          bIsAuthorized = _bits.Get(2);
        }
        else if (string.Compare(crudType, "DELETE", true) == 0)
        {
          bIsAuthorized = _bits.Get(3);
        }
        else
        {
          bIsAuthorized = false;
        }
        if (!bIsAuthorized)
        {
          return false;
        }
      }
      return true;
    }

    public ReadOnlyCollection<string> Permissions
    {
      get
      {
        // ReadOnlyCollection wraps the stored list, so later changes to the list passed to the
        // constructor show through.
        return new ReadOnlyCollection<string>(_permissions);
      }
    }

    #endregion
  }
}

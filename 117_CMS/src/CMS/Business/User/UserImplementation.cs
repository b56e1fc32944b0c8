/*
 * Serializable data objects for users, roles and groups, each built on InfoBase with an ID and a
 * name. Equals and GetHashCode for all three use only the ID, so two objects with the same ID
 * count as equal whatever their other fields hold. The parameterless constructors give ID -1. Each
 * Clone builds a new object through the full constructor. A user clone shares its role objects,
 * and a group clone gets an empty user list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Business.User
{
  [Serializable]
  public class UserInfo : InfoBase, IUserInfo
  {

    /// <summary>
    /// Returns one shared, mutable instance, so any change to it is seen by every caller.
    /// </summary>
    public static UserInfo EmptyUser
    {
      get
      {
        return emptyUser;
      }
    }
    /// <summary>
    /// Public static and not readonly, so these sentinel IDs can be reassigned at runtime. The
    /// value -1 is also the ID given by the parameterless constructors.
    /// </summary>
    public static int INVALID_USER_ID = -1;
    public static int OTHER_USER_ID = -2;
    private static UserInfo emptyUser = new UserInfo();
    private Guid uniqueId = new Guid();
    private string password = string.Empty;
    private bool passwordHashed = false;
    private string friendlyName = string.Empty;
    private string email = string.Empty;
    private string workPhoneNumber = string.Empty;    
    /// <summary>
    /// Defaults to the local time zone of the machine running the code.
    /// </summary>
    private TimeZoneInfo timezone = TimeZoneInfo.Local;
    private string _initials = string.Empty;
    private bool _active = true;
    private string departmentName = string.Empty;
    private string emailID = string.Empty;
    /// <summary>
    /// HasRole expects this list to hold UserRoleInfo items.
    /// </summary>
    private ArrayList userRoles = new ArrayList();

    /// <summary>
    /// The constructor copies ID, name, password, friendly name, email, phone, time zone, initials
    /// and active flag. PasswordHashed, SecurityGuid, DepartmentName and EmailID keep their
    /// defaults. ArrayList.Clone is shallow, so the clone's list holds the same role objects as the
    /// original.
    /// </summary>
    public object Clone()
    {
      UserInfo clone = new UserInfo(this.ID, this.Name, this.Password, this.FriendlyName,
                                    this.Email, this.WorkPhoneNumber, this.Timezone, this.Initials, this.Active);

      clone.UserRoles = this.UserRoles.Clone() as ArrayList;
      return clone;
    }

    public UserInfo()
      : base(-1, string.Empty)
    {
    }

    private UserInfo(int userID)
      : base(userID, string.Empty)
    {
    }
    public override string ModelId
    {
      get { return "oe.user"; }
    }


    /// <summary>
    /// The time zone and phone number are written straight to their fields. The other values go
    /// through their setters, which only store them, so the result is the same.
    /// </summary>
    public UserInfo(int id, string name, string password, string friendlyName, string email, string workPhoneNumber, TimeZoneInfo timezone, string initials, bool active)
      : base(id, name)
    {
      Password = password;
      FriendlyName = friendlyName;
      Email = email;
      this.workPhoneNumber = workPhoneNumber;
      this.timezone = timezone;
      Initials = initials;
      Active = active;
    }

    public string Initials
    {
      get
      {
        return _initials;
      }
      set
      {
        _initials = value;
      }
    }

    public bool Active
    {
      get
      {
        return _active;
      }
      set
      {
        _active = value;
      }
    }

    public string Password
    {
      get
      {
        return password;
      }
      set
      {
        password = value;
      }
    }

    public bool PasswordHashed
    {
      get { return passwordHashed; }
      set { passwordHashed = value; }
    }

    public Guid SecurityGuid
    {
      get => uniqueId;
      set => uniqueId = value;
    }
    
    public string Email
    {
      get
      {
        return email;
      }
      set
      {
        email = value;
      }
    }

    public string WorkPhoneNumber
    {
      get
      {
        return workPhoneNumber;
      }
      set
      {
        workPhoneNumber = value;
      }
    }

    public TimeZoneInfo Timezone
    {
      get
      {
        return timezone;
      }
      set
      {
        timezone = value;
      }
    }

    public string FriendlyName
    {
      get
      {
        return friendlyName;
      }
      set
      {
        friendlyName = value;
      }
    }

    public string DepartmentName
    {
      get
      {
        return departmentName;
      }
      set
      {
        departmentName = value;
      }
    }

    public string EmailID
    {
      get
      {
        return emailID;
      }
      set
      {
        emailID = value;
      }
    }

    public ArrayList UserRoles
    {
      get
      {
        return userRoles;
      }
      set
      {
        userRoles = value;
      }
    }

    /// <summary>
    /// Scans the roles in order and compares names with ordinal, case-sensitive string equality.
    /// Null entries are skipped. An item that is not a UserRoleInfo makes the foreach cast throw
    /// InvalidCastException.
    /// </summary>
    public bool HasRole(string userRole)
    {
      foreach (UserRoleInfo info in UserRoles)
      {
        if (info == null)
          continue;
        if (info.Name == userRole)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Matches by name only, not by ID. A null argument throws when its Name is read.
    /// </summary>
    public bool HasRole(UserRoleInfo userRoleInfo)
    {
      return HasRole(userRoleInfo.Name);
    }

    /// <summary>
    /// Returning the ID keeps the hash consistent with Equals.
    /// </summary>
    public override int GetHashCode()
    {
      return ID;
    }

    /// <summary>
    /// Only IDs are compared. For example, two users with ID 5 and different names are equal, and
    /// every default-constructed user (ID -1) equals every other one.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (!(obj is UserInfo))
      {
        return false;
      }
      UserInfo userInfo = obj as UserInfo;

      return ID.Equals(userInfo.ID);
    }

    /// <summary>
    /// Returns FriendlyName, which may be empty for a default-constructed user.
    /// </summary>
    public override string ToString()
    {
      return FriendlyName;
    }

  }

  [Serializable]
  public class UserRoleInfo : InfoBase, IUserRoleInfo
  {
    public static int INVALID_USER_ROLE_ID = -1;
    private string description = string.Empty;
    private int unitCost = 0;

    /// <summary>
    /// All four fields are copied, so the clone is independent of the original.
    /// </summary>
    public object Clone()
    {
      return new UserRoleInfo(this.ID, this.Name, this.Description, this.UnitCost);
    }

    public UserRoleInfo()
      : base(-1, String.Empty)
    { 
    }

    public UserRoleInfo(int id, string name, string description, int unitCost)
      : base(id, name)
    {
      Description = description;
      UnitCost = unitCost;
    }

    public string Description
    {
      get
      {
        return description;
      }
      set
      {
        description = value;
      }
    }

    public int UnitCost
    {
      get
      {
        return unitCost;
      }
      set
      {
        unitCost = value;
      }
    }

    public override int GetHashCode()
    {
      return ID;
    }

    public override bool Equals(object obj)
    {
      if (!(obj is UserRoleInfo))
      {
        return false;
      }
      // The is check above guarantees the as cast here is not null.
      return this.ID.Equals((obj as UserRoleInfo).ID);
    }

    public override string ToString()
    {
      return Name;
    }

    public override string ModelId
    {
      get { return "oe.userrole"; }
    }

  }

  [Serializable]
  public class UserGroupInfo : InfoBase, IUserGroupInfo
  {

    public UserGroupInfo()
      : base(-1, string.Empty)
    {
    }

    public object Clone()
    {
      // The clone does not copy the member IDs and starts with a new empty list.
      return new UserGroupInfo(this.ID, this.Name, new List<int>());
    }

    /// <summary>
    /// Stores the caller's list reference as given, so later changes to that list show up here.
    /// Null is accepted.
    /// </summary>
    public UserGroupInfo(int id, string name, List<int> userIds)
      : base(id, name)
    {
      UserIds = userIds;
    }

    public List<int> UserIds
    {
      get { return userIds; }
      set { userIds = value; }
    }
    /// <summary>
    /// Initialised so that a default-constructed group has an empty list rather than null.
    /// </summary>
    List<int> userIds = new List<int>();

    public override int GetHashCode()
    {
      return ID;
    }

    public override bool Equals(object obj)
    {
      if (!(obj is UserGroupInfo))
      {
        return false;
      }
      return this.ID.Equals((obj as UserGroupInfo).ID);
    }

    public override string ToString()
    {
      return Name;
    }


    public override string ModelId
    {
      get { return "oe.usergroup"; }
    }

  }

}

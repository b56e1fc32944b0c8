/*
 * Holds follow-up data (type, assigned user, due date, note and reminder) on a data-driven info
 * object and implements the follow-up API on top of it. Each value is a plain field read and
 * written through a property. Only the due date setter changes its input, converting it with
 * DateTimeUtil.ToUtcDT. IsActive filters by type, user and a day-aligned date range. CopyFollowUp
 * takes all five values from another follow-up, and ClearFollowUp resets most of them.
 */
using System;

using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.Doc.Impl
{  
  [Serializable]
  public abstract class AFollowUpDataDrivenInfoBase : ADataDrivenInfo, IFollowUpInfo
  {
    #region FollowUp Data Protected Variables
    protected int followUpInfoID = Int32.MinValue;

    // Contains the Follow Up information specific to Follow Up columns and the implementation of the API defined via IFollowUpInfo
    protected int followUpUserID = InfoBase.INVALID_ID;
    protected DateTime followUpDueDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Local);
    protected string followUpNote = string.Empty;
    protected FollowUpType followUpType = FollowUpType.None;
    protected int followUpReminder = FollowUpInfoBase.NO_REMINDER;
    #endregion FollowUp Data Protected Variables

    public AFollowUpDataDrivenInfoBase(IDataDrivenModel model, bool setDefaults = true)
      : base(model, setDefaults, false) 
    { }

    /// <summary>
    /// Returns the ID of the underlying info object, not the followUpInfoID field.
    /// </summary>
    public int FollowUpInfoID
    {
      get { return this.ID; }
    }

    public int FollowUpUserID
    {
      get { return followUpUserID; }
      set { followUpUserID = value; }
    }

    public DateTime FollowUpDueDate
    {
      get { return followUpDueDate; }
      // Every value is converted with DateTimeUtil.ToUtcDT on the way in, including the one copied
      // by CopyFollowUp.
      set { followUpDueDate = DateTimeUtil.ToUtcDT(value); }
    }

    public string FollowUpNote
    {
      get { return followUpNote; }
      set { followUpNote = value; }
    }

    public FollowUpType FollowUp
    {
      get { return followUpType; }
      set { followUpType = value; }
    }

    public int FollowUpReminder
    {
      get { return followUpReminder; }
      set { followUpReminder = value; }
    }

    public override string ModelId
    {
      get { return string.Empty; }
    }
    
    /// <summary>
    /// True only when a follow-up type is set, the user matches (a null user matches anyone) and
    /// the due date falls between the start of start's day and the end of end's day, both
    /// inclusive. Passing the same day as start and end therefore accepts any due time on that day.
    /// </summary>
    public bool IsActive(IUserInfo userInfo, DateTime start, DateTime end)
    {
      return (FollowUp != FollowUpType.None) && 
             (userInfo == null || FollowUpUserID == userInfo.ID) &&
             (FollowUpDueDate.Ticks >= DateTimeUtil.StartOfDay(start).Ticks &&
              FollowUpDueDate.Ticks <= DateTimeUtil.EndOfDay(end).Ticks);
    }

    public void CopyFollowUp(IFollowUpInfo followUpInfo)
    {
      // A null source is ignored and the current values stay.
      if (followUpInfo != null)
      {
        FollowUp = followUpInfo.FollowUp;
        FollowUpDueDate = followUpInfo.FollowUpDueDate;        
        FollowUpNote = followUpInfo.FollowUpNote;
        FollowUpUserID = followUpInfo.FollowUpUserID;
        FollowUpReminder = followUpInfo.FollowUpReminder;
      }
    }

    /// <summary>
    /// The due date keeps its current value; only the type, note, user and reminder are reset.
    /// </summary>
    public void ClearFollowUp()
    {
      FollowUp = FollowUpType.None;      
      FollowUpNote = string.Empty;
      FollowUpUserID = -1;
      FollowUpReminder = -1;      
    }
  }
}

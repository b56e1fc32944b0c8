/*
 * Four refresh states, each with display text in a Description attribute; implicit values follow
 * declared order, from InProgress 0 through Cancelled 3.
 */
using System;
using System.ComponentModel;

namespace CMS.Business.DataDriven
{
  public enum RefreshEntityProgressStatus
  {
    [Description("In Progress")]
    InProgress,

    [Description("Failed")]
    Failed,

    [Description("Complete")]
    Complete,

    [Description("Cancelled")]
    Cancelled
  }
}

/*
 * Client history record linking a client and a user to an action text and the time it happened.
 */
using CMS.Business.Util;
using System;
namespace CMS.Business.Client
{
    public interface IClientHistoryInfo : IInfo
    {
        int ClientId { get; set; }
        int UserId { get; set; }
        string Action { get; set; }
        DateTime Timestamp { get; set; }
    }
}

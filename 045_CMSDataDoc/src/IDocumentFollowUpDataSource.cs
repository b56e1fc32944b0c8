/*
 * Declares setting a follow-up, and finding a user's follow-ups between two DateTime bounds,
 * returned as a non-generic ArrayList.
 */
using CMS.Business.FollowUp;
using CMS.Business.User;
using System;
using System.Collections;

namespace CMS.Data.Doc
{
    public interface IDocumentFollowUpDataSource
    {
        bool SetFollowUp( IFollowUpInfo followUpInfo );
        ArrayList FindDocumentFollowUps( IUserInfo userInfo, DateTime start, DateTime end );
    }
}

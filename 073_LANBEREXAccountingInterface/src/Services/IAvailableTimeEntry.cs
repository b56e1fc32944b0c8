/*
 * Declares a source that lists candidate time entries for a date range and converts one into a
 * recorded time entry, a view that refreshes and shows a newly created entry, and the entry shape
 * itself with date, duration, employee, matter and description.
 */
using System;
using System.Collections.Generic;

namespace LANBEREX.Accounting.Interface.Services
{
   public interface IAvailableTimeSource
   {
      /// <summary>
      /// The end date is optional and defaults to null.
      /// </summary>
      IList<IAvailableTimeEntry> GetTimeEntries(DateTime from, DateTime? to = null);

      /// <summary>
      /// Converts the passed in available time entry into a real time entry.
      /// </summary>
      /// <param name="availableTimeEntry">Available Time Entry to convert.</param>
      Int64? ConvertTimeEntry(IAvailableTimeEntry availableTimeEntry);
   }


   public interface IAvailableTimeEntryView
   {
      void RefreshData();

      /// <summary>
      /// The entry ID is nullable, like the result of ConvertTimeEntry, so the view can be handed a
      /// conversion that produced no ID.
      /// </summary>
      void ShowNewTimeEntry(object target, Int64? entryID);

   }

   public interface IAvailableTimeEntry
   {
      DateTime Date
      {
         get;
         set;
      }
      Int64 Duration
      {
         get;
         set;
      }
      Int64 EmployeeID
      {
         get;
         set;
      }
      Int64 MatterID
      {
         get;
         set;
      }
      String MatterName
      {
         get;
         set;
      }
      String MatterReference
      {
         get;
         set;
      }
      String Description
      {
         get;
         set;
      }
      Object TimeSheetInfoObject
      {
         get;
         set;
      }
   }
}

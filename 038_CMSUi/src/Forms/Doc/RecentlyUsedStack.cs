/*
 * Holds up to a fixed number of documents in an array, newest at index 0, with documents matched
 * by ID. Push and GetAll take a reader-writer lock and wait for it without timeout. A push shifts
 * entries right, so the oldest entry falls off the end.
 */
using System;
using CMS.Business.Doc;
using CMS.Business.Util;
using System.Collections;
using System.Threading;

namespace CMS.Ui.Forms.Doc
{
	/// <summary>
	/// Fixed-size stack of documents, most recent first.
	/// </summary>
	public class RecentlyUsedStack
	{
		private IDocumentInfo[] elements = null;
        private ReaderWriterLock readWriteLock = null;

		public RecentlyUsedStack(int capacity)
		{
            elements = new IDocumentInfo[capacity];
			for (int i = 0; i < capacity; i++)
				elements[i] = null;

            readWriteLock = new ReaderWriterLock();
		}

		/// <summary>
		/// Example with capacity 3 holding [A,B,C]: pushing a new D shifts the array to [A,A,B] and
		/// then writes D, giving [D,A,B] with C dropped; pushing B instead gives [B,A,C]. The
		/// element must not be null, because Contains reads its ID.
		/// </summary>
		public void Push(IDocumentInfo element)
		{
            try
            {
                readWriteLock.AcquireWriterLock(-1);

                if (Contains(element))
                    PushToTop(element);
                else
                {
                    RightShift(0);
                    elements[0] = element;
                }
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }
		}

		/// <summary>
		/// Removes the matching entry, shifts later entries left and clears the last slot; for
		/// [A,B,C], removing B gives [A,C,null]. A document not in the list is ignored.
		/// </summary>
		public void Pop(IDocumentInfo element)
		{
			if (Contains(element) == false)
				return;

			int index = IndexOf(element);
            try
            {
                for (int i = index; i < elements.Length - 1; ++i)   
                    elements[i] = elements[i + 1];
      
                elements[elements.Length - 1] = null;
            }
            catch(Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
		}

		/// <summary>
		/// Returns a new array of the filled slots, newest first, leaving out entries whose ID
		/// equals DocumentHelper.INVALID_DOCUMENT_ID.
		/// </summary>
		public IDocumentInfo[] GetAll()
		{
            try
            {
                readWriteLock.AcquireReaderLock(-1);
                ArrayList list = new ArrayList();
                for (int i = 0; i < elements.Length; ++i)
                {
                    if (elements[i] == null)
                        continue;

                    if (elements[i].ID == DocumentHelper.INVALID_DOCUMENT_ID)
                        continue;

                    list.Add(elements[i]);
                }
                return (IDocumentInfo[])list.ToArray(typeof(IDocumentInfo));
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
		}

		public bool Contains(IDocumentInfo element)
		{
			foreach(IDocumentInfo built in elements)
			{
				if (built == null)
					continue;
				if (built.ID == element.ID)
					return true;
			}
			return false;
		}

		public int IndexOf(IDocumentInfo element)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				if (elements[i] == null)
					continue;
			
				if (element.ID == elements[i].ID)
					return i;
			}

			return -1;
		}

		private void PushToTop(IDocumentInfo element)
		{
			int index = IndexOf(element);
			if (index == -1)
				return;

			RightShift(0, index);
			elements[0] = element;
		}

		private void RightShift(int start)
		{
			RightShift(start, elements.Length - 1);
		}

		/// <summary>
		/// Copies each slot into the next one, from end down to start+1, so the value at end is
		/// overwritten. Slot start keeps its value for the caller to replace.
		/// </summary>
		private void RightShift(int start, int end)
		{
			if (start < 0 || end > elements.Length - 1)
				return;
            try
            {
                for (int i = end; i > start; i--)
                    elements[i] = elements[i - 1];
            }
            catch(Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
		}
	}
}

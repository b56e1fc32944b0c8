/*
 * Extension methods that drain an IIterator in batches of 100 until GetNext returns an empty
 * batch, and that always call Release in finally, even after an error.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CMS.Business.Util
{
    public static class IteratorUtil
    {
        public static List<T> GetAllAndRelease<T>(this IIterator iterator)
        {
            List<T> retList = new List<T>();
            try
            {
                // Any exception is logged and swallowed, so the caller gets whatever was collected
                // before it; a failure in the logger itself is ignored as well.
                for (ArrayList list = iterator.GetNext(100); list.Count != 0;
                    list = iterator.GetNext(100))
                {
                    foreach (Object o in list)
                    {
                        // Items that are not a T, nulls included, are skipped silently instead of
                        // failing a cast.
                        if (o is T)
                        {
                            retList.Add((T)o);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    CMSLogger.Logger.Error(ex);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                iterator.Release();
            }
            return retList;
        }

        public static ArrayList GetAllAndRelease(this IIterator iterator)
        {
            ArrayList retList = new ArrayList();
            try
            {
                // Every batch is appended whole, so nulls and mixed types are kept in their
                // original order.
                for (ArrayList list = iterator.GetNext(100); list.Count != 0;
                    list = iterator.GetNext(100))
                {
                    retList.AddRange(list);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    CMSLogger.Logger.Error(ex);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                iterator.Release();
            }
            return retList;
        }
    }
}

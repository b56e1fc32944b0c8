/*
 * Process-wide registry that passes a deleted case's id to every subscribed ICaseDeleteCallback,
 * in subscription order. Instance is the only object, and the private constructor keeps it that
 * way.
 */
using System;
using System.Collections;
namespace CMS.Business.Case
{
    public class CaseDeleteHook
    {
        public static CaseDeleteHook Instance
        {
            get { return instance; }
        }
        private static CaseDeleteHook instance = new CaseDeleteHook();
        private ArrayList callbacks = new ArrayList();
        private CaseDeleteHook() {}

        public void Subscribe(ICaseDeleteCallback callback)
        {
            // Duplicates are ignored, so a callback subscribed twice is notified once.
            if( callbacks.Contains(callback) == true)
                return;
            callbacks.Add(callback);
        }

        public void Unsubscribe(ICaseDeleteCallback callback)
        {
            callbacks.Remove(callback);
        }

        public void OnDelete(int caseID)
        {
            foreach( ICaseDeleteCallback cb in callbacks)
            {
                // A callback that throws is skipped so the remaining callbacks still receive the
                // id.
                try
                {
                    cb.OnDelete(caseID);
                }
                catch( Exception){
                }

            }
        }
    }
}

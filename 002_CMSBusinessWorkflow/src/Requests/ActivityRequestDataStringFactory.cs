/*
 * Singleton pass-through converter for plain string request data: Deserialize returns its input
 * unchanged, and Serialize returns the object when it is a string and null otherwise.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestDataStringFactory : IActivityRequestDataFactory
    {
        private static ActivityRequestDataStringFactory instance = new ActivityRequestDataStringFactory();
        public static ActivityRequestDataStringFactory Instance
        {
            get { return instance; }
        }

        private ActivityRequestDataStringFactory()
        {
        }

        public object Deserialize(string data)
        {
            return data;
        }

        public string Serialize(object data)
        {
            return data as string;
        }
    }
}

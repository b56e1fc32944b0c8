/*
 * Represents one network node: its current value, target value and description, error and
 * activation, plus an ordered list of Link objects. The links' weights can be written to a
 * slash-terminated string and read back from it, with the text parsed in the invariant culture
 * through Globalizer. Every node takes its key from a static counter shared by all nodes in the
 * process, so keys issued by the constructor are distinct and sequential across every network
 * built.
 */
namespace BribeDor
{
    using System;
    using System.Collections;
    
    public class Node
    {
        
        private Globalizer mGlobalizer = new Globalizer();
        
        /// <summary>
        /// Next key to hand out; each constructor call increments it.
        /// </summary>
        public static int NodeId;
        
        public double NodeValue;
        
        private int mNodeLayer;
        
        private int mNodeType;
        
        private int mNodeKey;
        
        private double mTargetValue;
        
        private string mTargetDescription;
        
        private double mOutputError;
        
        private double mActivation;
        
        public ArrayList mLinkList;
        
        public static ArrayList CompleteNodeList = new ArrayList();
        
        /// <summary>
        /// The key is NodeId before the increment, so the first node built gets 0. The description
        /// starts as an empty string so that the Trim calls in Network do not meet null.
        /// </summary>
        public Node(int pNodeType, int pNodeLayer)
        {
            mNodeType = pNodeType;
            mNodeLayer = pNodeLayer;
            mNodeKey = NodeId++;
            mTargetDescription = "";
            mLinkList = new ArrayList();
        }
        
        /// <summary>
        /// Appends each link's weight followed by "/" to TextDecoder.o, in link order; weights 0.5
        /// and -1.25 append "0.5/-1.25/". ExpandLinkWeightList reads this layout back.
        /// </summary>
        public string CompressLinkWeightList()
        {
            string lstrLinkWeightList = TextDecoder.o;
            Link lobjLink;
            int li;
            
            for (li = 0; (li < mLinkList.Count); li = (li + 1))
            {
                lobjLink = ((Link)(mLinkList[li]));
                lstrLinkWeightList = (lstrLinkWeightList + lobjLink.LinkWeight + "/");
            }
            return lstrLinkWeightList;
        }
        
        public void ExpandLinkWeightList(string pLinkWeightList)
        {
            Link lobjLink;
            string lstrWeight = TextDecoder.t;
            double ldblLinkWeight;
            int liLoc1;
            int liLoc2;
            int li;
            liLoc1 = -1;
            if ((pLinkWeightList.Length > 0))
            {
                for (li = 0; (li < mLinkList.Count); li = (li + 1))
                {
                    lobjLink = ((Link)(mLinkList[li]));
                    liLoc1 = (liLoc1 + 1);
                    liLoc2 = pLinkWeightList.IndexOf("/", liLoc1);
                    lstrWeight = pLinkWeightList.Substring(liLoc1, (liLoc2 - liLoc1));
                    liLoc1 = liLoc2;
                    ldblLinkWeight = mGlobalizer.ConvertToDouble(lstrWeight);
                    lobjLink.LinkWeight = ldblLinkWeight;
                }
            }
        }
        
        public double OutputError
        {
            get
            {
                return mOutputError;
            }
            set
            {
                mOutputError = value;
            }
        }
        
        public double Activation
        {
            get
            {
                return mActivation;
            }
            set
            {
                mActivation = value;
            }
        }
        
        public double TargetValue
        {
            get
            {
                return mTargetValue;
            }
            set
            {
                mTargetValue = value;
            }
        }
        
        public string TargetDescription
        {
            get
            {
                return mTargetDescription;
            }
            set
            {
                mTargetDescription = value;
            }
        }
        
        public int NodeLayer
        {
            get
            {
                return mNodeLayer;
            }
            set
            {
                mNodeLayer = value;
            }
        }
        
        public int NodeType
        {
            get
            {
                return mNodeType;
            }
            set
            {
                mNodeType = value;
            }
        }
        
        public int NodeKey
        {
            get
            {
                return mNodeKey;
            }
            set
            {
                mNodeKey = value;
            }
        }
        
        public ArrayList LinkList
        {
            get
            {
                return mLinkList;
            }
        }
    }
}

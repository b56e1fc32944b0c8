/*
 * Holds a layered neural network's nodes and drives its input and output side. Input nodes are set
 * from a bit string or from the bits of a byte array, and output nodes receive a one-hot target.
 * The winning output is the one with the highest value, optionally skipping outputs whose
 * description marks them as disqualified. The protected node and layer lists are shared by every
 * method and must be filled before any is called. Most output methods loop to mTotalOutputNodes,
 * so that count must not exceed the output list's length. SaveNetworkToXMLFilex writes the
 * network's sizes and the link weights of each node in the layer list as DataTable rows to an XML
 * file.
 */
namespace BribeDor
{
    using System;
    using System.Collections;
    using System.Data;
    
    public class Network
    {
        /// <summary>
        /// When set, SaveNetworkToXMLFilex returns without writing anything.
        /// </summary>
        protected bool INVALID;
        
        /// <summary>
        /// Codes kept in Node.NodeType and written for each node by SaveNetworkToXMLFilex.
        /// </summary>
        public const int INPUT_NODE_TYPE = 1;
        
        public const int LAYER_NODE_TYPE = 2;
        
        public const int OUTPUT_NODE_TYPE = 3;
        
        public const int TARGET_NODE_TYPE = 4;
        
        public const int BIAS_NODE_TYPE = 5;
        
        protected int mNetworkType;
        
        protected int mTotalInputNodes;
        
        protected int mTotalOutputNodes;
        
        protected int mTotalHiddenLayers;
        
        protected int mTotalHiddenNodesPerLayer;
        
        protected double mBiasValue;
        
        protected string mNetworkTableName;
        
        protected string mSampleTableName;
        
        /// <summary>
        /// Input nodes in input order; index li of this list receives bit or character li of an
        /// input pattern.
        /// </summary>
        protected ArrayList mInputNodeList;
        
        /// <summary>
        /// Layer objects, each exposing a NodeList; SaveNetworkToXMLFilex walks them in list order.
        /// </summary>
        protected ArrayList mLayerList;
        
        /// <summary>
        /// Output nodes; an output's position here is the index returned by the winner methods and
        /// taken by the output setters and getters.
        /// </summary>
        protected ArrayList mOutputNodeList;
        
        protected ArrayList mSampleList;
        
        protected double mLearningRate;
        
        protected double mErrorThreshHold;
        
        protected Utilities UT = new Utilities();
        
        protected double mNetworkError;
        
        protected double mTotalNetworkError;
        
        /// <summary>
        /// Single-bit masks indexed by bit position, least significant first, used to test bit li %
        /// 8 of byte li / 8.
        /// </summary>
        private byte[] mBitMasks = new byte[] {
				1,
				2,
				4,
				8,
				16,
				32,
				64,
				128};
         
        /// <summary>
        /// Builds the eight columns of the saved table, named by TextDecoder members: four int, one
        /// double, two int and one string, in that order.
        /// </summary>
        protected System.Data.DataColumn[] SetDataColumnNames(string pTableName)
        {
            System.Data.DataColumn[] objColumns = new System.Data.DataColumn[] {
                    new System.Data.DataColumn(TextDecoder.n, typeof(int)),
                    new System.Data.DataColumn(TextDecoder.q, typeof(int)),
                    new System.Data.DataColumn(TextDecoder.s, typeof(int)),
                    new System.Data.DataColumn(TextDecoder.ᝀ, typeof(int)),
                    new System.Data.DataColumn(TextDecoder.v, typeof(double)),
                    new System.Data.DataColumn(TextDecoder.z, typeof(int)),
                    new System.Data.DataColumn(TextDecoder.ab, typeof(int)),
                    new System.Data.DataColumn(TextDecoder.ᝠ, typeof(string))};
            return objColumns;
        }
        
        /// <summary>
        /// Writes a header row with the network's sizes, then one row per node of every layer, into
        /// a DataTable named mNetworkTableName. It wraps the table in a DataSet of the same name
        /// and writes it as XML to pFileName. The row indexers use further TextDecoder names, and
        /// each must match a column made by SetDataColumnNames or DataRow throws ArgumentException.
        /// </summary>
        public void SaveNetworkToXMLFilex(string pFileName)
        {
            
            if (INVALID)
            {
                return;
            }
            string strLinkWeightList = TextDecoder.t;
            Layer objLayer;
            ArrayList objNodeList = new ArrayList();
            Node objNode;
            System.Data.DataRow NewRow;
            
            DataTable TargetTable = new DataTable(mNetworkTableName);
            
            DataColumn[] TargetTableCols = this.SetDataColumnNames(mNetworkTableName);
            TargetTable.Columns.AddRange(TargetTableCols);
            
            NewRow = TargetTable.NewRow();
            // The -1 values in two integer columns set the header row apart from the node rows
            // that follow.
            NewRow[TextDecoder.ᝢ] = -1;
            NewRow[TextDecoder.ᝤ] = -1;
            // Sizes are joined with trailing slashes. For example, 64 inputs, 1 hidden layer, 10
            // nodes per layer, 4 outputs, bias 1 and type 2 give "64/1/10/4/1/2/".
            strLinkWeightList = mTotalInputNodes + "/" + mTotalHiddenLayers + "/" + mTotalHiddenNodesPerLayer + "/" + mTotalOutputNodes + "/" + mBiasValue + "/" + mNetworkType + "/";
            NewRow[TextDecoder.ᝦ] = strLinkWeightList;
            TargetTable.Rows.Add(NewRow);
            
            int i;
            int j;
            // Rows follow layer order, then node order within each layer, so a row's position
            // matches the node's place in mLayerList.
            for (i = 0; (i < mLayerList.Count); i = (i + 1))
            {
                objLayer = ((Layer)(mLayerList[i]));
                objNodeList = objLayer.NodeList;
                for (j = 0; (j < objNodeList.Count); j = (j + 1))
                {
                    objNode = ((Node)(objNodeList[j]));
                    NewRow = TargetTable.NewRow();
                    NewRow[TextDecoder.ᝨ] = objNode.NodeType;
                    NewRow[TextDecoder.ᝪ] = objNode.NodeKey;
                    // Weights are listed in the node's link order, each followed by a slash, as
                    // Node.CompressLinkWeightList produces them.
                    strLinkWeightList = objNode.CompressLinkWeightList();
                    NewRow[TextDecoder.ᝬ] = strLinkWeightList;
                    TargetTable.Rows.Add(NewRow);
                }
            }
            DataSet TargetSet = new DataSet(mNetworkTableName);
            TargetSet.Tables.Add(TargetTable);
            TargetSet.WriteXml(pFileName);
        }
        
        /// <summary>
        /// Maps each character of pBitmap to one input node: "0" gives 0 and any other character
        /// gives 1. pBitmap needs at least mTotalInputNodes characters, or Substring throws
        /// ArgumentOutOfRangeException; extra characters are ignored.
        /// </summary>
        public void InputOneBitPatternToNetwork(string pBitmap)
        {
            Node objNode;
            int li;
            for (li = 0; (li < mTotalInputNodes); li = (li + 1))
            {
                objNode = ((Node)(mInputNodeList[li]));
                if ((pBitmap.Substring(li, 1) == "0"))
                {
                    objNode.NodeValue = 0;
                }
                else
                {
                    objNode.NodeValue = 1;
                }
            }
        }
        
        /// <summary>
        /// Feeds the first mTotalInputNodes bits of pHashCode to the input nodes, least significant
        /// bit of each byte first. Example: input 10 reads byte 10 / 8 = 1 with mask mBitMasks[10 %
        /// 8] = 4. The array must hold at least mTotalInputNodes / 8 bytes, rounded up, or indexing
        /// throws IndexOutOfRangeException.
        /// </summary>
        public void InputOneBitPatternToNetwork(byte[] pHashCode)
        {
            Node objNode;
            int li;
            int liByte = 0;
            int liBit = 0;
            int liTotalBytes = pHashCode.Length;
            for (li = 0; (li < mTotalInputNodes); li = (li + 1))
            {
                objNode = ((Node)(mInputNodeList[li]));
                liByte = (li / 8);
                liBit = (li % 8);
                if (((pHashCode[liByte] & mBitMasks[liBit]) > 0))
                {
                    objNode.NodeValue = 1;
                }
                else
                {
                    objNode.NodeValue = 0;
                }
            }
        }
        
        /// <summary>
        /// pIndex is not range checked; an index outside the list makes ArrayList throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetNetworkInputValue(int pIndex, double pValue)
        {
            Node objNode = ((Node)(mInputNodeList[pIndex]));
            objNode.NodeValue = pValue;
        }
        
        public void SetNetworkOutputValue(int pIndex, double pValue)
        {
            Node objNode = ((Node)(mOutputNodeList[pIndex]));
            objNode.NodeValue = pValue;
        }
        
        /// <summary>
        /// Makes the targets one-hot: every output target is cleared to 0, then only pIndex gets
        /// pValue. With 4 outputs, pIndex 2 and pValue 1, the targets become 0, 0, 1, 0.
        /// </summary>
        public void SetNetworkOutputTargetValue(int pIndex, double pValue)
        {
            Node objNode;
            int li;
            for (li = 0; (li < mTotalOutputNodes); li = (li + 1))
            {
                objNode = ((Node)(mOutputNodeList[li]));
                if ((objNode.TargetValue != 0))
                {
                    objNode.TargetValue = 0;
                }
            }
            objNode = ((Node)(mOutputNodeList[pIndex]));
            objNode.TargetValue = pValue;
        }
        
        public void SetNetworkOutputDescription(int pIndex, string pDescription)
        {
            Node objNode = ((Node)(mOutputNodeList[pIndex]));
            objNode.TargetDescription = pDescription;
        }
        
        /// <summary>
        /// An "X" description fails the blank-or-"I" test in GetWinnerQualify and IsTargetEnabled,
        /// so this output can no longer be chosen as winner.
        /// </summary>
        public void SetWinnerDisqualify(int pIndex)
        {
            Node objNode = ((Node)(mOutputNodeList[pIndex]));
            objNode.TargetDescription = "X";
        }
        
        /// <summary>
        /// Replaces every non-blank output description, including "X" marks, with TextDecoder.t,
        /// and leaves blank ones as they are. Descriptions must not be null, since Trim is called
        /// on each.
        /// </summary>
        public void InitializeNetworkDescriptions()
        {
            int li;
            Node objNode = ((Node)(mOutputNodeList[0]));
            for (li = 0; (li < mTotalOutputNodes); li = (li + 1))
            {
                objNode = ((Node)(mOutputNodeList[li]));
                if ((objNode.TargetDescription.Trim().Length > 0))
                {
                    objNode.TargetDescription = TextDecoder.t;
                }
            }
        }
        
        /// <summary>
        /// Returns the index of the largest output value, scanning every entry of mOutputNodeList.
        /// The comparison is strict, so ties go to the lowest index and index 0 is returned when
        /// all values are equal. The list must not be empty.
        /// </summary>
        public int GetNetworkOutputWithHighestValue()
        {
            Node objNode = ((Node)(mOutputNodeList[0]));
            int iHighestNodeIndex = 0;
            double dblHighestNodeValue = objNode.NodeValue;
            int i = 0;
            for (i = 0; (i < mOutputNodeList.Count); i = (i + 1))
            {
                objNode = ((Node)(mOutputNodeList[i]));
                if ((objNode.NodeValue > dblHighestNodeValue))
                {
                    iHighestNodeIndex = i;
                    dblHighestNodeValue = objNode.NodeValue;
                }
            }
            return iHighestNodeIndex;
        }
        
        /// <summary>
        /// Only outputs whose trimmed description is empty or "I" can win, and the winning value
        /// comes back through pNodeValue. Example: values 0.9 with "X" and 0.7 with a blank
        /// description return 1 and set pNodeValue to 0.7. When no qualifying output exceeds -1,
        /// both the result and pNodeValue are -1.
        /// </summary>
        public int GetWinnerQualify(ref double pNodeValue)
        {
            Node objNode = ((Node)(mOutputNodeList[0]));
            int iHighestNodeIndex = -1;
            double dblHighestNodeValue = -1;
            int i = 0;
            for (i = 0; (i < mTotalOutputNodes); i = (i + 1))
            {
                objNode = ((Node)(mOutputNodeList[i]));
                if ((objNode.NodeValue > dblHighestNodeValue))
                {
                    if (((objNode.TargetDescription.Trim().Length == 0) || (objNode.TargetDescription.Trim() == "I")))
                    {
                        iHighestNodeIndex = i;
                        dblHighestNodeValue = objNode.NodeValue;
                    }
                }
            }
            pNodeValue = dblHighestNodeValue;
            return iHighestNodeIndex;
        }
        
        /// <summary>
        /// Applies the same blank-or-"I" rule as GetWinnerQualify; an index outside the output list
        /// gives false instead of throwing.
        /// </summary>
        public bool IsTargetEnabled(int lIndex)
        {
            if (((lIndex >= 0) 
                        && (lIndex < mOutputNodeList.Count)))
            {
                Node objNode = ((Node)(mOutputNodeList[lIndex]));
                if (((objNode.TargetDescription.Trim().Length == 0) 
                            || (objNode.TargetDescription.Trim() == "I")))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// The running maximum starts at 0, so 0 is returned when no output value is positive.
        /// </summary>
        public double GetNetworkOutputWithHighestValueValue()
        {
            Node objNode = ((Node)(mOutputNodeList[0]));
            double dblHighestNodeValue = 0;
            int i = 0;
            for (i = 0; (i < mTotalOutputNodes); i = (i + 1))
            {
                objNode = ((Node)(mOutputNodeList[i]));
                if ((objNode.NodeValue > dblHighestNodeValue))
                {
                    dblHighestNodeValue = objNode.NodeValue;
                }
            }
            return dblHighestNodeValue;
        }
        
        public double GetNetworkOutputValue(int pIndex)
        {
            Node objNode = ((Node)(mOutputNodeList[pIndex]));
            return objNode.NodeValue;
        }
        
        public string GetNetworkOutputDescription(int pIndex)
        {
            Node objNode = ((Node)(mOutputNodeList[pIndex]));
            return objNode.TargetDescription;
        }
        
        /// <summary>
        /// Prints one "index:value" line per output, with values rounded to 5 decimals, then
        /// TextDecoder.t on a final line.
        /// </summary>
        public void DumpOutputValues()
        {
            string lstrValues = TextDecoder.t;
            int i;
            for (i = 0; (i < mOutputNodeList.Count); i = (i + 1))
            {
                Node objNode = ((Node)(mOutputNodeList[i]));
                lstrValues = (i + (":" + Convert.ToString(Math.Round(objNode.NodeValue, 5))));
                Console.WriteLine(lstrValues);
            }
            Console.WriteLine(TextDecoder.t);
        }
        
        public double NetworkError
        {
            get
            {
                return mNetworkError;
            }
        }
        
        public double TotalNetworkError
        {
            get
            {
                return mTotalNetworkError;
            }
            set
            {
                mTotalNetworkError = value;
            }
        }
        
        public double BiasValue
        {
            get
            {
                return mBiasValue;
            }
            set
            {
                mBiasValue = value;
            }
        }
        
        public double ErrorThreshHold
        {
            get
            {
                return mErrorThreshHold;
            }
            set
            {
                mErrorThreshHold = value;
            }
        }
        
        public double LearningRate
        {
            get
            {
                return mLearningRate;
            }
            set
            {
                mLearningRate = value;
            }
        }
        
        public int NetworkType
        {
            get
            {
                return mNetworkType;
            }
            set
            {
                mNetworkType = value;
            }
        }
        
        public int TotalInputNodes
        {
            get
            {
                return mTotalInputNodes;
            }
        }
        
        public int TotalHiddenLayers
        {
            get
            {
                return mTotalHiddenLayers;
            }
        }
        
        public int TotalHiddenNodesPerLayer
        {
            get
            {
                return mTotalHiddenNodesPerLayer;
            }
        }
        
        public int TotalOutputNodes
        {
            get
            {
                return mTotalOutputNodes;
            }
        }
        
        protected ArrayList LayerList
        {
            get
            {
                return mLayerList;
            }
        }
        
        protected ArrayList InputNodeList
        {
            get
            {
                return mInputNodeList;
            }
        }
        
        public ArrayList OutputNodeList
        {
            get
            {
                return mOutputNodeList;
            }
        }
    }
}

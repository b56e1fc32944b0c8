using System;
using System.Collections;
using System.Data;

namespace BribeDor
{
	/// <summary>
	/// The back-propagation network that an Engine runs, read from the XML table that
	/// SaveNetworkToXMLFilex writes: a shape row, then one row a node in layer order with its
	/// packed outgoing weights. Each layer but the last ends with a bias node; every node links
	/// to each plain node of the next layer, and a node's value is the logistic of its weighted
	/// inputs.
	/// </summary>
	public class BPN : Network
	{
		public BPN(string pFileName)
		{
			DataSet set = new DataSet();
			set.ReadXml(pFileName);
			DataTable table = set.Tables[0];
			string[] shape = ((string) table.Rows[0][TextDecoder.ᝦ]).Split('/');
			Globalizer globalizer = new Globalizer();
			mTotalInputNodes = int.Parse(shape[0]);
			mTotalHiddenLayers = int.Parse(shape[1]);
			mTotalHiddenNodesPerLayer = int.Parse(shape[2]);
			mTotalOutputNodes = int.Parse(shape[3]);
			mBiasValue = globalizer.ConvertToDouble(shape[4]);
			mNetworkType = int.Parse(shape[5]);
			mNetworkTableName = table.TableName;
			mInputNodeList = new ArrayList();
			mOutputNodeList = new ArrayList();
			mLayerList = new ArrayList();
			mLayerList.Add(CreateLayer(0, mTotalInputNodes, INPUT_NODE_TYPE, mInputNodeList));
			for (int layer = 1; layer <= mTotalHiddenLayers; layer++)
			{
				mLayerList.Add(CreateLayer(layer, mTotalHiddenNodesPerLayer, LAYER_NODE_TYPE, new ArrayList()));
			}
			mLayerList.Add(CreateLayer(mTotalHiddenLayers + 1, mTotalOutputNodes, OUTPUT_NODE_TYPE, mOutputNodeList));
			int row = 1;
			for (int layer = 0; layer < mLayerList.Count; layer++)
			{
				ArrayList nodes = ((Layer) mLayerList[layer]).NodeList;
				int targets = layer + 1 < mLayerList.Count ? PlainNodes((Layer) mLayerList[layer + 1]) : 0;
				foreach (Node node in nodes)
				{
					for (int key = 0; key < targets; key++)
					{
						node.LinkList.Add(new Link(key, 0));
					}
					node.ExpandLinkWeightList(Convert.ToString(table.Rows[row++][TextDecoder.ᝬ]));
				}
			}
		}

		private Layer CreateLayer(int pLayer, int pCount, int pNodeType, ArrayList pNodes)
		{
			Layer layer = new Layer();
			layer.NodeList = new ArrayList();
			for (int index = 0; index < pCount; index++)
			{
				Node node = new Node(pNodeType, pLayer);
				pNodes.Add(node);
				layer.NodeList.Add(node);
			}
			if (pNodeType != OUTPUT_NODE_TYPE)
			{
				Node bias = new Node(BIAS_NODE_TYPE, pLayer);
				bias.NodeValue = mBiasValue;
				layer.NodeList.Add(bias);
			}
			return layer;
		}

		private static int PlainNodes(Layer pLayer)
		{
			int count = 0;
			foreach (Node node in pLayer.NodeList)
			{
				if (node.NodeType != BIAS_NODE_TYPE)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Carries the input values through each layer to the outputs.
		/// </summary>
		public void ForwardPropagateInputPattern()
		{
			for (int layer = 1; layer < mLayerList.Count; layer++)
			{
				ArrayList sources = ((Layer) mLayerList[layer - 1]).NodeList;
				ArrayList targets = ((Layer) mLayerList[layer]).NodeList;
				for (int key = 0; key < targets.Count; key++)
				{
					Node target = (Node) targets[key];
					if (target.NodeType == BIAS_NODE_TYPE)
					{
						continue;
					}
					double sum = 0;
					foreach (Node source in sources)
					{
						sum += source.NodeValue * ((Link) source.LinkList[key]).LinkWeight;
					}
					target.NodeValue = 1.0 / (1.0 + Math.Exp(-sum));
				}
			}
		}
	}
}

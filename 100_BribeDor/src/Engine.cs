/*
 * Wraps a BPN network with a character map so that network outputs can be read as character codes
 * and looked up by code. The constructor loads the network only when the code argument equals day
 * times month. It then copies the first outputCount map codes into outputCodes and builds
 * asciiArray, a table from code to map position. GetTargetValue stores the network's winning
 * output in targetOutput, which ToCode reads afterwards, so it must run first. Exception marks
 * live in each output node's TargetDescription, and exceptionFlag records whether any mark is set.
 */
using System;

namespace BribeDor
{
	public sealed class Engine
	{
		private BPN network;

		private Mapping mapping;

		private MappingSerialize mappingSerialize;

		private int networkType;

		private int errorNumber;

		private string errorMessage;

		private int outputCount;

		private int targetOutput;

		private double targetValue;

		private int[] outputCodes;

		private int[] asciiArray;

		private bool exceptionFlag;

		public Engine()
		{
		}

		/// <summary>
		/// An engine on the network file pNetworkFile with the character map read from pMapFile.
		/// </summary>
		public Engine(int pCode, string pNetworkFile, string pMapFile)
			: this(pCode, pNetworkFile, new MappingSerialize().ReadFromFile(pMapFile))
		{
		}

		/// <summary>
		/// An engine on the network file pNetworkFile whose outputs follow the order of pMapping.
		/// pCode must be the day of the month times the month; any other value loads nothing.
		/// </summary>
		public Engine(int pCode, string pNetworkFile, Mapping pMapping)
		{
			this.mapping = pMapping;
			// When the code does not match, only mapping is set; network, outputCodes and
			// asciiArray stay null.
			if (pCode != DateTime.Now.Day * DateTime.Now.Month)
			{
				return;
			}
			this.network = new BPN(pNetworkFile);
			this.networkType = this.network.NetworkType;
			// Taking the smaller count keeps index i valid for output node i, outputCodes[i] and
			// map entry i alike. For example, 40 output nodes and 36 map entries give 36.
			this.outputCount = Math.Min(this.network.TotalOutputNodes, pMapping.MapList.Count);
			this.outputCodes = new int[this.outputCount];
			for (int i = 0; i < this.outputCount; i++)
			{
				this.outputCodes[i] = ((MapItem) pMapping.MapList[i]).CodeValue;
			}
			this.CreateASCIIArray();
		}

		public void Dispose()
		{
		}

		public void EnableAllCharacters()
		{
			// Marks every output node "I"; ClearExceptions later blanks both "I" and "E" marks.
			for (int Index = 0; Index < NN.TotalOutputNodes; Index++)
			{
				Node TN = (Node) NN.OutputNodeList[Index];
				TN.TargetDescription = "I";
			}
			this.exceptionFlag = false;
		}

		public void ClearExceptions()
		{
			for (int Index = 0; Index < NN.TotalOutputNodes; Index++)
			{
				Node TN = (Node) NN.OutputNodeList[Index];
				// Only "E" and "I" marks are blanked; any other description is left as it is.
				if (TN.TargetDescription == "E" || TN.TargetDescription == "I")
				{
					TN.TargetDescription = "";
				}
			}
			this.exceptionFlag = false;
		}

		public void SetException(int pCodeValue)
		{
			this.exceptionFlag = true;
			// The node is chosen by the matched map item's ID, not by its position in the list.
			Node TN = (Node) NN.OutputNodeList[this.GetMapItem(pCodeValue).ID];
			TN.TargetDescription = "E";
		}

		public void CreateASCIIArray()
		{
			int MaxCodeValue = 0;
			for (int i = 0; i < this.mapping.MapList.Count; i++)
			{
				MapItem MI = (MapItem) this.mapping.MapList[i];
				if (MI.CodeValue > MaxCodeValue)
				{
					MaxCodeValue = MI.CodeValue;
				}
			}
			// Sizing the array at the largest code plus one makes that code a valid index; codes
			// 48 to 90 give 91 slots.
			MaxCodeValue++;
			this.asciiArray = new int[MaxCodeValue];
			for (int i = 0; i < MaxCodeValue; i++)
			{
				this.asciiArray[i] = 0;
			}
			// Each code's slot holds its map position. Codes absent from the map keep 0, the same
			// value as the first entry, and for a duplicate code the later position wins.
			for (int j = 0; j < this.mapping.MapList.Count; j++)
			{
				MapItem MI = (MapItem) this.mapping.MapList[j];
				this.asciiArray[MI.CodeValue] = j;
			}
		}

		public char ToChar(int pTargetOutput)
		{
			checked
			{
				// Convert.ToChar throws OverflowException for a code outside the char range.
				return Convert.ToChar(this.outputCodes[pTargetOutput]);
			}
		}

		public int ToCode()
		{
			checked
			{
				// Reads the winner stored by the last GetTargetValue call; before any call,
				// targetOutput is 0.
				return this.outputCodes[this.targetOutput];
			}
		}

		public double GetResultFromIndex(int pIndex)
		{
			checked
			{
				return this.network.GetNetworkOutputValue(pIndex);
			}
		}

		public MapItem GetMapItem(int pCodeValue)
		{
			// Only the first outputCount entries are searched. A miss returns a new MapItem rather
			// than null.
			for (int i = 0; i < this.outputCount; i++)
			{
				MapItem result = (MapItem) this.mapping.MapList[i];
				if (result.CodeValue == pCodeValue)
				{
					return result;
				}
			}
			return new MapItem();
		}

		public MapItem GetEnabledMapItem(int pCodeValue)
		{
			for (int i = 0; i < this.outputCount; i++)
			{
				MapItem MI = (MapItem) this.mapping.MapList[i];
				// Like GetMapItem, but the match also needs the network to report target i as
				// enabled.
				if (MI.CodeValue == pCodeValue && this.network.IsTargetEnabled(i))
				{
					return MI;
				}
			}
			return new MapItem();
		}

		public int GetTargetValue(ref double pNodeValue)
		{
			// The value left in pNodeValue by GetWinnerQualify is also kept in targetValue.
			this.targetOutput = this.network.GetWinnerQualify(ref pNodeValue);
			checked
			{
				this.targetValue = pNodeValue;
				return this.targetOutput;
			}
		}

		public int GetTargetValue()
		{
			this.targetOutput = this.network.GetWinnerQualify(ref this.targetValue);
			return this.targetOutput;
		}

		public double GetResultFromCode(int pCodeValue)
		{
			for (int i = 0; i < this.outputCount; i++)
			{
				if (this.outputCodes[i] == pCodeValue)
				{
					// Returns the output of the first node whose code matches. A miss gives 0.0,
					// which looks the same as a real zero output.
					return this.network.GetNetworkOutputValue(i);
				}
			}
			return 0.0;
		}

		public Mapping MP
		{
			get
			{
				return this.mapping;
			}
		}

		public BPN NN
		{
			get
			{
				return this.network;
			}
		}

		public int ErrorNumber
		{
			get
			{
				return this.errorNumber;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return this.errorMessage;
			}
		}

		public int NetworkType
		{
			get
			{
				return this.networkType;
			}
		}

		public int[] ASCIIArray
		{
			get
			{
				return this.asciiArray;
			}
		}

		/// <summary>
		/// SetException sets this, EnableAllCharacters and ClearExceptions reset it, and callers
		/// may also write it directly.
		/// </summary>
		public bool ExceptionFlag
		{
			get
			{
				return this.exceptionFlag;
			}
			set
			{
				this.exceptionFlag = value;
			}
		}
	}
}

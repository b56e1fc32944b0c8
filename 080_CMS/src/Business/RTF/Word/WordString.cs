/*
 * Holds a string, optionally passed through Utility.Encode when constructed, and writes its bytes
 * to a stream when rendered.
 */
using System;
using System.IO;

namespace CMS.Business.RTF.Word {
    // a simple string.
    internal class WordString:IWordStreamer {
		string _value;
			
		public WordString(string Value,bool DoEncoding){
			if(DoEncoding)
				_value = Utility.Encode(Value);
			else
				_value = Value;
		}
		
		public void RenderToStream(Stream  ms){
			byte[] Buffer;
			
			Buffer = Utility.StringToByte(_value);
			ms.Write(Buffer,0,Buffer.Length);
		}
	}
}

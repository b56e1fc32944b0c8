namespace CMS.Business.DataDriven
{
    using CMS.Business.DataDriven.Case;
    using System.Collections;
    using System.Text;
    

	/// <summary>
	/// Holds Data Driven Info for Model Attributes
	/// </summary> 
	[System.Serializable]
    public class DataDrivenCompositeReplacement : IDataDrivenCompositeReplacement
	{		
	#region Fields
		
		private string                                         replacement       = string.Empty;
        private string                                         joinText          = string.Empty;
        private	bool                                           appendNewLine     = false;
		private ArrayList                                      attributes        = null;
        #endregion
        #region Constructor

        public DataDrivenCompositeReplacement(string replacement, string joinText, ArrayList attributes, bool appendNewLine)
        {
            this.replacement = replacement;
            this.joinText = joinText;
            this.attributes = attributes;        
            this.appendNewLine = appendNewLine;
        }

        #endregion

        #region IDataDrivenReplacement Members
        /// <summary>
        /// Obtains hashtable of replacements.
        /// </summary>
		/// <seealso cref="CMS.Business.DataDriven.IDataDrivenReplacement">DataDrivenReplacement</seealso> 
        /// <returns>GetReplacements Hashtable</returns>
        public Hashtable GetReplacements(IDataDrivenInfo ddInfo)
        {
            Hashtable         replacements = new Hashtable();
		    // No attribute list or no replacement name means an empty table, not null, so callers
		    // can always enumerate the result.
		    if (attributes == null || string.IsNullOrEmpty(replacement))
            {
                return replacements;
            }
            StringBuilder compositeBuffer = new StringBuilder();

		    // fetch all the attributes and assemble the string
            for (int i = 0; i < attributes.Count; i++)
            {
                // Attribute names missing from ddInfo, or holding a null value, are skipped rather
                // than treated as an error.
                IDataDrivenAttribute ddAttributeInfo = ddInfo[attributes[i] as string];
                if (ddAttributeInfo == null || ddAttributeInfo.Value == null)
                {
                    continue;
                }
			    //Changed to use ToString since this can be an attribute of non-string value 
			    string      attributeValue        = ddAttributeInfo.Value.ToString();

			    // Values that render as empty text are skipped too, so no doubled join text
			    // appears between neighbours.
			    if (string.IsNullOrEmpty(attributeValue))
                {
                    continue;
                }

                // The join text goes only between values, never before the first, so for values A,
                // B and C with join ", " the result is "A, B, C". With appendNewLine a carriage
                // return follows each join.
                if (compositeBuffer.Length != 0 && appendNewLine)
				{
					compositeBuffer.Append(joinText);
					compositeBuffer.Append("\r");
				}
				else if (compositeBuffer.Length != 0)
				{
					compositeBuffer.Append(joinText);
				}

				compositeBuffer.Append(attributeValue);

            } // for

		    //Run to here when all have had values fetched
string[]          replacementNames=       replacement.Split(';');

		 //if more then one with the same value in replace action, replace each of them
         foreach (string name in replacementNames)
		 {
             replacements[name] = compositeBuffer.ToString();

        }                       // foreach
		
		return replacements;
        }

		#endregion
	} // DataDrivenCompositeReplacement
}

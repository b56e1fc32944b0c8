using System;
using System.IO;
using System.Text;

namespace CMS.Ui.Tools
{
	/// <summary>
	/// ConfigFileManager.
	/// </summary>
	public class ConfigFileManager
	{
		/// <summary>
		/// Gets the install source.
		/// </summary>
		public static string InstallSource
		{
			get
			{
                return AppDomain.CurrentDomain.BaseDirectory;
			}
		}

		/// <summary>
		/// Replaces a key's value in a config file.
		/// </summary>
		/// <param name="configFile">The config file.</param>
		/// <param name="key">The key.</param>
		/// <param name="newValue">The new value.</param>
		public static void ReplaceConfigParameter(string configFile, string key, string newValue)
		{
			// The rewritten copy sits beside the original as "<configFile>.altered" and replaces
			// it only after every line has been copied, so an existing file of that name is
			// overwritten.
			string configAlteredFile = configFile + ".altered";

			StreamWriter sw = File.CreateText(configAlteredFile);

			StreamReader sr = File.OpenText(configFile);

			// for each line in the current webConfig file			
			string line = null;
			while ((line = sr.ReadLine()) != null)
			{
				// The key is matched as a whole key="..." attribute, so only lines whose key
				// equals it exactly get the new value.
				if (line.IndexOf("key=\"" + key + "\"") == -1)
				{
					//  -1 tells us the value was not found
					//  if it's not found, just write the current
					//  line to the altered webConfig file
					//  (just saving it)
					sw.WriteLine(line);
				}
				else
				{
					// this tells us where the key began
					int valuePosition = line.IndexOf("value=");

					// A line that names the key but has no value= is copied unchanged rather than
					// rewritten.
					if (valuePosition == -1)
					{
						// the value is missing, so keep the line as it is
						sw.WriteLine(line);
						continue;
					}

					// I'll use the string builder to create the new String
					StringBuilder sb = new StringBuilder();
			
					// pull the first part of the 
					// key/value pair/> piece -- include everything up through
					// the value=" part
					sb.Append(line.Substring(0,valuePosition));
					// Everything after value= on the matched line is dropped and replaced by the
					// new value plus a closing "/>", so attributes after value are lost and the
					// element is always written self-closing.
					sb.Append("value=\"");
			
					// append the parameter value that was passed in
					sb.Append(newValue);
			
					// close it off
					sb.Append("\"/>");
			
					// write the new line out
					sw.WriteLine(sb.ToString());
				}
			}

			// Both streams must be closed before the delete and move, or the files are still held
			// open.
			sr.Close();
			sw.Close();

			// once all the lines are iterated through, delete the original
			// webConfig file
			File.Delete(configFile);

			// and rename the altered file
			File.Move(configAlteredFile,configFile);
		}
	}
}

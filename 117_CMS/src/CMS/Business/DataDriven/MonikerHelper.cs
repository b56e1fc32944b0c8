using System;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Functions to manipulate moniker as a propert of DocEntry
	/// </summary>
	public static class MonikerHelper
	{
		/// <summary>
		/// Monikers take the form "Model=id"; a list joins them with ";" and keeps a trailing
		/// separator.
		/// </summary>
		public const string MONIKER_SEPERATOR = ";";
		public const string EQUAL = "=";

		/// <summary>
		/// Compose a moniker from a single <see cref="IDDInfoDescriptor"/>
		/// </summary>
		/// <param name="oid">The descriptor</param>
		/// <returns></returns>
		public static string GetMoniker(IDDInfoDescriptor oid)
		{
			StringBuilder moniker = new StringBuilder();

			moniker.Append(oid.ModelId);
			moniker.Append(EQUAL);
			moniker.Append(oid.ID);

			return moniker.ToString();
		}

		/// <summary>
		/// Build a moniker from a model id and an id
		/// </summary>
		/// <param name="modelId"></param>
		/// <param name="oidId"></param>
		/// <returns></returns>
		public static string GetMoniker(string modelId, int oidId)
		{
			StringBuilder moniker = new StringBuilder();

			moniker.Append(modelId);
			moniker.Append(EQUAL);
			moniker.Append(oidId);

			return moniker.ToString();
		}

		/// <summary>
		/// Compose a moniker from a list of <see cref="IDDInfoDescriptor"/>
		/// </summary>
		/// <param name="oidList">List of <see cref="IDDInfoDescriptor"/></param>
		/// <returns></returns>
		public static string GetMoniker(List<IDDInfoDescriptor> oidList)
		{
			StringBuilder moniker = new StringBuilder();
			foreach (IDDInfoDescriptor oid in oidList)
			{
				moniker.Append(oid.ModelId);
				moniker.Append(EQUAL);
				moniker.Append(oid.ID);
				moniker.Append(MONIKER_SEPERATOR);
			}

			return moniker.ToString();
		}

		/// <summary>
		/// Extract the Data Driven Model Id from the Moniker string
		/// </summary>
		/// <param name="moniker"></param>
		/// <returns>the Data Driven Model Id</returns>
		public static string GetModelId(string moniker)
		{
			if (String.IsNullOrEmpty(moniker))
			{
				throw new ArgumentNullException("moniker");
			}

			// Example of a moniker:
			// MedAidApp=15;FirearmAndKnives=18;GunLicense=19;ContextInfo=A2;
			string[] pair = moniker.Split(new string[] { MONIKER_SEPERATOR, EQUAL }, StringSplitOptions.RemoveEmptyEntries);
			return pair.Length > 0 ? pair[0] : string.Empty;
		}

		/// <summary>
		/// Extract the ID from the Moniker string
		/// </summary>
		/// <param name="moniker"></param>
		/// <returns></returns>
		public static int GetId(string moniker)
		{
			if (String.IsNullOrEmpty(moniker))
			{
				throw new ArgumentNullException("moniker");
			}

			// Example of a moniker:
			// MedAidApp=15;FirearmAndKnives=18;GunLicense=19;ContextInfo=A2;
			string[] pair = moniker.Split(new string[] { MONIKER_SEPERATOR, EQUAL }, StringSplitOptions.RemoveEmptyEntries);

			int id = -1;
			if (pair.Length < 2)
				return id;

			return int.TryParse(pair[1], out id) ? id : -1;
		}

		/// <summary>
		/// Retrieve the (modelId, Id) from the moniker
		/// </summary>
		/// <param name="moniker"></param>
		/// <returns></returns>
		public static IDDInfoDescriptor GetOid(string moniker)
		{
			if (string.IsNullOrEmpty(moniker))
			{
				throw new ArgumentNullException();
			}

			// Example of a moniker:
			// MedAidApp=15;FirearmAndKnives=18;GunLicense=19;ContextInfo=A2;
			string[] pair = moniker.Split(new string[] { MONIKER_SEPERATOR, EQUAL }, StringSplitOptions.RemoveEmptyEntries);

			return new DataDrivenInfoDescriptor(pair[0], int.Parse(pair[1]), string.Empty);
		}
	}
}

/*
 * Fills the address attributes of a data-driven record from the Capscan address service. Each
 * operation resolves a CapscanService by name through SessionResolver. Lookup fetches candidate
 * addresses for the search text, with each value shown to the user and each key used as its id.
 * When there are several, the user picks one in a confirmation form, and the full address for the
 * chosen id is then fetched. Configured attribute names map to full-address fields. Each mapped
 * attribute on the record gets the joined field values, and the renderer of the attribute being
 * edited gets its value too.
 */
using CMS.Business.DataDriven;
using CMS.Postcode;
using CMS.Postcode.Integration.Capscan;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Feature_Plugins
{
    public class CapscanPlugin : IAddressLookup
    {
        private Dictionary<string, string> GetAllAddresses(string text)
        {
            CapscanService svc = Business.Util.SessionResolver.Resolve<CapscanService>("CapscanService");
            return svc.RetrieveAddresses(text);
        }

        private Dictionary<string, dynamic> GetFullAddress(string addressID)
        {
            CapscanService svc = Business.Util.SessionResolver.Resolve<CapscanService>("CapscanService");
            return svc.RetrieveFullAddress(addressID);
        }

        public bool Enabled()
        {
            CapscanService svc = Business.Util.SessionResolver.Resolve<CapscanService>("CapscanService");
            return svc.Enabled();
        }

        /// <summary>
        /// Joins the listed fields in list order with single spaces and skips keys the address
        /// lacks, so ["Line1"] with Line1 "1 High St" gives "1 High St", and no matches gives "".
        /// </summary>
        private string FormatAddressPart(List<string> parts, Dictionary<string, dynamic> fullAddress)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            foreach (string part in parts)
            {
                if (fullAddress.ContainsKey(part))
                {
                    builder.Append(fullAddress[part]);
                    builder.Append(" ");
                }
            }

            return builder.ToString().Trim();
        }

        public void Lookup(string textToSearch, IDataDrivenInfo info, string attributeName, CMS.Ui.DataDriven.IRenderer renderer)
        {
            // Get autocomplete addresses
            List<List<string>> results = new List<List<string>>();

            Dictionary<string, string> addresses = GetAllAddresses(textToSearch);

            // No candidates means the record is left unchanged.
            if (addresses == null || addresses.Count == 0)
            {
                return;
            }

            foreach (var address in addresses)
            {
                // Each row is [display text, id]; index 1 of the chosen row is the id later passed
                // to GetFullAddress.
                results.Add(new List<string>() { address.Value, address.Key.ToString() });
            }

            // Get user to pick the correct one
            List<string> selectedAddress = new List<string>();

            // A single candidate is used directly without showing the form; several candidates
            // need the user's choice.
            if (results.Count > 1)
            {
                Ui.DataDriven.Render.Forms.AutoAddressConfirmationForm form = new Ui.DataDriven.Render.Forms.AutoAddressConfirmationForm(true);
                // The form's existing title is used as a format string with the domain name
                // inserted.
                form.Text = string.Format(form.Text, Business.Domain.DomainManager.Instance.Domain);
                Cursor.Current = Cursors.WaitCursor;
                form.DataSet = results;
                form.StartPosition = FormStartPosition.CenterParent;

                // Closing the form without OK abandons the lookup and changes nothing.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Selected is read in the same [display text, id] shape as the rows in DataSet.
                selectedAddress = form.Selected;
            }
            else if (results.Count == 1)
            {
                selectedAddress = results[0];
            }

            // Get all selected attributes
            string attributes = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.capscan.attributes", "Address Line;Address Line 2;Address Line 3;Suburb;State;Post Code;Country");

            Dictionary<string, List<string>> addressMapping = new Dictionary<string, List<string>>();

            if (attributes.Contains("Address Line")) addressMapping.Add("Address Line", new List<string>() { "Line1" });
            if (attributes.Contains("Address Line 2")) addressMapping.Add("Address Line 2", new List<string>() { "Line2" });
            if (attributes.Contains("Address Line 3")) addressMapping.Add("Address Line 3", new List<string>() { "Line3" });
            if (attributes.Contains("Suburb")) addressMapping.Add("Suburb", new List<string>() { "City" });
            if (attributes.Contains("State")) addressMapping.Add("State", new List<string>() { "AdminAreaName" });
            if (attributes.Contains("Post Code")) addressMapping.Add("Post Code", new List<string>() { "PostalCode" });
            if (attributes.Contains("Country")) addressMapping.Add("Country", new List<string>() { "CountryName" });

            Dictionary<string, dynamic> fullAddress = GetFullAddress(selectedAddress[1]);

            if (fullAddress != null)
            {
                foreach (var pair in addressMapping)
                {
                    // Mapped attributes that the record does not have are skipped.
                    if (info[pair.Key] != null)
                    {
                        info[pair.Key].Value = FormatAddressPart(pair.Value, fullAddress);

                        // Only the renderer of the attribute the user searched from is updated
                        // directly; the other attributes change only on the record.
                        if (attributeName == pair.Key)
                        {
                            renderer.Value = FormatAddressPart(pair.Value, fullAddress);
                        }
                    }
                }
            }
        }
    }
}

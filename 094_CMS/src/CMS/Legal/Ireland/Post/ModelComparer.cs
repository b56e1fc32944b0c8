/*
 * Sorts data-driven attribute models by display label: each side uses its UI control's
 * "label.title" attribute when the control exists and has that key, otherwise the model's Name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Ui;
using CMS.Ui.DataDriven;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Util;
namespace CMS.Legal.Ireland.Post
{
    public class ModelComparer : IComparer<IDataDrivenAttributeModel>
    {
        public int Compare(IDataDrivenAttributeModel x, IDataDrivenAttributeModel y)
        {
            string xLabel = x.Name;
            if (x.UiControl != null && x.UiControl.Attributes.ContainsKey("label.title"))
            {
                xLabel = Convert.ToString(x.UiControl.Attributes["label.title"]);
            }

            string yLabel = y.Name;
            if (y.UiControl != null && y.UiControl.Attributes.ContainsKey("label.title"))
            {
                yLabel = Convert.ToString(y.UiControl.Attributes["label.title"]);
            }

            // Culture-sensitive string comparison, so a model named "zeta" titled "Alpha" sorts
            // before an untitled "beta".
            return xLabel.CompareTo(yLabel);
        }
    }
}

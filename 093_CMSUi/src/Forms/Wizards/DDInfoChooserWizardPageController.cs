/*
 * Holds the chooser page's inputs: the descriptors to list, a delegate that decides compatibility
 * and returns a status message, and a list of supported models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.Wizards
{
  public class DDInfoChooserWizardPageController : WizardPageController
  {
    public IsCompatible CompatiblityTestLogic
    {
      get { return _compatiblityTestLogic; }
      set { _compatiblityTestLogic = value; }
    }

    private IsCompatible _compatiblityTestLogic = null;

    public bool IsCompatibleDDInfo(IDDInfoDescriptor ddInfoDes, out string msg)
    {
      // The page constructor calls this for every descriptor, so CompatiblityTestLogic must be set
      // before the page is built, or this CMSException is thrown.
      if (this.CompatiblityTestLogic == null)
      {
        throw new CMS.Business.Exceptions.CMSException("CompatiblityTestLogic not set");
      }
      else
      {
        return _compatiblityTestLogic(ddInfoDes, out msg);
      }
    }

    public List<IDataDrivenModel> SupportedDDModels
    {
      get { return _compatibleDDModels; }
      set { _compatibleDDModels = value; }
    }
    private List<IDataDrivenModel> _compatibleDDModels = null;



    public IList<IDDInfoDescriptor> DDInfoDescriptors
    {
      get { return _ddInfoDescriptors; }
      set { _ddInfoDescriptors = value; }
    }
    private IList<IDDInfoDescriptor> _ddInfoDescriptors = null;




    /// <summary>
    /// SupportedDDModels must be assigned before this is called; the match uses List.Contains and
    /// so the models' Equals.
    /// </summary>
    public bool IsCompatible(IDataDrivenModel ddModel)
    {
      if (_compatibleDDModels.Contains(ddModel))
        return true;
      else
        return false;
    }


  }
}

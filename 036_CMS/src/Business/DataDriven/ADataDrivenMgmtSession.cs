/*
 * Abstract management-session base that only forwards construction to AMgmtSession.
 */
using CMS.Business.Util;

namespace CMS.Business.DataDriven {

  public abstract class ADataDrivenMgmtSession : CMS.Business.AMgmtSession {
    protected  ADataDrivenMgmtSession() : base() { }
  }
}

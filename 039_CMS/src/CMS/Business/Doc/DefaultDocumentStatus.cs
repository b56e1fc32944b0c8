/*
 * Reads the default document status from remote configuration at most once and caches it.
 */
using System;

using CMS.Business.Configuration;
using CMS.Business.Util;

namespace CMS.Business.Doc {
    public class DefaultDocumentStatus {
		public static int DOCUMENT_STATUS_NOT_SET = -1;
		public const string NOT_SET_STRING = "Not Set";

		private static int _defaultStatus = -2;
		public static int Status {
			get {
				try {
					// try to change status only once, if changing status was a failure.
					if (_defaultStatus == -2) {
						_defaultStatus = -1;
						IRemoteConfiguration remoteConfig = (IRemoteConfiguration)SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME);
						_defaultStatus = remoteConfig.GetConfigInt("cms.doc.status.default", _defaultStatus);
					}
				} catch (Exception e) {
					CMSLogger.Logger.Error("Failed to resolve default doc status" , e);
				}

				return _defaultStatus;
			}
		}
	}
}

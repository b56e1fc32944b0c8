/*
 * Smart part information that carries only a title and a description.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class LayoutWorkspaceInfo : Microsoft.Practices.CompositeUI.SmartParts.ISmartPartInfo {
        public String Description { get; set; }

        public String Title { get; set; }
    }
}

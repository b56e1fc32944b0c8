/*
 * Keeps one shared instance, created on first read of Instance and reused after that. The instance
 * carries two settable delegates, each mapping a list of ints to a list of ints.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.DataDriven.Render
{
    public class DirectorySearchActionManager
    {
        private static DirectorySearchActionManager instance = null;

        public Func<List<int>, List<int>> EntityPermissionFunc { get; set; }
        public Func<List<int>, List<int>> EmployeePermissionFunc { get; set; }
        // singleton instance
        public static DirectorySearchActionManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DirectorySearchActionManager();
                }
                return instance;
            }
        }
    }
}

/*
 * Defines a test activity whose Execute throws a plain Exception every time it runs. It appears in
 * the Testing category, adds ThrowExceptionActivity to its ancestry, and reports itself enabled
 * only when the cms.workflow.testing setting is true, which defaults to false.
 */
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using System.Windows.Forms;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Runtime;
    using CMS.Config;

    public class ThrowExceptionActivityV2 : AActivityV2
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ThrowExceptionActivityV2()
        {
            Title = toolboxName = "Throw Exception";
        }

        #region UI Attributes

        [Browsable(false)]
        public override string Category => "Testing";

        #endregion UI Attributes

        #region UI Properties

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                var ret = base.Ancestry;
                // Adds the earlier ThrowExceptionActivity type to the ancestry list returned by
                // the base.
                ret.Add(typeof(ThrowExceptionActivity));
                return ret;
            }
        }

        /// <summary>
        /// Hidden from the property grid but otherwise passed straight to the base.
        /// </summary>
        [Browsable(false)]
        public override bool Broadcast
        {
            get => base.Broadcast;
            set => base.Broadcast = value;
        }

        #endregion UI Properties

        #region Validation

        /// <summary>
        /// Overrides the enabled condition
        /// </summary>
        public override bool IsEnabled => CMSConfigurationSettings.GetConfigBoolean("cms.workflow.testing", false);

        #endregion Validation

        #region Execution

        /// <summary>
        /// Throws a test exception
        /// </summary>
        /// <param name="context"></param>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // No status is returned. The exception leaves Execute uncaught, unlike the other
            // activities here, which log and close.
            throw new Exception("Testing");
        }

        #endregion Execution
    }
}

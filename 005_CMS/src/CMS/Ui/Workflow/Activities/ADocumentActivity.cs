using System;
using System.Workflow.ComponentModel;
using System.ComponentModel;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.User;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Base activity class used by all activities related to Document type Business Objects.
    /// </summary>
    public abstract class ADocumentActivity : AActivity
    {
        /// <summary>
        /// Identifies the DependencyProperty that represents the Collection
        /// </summary>
        /// <value>Stores the collection assigned to the activity</value>
        public static DependencyProperty CollectionProperty =
            DependencyProperty.Register("Collection", typeof(string), typeof(ADocumentActivity));
        
        /// <summary>
        /// The name of the Document Collection we wish to use as a parameter.
        /// </summary>
        /// <value>Represents the name of the collection</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This is the name of the Collection used to identify the documents.")]
        [DefaultValue("")]
        public string Collection
        {
            get
            {
                // An unset value comes back as an empty string rather than null, which matches
                // DefaultValue("").
                object obj = GetValue(CollectionProperty);
                return obj != null ? Convert.ToString(obj) : string.Empty;
            }
            set
            {
                SetValue(CollectionProperty, value);
            }
        }

        /// <summary>
        /// Hide this property for documents.
        /// </summary>
        /// <value> Description of this Activity.</value>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                // All document activities are grouped under this toolbox category.
                return "Documents";
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ADocumentActivity()
            : base()
        {
        }
   }
}

/*
 * A designer that adds nothing to AActivityDesigner except its theme, NewFolderTheme, which paints
 * a diagonal gradient from white smoke to antique white inside a border coloured from an HTML hex
 * string.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using CMS.Ui.Util;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(NewFolderTheme))]
    public class NewFolderDesigner : AActivityDesigner
    {
        #region Constructor

        public NewFolderDesigner() : base() { }

        #endregion Constructor
    }

    public class NewFolderTheme : ActivityDesignerTheme
    {
        #region Constructor

        /// <summary>
        /// Only the background and border are changed; all other settings come from the base theme.
        /// </summary>
        public NewFolderTheme(WorkflowTheme theme) : base(theme) 
        {
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = Color.AntiqueWhite;

            this.BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
        }
        #endregion
    }
}

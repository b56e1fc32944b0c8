/*
 * Drives the name-generator dialog. The constructor resolves the ID generation session, fills the
 * form's combo from the session's generator list, and builds the form, which calls back into this
 * controller. Selecting a generator asks the session for a preview pattern and for the tag names
 * the user must fill; those tags are kept in _nameItemList, and later edits substitute "<Tag>"
 * text in the cached preview. ShowView runs the dialog, then CommitGeneratedName and
 * PostCommitName finish the name against the same generator id, so HandleIdGeneratorSelection must
 * have succeeded first. Failures in these steps are logged and shown through the view, not
 * rethrown.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Id.Generation;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;

namespace CMS.Ui.Id.Generation
{
    public class IDGenerationController : IIdGenerationController
    {
        /// <summary>
        /// Shown to the user for every handled failure, while the exception detail goes only to the
        /// log.
        /// </summary>
        private const string ERROR_TXT = "Failed to perform this action at this time. An error has been logged.";

        //Reference to the session
        private IIdGenerationMgmtSession _idSession = null;

        //Preview name from selected generator
        private string _preview = null;
        /// <summary>
        /// Id of the generator whose preview and tags are loaded. It is set only after a selection
        /// succeeds, and the commit and post-commit calls reuse it.
        /// </summary>
        private string _currentGenId = null;
        private IdGeneratorForm _form = null;

        private IDDInfoDescriptor _ddDes = null;

        /// <summary>
        /// Passed to Format and CommitFormat; this class adds no entries to it.
        /// </summary>
        private Dictionary<string, string> _tags = new Dictionary<string, string>();
        /// <summary>
        /// Tag rows for the current generator. The view adds these same objects to its list, so
        /// edits made there are seen here.
        /// </summary>
        private List<IDNameListViewItem> _nameItemList = new List<IDNameListViewItem>();

        //has been configured to use generators
        private bool _hasGenerators = false;
        /// <summary>
        /// Becomes true once the dialog closes with OK, and this class never resets it.
        /// </summary>
        private bool _usedForNameGen = false;

        public IDGenerationController()
        {
            // The controller cannot work without the session, so construction logs the problem and
            // fails with CMSException.
            _idSession = (IIdGenerationMgmtSession)SessionResolver.Resolve(typeof(IIdGenerationMgmtSession), "IDGenerationMgmtSession");
            if (null == _idSession)
            {
                string msg = "Failed to resolve ID Generation Session";
                CMSLogger.Logger.Error(msg);
                throw new CMSException(msg);
            }

            //combo id:display of current generators available
            Dictionary<string, string> idGenList = _idSession.GeneratorList;

            //load the view
            List<IdGenComboItem> idGens = new List<IdGenComboItem>();
            // Each key becomes the GenId handed back to the session, and each value becomes the
            // text the combo shows.
            foreach (string s in idGenList.Keys)
            {
                string guid = idGenList[s];
                idGens.Add(new IdGenComboItem(s, guid));
            }

            if (idGenList.Count > 0)
            {
                _hasGenerators = true;
            }

            // The form receives this controller before its generator list is set, so the view's
            // handlers are already wired to it.
            _form = new IdGeneratorForm(this);
            _form.StartPosition = FormStartPosition.CenterParent;
            _form.View.IdGenerators = idGens;
        }

        /// <summary>
        /// View for controlling the generation of name
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowView()
        {
            DialogResult res = _form.ShowDialog();
            if (res == DialogResult.OK)
            {
                _usedForNameGen = true;
            }

            return res;
        }

        /// <summary>
        /// Check if there are id gens in place to work off
        /// </summary>
        public bool HasGenerators()
        {
            return _hasGenerators;
        }

        public IIdGenerationView GetView()
        {
            return _form.View;
        }

        public bool IsUsingGenerator
        {
            get { return _usedForNameGen; }
        }

        /// <summary>
        /// Method to initialise this controller
        /// </summary>
        /// <param name="ddDes"></param>
        public void Initialise(IDDInfoDescriptor ddDes)
        {
            _ddDes = ddDes;
        }

        /// <summary>
        /// Handle the change of the id-gen in the view
        /// </summary>
        public void HandleIdGeneratorSelection(string genId)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Reselecting the current generator does nothing, so values already typed are
                // kept; the finally block still restores the cursor.
                if (string.Compare(genId, _currentGenId) == 0)
                {
                    //no change in selected value
                    return;
                }

                // Builds the preview from the descriptor given to Initialise; later edits look for
                // each tag as "<Tag>" in this text.
                _preview = _idSession.Format(genId, _ddDes, _tags);

                //get all the fields to tag
                List<string> nameTags = _idSession.GetUserDefinedTags(genId);
                // Rows from the previous generator are dropped, and each new tag starts with an
                // empty value.
                _nameItemList.Clear();
                foreach (string tag in nameTags)
                {
                    _nameItemList.Add(new IDNameListViewItem(tag, string.Empty));
                }

                _form.View.AddUserDefinedTags(_nameItemList);
                _form.View.UpdatePreviewText(_preview);
                // Recorded last, so a selection that threw is retried when it is chosen again.
                _currentGenId = genId;
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error("Failed to handle ID generator selection", e);
                _form.View.ReportError(ERROR_TXT);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// When a textfield has changed we should effect changes to the preview
        /// </summary>
        /// <param name="idNameItem"></param>
        public void ContributeTextChanged(IDNameListViewItem idNameItem)
        {
            // Starts from the cached preview on each call, so no earlier substitution sticks. For
            // preview "<Site>-001" and Site "LON", the view shows "LON-001".
            string newName = _preview;
            foreach (IDNameListViewItem nameItem in _nameItemList)
            {
                if (idNameItem == nameItem)
                {
                    nameItem.Value = idNameItem.Value;
                }

                // Empty values are skipped, so their "<Tag>" placeholder stays visible in the
                // preview.
                if (string.IsNullOrEmpty(nameItem.Value))
                {
                    continue;
                }

                newName = newName.Replace("<" + nameItem.TagName + ">", nameItem.Value);
            }

            _form.View.UpdatePreviewText(newName);
        }

        /// <summary>
        /// Unlike the preview update, this also substitutes empty values, so "&lt;Site&gt;-001"
        /// with no Site gives "-001"; the session is not called.
        /// </summary>
        public string ConstructGeneratedName()
        {
            string newName = _preview;
            foreach (IDNameListViewItem nameItem in _nameItemList)
            {
                newName = newName.Replace("<" + nameItem.TagName + ">", nameItem.Value);
            }

            return newName;
        }

        /// <summary>
        /// Called when the setting of name has been finalised
        /// </summary>
        /// <returns></returns>
        public string CommitGeneratedName()
        {
            try
            {
                //commit
                string finalName = _idSession.CommitFormat(_currentGenId, _ddDes, _tags);

                foreach (IDNameListViewItem nameItem in _nameItemList)
                {
                    finalName = finalName.Replace("<" + nameItem.TagName + ">", nameItem.Value);
                }

                return finalName;
            }
            catch (System.Exception e)
            {
                string msg = "Failed to commit name format";
                CMSLogger.Logger.Error(msg, e);
                _form.View.ReportError(ERROR_TXT);
                // An empty string is the failure result, and the error has already been shown to
                // the user.
                return string.Empty;
            }
            finally
            {
            }
        }

        public void SetSupportedTypes(IDDInfoDescriptor assInfoDes, System.Type generatedType)
        {
        }

        public void PostCommitName(IDDInfoDescriptor namedInfo)
        {
            try
            {
                // Hands the named object to the session for the same generator; failures are
                // logged and reported but not rethrown.
                _idSession.PostCommit(_currentGenId, namedInfo);
            }
            catch (System.Exception e)
            {
                string msg = "Failed to post commit name format";
                CMSLogger.Logger.Error(msg, e);
                _form.View.ReportError(ERROR_TXT);
            }
        }
    }

    public class IdContributeEventArgs : System.EventArgs
    {
        private string _tag = null;
        private string _value = null;

        public IdContributeEventArgs(string tag, string value)
        {
            _tag = tag;
            _value = value;
        }
    }

    public class IdGenComboItem
    {
        private string _genId = null;
        private string _genName = null;

        public IdGenComboItem(string genId, string genName)
        {
            _genId = genId;
            _genName = genName;
        }

        public string GenId
        {
            get { return _genId; }
        }

        /// <summary>
        /// The combo box displays its items through ToString, so this gives the generator's display
        /// text.
        /// </summary>
        public override string ToString()
        {
            return _genName;
        }
    }
}

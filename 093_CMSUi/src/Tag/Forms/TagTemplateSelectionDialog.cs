/*
 * Loads all tag templates into a single-choice input and, after OK, copies the chosen template's
 * tags into the editor. The constructor builds the name list in template order.
 * DisplayTagTemplateDialog parses Value as an index into both lists, fetches that template's tags
 * and passes fresh copies to the controller.
 */
using System;
using System.Collections.Generic;

using CMS.Business;
using CMS.Business.Diary;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Tag;
using CMS.Ui.Forms.Util;

namespace CMS.Ui.Tag.Forms
{
	public class TagTemplateSelectionDialog : SingleInputForm
	{
	    private ITagController _controller;
	    private ITagEditorForm _tagEditorForm;

        private List<string> _templateNameList;
        private List<ITagTemplate> _templateTags;

        public TagTemplateSelectionDialog(
            ITagController controller,
            ITagEditorForm tagEditorForm)
            : base()
		{
            _controller = controller;
            _tagEditorForm = tagEditorForm;

			try
			{
                Text = DomainManager.Instance.Domain;
                // On failure the error is only logged, and the name and template lists may stay
                // null; DisplayTagTemplateDialog checks for this before indexing them.
                _templateTags = TagMgmtSession.Session.GetTagTemplates(-1);
                _templateNameList = new List<string>();

                foreach (ITagTemplate tag in _templateTags)
                {
                    _templateNameList.Add(tag.Name);
                }

                LoadComboBox(_templateNameList, 0);

				Title = "Tag Template selection";
				Description = "Please select the Tag template you want to apply.";
			}
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        public void DisplayTagTemplateDialog()
        {
			if (ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
				string value = Value;

                if (_templateNameList == null || _templateTags == null)
                {
                    return;
                }

                // Value is treated as a numeric index, so "1" picks the second name and the second
                // template, because both lists were built in the same order.
                string name = _templateNameList[int.Parse(value)];

                if (!_templateNameList.Contains(name))
                {
                    return;
                }

                List<ITag> tags =
                    TagMgmtSession.Session.GetTags(_templateTags[int.Parse(value)]);

                foreach (ITag newTag in tags)
                {
                    // Copies carry template ID -1, the same value the editor uses when no template
                    // is selected.
                    ITag tag = new CMS.Tag.Tag(
                        string.Empty,
                        newTag.Name,
                        newTag.Value, -1);

                    _controller.AddTag(_tagEditorForm, tag);
                }
            }
        }
	}
}

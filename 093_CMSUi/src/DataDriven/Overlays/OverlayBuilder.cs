/*
 * Lays out a data-driven model's attributes as cells placed by tab, location and row, keeps the
 * attributes that get no cell as hidden attributes, and writes both out as XML. SetStartUpModel
 * has to build AttributeMap before HiddenAttributes, because the hidden set is every attribute
 * with a UI control that has no cell. CreateOverlayFromDefinition writes the overlay used for
 * drafts and publishing: a hidden group, one attribute group per tab, then the attribute
 * definitions. PublishOverlayToSchema writes a full ddmodels document in the same way.
 * PublishOverlayToXml sends the overlay to the session singleton, refreshes the schema manager,
 * raises a notification and clears IsDirty.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Schema;
using CMS.Business.Notification;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Notification;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using CMS.Business.Util;

namespace CMS.Ui.DataDriven.Overlays {
	public class OverlayBuilder : IDisposable {
		#region Constants
		/// <summary>
		/// XML element and attribute names shared by the overlay writer and the schema writer.
		/// </summary>
		const string attributeGroupHeader = "attributegroup";
		const string valueAttribute = "value";
		const string attributeElement = "attribute";
		const string displayNameAttribute = "displayname";
		const string indexElement = "index";
		const string leftSiblingElement = "leftsibling";
		const string rightSiblingElement = "rightsibling";
		const string topSiblingElement = "topsibling";
		const string mandatoryElement = "mandatory";
		const string auditElement = "audit";
		const string searchableElement = "searchable";
		const string summaryDisplayElement = "summarydisplay";
		const string labelTitleElement = "label.title";
		const string labelBoldElement = "label.bold";
		const string defaultValueElement = "defaultvalue";
		const string descriptionElement = "description";
		const string replacementElement = "replacement";
		const string positionElement = "position";
		const string nameElement = "name";
		const string uiControlElement = "uicontrol";
		const string sqlClassElement = "sqlclass";
		const string sqlNameElement = "sqlname";
		const string sqlSizeElement = "sqlsize";
		const string formatterElement = "formatter";
		const string textFormatterElement = "textformatter";
		#endregion Constants

		/// <summary>
		/// Setting Model through its property does not rebuild AttributeMap or HiddenAttributes;
		/// only SetStartUpModel does that.
		/// </summary>
		IDataDrivenModel model { get; set; }
		public IDataDrivenModel Model {
			get {
				return model;
			}
			set {
				model = value;
			}
		}

		/// <summary>
		/// Keys of UI control attributes that GetAttributeDefinitionsXml never copies into the
		/// uicontrol element.
		/// </summary>
		readonly string[] excludedUiAttributes = new string[] { valueAttribute, ADefaultRenderer.INFO_OBJECT, ADefaultRenderer.CONFIG_SESSION_KEY };

		/// <summary>
		/// One cell per visible attribute, placed at an {tab, location, row} array when
		/// CreateNewAttributeMap builds it.
		/// </summary>
		public List<Cell> AttributeMap { get; set; }
		/// <summary>
		/// Keyed by attribute name; holds attributes that have a UI control but no cell in
		/// AttributeMap.
		/// </summary>
		public Dictionary<string, IDataDrivenAttributeModel> HiddenAttributes { get; set; }
		/// <summary>
		/// Keyed by tab index; CreateNewAttributeMap adds one entry per model group, including
		/// groups that produce no cells.
		/// </summary>
		public Dictionary<int, TabDetails> TabNames { get; set; }

		private bool _isDirty;
		public bool IsDirty {
			// Subscribers are called only on a real change, with the new value as sender and null
			// args, and before the field is assigned.
			get => _isDirty; set {
				if (IsChanging != null && _isDirty != value) {
					IsChanging(value, null);
				}

				_isDirty = value;
			}
		}
		public bool TabsMoved = false;
		/// <summary>
		/// The order matters: SetupHiddenAttributes leaves out anything already in AttributeMap, so
		/// the map must exist first.
		/// </summary>
		internal void SetStartUpModel(IDataDrivenModel model) {
			this.model = model;
			AttributeMap = CreateNewAttributeMap();
			HiddenAttributes = SetupHiddenAttributes();
		}

		/// <summary>
		/// Returns the biggest tab index startnig at 0. 
		/// {0,1,5} Max = 5
		/// {0,3} Max = 3
		/// </summary>
		public int MaxTabIndex { get => TabNames.Select(c => c.Key).Max(); }
		/// <summary>
		/// Find the last consequtive number in tabindex starting at 0
		/// {0,1,2,5} Last = 2
		/// {0,3} Last = 0
		/// </summary>
		/// <value>The last tab index.</value>
		public int LastTabIndex {
			// Walks the keys in the dictionary's enumeration order, not sorted, while each key is
			// one more than the last. An empty TabNames throws on tabArray[0].
			get {
				var tabArray = TabNames.Keys.ToArray();
				var last = tabArray[0];
				for (int i = 0; i < tabArray.Length - 1; i++) {
					if (tabArray[i] + 1 == tabArray[i + 1])
						last = tabArray[i + 1];
					else {
						break;
					}
				}
				return last;
			}
		}
		/// <summary>
		/// Raised from the IsDirty setter with the new dirty value boxed as the sender.
		/// </summary>
		public EventHandler IsChanging;

		public OverlayBuilder() {
			Init();
		}
		private void Init() {
			TabNames = new Dictionary<int, TabDetails>();
			AttributeMap = new List<Cell>();
		}
		public OverlayBuilder(IDataDrivenModel model) {
			// Make the model available as a property
			Init();
			SetStartUpModel(model);
		}

		/// <summary>
		/// Each model group becomes a tab, numbered in enumeration order. Within a group,
		/// attributes whose group key (the text before the first colon) contains a dot share a
		/// location. Keys without a dot are replaced by a fresh Guid, so each such attribute opens
		/// its own location. Example: keys "a.x", "a.x", then "b" give {0,0,0}, {0,0,1}, {0,1,0}.
		/// </summary>
		private List<Cell> CreateNewAttributeMap() {
			int tabIndex = 0; // Represents the Tabpage Index.
			var result = new List<Cell>();

			foreach (var group in model.Groups) {
				// For Each group
				var locMap = new Dictionary<string, int>();
				var locIndex = 0; // Represents Location of the column in page ie. Location of the label group on the page
				var rowIndex = 0; // Row Index - Represents Row on page i.e Position relative to other atteibutes on the same location.
				foreach (var att in group.DDAttributes) {
					// Attributes named ID or FKID (case-insensitive) get no cell unless the name
					// also matches PKID. With a UI control, they can still end up in
					// HiddenAttributes.
					if ((string.Compare(att.Name, KnownDataDrivenAttributeRoles.ID, true) == 0 ||
						string.Compare(att.Name, KnownDataDrivenAttributeRoles.FKID, true) == 0) &&
						!(string.Compare(att.Name, KnownDataDrivenAttributeRoles.PKID, true) == 0))

						continue; // Nothing for this assignment just yet. Maybe add config later.

					var cellLoc = locIndex;
					var keyFromCell = att.AttributeGroup.Split(':')[0];
					if (keyFromCell.IndexOf(".") == -1) {
						keyFromCell = Guid.NewGuid().ToString();
					}
					if (locMap.ContainsKey(keyFromCell)) {
						cellLoc = locMap[keyFromCell];
					}
					else {
						// A new location starts its rows at 0; a location already seen keeps
						// counting from the current rowIndex.
						locMap[keyFromCell] = locIndex++;
						rowIndex = 0;
					}
					result.Add(new Cell(att, new int[] { tabIndex, cellLoc, rowIndex++ }));
				}
				// Overwrites any entry already at this index, so reusing a builder replaces tab
				// names by position.
				TabNames[tabIndex] = new TabDetails() { Name = group.Name, DisplayName = group.DisplayName };

				tabIndex++;
			}
			return result;
		}
		/// <summary>
		/// Returns false, with publish flags and IsDirty untouched, when the session singleton
		/// returns no model.
		/// </summary>
		public bool PublishOverlayToXml(string message) {
			var retXml = CreateOverlayFromDefinition();

			var newModel = DataDrivenModelMgmtSessionSingleton.Instance.PublishOverlay(model, retXml.ToString(), true, message);
			if (newModel == null) return false;

			// Update the schema manager to always point to the latest version.
			XMLSchemaManager.Instance.SchemaDefinitions[newModel.ModelName] = newModel;
			EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.SCHEMA, NotificationType.UPDATE, model));
			
			// Cells are marked published first; clearing IsDirty afterwards raises IsChanging when
			// it was true.
			AttributeMap.ForEach(c => c.IsPublished = true);
			IsDirty = false;

			return true;
		}

		/// <summary>
		/// Writes the overlay with draft and overlayed markers on attributes. It does not change
		/// IsDirty or the cells' publish flags.
		/// </summary>
		public void SaveDraft(string message) {
			var retXml = CreateOverlayFromDefinition(true);
			DataDrivenModelMgmtSessionSingleton.Instance.SaveDraftOverlay(model.ModelName, retXml.ToString(), message);
		}

		/// <summary>
		/// Tabs follow their first appearance in AttributeMap. Because OrderBy is stable, ordering
		/// by Loc and then by Row gives row-major order, with Loc breaking ties within a row.
		/// TabNames[tab] throws if a cell's tab has no entry.
		/// </summary>
		public XDocument CreateOverlayFromDefinition(bool isDraft = false) {
			XElement retVal = new XElement("overlay", new XAttribute("modelid", ProtectedXmlText(Model.ID) ?? ""));
			if (HiddenAttributes != null && HiddenAttributes.Count > 0)
				retVal.Add(BuildHiddenAttributesNode(HiddenAttributes.Values.ToList()));

			var tabs = AttributeMap.Select(c => c.Tab).Distinct().ToList();

			foreach (var tab in tabs) {
				retVal.Add(BuildOverlayAttributeGroupToXml(AttributeMap.Where(c => c.Tab == tab).OrderBy(c => c.Loc).OrderBy(c => c.Row).ToList(), TabNames[tab], tab, isDraft));
			}

			retVal.Add(BuildAttributeDefinitionsToXml());
			XDocument result = new XDocument(retVal);
			return result;
		}

		/// <summary>
		/// Calls GetAttributeDefinitionsXml without an overwrite list, so no element gets the
		/// overwrite flag.
		/// </summary>
		public XElement CreateCopyFieldsElements(List<Cell> copyFieldsMap) {
			var result = new XElement("copyFields");

			result.Add(GetAttributeDefinitionsXml(copyFieldsMap));

			return result;
		}

		/// <summary>
		/// Builds one full attribute element per cell; cells with no attribute or no UI control are
		/// skipped. Role uniqueness applies only within one call, because the role set is local.
		/// Cells also found in overWriteList are flagged overwrite="true".
		/// </summary>
		private XElement[] GetAttributeDefinitionsXml(List<Cell> iterateList, List<Cell> overWriteList = null) {
			List<XElement> xelements = new List<XElement>();
			var roles = new HashSet<string>();
			foreach (var att in iterateList) {
				if (att.Attribute == null || att.Attribute.UiControl == null)
					continue;
				var attE = new XElement(attributeElement, new XAttribute(valueAttribute, att.Attribute.Name),
					new XAttribute(leftSiblingElement, FindSibling(att.Position, Position.Left)),
					new XAttribute(rightSiblingElement, FindSibling(att.Position, Position.Right)),
					new XAttribute(topSiblingElement, FindSibling(att.Position, Position.Top)));
				attE.Add(new XAttribute(positionElement, att.Attribute.AttributeGroup));

				if (overWriteList != null && overWriteList.Contains(att)) {
					attE.Add(new XAttribute("overwrite", true));
				}

				// Generated roles are the lower-cased name with spaces removed. Two attributes
				// named "First Name" get "firstname" and "firstname1".
				if (!att.Attribute.Attributes.ContainsKey("role"))
					attE.Add(new XAttribute("role", UniqueRole(att.Attribute.Name.ToLower().Replace(" ", ""), 0, ref roles)));

				if (!att.Attribute.Attributes.ContainsKey("reportable"))
					attE.Add(new XAttribute("reportable", "false"));

				foreach (var k in att.Attribute.Attributes.Keys) {
					// Adding an XAttribute with a name already on the element, or with an invalid
					// XML name, throws. The empty catch drops that key, so the sibling, position,
					// role and reportable values written earlier win.
					try {
						attE.Add(new XAttribute(k, att.Attribute.Attributes[k].ToString()));
					}
					catch { }
				}

				attE.Add(new XElement(nameElement,
					new XAttribute(valueAttribute, ProtectedXmlText(att.Attribute.Name))));

				// The formatter element is attached only when the formatter is an
				// IAttributeTextFormatter naming at least one attribute model. Otherwise the built
				// textformatter is discarded.
				if (att.Attribute.AttributeFormatter != null) {
					var formatter = new XElement(formatterElement);
					var textFormatter = new XElement(textFormatterElement);
					if (!string.IsNullOrWhiteSpace(att.Attribute.AttributeFormatter.ClassName))
						textFormatter.Add(new XAttribute("class", att.Attribute.AttributeFormatter.ClassName));
					foreach (string k in att.Attribute.AttributeFormatter.Attributes.Keys.Cast<string>().ToList()) {
						// "class" was already written from ClassName, and a second one would throw
						// on Add.
						if (k == "class") continue;
						textFormatter.Add(new XAttribute(k, att.Attribute.AttributeFormatter.Attributes[k]));
					}
					formatter.Add(textFormatter);
					var tmptf = att.Attribute.AttributeFormatter as IAttributeTextFormatter;
					var data = new XElement("attributelist");
					if (tmptf != null) {
						foreach (var amn in tmptf.AttributeModelNames) {
							data.Add(new XElement(attributeElement, amn));
						}
						if (data.HasElements)
							formatter.Add(data);
					}
					if (data.HasElements)
						attE.Add(formatter);
				}

				attE.Add(new XElement(mandatoryElement, new XAttribute(valueAttribute, att.Attribute.Mandatory ? "true" : "false")));
				attE.Add(new XElement(defaultValueElement, new XAttribute(valueAttribute, ProtectedXmlText(att.Attribute.DefaultValue))));
				attE.Add(new XElement(descriptionElement, new XAttribute(valueAttribute, att.Attribute.Description)));

				var replacements = new XElement(replacementElement);
				// Only tags with text are written. Tag attribute keys matching one already present
				// (case-insensitive) are skipped, so the class from ClassName is kept over a
				// "class" key.
				foreach (IReplacementTag term in att.Attribute.Replacements.Values.Where(t => !string.IsNullOrEmpty(t.Tag))) {
					XElement element = new XElement("tag");

					element.Value = ProtectedXmlText(term.Tag.Trim());

					if (term.ClassName != null) {
						element.Add(new XAttribute("class", term.ClassName));
					}

					if (term.Attributes != null) {
						foreach (var key in term.Attributes.Keys) {
							if (!element.Attributes().Any(a => string.Compare(a.Name.ToString(), (string)key, ignoreCase: true) == 0))
								element.Add(new XAttribute((string)key, term.Attributes[key]));
						}
					}

					replacements.Add(element);
				}

				if (replacements.HasElements)
					attE.Add(replacements);

				// The uicontrol element is written only when the control names a class.
				if (!string.IsNullOrWhiteSpace(att.Attribute.UiControl.ClassName)) {

					XElement renderer = new XElement(uiControlElement);
					renderer.Add(new XAttribute(valueAttribute, att.Attribute.UiControl.ClassName));

					foreach (string attRenderer in att.Attribute.UiControl.Attributes.Keys.Cast<string>().ToList().Where(k => !excludedUiAttributes.Contains(k)))
						renderer.Add(new XAttribute(attRenderer, att.Attribute.UiControl.Attributes[attRenderer]));

					attE.Add(renderer);
				}
				// sqlclass, sqlname and sqlsize are written together, and only when a SQL class
				// name is present.
				if (att.Attribute.SqlClass != null && !string.IsNullOrWhiteSpace(att.Attribute.SqlClass.ClassName)) {
					var sqlclass = new XElement(sqlClassElement);
					sqlclass.Add(new XAttribute(valueAttribute, ProtectedXmlText(att.Attribute.SqlClass.ClassName)));

					foreach (string a in att.Attribute.SqlClass.Attributes.Keys.Cast<string>().ToList().Where(k => k != valueAttribute))
						sqlclass.Add(new XAttribute(a, att.Attribute.SqlClass.Attributes[a]));
					attE.Add(sqlclass);

					attE.Add(new XElement(sqlNameElement, new XAttribute(valueAttribute, att.Attribute.SqlName)));
					attE.Add(new XElement(sqlSizeElement, new XAttribute(valueAttribute, att.Attribute.SqlSize)));
				}
				xelements.Add(attE);
			}
			return xelements.ToArray();
		}

		/// <summary>
		/// Based on a role, creeate a unique role. IF role exists, add iterstion number 
		/// e.g. see if role exists, if exists try role1,... role5 till finds a non-existant roll.
		/// </summary>
		private string UniqueRole(string suggested, int iteration, ref HashSet<string> roleList) {
			// Tries suggested, then suggested1, suggested2 and so on. With {"code","code1"}
			// already taken, "code" returns "code2" and adds it to the set.
			var newRole = suggested;
			if (iteration != 0) {
				newRole = suggested + String.Format("{0}", iteration);
			}

			if (roleList.Contains(newRole)) {
				return UniqueRole(suggested, iteration + 1, ref roleList);
			}

			roleList.Add(newRole);
			return newRole;
		}

		/// <summary>
		/// With buildAll false (overlay), this takes user-generated cells plus hidden attributes
		/// that are overlayed or user-defined. With buildAll true (schema), it takes every cell and
		/// hidden attribute. Either way, attributes that are not user-defined, not overlayed and
		/// whose cell is not updated are removed next.
		/// </summary>
		private XElement[] BuildAttributeDefinitionsToXml(bool buildAll = false) {
			List<XElement> xelements = new List<XElement>();

			var attributeMap = AttributeMap.Where(c => c.IsUserGenerated || buildAll).ToList();

			attributeMap.AddRange(HiddenAttributes.Values
				.Where(a => a.Overlayed || (buildAll || a.UserDefined))
				.Select(v => new Cell(v)));

			List<Cell> ancestorCells = new List<Cell>();

			attributeMap.RemoveAll(c => !c.Attribute.UserDefined && !c.Attribute.Overlayed && !c.IsUpdated);

			// Goes through each semicolon-separated parent model in "extends". It drops cells for
			// attributes the parent already defines that are not user-defined or are updated.
			// Matching cells that remain (user-defined and not updated) are passed on to be
			// flagged overwrite.
			if (buildAll == true && model.Attributes.ContainsKey("extends")) {
				foreach (var modelname in model.Attributes["extends"].Split(';')) {
					var parentModel = DDMdlCache.Instance.GetModel(modelname);
					attributeMap.RemoveAll(c => (c.Attribute.UserDefined == false || c.IsUpdated) && parentModel.AttributeModels.Select(am => am.Name).Contains(c.Attribute.Name));
					ancestorCells.AddRange(attributeMap.Where(c => parentModel.AttributeModels.Select(am => am.Name).Contains(c.Attribute.Name)));
				}
			}

			return GetAttributeDefinitionsXml(attributeMap, ancestorCells);
		}

		/// <summary>
		/// Writes one attributegroup for a tab, including only cells that are user-generated or
		/// updated. A null Name is filled from DisplayName on the shared TabDetails, so the change
		/// persists in TabNames.
		/// </summary>
		private XElement BuildOverlayAttributeGroupToXml(List<Cell> cells, TabDetails tabName, int tabIndex, bool isDraft = false) {
			var excludedAttStrings = new[] { valueAttribute, "role", "config.session.key", "info.attributemodel", "info.object", replacementElement };
			if (tabName.Name == null && tabName.DisplayName != null) {
				tabName.Name = tabName.DisplayName;
			}
			var groupElement = new XElement(attributeGroupHeader
				, new XAttribute(valueAttribute, tabName.Name)
				, new XAttribute(indexElement, tabIndex)
				);

			if (tabName.HasDisplayName)
				groupElement.Add(new XAttribute(displayNameAttribute, tabName.DisplayName));

			foreach (var cell in cells.Where(c => c.IsUserGenerated || c.IsUpdated)) {
				var xe = new XElement(attributeElement, new XAttribute(valueAttribute, cell.Attribute.Name),
					new XAttribute(leftSiblingElement, FindSibling(cell.Position, Position.Left)),
					new XAttribute(rightSiblingElement, FindSibling(cell.Position, Position.Right)),
					new XAttribute(topSiblingElement, FindSibling(cell.Position, Position.Top)));

				// Counts every cell in this tab and row across all locations, not only the cells
				// written here.
				var colCount = AttributeMap.Count(c => c.Tab == cell.Tab && c.Row == cell.Row);

				// An explicit width wins. Otherwise a shared row is split evenly by integer
				// division: three cells in row 2 of tab "Main" give "Main2:33".
				if (cell.WidthPercentage > 0)
					xe.Add(new XAttribute(positionElement, $"{tabName.Name}{cell.Row}:{cell.WidthPercentage}"));

				else if (colCount > 1)
					xe.Add(new XAttribute(positionElement, $"{tabName.Name}{cell.Row}:{Convert.ToInt32(100 / colCount)}"));

				// Updated cells that were not user-generated carry their overrides inline. These
				// are mandatory ("true" or empty), description, non-excluded attributes, and UI
				// control keys not already among the attributes. Default value and user-defined
				// replacement tags are also written, with only class and format kept on each tag.
				if (!cell.IsUserGenerated) {
					xe.Add(new XAttribute(mandatoryElement, cell.Attribute.Mandatory ? "true" : string.Empty));
					xe.Add(new XAttribute(descriptionElement, cell.Attribute.Description));
					foreach (string s in cell.Attribute.Attributes.Keys.Where(s => !excludedAttStrings.Contains(s))) {
						xe.Add(new XAttribute(s, cell.Attribute.Attributes[s]));
					}
					if (cell.Attribute.UiControl != null && cell.Attribute.UiControl.Attributes.Count > 0) {
						foreach (object s in cell.Attribute.UiControl.Attributes.Keys) {
							var key = s.ToString();
							if (excludedAttStrings.Contains(key) || cell.Attribute.Attributes.Keys.Contains(key)) continue;
							xe.Add(new XAttribute(key, cell.Attribute.UiControl.GetAttribute(key)));
						}
					}
					xe.Add(new XAttribute(defaultValueElement, cell.Attribute.DefaultValue ?? string.Empty));
					if (cell.Attribute.Replacements != null) {
						var replacements = new XElement(replacementElement);
						foreach (IReplacementTag tag in cell.Attribute.Replacements.Values.Where(r => r.UserDefined)) {
							var element = new XElement("tag");

							element.Value = ProtectedXmlText(tag.Tag.Trim());

							if (!string.IsNullOrEmpty(tag.ClassName)) {
								element.Add(new XAttribute("class", tag.ClassName));
							}

							if (tag.Attributes != null && tag.Attributes.ContainsKey("format")) {
								element.Add(new XAttribute("format", tag.Attributes["format"]));
							}

							replacements.Add(element);
						}
						xe.Add(replacements);
					}
				}
				// Draft output marks attributes never published (null or false) and attributes
				// that are overlayed.
				if (isDraft) {
					if (cell.Attribute.IsPublished == null || !cell.Attribute.IsPublished.Value)
						xe.Add(new XAttribute("draft", ProtectedXmlText("True")));
					if (cell.Attribute.Overlayed)
						xe.Add(new XAttribute("overlayed", ProtectedXmlText("True")));
				}
				groupElement.Add(xe);
			}
			return groupElement;
		}

		private XElement BuildHiddenAttributesNode(List<IDataDrivenAttributeModel> hiddenAttributes) {
			// Only user-defined or overlayed hidden attributes are listed, so the group can be
			// empty even when HiddenAttributes is not.
			var props = new XElement(attributeGroupHeader, new XAttribute(valueAttribute, "__HIDDEN__"));
			foreach (var key in hiddenAttributes.Where(a => a.UserDefined || a.Overlayed))
				props.Add(new XElement(attributeElement, new XAttribute(valueAttribute, ProtectedXmlText(key.Name) ?? "")));

			return props;
		}
		/*
		 * XML encoding
		 * */
		private string ProtectedXmlText(string text) {
			// Null or whitespace becomes empty. "&" is inserted first and the table is walked in
			// insertion order, so entities made by later replacements are not escaped again. For
			// example, "a<b" becomes "a&lt;b". Tabs become four spaces.
			if (string.IsNullOrWhiteSpace(text))
				return string.Empty;


			var table = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

			table["&"] = "&amp;";
			table["\""] = "&quot;";
			table["<"] = "&lt;";
			table[">"] = "&gt;";

			foreach (var key in table.Keys) {
				text = text.Replace(key, table[key]);
			}

			return text.Replace("\t", "    ");
		}

		/// <summary>
		/// Each class name is resolved once through the shared cache. Attributes whose class can't
		/// be resolved, or whose new instance is an IVisualisationRenderer, are left out. Activator
		/// needs a public parameterless constructor, and Add throws on a duplicate attribute name.
		/// </summary>
		private Dictionary<string, IDataDrivenAttributeModel> SetupHiddenAttributes() {
			var result = new Dictionary<string, IDataDrivenAttributeModel>();

			foreach (var attribute in model.AttributeModels) {
				if (!AttributeMap.Any(c => c.Attribute == attribute) && attribute.UiControl != null) {

					if (!typeCache.ContainsKey(attribute.UiControl.ClassName)) {
						typeCache[attribute.UiControl.ClassName] = Type.GetType(attribute.UiControl.ClassName);
					}
					var type = typeCache[attribute.UiControl.ClassName];
					if (type == null || Activator.CreateInstance(type) is IVisualisationRenderer) continue;

					result.Add(attribute.Name, attribute);
				}
			}

			return result;
		}

		/// <summary>
		/// Groups are written in ascending tab index and carry every cell, then all definitions
		/// (buildAll) and the model hooks.
		/// </summary>
		internal XDocument PublishOverlayToSchema() {
			XElement ddmodels = new XElement("ddmodels");
			XElement modelDescriptor = new XElement("ddmodel", GetModelAttributes());
			ddmodels.Add(modelDescriptor);
			foreach (var tab in TabNames.Keys.OrderBy(k => k)) {
				modelDescriptor.Add(BuildAttributeGroupToSchemaXml(AttributeMap.Where(c => c.Tab == tab).OrderBy(c => c.Loc).OrderBy(c => c.Row).ToList(), TabNames[tab]));
			}
			modelDescriptor.Add(BuildAttributeDefinitionsToXml(true));
			modelDescriptor.Add(BuildModelHooks());
			XDocument result = new XDocument(ddmodels);
			return result;
		}

		private XElement BuildModelHooks() {
			var props = new XElement("hooks");
			foreach (IClassInitialiser cc in model.HookClasses) {
				props.Add(new XElement("hook", new XAttribute("class", cc.ClassName)));
			}
			return props;
		}

		/// <summary>
		/// Unlike the overlay group, this writes name and display name as child elements and writes
		/// every cell. Position is set only for shared rows and ignores WidthPercentage.
		/// </summary>
		private XElement BuildAttributeGroupToSchemaXml(List<Cell> cells, TabDetails tab) {
			var groupElement = new XElement(attributeGroupHeader);
			groupElement.Add(new XElement(nameElement, new XAttribute(valueAttribute, tab.Name)));
			if (tab.HasDisplayName) {
				groupElement.Add(new XElement(displayNameAttribute, new XAttribute(valueAttribute, tab.DisplayName)));
			}

			foreach (var cell in cells) {
				var xe = new XElement(attributeElement, new XAttribute(valueAttribute, cell.Attribute.Name));
				var colCount = AttributeMap.Count(c => c.Tab == cell.Tab && c.Row == cell.Row);
				if (colCount > 1)
					xe.Add(new XAttribute(positionElement, $"{tab.Name}{cell.Row}:{Convert.ToInt32(100 / colCount)}"));
				groupElement.Add(xe);
			}
			return groupElement;
		}

		/// <summary>
		/// Copies each model-level attribute onto the ddmodel element unchanged.
		/// </summary>
		private XAttribute[] GetModelAttributes() {
			var ret = new List<XAttribute>();
			foreach (string key in model.Attributes.Keys) {
				ret.Add(new XAttribute(key, model.Attributes[key]));
			}

			return ret.ToArray();
		}
		/// <summary>
		/// Empty tab suggests  atab was removed that has no attributes in it.
		/// e.g. tabindex[0] has 5 attributes, tandex[1] had 2 attributes and tabindex[2] has 0 attrbutes but exists
		/// We need to ask the user, does a tab need to be removed
		/// </summary>
		public bool HasEmptyTab {
			get {
				var tabs = TabNames.Keys.ToList(); // count each tabindex.
				var hasTabs = AttributeMap.Select(c => c.Tab).Distinct();

				// TabNames {0,1,2} with cells only on tabs 0 and 1 leaves {2}, so the result is
				// true.
				return tabs.Except(hasTabs).Any();
			}
		}

		public bool HasSummaryAttributes {
			// Looks for a "summarydisplay" value of "true" (case-insensitive) on visible cells
			// first, then on hidden attributes.
			get => (AttributeMap.Select(c => c.Attribute).Any(am => am.Attributes != null && am.Attributes.ContainsKey(summaryDisplayElement) && string.Compare(am.Attributes[summaryDisplayElement], "true", StringComparison.OrdinalIgnoreCase ) == 0)
				|| HiddenAttributes.Select(c => c.Value).Any(am => am.Attributes != null && am.Attributes.ContainsKey(summaryDisplayElement) && string.Compare(am.Attributes[summaryDisplayElement], "true", StringComparison.OrdinalIgnoreCase) == 0));
		}

		public int[] GetPositionOfAttribute(IDataDrivenAttributeModel att, int? tabPageIndex) {
			// Matches the attribute by reference, optionally within one tab. Returns {-1,-1,-1}
			// when there is no match.
			var pos = AttributeMap.Where(c => (!tabPageIndex.HasValue || c.Tab == tabPageIndex) && c.Attribute == att);
			return pos.FirstOrDefault()?.Position ?? new int[] { -1, -1, -1 };
		}

		private int GetNextRowOnPage(int tabIndex) {
			// Rows {0,1,4} on the tab give 5; a tab with no cells gives 0.
			if (AttributeMap.Count(a => a.Tab == tabIndex) == 0) return 0;
			return AttributeMap.Where(a => a.Tab == tabIndex).Max(a => a.Row) + 1;
		}

		private int GetLast(int pageNum) {
			// -1 passes through. Otherwise this returns the end of the first consecutive run in
			// the sorted rows, so {0,1,2,5} gives 2. A tab with no cells throws on
			// arrayOfPageNums[0].
			if (pageNum == -1) return -1;
			var arrayOfPageNums = AttributeMap.Where(am => am.Tab == pageNum).Select(am => am.Row).OrderBy(r => r).ToArray();
			var last = arrayOfPageNums[0];
			for (int i = 0; i < arrayOfPageNums.Length - 1; i++) {
				if (arrayOfPageNums[i] + 1 == arrayOfPageNums[i + 1])
					last = arrayOfPageNums[i + 1];
				else {
					break;
				}
			}
			return last;
		}

		private int GetMax(int pageNum) {
			// -1 passes through. A tab with no cells makes Max throw InvalidOperationException.
			if (pageNum == -1) return -1;
			return AttributeMap.Where(am => am.Tab == pageNum).Max(am => am.Row);
		}

		private int FindFirstMissing(int[] array) {
			if (array == null) return -1;
			// Returns the smallest non-negative value absent from the array: {0,1,3} gives 2.
			for (int i = 0; i > -2; i++) {
				if (!array.Contains(i)) {
					return i;
				}
			}
			return -1;
		}

		private string FindSibling(int[] key, Position pos) {
			// For position {0,2,1}, left is {0,2,0}, right is {0,2,2}, and top is row 0 of the
			// previous location, {0,1,0}. The search covers every cell in AttributeMap, and a
			// missing neighbour gives "".
			int[] sibKey = new int[] { -1, -1, -1 };
			switch (pos) {
				case Position.Left:
					sibKey = new int[] { key[0], key[1], key[2] - 1 };
					break;
				case Position.Right:
					sibKey = new int[] { key[0], key[1], key[2] + 1 };
					break;
				case Position.Top:
					sibKey = new int[] { key[0], key[1] - 1, 0 };
					break;
				default:
					break;
			}
			return AttributeMap.Any(c => c.Position.SequenceEqual(sibKey)) ? AttributeMap.FirstOrDefault(c => c.Position.SequenceEqual(sibKey)).Attribute.Name : "";
		}

		public void Dispose() {
			// Only the model and map are released; HiddenAttributes and TabNames stay. Members
			// that read AttributeMap or model fail after this.
			model = null;
			AttributeMap = null;
		}

		/// <summary>
		/// Static, so it is shared by every builder, and keys match case-insensitively. A class
		/// name that failed to resolve is stored as null and not looked up again.
		/// </summary>
		private static ConcurrentDictionary<string, Type> typeCache = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
	}
}

/*
 * A node for a combo box tree: a string value with optional display text, a unique string, a tag
 * and a list of child nodes of the same type. The constructors build a bare node, a leaf, a node
 * with one child leaf, or a node that takes a given child list. ToString returns the value, while
 * DisplayValue falls back to it.
 */
using System.Collections.Generic;

namespace CMS.Ui.Forms {
    public class ComboBoxTreeViewEditItem {
        
        public ComboBoxTreeViewEditItem() {}

		public ComboBoxTreeViewEditItem(string value) {
			this.value = value;
		}

        public ComboBoxTreeViewEditItem(string value, string values) {
            this.value = value;
            // The second string becomes a single child leaf and is not split, so ("A", "B") gives
            // node A with one child B.
            this.values = new List<ComboBoxTreeViewEditItem>(new ComboBoxTreeViewEditItem[] { new ComboBoxTreeViewEditItem(values) });
        }

        public ComboBoxTreeViewEditItem(string value, List<ComboBoxTreeViewEditItem> values) {
            this.value = value;
            // A null list keeps the empty default list, so Values starts out non-null.
            if (values != null) {
                this.values = values;
            }
        }

        public override string ToString() {
            return this.value;
        }

        public string Value {
            get { return this.value; }
            set { this.value = value; }
        }

        public string DisplayValue {
            get { return this.displayValue ?? this.value; }
            set { this.displayValue = value; }
        }

        public string UniqueString {
            get { return this.uniqueString; }
            set { this.uniqueString = value; }
        }

        public List<ComboBoxTreeViewEditItem> Values {
            get { return this.values; }
            set { this.values = value; }
        }

        public object Tag {
            get { return this.tag; }
            set { this.tag = value; }
        }

		private string value       = string.Empty;
		private string displayValue	= null;
		private string uniqueString = null;
		private List<ComboBoxTreeViewEditItem> values	= new List<ComboBoxTreeViewEditItem>();
		private object tag          = null;
    }
}

/*
 * Selection event arguments that store one or more items as an array and have a settable Cancel
 * flag.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class SelectEventArgs : EventArgs {

        /// <summary>
        /// A single item, even null, becomes a one-element array, so SelectedItem returns it and
        /// IsMultipleSelect is false.
        /// </summary>
        public SelectEventArgs(Object selectedItem) {
            this.selectedItems = new[] { selectedItem };
        }


        /// <summary>
        /// The array is kept as passed, so a null array makes SelectedItems and SelectedItem null,
        /// and the caller's array is shared.
        /// </summary>
        public SelectEventArgs(Object[] selectedItems) {
            this.selectedItems = selectedItems;
        }

        #region Properties

        public virtual bool Cancel { get; set; }
        


        public bool IsMultipleSelect {
            get { 
                return selectedItems != null && selectedItems.Length > 1;
            }
        }


        public Object SelectedItem {
            get { 
                if(selectedItems == null || selectedItems.Length == 0) {
                    return null;
                } 

                return selectedItems[0];
            }
        }

        private object[] selectedItems;

        public Object[] SelectedItems {
            get { 
                return selectedItems;
            }
        }

        #endregion
    }
}

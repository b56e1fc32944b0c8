/*
 * Edits a document's tag layout, kept as a flat ordered list in which each node records its
 * ParentNode and a section's contents follow it up to the next node sharing that ParentNode. The
 * view calls the public methods to add, rename, remove and move nodes. Each change goes through
 * the wrapper, sets Dirty (which raises DirtyEvent) and refreshes the view. Save serialises and
 * compresses the wrapped layout and passes the bytes to the session under its DocumentId.
 */
using System;
using System.Collections.Generic;

using CMS.Business.DataDriven.Archive;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Business.Domain;

using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Archive;

namespace CMS.Ui.Archive.Forms
{
	public class DocumentTagLayoutController : IDocumentTagLayoutController
	{
		/// <summary>
		/// Wrapper built once in the constructor around the given layout; every edit and Save go
		/// through it.
		/// </summary>
		private DocumentTagLayoutWrapper layout = null;
		public DocumentTagLayoutWrapper Layout
		{
			get { return layout; }
		}

		private IDocumentTagLayoutView view = null;
		public DocumentTagLayoutController(IDocumentTagLayoutView view, IDocumentTagLayout layout)
		{
			this.view = view;
			this.layout = new DocumentTagLayoutWrapper(layout);
		}

		public void MoveSectionAndContents(IDocumentTagLayoutNode moving,
											IDocumentTagLayoutNode movingTo)
		{
			// A target at or after the moving node, including the node itself, takes the downward
			// path, so the code below only handles moving to an earlier position.
			if (moving.Order <= movingTo.Order)
			{
				MoveSectionAndContentsDown(moving, movingTo);
				return;
            }

			var movingNode = layout.Find(moving);
			if (movingNode == null || movingNode.Value.Type != DocumentTagLayoutNodeType.Section)
				return;

			var movingToNode = layout.Find(movingTo);
			// It's before us. So lets put it after

			var movingToPreviousNode = movingToNode.Previous;

			// The run is the section plus each following node until one shares the section's
			// ParentNode. Example: in [S1, a, S2, b, c, S3] with top-level sections, moving S2 to
			// S1 takes S2, b and c and stops at S3. S1 has no previous node, so S2 goes first
			// through MoveFirst and b and c are placed after it.
			var iterator = movingNode;

			movingToNode = movingToPreviousNode;

			int count = 0;
			while (iterator != null)
			{
				if (iterator.Value.ParentNode == moving.ParentNode && count > 0)
					break;
				count++;

				var last = movingToNode != null ? movingToNode.Value : null;
				var current = iterator.Value;

				// The node just placed becomes the anchor for the next one, so the run keeps its
				// internal order.
				movingToNode = iterator;
				iterator = iterator.Next; // iterate to next

				if (last == null)
				{
					// we need to add before
					layout.MoveFirst(current);
					continue;
				}

				layout.Move(last, current);
			}

			layout.CorrectOrdering();
			Dirty = true;
			view.Refresh();
		}

		public void AddTags(IDocumentTagLayoutNode parentNode, List<ITag> tags)
		{
			var parentLinkedNode = layout.Find(parentNode);
			if (parentLinkedNode == null)
			{
				CMSLogger.Logger.Error("Failed to add tags as node was not found");
				return;
			}
			// Each new tag is added after the node added before it, so the tags keep their list
			// order under the parent. If Add returns null, the next tag anchors on the last
			// success. An empty list still marks the layout dirty.
			foreach (var tag in tags)
			{
				var subNode = new DocumentTagLayoutTagNode(tag, parentNode);
				var newNode = layout.Add(parentLinkedNode, subNode);
				if(newNode != null)
					parentLinkedNode = newNode;
			}


			Dirty = true;
			view.Refresh();
		}

		public void AddSection(IDocumentTagLayoutNode parentNode, string sectionName)
		{
			DocumentTagLayoutSectionNode sectionNode = new DocumentTagLayoutSectionNode(sectionName);
			// Without a parent the section becomes the first node; with one it is added at the
			// parent's position in the list.
			if (parentNode != null)
			{
				sectionNode.ParentNode = parentNode;
				layout.Add(layout.Find(parentNode), sectionNode);
			}
			else
			{
				layout.AddFirst(sectionNode);
			}
			Dirty = true;
			view.Refresh();
		}
		///<summary>
		/// Rename this single node
		///</summary>
		public void Rename(IDocumentTagLayoutNode content, string label)
		{
			content.Label = label;
			Dirty = true;
			view.Refresh();
		}

		///<summary>
		/// Rename all nodes with this tag
		///</summary>
		public void RenameAll(ITag tag, string label)
		{
			var nodes = layout.FindAll(tag);
			// No matching nodes leaves the layout untouched and not dirty.
			if(nodes.Count == 0)
				return;

			foreach(var node in nodes)
			{
				node.Label = label;
			}

			Dirty = true;
			view.Refresh();
		}

		public void Remove(List<IDocumentTagLayoutNode> nodeList)
		{
			foreach (var item  in nodeList)
			{
				// Only sections with following contents ask first. Answering No skips that node
				// but not the rest, and the layout is marked dirty either way.
				if (item.Type == DocumentTagLayoutNodeType.Section && GetChildren(item).Count > 0)
				{
					if (MessageBox.Show(string.Format("The section {0} contains tags. Are you sure you want to delete it?", item.Label), DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						continue;
				}

				layout.Remove(item);
			}


            Dirty = true;
			view.Refresh();
		}

		/// <summary>
		/// Used for dragging nodes and sections of nodes
		/// </summary>
		public void MoveNode(IDocumentTagLayoutNode newParentNode, IDocumentTagLayoutNode moveNode )
		{
			layout.Move(newParentNode, moveNode);

			Dirty = true;
			view.Refresh();
		}

        #region IDocumentTagLayoutController Members

        private bool dirty = false;
		public bool Dirty
		{
			get { return dirty; }
			set {
				// Every assignment raises DirtyEvent, even when the value does not change.
				dirty = value;
				if(DirtyEvent != null)
					DirtyEvent(this, EventArgs.Empty);
			}
		}

        [field: NonSerialized]
		public event EventHandler DirtyEvent;

		/// <summary>
		/// Returns the session's result; Dirty is not cleared here.
		/// </summary>
		public bool Save()
		{
			return DocumentLibraryUtil.Instance.Session.SetDocumentTagLayout(layout.Layout.DocumentId,
												CMS.Business.Archive.Util.ZipUtil.SerialiseAndCompressToBytes(this.layout.Layout));
		}
        #endregion
		#region utils
		private void MoveSectionAndContentsDown(IDocumentTagLayoutNode moving,
										IDocumentTagLayoutNode movingTo)
		{
			var movingNode = layout.Find(moving);
			if (movingNode.Value.Type != DocumentTagLayoutNodeType.Section)
				return;

				// This finds the first node past the target's own contents: the target's next
				// sibling, or else the next sibling of one of its ancestors. A null means the
				// target's block runs to the end, and the run is appended last.
				var movingToNext = layout.Find(movingTo).Next;
				while (movingToNext != null)
				{
					var ancestor = movingTo;
					while (ancestor != null && movingToNext.Value.ParentNode != ancestor.ParentNode)
						ancestor = ancestor.ParentNode;
					if (ancestor != null)
						break;
					
					movingToNext = movingToNext.Next;
				}

				// The anchor is the last node of the target's block. When that block runs to the
				// end there is no anchor, so the first node of the run goes last through MoveLast
				// and the rest follow it.
				var movingToPreviousNode = movingToNext != null ? movingToNext.Previous : null;

				var iterator = movingNode;
				int count = 0;
				while (iterator != null)
				{
					if (iterator.Value.ParentNode == moving.ParentNode && count > 0)
						break;
					count++;

					var last = movingToPreviousNode != null ? movingToPreviousNode.Value : null;
					var current = iterator.Value;

					movingToPreviousNode = iterator;
					iterator = iterator.Next; // iterate to next

					if (last == null)
					{
						// we need to add last
						layout.MoveLast(current);
						continue;
					}

					layout.Move(last, current);

				}
			
			layout.CorrectOrdering();
			Dirty = true;
			view.Refresh();
		}

		public void MoveToFirst(IDocumentTagLayoutNode moveNode)
		{
			layout.MoveFirst(moveNode);
			// Clearing ParentNode makes the moved node top-level.
			moveNode.ParentNode = null;
			layout.CorrectOrdering();
			Dirty = true;
			view.Refresh();
		}
		private List<IDocumentTagLayoutNode> GetChildren(IDocumentTagLayoutNode node)
		{
			var list = new List<IDocumentTagLayoutNode>();

			var nodeLinked = layout.Find(node);

			// Collects the nodes after this one, up to but not including the next node with the
			// same ParentNode; Remove uses the count to decide whether to prompt.
			var it = nodeLinked.Next;
			while (it != null)
			{
				// break if we have a new parent
				if (it.Value.ParentNode == nodeLinked.Value.ParentNode)
					break;

				list.Add(it.Value);
				it = it.Next;
			}


			return list;
		}
		#endregion


	}
}

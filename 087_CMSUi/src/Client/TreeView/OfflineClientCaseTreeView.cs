/*
 * Client tree view for offline data that keeps its nodes sorted. A double-click or Enter on any
 * InfoTreeNode calls that node's OnDoubleClick. The find helpers work only on the children of the
 * first root node: FindNext and FindPrevious scan from a given index until Found accepts a node.
 * When Found accepts a node it selects it, scrolls to it, focuses the tree and records the node's
 * index in _findIndex.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.Archive;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Business.Util;

using CMS.Ui.Client.Util;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.Case.TreeNodes;


namespace CMS.Ui.Client.TreeView
{
	public class OfflineClientCaseTreeView : CMS.Ui.Forms.BaseTreeView
	{
		#region Data
		private bool _findState							= false;
		private FindClientOn _findOn						= default( FindClientOn );
		private string _findText							= string.Empty;
		/// <summary>
		/// Stays -1 until a match is recorded, and InitializeFind resets it to -1.
		/// </summary>
		private int _findIndex							= -1;
		private bool _initializedForFind					= false;
		private bool _matchCase							= false;
		private bool _matchWholeWord						= false;
		#endregion

		#region Constructors
		public OfflineClientCaseTreeView()
		{
			base.Sorted									= true;
			this.DoubleClick							+= new EventHandler( OnDoubleClick );
			this.KeyDown								+= new KeyEventHandler( OnKeyDown );
			this.GotFocus								+= new EventHandler( OnFocused );
		}
		#endregion

		#region Public Properties

		public String FindText
		{
			set
			{
				_findText								= value;
			}

			get
			{
				return _findText;
			}
		}
		#endregion

		#region Event Handlers
		protected void OnDoubleClick( object sender, System.EventArgs e )
		{
			InfoTreeNode node						= SelectedNode as InfoTreeNode;

			if ( node == null )
			{
				return;
			}

			node.OnDoubleClick();
		}

		protected void OnFocused( object sender, System.EventArgs e )
		{
		}
	  
		protected void OnKeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				// Enter reuses the double-click path, so both act on the currently selected node.
				OnDoubleClick( this, new System.EventArgs() );
			}
		}

		#endregion

		#region Find

		/// <summary>
		/// Needs at least one root node. It expands and selects Nodes[0] before a search starts.
		/// </summary>
		private void InitializeFind()
		{
			_findState								= true;
			_findIndex								= -1;

			Nodes[0].Expand();
			SelectedNode							= Nodes[0];

			_initializedForFind						= true;
		}

		protected bool FindNext( int index )
		{
			for (; index < Nodes[0].Nodes.Count; index++ )
			{
				if ( Found( Nodes[0].Nodes[index] ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The start index must be below Nodes[0].Nodes.Count because it is used before any bound
		/// check; with 5 children, start at 4 to scan back from the last.
		/// </summary>
		protected bool FindPrevious( int index )
		{
			for (; index >= 0; index-- )
			{
				if ( Found( Nodes[0].Nodes[index] ) )
				{
					return true;
				}
			}
			return false;
		}

		protected bool Found( TreeNode node )
		{
			 OfflineClientTreeNode clientNode		= node as OfflineClientTreeNode;
			if ( clientNode == null )
			{
				return false;
			}
				
            IClientInfo client						= clientNode.Info as IClientInfo;
			if ( client == null )
			{
				return false;
			}

			bool found								= false;
			SearchCriteria criteria					= new SearchCriteria( _findText );

			if ( found )
			{
				SelectedNode						= node;
				_findIndex							= node.Index;
				SelectedNode.EnsureVisible();
				Focus();
			}

			return found;
		}
		#endregion
	}
}

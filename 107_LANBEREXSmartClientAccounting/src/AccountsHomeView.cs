#region

using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

#endregion

namespace LANBEREX.SmartClient.Accounting
{
	/// <summary>
	/// Home view of the accounts area.
	/// </summary>
	[SmartPart]
	public class AccountsHomeView : BaseView, IAccountsHomeView
	{
		private AccountsHomeViewPresenter _presenter;

		#region Constructors

		public AccountsHomeView()
		{
			InitializeComponent();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Injected Presenter
		/// </summary>
		[CreateNew]
		public AccountsHomeViewPresenter Presenter
		{
			set { 
				_presenter=value;
				// The presenter gets its view here, so it must be injected before OnLoad calls
				// OnViewReady.
				_presenter.View = this; }
		}
	
		#endregion

		#region Event Handlers

		protected override void OnLoad(EventArgs e)
		{
			// Assumes the presenter was injected; without it this throws on load.
			_presenter.OnViewReady();
		}
	
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Disposing the view also disposes the presenter it owns.
				if(_presenter != null)
				{
					_presenter.Dispose();
				}
					
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}			

		#endregion
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
	}
}

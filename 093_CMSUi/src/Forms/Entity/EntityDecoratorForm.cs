/*
 * A modal dialog that collects one non-empty text value, returns it trimmed through Decorator, and
 * closes with OK on Save or with Cancel otherwise. Save starts disabled, and OnTextChanged keeps
 * it enabled only while the trimmed text has content. When the form loads, the title template is
 * filled in with the current domain.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Entity;

public class EntityDecoratorForm : CMSForm
{
	private System.Windows.Forms.Panel bottomPanel;
	private System.Windows.Forms.Button acceptButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Panel fillPanel;
	private System.Windows.Forms.TextBox decoratorText;
	private System.Windows.Forms.Label label;

	public String Decorator
	{
		get
		{
			// Trimmed on read, so "  abc " returns "abc"; the setter stores the value as given.
			return this.decoratorText.Text.Trim();
		}
		set
		{
			this.decoratorText.Text = value;
		}
	}

	private System.ComponentModel.IContainer components = null;

	public EntityDecoratorForm()
	{
		this.InitializeComponent();
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		// Fills the "{0} - Filter" title, so a domain of "Sales" gives "Sales - Filter".
		this.Text = String.Format(this.Text, CMS.Business.Domain.DomainManager.Instance.Domain);
		this.decoratorText.Select();
	}

	private void OnTextChanged(object sender, EventArgs e)
	{
		// Input of only spaces, such as "   ", trims to empty and keeps Save disabled.
		this.acceptButton.Enabled = !string.IsNullOrEmpty(this.decoratorText.Text.Trim());
	}

	private void OnAcceptClicked(object sender, EventArgs e)
	{
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	}

	private void OnCancelClicked(object sender, EventArgs e)
	{
		this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.Close();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        this.bottomPanel = new System.Windows.Forms.Panel();
        this.acceptButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.fillPanel = new System.Windows.Forms.Panel();
        this.decoratorText = new System.Windows.Forms.TextBox();
        this.label = new System.Windows.Forms.Label();
        this.bottomPanel.SuspendLayout();
        this.fillPanel.SuspendLayout();
        this.SuspendLayout();

        this.bottomPanel.Controls.Add(this.acceptButton);
        this.bottomPanel.Controls.Add(this.cancelButton);
        this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.bottomPanel.Location = new System.Drawing.Point(0, 41);
        this.bottomPanel.Name = "bottomPanel";
        this.bottomPanel.Size = new System.Drawing.Size(607, 40);
        this.bottomPanel.TabIndex = 1;

        this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.acceptButton.Enabled = false;
        this.acceptButton.Location = new System.Drawing.Point(439, 6);
        this.acceptButton.Name = "acceptButton";
        this.acceptButton.Size = new System.Drawing.Size(75, 23);
        this.acceptButton.TabIndex = 1;
        this.acceptButton.Text = "Save";
        this.acceptButton.UseVisualStyleBackColor = true;
        this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);

        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(520, 6);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);

        this.fillPanel.Controls.Add(this.decoratorText);
        this.fillPanel.Controls.Add(this.label);
        this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.fillPanel.Location = new System.Drawing.Point(0, 0);
        this.fillPanel.Name = "fillPanel";
        this.fillPanel.Size = new System.Drawing.Size(607, 41);
        this.fillPanel.TabIndex = 0;

        this.decoratorText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.decoratorText.Location = new System.Drawing.Point(62, 12);
        this.decoratorText.Name = "decoratorText";
        this.decoratorText.Size = new System.Drawing.Size(532, 20);
        this.decoratorText.TabIndex = 1;
        this.decoratorText.TextChanged += new System.EventHandler(this.OnTextChanged);

        this.label.Location = new System.Drawing.Point(12, 9);
        this.label.Name = "label";
        this.label.Size = new System.Drawing.Size(44, 23);
        this.label.TabIndex = 0;
        this.label.Text = "Filter:";
        this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        this.AcceptButton = this.acceptButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(607, 81);
        this.Controls.Add(this.fillPanel);
        this.Controls.Add(this.bottomPanel);
        this.Name = "EntityDecoratorForm";
        this.Text = "{0} - Filter";
        this.bottomPanel.ResumeLayout(false);
        this.fillPanel.ResumeLayout(false);
        this.fillPanel.PerformLayout();
        this.ResumeLayout(false);
    }
	#endregion
}

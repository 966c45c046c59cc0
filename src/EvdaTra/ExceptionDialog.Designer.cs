namespace EvdaTra
{
	partial class ExceptionDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionDialog));
			this.lblExceptionTitle = new System.Windows.Forms.Label();
			this.txtExceptionMessage = new System.Windows.Forms.TextBox();
			this.btnAbort = new System.Windows.Forms.Button();
			this.btnIgnore = new System.Windows.Forms.Button();
			this.lblExceptionMessage = new System.Windows.Forms.Label();
			this.lblExceptionDetails = new System.Windows.Forms.Label();
			this.picError = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picError)).BeginInit();
			this.SuspendLayout();
			// 
			// lblExceptionTitle
			// 
			this.lblExceptionTitle.AutoSize = true;
			this.lblExceptionTitle.Location = new System.Drawing.Point(52, 17);
			this.lblExceptionTitle.Name = "lblExceptionTitle";
			this.lblExceptionTitle.Size = new System.Drawing.Size(314, 25);
			this.lblExceptionTitle.TabIndex = 0;
			this.lblExceptionTitle.Text = "An unhandled exception has occurred:";
			// 
			// txtExceptionMessage
			// 
			this.txtExceptionMessage.BackColor = System.Drawing.SystemColors.Control;
			this.txtExceptionMessage.Location = new System.Drawing.Point(56, 99);
			this.txtExceptionMessage.Multiline = true;
			this.txtExceptionMessage.Name = "txtExceptionMessage";
			this.txtExceptionMessage.ReadOnly = true;
			this.txtExceptionMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtExceptionMessage.Size = new System.Drawing.Size(499, 209);
			this.txtExceptionMessage.TabIndex = 1;
			this.txtExceptionMessage.Enter += new System.EventHandler(this.OnTextboxEnter);
			// 
			// btnAbort
			// 
			this.btnAbort.Location = new System.Drawing.Point(282, 316);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(133, 45);
			this.btnAbort.TabIndex = 2;
			this.btnAbort.Text = "Abort";
			this.btnAbort.UseVisualStyleBackColor = true;
			this.btnAbort.Click += new System.EventHandler(this.OnAbortButtonClick);
			// 
			// btnIgnore
			// 
			this.btnIgnore.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnIgnore.Location = new System.Drawing.Point(422, 316);
			this.btnIgnore.Name = "btnIgnore";
			this.btnIgnore.Size = new System.Drawing.Size(133, 45);
			this.btnIgnore.TabIndex = 3;
			this.btnIgnore.Text = "Ignore";
			this.btnIgnore.UseVisualStyleBackColor = true;
			this.btnIgnore.Click += new System.EventHandler(this.OnIgnoreButtonClick);
			// 
			// lblExceptionMessage
			// 
			this.lblExceptionMessage.AutoSize = true;
			this.lblExceptionMessage.Location = new System.Drawing.Point(52, 45);
			this.lblExceptionMessage.Name = "lblExceptionMessage";
			this.lblExceptionMessage.Size = new System.Drawing.Size(59, 25);
			this.lblExceptionMessage.TabIndex = 4;
			this.lblExceptionMessage.Text = "label1";
			// 
			// lblExceptionDetails
			// 
			this.lblExceptionDetails.AutoSize = true;
			this.lblExceptionDetails.Location = new System.Drawing.Point(52, 77);
			this.lblExceptionDetails.Name = "lblExceptionDetails";
			this.lblExceptionDetails.Size = new System.Drawing.Size(99, 25);
			this.lblExceptionDetails.TabIndex = 5;
			this.lblExceptionDetails.Text = "Full details:";
			// 
			// picError
			// 
			this.picError.Image = global::EvdaTra.Properties.Resources.error;
			this.picError.Location = new System.Drawing.Point(7, 16);
			this.picError.Name = "picError";
			this.picError.Size = new System.Drawing.Size(41, 48);
			this.picError.TabIndex = 6;
			this.picError.TabStop = false;
			// 
			// ExceptionDialog
			// 
			this.AcceptButton = this.btnAbort;
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnIgnore;
			this.ClientSize = new System.Drawing.Size(569, 357);
			this.Controls.Add(this.picError);
			this.Controls.Add(this.lblExceptionDetails);
			this.Controls.Add(this.lblExceptionMessage);
			this.Controls.Add(this.btnIgnore);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.txtExceptionMessage);
			this.Controls.Add(this.lblExceptionTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ExceptionDialog";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			((System.ComponentModel.ISupportInitialize)(this.picError)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblExceptionTitle;
		private System.Windows.Forms.TextBox txtExceptionMessage;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Button btnIgnore;
		private System.Windows.Forms.Label lblExceptionMessage;
		private System.Windows.Forms.Label lblExceptionDetails;
		private System.Windows.Forms.PictureBox picError;
	}
}

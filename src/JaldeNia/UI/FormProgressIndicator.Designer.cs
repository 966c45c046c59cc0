namespace JaldeNia.UI;

partial class FormProgressIndicator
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
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
        lblStatus = new System.Windows.Forms.Label();
        btnCancel = new System.Windows.Forms.Button();
        SuspendLayout();
        // 
        // lblStatus
        // 
        lblStatus.AutoSize = true;
        lblStatus.Location = new System.Drawing.Point(19, 18);
        lblStatus.Name = "lblStatus";
        lblStatus.Size = new System.Drawing.Size(35, 13);
        lblStatus.TabIndex = 0;
        lblStatus.Text = "label1";
        lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // btnCancel
        // 
        btnCancel.Location = new System.Drawing.Point(63, 38);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(75, 23);
        btnCancel.TabIndex = 1;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += new System.EventHandler(btnCancel_Click);
        // 
        // FormProgressIndicator
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(btnCancel);
        Controls.Add(lblStatus);
        MinimumSize = new System.Drawing.Size(100, 0);
        Name = "FormProgressIndicator";
        Size = new System.Drawing.Size(213, 76);
        ResumeLayout(false);
        PerformLayout();
    }

    private System.Windows.Forms.Label lblStatus;
    private System.Windows.Forms.Button btnCancel;
}

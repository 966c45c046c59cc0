namespace EvdaTra
{
  partial class FormTests
  {
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // ReSharper disable once InvertIf
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTests));
      toolTip1 = new System.Windows.Forms.ToolTip(components);
      toolList1DefaultCellStyle = new TenTec.Windows.iGridLib.iGCellStyle(true);
      toolList1DefaultColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle(true);
      imageList1 = new System.Windows.Forms.ImageList(components);
      ctlToolList = new ToolList();
      toolList1RowTextColCellStyle = new TenTec.Windows.iGridLib.iGCellStyle(true);
      btnIncrease = new System.Windows.Forms.Button();
      btnDecrease = new System.Windows.Forms.Button();
      button1 = new System.Windows.Forms.Button();
      btnGetSelected = new System.Windows.Forms.Button();
      btnReadZip = new System.Windows.Forms.Button();
      btnAbout = new System.Windows.Forms.Button();
      btnRestore = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)ctlToolList).BeginInit();
      SuspendLayout();
      // 
      // imageList1
      // 
      imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      imageList1.ImageSize = new System.Drawing.Size(16, 16);
      imageList1.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // ctlToolList
      // 
      ctlToolList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      ctlToolList.DefaultAutoGroupRow.Height = 30;
      ctlToolList.DefaultCol.CellStyle = toolList1DefaultCellStyle;
      ctlToolList.DefaultCol.ColHdrStyle = toolList1DefaultColHdrStyle;
      ctlToolList.DefaultRow.Height = 30;
      ctlToolList.DefaultRow.NormalCellHeight = 30;
      ctlToolList.Header.Height = 27;
      ctlToolList.Location = new System.Drawing.Point(13, 15);
      ctlToolList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      ctlToolList.Name = "ctlToolList";
      ctlToolList.Size = new System.Drawing.Size(1192, 654);
      ctlToolList.TabIndex = 0;
      // 
      // btnIncrease
      // 
      btnIncrease.Location = new System.Drawing.Point(14, 695);
      btnIncrease.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      btnIncrease.Name = "btnIncrease";
      btnIncrease.Size = new System.Drawing.Size(80, 55);
      btnIncrease.TabIndex = 1;
      btnIncrease.Text = "+";
      btnIncrease.UseVisualStyleBackColor = true;
      // 
      // btnDecrease
      // 
      btnDecrease.Location = new System.Drawing.Point(101, 695);
      btnDecrease.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      btnDecrease.Name = "btnDecrease";
      btnDecrease.Size = new System.Drawing.Size(80, 55);
      btnDecrease.TabIndex = 2;
      btnDecrease.Text = "-";
      btnDecrease.UseVisualStyleBackColor = true;
      // 
      // button1
      // 
      button1.Location = new System.Drawing.Point(13, 759);
      button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      button1.Name = "button1";
      button1.Size = new System.Drawing.Size(168, 45);
      button1.TabIndex = 3;
      button1.Text = "Tests";
      button1.UseVisualStyleBackColor = true;
      // 
      // btnGetSelected
      // 
      btnGetSelected.Location = new System.Drawing.Point(980, 676);
      btnGetSelected.Name = "btnGetSelected";
      btnGetSelected.Size = new System.Drawing.Size(225, 45);
      btnGetSelected.TabIndex = 4;
      btnGetSelected.Text = "Get selected tools...";
      btnGetSelected.UseVisualStyleBackColor = true;
      // 
      // btnReadZip
      // 
      btnReadZip.Location = new System.Drawing.Point(764, 676);
      btnReadZip.Name = "btnReadZip";
      btnReadZip.Size = new System.Drawing.Size(210, 45);
      btnReadZip.TabIndex = 5;
      btnReadZip.Text = "Read zip";
      btnReadZip.UseVisualStyleBackColor = true;
      // 
      // btnAbout
      // 
      btnAbout.Location = new System.Drawing.Point(764, 727);
      btnAbout.Name = "btnAbout";
      btnAbout.Size = new System.Drawing.Size(210, 45);
      btnAbout.TabIndex = 6;
      btnAbout.UseVisualStyleBackColor = true;
      // 
      // btnRestore
      // 
      btnRestore.Location = new System.Drawing.Point(980, 727);
      btnRestore.Name = "btnRestore";
      btnRestore.Size = new System.Drawing.Size(225, 80);
      btnRestore.TabIndex = 7;
      btnRestore.UseVisualStyleBackColor = true;
      // 
      // FormTests
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(1219, 916);
      Controls.Add(btnRestore);
      Controls.Add(btnAbout);
      Controls.Add(btnReadZip);
      Controls.Add(btnGetSelected);
      Controls.Add(button1);
      Controls.Add(btnDecrease);
      Controls.Add(btnIncrease);
      Controls.Add(ctlToolList);
      Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
      Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      Name = "FormTests";
      Text = "FormMain";
      ((System.ComponentModel.ISupportInitialize)ctlToolList).EndInit();
      ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.ToolTip toolTip1;
    private ToolList ctlToolList;
    private TenTec.Windows.iGridLib.iGCellStyle toolList1DefaultCellStyle;
    private TenTec.Windows.iGridLib.iGColHdrStyle toolList1DefaultColHdrStyle;
    private TenTec.Windows.iGridLib.iGCellStyle toolList1RowTextColCellStyle;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.Button btnIncrease;
    private System.Windows.Forms.Button btnDecrease;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button btnGetSelected;
    private System.Windows.Forms.Button btnReadZip;
    private System.Windows.Forms.Button btnAbout;
    private System.Windows.Forms.Button btnRestore;
  }
}

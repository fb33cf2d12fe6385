namespace TestGenerator {
  partial class TransformControl {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.splitTexts = new System.Windows.Forms.SplitContainer();
      this.txtXsl = new System.Windows.Forms.TextBox();
      this.txtOutput = new System.Windows.Forms.TextBox();
      this.btnReadXsl = new System.Windows.Forms.Button();
      this.btnTransform = new System.Windows.Forms.Button();
      this.splitTexts.Panel1.SuspendLayout();
      this.splitTexts.Panel2.SuspendLayout();
      this.splitTexts.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitTexts
      // 
      this.splitTexts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.splitTexts.Location = new System.Drawing.Point(3, 3);
      this.splitTexts.Name = "splitTexts";
      this.splitTexts.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitTexts.Panel1
      // 
      this.splitTexts.Panel1.Controls.Add(this.txtXsl);
      // 
      // splitTexts.Panel2
      // 
      this.splitTexts.Panel2.Controls.Add(this.txtOutput);
      this.splitTexts.Size = new System.Drawing.Size(869, 532);
      this.splitTexts.SplitterDistance = 260;
      this.splitTexts.TabIndex = 0;
      // 
      // txtXsl
      // 
      this.txtXsl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtXsl.Font = new System.Drawing.Font("Courier New", 10F);
      this.txtXsl.Location = new System.Drawing.Point(0, 0);
      this.txtXsl.MaxLength = 0;
      this.txtXsl.Multiline = true;
      this.txtXsl.Name = "txtXsl";
      this.txtXsl.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.txtXsl.Size = new System.Drawing.Size(869, 260);
      this.txtXsl.TabIndex = 0;
      this.txtXsl.WordWrap = false;
      // 
      // txtOutput
      // 
      this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtOutput.Font = new System.Drawing.Font("Courier New", 10F);
      this.txtOutput.Location = new System.Drawing.Point(0, 0);
      this.txtOutput.MaxLength = 0;
      this.txtOutput.Multiline = true;
      this.txtOutput.Name = "txtOutput";
      this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.txtOutput.Size = new System.Drawing.Size(869, 268);
      this.txtOutput.TabIndex = 0;
      this.txtOutput.WordWrap = false;
      // 
      // btnReadXsl
      // 
      this.btnReadXsl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnReadXsl.Location = new System.Drawing.Point(716, 541);
      this.btnReadXsl.Name = "btnReadXsl";
      this.btnReadXsl.Size = new System.Drawing.Size(75, 23);
      this.btnReadXsl.TabIndex = 1;
      this.btnReadXsl.Text = "Read XSL";
      this.btnReadXsl.UseVisualStyleBackColor = true;
      this.btnReadXsl.Click += new System.EventHandler(this.btnReadXsl_Click);
      // 
      // btnTransform
      // 
      this.btnTransform.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnTransform.Location = new System.Drawing.Point(797, 541);
      this.btnTransform.Name = "btnTransform";
      this.btnTransform.Size = new System.Drawing.Size(75, 23);
      this.btnTransform.TabIndex = 2;
      this.btnTransform.Text = "Transform";
      this.btnTransform.UseVisualStyleBackColor = true;
      this.btnTransform.Click += new System.EventHandler(this.btnTransform_Click);
      // 
      // TransformControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitTexts);
      this.Controls.Add(this.btnReadXsl);
      this.Controls.Add(this.btnTransform);
      this.Name = "TransformControl";
      this.Size = new System.Drawing.Size(875, 567);
      this.splitTexts.Panel1.ResumeLayout(false);
      this.splitTexts.Panel1.PerformLayout();
      this.splitTexts.Panel2.ResumeLayout(false);
      this.splitTexts.Panel2.PerformLayout();
      this.splitTexts.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.SplitContainer splitTexts;
    private System.Windows.Forms.TextBox txtXsl;
    private System.Windows.Forms.TextBox txtOutput;
    private System.Windows.Forms.Button btnReadXsl;
    private System.Windows.Forms.Button btnTransform;
  }
}

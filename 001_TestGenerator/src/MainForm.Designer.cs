namespace TestGenerator {
  partial class MainForm {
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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.btnGenerate = new System.Windows.Forms.Button();
      this.tabTexts = new System.Windows.Forms.TabControl();
      this.tabStart = new System.Windows.Forms.TabPage();
      this.btnReadInput = new System.Windows.Forms.Button();
      this.txtInput = new QWhale.Editor.SyntaxEdit(this.components);
      this.panInputXsls = new System.Windows.Forms.GroupBox();
      this.btnBrowseInputDiagram = new System.Windows.Forms.Button();
      this.btnBrowseTestCasesToProgram = new System.Windows.Forms.Button();
      this.btnBrowseModelToTestCases = new System.Windows.Forms.Button();
      this.btnBrowseVisioToModel = new System.Windows.Forms.Button();
      this.txtInputDiagram = new System.Windows.Forms.TextBox();
      this.lblInputDiagram = new System.Windows.Forms.Label();
      this.txtTestCasesToProgramPath = new System.Windows.Forms.TextBox();
      this.txtModelToTestCasesPath = new System.Windows.Forms.TextBox();
      this.txtVisioToModelPath = new System.Windows.Forms.TextBox();
      this.lblTestCasesToProgram = new System.Windows.Forms.Label();
      this.lblModelToTestCases = new System.Windows.Forms.Label();
      this.lblVisioToModel = new System.Windows.Forms.Label();
      this.tabVisioToModel = new System.Windows.Forms.TabPage();
      this.ctlVisioToModel = new TestGenerator.TransformControl();
      this.tabModelToTestCases = new System.Windows.Forms.TabPage();
      this.ctlModelToTestCases = new TestGenerator.TransformControl();
      this.tabTestCasesToProgram = new System.Windows.Forms.TabPage();
      this.ctlTestCasesToProgram = new TestGenerator.TransformControl();
      this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
      this.tabTexts.SuspendLayout();
      this.tabStart.SuspendLayout();
      this.panInputXsls.SuspendLayout();
      this.tabVisioToModel.SuspendLayout();
      this.tabModelToTestCases.SuspendLayout();
      this.tabTestCasesToProgram.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnGenerate
      // 
      this.btnGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnGenerate.Location = new System.Drawing.Point(737, 126);
      this.btnGenerate.Name = "btnGenerate";
      this.btnGenerate.Size = new System.Drawing.Size(132, 23);
      this.btnGenerate.TabIndex = 2;
      this.btnGenerate.Text = "Read && Generate &All";
      this.btnGenerate.UseVisualStyleBackColor = true;
      this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
      // 
      // tabTexts
      // 
      this.tabTexts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tabTexts.Controls.Add(this.tabStart);
      this.tabTexts.Controls.Add(this.tabVisioToModel);
      this.tabTexts.Controls.Add(this.tabModelToTestCases);
      this.tabTexts.Controls.Add(this.tabTestCasesToProgram);
      this.tabTexts.Location = new System.Drawing.Point(12, 12);
      this.tabTexts.Name = "tabTexts";
      this.tabTexts.SelectedIndex = 0;
      this.tabTexts.Size = new System.Drawing.Size(889, 599);
      this.tabTexts.TabIndex = 1;
      // 
      // tabStart
      // 
      this.tabStart.Controls.Add(this.btnReadInput);
      this.tabStart.Controls.Add(this.txtInput);
      this.tabStart.Controls.Add(this.panInputXsls);
      this.tabStart.Location = new System.Drawing.Point(4, 22);
      this.tabStart.Name = "tabStart";
      this.tabStart.Size = new System.Drawing.Size(881, 573);
      this.tabStart.TabIndex = 3;
      this.tabStart.Text = "Start";
      this.tabStart.UseVisualStyleBackColor = true;
      // 
      // btnReadInput
      // 
      this.btnReadInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnReadInput.Location = new System.Drawing.Point(797, 547);
      this.btnReadInput.Name = "btnReadInput";
      this.btnReadInput.Size = new System.Drawing.Size(75, 23);
      this.btnReadInput.TabIndex = 4;
      this.btnReadInput.Text = "Read";
      this.btnReadInput.UseVisualStyleBackColor = true;
      this.btnReadInput.Click += new System.EventHandler(this.btnReadInput_Click);
      // 
      // txtInput
      // 
      this.txtInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtInput.BackColor = System.Drawing.SystemColors.Window;
      this.txtInput.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.txtInput.Font = new System.Drawing.Font("Courier New", 10F);
      this.txtInput.Gutter.Visible = false;
      this.txtInput.Location = new System.Drawing.Point(3, 164);
      this.txtInput.Name = "txtInput";
      this.txtInput.Size = new System.Drawing.Size(875, 377);
      this.txtInput.TabIndex = 3;
      this.txtInput.Text = "";
      // 
      // panInputXsls
      // 
      this.panInputXsls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panInputXsls.Controls.Add(this.btnBrowseInputDiagram);
      this.panInputXsls.Controls.Add(this.btnBrowseTestCasesToProgram);
      this.panInputXsls.Controls.Add(this.btnBrowseModelToTestCases);
      this.panInputXsls.Controls.Add(this.btnGenerate);
      this.panInputXsls.Controls.Add(this.btnBrowseVisioToModel);
      this.panInputXsls.Controls.Add(this.txtInputDiagram);
      this.panInputXsls.Controls.Add(this.lblInputDiagram);
      this.panInputXsls.Controls.Add(this.txtTestCasesToProgramPath);
      this.panInputXsls.Controls.Add(this.txtModelToTestCasesPath);
      this.panInputXsls.Controls.Add(this.txtVisioToModelPath);
      this.panInputXsls.Controls.Add(this.lblTestCasesToProgram);
      this.panInputXsls.Controls.Add(this.lblModelToTestCases);
      this.panInputXsls.Controls.Add(this.lblVisioToModel);
      this.panInputXsls.Location = new System.Drawing.Point(3, 3);
      this.panInputXsls.Name = "panInputXsls";
      this.panInputXsls.Size = new System.Drawing.Size(875, 155);
      this.panInputXsls.TabIndex = 0;
      this.panInputXsls.TabStop = false;
      this.panInputXsls.Text = "Input File Paths";
      // 
      // btnBrowseInputDiagram
      // 
      this.btnBrowseInputDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnBrowseInputDiagram.Location = new System.Drawing.Point(794, 95);
      this.btnBrowseInputDiagram.Name = "btnBrowseInputDiagram";
      this.btnBrowseInputDiagram.Size = new System.Drawing.Size(75, 23);
      this.btnBrowseInputDiagram.TabIndex = 11;
      this.btnBrowseInputDiagram.Text = "Browse...  &4";
      this.btnBrowseInputDiagram.UseVisualStyleBackColor = true;
      this.btnBrowseInputDiagram.Click += new System.EventHandler(this.btnBrowseInputDiagram_Click);
      // 
      // btnBrowseTestCasesToProgram
      // 
      this.btnBrowseTestCasesToProgram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnBrowseTestCasesToProgram.Location = new System.Drawing.Point(794, 69);
      this.btnBrowseTestCasesToProgram.Name = "btnBrowseTestCasesToProgram";
      this.btnBrowseTestCasesToProgram.Size = new System.Drawing.Size(75, 23);
      this.btnBrowseTestCasesToProgram.TabIndex = 8;
      this.btnBrowseTestCasesToProgram.Text = "Browse...  &3";
      this.btnBrowseTestCasesToProgram.UseVisualStyleBackColor = true;
      this.btnBrowseTestCasesToProgram.Click += new System.EventHandler(this.btnBrowseTestCasesToProgram_Click);
      // 
      // btnBrowseModelToTestCases
      // 
      this.btnBrowseModelToTestCases.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnBrowseModelToTestCases.Location = new System.Drawing.Point(794, 43);
      this.btnBrowseModelToTestCases.Name = "btnBrowseModelToTestCases";
      this.btnBrowseModelToTestCases.Size = new System.Drawing.Size(75, 23);
      this.btnBrowseModelToTestCases.TabIndex = 5;
      this.btnBrowseModelToTestCases.Text = "Browse...  &2";
      this.btnBrowseModelToTestCases.UseVisualStyleBackColor = true;
      this.btnBrowseModelToTestCases.Click += new System.EventHandler(this.btnBrowseModelToTestCases_Click);
      // 
      // btnBrowseVisioToModel
      // 
      this.btnBrowseVisioToModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnBrowseVisioToModel.Location = new System.Drawing.Point(794, 17);
      this.btnBrowseVisioToModel.Name = "btnBrowseVisioToModel";
      this.btnBrowseVisioToModel.Size = new System.Drawing.Size(75, 23);
      this.btnBrowseVisioToModel.TabIndex = 2;
      this.btnBrowseVisioToModel.Text = "Browse...  &1";
      this.btnBrowseVisioToModel.UseVisualStyleBackColor = true;
      this.btnBrowseVisioToModel.Click += new System.EventHandler(this.btnBrowseVisioToModel_Click);
      // 
      // txtInputDiagram
      // 
      this.txtInputDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtInputDiagram.Location = new System.Drawing.Point(131, 97);
      this.txtInputDiagram.Name = "txtInputDiagram";
      this.txtInputDiagram.Size = new System.Drawing.Size(657, 20);
      this.txtInputDiagram.TabIndex = 10;
      this.txtInputDiagram.Text = "diagram.vdx";
      // 
      // lblInputDiagram
      // 
      this.lblInputDiagram.AutoSize = true;
      this.lblInputDiagram.Location = new System.Drawing.Point(6, 100);
      this.lblInputDiagram.Name = "lblInputDiagram";
      this.lblInputDiagram.Size = new System.Drawing.Size(73, 13);
      this.lblInputDiagram.TabIndex = 9;
      this.lblInputDiagram.Text = "Input Diagram";
      // 
      // txtTestCasesToProgramPath
      // 
      this.txtTestCasesToProgramPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtTestCasesToProgramPath.Location = new System.Drawing.Point(131, 71);
      this.txtTestCasesToProgramPath.Name = "txtTestCasesToProgramPath";
      this.txtTestCasesToProgramPath.Size = new System.Drawing.Size(657, 20);
      this.txtTestCasesToProgramPath.TabIndex = 7;
      this.txtTestCasesToProgramPath.Text = "xsl_java.xsl";
      // 
      // txtModelToTestCasesPath
      // 
      this.txtModelToTestCasesPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtModelToTestCasesPath.Location = new System.Drawing.Point(131, 45);
      this.txtModelToTestCasesPath.Name = "txtModelToTestCasesPath";
      this.txtModelToTestCasesPath.Size = new System.Drawing.Size(657, 20);
      this.txtModelToTestCasesPath.TabIndex = 4;
      this.txtModelToTestCasesPath.Text = "xsl_create_test_suites.xsl";
      // 
      // txtVisioToModelPath
      // 
      this.txtVisioToModelPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtVisioToModelPath.Location = new System.Drawing.Point(131, 19);
      this.txtVisioToModelPath.Name = "txtVisioToModelPath";
      this.txtVisioToModelPath.Size = new System.Drawing.Size(657, 20);
      this.txtVisioToModelPath.TabIndex = 1;
      this.txtVisioToModelPath.Text = "xsl_visio2model.xsl";
      // 
      // lblTestCasesToProgram
      // 
      this.lblTestCasesToProgram.AutoSize = true;
      this.lblTestCasesToProgram.Location = new System.Drawing.Point(6, 74);
      this.lblTestCasesToProgram.Name = "lblTestCasesToProgram";
      this.lblTestCasesToProgram.Size = new System.Drawing.Size(114, 13);
      this.lblTestCasesToProgram.TabIndex = 6;
      this.lblTestCasesToProgram.Text = "Test Cases to Program";
      // 
      // lblModelToTestCases
      // 
      this.lblModelToTestCases.AutoSize = true;
      this.lblModelToTestCases.Location = new System.Drawing.Point(6, 48);
      this.lblModelToTestCases.Name = "lblModelToTestCases";
      this.lblModelToTestCases.Size = new System.Drawing.Size(104, 13);
      this.lblModelToTestCases.TabIndex = 3;
      this.lblModelToTestCases.Text = "Model to Test Cases";
      // 
      // lblVisioToModel
      // 
      this.lblVisioToModel.AutoSize = true;
      this.lblVisioToModel.Location = new System.Drawing.Point(6, 22);
      this.lblVisioToModel.Name = "lblVisioToModel";
      this.lblVisioToModel.Size = new System.Drawing.Size(73, 13);
      this.lblVisioToModel.TabIndex = 0;
      this.lblVisioToModel.Text = "Visio to Model";
      // 
      // tabVisioToModel
      // 
      this.tabVisioToModel.Controls.Add(this.ctlVisioToModel);
      this.tabVisioToModel.Location = new System.Drawing.Point(4, 22);
      this.tabVisioToModel.Name = "tabVisioToModel";
      this.tabVisioToModel.Padding = new System.Windows.Forms.Padding(3);
      this.tabVisioToModel.Size = new System.Drawing.Size(881, 573);
      this.tabVisioToModel.TabIndex = 0;
      this.tabVisioToModel.Text = "Visio to Model";
      this.tabVisioToModel.UseVisualStyleBackColor = true;
      // 
      // ctlVisioToModel
      // 
      this.ctlVisioToModel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ctlVisioToModel.Location = new System.Drawing.Point(3, 3);
      this.ctlVisioToModel.Name = "ctlVisioToModel";
      this.ctlVisioToModel.Size = new System.Drawing.Size(875, 567);
      this.ctlVisioToModel.TabIndex = 0;
      this.ctlVisioToModel.TransformClick += new System.EventHandler(this.ctlVisioToModel_TransformClick);
      this.ctlVisioToModel.ReadXslClick += new System.EventHandler(this.ctlVisioToModel_ReadXslClick);
      // 
      // tabModelToTestCases
      // 
      this.tabModelToTestCases.Controls.Add(this.ctlModelToTestCases);
      this.tabModelToTestCases.Location = new System.Drawing.Point(4, 22);
      this.tabModelToTestCases.Name = "tabModelToTestCases";
      this.tabModelToTestCases.Size = new System.Drawing.Size(881, 573);
      this.tabModelToTestCases.TabIndex = 4;
      this.tabModelToTestCases.Text = "Model to Test Cases";
      this.tabModelToTestCases.UseVisualStyleBackColor = true;
      // 
      // ctlModelToTestCases
      // 
      this.ctlModelToTestCases.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ctlModelToTestCases.Location = new System.Drawing.Point(0, 0);
      this.ctlModelToTestCases.Name = "ctlModelToTestCases";
      this.ctlModelToTestCases.Size = new System.Drawing.Size(881, 573);
      this.ctlModelToTestCases.TabIndex = 0;
      this.ctlModelToTestCases.TransformClick += new System.EventHandler(this.ctlModelToTestCases_TransformClick);
      this.ctlModelToTestCases.ReadXslClick += new System.EventHandler(this.ctlModelToTestCases_ReadXslClick);
      // 
      // tabTestCasesToProgram
      // 
      this.tabTestCasesToProgram.Controls.Add(this.ctlTestCasesToProgram);
      this.tabTestCasesToProgram.Location = new System.Drawing.Point(4, 22);
      this.tabTestCasesToProgram.Name = "tabTestCasesToProgram";
      this.tabTestCasesToProgram.Size = new System.Drawing.Size(881, 573);
      this.tabTestCasesToProgram.TabIndex = 5;
      this.tabTestCasesToProgram.Text = "Test Cases to Program";
      this.tabTestCasesToProgram.UseVisualStyleBackColor = true;
      // 
      // ctlTestCasesToProgram
      // 
      this.ctlTestCasesToProgram.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ctlTestCasesToProgram.Location = new System.Drawing.Point(0, 0);
      this.ctlTestCasesToProgram.Name = "ctlTestCasesToProgram";
      this.ctlTestCasesToProgram.Size = new System.Drawing.Size(881, 573);
      this.ctlTestCasesToProgram.TabIndex = 0;
      this.ctlTestCasesToProgram.TransformClick += new System.EventHandler(this.ctlTestCasesToProgram_TransformClick);
      this.ctlTestCasesToProgram.ReadXslClick += new System.EventHandler(this.ctlTestCasesToProgram_ReadXslClick);
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(913, 623);
      this.Controls.Add(this.tabTexts);
      this.MinimumSize = new System.Drawing.Size(630, 326);
      this.Name = "MainForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Test Generator";
      this.tabTexts.ResumeLayout(false);
      this.tabStart.ResumeLayout(false);
      this.panInputXsls.ResumeLayout(false);
      this.panInputXsls.PerformLayout();
      this.tabVisioToModel.ResumeLayout(false);
      this.tabModelToTestCases.ResumeLayout(false);
      this.tabTestCasesToProgram.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button btnGenerate;
    private System.Windows.Forms.TabControl tabTexts;
    private System.Windows.Forms.TabPage tabVisioToModel;
    private System.Windows.Forms.TabPage tabStart;
    private System.Windows.Forms.OpenFileDialog dlgOpen;
    private System.Windows.Forms.GroupBox panInputXsls;
    private System.Windows.Forms.Button btnBrowseInputDiagram;
    private System.Windows.Forms.Button btnBrowseVisioToModel;
    private System.Windows.Forms.TextBox txtInputDiagram;
    private System.Windows.Forms.Label lblInputDiagram;
    private System.Windows.Forms.TextBox txtVisioToModelPath;
    private System.Windows.Forms.Label lblVisioToModel;
    private System.Windows.Forms.Button btnBrowseTestCasesToProgram;
    private System.Windows.Forms.Button btnBrowseModelToTestCases;
    private System.Windows.Forms.TextBox txtTestCasesToProgramPath;
    private System.Windows.Forms.TextBox txtModelToTestCasesPath;
    private System.Windows.Forms.Label lblTestCasesToProgram;
    private System.Windows.Forms.Label lblModelToTestCases;
    private System.Windows.Forms.TabPage tabModelToTestCases;
    private System.Windows.Forms.TabPage tabTestCasesToProgram;
    private TransformControl ctlVisioToModel;
    private TransformControl ctlModelToTestCases;
    private TransformControl ctlTestCasesToProgram;
    private QWhale.Editor.SyntaxEdit txtInput;
    private System.Windows.Forms.Button btnReadInput;
  }
}

/*
 * Runs a three-stage XSLT pipeline: it loads an input diagram file into an editor, loads one
 * stylesheet into each of three TransformControls, and transforms each stage's input into that
 * control's output. The stages share state only through control text, because each transform reads
 * its input from the previous control's output. Every read or transform step writes either its
 * content or an error message into its target control and returns true or false. ProcessAll chains
 * all the steps, and the per-stage buttons rerun single steps.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using QWhale.Syntax;
using System.IO;
using QWhale.Common;

namespace TestGenerator {
  public partial class MainForm : Form {
    public MainForm() {
      InitializeComponent();
      // Assigns an XML lexer to the input editor, which displays the diagram text.
      txtInput.Lexer = new XmlParser();
    }

    private void btnGenerate_Click(object sender, EventArgs e) {
      // The finally block resets the wait cursor even if ProcessAll throws.
      UseWaitCursor = true;
      try {
        // The result is ignored because any failure is already shown in the control that failed.
        ProcessAll();
      }
      finally {
        UseWaitCursor = false;
      }
    }

    private bool ProcessAll() {
      // Empties every control first, so text from an earlier run cannot feed a later stage.
      Clear();
      // The && operator stops at the first false step, and all reads come before all transforms.
      // For example, if the second stylesheet fails to load, the third is not read and no
      // transform runs.
      return
          ReadInputDiagram() &&
          ReadXslVisioToModel() &&
          ReadXslModelToTestCases() &&
          ReadXslTestCasesToProgram() &&
          TransformVisioToModel() &&
          TransformModelToTestCases() &&
          TransformTestCasesToProgram();
    }

    private void Clear() {
      txtInput.Text = null;
      ctlVisioToModel.Clear();
      ctlModelToTestCases.Clear();
      ctlTestCasesToProgram.Clear();
    }

    private bool ReadInputDiagram() {
      return ReadFile(txtInputDiagram.Text, txtInput);
    }

    private bool ReadXslVisioToModel() {
      return OpenFile(tabVisioToModel, txtVisioToModelPath, ctlVisioToModel);
    }

    private bool ReadXslModelToTestCases() {
      return OpenFile(tabModelToTestCases, txtModelToTestCasesPath, ctlModelToTestCases);
    }

    private bool ReadXslTestCasesToProgram() {
      return OpenFile(tabTestCasesToProgram, txtTestCasesToProgramPath, ctlTestCasesToProgram);
    }

    private bool TransformVisioToModel() {
      return Transform(tabVisioToModel, ctlVisioToModel, txtInput.Text);
    }

    private bool TransformModelToTestCases() {
      // On a failed previous stage this text holds the error message, so this transform then fails
      // while parsing it as XML.
      return Transform(tabModelToTestCases, ctlModelToTestCases, ctlVisioToModel.TxtOutput.Text);
    }

    private bool TransformTestCasesToProgram() {
      return Transform(tabTestCasesToProgram, ctlTestCasesToProgram, ctlModelToTestCases.TxtOutput.Text);
    }

    private bool OpenFile(TabPage tab, TextBox txtStylesheetInput, TransformControl transform) {
      tabTexts.SelectedTab = tab;
      transform.Clear();
      // Pumps pending messages so the newly selected tab repaints before the blocking work on the
      // UI thread.
      Application.DoEvents();
      return ReadFile(txtStylesheetInput.Text, transform.TxtXsl);
    }

    private static bool ReadFile(string fileName, Control txtOutput) {
      try {
        // The whole file is read at once.
        txtOutput.Text = File.ReadAllText(fileName);
        return true;

      }
      catch (Exception ex) {
        // On any exception, the message and stack trace replace the control's text, and false
        // stops ProcessAll.
        txtOutput.Text = ex.Message + Environment.NewLine + ex.StackTrace;
        return false;
      }
    }

    private bool Transform(TabPage tab, TransformControl transform, string input) {
      tabTexts.SelectedTab = tab;
      Application.DoEvents();
      // Uses the loaded stylesheet text and sends the result to this stage's output control.
      return Transform(transform.TxtXsl.Text, input, transform.TxtOutput);
    }

    private bool Transform(string stylesheet, string input, Control txtOutput) {
      try {
        // Do the transformation.
        string output = Transformer.Transform(stylesheet, input);

        // Write the results.
        txtOutput.Text = output;
        return true;

      }
      catch (Exception ex) {
        // Transform errors are reported in the output control in the same way as read errors.
        txtOutput.Text = ex.Message + Environment.NewLine + ex.StackTrace;
        return false;
      }
    }

    private void DoBrowse(TextBox txt) {
      // Starts the dialog at the current path, and leaves the text unchanged if the user cancels.
      dlgOpen.FileName = txt.Text;
      if (dlgOpen.ShowDialog(this) == DialogResult.OK) {
        txt.Text = dlgOpen.FileName;
      }
    }

    private void btnReadInput_Click(object sender, EventArgs e) {
      ReadInputDiagram();
    }

    private void btnBrowseVisioToModel_Click(object sender, EventArgs e) {
      DoBrowse(txtVisioToModelPath);
    }

    private void btnBrowseModelToTestCases_Click(object sender, EventArgs e) {
      DoBrowse(txtModelToTestCasesPath);
    }

    private void btnBrowseTestCasesToProgram_Click(object sender, EventArgs e) {
      DoBrowse(txtTestCasesToProgramPath);
    }

    private void btnBrowseInputDiagram_Click(object sender, EventArgs e) {
      DoBrowse(txtInputDiagram);
    }

    private void ctlVisioToModel_ReadXslClick(object sender, EventArgs e) {
      ReadXslVisioToModel();
    }

    private void ctlVisioToModel_TransformClick(object sender, EventArgs e) {
      TransformVisioToModel();
    }

    private void ctlModelToTestCases_ReadXslClick(object sender, EventArgs e) {
      ReadXslModelToTestCases();
    }

    private void ctlModelToTestCases_TransformClick(object sender, EventArgs e) {
      TransformModelToTestCases();
    }

    private void ctlTestCasesToProgram_ReadXslClick(object sender, EventArgs e) {
      ReadXslTestCasesToProgram();
    }

    private void ctlTestCasesToProgram_TransformClick(object sender, EventArgs e) {
      TransformTestCasesToProgram();
    }
  } // class MainForm
} // nsTestGenerator

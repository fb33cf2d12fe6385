/*
 * Opens the TestGenerator main form and drives it through its named controls, on files written to
 * a temporary folder that each test gets to itself. The tests load a diagram, run the chain of
 * three XSLT stylesheets from diagram to model, to test cases, to program text, and check how
 * errors are reported, how a single stage is run again, the browse dialogs and
 * Transformer.Transform itself. The assembly attribute runs tests one at a time, so only one form
 * and one dialog timer exist at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TestGenerator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
  /// <summary>
  /// Drives MainForm as Program creates it, on files made in a temporary folder.
  /// </summary>
  public class TestGeneratorTests : IDisposable {
    /// <summary>
    /// Two shapes whose text attributes are Idle and Run.
    /// </summary>
    const string Diagram = "<diagram><shape id=\"1\" text=\"Idle\"/><shape id=\"2\" text=\"Run\"/></diagram>";
    /// <summary>
    /// Makes one state per shape, named after the shape's text.
    /// </summary>
    const string VisioToModel = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
      "<xsl:template match=\"/\"><model><xsl:for-each select=\"//shape\"><state name=\"{@text}\"/></xsl:for-each></model></xsl:template></xsl:stylesheet>";
    /// <summary>
    /// Makes one case per state, named "test" followed by the state name.
    /// </summary>
    const string ModelToTestCases = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
      "<xsl:template match=\"/model\"><suite><xsl:for-each select=\"state\"><case name=\"test{@name}\"/></xsl:for-each></suite></xsl:template></xsl:stylesheet>";
    /// <summary>
    /// Text output with one bool method per case; the escaped "&amp;lt;" comes out as a plain
    /// "&lt;" in the generated class.
    /// </summary>
    const string TestCasesToProgram = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:output method=\"text\"/>" +
      "<xsl:template match=\"/suite\">class T {<xsl:for-each select=\"case\"> bool <xsl:value-of select=\"@name\"/>() { return 1 &lt; 2; }</xsl:for-each> }</xsl:template></xsl:stylesheet>";
    /// <summary>
    /// The open element is never closed before the template ends, so this stylesheet is not
    /// well-formed XML.
    /// </summary>
    const string Malformed = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\"><open></xsl:template></xsl:stylesheet>";

    /// <summary>
    /// The Guid in "N" format is 32 hex digits, so each instance gets a folder of its own.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "tg" + Guid.NewGuid().ToString("N"));
    readonly MainForm form = new MainForm();

    public TestGeneratorTests() {
      Directory.CreateDirectory(folder);
      form.Show();
      // Pumps once so the shown form finishes creating and laying out its controls.
      Application.DoEvents();
    }

    public void Dispose() {
      form.Dispose();
      Directory.Delete(folder, true);
    }

    T Find<T>(string name, Control parent = null) where T : Control {
      // Searches all descendants; Single throws unless exactly one control has the name.
      return (T)(parent ?? form).Controls.Find(name, true).Single();
    }

    string Write(string name, string text) {
      string path = Path.Combine(folder, name);
      File.WriteAllText(path, text);
      return path;
    }

    /// <summary>
    /// Points the four path boxes at files of the given texts; a null text leaves its file missing.
    /// </summary>
    void SetFiles(string diagram, string visioToModel, string modelToTestCases, string testCasesToProgram) {
      string[] boxes = { "txtInputDiagram", "txtVisioToModelPath", "txtModelToTestCasesPath", "txtTestCasesToProgramPath" };
      string[] texts = { diagram, visioToModel, modelToTestCases, testCasesToProgram };
      for (int i = 0; i < boxes.Length; i++) {
        // Each file is named after its box, so an error message carrying the path also carries the
        // box name.
        string path = Path.Combine(folder, boxes[i]);
        if (texts[i] != null) {
          // A null text writes no file, but the box still gets the path, which is how a missing
          // file is set up.
          Write(boxes[i], texts[i]);
        }
        Find<TextBox>(boxes[i]).Text = path;
      }
    }

    TransformControl Stage(string name) {
      return Find<TransformControl>(name);
    }

    [Fact]
    public void MainWindowShowsFourTabsAndDefaultPaths() {
      TabControl tabs = Find<TabControl>("tabTexts");
      Assert.Equal(new[] { "Start", "Visio to Model", "Model to Test Cases", "Test Cases to Program" },
          tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
      Assert.Equal("diagram.vdx", Find<TextBox>("txtInputDiagram").Text);
      Assert.Equal("xsl_visio2model.xsl", Find<TextBox>("txtVisioToModelPath").Text);
      Assert.Equal("xsl_create_test_suites.xsl", Find<TextBox>("txtModelToTestCasesPath").Text);
      Assert.Equal("xsl_java.xsl", Find<TextBox>("txtTestCasesToProgramPath").Text);
    }

    [Fact]
    public void ReadLoadsTheDiagramColouredAsXmlOrShowsTheError() {
      SetFiles(Diagram, null, null, null);
      RichTextBox input = Find<RichTextBox>("txtInput");
      Find<Button>("btnReadInput").PerformClick();
      Assert.Equal(Diagram, input.Text);
      // Characters 1 to 7 are the element name "diagram"; after the read their colour differs from
      // the box's plain text colour.
      input.Select(1, 7);
      Assert.NotEqual(input.ForeColor.ToArgb(), input.SelectionColor.ToArgb());

      Find<TextBox>("txtInputDiagram").Text = Path.Combine(folder, "missing.vdx");
      Find<Button>("btnReadInput").PerformClick();
      // When the file is missing, the input box shows a message that contains the file name.
      Assert.Contains("missing.vdx", input.Text);
    }

    [Fact]
    public void GenerateAllChainsTheThreeTransforms() {
      SetFiles(Diagram, VisioToModel, ModelToTestCases, TestCasesToProgram);
      Find<Button>("btnGenerate").PerformClick();
      Assert.Equal(VisioToModel, Stage("ctlVisioToModel").TxtXsl.Text);
      // The outputs come back written with a space before "/>".
      Assert.Contains("<state name=\"Run\" />", Stage("ctlVisioToModel").TxtOutput.Text);
      Assert.Contains("<case name=\"testRun\" />", Stage("ctlModelToTestCases").TxtOutput.Text);
      Assert.Equal("class T { bool testIdle() { return 1 < 2; } bool testRun() { return 1 < 2; } }", Stage("ctlTestCasesToProgram").TxtOutput.Text);
      // After a full run the last stage's tab is selected.
      Assert.Same(Find<TabPage>("tabTestCasesToProgram"), Find<TabControl>("tabTexts").SelectedTab);
    }

    [Fact]
    public void GenerateAllStopsAtAMalformedStylesheet() {
      SetFiles(Diagram, VisioToModel, Malformed, TestCasesToProgram);
      Find<Button>("btnGenerate").PerformClick();
      // The chain stops at the failing stage: its tab is selected, its output shows the exception
      // text, and the next stage stays empty.
      Assert.Same(Find<TabPage>("tabModelToTestCases"), Find<TabControl>("tabTexts").SelectedTab);
      Assert.Contains("Transformer.Transform", Stage("ctlModelToTestCases").TxtOutput.Text);
      Assert.Equal("", Stage("ctlTestCasesToProgram").TxtOutput.Text);
    }

    [Fact]
    public void GenerateAllStopsAtAMissingFileBeforeAnyTransform() {
      SetFiles(Diagram, VisioToModel, null, TestCasesToProgram);
      Find<Button>("btnGenerate").PerformClick();
      Assert.Same(Find<TabPage>("tabModelToTestCases"), Find<TabControl>("tabTexts").SelectedTab);
      // The missing file's error shows in that stage's stylesheet box; the next stylesheet is
      // never read and the first stage produces no output, so the files are checked before any
      // transform runs.
      Assert.Contains("txtModelToTestCasesPath", Stage("ctlModelToTestCases").TxtXsl.Text);
      Assert.Equal("", Stage("ctlTestCasesToProgram").TxtXsl.Text);
      Assert.Equal("", Stage("ctlVisioToModel").TxtOutput.Text);
    }

    [Fact]
    public void StageRereadsItsStylesheetAndRerunsOnThePreviousOutput() {
      SetFiles(Diagram, VisioToModel, ModelToTestCases, TestCasesToProgram);
      Find<Button>("btnGenerate").PerformClick();
      TransformControl stage = Stage("ctlModelToTestCases");
      Find<TabControl>("tabTexts").SelectedTab = Find<TabPage>("tabModelToTestCases");
      Write("txtModelToTestCasesPath", ModelToTestCases.Replace("test{@name}", "check{@name}"));
      // The stage's read button loads the rewritten file again, and its transform button runs on
      // the previous stage's output as it is now, here text the test typed.
      Find<Button>("btnReadXsl", stage).PerformClick();
      Assert.Contains("check{@name}", stage.TxtXsl.Text);

      Stage("ctlVisioToModel").TxtOutput.Text = "<model><state name=\"Stop\"/></model>";
      Find<Button>("btnTransform", stage).PerformClick();
      Assert.Contains("<case name=\"checkStop\" />", stage.TxtOutput.Text);

      RichTextBox input = Find<RichTextBox>("txtInput");
      input.Text = "<diagram><shape text=\"Edited\"/></diagram>";
      Find<TabControl>("tabTexts").SelectedTab = Find<TabPage>("tabVisioToModel");
      // The first stage takes its input from the diagram input box, including edits made in the
      // box.
      Find<Button>("btnTransform", Stage("ctlVisioToModel")).PerformClick();
      Assert.Contains("<state name=\"Edited\" />", Stage("ctlVisioToModel").TxtOutput.Text);
    }

    /// <summary>
    /// Answers the next file dialog once it shows: with OK on the given path, or with Cancel.
    /// </summary>
    void AnswerDialog(string path) {
      // Polls every 100 ms for a visible form other than the main one, then disposes the timer so
      // it answers only once.
      Timer timer = new Timer { Interval = 100 };
      timer.Tick += delegate {
        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
        if (dialog == null) {
          return;
        }
        timer.Dispose();
        Control[] all = Descendants(dialog).ToArray();
        if (path != null) {
          // Types the path into the editable combo box before pressing Open; Cancel needs no path.
          all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
        }
        // Button texts are compared without "&" so that mnemonic markers don't stop the match.
        all.OfType<Button>().First(b => b.Text.Replace("&", "") == (path != null ? "Open" : "Cancel")).PerformClick();
      };
      timer.Start();
    }

    static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent) {
      // Depth first, each control before its children.
      foreach (Control child in parent.Controls) {
        yield return child;
        foreach (Control inner in Descendants(child)) {
          yield return inner;
        }
      }
    }

    [Fact]
    public void BrowsePutsTheChosenPathAndCancelLeavesTheBox() {
      TextBox box = Find<TextBox>("txtVisioToModelPath");
      string chosen = Write("chosen.xsl", VisioToModel);
      box.Text = Write("first.xsl", VisioToModel);

      // Cancel leaves the box's earlier path; OK with a path writes that path into the box.
      AnswerDialog(null);
      Find<Button>("btnBrowseVisioToModel").PerformClick();
      Assert.Equal(Path.Combine(folder, "first.xsl"), box.Text);

      AnswerDialog(chosen);
      Find<Button>("btnBrowseVisioToModel").PerformClick();
      Assert.Equal(chosen, box.Text);
    }

    [Fact]
    public void TransformerThrowsOnAMalformedStylesheetOrInput() {
      Assert.ThrowsAny<Exception>(() => Transformer.Transform(Malformed, Diagram));
      // Throws for the malformed stylesheet and also for input whose diagram element is never
      // closed.
      Assert.ThrowsAny<Exception>(() => Transformer.Transform(VisioToModel, "<diagram>"));
    }
  }
}

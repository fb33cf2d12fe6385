using System;
using System.Windows.Forms;

namespace TestGenerator {
  /// <summary>
  /// One transform stage: its stylesheet above, its result below, and the buttons that ask the
  /// form to read the stylesheet again or to rerun the stage.
  /// </summary>
  public partial class TransformControl : UserControl {
    #region Properties

    public TextBox TxtXsl { get { return txtXsl; } }

    public TextBox TxtOutput { get { return txtOutput; } }

    #endregion

    #region Events

    public event EventHandler ReadXslClick;

    public event EventHandler TransformClick;

    #endregion

    #region Com/structors

    public TransformControl() {
      InitializeComponent();
    }

    #endregion

    public void Clear() {
      txtXsl.Text = null;
      txtOutput.Text = null;
    }

    private void btnReadXsl_Click(object sender, EventArgs e) {
      if (ReadXslClick != null) {
        ReadXslClick(this, e);
      }
    }

    private void btnTransform_Click(object sender, EventArgs e) {
      if (TransformClick != null) {
        TransformClick(this, e);
      }
    }
  } // class TransformControl
} // nsTestGenerator

// Stands in for the QWhale editor library, which no registry serves: a RichTextBox that colours
// its text with the tokens of its Lexer.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QWhale.Common;

namespace QWhale.Editor {
  /// <summary>
  /// The strip beside the text. This editor draws none; Visible only records the setting.
  /// </summary>
  public class Gutter {
    private bool visibleValue = true;

    public bool Visible {
      get { return visibleValue; }
      set { visibleValue = value; }
    }
  } // class Gutter

  /// <summary>
  /// A multiline editor that colours its whole text again whenever the text or the lexer changes.
  /// </summary>
  public class SyntaxEdit : RichTextBox {
    #region Fields

    private readonly Gutter gutterValue = new Gutter();
    private ILexer lexerValue;
    private bool colouring;

    #endregion

    #region Properties

    public Gutter Gutter { get { return gutterValue; } }

    public ILexer Lexer {
      get { return lexerValue; }
      set {
        lexerValue = value;
        Colour();
      }
    }

    #endregion

    #region Com/structors

    public SyntaxEdit(IContainer container) {
      container.Add(this);
      this.Multiline = true;
      this.WordWrap = false;
      this.AcceptsTab = true;
      this.ScrollBars = RichTextBoxScrollBars.Both;
    }

    #endregion

    #region Colouring

    private static Color ColourOf(TokenKind kind) {
      switch (kind) {
        case TokenKind.Tag: return Color.Blue;
        case TokenKind.AttributeName: return Color.Red;
        case TokenKind.AttributeValue: return Color.DarkMagenta;
        case TokenKind.Comment: return Color.Green;
        default: return Color.Black;
      }
    }

    protected override void OnTextChanged(System.EventArgs e) {
      base.OnTextChanged(e);
      Colour();
    }

    private void Colour() {
      if (lexerValue == null || colouring) {
        return;
      }
      colouring = true;
      int start = SelectionStart;
      int length = SelectionLength;
      try {
        SelectAll();
        SelectionColor = ColourOf(TokenKind.Text);
        foreach (Token token in lexerValue.Parse(Text)) {
          Select(token.Start, token.Length);
          SelectionColor = ColourOf(token.Kind);
        }
      }
      finally {
        Select(start, length);
        colouring = false;
      }
    }

    #endregion
  } // class SyntaxEdit
} // nsQWhale.Editor

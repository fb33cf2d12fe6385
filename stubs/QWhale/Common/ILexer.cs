// Stands in for the QWhale editor library, which no registry serves: the lexer contract that
// SyntaxEdit colours its text by.
using System.Collections.Generic;

namespace QWhale.Common {
  /// <summary>
  /// The kinds of text a lexer tells apart. Each kind has its own colour in the editor.
  /// </summary>
  public enum TokenKind {
    Text,
    Tag,
    AttributeName,
    AttributeValue,
    Comment
  } // enum TokenKind

  /// <summary>
  /// One run of text of a single kind.
  /// </summary>
  public struct Token {
    public readonly int Start;
    public readonly int Length;
    public readonly TokenKind Kind;

    public Token(int start, int length, TokenKind kind) {
      this.Start = start;
      this.Length = length;
      this.Kind = kind;
    }
  } // struct Token

  /// <summary>
  /// Splits a text into tokens, in order. Text that belongs to no token keeps the plain colour.
  /// </summary>
  public interface ILexer {
    IList<Token> Parse(string text);
  } // interface ILexer
} // nsQWhale.Common

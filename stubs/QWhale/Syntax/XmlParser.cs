// Stands in for the QWhale editor library, which no registry serves: an XML lexer for SyntaxEdit.
using System;
using System.Collections.Generic;
using QWhale.Common;

namespace QWhale.Syntax {
  /// <summary>
  /// Splits XML text into comments, tags (with their brackets and names), attribute names,
  /// attribute values and the plain text between tags. Malformed text is still split: an
  /// unclosed comment, tag or value runs to the end of the text.
  /// </summary>
  public class XmlParser : ILexer {
    public IList<Token> Parse(string text) {
      List<Token> tokens = new List<Token>();
      int i = 0;
      while (i < text.Length) {
        if (text[i] != '<') {
          int end = text.IndexOf('<', i);
          if (end < 0) {
            end = text.Length;
          }
          tokens.Add(new Token(i, end - i, TokenKind.Text));
          i = end;
        }
        else if (String.CompareOrdinal(text, i, "<!--", 0, 4) == 0) {
          int end = text.IndexOf("-->", i + 4, StringComparison.Ordinal);
          end = end < 0 ? text.Length : end + 3;
          tokens.Add(new Token(i, end - i, TokenKind.Comment));
          i = end;
        }
        else {
          i = ParseTag(text, i, tokens);
        }
      }
      return tokens;
    }

    /// <summary>
    /// Reads one tag from its '&lt;' through its '&gt;' and returns the index after it.
    /// </summary>
    private static int ParseTag(string text, int i, List<Token> tokens) {
      int start = i++;
      while (i < text.Length && (text[i] == '/' || text[i] == '?' || text[i] == '!')) {
        i++;
      }
      i = SkipName(text, i);
      tokens.Add(new Token(start, i - start, TokenKind.Tag));

      while (i < text.Length && text[i] != '>') {
        char c = text[i];
        if (Char.IsWhiteSpace(c)) {
          i++;
        }
        else if (c == '"' || c == '\'') {
          int end = text.IndexOf(c, i + 1);
          end = end < 0 ? text.Length : end + 1;
          tokens.Add(new Token(i, end - i, TokenKind.AttributeValue));
          i = end;
        }
        else if (IsNameChar(c)) {
          int end = SkipName(text, i);
          tokens.Add(new Token(i, end - i, TokenKind.AttributeName));
          i = end;
        }
        else {
          // '=', and the '/' or '?' before the closing bracket.
          tokens.Add(new Token(i, 1, TokenKind.Tag));
          i++;
        }
      }
      if (i < text.Length) {
        tokens.Add(new Token(i, 1, TokenKind.Tag));
        i++;
      }
      return i;
    }

    private static int SkipName(string text, int i) {
      while (i < text.Length && IsNameChar(text[i])) {
        i++;
      }
      return i;
    }

    private static bool IsNameChar(char c) {
      return Char.IsLetterOrDigit(c) || c == '_' || c == ':' || c == '-' || c == '.';
    }
  } // class XmlParser
} // nsQWhale.Syntax

using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace TestGenerator {

  /// <summary>
  /// Provides a service for transformation with XSLT.
  /// </summary>
  internal class Transformer {
    /// <summary>
    /// Compiles the stylesheet anew on every call. A malformed stylesheet or input throws to the
    /// caller, which shows the error in place of output.
    /// </summary>
    public static string Transform(string stylesheet, string input) {
      // Create the transform.
      XslCompiledTransform transform = new XslCompiledTransform();
      using (StringReader transformReader = new StringReader(stylesheet)) {
        using (XmlReader xr = XmlReader.Create(transformReader)) {
          transform.Load(xr);
        }
      }

      // Read the input.
      using (StringReader inputReader = new StringReader(input)) {
        using (XmlReader xr = XmlReader.Create(inputReader)) {

          // Prepare the output.
          StringBuilder outputBuilder = new StringBuilder();
          // Starts from the stylesheet's own output settings, so a text method writes program
          // source as it is, with no entities.
          XmlWriterSettings settings = transform.OutputSettings.Clone();
          // Auto lets a stylesheet emit fragments or plain text, such as program source, instead
          // of one rooted document.
          settings.ConformanceLevel = ConformanceLevel.Auto;
          settings.Encoding = Encoding.UTF8;
          settings.Indent = true;
          settings.IndentChars = "  ";
          // Line breaks are written as character references so they survive when the next stage
          // parses this output.
          settings.NewLineHandling = NewLineHandling.Entitize;
          using (XmlWriter xw = XmlWriter.Create(outputBuilder, settings)) {

            // Perform the transformation.
            transform.Transform(xr, xw);
          } // using(xw)

          // Return the result.
          return outputBuilder.ToString();
        } // using(xr)
      } // using(inputReader)
      
    } // Transform()
  } // class Transformer
} // nsTestGenerator

/*
 * Keeps an indented text buffer: Indent appends the "| " marker and raises the depth, while
 * UnIndent strips one marker from the end and lowers it. When the shared static bTS flag is set,
 * ToString prefixes the current tick count and Length adds its digit count.
 */
namespace IBM.Data.Prireria {
  using System; 
  using System.Text; 

  internal class IfxStringBuilderTS {

    private const string szIndent = "| ";
    private StringBuilder sb = null;
    internal static bool bTS = false;
    internal int indentDepth = 0;

    internal IfxStringBuilderTS () {

      // Starts with one marker at depth zero, so the markers run one ahead of the depth.
      sb = new StringBuilder (szIndent);
      indentDepth = 0;
    }


    internal void Indent () {
      indentDepth++;
      sb.Append (szIndent);
    }

    internal void UnIndent () {
      indentDepth--;
      if (indentDepth < 0) {
        indentDepth = 0;
      }
      // Clears the buffer instead of letting Remove run past its start.
      if (sb.Length < szIndent.Length) {
        // Underrun is off!
        sb.Length = 0;
      }
      else {
        sb.Remove (sb.Length - szIndent.Length, szIndent.Length);
      }
    }
   
    internal void Append (string szData) {

      sb.Append (szData);
    }


    internal void Remove (int iStart, int iLen) {

      sb.Remove (iStart, iLen);
    }


    internal int CallDepth () {

      return indentDepth;
    }

    internal int Length {

      get {

        int iLen = 0;
        if (bTS) {
          iLen = System.DateTime.Now.Ticks.ToString().Length;
        }
        return sb.Length  + iLen;

      }

    }

    public override string ToString() {
      if (!bTS) {
        return sb.ToString ();
      }
      else {
        return System.DateTime.Now.Ticks + " " + sb.ToString ();
      }
    }

  }
}

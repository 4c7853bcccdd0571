using System.Security;
using System.Windows.Forms;

namespace Bratadex.Trace {
  /// <summary>
  /// Formats one trace line of Output as a single XML element; all text is escaped.
  /// </summary>
  public static class XmlExtension {
    public static string ToXmlCallerHistory(this string strSeparator) {
      // Frame 0 is Compose, 1 this method, 2 Output.WriteCallerHistory, so 3 is its caller.
      return Element("CallerHistory", Bratadex.Debug.CallerHistory.Compose(3, 6).Replace(",", strSeparator ?? ","));
    }
    public static string ToXmlWindowMessage(this Message m) {
      return string.Format("<WindowMessage Msg=\"0x{0:X4}\" WParam=\"0x{1:X}\" LParam=\"0x{2:X}\" />", m.Msg, m.WParam.ToInt64(), m.LParam.ToInt64());
    }
    public static string ToXmlThrow(this string strException) {
      return Element("Throw", strException);
    }
    public static string ToXmlMessage(this string strMessage) {
      return Element("Message", strMessage);
    }
    public static string ToXmlLocation(this string strFunc, string strFuncSig, string strFile, int nLine) {
      return string.Format("<Location Function=\"{0}\" FuncSig=\"{1}\" File=\"{2}\" Line=\"{3}\" />", SecurityElement.Escape(strFunc), SecurityElement.Escape(strFuncSig), SecurityElement.Escape(strFile), nLine);
    }
    private static string Element(string strName, string strText) {
      return "<" + strName + ">" + SecurityElement.Escape(strText) + "</" + strName + ">";
    }
  }
}

/*
 * Shows the exception's message in a modal box with an OK button and a hand icon. It prefers an
 * XtraMessageBox loaded by reflection from either of two editor assemblies, and falls back to the
 * standard Windows Forms MessageBox.
 */
using System;
using System.Windows.Forms;

namespace Bellatra.Telrolor.ExceptionHandling.ExceptionHandler
{
    /// <summary>
    /// 窗口消息异常提示处理器
    /// </summary>
    public class MessageBoxExceptionHandler : IExceptionHandler
    {
        /// <summary>
        /// 处理异常
        /// </summary>
        /// <param name="exception">异常</param>
        public void Handle(Exception exception)
        {
            Type messageBox = Type.GetType("DevExpress.XtraEditors.XtraMessageBox, DevExpress.XtraEditors.v10.1, Version=10.1.7.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a");
            if (messageBox == null)
            {
                // Tried only when the first assembly cannot be loaded; Type.GetType returns null
                // here instead of throwing.
                messageBox = Type.GetType("DevExpress.XtraEditors.XtraMessageBox, DevExpress.XtraEditors.v11.1, Version=11.1.12.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a");
            }

            if (messageBox != null)
            {
                // Show is matched by its exact parameters: text, caption, buttons and icon.
                var method = messageBox.GetMethod("Show", new Type[] { typeof(string), typeof(string), typeof(MessageBoxButtons), typeof(MessageBoxIcon) });
                if (method != null)
                {
                    // The target is null because Show is static; the return skips the fallback
                    // box.
                    method.Invoke(null, new object[] { exception.Message, "提示框", MessageBoxButtons.OK, MessageBoxIcon.Hand });
                    return;
                }
            }

            // Reached when neither assembly loads or no matching Show overload exists.
            MessageBox.Show(exception.Message, "提示框", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}

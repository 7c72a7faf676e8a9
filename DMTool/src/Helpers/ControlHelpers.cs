using System;
using System.Windows.Forms;

namespace DMTool.Helpers
{
    public static class ControlHelpers
    {
        /// <summary>
        /// 다른 스레드에서 호출되면 컨트롤의 UI 스레드로 넘겨 실행
        /// </summary>
        public static void InvokeIfRequired<T>(this T control, Action<T> action) where T : Control
        {
            if (control.InvokeRequired)
                control.Invoke(action, control);
            else
                action(control);
        }
    }
}

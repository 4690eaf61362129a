/*
 * Ties a window's opacity to its focus: each activation sets the first value and each deactivation
 * sets the second. A null argument leaves that event unhooked. Calling this twice on one window
 * adds a second pair of handlers instead of replacing the first.
 */
using System.Windows;

namespace NaviStudioCommon.CommonStatic
{
    /// <summary>
    /// Windowのフェードインアウト時に不透明度を下げる
    /// </summary>
    public static class NaviStudioCommonSetOpacity
    {
        /// <summary>
        /// Windowのフェードイン／アウト時に不透明度を下げる
        /// </summary>
        /// <param name="dOpacityFrom">Windowのフェードイン時の不透明度</param>
        /// <param name="dOpacityTo">Windowのフェードアウト時の不透明度</param>
        /// <param name="wnd">対象Windowのインスタンス</param>
        public static void SetWindowOpacity(double? dOpacityFrom, double? dOpacityTo, Window wnd)
        {
            if (dOpacityFrom != null)
            {
                double dFrom = dOpacityFrom.Value;
                wnd.Activated += (sender, e) => wnd.Opacity = dFrom;
            }
            if (dOpacityTo != null)
            {
                double dTo = dOpacityTo.Value;
                wnd.Deactivated += (sender, e) => wnd.Opacity = dTo;
            }
        }
    }
}

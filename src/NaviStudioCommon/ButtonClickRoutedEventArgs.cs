/*
 * Carries which MessageBoxControl button was pressed to its handlers as a routed event argument;
 * the button is fixed in the constructor and can only be read afterwards, and
 * OnButtonClickCallback is the handler signature.
 */
using System.Windows;

namespace NaviStudioCommon
{
	/// <summary>
	/// MessageBoxControl で押されたボタン
	/// </summary>
	public enum ResultButton
	{
		BUTTON_OK,
		BUTTON_CANCEL,
		BUTTON_YES,
		BUTTON_NO
	}

	public delegate void OnButtonClickCallback(object sender, ButtonClickRoutedEventArgs e);

	/// <summary>
	/// ボタン押下通知の引数
	/// </summary>
	public class ButtonClickRoutedEventArgs : RoutedEventArgs
	{
		private ResultButton _ResultButton;
		public ResultButton ResultButton
		{
			get
			{
				return this._ResultButton;
			}
		}

		public ButtonClickRoutedEventArgs(ResultButton resultButton)
		{
			this._ResultButton = resultButton;
		}
	}
}

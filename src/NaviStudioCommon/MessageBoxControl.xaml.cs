/*
 * Code-behind for a message box user control. Callers pick a button set with SetButtonType and a
 * look with SetMessageBoxType, and clicks are reported through the BtnClickCallback delegate with
 * a ResultButton value. The constructor first collapses every button panel and the progress panel,
 * then applies OK buttons and the Information style with empty text, so a new control shows that
 * default. The normal types set the message text and a tinted background, while Progress switches
 * to a separate panel instead. Both setters fall back to their default for any unknown key.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace NaviStudioCommon
{
	/// <summary>
	/// MessageBoxControl.xaml の相互作用ロジック
	/// </summary>
	public partial class MessageBoxControl : UserControl
	{
		/// <summary>
		/// Button-type keys are the button captions joined by newlines; SetButtonType matches them
		/// exactly, so any other string gets the OK set.
		/// </summary>
		public const string ButtonType_OK = "OK";
		public const string ButtonType_OKCancel = "OK\nキャンセル";
		public const string ButtonType_YesNo = "はい\nいいえ";
		public const string ButtonType_YesNoCancel = "はい\nいいえ\nキャンセル";
		public const string ButtonType_RetryCancel = "リトライ\nキャンセル";
		public const string MessageType_Confirmation = "Confirmation";
		public const string MessageType_Warning = "Warning";
		public const string MessageType_Information = "Information";
		public const string MessageType_Error = "Error";
		public const string MessageType_Progress = "Progress";

		private int _ProgressValue = 0;
		public int ProgressValue
		{
			get
			{
				return this._ProgressValue;
			}
			set
			{
				this._ProgressValue = value;
			}
		}

		/// <summary>
		/// Invoked with this control as sender; while it is null, button clicks do nothing.
		/// </summary>
		private OnButtonClickCallback _BtnClickCallback = null;
		public OnButtonClickCallback BtnClickCallback
		{
			get
			{
				return this._BtnClickCallback;
			}
			set
			{
				this._BtnClickCallback = value;
			}
		}

		public MessageBoxControl()
		{
			this.InitializeComponent();

			this.InitVisibility();

			this.SetButtonType(ButtonType_OK);
			this.SetMessageBoxType(MessageType_Information, "");
		}

		/// <summary>
		/// Puts the control into a known state: every button panel is collapsed, normal text is
		/// shown and progress is hidden.
		/// </summary>
		private void InitVisibility()
		{
			this.OKPanel.Visibility = Visibility.Collapsed;
			this.OKCanclePanel.Visibility = Visibility.Collapsed;
			this.YesNoPanel.Visibility = Visibility.Collapsed;
			this.YesNoCancelPanel.Visibility = Visibility.Collapsed;
			this.RetryCancelPanel.Visibility = Visibility.Collapsed;

			this.NormalTextPanel.Visibility = Visibility.Visible;
			this.ProgressPanel.Visibility   = Visibility.Collapsed;
		}
		/// <summary>
		/// Only makes the chosen panel visible and hides none, so a second call with a different
		/// type leaves both panels showing.
		/// </summary>
		public void SetButtonType(string strButtonType)
		{
			switch (strButtonType)
			{
				case ButtonType_OK:
					this.ButtonTypeOK();
					break;
				case ButtonType_OKCancel:
					this.ButtonTypeOKCancel();
					break;
				case ButtonType_YesNo:
					this.ButtonTypeYesNo();
					break;
				case ButtonType_YesNoCancel:
					this.ButtonTypeYesNoCancel();
					break;
				case ButtonType_RetryCancel:
					this.ButtonTypeRetryCancel();
					break;
				default:
					// 指定のボタンタイプがない場合はOKボタン
					this.ButtonTypeOK();
					break;
			}
		}
		private void ButtonTypeOK()
		{
			this.OKPanel.Visibility = Visibility.Visible;
			this.CancelPanel.Visibility = Visibility.Visible;
		}
		private void ButtonTypeOKCancel()
		{
			this.OKCanclePanel.Visibility = Visibility.Visible;
		}
		private void ButtonTypeYesNo()
		{
			this.YesNoPanel.Visibility = Visibility.Visible;
		}
		private void ButtonTypeYesNoCancel()
		{
			this.YesNoCancelPanel.Visibility = Visibility.Visible;
		}
		private void ButtonTypeRetryCancel()
		{
			this.RetryCancelPanel.Visibility = Visibility.Visible;
		}
		public void SetMessageBoxType(string strMessageType, string strText)
		{
			// Confirmation has no style of its own and falls through to the Warning colour.
			switch (strMessageType)
			{
				case MessageType_Confirmation:
				case MessageType_Warning:
					this.MessageBoxTypeWarning(strText);
					break;
				case MessageType_Information:
					this.MessageBoxTypeInformation(strText);
					break;
				case MessageType_Error:
					this.MessageBoxTypeError(strText);
					break;
				case MessageType_Progress:
					this.MessageBoxTypeProgress(strText);
					break;
				default:
					// 指定のメッセージタイプがない場合はInformation
					this.MessageBoxTypeInformation(strText);
					break;
			}
		}
		private void MessageBoxTypeWarning(string strText)
		{
			// All three tints use alpha 0x99, so the grid background stays partly transparent.
			Color color = new Color();
			color.A = 0x99; color.R = 0xA2; color.G = 0x63; color.B = 0x00;
			this.MessageBoxType(strText, new SolidColorBrush(color));
		}
		private void MessageBoxTypeError(string strText)
		{
			Color color = new Color();
			color.A = 0x99; color.R = 0x9E; color.G = 0x15; color.B = 0x15;
			this.MessageBoxType(strText, new SolidColorBrush(color));
		}
		private void MessageBoxTypeInformation(string strText)
		{
			Color color = new Color();
			color.A = 0x99; color.R = 0x01; color.G = 0x57; color.B = 0x9D;
			this.MessageBoxType(strText, new SolidColorBrush(color));
		}
		private void MessageBoxTypeProgress(string strText)
		{
			// Newlines are removed, not turned into spaces, so "Copying\nfile" is shown as
			// "Copyingfile".
			if (strText.Contains("\n"))
			{
				strText = strText.Replace("\n", "");
			}
			// The progress panel replaces the normal text panel; the background and MessageText
			// keep whatever an earlier call set.
			this.ProgressPanel.Visibility   = Visibility.Visible;
			this.NormalTextPanel.Visibility = Visibility.Collapsed;
			this.ProgressMessageText.Text = strText;
		}
		private void MessageBoxType(string strText, SolidColorBrush color)
		{
			this.MessageText.Text = strText;

			this.InsideGrid.Background = color;
		}
		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			// Each click handler checks the callback for null and passes this control, not the
			// clicked button, as sender.
			if (null != this._BtnClickCallback)
			{
				this._BtnClickCallback.Invoke(this, new ButtonClickRoutedEventArgs(ResultButton.BUTTON_OK));
			}
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			if (null != this._BtnClickCallback)
			{
				this._BtnClickCallback.Invoke(this, new ButtonClickRoutedEventArgs(ResultButton.BUTTON_CANCEL));
			}
		}

		private void YesButton_Click(object sender, RoutedEventArgs e)
		{
			if (null != this._BtnClickCallback)
			{
				this._BtnClickCallback.Invoke(this, new ButtonClickRoutedEventArgs(ResultButton.BUTTON_YES));
			}
		}

		private void NoButton_Click(object sender, RoutedEventArgs e)
		{
			if (null != this._BtnClickCallback)
			{
				this._BtnClickCallback.Invoke(this, new ButtonClickRoutedEventArgs(ResultButton.BUTTON_NO));
			}
		}

	}
}

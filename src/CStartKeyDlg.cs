/*
 * Shows a modal activation dialog asking for a start key and passes the key to the license
 * library. It closes with OK only after the key registers and the license check then passes.
 * Cancel or Esc closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	/// <summary>
	/// 起動時のアクティベーション(スタートキー入力)ダイアログ
	/// </summary>
	public class CStartKeyDlg : Form
	{
		[DllImport("RSLicMan.dll")]
		private static extern bool RSRegisterStartKey(string strKey);

		[DllImport("RSLicMan.dll")]
		private static extern bool RSCheckRegisteredLicense();

		public Label m_Label = new Label();
		public TextBox m_KeyTextBox = new TextBox();
		public Button m_OKButton = new Button();
		public Button m_CancelButton = new Button();

		/// <summary>
		/// ダイアログを開きます(モーダル)
		/// </summary>
		public void Open(bool fStedmanEx)
		{
			string strDicName = fStedmanEx ? "医学大辞典" : "用例辞典";
			Text = "アクティベーション";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(400, 130);

			m_Label.Text = "「" + strDicName + "」を使用するにはアクティベーションが必要です。\nスタートキーを入力してください。";
			m_Label.SetBounds(12, 12, 376, 36);
			m_KeyTextBox.SetBounds(12, 56, 376, 20);
			m_OKButton.Text = "OK";
			m_OKButton.SetBounds(220, 92, 80, 26);
			// OK has no DialogResult of its own, so only this click handler can close the dialog
			// with OK.
			m_OKButton.Click += new EventHandler(OKButton_Click);
			m_CancelButton.Text = "キャンセル";
			m_CancelButton.SetBounds(308, 92, 80, 26);
			m_CancelButton.DialogResult = DialogResult.Cancel;
			Controls.Add(m_Label);
			Controls.Add(m_KeyTextBox);
			Controls.Add(m_OKButton);
			Controls.Add(m_CancelButton);
			AcceptButton = m_OKButton;
			CancelButton = m_CancelButton;

			ShowDialog();
			// The form is disposed as soon as ShowDialog returns, so each instance can be opened
			// only once.
			Dispose();
		}

		/// <summary>
		/// スタートキーをライセンス管理に渡します。認証されなければダイアログは開いたままです
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
			// Surrounding whitespace is trimmed; registration is tried first, and the license is
			// checked only if it succeeded.
			if (RSRegisterStartKey(m_KeyTextBox.Text.Trim()) && RSCheckRegisteredLicense())
			{
				DialogResult = DialogResult.OK;
				return;
			}
			MessageBox.Show(this, "スタートキーが認証されませんでした。\n入力したスタートキーを確認してください。", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			m_KeyTextBox.SelectAll();
			m_KeyTextBox.Focus();
		}
	}
}

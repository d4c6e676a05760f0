/*
 * Shows a fixed-size modal about box. The constructor lays out two labels and an OK button and
 * fills the version once from the running assembly. The title is filled each time the box becomes
 * visible, from flags on an open Main window.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	/// <summary>
	/// バージョン情報ダイアログ
	/// </summary>
	public class CAbout : Form
	{
		private Label	m_LabelTitle	= new Label();
		private Label	m_LabelVersion	= new Label();
		private Button	m_ButtonOK		= new Button();

		public CAbout()
		{
			Text			= "バージョン情報";
			FormBorderStyle	= FormBorderStyle.FixedDialog;
			MaximizeBox		= false;
			MinimizeBox		= false;
			ShowInTaskbar	= false;
			StartPosition	= FormStartPosition.CenterParent;
			ClientSize		= new Size( 320, 120 );

			m_LabelTitle.Name		= "Title";
			m_LabelTitle.Location	= new Point( 20, 20 );
			m_LabelTitle.Size		= new Size( 280, 20 );
			m_LabelVersion.Name		= "Version";
			m_LabelVersion.Location	= new Point( 20, 45 );
			m_LabelVersion.Size		= new Size( 280, 20 );
			m_LabelVersion.Text		= "バージョン " + Assembly.GetExecutingAssembly().GetName().Version;

			m_ButtonOK.Text			= "OK";
			m_ButtonOK.Location		= new Point( 225, 80 );
			m_ButtonOK.DialogResult	= DialogResult.OK;
			// One button serves as accept and cancel, so Enter and Esc both close the box with
			// DialogResult.OK.
			AcceptButton			= m_ButtonOK;
			CancelButton			= m_ButtonOK;

			Controls.AddRange( new Control[] { m_LabelTitle, m_LabelVersion, m_ButtonOK } );
		}

		/// <summary>
		/// 表示のたびに、開いているウィンドウの辞書構成に合ったタイトルを出す
		/// (Mainはフォームのロードより前にこのダイアログを作るため)
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged( e );
			// The base handler runs first. The active form is used when it is a Main, otherwise
			// the first open Main; with neither, the title keeps its earlier text.
			Main	Main_Form	= ( Form.ActiveForm as Main ) ?? Application.OpenForms.OfType<Main>().FirstOrDefault();
			if( !Visible || Main_Form == null )
				return;

			// Both flags pick the extended title; the Stedman6 flag alone falls through to the
			// plain title.
			if( Main_Form.m_fHasMedKatsuyo && Main_Form.m_fHasStedman6 )
			{
				m_LabelTitle.Text	= Properties.Resources.STR_TITLE_STEDMANEX.Trim();
			}
			else if( Main_Form.m_fHasMedKatsuyo )
			{
				m_LabelTitle.Text	= Properties.Resources.STR_TITLE_MEDKATSUYO.Trim();
			}
			else
			{
				m_LabelTitle.Text	= Properties.Resources.STR_TITLE.Trim();
			}
		}
	}
}

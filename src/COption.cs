/*
 * Builds the options dialog in code each time it opens, stacking labeled rows downward with
 * m_nTop. Edited values are copied back to Main only when the dialog ends with OK; Cancel or Esc
 * leaves every Main setting as it was. Combo box indices are stored directly as Main's integer
 * settings, so the item order fixes what each stored number means.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	/// <summary>
	/// オプションダイアログ(ウィンドウごとの設定)
	/// </summary>
	public class COption
	{
		private Form	m_Form;
		/// <summary>
		/// Running y position for the next row; AddRow advances it by 30 pixels and AddCheck by 25.
		/// </summary>
		private int		m_nTop;

		public void Open( Main Main_Form )
		{
			m_Form	= new Form();
			m_nTop	= 15;
			m_Form.Text				= "オプション";
			m_Form.FormBorderStyle	= FormBorderStyle.FixedDialog;
			m_Form.MaximizeBox		= false;
			m_Form.MinimizeBox		= false;
			m_Form.ShowInTaskbar	= false;
			m_Form.StartPosition	= FormStartPosition.CenterParent;

			NumericUpDown	MaxResult	= new NumericUpDown();
			MaxResult.Minimum	= 1;
			MaxResult.Maximum	= 1000;
			// Main's value must lie in 1 to 1000, or setting Value throws
			// ArgumentOutOfRangeException.
			MaxResult.Value		= Main_Form.m_nMaxResult;
			AddRow( "最大検索件数", "MaxResult", MaxResult );

			ComboBox	ShowSummary	= AddCombo( "大見出しの表示件数", "ShowSummary", Main_Form.m_nShowSummary,
										"表示しない", "256件", "512件", "1024件", "2048件" );
			ComboBox	Link		= AddCombo( "リンク先の表示", "Link", Main_Form.m_nLink,
										"新しいウィンドウで開く", "新しいタブで開く" );
			ComboBox	DblClick	= AddCombo( "本文ダブルクリック時の動作", "DblClick", Main_Form.m_nDataBblClickMode,
										"何もしない", "選択語で検索", "コピー" );

			CheckBox	MouseSearch		= AddCheck( "マウス検索を行う", "MouseSearch", Main_Form.m_fEnableMouseSearch );
			CheckBox	SelectionSearch	= AddCheck( "選択語検索を行う", "SelectionSearch", Main_Form.m_fEnableSelectionSearch );
			CheckBox	HighLight		= AddCheck( "検索語をハイライト表示する", "HighLight", Main_Form.m_fHighLight );
			CheckBox	UseIcon			= AddCheck( "アイコンで表示する", "UseIcon", Main_Form.m_fUseIcon );

			TextBox	BackCol	= new TextBox();
			BackCol.MaxLength	= 6;
			BackCol.Text		= Main_Form.m_strDataBackCol;
			AddRow( "本文の背景色(RRGGBB)", "BackCol", BackCol );
			TextBox	TextCol	= new TextBox();
			TextCol.MaxLength	= 6;
			TextCol.Text		= Main_Form.m_strDataTextCol;
			AddRow( "本文の文字色(RRGGBB)", "TextCol", TextCol );

			Button	OK		= new Button();
			OK.Text			= "OK";
			OK.Name			= "OK";
			OK.DialogResult	= DialogResult.OK;
			// Buttons go under the last row. From 15, one numeric row, three combos, four checks
			// and two text rows give 15+30+90+100+60 = 295, so the buttons sit at 305 and the
			// client height is 345.
			OK.Location		= new Point( 200, m_nTop + 10 );
			Button	Cancel	= new Button();
			Cancel.Text			= "キャンセル";
			Cancel.Name			= "Cancel";
			Cancel.DialogResult	= DialogResult.Cancel;
			Cancel.Location		= new Point( 285, m_nTop + 10 );
			Cancel.AutoSize		= true;
			m_Form.Controls.Add( OK );
			m_Form.Controls.Add( Cancel );
			m_Form.AcceptButton	= OK;
			m_Form.CancelButton	= Cancel;
			m_Form.ClientSize	= new Size( 380, m_nTop + 50 );

			if( m_Form.ShowDialog( Main_Form ) == DialogResult.OK )
			{
				Main_Form.m_nMaxResult				= (int)MaxResult.Value;
				Main_Form.m_nShowSummary			= ShowSummary.SelectedIndex;
				Main_Form.m_nLink					= Link.SelectedIndex;
				Main_Form.m_nDataBblClickMode		= DblClick.SelectedIndex;
				Main_Form.m_fEnableMouseSearch		= MouseSearch.Checked;
				Main_Form.m_fEnableSelectionSearch	= SelectionSearch.Checked;
				Main_Form.m_fHighLight				= HighLight.Checked;
				Main_Form.m_fUseIcon				= UseIcon.Checked;
				//色は16進6桁のときだけ変更する
				if( Regex.IsMatch( BackCol.Text, "^[0-9A-Fa-f]{6}$" ) )
					Main_Form.m_strDataBackCol	= BackCol.Text.ToUpper();
				if( Regex.IsMatch( TextCol.Text, "^[0-9A-Fa-f]{6}$" ) )
					Main_Form.m_strDataTextCol	= TextCol.Text.ToUpper();
			}
			// Dispose runs whether OK or Cancel was chosen, since ShowDialog leaves the form
			// undisposed.
			m_Form.Dispose();
		}

		private void AddRow( string strLabel, string strName, Control Ctrl )
		{
			Label	Lbl	= new Label();
			Lbl.Text		= strLabel;
			// The label sits 3 pixels below its control's top so that it lines up with the
			// control's text.
			Lbl.Location	= new Point( 15, m_nTop + 3 );
			Lbl.AutoSize	= true;
			Ctrl.Name		= strName;
			Ctrl.Location	= new Point( 200, m_nTop );
			Ctrl.Width		= 160;
			m_Form.Controls.Add( Lbl );
			m_Form.Controls.Add( Ctrl );
			m_nTop	+= 30;
		}

		private ComboBox AddCombo( string strLabel, string strName, int nIndex, params string[] Items )
		{
			ComboBox	Combo	= new ComboBox();
			Combo.DropDownStyle	= ComboBoxStyle.DropDownList;
			Combo.Items.AddRange( Items );
			AddRow( strLabel, strName, Combo );
			// The index is set after the items are added and must be below their count, or the
			// setter throws.
			Combo.SelectedIndex	= nIndex;
			return Combo;
		}

		private CheckBox AddCheck( string strText, string strName, bool fChecked )
		{
			CheckBox	Check	= new CheckBox();
			Check.Text		= strText;
			Check.Name		= strName;
			Check.Checked	= fChecked;
			Check.AutoSize	= true;
			Check.Location	= new Point( 15, m_nTop );
			m_Form.Controls.Add( Check );
			m_nTop	+= 25;
			return Check;
		}
	}
}

/*
 * Builds a throwaway modal dialog listing the names of Main's installed dictionaries, with
 * accelerator markers removed, and disposes it once OK or Esc closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	/// <summary>
	/// 辞書管理ダイアログ(インストールされている辞書の一覧)
	/// </summary>
	public class CDicManager
	{
		public void Open( Main Main_Form )
		{
			Form	Dlg	= new Form();
			Dlg.Text			= "辞書管理";
			Dlg.FormBorderStyle	= FormBorderStyle.FixedDialog;
			Dlg.MaximizeBox		= false;
			Dlg.MinimizeBox		= false;
			Dlg.ShowInTaskbar	= false;
			Dlg.StartPosition	= FormStartPosition.CenterParent;
			Dlg.ClientSize		= new Size( 360, 250 );

			ListBox	List	= new ListBox();
			List.Name		= "DicList";
			List.Location	= new Point( 15, 15 );
			List.Size		= new Size( 330, 180 );
			foreach( Main.DictionaryList Dic in Main_Form.m_DicList )
			{
				List.Items.Add( Main_Form.DeleteAcceleratorStr( Dic.strDicName ) );
			}

			Button	OK	= new Button();
			OK.Text			= "OK";
			OK.DialogResult	= DialogResult.OK;
			OK.Location		= new Point( 270, 210 );
			Dlg.AcceptButton	= OK;
			Dlg.CancelButton	= OK;

			Dlg.Controls.Add( List );
			Dlg.Controls.Add( OK );
			// ShowDialog blocks until the dialog closes, and a form shown this way is not disposed
			// on close, so Dispose follows.
			Dlg.ShowDialog( Main_Form );
			Dlg.Dispose();
		}
	}
}

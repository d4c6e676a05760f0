/*
 * Declares the COM command-target interface for use through interop. Its two methods must keep
 * this order, because COM calls them by vtable slot.
 */
using System;
using System.Runtime.InteropServices;

namespace DorvoTor.CS
{
	/// <summary>
	/// OLE のコマンドターゲット(ページ内検索ダイアログの呼び出しに使う)
	/// </summary>
	[ComImport, Guid("b722bccb-4e68-101b-a2bc-00aa00404770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleCommandTarget
	{
		void QueryStatus(ref Guid pguidCmdGroup, uint cCmds, [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] OLECMD[] prgCmds, IntPtr pCmdText);
		void Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn, ref object pvaOut);
	}
}

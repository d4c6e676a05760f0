/*
 * Sequential layout keeps the two fields in the order that native code reads them.
 */
using System;
using System.Runtime.InteropServices;

namespace DorvoTor.CS
{
	/// <summary>
	/// IOleCommandTarget.QueryStatus で問い合わせるコマンドと状態
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct OLECMD
	{
		public uint cmdID;
		public uint cmdf;
	}
}

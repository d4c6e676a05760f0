/*
 * Declares an empty public class with no members or behavior.
 */
using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CButton
	{
	}
}

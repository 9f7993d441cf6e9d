// Stand-in for the native dialog plug-in: the phone's alert dialog, asked on the console.
using System;

namespace TheNextFlow.UnityPlugins
{
	public static class MobileNativePopups
	{
		public static void OpenAlertDialog(string title, string message, string accept, string cancel, Action onAccept, Action onCancel)
		{
			Console.WriteLine(title + " " + message + " [" + accept + "/" + cancel + "]");
			(Console.ReadLine() == accept ? onAccept : onCancel)();
		}
	}
}

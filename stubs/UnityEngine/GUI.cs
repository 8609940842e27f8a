// Stand-in for Unity's immediate-mode GUI (engine not here): nothing is drawn and nothing is clicked.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text) => false;
		public static void Label(Rect position, string text) { }
		public static string TextField(Rect position, string text) => text;
		public static string TextField(Rect position, string text, int maxLength) => text;
		public static string TextArea(Rect position, string text) => text;
	}
}

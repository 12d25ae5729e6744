using UnityEngine.UI;

namespace EvnoTra
{
	/// <summary>
	/// Shows one line of status text on screen; each call replaces the previous text.
	/// </summary>
	public class DebugLogger : Singleton<DebugLogger> 
	{
		//u pitanju je debug log koji koristimo na svakom kraju da bi nam se prikazala aktivnost u sistemu

		public Text LogText;

		public void SetText(string text)
		{
			LogText.text = text;
		}
	}
}

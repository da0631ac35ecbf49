// Stand-in for HUD Text, the floating text plug-in (a renderer): each text it is given prints a line instead.
using System;
using UnityEngine;

public class HUDText : MonoBehaviour {
	public void Add(object text, Color color, float stayDuration) {
		Console.WriteLine("HUD " + text);
	}
}

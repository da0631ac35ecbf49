// Stand-in for the screen blood effect (a renderer): it keeps the amounts the scripts set and draws nothing.
public static class BleedBehavior {
	public static float BloodAmount;
	public static float minBloodAmount;
}

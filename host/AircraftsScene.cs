// placeholder
public static class AircraftsScene {
	public static void Build() {
	}
}

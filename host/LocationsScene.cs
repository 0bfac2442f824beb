// placeholder
public static class LocationsScene {
	public static void Build() {
	}
}

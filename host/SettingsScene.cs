// placeholder
public static class SettingsScene {
	public static void Build() {
	}
}

// placeholder
public static class InventoryScene {
	public static void Build() {
	}
}

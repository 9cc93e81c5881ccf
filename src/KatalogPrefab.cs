/// <summary>
/// Holds one shared flag, showKatalog, which starts false.
/// </summary>
public class KatalogPrefab {
	public static bool showKatalog = false;
}

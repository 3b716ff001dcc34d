/// <summary>
/// Builds relative asset paths by prefixing fixed folder strings, so GetMapCfgPath(7) gives
/// "Configs/maps/7". The prefixes are public static fields, so changing one at runtime changes
/// every path built from it afterwards.
/// </summary>
public class AssetPathUtil
{
	public static string PREFAB_PATH = "Prefabs/";
	public static string CONFIG_PATH = "Configs/";
	public static string MAP_CONFIG_PATH = CONFIG_PATH + "maps/";
	public static string ICON_PATH = "Icon/";
	public static string SOUND_PATH = "Voice/";

	public static string GetMapCfgPath(uint id)
	{
		return MAP_CONFIG_PATH + id.ToString ();
	}

	public static string GetCellObjectsPath()
	{
		return CONFIG_PATH + "CellObjects";
	}

	public static string GetSceneObjPrefab(string name)
	{
		return PREFAB_PATH + name;
	}

	public static string GetTexturePath(int id)
	{
		return ICON_PATH + id.ToString();
	}

	public static string GetSoundPath(string name)
	{
		return SOUND_PATH + name;
	}
}

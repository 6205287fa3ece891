/// <summary>Where the art lies: bundles by folder and name, sprites of a module's atlas as "atlas?sprite", images by file.</summary>
public static class UrlManager
{
	public static string ModelPath (string name, string folder)
	{
		return folder + "/" + name + ".assetbundle";
	}

	/// <summary>The atlas bundle of module, "?", then the sprite; callers strip the "?" to load the atlas itself.</summary>
	public static string ModuleAtlasPath (string module, string sprite = "", string folder = "uiatlas")
	{
		return ModelPath (module, folder) + "?" + sprite;
	}

	public static string GetImagesPath (string file)
	{
		return "images/" + file;
	}
}

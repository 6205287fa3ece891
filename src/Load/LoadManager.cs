using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>What a finished load hands to its callback.</summary>
public class LoadParam
{
	public string url, text;
	public object customParam;
	public AssetBundle assetbundle;
	public UIAtlas uiatlas;
}

/// <summary>A load that failed, and the callback types of loads.</summary>
public class LoadRequest
{
	public delegate void DownCompleteDelegate (LoadParam param);
	public delegate void ErrorDelegate (LoadRequest request);

	public string requestURl;
}

public static class LoadPriority
{
	public const int TOP = 3;
}

public static class LoadSceneType
{
	public const int NONE = 0;
}

/// <summary>
/// Loads bundles, atlases and JSON. The art is not shipped, so every bundle and atlas is a blank
/// placeholder (an empty AssetBundle, an empty UIAtlas out of one) whose callback runs on the next
/// frame, as a load would. JSON comes over HTTP from the address given.
/// </summary>
public class LoadManager
{
	private static LoadManager instance;
	private static readonly HttpClient http = new HttpClient ();

	public static LoadManager getInstance ()
	{
		return instance ?? (instance = new LoadManager ());
	}

	public static void UnloadUnusedAssets ()
	{
		Resources.UnloadUnusedAssets ();
	}

	public void LoadSceneUnity3d (string url, LoadRequest.DownCompleteDelegate complete, object customParam = null, LoadRequest.ErrorDelegate error = null, object progress = null, int priority = 0)
	{
		LoadParam p = new LoadParam { url = url, customParam = customParam, assetbundle = new AssetBundle () };
		FrameTimerManager.getInstance ("load").add (1, 1, () => complete (p));
	}

	public void LoadModuleResource (string url, LoadRequest.DownCompleteDelegate complete, object customParam = null, LoadRequest.ErrorDelegate error = null)
	{
		LoadParam p = new LoadParam { url = url, customParam = customParam, uiatlas = (UIAtlas)new AssetBundle ().Load (url, typeof (UIAtlas)) };
		FrameTimerManager.getInstance ("load").add (1, 1, () => complete (p));
	}

	/// <summary>GETs url; complete gets the reply's text, error the request when it fails.</summary>
	public void LoadJson (string url, LoadRequest.DownCompleteDelegate complete, object customParam = null, LoadRequest.ErrorDelegate error = null, object progress = null, int priority = 0)
	{
		Task<string> reply = http.GetStringAsync (url);
		TimeVo.TimeFunc poll = null;
		poll = () => {
			if (!reply.IsCompleted)
				return;
			FrameTimerManager.getInstance ("load").remove (poll);
			if (reply.Status == TaskStatus.RanToCompletion)
				complete (new LoadParam { url = url, customParam = customParam, text = reply.Result });
			else if (error != null)
				error (new LoadRequest { requestURl = url });
		};
		FrameTimerManager.getInstance ("load").add (1, 0, poll);
	}

	/// <summary>Releases a loaded url; the placeholders hold nothing, so there is nothing to release.</summary>
	public void removeResource (string url)
	{
	}

	public void RemoveResourceNow (string url)
	{
	}
}

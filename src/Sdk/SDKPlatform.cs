/// <summary>The channel this build is for, named by "platform" in config/serverConfig.json.</summary>
public static class SDKPlatform
{
	/// <summary>
	/// The value is copied from ServerConfig.platform on first use of this class, and later changes
	/// there are not seen here.
	/// </summary>
	public static SDKPlatformType CUR_PLATFORM = ServerConfig.platform;
}

/// <summary>
/// ServerConfig sets the platform with a case-sensitive Enum.Parse of the config string, so each
/// name must match that string exactly.
/// </summary>
public enum SDKPlatformType
{
	yijie, uc, huawei, Vivo, baidu, ljapp, syg, TanWan, LeWan, mi, qihoo, YSDK, OPPO, mumayi, WeiUU, youai, youaijh,
	lying, kuaifa, ymfx, YY, dkm, yinhu, quick, qianqi, yuwan, haodongand, hdYSDK, xinyou, yihuanand, lewanand, wq9133,
	shenhaiand, YongShi, longhun, y19, dianyou, yunqi, lwmi, damai, jiqu, huowu, play800, paojiao, xingqu, junhai,
	hg6kwan, shoumengios, kuniu, yunzhongku, shenqi, xingwan, mengwan, pywan, jhgoogle, jhstandalone, miyu, huoling,
	hlty, wanmi
}

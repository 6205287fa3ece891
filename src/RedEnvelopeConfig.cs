/*
 * Loads the redEnvelope mini JSON on first request and caches it statically; a null result is
 * retried on the next call.
 */
using System.Collections.Generic;
using AssemblyCSharp;

public class RedEnvelopeConfig
{
    private static Dictionary<string, object> config = null;

    public static Dictionary<string, object> getConfig()
    {
        if (config == null)
        {
            config = ConfigManager.getInstance().getMiniJson("redEnvelope") as Dictionary<string, object>;
        }

        return config;
    }
}

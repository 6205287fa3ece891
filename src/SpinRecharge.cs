/*
 * Recharge spin window; Instance is set on construction and cleared on destroy, so LuckySpinProxy
 * routes type 1 replies here only while it exists.
 */
using UnityEngine;

public class SpinRecharge : LuckySpinWindow
{
    public static SpinRecharge Instance;

    protected override string GetWindow()
    {
        return LuckySpinConfig.RechargeSpin;
    }

    public SpinRecharge()
        : base()
    {
        Instance = this;
    }

    public override void destroy()
    {
        base.destroy();
        Instance = null;
    }

    public static bool IsOpen()
    {
        return Instance != null;
    }
}

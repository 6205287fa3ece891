/*
 * Purchase spin window; Instance is set on construction and cleared on destroy, so LuckySpinProxy
 * routes type 0 replies here only while it exists.
 */
using UnityEngine;

public class SpinPurchase : LuckySpinWindow
{
    public static SpinPurchase Instance;

    protected override string GetWindow()
    {
        return LuckySpinConfig.PurchaseSpin;
    }

    public SpinPurchase()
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

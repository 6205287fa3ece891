/*
 * Holds shared spin state; openList has one flag per window, index 0 for purchase and 1 for
 * recharge, with 1 meaning open.
 */
using System.Collections.Generic;

public class LuckySpinConfig
{
    public readonly static string PurchaseSpin = "SpinPurchase"; //购买送转盘
    public readonly static string RechargeSpin = "SpinRecharge"; //充值送转盘

    public static List<int> openList;

    public static bool canClick = true;

    public static string OpenWindow()
    {
        if(openList[0] == 1)
            return PurchaseSpin;
        return RechargeSpin;
    }

    public static ButtonList.ListType GetButtonList()
    {
        if(openList[0] == 1 && openList[1] == 1)
            return ButtonList.ListType.LUCKYSPIN;
        if(openList[0] == 1)
            return ButtonList.ListType.PURCHASESPIN;
        // Reached whenever purchase is closed, even if recharge is closed too.
        return ButtonList.ListType.RECHARGESPIN;
    }
}

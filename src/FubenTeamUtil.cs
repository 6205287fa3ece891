/*
 * Runs a shared countdown for the team window. CountDown resets time to 15 and registers Count,
 * which lowers time each tick and sends it to FuBenTeamWindow if that window is open. Count stops
 * itself at -10, 25 ticks after a reset.
 */
using UnityEngine;
using AssemblyCSharp;

public class FubenTeamUtil
{
    private static FubenTeamUtil instance;
    private int time = 15;
    int i = 1;
    
    public static FubenTeamUtil Instance
    {
        get
        {
            if (instance == null)
                instance = new FubenTeamUtil();
            return instance;
        }
    }
    public void CountDown()
    {
        time = 15;
        FrameTimerManager.getTimer().remove(Count);
        FrameTimerManager.getTimer().add(1, 0, Count,null);
    }
    public void Remove()
    {
        time = 15;
        FrameTimerManager.getTimer().remove(Count);
    }
    private void Count()
    {
        time--;
        if (FuBenTeamWindow.instance!=null)
        {
            FuBenTeamWindow.instance.CountDownBtn(time);
        }
        if (time <= -10)
        {
            Remove();
        }
    }
}

/*
 * Holds the shared red packet list the window displays. SortAll sorts its argument in place by ID,
 * highest first. It then rebuilds allRedEnvelope with status 0 entries ahead of the rest, keeping
 * ID order within each group. The lists are created on the first SortAll call, so allRedEnvelope
 * is null before it.
 */
using System.Collections.Generic;
using Proto;

public class RedEnvelopeDataCenter
{
    public static RedEnvelopeDataCenter instance;

    public static List<ProtoRedPacketInfo> allRedEnvelope;
    public static List<ProtoRedPacketInfo> CanNatch;
    public static List<ProtoRedPacketInfo> CannotNatch;

    private static bool isInit = false;

    public static void SortAll(List<ProtoRedPacketInfo> list)
    {

        if (!isInit)
        {
            allRedEnvelope = new List<ProtoRedPacketInfo>();
            CanNatch = new List<ProtoRedPacketInfo>();
            CannotNatch = new List<ProtoRedPacketInfo>();
            isInit = true;
        }

        CanNatch.Clear();
        CannotNatch.Clear();
        // Cleared before the input is read, so the input must not be allRedEnvelope itself.
        allRedEnvelope.RemoveAll( it => true);

        int i = list.Count;
        ProtoRedPacketInfo info = new ProtoRedPacketInfo();

        // Insertion sort by descending ID. For IDs [3,7,5], 7 moves to the front to give [7,3,5],
        // then 5 moves past 3 to give [7,5,3].
        for (int j = 1; j < list.Count; j++)
        {
            if (list[j - 1].ID < list[j].ID)
            {
                info = list[j];
                int k;

                for (k = j; k > 0 && list[k - 1].ID < info.ID; k--)
                {
                    list[k] = list[k-1];
                }
                list[k] = info;
            }
        }

        for (int j = 0; j < i; j++)
        {
            if (list[j].status == 0)
            {
                CanNatch.Add(list[j]);
            }
            else
            {
                CannotNatch.Add(list[j]);
            }
        }

        allRedEnvelope.AddRange(CanNatch);
        allRedEnvelope.AddRange(CannotNatch);

        if (allRedEnvelope.Count > 20)
            if (allRedEnvelope[allRedEnvelope.Count - 1].status != 0)
                allRedEnvelope.RemoveAt(allRedEnvelope.Count - 1);

        CanNatch.Clear();
        CannotNatch.Clear();
    }   
}
